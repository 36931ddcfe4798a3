/*
 * Turns off the city, flat land and mountain scenery objects at load unless their matching Show
 * flag is ticked.
 */
using UnityEngine;

public class AreaChecker : MonoBehaviour {
	public GameObject City;
	public bool ShowCity;
	public GameObject FlatLand;
	public bool ShowFlatLand;
	public GameObject Mountains;
	public bool ShowMountains;
	// Use this for initialization
	void Awake () {
		// This runs in Awake, so the scenery is hidden before any Start method runs.
		if(!ShowCity){
			City.SetActive(false);
		}
		if(!ShowFlatLand){
			FlatLand.SetActive(false);
		}
		if(!ShowMountains){
			Mountains.SetActive(false);
		}
	}
	
}
