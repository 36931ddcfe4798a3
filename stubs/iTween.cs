// Stands in for iTween: a small working replacement written from the scripts' calls. MoveTo and
// ScaleTo run as a component on their target, like iTween's own, and a new one of the same kind
// replaces the one running there.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }

	Hashtable args;
	bool scale;
	float elapsed;
	Vector3? from;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Keys x, y, time, delay, name, islocal, easetype.
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	public static void StopByName(GameObject target, string name) {
		foreach(iTween t in target.components.OfType<iTween>().ToArray()) if(Equals(t.args["name"], name)) Destroy(t);
	}

	static void Launch(GameObject target, Hashtable args, bool scale) {
		foreach(iTween t in target.components.OfType<iTween>().ToArray()) if(t.scale == scale) Destroy(t);
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
	}

	float Number(string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

	void Update() {
		elapsed += Time.deltaTime;
		float time = Number("time", 1), delay = Number("delay", 0);
		if(elapsed < delay) return;
		bool local = Equals(args["islocal"], true);
		if(from == null) from = scale ? transform.localScale : local ? transform.localPosition : transform.position;
		Vector3 a = from.Value, to = new Vector3(Number("x", a.x), Number("y", a.y), a.z);
		float f = time > 0 ? Mathf.Clamp((elapsed - delay) / time, 0, 1) : 1;
		Vector3 v = a + (to - a) * f;
		if(scale) transform.localScale = v;
		else if(local) transform.localPosition = v;
		else transform.position = v;
		if(f >= 1) Destroy(this);
	}
}
