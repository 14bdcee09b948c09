// Stand-in for the Unity engine: rendering, audio and animation hold their state and draw
// nothing; Texture2D keeps real pixels and EncodeToPNG writes a real PNG; the Android bridge
// logs its calls and returns defaults (the device is not here).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, unlike Unity, which returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; renderQueue = source.renderQueue; props = new Dictionary<string, object>(source.props); name = source.name; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string name, Color c) { props[name] = c; }
		public Color GetColor(string name) { object v; return props.TryGetValue(name, out v) && v is Color ? (Color)v : Color.white; }
		public void SetTexture(string name, Texture t) { props[name] = t; }
		public Texture GetTexture(string name) { object v; return props.TryGetValue(name, out v) ? v as Texture : null; }
		public void SetTextureOffset(string name, Vector2 o) { props[name + "#offset"] = o; }
		public void SetFloat(string name, float f) { props[name] = f; }
		public float GetFloat(string name) { object v; return props.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = Enumerable.Repeat(Color.clear, width * height).ToArray();
		}
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		/// <summary>The screen is not drawn here: what is read is black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, Color.black);
		}
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { ReadPixels(source, destX, destY); }

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[y * width + x];
					raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true))
				raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			WriteBE(ihdr, 0, (uint)width);
			WriteBE(ihdr, 4, (uint)height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void WriteBE(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteBE(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in head.Skip(4).Concat(data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			WriteBE(tail, 0, ~crc);
			s.Write(tail, 0, 4);
		}
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled = true;
		public Material material
		{
			get
			{
				if (_material == null) _material = new Material((Shader)null) { name = name };
				return _material;
			}
			set { _material = value; }
		}
		/// <summary>
		/// These bounds are a box the size of the transform's lossy scale around its position,
		/// ignoring the mesh and rotation; Unity's Renderer.bounds enclose the rendered mesh in
		/// world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		Mesh _mesh;
		public Mesh mesh { get { if (_mesh == null) _mesh = new Mesh(); return _mesh; } set { _mesh = value; } }
	}


	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}


	public class Camera : Behaviour
	{
		/// <summary>
		/// The camera starts orthographic here, while a Unity Camera added at runtime starts in
		/// perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		float _aspect = -1f;
		public float aspect { get { return _aspect > 0 ? _aspect : pixelWidth / pixelHeight; } set { _aspect = value; } }

		// The half extents of the view at a distance in front of the camera.
		Vector2 HalfSize(float distance)
		{
			float h = orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { Rect r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 half = HalfSize(v.z);
			Vector3 local = new Vector3((v.x * 2f - 1f) * half.x, (v.y * 2f - 1f) * half.y, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			Vector2 half = HalfSize(local.z);
			return new Vector3((local.x / half.x + 1f) * 0.5f, (local.y / half.y + 1f) * 0.5f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			if (orthographic) return new Ray(near, transform.forward);
			return new Ray(transform.position, near - transform.position);
		}
		Matrix4x4? _projection;
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (_projection.HasValue) return _projection.Value;
				// Only a scale is built, with no z offset and no perspective terms even when
				// orthographic is false, unlike the projection Unity computes.
				Vector2 half = HalfSize(1f);
				return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f / half.x, 1f / half.y, -2f / (farClipPlane - nearClipPlane)));
			}
			set { _projection = value; }
		}
		public void ResetProjectionMatrix() { _projection = null; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool enableEmission { get; set; } = true;
		public bool loop { get; set; } = true;
		public float duration { get; set; } = 5f;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Pause() { playing = false; }
		public void Clear() { }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public float length { get { return clip.length; } }
	}

	public enum WrapMode { Default, Once, Loop, PingPong = 4, ClampForever = 8 }

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		float endsAt = -1f;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}
		public bool isPlaying { get { return endsAt >= 0 && (wrapMode == WrapMode.Loop || Time.time < endsAt); } }
		public bool Play() { return Play(clip != null ? clip.name : "default"); }
		/// <summary>
		/// An unknown name still gets a one-second state and returns true; Unity's Play returns
		/// false when no clip has that name.
		/// </summary>
		public bool Play(string name)
		{
			float length = clip != null && (name == clip.name || name == "default") ? clip.length : this[name].length;
			endsAt = Time.time + length;
			return true;
		}
		public void Stop() { endsAt = -1f; }
		public void Stop(string name) { Stop(); }
	}

	public class AudioClip : Object
	{
		/// <summary>The sound is not here: a placeholder clip lasts one second.</summary>
		public float length { get; set; } = 1f;
		/// <summary>
		/// This rate is fixed here; Unity reports the clip's own sample rate.
		/// </summary>
		public int frequency { get { return 44100; } }
	}

	public class AudioSource : Behaviour
	{
		float startedAt = -1f;
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool isPlaying { get { return startedAt >= 0 && clip != null && (loop || Time.time < startedAt + clip.length); } }
		public float time { get { return isPlaying ? Time.time - startedAt : 0f; } }
		public void Play() { startedAt = Time.time; }
		/// <summary>
		/// The delay is ignored and play starts at once; Unity waits the given number of samples
		/// first.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { startedAt = -1f; }
		/// <summary>
		/// Pausing forgets the playback position here, while Unity keeps it so UnPause can resume
		/// from it.
		/// </summary>
		public void Pause() { startedAt = -1f; }
		/// <summary>
		/// Both overloads do nothing here; Unity creates a temporary GameObject with an AudioSource
		/// that plays the clip.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("Android: new " + className);
		}
		public void Call(string method, params object[] args) { Debug.Log("Android: " + className + "." + method); }
		public T Call<T>(string method, params object[] args) { Debug.Log("Android: " + className + "." + method); return default(T); }
		public T CallStatic<T>(string method, params object[] args) { Debug.Log("Android: " + className + "." + method); return default(T); }
		public T Get<T>(string field) { return default(T); }
		public T GetStatic<T>(string field) { Debug.Log("Android: " + className + "." + field); return default(T); }
		public void Set<T>(string field, T value) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}


}
