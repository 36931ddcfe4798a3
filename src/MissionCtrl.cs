/*
 * Drives a level's chain of fly points and its win and lose checks. Start gathers every
 * GameMissonTarget under the sibling FlyPoints object in child order, tints each, and activates
 * the first. Update counts time down while GameData.isStop is false, moves on once the current
 * point reports isOver, and shows the win menu after the last point. A crash, a missed landing or
 * running out of time shows the lose menu, and isShowingMenu lets only the first end state fire.
 */
using UnityEngine;
using System.Collections;

public class MissionCtrl : MonoBehaviour {

	public GameMissonTarget[] missionList;
	public ArrayList missionRadarPoint=new ArrayList();
	public int nowMissionID = -1;
	public GameMissonTarget nowTarget;

	public bool missionOver = true;

	public float time=100;
	private GUICtrl ui;
	private float oldtime;
	
	public int jin = 1000;
	public int yin = 100;
	public int tong = 10;

	private GameObject controls;

	public Color currentTargetColor;

	// Use this for initialization
	void Start () {
		controls = GameObject.FindGameObjectWithTag ("ControlUI");
		ui=GameObject.FindGameObjectWithTag("GameGUI").GetComponent<GUICtrl>();
		nowMissionID = -1;
		Transform points = transform.parent.Find ("FlyPoints");
		missionList = new GameMissonTarget[points.childCount];
		for(int i=0;i<points.childCount;i++)
		{
			missionList[i]=points.GetChild(i).GetComponent<GameMissonTarget>();
			missionList[i].init(new Color(0.7f,0.2f,0.2f,1f));
		}
		ActivateNextPoint ();
		oldtime = time;
	}

    private bool adShowed;
    private bool isShowingMenu;
	// Update is called once per frame
	void Update () {
		if(!GameData.isStop)
		{
			time-=Time.deltaTime;
		}
		// The next point activates one frame after missionOver is set, because the isOver check
		// below runs after this one.
		if(missionOver && nowMissionID+1<missionList.Length)
		{
			ActivateNextPoint();
		}
		// Needs at least one fly point, so that Start has raised nowMissionID to 0 or more before
		// this index.
		if(!isShowingMenu && missionList[nowMissionID].isOver)
		{
			missionOver=true;
			// Only finishing the last point wins: with 3 points, that happens when nowMissionID is
			// 2.
			if(	nowMissionID+1==missionList.Length)
			{
				ui.ShowWin();
				ui.WinMenu.GetComponent<Inactivator>().Lock();
				controls.SetActive(false);
                isShowingMenu = true;
				GameData.isStop=true;
			}
		}
  		if(!isShowingMenu && GameObject.Find("GamePlane").GetComponent<plane>().state=="destroy")
		{
			Debug.Log("CRASHED");
			ui.ShowLose("You crashed!");
			ui.LoseMenu.GetComponent<Inactivator>().Lock();
			controls.SetActive(false);
            isShowingMenu = true;
            GameData.isStop = true;
		}
        if (!isShowingMenu && time<=0)
		{
			ui.ShowLose("Time up!");
			ui.LoseMenu.GetComponent<Inactivator>().Lock();
			controls.SetActive(false);
            isShowingMenu = true;
            GameData.isStop = true;
		}
  		if(!isShowingMenu && GameObject.Find("GamePlane").GetComponent<plane>().state=="landmiss")
		{
			ui.ShowLose("Missed Landing");
			ui.LoseMenu.GetComponent<Inactivator>().Lock();
			controls.SetActive(false);
			isShowingMenu = true;
			GameData.isStop=true;
		}
	}
	
	public void ResetMisson()
	{
        adShowed = false;
		LoadingCtrl.ChangeScene ("LoadLevelScene");
		// oldtime holds the limit captured in Start, so the countdown restarts from it.
		time = oldtime;
		nowMissionID = -1;
		missionOver = true;
		GameMissonTarget.pitch = 1f;
		for(int i=0;i<missionList.Length;i++)
		{
			missionList[i].Reset();
		}
		foreach(RaderPoint i in missionRadarPoint)
		{
			i.gameObject.SetActive(false);
		}
		missionRadarPoint.Clear ();
        isShowingMenu = false;
		controls.SetActive(true);
		GameObject.Find("GamePlane").GetComponent<plane>().Reset();
	}
	
	void ActivateNextPoint()
	{
		// Past the last point this does nothing, which keeps nowMissionID inside the array.
		if(missionList.Length>nowMissionID+1)
		{
			nowMissionID++;
			missionList[nowMissionID].isNow=true;
			ParticleSystem ps= missionList[nowMissionID].GetComponent<ParticleSystem>();
			if(ps!=null)
			{
				ps.enableEmission=true;
			}
			nowTarget=missionList[nowMissionID];
			missionOver=false;
			// Only points whose targetName is FlyPoint get the light blue highlight on their
			// target object.
			if(missionList[nowMissionID].targetName=="FlyPoint")
			{
				missionList[nowMissionID].targetObject.renderer.material.color=new Color(0.4f,0.761f,1f,1f);
			}
		}
	}
}
