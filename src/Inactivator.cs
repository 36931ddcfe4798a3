/*
 * Switches a set of UI controls and canvas groups off and back on together. Normally it toggles
 * their interactable flag; when Hide is set it deactivates and reactivates their game objects
 * instead. Pause calls Lock when it shows and Unlock when it hides.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Inactivator : MonoBehaviour {

	public Selectable[] InterActiveObjects;
    public CanvasGroup[] GroupObjects;
	/// <summary>
	/// Sets the mode for both arrays. Unlock must run with the same value Lock used, or hidden
	/// objects stay inactive.
	/// </summary>
	public bool Hide;


    public void Lock(){
        for(var i = 0; i < InterActiveObjects.Length; i++) {
			if(!Hide) InterActiveObjects[i].interactable = false;
			else InterActiveObjects[i].gameObject.SetActive(false);
        }
        for(var i = 0; i < GroupObjects.Length; i++) {
            if(Hide) GroupObjects[i].gameObject.SetActive(false);
            else GroupObjects[i].interactable = false;
        }
    }
    public void Unlock(){
        for(var i = 0; i < InterActiveObjects.Length; i++){
            if(Hide) InterActiveObjects[i].gameObject.SetActive(true);
            else InterActiveObjects[i].interactable = true;
        }
        for(var i = 0; i < GroupObjects.Length; i++){
            if(Hide) GroupObjects[i].gameObject.SetActive(true);
            else GroupObjects[i].interactable = true;
        }
    }
}
