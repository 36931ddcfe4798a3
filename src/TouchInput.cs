/*
 * Drives an on-screen stick: pointer down and drag move the knob toward the touch, kept within
 * Limit of its start position. Each move recomputes delta, a signed per-axis value shaped by
 * CurveX and CurveY. While released, Update slides the knob back 5 units per frame and keeps
 * updating delta. The parent CanvasGroup fades to half alpha while the stick is held.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class TouchInput : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

	public Image ControlKnobImage;
    private RectTransform knobTrans;

	public Image DeadZoneImg;
    private bool isDown;
	[Range(0f, 1f)]
	public float DeadZoneX;
    [Range(0f, 1f)]
    public float DeadZoneY;
	public bool Vertical = true;
	public bool Horizontal = true;
    /// <summary>
    /// Radius in screen units; it also sizes the dead-zone image and divides offsets in CalcDelta,
    /// so it must not be zero.
    /// </summary>
    public float Limit = 50;

    private Vector2 initialPosition;
    public Vector2 delta;

	private Vector2 pos;
	private Vector2 diff = new Vector2();
    private CanvasGroup parent;

	public bool BoxMode;

	public bool SyncCurve;
	public AnimationCurve CurveX;
	public AnimationCurve CurveY;

	 public bool Interpolate = true;
	public float InterpolateDelta = 1f;

    void Start () {
        knobTrans = ControlKnobImage.GetComponent<RectTransform>();
        // Captured once; the knob returns here and all offsets are measured from it.
        initialPosition = knobTrans.position;
        parent = transform.parent.GetComponent<CanvasGroup>();
        if(DeadZoneImg) DeadZoneImg.gameObject.SetActive(false);
    }
	
	void OnValidate () {
        if (DeadZoneImg) DeadZoneImg.rectTransform.sizeDelta = new Vector2(DeadZoneX * Limit, DeadZoneY * Limit);
		// With SyncCurve, CurveY takes CurveX's keys whenever inspector values change.
		if(SyncCurve)CurveY.keys = CurveX.keys;
    }

	void Update () {
		if(!isDown){
			pos.x = Mathf.MoveTowards(knobTrans.position.x, initialPosition.x,5);
        	pos.y = Mathf.MoveTowards(knobTrans.position.y, initialPosition.y,5);
        	knobTrans.position = pos;
            CalcDelta(pos);
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
		DOTween.To(()=> parent.alpha, x=> parent.alpha = x, 0.5f,0.5f);
        isDown = true;
		SetPos(eventData.position.x, eventData.position.y);
	}
	public void OnPointerUp(PointerEventData eventData) {
		DOTween.To(()=> parent.alpha, x=> parent.alpha = x, 1f,0.5f);
        isDown = false;
	}
	public void OnDrag(PointerEventData eventData) {
		SetPos(eventData.position.x, eventData.position.y);
	}
	public void SetPos(float x, float y) {
        if(Horizontal)pos.x = Mathf.Clamp(x, initialPosition.x - Limit, initialPosition.x + Limit);
        if(Vertical)pos.y = Mathf.Clamp(y, initialPosition.y - Limit, initialPosition.y + Limit);

	 // In circle mode a touch farther than Limit is projected onto the circle, e.g. with Limit 50
	 // an offset of (60, 80) becomes (30, 40). Box mode keeps the per-axis clamp, so corners reach
	 // Limit on both axes.
	 if(!BoxMode){
		diff.x = x;diff.y = y;
		diff -= initialPosition;
		if(diff.sqrMagnitude > Limit * Limit){
			diff.Normalize();
			if(Horizontal){
				pos.x = diff.x * Limit;
				pos.x += initialPosition.x;
			}
			if(Vertical){
				pos.y = diff.y * Limit;
				pos.y += initialPosition.y;
			}
		}
	 }

        CalcDelta(pos);
		knobTrans.position = pos;
	}

	void CalcDelta(Vector2 relativePos){
        // Offset as a fraction of Limit, e.g. 25 right with Limit 50 gives 0.5, which is then
        // compared with DeadZoneX.
        var dx = (relativePos.x - initialPosition.x) / Limit; 
        var dy = (relativePos.y - initialPosition.y) / Limit;

		if(Interpolate){
        	// Steps delta toward the curved target by InterpolateDelta/10 per call, so with 1 it
        	// takes ten calls to go from 0 to 1. While held, calls come only from drag events, so
        	// a still finger stops the approach.
        	delta.x = Mathf.Abs(dx) > DeadZoneX ? Mathf.MoveTowards(delta.x, dx < 0 ? -CurveX.Evaluate(Mathf.Abs(dx)) : CurveX.Evaluate(Mathf.Abs(dx)),InterpolateDelta / 10) : Mathf.MoveTowards(delta.x, 0, InterpolateDelta / 10);
        	delta.y = Mathf.Abs(dy) > DeadZoneY ? Mathf.MoveTowards(delta.y, dy < 0 ? -CurveY.Evaluate(Mathf.Abs(dy)) : CurveY.Evaluate(Mathf.Abs(dy)),InterpolateDelta / 10) :  Mathf.MoveTowards(delta.y, 0, InterpolateDelta / 10);
		}else{
			// Evaluates the curves on the absolute offset and restores the sign afterwards, so
			// each curve only covers 0 to 1.
			delta.x = Mathf.Abs(dx) > DeadZoneX ? CurveX.Evaluate(Mathf.Abs(dx)) : 0;
			delta.y = Mathf.Abs(dy) > DeadZoneY ? CurveY.Evaluate(Mathf.Abs(dy)) : 0;
			delta.x = dx < 0 ? -delta.x : delta.x;
			delta.y = dy < 0 ? -delta.y : delta.y;
		}
	}

}
