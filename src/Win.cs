/*
 * Shows the level-complete screen. It grades the mission time into zero to three medals, keeps the
 * best star count and unlocks the next level, then animates the medals and a top banner. Each
 * medal tween ends in a PlayN callback that feeds OnTweenComplete, and the banner appears once
 * that count matches the grade. OnNext picks the next scene, sending players to level select at
 * the 6, 11 and 16 gates when stars fall short.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Win : MonoBehaviour {

	int winlevel = 0;
	public RectTransform MedalOne;
	public RectTransform MedalTwo;
	public RectTransform MedalThree;
	public RectTransform TopBanner;
	private int count;

	public float duration = 0.05f;

	// Use this for initialization
	void Start () {
		MedalOne.gameObject.SetActive(false);
		MedalTwo.gameObject.SetActive(false);
		MedalThree.gameObject.SetActive(false);
		TopBanner.gameObject.SetActive(false);
		MedalOne.localScale = new Vector3(4,4,4);
		MedalTwo.localScale = new Vector3(4,4,4);
		MedalThree.localScale = new Vector3(4,4,4);
		TopBanner.localScale = new Vector3(2,2,2);

	}


	public void OnShow()
	{
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		gameObject.SetActive(true);
		// A first-person view is switched back before the plane is stopped.
		if(GameObject.Find("GamePlane").GetComponent<plane>().ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist)
		{
			transform.parent.GetComponent<GUICtrl>().ChangeView();
		}
		GameObject.Find("GamePlane").GetComponent<plane>().Stop();

		MissionCtrl mission = GameObject.Find("a_Mission").GetComponent<MissionCtrl>();
		// Thresholds are checked from highest to lowest. With time below tong, winlevel stays 0.
		winlevel = 0;
		// count is reset so OnTweenComplete counts only the medal tweens of this showing.
		count = 0;
		if(mission.time >= mission.jin)
		{
			winlevel = 3;
		}
		else if(mission.time >= mission.yin)
		{
			winlevel = 2;
		}
		else if(mission.time >= mission.tong)
		{
			winlevel = 1;
		}

		// Stars are stored only when better, so a saved 3 stays when this run earns 2.
		if(PlayerPrefs.GetInt("levelstars" + GameData.nowLevel, 0) < winlevel)
		{
			PlayerPrefs.SetInt("levelstars" + GameData.nowLevel, winlevel);
		}
		if(GameData.nowLevel < 20)
		{
			PlayerPrefs.SetInt("level" + (GameData.nowLevel + 1), 1);
		}
		GameData.SaveData();
		Debug.Log(winlevel);
		// Tweens are staggered by duration: with 0.05 they end at 0.15, 0.2 and 0.25 seconds. With
		// winlevel 0 no tween runs, so the banner never appears.
		if(winlevel > 0)
		{
			Invoke("ShowMedalOne", 0.1f);
			ScaleImage(MedalOne, Play1, 0.1f);
		}
		if(winlevel > 1)
		{
			ScaleImage(MedalTwo, Play2, duration+0.1f);
			Invoke("ShowMedalTwo", duration);
		}
		if(winlevel > 2)
		{
			ScaleImage(MedalThree , Play3, duration*2+0.1f);
			Invoke("ShowMedalThree", duration*2);
		}
	}

	void ShowMedalOne()
	{
		MedalOne.gameObject.SetActive(true);
	}

	void ShowMedalTwo()
	{
		MedalTwo.gameObject.SetActive(true);
	}

	void ShowMedalThree()
	{
		MedalThree.gameObject.SetActive(true);
	}

	public void OnNext()
	{
		GameData.nowLevel = PlayerPrefs.GetInt("level_num");
		// When nowLevel is 20 this loads the ending, and every later check fails, so nothing else
		// loads.
		if(GameData.nowLevel+1 == 21)
		{
			LoadingCtrl.ChangeScene("ending");
		}
		// For example, after level 5, moving on to 6 needs allstars above levelkstar[1]; otherwise
		// level select opens on page 1.
		if(GameData.nowLevel+1 == 6 && PlayerPrefs.GetInt("allstars", 0) <= GameData.levelkstar[1])
		{
			SceneCtrl.LoadPage("LevelSelect");
			LevelSelectCtrl.firstpage = 1;
			return;
		}
		if(GameData.nowLevel+1 == 11 && PlayerPrefs.GetInt("allstars", 0) <= GameData.levelkstar[2])
		{
			SceneCtrl.LoadPage("LevelSelect");
			LevelSelectCtrl.firstpage = 2;
			return;
		}
		if(GameData.nowLevel+1 == 16 && PlayerPrefs.GetInt("allstars", 0) <= GameData.levelkstar[3])
		{
			SceneCtrl.LoadPage("LevelSelect");
			LevelSelectCtrl.firstpage = 3;
			return;
		}
		if(GameData.nowLevel < 20)
		{
			GameData.nowLevel ++;
			PlayerPrefs.SetInt("level_num", GameData.nowLevel);
			LoadingCtrl.ChangeScene("LoadLevelScene");
		}
	}

	void ScaleImage(RectTransform r, TweenCallback cb = null, float delay = 0)
	{
		// Tweens the scale from its current value to one over duration, using the object as the
		// tween id.
		DOTween.To(()=> r.localScale, x =>r.localScale = x, Vector3.one, duration)
			.OnComplete(cb)
			.SetDelay(delay)
			.SetId(r.gameObject)
			.SetEase(Ease.InExpo);
	}

	public void Retry()
	{
		GameData.isStop = false;
		GameObject.Find("a_Mission").GetComponent<MissionCtrl>().ResetMisson();
	}
	
	public void LevelSelect()
	{
		SceneCtrl.LoadPage("LevelSelect");
	}

	public void OnTweenComplete()
	{
		count++;
		// The equality holds once, after the last medal tween for this grade.
		if(count == winlevel)
		{
			TopBanner.gameObject.SetActive(true);
			ScaleImage(TopBanner, OnShake, 0);
		}
	}

	void OnShake()
	{
		DOTween.Shake(() => transform.position, x => transform.position = x, 1f, 50f, 30, 90f, true);
		Play4();
	}

	void Play1()
	{
		SoundEffect.PlayEffect("ps_Star", 1f, 1f);
		OnTweenComplete();
	}

	void Play2()
	{
		SoundEffect.PlayEffect("ps_Star", 1f, 1.2f);
		OnTweenComplete();
	}

	void Play3()
	{
		SoundEffect.PlayEffect("ps_Star", 1f, 1.6f);
		OnTweenComplete();
	}

	void Play4()
	{
		SoundEffect.PlayEffect("ps_HitWindow", 1f, 1f);
	}
}
