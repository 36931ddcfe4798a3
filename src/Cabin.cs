/*
 * Slides the Top and Bottom UI pieces between their From and To local positions with one-second
 * DOTween tweens: Show moves them to To and Hide moves them back to From.
 */
using UnityEngine;
using DG.Tweening;

public class Cabin : MonoBehaviour {

	public GameObject Top;
	public GameObject Bottom;
	public Vector3 TopFrom = Vector3.zero;
	public Vector3 TopTo = Vector3.zero;
	public Vector3 BottomFrom = Vector3.zero;
	public Vector3 BottomTo = Vector3.zero;

	private RectTransform rTop;
	private RectTransform rBottom;
	// Use this for initialization
	void Start () {
		// Show and Hide use these cached RectTransforms, so they need Start to have run first.
		rTop = Top.GetComponent<RectTransform>();
		rBottom = Bottom.GetComponent<RectTransform>();
	}

	public void Show(){
		TweenTo(rTop, TopTo);
		TweenTo(rBottom, BottomTo);
	}

	public void Hide(){
		TweenTo(rTop, TopFrom);
		TweenTo(rBottom, BottomFrom);
	}

	void TweenTo(RectTransform r, Vector3 v){
		// Each call starts a new tween and never stops an earlier one.
		DOTween.To(()=> r.localPosition, x => r.localPosition = x, v, 1f);
	}
}
