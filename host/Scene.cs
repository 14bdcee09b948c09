// What the missing scenes and prefabs would hold: root scripts, each on its own object, whose
// serialized fields get the level's own instance of a game script where there is one, else a
// blank child object carrying the type; arrays start empty; art is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	static readonly Assembly game = typeof(Game).Assembly;

	/// <summary>An inactive object carrying the scripts; Compose fills and wakes it.</summary>
	public static GameObject Root(string name, params Type[] scripts)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in scripts)
			go.AddComponent(t);
		return go;
	}

	public static GameObject Child(GameObject parent, string name, params Type[] scripts)
	{
		GameObject go = new GameObject(name, scripts);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>Fills the null serialized fields under the roots, then activates them.</summary>
	public static void Compose(params GameObject[] roots)
	{
		List<Component> all = roots.SelectMany(r => r.GetComponentsInChildren<Component>(true)).ToList();
		Queue<MonoBehaviour> todo = new Queue<MonoBehaviour>(all.OfType<MonoBehaviour>().Where(m => m.GetType().Assembly == game));
		while (todo.Count > 0)
		{
			MonoBehaviour script = todo.Dequeue();
			foreach (FieldInfo f in SerializedFields(script.GetType()))
			{
				if (f.GetValue(script) != null) continue;
				Type t = f.FieldType;
				object value = null;
				if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
				else if (typeof(IList).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface) value = Activator.CreateInstance(t);
				else if (t == typeof(GameObject)) value = Child(script.gameObject, f.Name);
				else if (t == typeof(Transform)) value = Child(script.gameObject, f.Name).transform;
				else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(MonoBehaviour))
				{
					Component own = t.Assembly == game ? all.FirstOrDefault(c => c.GetType() == t) : null;
					if (own == null)
					{
						own = Child(script.gameObject, f.Name).AddComponent(t);
						all.Add(own);
						if (own is MonoBehaviour && t.Assembly == game) todo.Enqueue((MonoBehaviour)own);
					}
					value = own;
				}
				else if (t == typeof(Texture) || t == typeof(Texture2D)) value = new Texture2D(2, 2) { name = f.Name };
				else if (t == typeof(Material)) value = new Material((Shader)null) { name = f.Name };
				else if (t == typeof(AudioClip)) value = new AudioClip { name = f.Name };
				if (value != null) f.SetValue(script, value);
			}
		}
		foreach (GameObject r in roots)
			r.SetActive(true);
	}

	static IEnumerable<FieldInfo> SerializedFields(Type type)
	{
		for (Type t = type; t != null && t.Assembly == game; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
					yield return f;
	}

	public static FieldInfo Field(Type type, string name) { return type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }

	/// <summary>Sets a script's field (serialized fields are often private) to what the missing scene holds.</summary>
	public static void Set(object script, string field, object value) { Field(script.GetType(), field).SetValue(script, value); }

	/// <summary>A prefab: built outside the scene, composed, kept for Resources.Load.</summary>
	public static GameObject Prefab(string name, Action<GameObject> build, params Type[] scripts)
	{
		GameObject go = Root(name, scripts);
		if (build != null) build(go);
		Compose(go);
		return go;
	}
}
