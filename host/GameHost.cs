// The host's commands: taps on handlers, the pointer, the tilt, the back key, alert answers,
// waiting and printing the screen. One frame runs after each command.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Each command is one line whose first word picks the action; every command except wait, quit, a
/// blank line and an unknown word is followed by exactly one frame.
/// </summary>
public class GameHost
{
	readonly TextWriter output;

	public GameHost(string dataPath, TextWriter output)
	{
		this.output = output;
		// The data paths are set before the levels are registered and the first scene is built,
		// and one frame runs before any command is read.
		Application.persistentDataPath = dataPath;
		Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		Levels.Register();
		Levels.BuildFirstScene();
		UnityPlayer.Frame();
	}

	public bool HasQuit { get { return Application.hasQuit; } }

	public void Quit()
	{
		if (!Application.hasQuit) Application.Quit();
	}

	public void Execute(string line)
	{
		// Words are split on spaces with empty entries dropped, so "  click  Shop.Buy 2" gives
		// three words and a blank line returns without a frame.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "click":
				Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 1, w.Length > 3 ? w[3] : null);
				break;
			case "mouse":
				UnityPlayer.Pointer(w[1], F(w[2]), F(w[3]));
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3]));
				break;
			case "back":
				Input.PressKey(KeyCode.Escape);
				break;
			case "alert":
				Prime31.EtceteraAndroidManager.alertButtonClicked(w[1]);
				break;
			case "wait":
				UnityPlayer.Run(F(w[1]));
				// Wait and quit return early, so they skip the frame that follows the other
				// commands.
				return;
			case "screen":
				output.Write(Screen());
				break;
			case "quit":
				Quit();
				return;
			default:
				output.WriteLine("unknown command: " + w[0]);
				return;
		}
		UnityPlayer.Frame();
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same in every locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	/// <summary>A tap on the button that calls Type.Method on the n-th active instance of Type; a
	/// handler that takes the tapped button's Transform gets the active object named button.</summary>
	void Click(string handler, int n, string button)
	{
		// The handler splits at its last dot, so "A.B.C" gives the type "A.B" and the method "C".
		int dot = handler.LastIndexOf('.');
		string typeName = handler.Substring(0, dot), method = handler.Substring(dot + 1);
		Type type = Levels.FindType(typeName);
		UnityEngine.Object[] found = type == null ? new UnityEngine.Object[0] : UnityEngine.Object.FindObjectsOfType(type);
		// n counts from 1, in the order FindObjectsOfType returns the instances.
		if (n < 1 || n > found.Length)
		{
			output.WriteLine("no active " + typeName + " #" + n);
			return;
		}
		MethodInfo m = null;
		// The search walks up the base types, so an inherited private handler is found; the
		// nearest declaring type wins, and among overloads the first one with that name is taken.
		for (Type t = type; t != null && m == null; t = t.BaseType)
			m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == method);
		if (m == null)
		{
			output.WriteLine("no handler " + handler);
			return;
		}
		// Parameters get their defaults, zeroed value types, the named object's Transform when a
		// button is given, or null.
		object[] args = m.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType)
			: p.ParameterType == typeof(Transform) && button != null ? GameObject.Find(button).transform : null).ToArray();
		try
		{
			object r = m.Invoke(found[n - 1], args);
			// A handler that returns an enumerator runs as a coroutine on the tapped instance.
			if (r is System.Collections.IEnumerator) ((MonoBehaviour)found[n - 1]).StartCoroutine((System.Collections.IEnumerator)r);
		}
		catch (TargetInvocationException e)
		{
			// A handler's exception is logged, and the frame after the command still runs.
			UnityEngine.Debug.LogException(e.InnerException);
		}
	}

	/// <summary>The active objects as an indented tree, with each label's text and each sprite's name.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null) Print(go.transform, 0, sb);
		return sb.ToString();
	}

	static void Print(Transform t, int depth, StringBuilder sb)
	{
		// An inactive object hides its whole subtree; each depth level indents two spaces.
		if (!t.gameObject.activeSelf) return;
		sb.Append(new string(' ', depth * 2)).Append(t.gameObject.name);
		UILabel label = t.GetComponent<UILabel>();
		if (label != null) sb.Append(" [label \"").Append(label.text).Append("\"]");
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null) sb.Append(" [sprite ").Append(sprite.spriteName).Append("]");
		sb.AppendLine();
		foreach (Transform c in t)
			Print(c, depth + 1, sb);
	}
}
