// Stands in for the CameraFade script: a small working replacement written from its caller. The
// overlay's colour is kept in color; nothing is drawn.
using System;
using DG.Tweening;
using UnityEngine;

public static class CameraFade {
	public static Color color;

	// Alpha goes from 0 to 1 (fade out) or 1 to 0 (fade in) over duration after delay, then
	// onFinish is called.
	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float duration, float delay, Action onFinish) {
		color = newScreenOverlayColor;
		color.a = isFadeIn ? 1 : 0;
		DOTween.ToAlpha(() => color, c => color = c, isFadeIn ? 0 : 1, duration).SetDelay(delay).OnComplete(onFinish.Invoke);
	}
}
