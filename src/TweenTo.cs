/*
 * A plain class, not a MonoBehaviour, whose three private methods have empty bodies.
 */
using UnityEngine;
using DG.Tweening;

public class TweenTo {
    void Fade_Alpha(ref float obj, float to, float time) {
    }

    void Start () {
        
    }
	
	void Update () {
        
    }
}
