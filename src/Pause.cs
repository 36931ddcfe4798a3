/*
 * Toggles the pause panel with a single OnShow call, pausing when the panel becomes active and
 * resuming when it becomes inactive. Each switch updates GameData.isStop, the GamePlane and this
 * object's Inactivator together.
 */
using UnityEngine;
using DG.Tweening;

public class Pause : MonoBehaviour
{
    public void OnShow()
    {
        gameObject.SetActive(!gameObject.activeSelf);
        GetComponent<CanvasGroup>().blocksRaycasts = true;

        // Reads the state after the toggle, so an inactive panel here means the game is resuming.
        if (!gameObject.activeSelf)
        {
            GameData.isStop = false;
            GameObject.Find("GamePlane").GetComponent<plane>().Run();
            GetComponent<Inactivator>().Unlock();
        }
        else {
            GameData.isStop = true;
            GameObject.Find("GamePlane").GetComponent<plane>().Stop();
            GetComponent<Inactivator>().Lock();
        }
    }

    //スタート前の環境リセット
    public void OnRetry() {
        GameObject.Find("a_Mission").GetComponent<MissionCtrl>().ResetMisson();
    }

    public void OnLevelSelect() {
    SceneCtrl.LoadPage("LevelSelect");
}
}
