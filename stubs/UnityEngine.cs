// Stand-in for the Unity engine's scripting API (namespace UnityEngine): only the members that the scripts
// call, and Engine, which does the engine's side for a host: scenes, callbacks by name, frames, coroutines,
// Invoke and the tweens. It renders nothing and simulates no physics and no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts this many seconds; in Unity the frame time varies from frame to frame.
		/// </summary>
		public const float Step = 0.02f;
		public static readonly StringBuilder Output = new StringBuilder();
		public static Action<int> SceneBuilder;
		public static bool Quitting;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>(), invokes = new List<Routine>();
		internal static Dictionary<Type, object> services = new Dictionary<Type, object>();
		internal static int frame, pendingLevel = -1;
		internal static double time;
		internal static System.Random random;

		public static void Reset()
		{
			Unload();
			PlayerPrefs.values.Clear();
			services.Clear();
			Output.Clear();
			Quitting = false;
			frame = 0;
			time = 0;
			pendingLevel = -1;
			Time.timeScale = 1;
			random = new System.Random(1);
		}

		public static void Print(string line)
		{
			Output.AppendLine(line);
		}

		public static IEnumerable<GameObject> Objects
		{
			get { return objects.Where(g => !g.destroyed); }
		}

		internal static T Service<T>() where T : new()
		{
			if (!services.ContainsKey(typeof(T)))
				services[typeof(T)] = new T();
			return (T)services[typeof(T)];
		}

		/// <summary>One frame: Start where due, the Updates, the coroutines and Invokes that are due, the tweens;
		/// then time advances and a level asked for is loaded. The input holds for this frame only.</summary>
		public static void Frame(KeyCode? key = null, bool down = false, bool up = false, Vector3 at = default(Vector3))
		{
			Input.key = key;
			Input.down = down;
			Input.up = up;
			Input.mousePosition = at;
			foreach (MonoBehaviour m in Live())
				if (!m.started)
				{
					m.started = true;
					if (Call(m, "Start") is IEnumerator start)
						m.StartCoroutine(start);
				}
			foreach (MonoBehaviour m in Live())
				if (m.started)
					Call(m, "Update");
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && r.frame <= frame && time >= r.until - 1e-6)
					Resume(r);
			foreach (Routine r in invokes.ToList())
				if (time >= r.until - 1e-6 && invokes.Remove(r) && !r.owner.destroyed)
					Call(r.owner, r.name);
			DG.Tweening.DOTween.Step(Time.deltaTime);
			time += Time.deltaTime;
			frame++;
			Input.key = null;
			Input.down = Input.up = false;
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Unload();
				Application.loadedLevel = level;
				SceneBuilder(level);
			}
		}

		static List<MonoBehaviour> Live()
		{
			return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.awoken).ToList();
		}

		static void Unload()
		{
			foreach (GameObject g in objects.ToList())
			{
				if (g.activeInHierarchy)
					foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>())
						Sleep(m);
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			routines.Clear();
			invokes.Clear();
		}

		/// <summary>What the physics or the input would report to the scripts on an object: the callback by name, with
		/// the other object as the parameter type asks (GameObject, its Collider2D, or a Collision2D).</summary>
		public static void Send(GameObject target, string message, GameObject other)
		{
			if (!target.activeInHierarchy)
				return;
			foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = Method(m, message, other == null ? 0 : 1);
				if (method == null || !m.enabled)
					continue;
				Type type = method.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
				object arg = type == typeof(Collider2D) ? other.GetComponent<Collider2D>() : type == typeof(Collision2D) ? new Collision2D { gameObject = other } : (object)other;
				Invoke(method, m, type == null ? new object[0] : new[] { arg });
			}
		}

		internal static MethodInfo Method(Component c, string name, int args)
		{
			return c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
		}

		public static object Call(Component c, string name, params object[] args)
		{
			MethodInfo method = Method(c, name, args.Length);
			return method == null ? null : Invoke(method, c, args);
		}

		/// <summary>As the engine does, an exception in a script is printed and the frame goes on.</summary>
		static object Invoke(MethodInfo method, Component c, object[] args)
		{
			try
			{
				return method.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static void Report(Exception e)
		{
			Print(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (!m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake");
			}
			if (m.enabled)
				Call(m, "OnEnable");
		}

		internal static void Sleep(MonoBehaviour m)
		{
			if (m.enabled && m.awoken)
				Call(m, "OnDisable");
			routines.RemoveAll(r => ReferenceEquals(r.owner, m));
		}

		internal static void Resume(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			object wait = r.body.Current;
			r.until = wait is WaitForSeconds w ? time + w.seconds : 0;
			r.frame = wait is WaitForEndOfFrame ? frame : frame + 1;
		}
	}

	class Routine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator body;
		public double until;
		public int frame;
	}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Dead(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !Dead(o);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object obj)
		{
			// Takes effect at once and marks only this object: its components and children stay
			// and no OnDisable or OnDestroy runs, whereas Unity destroys at the end of the frame,
			// with the children, and calls both.
			obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>On an active object a script's Awake runs at once, then its OnEnable.</summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m && activeInHierarchy)
				Engine.Wake(m);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			var tree = Tree(this).Select(g => (g, g.activeInHierarchy)).ToList();
			active = value;
			foreach (var (g, was) in tree)
				if (g.activeInHierarchy != was)
					foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
						if (was)
							Engine.Sleep(m);
						else
							Engine.Wake(m);
		}

		static IEnumerable<GameObject> Tree(GameObject g)
		{
			return new[] { g }.Concat(g.transform.children.SelectMany(t => Tree(t.gameObject)));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy)
					Engine.Call(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(string methodName)
		{
			return Start((IEnumerator)Engine.Call(this, methodName), methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Start(routine, null);
		}

		/// <summary>Runs to the first yield at once, as the engine does.</summary>
		Coroutine Start(IEnumerator body, string name)
		{
			Routine r = new Routine { owner = this, name = name, body = body };
			Engine.routines.Add(r);
			Engine.Resume(r);
			return new Coroutine();
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this) && r.name == methodName);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Routine { owner = this, name = methodName, until = Engine.time + time });
		}
	}

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// Only the parent's position is added; the parent's rotation and scale are not applied
			// as in Unity.
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		public Vector3 forward
		{
			// Always along z, as there is no rotation here; in Unity it follows the transform's
			// rotation.
			get { return new Vector3(0, 0, 1); }
		}

		/// <summary>Keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 world = position;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = world;
			}
		}

		public Transform Find(string childName)
		{
			// Direct children only, matched by whole name; Unity's Find also takes a
			// slash-separated path.
			return children.FirstOrDefault(t => t.name == childName);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return ((Vector3)this).ToString();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return a + b * -1;
		}

		public static Vector3 operator *(Vector3 a, float f)
		{
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}

		public static Vector3 operator *(float f, Vector3 a)
		{
			return a * f;
		}

		public override string ToString()
		{
			// Shows x and y with one decimal and drops z; Unity's Vector3 ToString shows all three
			// components.
			return FormattableString.Invariant($"({x:0.0}, {y:0.0})");
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 p)
		{
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color green = new Color { g = 1, a = 1 };
		public static Color red = new Color { r = 1, a = 1 };
		public static Color white = new Color { r = 1, g = 1, b = 1, a = 1 };

		public override string ToString()
		{
			// Prints the raw floats; Unity prints each channel with three decimals.
			return FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
		}
	}

	public sealed class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		/// <summary>An orthographic camera: world units to pixels, the camera's position at the screen's centre.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			// With the defaults, 720 / (2 * 5) = 72 pixels a unit, so world point (-4, -1) with
			// the camera at the origin lands at (352, 288); Unity returns z as the distance in
			// front of the camera, while here the point's own z is kept.
			float pixels = Screen.height / (2 * orthographicSize);
			Vector3 d = p - transform.position;
			return new Vector3(d.x * pixels + Screen.width / 2f, d.y * pixels + Screen.height / 2f, p.z);
		}
	}

	public class Rigidbody2D : Component
	{
		/// <summary>
		/// Nothing integrates velocity or reports collisions, so a body moves only when a script
		/// sets its position; in Unity the physics moves it every step.
		/// </summary>
		public Vector2 velocity;
		public bool isKinematic;
	}

	public class Collider2D : Behaviour
	{
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class ParticleSystem : Component
	{
		/// <summary>Play or Pause, and whether the particles were cleared since.</summary>
		public string State = "";

		public void Play()
		{
			State = "Play";
		}

		public void Pause()
		{
			State = "Pause";
		}

		public void Clear()
		{
			State += ", cleared";
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> Played = new List<AudioClip>();
		public bool isPlaying;

		public void PlayOneShot(AudioClip clip)
		{
			Played.Add(clip);
		}

		public void Play()
		{
			// isPlaying stays true until Stop; in Unity it turns false once a clip that does not
			// loop ends.
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class LineRenderer : Component
	{
		public Vector3[] Positions = new Vector3[0];

		public void SetVertexCount(int count)
		{
			Positions = new Vector3[count];
		}

		public void SetPosition(int index, Vector3 position)
		{
			Positions[index] = position;
		}
	}

	public class Texture : Object
	{
	}

	public enum TextureFormat
	{
		RGB24
	}

	public class Texture2D : Texture
	{
		public readonly int width, height;
		byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>Nothing is rendered here, so the screen read is blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Array.Clear(pixels);
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			var raw = new System.IO.MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Fastest, true))
				for (int row = height - 1; row >= 0; row--)
				{
					z.WriteByte(0);
					z.Write(pixels, row * width * 3, width * 3);
				}
			var png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", Big(width).Concat(Big(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] Big(long v)
		{
			return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
		}

		static void Chunk(System.IO.Stream s, string type, byte[] data)
		{
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(Big(data.Length));
			s.Write(body);
			s.Write(Big(Crc(body)));
		}

		static uint Crc(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int i = 0; i < 8; i++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return ~crc;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>What the host set for the current frame (Engine.Frame).</summary>
	public static class Input
	{
		internal static KeyCode? key;
		internal static bool down, up;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode k)
		{
			return key == k;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out int v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void Save()
		{
		}
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isEditor = true;

		public static string persistentDataPath
		{
			// The system temp folder, not Unity's per-app data folder.
			get { return System.IO.Path.GetTempPath(); }
		}

		/// <summary>The scene is loaded at the end of the frame, by the host's SceneBuilder.</summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void Quit()
		{
			Engine.Quitting = true;
			Engine.Print("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			Engine.Print("Application.OpenURL " + url);
		}
	}

	public enum ScreenOrientation
	{
		Portrait,
		LandscapeLeft
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static ScreenOrientation orientation;
		public static bool autorotateToLandscapeLeft;
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float time
		{
			get { return (float)Engine.time; }
		}

		public static float deltaTime
		{
			get { return Engine.Step * timeScale; }
		}
	}

	public static class Random
	{
		public static float Range(float min, float max)
		{
			// NextDouble never returns 1, so max is never reached, whereas Unity's float Range
			// includes max; Engine.Reset seeds the generator with 1, so every run draws the same
			// numbers.
			return min + (float)Engine.random.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			// A null message throws here; Unity's Debug.Log prints Null.
			Engine.Print(message.ToString());
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class WWWForm
	{
		internal Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}
	}

	/// <summary>Android's Java bridge: there is no Android here, so it only compiles (its one user, MyShare, is
	/// called by nothing).</summary>
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			throw new NotSupportedException("no Android runtime");
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			return default(T);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// A namespace without types is not seen from another assembly; TitleManager only imports it.
	class Imported
	{
	}
}
