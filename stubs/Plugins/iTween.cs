// Replacement for the iTween plug-in: each tween is a component on its object that moves, scales,
// rotates or shakes it over the given time with the named easing, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only six ease types exist here, so a string naming any other iTween ease type makes
	/// Enum.Parse throw in Launch, where iTween itself would accept it.
	/// </summary>
	public enum EaseType
	{
		easeInSine,
		easeOutExpo,
		easeOutBack,
		easeInOutBack,
		linear,
		spring
	}

	public static class Defaults
	{
		public static EaseType easeType = EaseType.easeOutExpo;
	}

	string type;
	string method;
	Hashtable args;
	float time;
	float delayEnd;
	EaseType easeType;
	bool isRunning;
	float runningTime;
	float percentage;
	Vector3 start;
	Vector3 end;
	Vector3 applied;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable();
		// An odd count of arguments silently drops the last one here, whereas iTween's Hash logs
		// an error and returns null.
		for (int i = 0; i < args.Length - 1; i += 2)
		{
			hashTable.Add(args[i], args[i + 1]);
		}
		return hashTable;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "to");
	}

	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		Vector3 original = target.transform.position;
		target.transform.position = position;
		MoveTo(target, original, time);
	}

	public static void MoveBy(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), "move", "by");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "to");
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 original = target.transform.localScale;
		target.transform.localScale = scale;
		ScaleTo(target, original, time);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, Hash("rotation", rotation, "time", time), "rotate", "to");
	}

	public static void RotateFrom(GameObject target, Vector3 rotation, float time)
	{
		Vector3 original = target.transform.eulerAngles;
		target.transform.eulerAngles = rotation;
		RotateTo(target, original, time);
	}

	public static void RotateAdd(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), "rotate", "add");
	}

	public static void ShakeRotation(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), "shake", "rotation");
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Dispose();
		}
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.method = method;
		tween.args = args;
		// Only time, delay, easetype, the target keys and oncomplete with oncompletetarget are
		// read here; keys iTween honours, such as speed, looptype, islocal and oncompleteparams,
		// are ignored.
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delayEnd = Time.time + (args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f);
		if (!args.Contains("easetype"))
		{
			tween.easeType = Defaults.easeType;
		}
		else if (args["easetype"] is string)
		{
			tween.easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"], true);
		}
		else
		{
			tween.easeType = (EaseType)args["easetype"];
		}
	}

	void Update()
	{
		if (!isRunning)
		{
			if (Time.time < delayEnd)
			{
				return;
			}
			TweenStart();
		}
		if (percentage < 1f)
		{
			Apply();
			runningTime += Time.deltaTime;
			percentage = runningTime / time;
		}
		else
		{
			percentage = 1f;
			Apply();
			Dispose();
			if (args.Contains("oncomplete"))
			{
				GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// A newer tween of the same kind takes over from a running one; start values are read now.
	void TweenStart()
	{
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other != this && other.isRunning && other.type == type && other.method == method)
			{
				other.Dispose();
			}
		}
		switch (type + method)
		{
		case "moveto":
			start = transform.position;
			end = Target(start, "position");
			break;
		case "scaleto":
			start = transform.localScale;
			end = Target(start, "scale");
			break;
		case "rotateto":
			start = transform.eulerAngles;
			end = Target(start, "rotation");
			end = new Vector3(Shortest(start.x, end.x), Shortest(start.y, end.y), Shortest(start.z, end.z));
			break;
		case "shakerotation":
			start = transform.eulerAngles;
			end = Target(Vector3.zero, "amount");
			break;
		default:
			start = Vector3.zero;
			end = Target(start, "amount");
			break;
		}
		isRunning = true;
	}

	Vector3 Target(Vector3 current, string key)
	{
		if (args.Contains(key))
		{
			return (Vector3)args[key];
		}
		if (args.Contains("x"))
		{
			current.x = Convert.ToSingle(args["x"]);
		}
		if (args.Contains("y"))
		{
			current.y = Convert.ToSingle(args["y"]);
		}
		if (args.Contains("z"))
		{
			current.z = Convert.ToSingle(args["z"]);
		}
		return current;
	}

	static float Shortest(float from, float to)
	{
		float d = to - from;
		if (d < -180f)
		{
			d += 360f;
		}
		else if (d > 180f)
		{
			d -= 360f;
		}
		return from + d;
	}

	void Apply()
	{
		if (type == "shake")
		{
			transform.eulerAngles = start;
			if (percentage == 0f)
			{
				transform.Rotate(end);
			}
			float diminish = 1f - percentage;
			transform.Rotate(new Vector3(UnityEngine.Random.Range(-end.x * diminish, end.x * diminish),
				UnityEngine.Random.Range(-end.y * diminish, end.y * diminish),
				UnityEngine.Random.Range(-end.z * diminish, end.z * diminish)));
			return;
		}
		Vector3 value = start + (end - start) * (percentage >= 1f ? 1f : Ease(percentage));
		switch (type + method)
		{
		case "moveto":
			transform.position = value;
			break;
		case "moveby":
			transform.Translate(value - applied);
			break;
		case "scaleto":
			transform.localScale = value;
			break;
		case "rotateto":
			transform.eulerAngles = value;
			break;
		case "rotateadd":
			transform.Rotate(value - applied);
			break;
		}
		applied = value;
	}

	// The eased share of the way at v in [0, 1] (Penner's equations as iTween names them).
	float Ease(float v)
	{
		switch (easeType)
		{
		case EaseType.easeInSine:
			return 1f - Mathf.Cos(v * (Mathf.PI / 2f));
		case EaseType.easeOutExpo:
			return 1f - Mathf.Pow(2f, -10f * v);
		case EaseType.easeOutBack:
			{
				float s = 1.70158f;
				v -= 1f;
				return v * v * ((s + 1f) * v + s) + 1f;
			}
		case EaseType.easeInOutBack:
			{
				float s = 1.70158f * 1.525f;
				v *= 2f;
				if (v < 1f)
				{
					return 0.5f * (v * v * ((s + 1f) * v - s));
				}
				v -= 2f;
				return 0.5f * (v * v * ((s + 1f) * v + s) + 2f);
			}
		case EaseType.spring:
			return (Mathf.Sin(v * Mathf.PI * (0.2f + 2.5f * v * v * v)) * Mathf.Pow(1f - v, 2.2f) + v) * (1f + (1.2f * (1f - v)));
		default:
			return v;
		}
	}

	void Dispose()
	{
		isRunning = false;
		enabled = false;
		Destroy(this);
	}
}
