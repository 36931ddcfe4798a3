/*
 * Switches between first and third camera views and pauses or resumes the game plane. Pausing
 * keeps GameData.isStop and the pause menu in step, and the class also opens the win and lose
 * menus.
 */
using UnityEngine;

public class GUICtrl : MonoBehaviour {

	plane gamePlane;
	public Pause PauseMenu;
	public Win WinMenu;
	public Lose LoseMenu;

	public void ChangeView()
	{
		GameObject obj = GameObject.FindGameObjectWithTag("Cabin");
		gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
		Cabin cabin = null;
		if(obj)
		{
			cabin = obj.GetComponent<Cabin>();
		}
		// The isfrist flag picks the direction: when it is false the camera goes to ChangeFirst
		// and the cabin is shown, otherwise to ChangeThird and the cabin is hidden. With no object
		// tagged Cabin, the cabin steps are skipped.
		if(gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist == false)
		{
			gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().ChangeFirst();
			if(cabin != null)
			{
				cabin.Show();
			}
		}
		else
		{
			gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().ChangeThird();
			if(cabin != null)
			{
				cabin.Hide();
			}
		}
	}

	public void Pause()
	{
		// Pause can run before ChangeView has looked up gamePlane, so it finds it here while still
		// null.
		if(gamePlane == null)
		{
			gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
		}
		if(GameData.isStop)
		{
			GameData.isStop = false;
			gamePlane.Run();
			PauseMenu.gameObject.SetActive(false);
		}
		else
		{
			GameData.isStop = true;
			gamePlane.Stop();
			PauseMenu.gameObject.SetActive(true);
		}
	}

	public void ShowWin()
	{
		WinMenu.gameObject.SetActive(true);
		WinMenu.OnShow();
	}

	public void ShowLose(string contextMessage = "")
	{
		LoseMenu.OnShow(contextMessage);
	}
}
