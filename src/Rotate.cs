using UnityEngine;

public class Rotate : MonoBehaviour {

	public float SpeedX = 0.1f, SpeedY = 0.1f, SpeedZ = 0.1f;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{ 
		// Adds these Euler degrees every frame, so the speed follows the frame count.
		this.transform.Rotate(new Vector3(SpeedX, SpeedY, SpeedZ));
	}
}
