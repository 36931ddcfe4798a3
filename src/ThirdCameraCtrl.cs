using UnityEngine;

/// <summary>
/// Follows GamePlane, turned as it is: from its cockpit when isfrist, else behind and above it.
/// </summary>
public class ThirdCameraCtrl : MonoBehaviour {
	public bool isfrist = false;
	public Vector3 cockpit = new Vector3(0, 1, 2);
	public Vector3 chase = new Vector3(0, 5, -20);

	public void ChangeFirst() {
		isfrist = true;
	}

	public void ChangeThird() {
		isfrist = false;
	}

	void LateUpdate () {
		Transform target = GameObject.Find("GamePlane").transform;
		transform.position = target.position + target.rotation * (isfrist ? cockpit : chase);
		transform.rotation = target.rotation;
	}
}
