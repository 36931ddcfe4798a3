/*
 * Loads the named scene at once through Application.LoadLevel.
 */
using UnityEngine;

public class LoadingCtrl : MonoBehaviour {
	public static void ChangeScene(string scene) {
		Application.LoadLevel(scene);
	}
}
