using UnityEngine;
using UnityEngine.UI;

public class TimeDisplay : MonoBehaviour {

	MissionCtrl mission;
	Text time;
	
	// Use this for initialization
	void Start () {
		mission = GameObject.Find("a_Mission").GetComponent<MissionCtrl>();
		time = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// The cast truncates, so 9.8 seconds left shows as 9.
		time.text = ((int)mission.time).ToString();
	}
}
