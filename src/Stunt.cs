/*
 * Marks a started stunt as failed when the plane hits anything whose name before the first
 * underscore is not StuntBox.
 */
using UnityEngine;

public class Stunt : MonoBehaviour {
	[HideInInspector]
	public bool Failed = false;
	[HideInInspector]
	public bool Initiated = false;

	void OnCollisionEnter(Collision col){
		if(col.gameObject.name.Split('_')[0] != "StuntBox" && Initiated){
			Failed = true;
		}
	}
	
}
