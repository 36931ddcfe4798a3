/*
 * Acts as one mission checkpoint, and `targetName` selects its kind: "FlyPoint" is passed through
 * and "StopPoint" is landed in. `init` saves the transform for `Reset`, tints a FlyPoint and finds
 * the plane, so it must run before `Update`. While `isNow` marks the active target, trigger
 * contacts from `landCube` either complete a FlyPoint or set `isLanded` on a StopPoint. `Update`
 * then sets `isOver` once the plane lands slowly inside it. The static `pitch` is shared by all
 * targets.
 */
using UnityEngine;

public class GameMissonTarget : MonoBehaviour {
	public GameObject targetObject;
	public bool isOver=false;
	public bool isNow=false;
	public static float pitch=1.0f;
	public string targetName="StopPoint";
	private Vector3 oldRotation;
	private Vector3 oldPosition;
	private Vector3 oldScale;
	private Color oldColor;
	private bool isLanded=false;
	private GameObject player;
	// Use this for initialization
	void Start () {
		
	}
	public void init(Color c)
	{
		oldPosition=transform.position;
		oldRotation=transform.rotation.eulerAngles;
		oldScale=transform.localScale;
		if(targetName=="FlyPoint")
		{
		   ParticleSystem p=GetComponent<ParticleSystem>();
            if (p != null)
            {
                p.enableEmission = false;
            }
            // The original colour is kept so that `Reset` can undo the tint `c`.
            oldColor=targetObject.renderer.material.color;	
            targetObject.renderer.material.color=c;
			isNow=false;
		}
		player=GameObject.Find("GamePlane");

		if(targetName=="StopPoint")
		{
		   // The first child stays hidden until this target becomes current, and `Update` shows it
		   // while `isNow` holds.
		   transform.GetChild(0).gameObject.SetActive(false);
		}
		
	}
	// Update is called once per frame
	void Update () {
		  // A FlyPoint turns to face the plane only while it is more than 30 units away, and
		  // otherwise keeps its last orientation.
		  if(targetName=="FlyPoint" && isNow && Vector3.Distance(GameObject.Find("GamePlane").transform.position,transform.position)>30)
		  {
			   gameObject.transform.LookAt(GameObject.Find("GamePlane").transform);                       
		  }
		  if(isNow && isLanded)
		  {
			// Completion needs three things together: the plane is still inside the trigger, its
			// state is "landing" and its speed is below 100.
			if(player.GetComponent<plane>().state=="landing" && player.rigidbody.velocity.magnitude<100 )
			{
			  isOver=true;
			}
		  }
		   if(targetName=="StopPoint" && isNow )
		   {
		     transform.GetChild(0).gameObject.SetActive(true);
		   }
	}

	public void Reset()
	{

		if(targetName=="FlyPoint")
		{
			transform.position=oldPosition;
			transform.rotation=Quaternion.Euler(oldRotation);
			transform.localScale=oldScale;
			targetObject.renderer.material.color=oldColor;
			isOver=false;
			isNow=false;
		}
		if(targetName=="StopPoint")
		{
			transform.position=oldPosition;
			transform.rotation=Quaternion.Euler(oldRotation);
			transform.localScale=oldScale;
			isNow=false;
			isOver=false;

		}
	}
	void OnTriggerEnter(Collider other)
	{
	  if(isNow)
	  {
		if(targetName=="StopPoint" && other.gameObject.name=="landCube" )
		{
		   isLanded=true;
		}
		// `!isOver` lets each FlyPoint score only once.
		if(targetName=="FlyPoint" &&(!isOver) && other.gameObject.name=="landCube" )
		{
			targetObject.renderer.material.color=Color.green;
			// A zero-time scale with a 1 second delay makes the target vanish one second after the
			// hit.
			iTween.ScaleTo(gameObject,iTween.Hash("x",0,"y",0,"time",0,"delay",1));
			// Each hit on any target raises the bell's pitch by 0.1, so successive bells go 1.1,
			// 1.2 and so on; `Reset` does not restore this value.
			pitch+=0.1f;
			SoundEffect.PlayEffect("ps_Bell",1.0f,pitch,0);
			isOver=true;
			ParticleSystem p=GetComponent<ParticleSystem>();
           if (p != null)
           {
               p.enableEmission = false;
           }
			
		}
	  }
	}
	
	void OnTriggerExit(Collider other)
	{
		// The landing flag clears on exit even when this target is not current.
		if(targetName=="StopPoint" && other.gameObject.name=="landCube" )
		{
		   isLanded=false;
		}
	}
}
