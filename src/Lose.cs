/*
 * Shows the losing panel with a message, plays a sound, sets GameData.isStop and stops the
 * GamePlane. Retry clears the flag, resets the mission and hides the panel by scaling it to zero
 * rather than deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Lose : MonoBehaviour
{
    public Text ContextMessage;

    public void OnShow(string contextMessage)
    {
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        ContextMessage.text = contextMessage;
        this.gameObject.SetActive(true);
        // Restores full scale, because OnRetry hides the panel by shrinking it while it stays
        // active.
        transform.localScale = Vector3.one;
        SoundEffect.PlayEffect("ps_Lose", 1f, 1f, 0ul);
        GameData.isStop = true;

        GameObject.Find("GamePlane").GetComponent<plane>().Stop();
    }

    public void OnLevelSelect()
    {
        SceneCtrl.LoadPage("LevelSelect");
    }


    public void OnRetry() {
        GameData.isStop = false;
        GameObject.Find("a_Mission").GetComponent<MissionCtrl>().ResetMisson();

        transform.localScale = Vector3.zero;

    }
}
