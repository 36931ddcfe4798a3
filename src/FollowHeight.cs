/*
 * After all Updates each frame, copies the followed object's world Y onto this object and keeps
 * its own X and Z.
 */
using UnityEngine;

public class FollowHeight : MonoBehaviour {
	public GameObject follow;

	// Use this for initialization
	void Start () {
	
	}

	void LateUpdate() {
		Vector3 tmp = this.gameObject.transform.position;
		tmp.y = follow.transform.position.y;
		this.gameObject.transform.position = tmp;
	}
}
