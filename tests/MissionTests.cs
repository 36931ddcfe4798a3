/*
 * Plays whole missions in the level that Level.Build sets up, stepping frames with Level.Step and
 * reading results through objects found by name. The helpers look up the mission controller, the
 * GUI controller and the plane by object name, so a test calls Level.Build before using them.
 * Engine state, PlayerPrefs included, is static and shared, which is why tests run one at a time.
 * Tests feed input by setting fields directly (Mission.time, the plane's angles, Level.Stick),
 * then step and check menus, saved prefs, sounds and positions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Flying, losing, retrying, the menus, stars, pause, views and the joystick, in the level that the
// example builds.
public class MissionTests {
	/// <summary>
	/// Advances the given number of frames through Level.Step; zero or a negative count runs none.
	/// </summary>
	internal static void Run(int frames) { for(int i = 0; i < frames; i++) Level.Step(); }
	/// <summary>
	/// Finds the object by name and returns its component of type T, so it relies on the built
	/// level holding an object of that name.
	/// </summary>
	internal static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// These look up their objects on each read, so they always see the objects of the latest
	/// build.
	/// </summary>
	static MissionCtrl Mission { get { return Get<MissionCtrl>("a_Mission"); } }
	static GUICtrl Gui { get { return Get<GUICtrl>("GameGUI"); } }
	static plane Plane { get { return Get<plane>("GamePlane"); } }
	/// <summary>
	/// Counts the active medal children under the win menu, giving the 0 to 3 stars shown.
	/// </summary>
	static int Medals() { return new[] { "MedalOne", "MedalTwo", "MedalThree" }.Count(m => Gui.WinMenu.transform.Find(m).gameObject.activeSelf); }

	[Fact]
	public void FlyingBothRingsAndLandingWinsTheLevel() {
		Level.Build();
		Level.Step();
		// After one step the first ring is the current target and the second is not; the test
		// tells them apart by the green channel, 0.761 against 0.2, while the landing spot's first
		// child is still hidden.
		Assert.Equal(0.761f, Mission.missionList[0].targetObject.renderer.material.color.g);
		Assert.Equal(0.2f, Mission.missionList[1].targetObject.renderer.material.color.g);
		Assert.False(Mission.missionList[2].transform.GetChild(0).gameObject.activeSelf);

		// Program.Main flies the example's route to the end, and everything below checks the
		// winning state it leaves.
		Program.Main();
		foreach(GameMissonTarget ring in Mission.missionList.Take(2))
		{
			// Each of the two rings passed is expected fully green and shrunk to zero width.
			Assert.Equal(new Color(0, 1, 0, 1), ring.targetObject.renderer.material.color);
			Assert.Equal(0, ring.transform.localScale.x);
		}
		// The bell is expected at pitch 1.2 after the rings, and the retry test expects
		// GameMissonTarget.pitch back at 1.
		Assert.Equal(1.2f, Get<AudioSource>("ps_Bell").pitch, 4);
		Assert.True(Mission.missionList[2].transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Gui.WinMenu.gameObject.activeSelf);
		// Three medals and the banner, since the flight ends with as much time left as the
		// three-medal case in MedalsFollowTheTimeLeft.
		Assert.Equal(3, Medals());
		Assert.True(Gui.WinMenu.TopBanner.gameObject.activeSelf);
		Assert.Equal(1.6f, Get<AudioSource>("ps_Star").pitch, 4);
		Assert.True(Get<AudioSource>("ps_HitWindow").isPlaying);
		// The win is saved as three stars for level 1, the running total, and a flag of 1 that
		// unlocks level 2.
		Assert.Equal(3, PlayerPrefs.GetInt("levelstars1"));
		Assert.Equal(3, PlayerPrefs.GetInt("allstars"));
		Assert.Equal(1, PlayerPrefs.GetInt("level2"));
		// Winning stops the plane and removes the on-screen controls.
		Assert.Equal(0, Plane.rigidbody.velocity.magnitude);
		Assert.Null(GameObject.Find("ControlUI"));
	}

	[Fact]
	public void CrashAndTimeUpLose() {
		Level.Build();
		Level.Step();
		// With the nose pitched 60 degrees down, the plane reaches the "destroy" state within 20
		// frames.
		Plane.transform.eulerAngles = new Vector3(60, 0, 0);
		Run(20);
		Assert.Equal("destroy", Plane.state);
		Assert.Equal("You crashed!", Gui.LoseMenu.ContextMessage.text);
		Assert.True(Gui.LoseMenu.gameObject.activeSelf);
		Assert.True(Get<AudioSource>("ps_Lose").isPlaying);
		Assert.Equal(0, Plane.rigidbody.velocity.magnitude);

		// Retry restarts the level, and one step later the controls are back.
		Gui.LoseMenu.OnRetry();
		Level.Step();
		Assert.NotNull(GameObject.Find("ControlUI"));
		// One step takes 0.02 off the clock, as the retry test's 59.98 shows, so 0.01 runs out on
		// the next step.
		Mission.time = 0.01f;
		Level.Step();
		Assert.Equal("Time up!", Gui.LoseMenu.ContextMessage.text);
		// The lose menu is expected at full scale once it is shown for the timeout.
		Assert.Equal(Vector3.one, Gui.LoseMenu.transform.localScale);
		Assert.True(GameData.isStop);
		Assert.Equal(0, Plane.rigidbody.velocity.magnitude);
	}

	[Fact]
	public void StoppingOffTheLandingSpotShowsMissedLandingOnce() {
		Level.Build();
		Level.Step();
		// Starting low and nearly level, the plane comes to rest away from the landing spot within
		// 200 frames.
		Plane.transform.position = new Vector3(0, 0.5f, 0);
		Plane.transform.eulerAngles = new Vector3(5, 0, 0);
		Run(200);
		Assert.Equal("landmiss", Plane.state);
		Assert.Equal("Missed Landing", Gui.LoseMenu.ContextMessage.text);
		Assert.Null(GameObject.Find("ControlUI"));
		Assert.Equal(0, Plane.rigidbody.velocity.magnitude);
		// Clearing the message and stepping again checks that the missed landing is not reported a
		// second time.
		Gui.LoseMenu.ContextMessage.text = "";
		Run(5);
		Assert.Equal("", Gui.LoseMenu.ContextMessage.text);
	}

	[Fact]
	public void EachRetryButtonStartsTheLevelAgain() {
		// Each pass rebuilds the level, flies until the first ring is passed, then uses one menu's
		// retry.
		foreach(string menu in new[] { "Win", "Lose", "Pause" })
		{
			Level.Build();
			// This relies on the plane reaching the first ring on its own, without any input.
			do Level.Step(); while(!Mission.missionList[0].isOver);
			if(menu == "Win") Gui.WinMenu.Retry();
			else if(menu == "Lose") Gui.LoseMenu.OnRetry();
			else Gui.PauseMenu.OnRetry();
			Level.Step();
			// 59.98 is a 60-second clock less one 0.02 frame.
			Assert.Equal(59.98f, Mission.time, 3);
			Assert.Equal(0, Mission.nowMissionID);
			Assert.True(Mission.missionList[0].isNow);
			Assert.False(Mission.missionList[0].isOver);
			Assert.Equal(0.761f, Mission.missionList[0].targetObject.renderer.material.color.g);
			Assert.Equal(1f, GameMissonTarget.pitch);
			Assert.Equal("fly", Plane.state);
			// The plane is back near its start, below z 5.
			Assert.True(Plane.transform.position.z < 5);
			// Each retry goes through the LoadLevelScene scene.
			Assert.Equal("LoadLevelScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void EachMenuGoesBackToTheLevelSelect() {
		Level.Build();
		Gui.WinMenu.LevelSelect();
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		// The recorded scene is cleared between menus, so each check sees only its own menu's
		// load.
		Application.LoadLevel("");
		Gui.LoseMenu.OnLevelSelect();
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Application.LoadLevel("");
		Gui.PauseMenu.OnLevelSelect();
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void NextLevelIsSavedAndLoaded() {
		Level.Build();
		// Going on from level 1 saves 2 as level_num, sets GameData.nowLevel and loads through
		// LoadLevelScene.
		Gui.WinMenu.OnNext();
		Assert.Equal(2, PlayerPrefs.GetInt("level_num"));
		Assert.Equal(2, GameData.nowLevel);
		Assert.Equal("LoadLevelScene", Application.loadedLevelName);
	}

	[Fact]
	public void StarGatesSendBackToTheirPageAndLevel20Ends() {
		// Levels 5, 10 and 15 close pages 1 to 3, and going past each needs more than
		// GameData.levelkstar[page] stars in total.
		int[] levels = { 5, 10, 15 };
		for(int page = 1; page <= 3; page++)
		{
			Level.Build(levels[page - 1]);
			// With exactly the required count the next level stays shut: the player goes back to
			// that page of the level select and level_num keeps the current level.
			PlayerPrefs.SetInt("allstars", GameData.levelkstar[page]);
			Gui.WinMenu.OnNext();
			Assert.Equal("LevelSelect", Application.loadedLevelName);
			Assert.Equal(page, LevelSelectCtrl.firstpage);
			Assert.Equal(levels[page - 1], PlayerPrefs.GetInt("level_num"));

			// One more star lets the next level load and be saved.
			PlayerPrefs.SetInt("allstars", GameData.levelkstar[page] + 1);
			Gui.WinMenu.OnNext();
			Assert.Equal("LoadLevelScene", Application.loadedLevelName);
			Assert.Equal(levels[page - 1] + 1, PlayerPrefs.GetInt("level_num"));
		}
		// Level 20 is the last, so going on loads the ending and level_num stays at 20.
		Level.Build(20);
		Gui.WinMenu.OnNext();
		Assert.Equal("ending", Application.loadedLevelName);
		Assert.Equal(20, PlayerPrefs.GetInt("level_num"));
	}

	[Fact]
	public void MedalsFollowTheTimeLeft() {
		// Time left for each medal count: 5 seconds gives none, 25 one, 45 two and 55 three.
		float[] times = { 5, 25, 45, 55 };
		for(int medals = 0; medals <= 3; medals++)
		{
			Level.Build();
			Level.Step();
			Mission.time = times[medals];
			// ShowWin is called directly to skip the flight, and the 60 frames let the medals
			// appear before they are counted.
			Gui.ShowWin();
			Run(60);
			Assert.Equal(medals, Medals());
			Assert.Equal(medals, PlayerPrefs.GetInt("levelstars1"));
			// The banner shows only when at least one medal is won.
			Assert.Equal(medals > 0, Gui.WinMenu.TopBanner.gameObject.activeSelf);
		}
	}

	[Fact]
	public void AWorseReplayKeepsTheBestStars() {
		Level.Build();
		// Stars saved earlier: 3 for level 1 and 2 for level 2.
		PlayerPrefs.SetInt("levelstars1", 3);
		PlayerPrefs.SetInt("levelstars2", 2);
		Level.Step();
		// 25 seconds earns one star, which is below the saved 3, so level 1 keeps 3 and the total
		// is 3 + 2 = 5.
		Mission.time = 25;
		Gui.ShowWin();
		Assert.Equal(3, PlayerPrefs.GetInt("levelstars1"));
		Assert.Equal(5, PlayerPrefs.GetInt("allstars"));
	}

	[Fact]
	public void PauseHoldsTheGameAndResumes() {
		Level.Build();
		Run(5);
		// Pause toggles: the first call freezes both the plane and the clock, and the second call
		// resumes them.
		Gui.Pause();
		Vector3 at = Plane.transform.position;
		float time = Mission.time;
		Run(10);
		Assert.True(Gui.PauseMenu.gameObject.activeSelf);
		Assert.Equal(at.z, Plane.transform.position.z);
		Assert.Equal(time, Mission.time);
		Gui.Pause();
		Run(10);
		Assert.False(Gui.PauseMenu.gameObject.activeSelf);
		Assert.True(Plane.transform.position.z > at.z);

		Selectable button = Gui.PauseMenu.transform.Find("Button").GetComponent<Selectable>();
		// OnShow toggles too: shown, it stops the game, disables the button and halts the plane;
		// called again, it hides the menu and restores all three.
		Gui.PauseMenu.OnShow();
		Assert.True(GameData.isStop);
		Assert.False(button.interactable);
		Assert.Equal(0, Plane.rigidbody.velocity.magnitude);
		Gui.PauseMenu.OnShow();
		Assert.False(Gui.PauseMenu.gameObject.activeSelf);
		Assert.False(GameData.isStop);
		Assert.True(button.interactable);
	}

	[Fact]
	public void ViewSwitchesBetweenCockpitAndChase() {
		Level.Build();
		Level.Step();
		Cabin cabin = Get<Cabin>("Cabin");
		ThirdCameraCtrl cam = Plane.ThirdCamera.GetComponent<ThirdCameraCtrl>();
		// The cockpit view puts the camera 2 ahead of the plane, with the cabin's Top at 200 and
		// Bottom at -200.
		Gui.ChangeView();
		Run(60);
		Assert.True(cam.isfrist);
		Assert.Equal(Plane.transform.position.z + 2, cam.transform.position.z, 3);
		Assert.Equal(200, cabin.Top.transform.localPosition.y, 3);
		Assert.Equal(-200, cabin.Bottom.transform.localPosition.y, 3);

		// Winning returns to the chase view, 20 behind the plane, with Top at 400.
		Gui.ShowWin();
		Run(60);
		Assert.False(cam.isfrist);
		Assert.Equal(Plane.transform.position.z - 20, cam.transform.position.z, 3);
		Assert.Equal(400, cabin.Top.transform.localPosition.y, 3);

		// With the cabin destroyed, ChangeView still has to switch the camera.
		Object.Destroy(cabin.gameObject);
		Gui.ChangeView();
		Assert.True(cam.isfrist);
	}

	[Fact]
	public void JoystickSteersDimsAndSpringsBack() {
		Level.Build();
		Level.Step();
		TouchInput stick = Get<TouchInput>("Joystick");
		Transform knob = stick.ControlKnobImage.transform;
		// A press at x 125 moves the knob there at once, 25 right of its rest at x 100.
		Get<TouchArea>("Joystick").OnPointerDown(new PointerEventData { position = new Vector2(125, 100) });
		Assert.Equal(125, knob.position.x);
		// Level.Stick holds a pointer offset of 25, and the ten drags let the interpolated delta
		// settle at 25 / 50 = 0.5.
		Level.Stick(new Vector2(25, 0));
		for(int i = 0; i < 10; i++) stick.OnDrag(new PointerEventData { position = new Vector2(125, 100) });
		Assert.Equal(0.5f, stick.delta.x, 3);
		Run(30);
		// Holding the stick halfway dims the control UI to alpha 0.5; letting go restores the
		// knob, the delta and the alpha.
		Assert.Equal(0.5f, Get<CanvasGroup>("ControlUI").alpha, 3);
		Level.Stick(null);
		Run(30);
		Assert.Equal(100, knob.position.x);
		Assert.Equal(0, stick.delta.x);
		Assert.Equal(1, Get<CanvasGroup>("ControlUI").alpha, 3);

		// With SyncCurve on, OnValidate copies CurveX into CurveY and sizes the dead-zone image to
		// 5.
		stick.SyncCurve = true;
		stick.CurveX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.5f));
		stick.gameObject.SendMessage("OnValidate");
		Assert.Equal(5, stick.DeadZoneImg.rectTransform.sizeDelta.x, 3);
		Assert.Equal(0.5f, stick.CurveY.Evaluate(1));
	}

	[Fact]
	public void DeadZoneBoxModeAndInterpolateShapeTheStick() {
		Level.Build();
		Level.Step();
		TouchInput stick = Get<TouchInput>("Joystick");
		Transform knob = stick.ControlKnobImage.transform;
		// A push of 4 from the centre at 100,100 falls inside the dead zone, so the delta stays 0.
		stick.SetPos(104, 100);
		Assert.Equal(0, stick.delta.x);

		// In round mode the knob stops 50 from the centre; box mode limits each axis on its own,
		// reaching the corner 150,150.
		stick.SetPos(200, 200);
		Assert.Equal(50, Vector3.Distance(knob.position, new Vector3(100, 100, 0)), 3);
		stick.BoxMode = true;
		stick.SetPos(200, 200);
		Assert.Equal(new Vector3(150, 150, 0), knob.position);

		// Without interpolation the delta is immediate: 25 left over the 50 range gives -0.5, and
		// back in round mode a diagonal push gives 1/√2 ≈ 0.7071 on x.
		stick.Interpolate = false;
		stick.SetPos(75, 100);
		Assert.Equal(-0.5f, stick.delta.x);
		stick.BoxMode = false;
		stick.SetPos(200, 200);
		Assert.Equal(0.7071f, stick.delta.x, 3);
	}

	[Fact]
	public void InvertedSteeringIsSavedAndPitchesTheOtherWay() {
		foreach(bool inverted in new[] { false, true })
		{
			Level.Build();
			// The preference is set after Build but before the first step, and the plane and the
			// Inverted marker are expected to follow it.
			PlayerPrefs.SetInt("InverseControls", inverted ? 1 : 0);
			Level.Step();
			Assert.Equal(inverted, Plane.inverseControls);
			Assert.Equal(inverted, GameObject.Find("Inverted") != null);
			// Pushing the stick up 40 keeps the nose from dipping normally, but dips it below
			// level when the controls are inverted.
			Level.Stick(new Vector2(0, 40));
			Run(20);
			Assert.Equal(inverted, Plane.transform.forward.y < 0);
		}
		// After the loop the saved value is 1, so switching flips it to 0 on the plane and in the
		// prefs.
		Get<InverseControlChanger>("InverseButton").SwitchControls();
		Assert.False(Plane.inverseControls);
		Assert.Equal(0, PlayerPrefs.GetInt("InverseControls"));
	}

	[Fact]
	public void TimeLeftIsShownInWholeSeconds() {
		Level.Build();
		Run(2);
		// 9.8 less one frame is 9.78, and it is shown as 9 in whole seconds.
		Mission.time = 9.8f;
		Level.Step();
		Assert.Equal("9", Get<Text>("Time").text);
	}
}
