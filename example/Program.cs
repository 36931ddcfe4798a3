// The start: builds level 1 and flies it through both rings to a landing on the landing spot,
// printing what happens.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Level.Build(1);
		Console.WriteLine("Level 1: two rings, then land on the landing spot.");
		plane player = GameObject.Find("GamePlane").GetComponent<plane>();
		MissionCtrl mission = GameObject.Find("a_Mission").GetComponent<MissionCtrl>();
		// WinMenu starts inactive and GameObject.Find skips inactive objects, so it is reached as
		// a child of GameGUI.
		GameObject win = GameObject.Find("GameGUI").transform.Find("WinMenu").gameObject;
		string state = player.state;
		int passed = 0;
		bool marked = false;
		// The loop runs at most 3000 frames, 60 seconds at Step's default 0.02, unless the win
		// menu shows first.
		for(int frame = 0; frame < 3000 && !win.activeSelf; frame++)
		{
			// After the second ring, a short push down dips the nose for the descent.
			if(passed == 2 && player.transform.position.z > 420 && player.transform.position.z < 424) Level.Stick(new Vector2(0, -40));
			if(passed == 2 && player.transform.position.z > 460 && player.transform.position.z < 464) Level.Stick(null);
			Level.Step();
			if(passed < 2 && mission.missionList[passed].isOver)
			{
				passed++;
				Console.WriteLine($"Ring {passed} passed: green, bell at pitch {GameObject.Find("ps_Bell").GetComponent<AudioSource>().pitch:F1}; time left {mission.time:F1}");
			}
			if(!marked && mission.nowTarget.targetName == "StopPoint" && mission.nowTarget.transform.GetChild(0).gameObject.activeSelf)
			{
				marked = true;
				Console.WriteLine("Landing spot marked.");
			}
			if(player.state != state)
			{
				state = player.state;
				Console.WriteLine($"Plane {state} at {player.transform.position}, speed {player.rigidbody.velocity.magnitude:F0}");
			}
		}
		// Two more seconds of frames let Invokes and tweens due within that span run before the
		// medals are read.
		for(int frame = 0; frame < 100; frame++) Level.Step();
		Transform menu = win.transform;
		// Counts the medal children left active.
		int medals = new[] { "MedalOne", "MedalTwo", "MedalThree" }.Count(m => menu.Find(m).gameObject.activeSelf);
		Console.WriteLine(win.activeSelf ? $"You win! Time left {mission.time:F1}: {medals} medal(s), banner {(menu.Find("TopBanner").gameObject.activeSelf ? "shown" : "hidden")}" : "No win.");
		Console.WriteLine($"Stars saved for level 1: {PlayerPrefs.GetInt("levelstars1")}; all stars: {PlayerPrefs.GetInt("allstars")}; level 2 unlocked: {PlayerPrefs.GetInt("level2") == 1}");
	}
}
