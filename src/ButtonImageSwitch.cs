/*
 * Toggles two objects so that after each Switch exactly one of A and B is active.
 */
using UnityEngine;

public class ButtonImageSwitch : MonoBehaviour {
	public GameObject A;
	public GameObject B;
	public void Switch(){
		if(A.activeSelf){
			A.SetActive(false);
			B.SetActive(true);
		}else{
			A.SetActive(true);
			B.SetActive(false);
		}
	}
}
