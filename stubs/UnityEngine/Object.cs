// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), with lifecycle messages, coroutines and Invoke run by UnityPlayer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool dontDestroyOnLoad;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
				UnityPlayer.ScheduleDestroy(obj, t);
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			if (IsNull(obj)) return;
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Any object on a GameObject marks that GameObject's root as kept across loads; Unity
			// only honours DontDestroyOnLoad for root GameObjects or components on them, and warns
			// otherwise.
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
			else obj.dontDestroyOnLoad = true;
		}
		public static Object Instantiate(Object original) { return UnityPlayer.Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return UnityPlayer.Clone(original, null, position, rotation); }
		public static Object Instantiate(Object original, Transform parent) { return UnityPlayer.Clone(original, parent, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)UnityPlayer.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)UnityPlayer.Clone(original, null, position, rotation); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)UnityPlayer.Clone(original, parent, null, null); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in UnityPlayer.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject != null ? _gameObject.name : base.name; } set { if (_gameObject != null) _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public bool CompareTag(string t) { return _gameObject.CompareTag(t); }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string method) { _gameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { _gameObject.SendMessage(method, value); }
		public void SendMessage(string method, object value, SendMessageOptions options) { _gameObject.SendMessage(method, value, options); }
		public void SendMessage(string method, SendMessageOptions options) { _gameObject.SendMessage(method, options); }
		public void BroadcastMessage(string method) { _gameObject.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value) { _gameObject.BroadcastMessage(method, value); }
		public void BroadcastMessage(string method, SendMessageOptions options) { _gameObject.BroadcastMessage(method, null, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { _gameObject.BroadcastMessage(method, value, options); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour && _gameObject != null)
					UnityPlayer.Refresh(_gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return UnityPlayer.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = UnityPlayer.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return UnityPlayer.StartCoroutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
		}
		public void StopCoroutine(IEnumerator routine) { UnityPlayer.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { UnityPlayer.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { UnityPlayer.StopCoroutines(this, c => c.methodName == methodName); }

		public void Invoke(string methodName, float time) { UnityPlayer.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { UnityPlayer.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { UnityPlayer.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { UnityPlayer.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return UnityPlayer.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return UnityPlayer.IsInvoking(this, methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		bool _activeSelf = true;
		string _tag = "Untagged";
		public int layer { get; set; }
		public string tag { get { return _tag; } set { _tag = value; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = UnityPlayer.buildingAssets > 0;
			Attach(new Transform());
			UnityPlayer.Register(this);
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset) return false;
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject._activeSelf) return false;
				return true;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			_activeSelf = value;
			UnityPlayer.Refresh(this);
		}
		public bool CompareTag(string t) { return _tag == t; }

		internal void Attach(Component c)
		{
			c._gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { r.m_Type0, r.m_Type1 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			UnityPlayer.Added(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			foreach (Transform t in transform.SelfAndDescendants())
			{
				if (!includeInactive && !t.gameObject.activeInHierarchy && !(isAsset && t.gameObject._activeSelf)) continue;
				found.AddRange(t.gameObject.GetComponents<T>());
			}
			return found.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (!UnityPlayer.Send(this, method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		public void BroadcastMessage(string method) { BroadcastMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, object value) { BroadcastMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (Transform t in transform.SelfAndDescendants().ToList())
				if (t.gameObject.activeInHierarchy)
					any |= UnityPlayer.Send(t.gameObject, method, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in UnityPlayer.SceneObjects())
			{
				if (go.name != path[0] || !go.activeInHierarchy) continue;
				if (path.Length == 1) return go;
				Transform t = go.transform.Find(string.Join("/", path, 1, path.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws a
		/// UnityException for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return UnityPlayer.SceneObjects().Where(g => g.activeInHierarchy && g._tag == tag).ToArray();
		}
	}


	public class YieldInstruction { }
	public class CustomYieldInstruction : IEnumerator
	{
		public virtual bool keepWaiting { get { return false; } }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal float resumeAt;
		internal int yieldFrame;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// Range, Header and Tooltip drop their arguments here; Unity's versions keep them in public
	/// fields (min and max, header, tooltip).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class Range : Attribute { public Range(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class Header : Attribute { public Header(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class Tooltip : Attribute { public Tooltip(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Unity's RequireComponent also takes a third type in m_Type2; this one holds at most two,
		/// so AddComponent adds at most two required components per attribute.
		/// </summary>
		public Type m_Type0, m_Type1;
		public RequireComponent(Type type) { m_Type0 = type; }
		public RequireComponent(Type type, Type type2) { m_Type0 = type; m_Type1 = type2; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
