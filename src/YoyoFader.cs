/*
 * Fades the sprite's alpha to 0 and back, `Loops` times at `Duration` seconds each, which by
 * default is 6 × 0.2 s. The tween's id is this GameObject.
 */
using UnityEngine;
using DG.Tweening;
public class YoyoFader : MonoBehaviour {
    tk2dSprite sprite;
    static int ID = 0; 
    public float Duration = 0.2f;
    public int Loops = 6;
    // Use this for initialization
    void Start () {
        sprite = gameObject.GetComponent<tk2dSprite>();
        DOTween.ToAlpha(() => sprite.color, x => sprite.color = x, 0, Duration).SetId(gameObject).SetLoops(Loops, LoopType.Yoyo).OnComplete(OnComplete);
    }
    void OnComplete()
    {
    }
}
