/*
 * Keeps the GamePlane's inverseControls flag matched to a saved preference, loading it in Start
 * and flipping and saving it in SwitchControls.
 */
using UnityEngine;

public class InverseControlChanger : MonoBehaviour {

	private plane player;
	private bool isNormal = true;

	// Use this for initialization
	void Start () 
	{
		ButtonImageSwitch switcher = GetComponent<ButtonImageSwitch>();
		player = GameObject.Find("GamePlane").GetComponent<plane>();
		// A missing key reads as 0, so controls start normal; when they load inverted, the sibling
		// button image is switched once to match.
		if(PlayerPrefs.GetInt("InverseControls") == 1)
		{
			player.inverseControls = true;
			if(switcher != null)
				switcher.Switch();
			isNormal = false;
		}
	}

	public void SwitchControls()
	{
		// isNormal mirrors the flag, so each call flips it.
		if(isNormal){
			player.inverseControls = true;
			PlayerPrefs.SetInt("InverseControls", 1);
			isNormal = false;
		}
		else{
			player.inverseControls = false;
			PlayerPrefs.SetInt("InverseControls", 0);
			isNormal = true;
		}
	}
}
