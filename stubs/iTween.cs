// Small working replacement for the iTween tweening plug-in (not its code; written from the game's
// calls): MoveTo, ScaleTo, RotateTo, FadeTo and ShakePosition with "time", "delay" and "islocal".
// A tween runs over its time in scaled frames and ends exactly on its target; a shake ends where it
// began. A tween that starts (after its delay) replaces a running one of the same kind.
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds one of these components to the target; its Update counts down the delay, then
/// reads the start value through Current, steps that value every frame and destroys itself once the
/// time has run out.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
	}

	public string kind;
	Vector3 from;
	Vector3 to;
	Transform target;
	float duration;
	float delay;
	float elapsed;
	bool local;
	bool begun;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args, "position");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args, "scale");
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", args, "rotation");
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Hashtable copy = (Hashtable)args.Clone();
		copy["alpha"] = new Vector3(System.Convert.ToSingle(args["alpha"]), 0f, 0f);
		Launch(target, "fade", copy, "alpha");
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		ShakePosition(target, Hash("amount", amount, "time", time));
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, "shake", args, "amount");
	}

	static void Launch(GameObject target, string kind, Hashtable args, string valueKey)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
		tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		object value = args[valueKey];
		if (value is Transform)
			tween.target = (Transform)value;
		else
			tween.to = (Vector3)value;
	}

	Vector3 Current
	{
		get
		{
			switch (kind)
			{
				case "move":
				case "shake":
					return local ? transform.localPosition : transform.position;
				case "scale":
					return transform.localScale;
				case "rotate":
					return local ? transform.localEulerAngles : transform.eulerAngles;
				default:
					return new Vector3(renderer.material.color.a, 0f, 0f);
			}
		}
		set
		{
			switch (kind)
			{
				case "move":
				case "shake":
					if (local)
						transform.localPosition = value;
					else
						transform.position = value;
					break;
				case "scale":
					transform.localScale = value;
					break;
				case "rotate":
					if (local)
						transform.localEulerAngles = value;
					else
						transform.eulerAngles = value;
					break;
				default:
					Color c = renderer.material.color;
					renderer.material.color = new Color(c.r, c.g, c.b, value.x);
					break;
			}
		}
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!begun)
		{
			begun = true;
			foreach (iTween running in GetComponents<iTween>())
			{
				if (running != this && running.kind == kind && running.begun)
					Destroy(running);
			}
			from = Current;
			if (kind == "rotate")
				to = new Vector3(Nearest(from.x, to.x), Nearest(from.y, to.y), Nearest(from.z, to.z));
		}
		elapsed += Time.deltaTime;
		// Progress here is always linear, while iTween eases with easeOutExpo by default; keys
		// such as easetype or oncomplete are ignored in this stub.
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		Vector3 goal = target != null ? target.position : to;
		if (kind == "shake")
			Current = t < 1f ? from + new Vector3(Random.Range(-1f, 1f) * goal.x, Random.Range(-1f, 1f) * goal.y, Random.Range(-1f, 1f) * goal.z) * (1f - t) : from;
		else
			Current = from + (goal - from) * t;
		if (t >= 1f)
			Destroy(this);
	}

	/// <summary>The angle equal to target that lies within 180 degrees of current.</summary>
	static float Nearest(float current, float target)
	{
		return current + Mathf.DeltaAngle(current, target);
	}
}
