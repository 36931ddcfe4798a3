/*
 * Moves the object around its starting local position with a cosine wave on X, a sine wave on Y
 * and a cosine wave on Z, each with its own speed and radius.
 */
using UnityEngine;

public class CoSineMotion : MonoBehaviour 
{
	private float timeX, timeY, timeZ;
	private Vector3 initPos;
	public float SpeedX = 1f, SpeedY = 1f, SpeedZ = 1f;
	public float RadiusX = 1f, RadiusY = 1f, RadiusZ = 1f;
	private float rad = 57.295776f;

	// Use this for initialization
	void Start () 
	{
		initPos = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{ 
		// The phase grows by Speed/π each frame, not each second: with Speed 1 it gains about
		// 0.318 radians per frame.
		timeX += SpeedX / Mathf.PI;
		timeY += SpeedY / Mathf.PI;
		timeZ += SpeedZ / Mathf.PI;

		this.transform.localPosition = new Vector3(
			initPos.x + Mathf.Cos(timeX) * RadiusX,
			initPos.y + Mathf.Sin(timeY) * RadiusY,
			initPos.z + Mathf.Cos(timeZ) * RadiusZ);
	}
}
