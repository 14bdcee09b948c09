// Test helper: a fresh player for each test (own data folder, statics back to their start
// values), then the host's own first scene; Go runs typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class Fresh : IDisposable
{
	// One folder for the process, emptied for each test: the game keeps paths under it in statics.
	public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Environment.ProcessId);
	public readonly StringWriter Log = new StringWriter();
	public GameHost Host;

	// The static fields of the game and the plug-ins as they were before anything ran.
	static Dictionary<FieldInfo, object> initial;

	public Fresh(bool start = true)
	{
		UnityPlayer.Reset();
		if (Directory.Exists(Data)) Directory.Delete(Data, true);
		Application.persistentDataPath = Data;
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo f in StaticFields())
				initial[f] = Copy(f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> v in initial)
			v.Key.SetValue(null, Copy(v.Value));
		UnityEngine.Debug.output = s => Log.WriteLine(s);
		if (start) Host = new GameHost(Data, Log);
	}

	static IEnumerable<FieldInfo> StaticFields()
	{
		foreach (Assembly a in new[] { typeof(Game).Assembly, typeof(UILabel).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						yield return f;
	}

	static object Copy(object v)
	{
		if (v is Array) return ((Array)v).Clone();
		if (v is System.Collections.Hashtable) return ((System.Collections.Hashtable)v).Clone();
		if (v is System.Collections.ICollection && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
		return v;
	}

	/// <summary>Runs typed commands, one per line, as the host reads them.</summary>
	public Fresh Go(params string[] commands)
	{
		foreach (string c in commands) Host.Execute(c);
		return this;
	}

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	public void Dispose()
	{
		UnityPlayer.Reset();
		UnityEngine.Debug.output = Console.WriteLine;
		File.WriteAllText(Data + ".log", Log.ToString());
	}
}
