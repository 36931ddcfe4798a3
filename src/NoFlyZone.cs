/*
 * Keeps the GamePlane inside a rectangle of Size centred on this object in the XZ plane. When the
 * plane leaves it, the screen fades to black, the plane is turned 180° about Y and set just inside
 * its exit point, and then the screen fades back in. state moves from None to Turning on exit, to
 * Done when the fade-in ends, and back to None on the next Update. Child renderers start
 * transparent and become more opaque as the plane gets near them. In the editor, OnValidate places
 * the N, S, E and W markers and OnDrawGizmos draws the area.
 */
using UnityEngine;

public class NoFlyZone : MonoBehaviour {
	public GameObject gameplane;
	Vector3 lastPos;
	NoFlyZoneState state;
	/// <summary>
	/// This is integer division, so time/2 passes 1, not 1.5, as the fade-out's time argument.
	/// </summary>
	private int time = 3;
	public Vector2 Size;
	private Renderer[] Renderers;
	private float posXPos;
	private float posZPos;
	private float posXNeg;
	private float posZNeg;
	private float GizXPos;
	private float GizZPos;
	private float GizXNeg;
	private float GizZNeg;

	public GameObject N;
	public GameObject S;
	public GameObject E;
	public GameObject W;
	public float distanceTrigger = 500f;
	public void Start(){
		gameplane = GameObject.Find("GamePlane");
		// Bounds are taken once from the start position, and Size.y is the Z extent: for example,
		// x 100 with Size.x 400 gives limits 300 and -100.
		posXPos = transform.position.x + Size.x/2;
		posXNeg = transform.position.x - Size.x/2;
		posZPos = transform.position.z + Size.y/2;
		posZNeg = transform.position.z - Size.y/2;
		Renderers = GetComponentsInChildren<Renderer>();
		Color c = Color.white;
		c.a = 0f;
		// .material gives each renderer its own material instance, so each child fades on its own.
		for(int i = 0; i < Renderers.Length; i++){
			Renderers[i].material.SetColor("_Color",c);
		}
	}

	public void Update(){
		// Exits are checked only in None, so the position is ignored while a turn is running or
		// just finished.
		if(state == NoFlyZoneState.None
		&& (gameplane.transform.position.x > posXPos
		|| gameplane.transform.position.x < posXNeg
		|| gameplane.transform.position.z > posZPos
		|| gameplane.transform.position.z < posZNeg)
		)
		{
		   	
				state = NoFlyZoneState.Turning;
				lastPos = gameplane.transform.position;
				// OnFadeOut runs when the screen is black and does the turn out of view.
				CameraFade.StartAlphaFade( Color.black, false, time/2, 0, OnFadeOut );
			
		}
		else if(state != NoFlyZoneState.Turning)
		{
			if(state == NoFlyZoneState.Done)
			{
				state = NoFlyZoneState.None;
			}
		}

		for(int i =0; i<Renderers.Length; i++)
		{
			Bounds bound = Renderers[i].bounds;
			// SqrDistance is 0 inside the bounds, so this is the distance to the nearest point of
			// the box.
			float distance = Mathf.Sqrt(bound.SqrDistance(gameplane.transform.position));
			if(distance <= distanceTrigger)
			{
				Color c = Color.white;
				// With distanceTrigger 500, a distance of 100 gives alpha 0.8. Beyond 500 the last
				// color set stays in place.
				c.a = 1f - distance/distanceTrigger;
				Renderers[i].material.SetColor("_Color", c);
			}
			
		}
	}

	void OnFadeOut()
	{
		// forward is read after the yaw is flipped, so the step of one unit goes in the new
		// heading, back toward the zone.
		gameplane.transform.eulerAngles = gameplane.transform.eulerAngles + 180 * Vector3.up;
		gameplane.transform.position = lastPos;
		gameplane.transform.position += gameplane.transform.forward;
		Invoke("FadeIn", 0.001f);
	}

	void FadeIn()
	{
		// Fades back from black with a time argument of 5; OnFadeIn then ends the turn.
		CameraFade.StartAlphaFade( Color.black, true, 5, 0, OnFadeIn );
	}

	void OnFadeIn(){
		// Done lets the next Update reset to None, so the zone can trigger again.
		state = NoFlyZoneState.Done;
	}

	void OnValidate(){
		// Gizmo limits are offsets from the centre, recomputed when Inspector values change: N and
		// S go to ±Size.y/2 on local Z, E and W to ±Size.x/2 on local X.
		GizXPos = Size.x/2;
		GizXNeg = -Size.x/2;
		GizZPos = Size.y/2;
		GizZNeg = -Size.y/2;

		Vector3 pos = Vector3.zero;
		pos.z = GizZPos;
		N.transform.localPosition = pos;

		pos = Vector3.zero;
		pos.z = GizZNeg;
		S.transform.localPosition = pos;

		pos = Vector3.zero;
		pos.x = GizXPos;
		E.transform.localPosition = pos;

		pos = Vector3.zero;
		pos.x = GizXNeg;
		W.transform.localPosition = pos;
	}

	
	void OnDrawGizmos(){
		// Uses the same outside test as Update but with the current centre, so it follows the
		// object as it moves in the editor.
		if(gameplane.transform.position.x > GizXPos + transform.position.x
		   || gameplane.transform.position.x < GizXNeg + transform.position.x
		   || gameplane.transform.position.z > GizZPos + transform.position.z
		   || gameplane.transform.position.z < GizZNeg + transform.position.z)
		{
			// Magenta with a red fill means the plane is outside; yellow with a faint green fill
			// means it is inside.
			Gizmos.color = Color.magenta;
			// The box height is a third of the smaller side: Size (600, 300) gives 100.
			Gizmos.DrawWireCube(transform.position, new Vector3(Size.x, Size.x > Size.y ? Size.y/3 : Size.x/3, Size.y));
			Gizmos.color = new Color(1,0,0,0.3f);
			Gizmos.DrawCube(transform.position, new Vector3(Size.x,Size.x > Size.y ? Size.y/3 : Size.x/3,Size.y));
		}
		else
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireCube(transform.position, new Vector3(Size.x, Size.x > Size.y ? Size.y/3 : Size.x/3, Size.y));
			Gizmos.color = new Color(0,1,0,0.05f);
			Gizmos.DrawCube(transform.position, new Vector3(Size.x,Size.x > Size.y ? Size.y/3 : Size.x/3,Size.y));
		}
	}

	/// <summary>
	/// None: watching the plane. Turning: fades are running. Done: the fade-in has finished.
	/// </summary>
	enum NoFlyZoneState{
		None,
		Turning,
		Done
	}
}
