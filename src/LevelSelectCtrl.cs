using UnityEngine;

public class LevelSelectCtrl : MonoBehaviour {
	// The level-select page to open on.
	public static int firstpage = 0;
}
