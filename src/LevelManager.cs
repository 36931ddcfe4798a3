using UnityEngine;

public class LevelManager : MonoBehaviour {
	public GameObject[] Levels;
	public bool ForceLevel;
	void Awake () {

		if(!ForceLevel){
			// level_num counts from 1. A missing key reads as 0, giving -1, so every level ends up
			// inactive.
			int level = PlayerPrefs.GetInt("level_num") - 1;

			for(int i = 0; i<Levels.Length;i++){

				if(level != i){
					Levels[i].SetActive(false);
				}else{
					Levels[i].SetActive(true);
				}
			}
		}
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
