// Stands in for DOTween (DG.Tweening): a small working replacement written from the scripts' calls.
// Tweens advance with Time.deltaTime from a hidden MonoBehaviour, read their start value when their
// delay ends, and call OnComplete at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback();
	public enum Ease { Linear, InExpo }
	public enum LoopType { Restart, Yoyo }

	public static class DOTween {
		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) {
			return Add(new Tweener(duration, () => { float a = getter(); return t => setter(a + (endValue - a) * t); }));
		}
		public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) {
			return Add(new Tweener(duration, () => { Vector3 a = getter(); return t => setter(a + (endValue - a) * t); }));
		}
		public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration) {
			return Add(new Tweener(duration, () => {
				float a = getter().a;
				return t => { Color c = getter(); c.a = a + (endValue - a) * t; setter(c); };
			}));
		}
		// Shakes vibrato times in all, each away from the last within randomness degrees, weaker as
		// it goes, and ends where it began.
		public static Tweener Shake(Func<Vector3> getter, Action<Vector3> setter, float duration, float strength, int vibrato, float randomness, bool ignoreZAxis) {
			return Add(new Tweener(duration, () => {
				Vector3 start = getter();
				return t => {
					int n = (int)(t * vibrato);
					float a = (n * 180 + randomness * (float)(new System.Random(n).NextDouble() * 2 - 1)) * Mathf.PI / 180;
					Vector3 dir = new Vector3(Mathf.Cos(a), Mathf.Sin(a), ignoreZAxis ? 0 : Mathf.Sin(a / 2));
					setter(t < 1 ? start + dir * (strength * (1 - t)) : start);
				};
			}));
		}

		static TweenRunner runner;
		static Tweener Add(Tweener tween) {
			if(!runner) runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
			runner.tweens.Add(tween);
			return tween;
		}

		class TweenRunner : MonoBehaviour {
			internal readonly List<Tweener> tweens = new List<Tweener>();
			void Update() { foreach(Tweener t in tweens.ToArray()) if(t.Step(Time.deltaTime)) tweens.Remove(t); }
		}
	}

	public class Tweener {
		public object id;
		readonly float duration;
		readonly Func<Action<float>> begin;
		Action<float> apply;
		float delay, elapsed;
		int loops = 1;
		bool yoyo;
		/// <summary>
		/// An ease that is never set stays Linear here, unlike DOTween, whose default ease is
		/// OutQuad.
		/// </summary>
		Ease ease;
		TweenCallback onComplete;

		internal Tweener(float duration, Func<Action<float>> begin) { this.duration = duration; this.begin = begin; }

		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener SetId(object id) { this.id = id; return this; }
		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		/// <summary>
		/// A loop count of -1 clamps progress to -1 here and completes on the first step after the
		/// delay, unlike DOTween, where -1 loops forever.
		/// </summary>
		public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; yoyo = loopType == LoopType.Yoyo; return this; }

		// True once done.
		internal bool Step(float deltaTime) {
			elapsed += deltaTime;
			if(elapsed < delay) return false;
			if(apply == null) apply = begin();
			float p = duration > 0 ? Mathf.Clamp((elapsed - delay) / duration, 0, loops) : loops;
			int loop = Math.Min((int)p, loops - 1);
			float f = p - loop;
			if(yoyo && loop % 2 == 1) f = 1 - f;
			apply(ease == Ease.InExpo && f < 1 ? (f == 0 ? 0 : MathF.Pow(2, 10 * (f - 1))) : f);
			if(p < loops) return false;
			onComplete?.Invoke();
			return true;
		}
	}
}
