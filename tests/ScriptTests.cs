/*
 * Tests single level scripts apart from a built level. Each test resets the engine, makes bare
 * objects with just the components a script needs, fills the script's fields by hand and steps
 * Engine.Frame. Run uses a fixed delta of 0.02 seconds unless one is given, so frame counts turn
 * into seconds. Messages the engine would send, such as OnValidate, OnDrawGizmos and collisions,
 * are sent with SendMessage, and console output is captured to read what a stunt logs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scripts that a level places on its objects, driven by the engine's frame loop.
public class ScriptTests {
	/// <summary>
	/// Steps the engine the given number of frames, all with the same delta time.
	/// </summary>
	static void Run(int frames, float deltaTime = 0.02f) { for(int i = 0; i < frames; i++) Engine.Frame(deltaTime); }

	/// <summary>
	/// Makes an object with the given components and, when a parent is passed, sets it as the
	/// transform's parent.
	/// </summary>
	static GameObject Add(string name, GameObject parent, params Type[] components) {
		GameObject obj = new GameObject(name, components);
		if(parent != null) obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>
	/// Builds a 1000 by 1000 zone with four child objects that have Renderers, watching the given
	/// plane. OnValidate is sent by hand so that the zone places its children at half the size,
	/// 500.
	/// </summary>
	static NoFlyZone Zone(GameObject gamePlane) {
		NoFlyZone zone = Add("Zone", null, typeof(NoFlyZone)).GetComponent<NoFlyZone>();
		zone.Size = new Vector2(1000, 1000);
		zone.N = Add("N", zone.gameObject, typeof(Renderer));
		zone.S = Add("S", zone.gameObject, typeof(Renderer));
		zone.E = Add("E", zone.gameObject, typeof(Renderer));
		zone.W = Add("W", zone.gameObject, typeof(Renderer));
		zone.gameplane = gamePlane;
		zone.gameObject.SendMessage("OnValidate");
		return zone;
	}

	[Fact]
	public void LeavingTheNoFlyZoneFadesAndTurnsThePlaneBack() {
		Engine.Reset();
		GameObject gamePlane = new GameObject("GamePlane");
		NoFlyZone zone = Zone(gamePlane);
		Assert.Equal(500, zone.N.transform.localPosition.z);
		Assert.Equal(-500, zone.W.transform.localPosition.x);
		Run(1);
		// Well inside the zone, the child's material is fully transparent.
		Assert.Equal(0, zone.N.renderer.material.color.a, 2);
		// At z 400, 100 from the edge at 500, alpha rises to 0.8 and the gizmo colour is a faint
		// green.
		gamePlane.transform.position = new Vector3(0, 0, 400);
		Run(1);
		Assert.Equal(0.8f, zone.N.renderer.material.color.a, 2);
		zone.gameObject.SendMessage("OnDrawGizmos");
		Assert.Equal(new Color(0, 1, 0, 0.05f), Gizmos.color);

		// Just past the edge the gizmo turns red; for the first 30 frames the camera fades out
		// while the plane's z is left unchanged.
		gamePlane.transform.position = new Vector3(0, 0, 500.5f);
		zone.gameObject.SendMessage("OnDrawGizmos");
		Assert.Equal(new Color(1, 0, 0, 0.3f), Gizmos.color);
		Run(30);
		Assert.InRange(CameraFade.color.a, 0.4f, 0.7f);
		Assert.Equal(500.5f, gamePlane.transform.position.z);
		// By frame 60 the fade is nearly full, and the plane faces 180 degrees at 499.5, 1 inside
		// the edge.
		Run(30);
		Assert.InRange(CameraFade.color.a, 0.9f, 1f);
		Assert.Equal(180, gamePlane.transform.eulerAngles.y, 3);
		Assert.Equal(499.5f, gamePlane.transform.position.z, 3);
		// 260 more frames clear the fade.
		Run(260);
		Assert.Equal(0, CameraFade.color.a);
	}

	[Fact]
	public void NoFlyZoneWatchesAgainAfterTheFadeIn() {
		Engine.Reset();
		GameObject gamePlane = new GameObject("GamePlane");
		Zone(gamePlane);
		gamePlane.transform.position = new Vector3(0, 0, 500.5f);
		// 320 frames cover a full fade out and in; afterwards a crossing of the opposite edge is
		// handled again and ends at -499.5.
		Run(320);
		gamePlane.transform.position = new Vector3(0, 0, -500.5f);
		Run(60);
		Assert.Equal(-499.5f, gamePlane.transform.position.z, 3);
	}

	/// <summary>
	/// Sends a plane-through-box collision sequence, with a ground contact in between when asked,
	/// and returns what was logged. Console output is redirected only around the messages and
	/// restored before the asserts.
	/// </summary>
	static string Stunt(bool touchGround) {
		Engine.Reset();
		GameObject gamePlane = new GameObject("GamePlane", typeof(Stunt));
		GameObject box = new GameObject("Box", typeof(StuntBox));
		Run(1);
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		box.SendMessage("OnCollisionEnter", new Collision(gamePlane));
		gamePlane.SendMessage("OnCollisionEnter", new Collision(box));
		if(touchGround) gamePlane.SendMessage("OnCollisionEnter", new Collision(new GameObject("Ground")));
		box.SendMessage("OnCollisionExit", new Collision(gamePlane));
		Console.SetOut(output);
		// In both cases the box gets a name starting StuntBox_, and the stunt is no longer under
		// way once the box is left.
		Assert.StartsWith("StuntBox_", box.name);
		Assert.False(gamePlane.GetComponent<Stunt>().Initiated);
		return log.ToString().Trim();
	}

	[Fact]
	public void AStuntThroughABoxSucceeds() {
		Assert.Equal("Yolo Success", Stunt(false));
	}

	[Fact]
	public void AStuntFailsOnAContactOtherThanABox() {
		Assert.Equal("Yolo failed", Stunt(true));
	}

	[Fact]
	public void TheChosenLevelAndLandscapesAreShown() {
		Engine.Reset();
		// level_num 2 selects the second entry of Levels, index 1, which starts inactive so the
		// test shows it being switched on while the others are switched off.
		PlayerPrefs.SetInt("level_num", 2);
		LevelManager manager = new GameObject("Levels", typeof(LevelManager)).GetComponent<LevelManager>();
		manager.Levels = new[] { new GameObject("L1"), new GameObject("L2"), new GameObject("L3") };
		manager.Levels[1].SetActive(false);
		AreaChecker area = new GameObject("Area", typeof(AreaChecker)).GetComponent<AreaChecker>();
		area.City = new GameObject("City");
		area.FlatLand = new GameObject("FlatLand");
		area.Mountains = new GameObject("Mountains");
		// ShowFlatLand leaves only the FlatLand landscape active.
		area.ShowFlatLand = true;
		Run(1);
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(manager.Levels, l => l.activeSelf));
		Assert.Equal(new[] { false, true, false }, new[] { area.City.activeSelf, area.FlatLand.activeSelf, area.Mountains.activeSelf });
	}

	[Fact]
	public void ForceLevelLeavesTheLevelsAlone() {
		Engine.Reset();
		LevelManager manager = new GameObject("Levels", typeof(LevelManager)).GetComponent<LevelManager>();
		manager.Levels = new[] { new GameObject("L1"), new GameObject("L2") };
		// ForceLevel skips the choice, so both levels keep their active state.
		manager.ForceLevel = true;
		Run(1);
		Assert.True(manager.Levels[0].activeSelf && manager.Levels[1].activeSelf);
	}

	/// <summary>
	/// Makes a menu script holding one Selectable and one CanvasGroup, then locks them, hiding them
	/// when hide is true.
	/// </summary>
	static Inactivator Locker(bool hide) {
		Engine.Reset();
		Inactivator locker = new GameObject("Menu", typeof(Inactivator)).GetComponent<Inactivator>();
		locker.InterActiveObjects = new[] { new GameObject("Button", typeof(Selectable)).GetComponent<Selectable>() };
		locker.GroupObjects = new[] { new GameObject("Group", typeof(CanvasGroup)).GetComponent<CanvasGroup>() };
		locker.Hide = hide;
		locker.Lock();
		return locker;
	}

	[Fact]
	public void ButtonsAreLockedAndUnlocked() {
		// Without Hide, Lock turns off interaction but leaves the objects active.
		Inactivator locker = Locker(false);
		Assert.False(locker.InterActiveObjects[0].interactable || locker.GroupObjects[0].interactable);
		Assert.True(locker.InterActiveObjects[0].gameObject.activeSelf && locker.GroupObjects[0].gameObject.activeSelf);
		locker.Unlock();
		Assert.True(locker.InterActiveObjects[0].interactable && locker.GroupObjects[0].interactable);
	}

	[Fact]
	public void HiddenButtonsAreDeactivatedAndBack() {
		// With Hide, Lock deactivates the objects and leaves interactable as it was; Unlock
		// activates them again.
		Inactivator locker = Locker(true);
		Assert.False(locker.InterActiveObjects[0].gameObject.activeSelf || locker.GroupObjects[0].gameObject.activeSelf);
		Assert.True(locker.InterActiveObjects[0].interactable);
		locker.Unlock();
		Assert.True(locker.InterActiveObjects[0].gameObject.activeSelf && locker.GroupObjects[0].gameObject.activeSelf);
	}

	[Fact]
	public void DecorMovesAsItsCommentsSay() {
		Engine.Reset();
		Rotate rotate = new GameObject("Windmill", typeof(Rotate)).GetComponent<Rotate>();
		rotate.SpeedX = rotate.SpeedZ = 0;
		rotate.SpeedY = 1;
		CoSineMotion bird = new GameObject("Bird", typeof(CoSineMotion)).GetComponent<CoSineMotion>();
		bird.transform.localPosition = new Vector3(10, 10, 10);
		GameObject balloon = new GameObject("Balloon");
		FollowHeight shadow = new GameObject("Shadow", typeof(FollowHeight)).GetComponent<FollowHeight>();
		shadow.follow = balloon;
		ScrollingUVs road = new GameObject("Road", typeof(Renderer), typeof(ScrollingUVs)).GetComponent<ScrollingUVs>();
		road.transform.localScale = new Vector3(2000, 1, 1);
		tk2dSprite sign = new GameObject("Sign", typeof(tk2dSprite), typeof(YoyoFader)).GetComponent<tk2dSprite>();

		balloon.transform.position = new Vector3(5, 30, 5);
		// Ten frames of 0.1 give one second of motion for every script here.
		Run(10, 0.1f);
		// SpeedY of 1 gives a 10-degree turn after one second.
		Assert.Equal(10, rotate.transform.eulerAngles.y, 3);
		// The bird moves on a circle of radius 1 around its start at 10,10,10, at angle 10 / π
		// after one second.
		Assert.Equal(10 + Mathf.Cos(10 / Mathf.PI), bird.transform.localPosition.x, 3);
		Assert.Equal(10 + Mathf.Sin(10 / Mathf.PI), bird.transform.localPosition.y, 3);
		// The shadow takes the balloon's height, with x and z at 0.
		Assert.Equal(new Vector3(0, 30, 0), shadow.transform.position);
		// The road's x scale of 2000 gives a texture tiling of 2 and an offset of 1 after one
		// second.
		Assert.Equal(2, road.renderer.sharedMaterial.mainTextureScale.x, 3);
		Assert.Equal(1, road.renderer.material.GetTextureOffset("_MainTex").x, 3);
		// The sign's alpha is 0.5 after one second and back at 1 after 1.3 seconds.
		Assert.Equal(0.5f, sign.color.a, 3);
		Run(3, 0.1f);
		Assert.Equal(1, sign.color.a, 3);
	}

	[Fact]
	public void HelpPagesSlideByButtonAndDragThenLeave() {
		Engine.Reset();
		GameObject cam = new GameObject("MainPageCtrl", typeof(Camera));
		GameHelp help = new GameObject("Help", typeof(GameHelp)).GetComponent<GameHelp>();
		help.title = new GameObject("Title", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		help.page = new GameObject("Pages");
		help.pages = new GameObject[4];
		for(int i = 0; i < 4; i++)
		{
			help.pages[i] = Add("Page" + i, help.page);
			// Pages sit 100 apart, so showing page n moves the page holder to -100 n.
			help.pages[i].transform.localPosition = new Vector3(100 * i, 0, 0);
		}
		help.leftButton = Add("Left", null, typeof(tk2dButton)).GetComponent<tk2dButton>();
		help.rightButton = Add("Right", null, typeof(tk2dButton)).GetComponent<tk2dButton>();
		help.backButton = Add("Back", null, typeof(tk2dButton)).GetComponent<tk2dButton>();
		help.playButton = Add("Play", null, typeof(tk2dButton)).GetComponent<tk2dButton>();
		// One frame lets the help script start before any button is pressed.
		Run(1);
		help.rightButton.Press();
		Run(60);
		Assert.Equal(-100, help.page.transform.position.x);
		// Two more presses reach the last page, 3, and the title follows the page shown.
		help.rightButton.Press();
		help.rightButton.Press();
		Run(60);
		Assert.Equal(3, help.current);
		Assert.Equal("t_gamerules", help.title.spriteName);
		help.leftButton.Press();
		Run(60);
		Assert.Equal(-200, help.page.transform.position.x);
		Assert.Equal("t_howtoplaybig", help.title.spriteName);

		// A mouse drag of -60 moves the pages with the pointer from -200 to -260, and on release
		// they snap on to page 3 at -300.
		Input.mousePosition = Vector3.zero;
		Input.mouseDown = true;
		Run(1);
		Input.mousePosition = new Vector3(-60, 0, 0);
		Run(1);
		Assert.Equal(-260, help.page.transform.position.x);
		Input.mouseUp = true;
		Run(60);
		Assert.Equal(3, help.current);
		Assert.Equal(-300, help.page.transform.position.x);
		// Reset jumps back to the first page at once.
		help.Reset();
		Assert.Equal(0, help.current);
		Assert.Equal(0, help.page.transform.position.x);

		// Back loads GameStart only after 20 to 30 frames, and puts the main page camera at
		// SceneCtrl.screenHeight.
		help.backButton.Press();
		Run(20);
		Assert.NotEqual("GameStart", Application.loadedLevelName);
		Run(10);
		Assert.Equal("GameStart", Application.loadedLevelName);
		Assert.Equal(SceneCtrl.screenHeight, cam.transform.position.y);
		// Play loads the level select within 30 frames.
		help.playButton.Press();
		Run(30);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}
}
