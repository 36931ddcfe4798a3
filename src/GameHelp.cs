/*
 * Runs a paged help screen in which every page hangs under one container, `page`. The arrow
 * buttons step `current` and tween the container until that page sits at its origin. Dragging
 * moves the container with the pointer, and on release it snaps to the page nearest world x = 0.
 * Each frame, `Update` picks the title sprite from `current`, keeps the container at y = 0, and
 * reads touch input only while this screen's world y is 0.
 */
using UnityEngine;

public class GameHelp : MonoBehaviour {
	public tk2dSprite title;
	public GameObject page;
	public GameObject[] pages;
	public int current=0;
	private float delayTime=0;
	private bool isTouch=false;
	private Vector3 oldPosition;
	private float oldx=0.0f;
	public bool isMoving;
	public Camera camre;
	public tk2dButton leftButton;
	public tk2dButton rightButton;
	public tk2dButton backButton;
	public tk2dButton playButton;
	// Use this for initialization
	void  Start (){	
		backButton.ButtonPressedEvent += OnBack;
		playButton.ButtonPressedEvent += OnPlay;
		leftButton.ButtonPressedEvent += OnLeft;
		rightButton.ButtonPressedEvent += OnRight;
		// `TouchDeal` converts pointer positions through this camera, so an object named
		// `MainPageCtrl` must exist by the time `Start` runs.
		camre=GameObject.Find("MainPageCtrl").camera;
	}
	
	
	void  OnPlay ( tk2dButton evt  ){
		SceneCtrl.StartChangePage("LevelSelect", SceneCtrl.down, iTween.EaseType.linear, 0.5f);
	}
	
	void  OnBack ( tk2dButton evt  ){
		SceneCtrl.StartChangePage("GameStart", SceneCtrl.up, iTween.EaseType.linear, 0.5f);	
	}
		
	
	public void  Reset (){
		// The slide is stopped before zeroing; otherwise a running `movepage` tween would keep
		// moving the container after the reset.
		iTween.StopByName(page,"movepage");
		page.transform.localPosition=Vector3.zero;
		current=0;
	}
	
	
	// Update is called once per frame
	void  Update (){
		// Page index 3 gets the rules title, and every other page gets the how-to-play title.
		if (current == 3) {
			title.SetSprite("t_gamerules");
		} else {
			title.SetSprite("t_howtoplaybig");
		}

		if(page.transform.localPosition.y!=0f)page.transform.localPosition=new Vector3(page.transform.localPosition.x,0,page.transform.localPosition.z);
		if(transform.position.y==0)TouchDeal();
	}
	
	
    void OnRight(tk2dButton evt )
	{
		if (current < pages.Length - 1)
        {
          current++;
		  // The container goes to the negative of the page's x, which brings that page to the
		  // container's origin; a page at x = 20 puts the container at x = -20.
		  iTween.MoveTo(page, iTween.Hash("time", 1, "name", "movepage","x",-pages[current].transform.localPosition.x));
		}
	}
	
	void OnLeft(tk2dButton evt )
	 {
		if (current> 0)
        {
          current--;
		   iTween.MoveTo(page, iTween.Hash("time", 1, "name", "movepage","x",-pages[current].transform.localPosition.x));
		}
	}
	
	/// <summary>
	/// Chooses the page whose world x is closest to zero and sets `current` to its index; on a tie
	/// the earlier page wins because the comparison is strict.
	/// </summary>
	void ActivateNearestPage()
	{
		GameObject target=null;
		int n=0;
		foreach( GameObject item in pages)
        {
			if(n==0)
			{
				target=item;
				current=0;
			}			
			else
			{
				if(Mathf.Abs(target.transform.position.x)>Mathf.Abs(item.transform.position.x))
				{
					target=item;
					current=n;				
				}
			}
			n++;
        }
		// `target` stays null only when `pages` is empty, and then no snap happens.
		if(target!=null)
		{
			delayTime=0.5f;
			iTween.MoveTo(page, iTween.Hash("time", 1, "name", "movepage","islocal",true,"x",-target.transform.localPosition.x));
		}
	}
	
	void TouchDeal()
	{
		if(Input.GetMouseButtonDown(0))
		{
			isTouch=true;
			isMoving=false;
			oldx=camre.ScreenToWorldPoint(Input.mousePosition).x;
			oldPosition=page.transform.position;
		}
		if(isTouch)
		{
			// This is the horizontal world distance since the press; dragging starts only once it
			// exceeds 10 units, so a tap on a button does not shift the page.
			float deltaX=-oldx+camre.ScreenToWorldPoint(Input.mousePosition).x;
			if(Mathf.Abs(deltaX)>10)
			{
				isMoving=true;
			}
			
			if(isMoving)
				page.transform.position=new Vector3(oldPosition.x-oldx+camre.ScreenToWorldPoint(Input.mousePosition).x,oldPosition.y,oldPosition.z);
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			isTouch=false;
			delayTime=0.2f;
			// Releasing always snaps, even after a tap that never started a drag.
			ActivateNearestPage();
		}
		Debug.Log(current);	
	}
}
