using UnityEngine;

public class SceneCtrl : MonoBehaviour {
	public static Vector3 up = Vector3.up;
	public static Vector3 down = -Vector3.up;
	// One screen, in the page camera's world units.
	public static float screenHeight = 640;
	private string page;

	public static void LoadPage(string page) {
		Application.LoadLevel(page);
	}

	/// <summary>
	/// Slides the MainPageCtrl camera one screen along dir, then loads the page.
	/// </summary>
	public static void StartChangePage(string page, Vector3 dir, iTween.EaseType ease, float time) {
		GameObject cam = GameObject.Find("MainPageCtrl");
		Vector3 to = cam.transform.position + dir * screenHeight;
		iTween.MoveTo(cam, iTween.Hash("x", to.x, "y", to.y, "time", time, "easetype", ease));
		SceneCtrl ctrl = cam.AddComponent<SceneCtrl>();
		ctrl.page = page;
		ctrl.Invoke("LoadNext", time);
	}

	void LoadNext() {
		LoadPage(page);
	}
}
