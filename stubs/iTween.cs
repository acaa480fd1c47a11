// Replacement for the iTween tweening plug-in: own code, written from its callers in src/.
// A tween is a component on the moving object; it moves only the axes it was given, over
// distance / speed seconds after its delay, then sends oncomplete to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only three ease types exist here; iTween has many more.
	/// </summary>
	public enum EaseType { linear, easeInCubic, easeInOutExpo }

	Hashtable args;
	bool rotate, begun;
	bool[] axes;
	Vector3 from, to;
	float elapsed, delay, duration;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.rotate = rotate;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		// Without easetype the tween is linear here, where iTween defaults to easeOutExpo.
		tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
	}

	void Begin()
	{
		from = rotate ? transform.eulerAngles : transform.position;
		to = from;
		if (args.ContainsKey("position"))
		{
			to = (Vector3)args["position"];
			axes = new[] { true, true, true };
		}
		else
		{
			axes = new[] { args.ContainsKey("x"), args.ContainsKey("y"), args.ContainsKey("z") };
			float[] v = { to.x, to.y, to.z };
			string[] keys = { "x", "y", "z" };
			for (int i = 0; i < 3; i++)
				if (axes[i])
					v[i] = Convert.ToSingle(args[keys[i]]) + (rotate ? v[i] : 0f);
			to = new Vector3(v[0], v[1], v[2]);
		}
		// Only speed sets the length here; a time argument, which iTween also takes, is ignored.
		float speed = Convert.ToSingle(args["speed"]);
		duration = (to - from).magnitude / speed;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!begun)
		{
			begun = true;
			Begin();
		}
		float t = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
		Vector3 v = from + (to - from) * Ease(t);
		Vector3 now = rotate ? transform.eulerAngles : transform.position;
		now = new Vector3(axes[0] ? v.x : now.x, axes[1] ? v.y : now.y, axes[2] ? v.z : now.z);
		if (rotate)
			transform.eulerAngles = now;
		else
			transform.position = now;
		if (t < 1f)
			return;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
			((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"]);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeInCubic:
				return t * t * t;
			case EaseType.easeInOutExpo:
				if (t >= 1f)
					return 1f;
				t *= 2f;
				return t < 1f ? 0.5f * (float)Math.Pow(2, 10 * (t - 1)) : 0.5f * (2f - (float)Math.Pow(2, -10 * (t - 1)));
			default:
				return t;
		}
	}
}
