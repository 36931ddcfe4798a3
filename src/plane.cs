using UnityEngine;

/// <summary>
/// The player's plane: the joystick steers it at turnRate degrees a second; it flies at speed,
/// lands on a shallow touch-down and crashes on a steep one.
/// </summary>
public class plane : MonoBehaviour {
	public GameObject ThirdCamera;
	public TouchInput joystick;
	public bool inverseControls;
	// "fly", "landing", "landmiss" (stopped off the landing spot) or "destroy".
	public string state = "fly";
	public float speed = 150;
	public float turnRate = 60;
	// Speed lost a second while landing.
	public float brake = 60;
	// A touch-down with the nose lower than this (forward's y) is a crash.
	public float maxSink = -0.25f;
	private bool running = true;
	private Vector3 startPosition;
	private Quaternion startRotation;

	void Start () {
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	void Update () {
		if(!running) return;
		if(state == "fly")
		{
			// Stick up lifts the nose; inverted, it dips it.
			float pitch = inverseControls ? joystick.delta.y : -joystick.delta.y;
			transform.Rotate(new Vector3(pitch, joystick.delta.x, 0) * (turnRate * Time.deltaTime));
			rigidbody.velocity = transform.forward * speed;
		}
		else if(state == "landing")
		{
			float v = rigidbody.velocity.magnitude;
			rigidbody.velocity = v > 0 ? rigidbody.velocity * (Mathf.MoveTowards(v, 0, brake * Time.deltaTime) / v) : Vector3.zero;
			if(rigidbody.velocity.magnitude == 0) state = "landmiss";
		}
	}

	void OnCollisionEnter(Collision col) {
		if(state == "fly" && col.gameObject.name.Split('_')[0] != "StuntBox")
		{
			state = transform.forward.y >= maxSink ? "landing" : "destroy";
		}
	}

	public void Stop() {
		running = false;
		rigidbody.velocity = Vector3.zero;
	}

	public void Run() {
		running = true;
	}

	public void Reset() {
		transform.position = startPosition;
		transform.rotation = startRotation;
		state = "fly";
		running = true;
	}
}
