// The start's level: does the engine's part and no more. Builds one level in code with the objects
// and tags that the scripts look up, and steps it, sending the trigger and collision messages that
// physics would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Level {
	/// <summary>
	/// Targets whose box held landCube at the last Step; a message goes out only when a target
	/// joins or leaves this set.
	/// </summary>
	static readonly HashSet<GameMissonTarget> inside = new HashSet<GameMissonTarget>();
	/// <summary>
	/// Whether the plane was at or below height 0 at the last Step, so OnCollisionEnter is sent
	/// once per touch-down.
	/// </summary>
	static bool grounded;

	/// <summary>
	/// Forgets the last level and builds this one, picked as the level select would.
	/// </summary>
	public static void Build(int level = 1) {
		// Engine.Reset clears PlayerPrefs too, so level_num is saved after it; inside is cleared
		// because it still holds the destroyed level's targets.
		Engine.Reset();
		inside.Clear();
		grounded = false;
		PlayerPrefs.SetInt("level_num", level);
		GameData.nowLevel = level;
		GameData.isStop = false;
		// This value is static, so it would otherwise carry over from a level built earlier in the
		// same run.
		GameMissonTarget.pitch = 1f;

		GameObject root = new GameObject("Level" + level);
		MissionCtrl mission = Add(root, "a_Mission", typeof(MissionCtrl)).GetComponent<MissionCtrl>();
		mission.time = 60;
		mission.jin = 50;
		mission.yin = 40;
		mission.tong = 20;
		// The rings sit on the plane's start line: scale (20, 20, 10) gives a box reaching 10
		// either side in x and y and 5 in z, so landCube at (0, 19, z) is inside the first ring
		// for z from 195 to 205.
		GameObject points = Add(root, "FlyPoints");
		Ring(points, new Vector3(0, 20, 200));
		Ring(points, new Vector3(0, 20, 400));
		// Its box spans x -30 to 30, y -5 to 5 and z 750 to 1050, so landCube, one unit below a
		// plane held at height 0, is inside while the plane is on the spot.
		GameObject stop = Add(points, "StopPoint", typeof(GameMissonTarget), typeof(Collider));
		stop.transform.localPosition = new Vector3(0, 0, 900);
		stop.transform.localScale = new Vector3(60, 10, 300);
		// Marker must stay StopPoint's first child, because Program reads GetChild(0) to see
		// whether the spot is marked.
		Add(stop, "Marker", typeof(Renderer));
		new GameObject("Ground", typeof(Collider));

		// The Rigidbody lets Engine.Frame move the plane by the velocity that plane sets in
		// Update.
		GameObject gamePlane = new GameObject("GamePlane", typeof(Rigidbody), typeof(Stunt), typeof(plane));
		gamePlane.transform.position = new Vector3(0, 20, 0);
		Add(gamePlane, "landCube", typeof(Collider)).transform.localPosition = new Vector3(0, -1, 0);
		plane player = gamePlane.GetComponent<plane>();
		player.ThirdCamera = new GameObject("ThirdCamera", typeof(Camera), typeof(ThirdCameraCtrl));

		GameObject gui = new GameObject("GameGUI", typeof(GUICtrl)) { tag = "GameGUI" };
		GUICtrl ctrl = gui.GetComponent<GUICtrl>();
		ctrl.WinMenu = Menu(gui, "WinMenu", typeof(Win)).GetComponent<Win>();
		ctrl.WinMenu.MedalOne = Rect(ctrl.WinMenu.gameObject, "MedalOne");
		ctrl.WinMenu.MedalTwo = Rect(ctrl.WinMenu.gameObject, "MedalTwo");
		ctrl.WinMenu.MedalThree = Rect(ctrl.WinMenu.gameObject, "MedalThree");
		ctrl.WinMenu.TopBanner = Rect(ctrl.WinMenu.gameObject, "TopBanner");
		ctrl.LoseMenu = Menu(gui, "LoseMenu", typeof(Lose)).GetComponent<Lose>();
		ctrl.LoseMenu.ContextMessage = Add(ctrl.LoseMenu.gameObject, "Message", typeof(Text)).GetComponent<Text>();
		ctrl.PauseMenu = Menu(gui, "PauseMenu", typeof(Pause)).GetComponent<Pause>();

		GameObject controls = new GameObject("ControlUI", typeof(CanvasGroup)) { tag = "ControlUI" };
		TouchInput stick = Add(controls, "Joystick", typeof(RectTransform), typeof(TouchInput), typeof(TouchArea)).GetComponent<TouchInput>();
		stick.GetComponent<TouchArea>().Input = stick;
		stick.ControlKnobImage = Add(stick.gameObject, "Knob", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		// This is the knob's rest point; Stick presses at (100, 100) plus its offset.
		stick.ControlKnobImage.transform.position = new Vector3(100, 100, 0);
		stick.DeadZoneImg = Add(stick.gameObject, "DeadZone", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		stick.DeadZoneX = stick.DeadZoneY = 0.1f;
		stick.CurveX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		stick.CurveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		player.joystick = stick;
		Add(controls, "Time", typeof(Text), typeof(TimeDisplay));
		ButtonImageSwitch switcher = Add(controls, "InverseButton", typeof(ButtonImageSwitch), typeof(InverseControlChanger)).GetComponent<ButtonImageSwitch>();
		switcher.A = Add(switcher.gameObject, "Normal");
		switcher.B = Add(switcher.gameObject, "Inverted");
		switcher.B.SetActive(false);

		Cabin cabin = new GameObject("Cabin", typeof(Cabin)) { tag = "Cabin" }.GetComponent<Cabin>();
		cabin.Top = Rect(cabin.gameObject, "Top").gameObject;
		cabin.Bottom = Rect(cabin.gameObject, "Bottom").gameObject;
		// Each From is assigned in the statement that places its child, so the cabin starts at its
		// From pose.
		cabin.TopFrom = cabin.Top.transform.localPosition = new Vector3(0, 400, 0);
		cabin.TopTo = new Vector3(0, 200, 0);
		cabin.BottomFrom = cabin.Bottom.transform.localPosition = new Vector3(0, -400, 0);
		cabin.BottomTo = new Vector3(0, -200, 0);
	}

	/// <summary>
	/// One frame, then what physics would send: landCube entering and leaving the targets' boxes,
	/// and the plane meeting the ground at height 0, which holds it up.
	/// </summary>
	public static void Step(float deltaTime = 0.02f) {
		// The frame runs first so the tests below see this frame's movement.
		Engine.Frame(deltaTime);
		GameObject gamePlane = GameObject.Find("GamePlane");
		GameObject cube = gamePlane.transform.Find("landCube").gameObject;
		foreach(GameMissonTarget t in GameObject.Find("FlyPoints").GetComponentsInChildren<GameMissonTarget>())
		{
			// World position and scale make an axis-aligned box that ignores rotation, and 0 means
			// inside or on a face; for example, landCube at z 196 against the ring at z 200 gives
			// dz = max(4 - 5, 0) = 0.
			bool now = new Bounds(t.transform.position, t.transform.lossyScale).SqrDistance(cube.transform.position) == 0;
			if(now != inside.Contains(t))
			{
				if(now) inside.Add(t); else inside.Remove(t);
				t.gameObject.SendMessage(now ? "OnTriggerEnter" : "OnTriggerExit", cube.GetComponent<Collider>());
			}
		}
		Vector3 p = gamePlane.transform.position;
		// Example: a plane at y 0.3 moving down 0.5 a frame ends at -0.2, is set back to 0 and
		// gets OnCollisionEnter; while it stays at 0, grounded holds back further messages.
		bool low = p.y <= 0;
		if(low)
		{
			gamePlane.transform.position = new Vector3(p.x, 0, p.z);
			// Ground has no StuntBox prefix, so plane's OnCollisionEnter counts this as a
			// touch-down, which becomes a landing or a crash depending on its nose angle.
			if(!grounded) gamePlane.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Ground")));
		}
		grounded = low;
	}

	/// <summary>
	/// Presses the joystick this far from its rest point, or releases it when null.
	/// </summary>
	public static void Stick(Vector2? offset) {
		TouchInput stick = GameObject.Find("Joystick").GetComponent<TouchInput>();
		PointerEventData e = new PointerEventData { position = new Vector2(100, 100) + (offset ?? Vector2.zero) };
		if(offset == null) stick.OnPointerUp(e);
		else stick.OnPointerDown(e);
	}

	static GameObject Add(GameObject parent, string name, params Type[] components) {
		GameObject obj = new GameObject(name, components);
		// The stub's parent setter keeps local values, so positions set after Add are relative to
		// the parent.
		obj.transform.parent = parent.transform;
		return obj;
	}

	static void Ring(GameObject points, Vector3 at) {
		GameObject ring = Add(points, "FlyPoint", typeof(GameMissonTarget), typeof(ParticleSystem), typeof(Collider));
		ring.transform.localPosition = at;
		ring.transform.localScale = new Vector3(20, 20, 10);
		GameMissonTarget target = ring.GetComponent<GameMissonTarget>();
		target.targetName = "FlyPoint";
		target.targetObject = Add(ring, "Ring", typeof(Renderer));
	}

	static GameObject Menu(GameObject gui, string name, Type menu) {
		// The menu is built inactive, so Engine.Frame runs none of its scripts, Awake included,
		// and GameObject.Find misses it until it is activated.
		GameObject obj = Add(gui, name, typeof(RectTransform), typeof(CanvasGroup), typeof(Inactivator), menu);
		Inactivator locker = obj.GetComponent<Inactivator>();
		locker.InterActiveObjects = new Selectable[] { Add(obj, "Button", typeof(Selectable)).GetComponent<Selectable>() };
		locker.GroupObjects = new CanvasGroup[0];
		obj.SetActive(false);
		return obj;
	}

	static RectTransform Rect(GameObject parent, string name) {
		return (RectTransform)Add(parent, name, typeof(RectTransform)).transform;
	}
}
