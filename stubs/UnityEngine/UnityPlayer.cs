// Stand-in for the Unity engine: the player loop. The host registers levels and Resources
// assets, sets input and calls Frame(); each frame is 1/60 s of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityPlayer
	{
		internal static int buildingAssets;
		static int cloning;
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<string> levelNames = new List<string>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> assetBuilders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly List<KeyValuePair<string, AsyncOperation>> pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedAccumulator;
		static Collider pressed;

		class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public float time, repeat;
		}

		/// <summary>Registers the builder of a level; its index is the order of registration.</summary>
		public static void RegisterLevel(string name, Action build)
		{
			if (!levels.ContainsKey(name)) levelNames.Add(name);
			levels[name] = build;
		}

		/// <summary>Registers what Resources.Load(path) returns; built once, on first load.</summary>
		public static void RegisterAsset(string path, Func<Object> build) { assetBuilders[path] = build; assets.Remove(path); }

		/// <summary>Builds objects outside the scene (a prefab): no lifecycle, not found, not updated.</summary>
		public static T Asset<T>(Func<T> build)
		{
			buildingAssets++;
			try { return build(); }
			finally { buildingAssets--; }
		}

		/// <summary>Destroys every object and forgets levels, assets, time and input: a fresh player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToList())
				if (go.transform.parent == null) DestroyNow(go);
			scene.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); pendingLoads.Clear();
			levelNames.Clear(); levels.Clear(); assetBuilders.Clear(); assets.Clear();
			fixedAccumulator = 0; pressed = null;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Application.Reset();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * 60f - 1e-4f);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			Time.BeginFrame();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				StartNew();
				Time.inFixedStep = true;
				ForEachLive(mb => { if (mb.started) Call(mb, "FixedUpdate"); });
				Physics.Step();
				Time.inFixedStep = false;
				ResumeCoroutines(c => c.waitFor is WaitForFixedUpdate);
			}
			MouseEvents();
			StartNew();
			ForEachLive(mb => { if (mb.started) Call(mb, "Update"); });
			RunInvokes();
			ResumeCoroutines(Ready);
			ForEachLive(mb => { if (mb.started) Call(mb, "LateUpdate"); });
			ResumeCoroutines(c => c.waitFor is WaitForEndOfFrame);
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToList())
			{
				if (d.Value > Time.time) continue;
				pendingDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			LoadPendingLevels();
			Input.EndFrame();
		}

		/// <summary>Start runs before a script's first FixedUpdate or Update, as in Unity.</summary>
		static void StartNew()
		{
			ForEachLive(mb =>
			{
				if (!mb.started) { mb.started = true; Call(mb, "Start"); }
			});
		}

		static void ForEachLive(Action<MonoBehaviour> action)
		{
			foreach (GameObject go in scene.ToList())
				foreach (Component c in go.components.ToList())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.live && !mb.destroyed && mb.enabled && go.activeInHierarchy)
						action(mb);
				}
		}

		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }

		internal static void Register(GameObject go)
		{
			if (!go.isAsset) scene.Add(go);
		}

		internal static void Added(Component c)
		{
			if (cloning == 0 && !c.gameObject.isAsset) Refresh(c.gameObject);
		}

		/// <summary>Sends Awake, OnEnable and OnDisable where the active or enabled state changed.</summary>
		internal static void Refresh(GameObject root)
		{
			if (cloning > 0 || root.isAsset || root.destroyed) return;
			foreach (Transform t in root.transform.SelfAndDescendants().ToList())
			{
				GameObject go = t.gameObject;
				foreach (Component c in go.components.ToList())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (go.activeInHierarchy && !mb.awoken)
					{
						mb.awoken = true;
						Call(mb, "Awake");
					}
					bool now = mb.awoken && go.activeInHierarchy && mb.enabled && !mb.destroyed;
					if (now != mb.live)
					{
						mb.live = now;
						Call(mb, now ? "OnEnable" : "OnDisable");
					}
					if (!go.activeInHierarchy)
						StopCoroutines(mb, x => true);
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static bool Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null) return false;
			Invoke(mb, m, args);
			return true;
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(m.IsStatic ? null : mb, args.Length == 0 ? null : args);
				IEnumerator routine = r as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static bool Send(GameObject go, string method, object value)
		{
			bool any = false;
			foreach (Component c in go.components.ToList())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), method, 1) ?? FindMethod(mb.GetType(), method, 0);
				if (m == null) continue;
				any = true;
				Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : new object[0]);
			}
			return any;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			object w = c.routine.Current;
			IEnumerator nested = w as IEnumerator;
			if (nested != null && !(w is CustomYieldInstruction))
				w = StartCoroutine(c.owner, nested);
			c.waitFor = w;
			c.yieldFrame = Time.frameCount;
			WaitForSeconds s = w as WaitForSeconds;
			if (s != null) c.resumeAt = Time.time + s.seconds;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waitFor;
			if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			return c.yieldFrame < Time.frameCount;
		}

		static void ResumeCoroutines(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) continue;
				if (ready(c)) Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner == (object)owner && which(c))
				{
					c.done = true;
					coroutines.Remove(c);
				}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return invokes.Any(i => i.target == (object)target && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToList())
			{
				if (!invokes.Contains(i) || i.time > Time.time + 1e-5f) continue;
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
				MethodInfo m = FindMethod(i.target.GetType(), i.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				else Invoke(i.target, m, new object[0]);
			}
		}

		// ---- destruction ----
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<Transform> all = go.transform.SelfAndDescendants().ToList();
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.components.ToList())
						DestroyComponent(c);
				foreach (Transform t in all)
				{
					t.gameObject.destroyed = true;
					t.destroyed = true;
					scene.Remove(t.gameObject);
				}
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				DestroyComponent(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed || c is Transform) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
				if (mb.awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
			}
			c.destroyed = true;
		}

		// ---- levels ----
		internal static AsyncOperation LoadLevel(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			if (name == null || !levels.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return op;
			}
			pendingLoads.Add(new KeyValuePair<string, AsyncOperation>((additive ? "+" : "") + name, op));
			return op;
		}

		internal static string LevelName(int index) { return index >= 0 && index < levelNames.Count ? levelNames[index] : null; }

		static void LoadPendingLevels()
		{
			while (pendingLoads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				bool additive = load.Key.StartsWith("+");
				string name = additive ? load.Key.Substring(1) : load.Key;
				if (!additive)
				{
					foreach (GameObject go in scene.ToList())
						if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
					pendingDestroy.RemoveAll(d => d.Key.destroyed);
				}
				levels[name]();
				Application.loadedLevelName = name;
				Application.loadedLevel = levelNames.IndexOf(name);
				load.Value.progress = 1f;
				// The load finishes at the end of the frame it was asked for in, and progress goes
				// straight from 0 to 1. In Unity an async load runs over later frames and reports
				// progress as it goes.
				load.Value.isDone = true;
				ForEachLive(mb => Call(mb, "OnLevelWasLoaded", Application.loadedLevel));
			}
		}

		internal static Object LoadAsset(string path)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset) && asset) return asset;
			Func<Object> build;
			if (!assetBuilders.TryGetValue(path, out build)) return null;
			asset = Asset(build);
			assets[path] = asset;
			return asset;
		}

		internal static IEnumerable<string> AssetPaths() { return assetBuilders.Keys.ToList(); }

		// ---- instantiation ----
		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			cloning++;
			try
			{
				root = CloneTree(source, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Value is Component && !(pair.Value is Transform))
						Remap(pair.Value, map);
			}
			finally { cloning--; }
			root.name = source.name + "(Clone)";
			Transform rt = root.transform;
			if (parent != null) rt.SetParent(parent, false);
			else
			{
				rt.localPosition = source.transform.position;
				rt.localRotation = source.transform.rotation;
				rt.localScale = source.transform.lossyScale;
			}
			if (position.HasValue) rt.position = position.Value;
			if (rotation.HasValue) rt.rotation = rotation.Value;
			Refresh(root);
			return original is Component ? map[original] : root;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)c.ShallowCopy();
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null) { mb.awoken = false; mb.started = false; mb.live = false; }
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.children)
			{
				if (child.destroyed) continue;
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform._parent = ct;
				ct.children.Add(cc.transform);
			}
			return copy;
		}

		static void Remap(Object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(target);
					object nv = RemapValue(v, map);
					if (!ReferenceEquals(v, nv)) f.SetValue(target, nv);
				}
		}

		static object RemapValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : v;
			}
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapValue(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(RemapValue(e, map));
				return copy;
			}
			// A serializable class of the game's is copied with the object, its references re-pointed.
			if (v != null && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly != typeof(object).Assembly)
			{
				object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, RemapValue(f.GetValue(v), map));
				return copy;
			}
			return v;
		}

		// ---- input ----
		/// <summary>The pointer goes down, moves with the button held, or goes up at screen coordinates.</summary>
		public static void Pointer(string action, float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			if (action == "down") { Input.held = true; Input.down = true; }
			else if (action == "up") { Input.held = false; Input.up = true; }
		}

		static void MouseEvents()
		{
			if (Input.down)
			{
				pressed = HitUnderPointer();
				if (pressed != null) Send(pressed.gameObject, "OnMouseDown", null);
			}
			else if (Input.held && pressed)
				Send(pressed.gameObject, "OnMouseDrag", null);
			if (Input.up && pressed)
			{
				Collider over = HitUnderPointer();
				Send(pressed.gameObject, "OnMouseUp", null);
				if (over == pressed) Send(pressed.gameObject, "OnMouseUpAsButton", null);
				pressed = null;
			}
		}

		static Collider HitUnderPointer()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
				return hit.collider;
			return null;
		}
	}
}
