// Stand-in for iTween (Pixelplacement): each tween waits its "delay" + "time" in game time (unscaled with
// "ignoretimescale"), then sets the end value at once and sends "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutBack }

	string type;
	Hashtable args;
	float endTime;
	bool stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Hash("scale", scale, "time", time), "scale"); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fade"); }
	public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, Hash("alpha", alpha, "time", time), "fade"); }
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, "punch"); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) { t.stopped = true; Destroy(t); }
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.args = a;
		t.endTime = t.Now + Num(a, "delay") + Num(a, "time", 1f);
	}

	static float Num(Hashtable a, string key, float def = 0f) => a[key] == null ? def : Convert.ToSingle(a[key]);

	void Update()
	{
		if (stopped || Now < endTime) return;
		stopped = true;
		Transform tr = transform;
		if (type == "move" && Arg("position") is Vector3 p)
		{
			if (Arg("islocal") is bool local && local) tr.localPosition = p; else tr.position = p;
		}
		else if (type == "scale" && Arg("scale") is Vector3 s) tr.localScale = s;
		else if (type == "fade")
			foreach (Renderer r in GetComponentsInChildren<Renderer>())
			{
				Color c = r.material.color;
				c.a = Num(args, "alpha");
				r.material.color = c;
			}
		string method = Arg("oncomplete") as string;
		GameObject to = Arg("oncompletetarget") as GameObject ?? gameObject;
		if (!string.IsNullOrEmpty(method) && to)
		{
			if (args.ContainsKey("oncompleteparams")) to.SendMessage(method, args["oncompleteparams"]);
			else to.SendMessage(method);
		}
		Destroy(this);
	}

	object Arg(string key) => args[key];

	float Now => Arg("ignoretimescale") is bool u && u ? Time.realtimeSinceStartup : Time.time;
}
