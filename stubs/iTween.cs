// Stand-in for the iTween tweening plug-in, not iTween itself: a small working replacement with the
// calls this game makes. Each tween is a component on the tweened object that moves a value
// linearly with time, calls onupdate every frame and oncomplete at the end, and stands still while
// paused or while its object is inactive. A new tween replaces one of the same kind on that object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	static readonly string[] Axes = { "x", "y", "z" };
	static readonly string[] Alpha = { "a", string.Empty, string.Empty };

	string kind, tweenName, onComplete, onUpdate;
	GameObject onCompleteTarget, onUpdateTarget;
	object onCompleteParams;
	Vector3 start, end;
	float duration, elapsed;
	bool paused;
	Action<Vector3> apply;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args, target.transform.position, Axes, v => target.transform.position = v);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args, target.transform.localScale, Axes, v => target.transform.localScale = v);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", args, target.transform.eulerAngles, Axes, v => target.transform.eulerAngles = v);
	}

	/// <summary>Only the alpha ("a") of the renderer's colour.</summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		Material material = target.renderer.material;
		Launch(target, "color", args, new Vector3(material.color.a, 0f, 0f), Alpha, v => material.color.a = v.x);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "value", args, new Vector3(Convert.ToSingle(args["from"]), 0f, 0f), Axes, null);
		tween.end = new Vector3(Convert.ToSingle(args["to"]), 0f, 0f);
		tween.apply = v => tween.onUpdateTarget.SendMessage(tween.onUpdate, v.x, SendMessageOptions.DontRequireReceiver);
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween.tweenName == name)
				Destroy(tween);
		}
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.paused = true;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.paused = false;
	}

	/// <summary>The end value takes "position" and then the named axes; "speed" gives the time.</summary>
	static iTween Launch(GameObject target, string kind, Hashtable args, Vector3 from, string[] keys, Action<Vector3> apply)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind)
				Destroy(old);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.apply = apply;
		tween.start = from;
		tween.end = args.Contains("position") ? (Vector3)args["position"] : from;
		for (int i = 0; i < keys.Length; i++)
		{
			if (args.Contains(keys[i]))
				tween.end[i] = Convert.ToSingle(args[keys[i]]);
		}
		tween.duration = args.Contains("speed") ? (tween.end - from).magnitude / Convert.ToSingle(args["speed"]) : Convert.ToSingle(args["time"] ?? 1f);
		tween.tweenName = (string)args["name"];
		tween.onComplete = (string)args["oncomplete"];
		tween.onCompleteTarget = (GameObject)args["oncompletetarget"] ?? target;
		tween.onCompleteParams = args["oncompleteparams"];
		tween.onUpdate = (string)args["onupdate"];
		tween.onUpdateTarget = (GameObject)args["onupdatetarget"] ?? target;
		return tween;
	}

	void Update()
	{
		if (paused)
			return;
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
		apply(start + (end - start) * t);
		if (t < 1f)
			return;
		Destroy(this);
		if (onComplete != null)
			onCompleteTarget.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
	}
}
