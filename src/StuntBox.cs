/*
 * Runs a stunt check through the GamePlane's Stunt component: touching a box starts it, and
 * leaving a box logs whether anything else was hit meanwhile.
 */
using UnityEngine;

public class StuntBox : MonoBehaviour {

	static int ID = 0;
	void Start () {
		// ID stays 0, so every box is named StuntBox_0; Stunt checks only the text before the
		// underscore.
		name = "StuntBox_"+ID;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col){

		if(col.gameObject.name == "GamePlane")
		{
			Stunt s = col.gameObject.GetComponent<Stunt>();
			// Only the first contact starts the stunt, so touching another box mid-stunt does not
			// clear Failed.
			if(s != null && !s.Initiated)
			{
				s.Initiated = true;
				s.Failed = false;
			}

		}
	}

	void OnCollisionExit(Collision col){
		if(col.gameObject.name == "GamePlane")
		{
			Stunt s = col.gameObject.GetComponent<Stunt>();
			if(s != null)
			{
				if(s.Failed){
					Debug.Log("Yolo failed");
				}
				else{
					Debug.Log("Yolo Success");
				}
				s.Initiated = false;
			}
		}
	}
}
