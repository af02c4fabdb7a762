// Stand-in for the Unity engine (UnityEngine, 4.x API), which is not rebuilt: only what the game's
// scripts call, and Player, the little a host needs to drive them. No renderer, no physics, no real
// audio: what a player would see or hear and no object shows is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// False for null and for a destroyed object, as in Unity.
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		// Copies name, place and turn: the game's only prefab has no components.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if(original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var go = new GameObject(original.name + "(Clone)");
			go.transform.position = position;
			go.transform.rotation = rotation;
			Debug.Log("Instantiate " + go.name + " at " + position);
			return go;
		}

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			var go = o as GameObject;
			if(go == null) return;
			foreach(var c in go.components) c.destroyed = true;
			foreach(var child in go.transform.children.ToList()) Destroy(child.gameObject);
			go.transform.parent = null;
			GameObject.all.Remove(go);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		// The scene's objects, inactive ones too, for the host.
		public static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if(c is MonoBehaviour b && !Player.loading && activeInHierarchy) b.Wake();
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if(!Player.loading && was != activeInHierarchy) Activated(value);
		}

		// OnEnable (after Awake, the first time) or OnDisable down the part of the hierarchy whose
		// activation changed; deactivating stops coroutines.
		internal void Activated(bool on)
		{
			foreach(var b in components.OfType<MonoBehaviour>().ToList())
			{
				if(on) b.Wake();
				else
				{
					b.routines.Clear();
					if(b.enabled) b.Send("OnDisable");
				}
			}
			foreach(var child in transform.children.ToList())
			{
				if(child.gameObject.active) child.gameObject.Activated(on);
			}
		}

		// Finds inactive objects too, which the host needs.
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		// Calls the method on every script of the object; a string value becomes the parameter's type.
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach(var b in components.OfType<MonoBehaviour>().ToList()) received |= b.Send(method, value);
			if(!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + method + " has no receiver on " + name);
		}

		public void SendMessageUpwards(string method, object value, SendMessageOptions options)
		{
			for(var t = transform; t != null; t = t.parent) t.gameObject.SendMessage(method, value, options);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Routine
		{
			public IEnumerator steps;
			public float at;
			public int frame;
			public bool endOfFrame, invoke;
		}

		internal bool awoken, started;
		internal readonly List<Routine> routines = new List<Routine>();

		internal bool running => enabled && !destroyed && gameObject.activeInHierarchy;

		internal void Wake()
		{
			if(!awoken)
			{
				awoken = true;
				Send("Awake");
			}
			if(enabled) Send("OnEnable");
		}

		// Calls a message by name, public or not; what it throws is printed, as Unity's console does.
		internal bool Send(string method, object value = null)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null) return false;
			try
			{
				m.Invoke(this, m.GetParameters().Select(p => Argument(value, p.ParameterType)).ToArray());
			}
			catch(Exception e)
			{
				Player.Report(e.InnerException ?? e, GetType().Name + "." + method);
			}
			return true;
		}

		static object Argument(object value, Type type)
		{
			if(!(value is string s) || type == typeof(string)) return value;
			if(typeof(Component).IsAssignableFrom(type)) return GameObject.Find(s).GetComponent(type);
			return Convert.ChangeType(s, type);
		}

		// Runs to the first yield at once, as Unity does.
		public void StartCoroutine(IEnumerator routine) => Step(new Routine { steps = routine });

		void Step(Routine r)
		{
			routines.Remove(r);
			try
			{
				if(!r.steps.MoveNext()) return;
			}
			catch(Exception e)
			{
				Player.Report(e, GetType().Name + " coroutine");
				return;
			}
			r.frame = Time.frameCount;
			r.endOfFrame = r.steps.Current is WaitForEndOfFrame;
			r.at = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			routines.Add(r);
		}

		internal void Resume(bool endOfFrame)
		{
			foreach(var r in routines.ToList())
			{
				if(!running || !routines.Contains(r) || r.endOfFrame != endOfFrame) continue;
				if(endOfFrame || (Time.frameCount > r.frame && Time.time >= r.at)) Step(r);
			}
		}

		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			Step(new Routine { steps = Repeat(method, time, repeatRate), invoke = true });
		}

		IEnumerator Repeat(string method, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while(true)
			{
				Send(method);
				yield return new WaitForSeconds(repeatRate);
			}
		}

		public void CancelInvoke() => routines.RemoveAll(r => r.invoke);
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}

	// The host's side: what Unity's player loop does around the scripts.
	public static class Player
	{
		public const float FrameTime = 1 / 30f;
		internal static bool loading;

		// A new scene: no objects, time at zero; PlayerPrefs stay, as on a device. Scripts added
		// while build runs awake when it is done, once their fields are set, as in a loaded scene.
		public static void Load(string level, Action build)
		{
			GameObject.all.Clear();
			Time.time = 0;
			Time.frameCount = 0;
			Application.loadedLevelName = level;
			loading = true;
			build();
			loading = false;
			foreach(var go in GameObject.all.Where(g => g.transform.parent == null && g.active).ToList()) go.Activated(true);
		}

		// Start before a script's first frame, then Update, coroutines, and those waiting for the end
		// of the frame.
		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			foreach(var b in Scripts()) if(b.running && !b.started)
			{
				b.started = true;
				b.Send("Start");
			}
			foreach(var b in Scripts()) if(b.running && b.started) b.Send("Update");
			foreach(var b in Scripts()) b.Resume(false);
			foreach(var b in Scripts()) b.Resume(true);
		}

		public static void Wait(float seconds)
		{
			for(float end = Time.time + seconds - FrameTime / 2; Time.time < end;) Frame();
		}

		static List<MonoBehaviour> Scripts() => GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		internal static void Report(Exception e, string where)
		{
			Debug.Log(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public override string ToString() => ((Vector3)this).ToString();
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	// Plain: holds the Euler angles it stands for.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	}

	// Position and turn are kept apart from the parent's turn and scale, which the game never uses.
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Quaternion rotation { get => new Quaternion { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }
		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void Rotate(Vector3 eulers) { eulerAngles += eulers; }
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, isPlaying;
		public float volume = 1;

		public void Play()
		{
			isPlaying = true;
			Debug.Log("sound: " + name + " plays " + clip?.name);
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("sound: " + name + " stops");
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		// Orthographic: the screen's height spans twice orthographicSize around the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unit, transform.position.y + (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public static class Screen
	{
		public static int width = 480, height = 800;
	}

	public static class Time
	{
		public static float time, deltaTime;
		public static int frameCount;
	}

	public enum KeyCode { Escape }

	// Set by the host.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept for the run, as on a device.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
		public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int i ? i : 0;
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		static string dataPath = Path.Combine(Path.GetTempPath(), "persistentData");

		public static bool isEditor => false;

		public static string persistentDataPath
		{
			get => Directory.CreateDirectory(dataPath).FullName;
			set => dataPath = value;
		}

		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		// Destroys every object not kept by DontDestroyOnLoad; the level itself has no scene here.
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			loadedLevelName = name;
			foreach(var go in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(go);
			foreach(var go in GameObject.all.ToList()) go.SendMessage("OnLevelWasLoaded", null, SendMessageOptions.DontRequireReceiver);
		}

		// Nothing is rendered here, so the screen captured is blank.
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
			Debug.Log("CaptureScreenshot " + path);
		}
	}

	public static class Resources
	{
		// An asset GameObject named after a file of that name under the build output's Resources folder.
		public static Object Load(string name)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if(!Directory.Exists(folder) || !Directory.EnumerateFiles(folder, name + ".*").Any()) return null;
			var asset = new GameObject(name);
			GameObject.all.Remove(asset);
			return asset;
		}
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		int width, height;
		byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// Nothing is rendered here: the screen read is blank, as the new texture already is.
		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}

	// The device is not here: each call prints one line, class.member(arguments), and hands back an
	// object named after that call.
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		T Print<T>(string member, object[] args)
		{
			string call = className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")");
			Debug.Log(call);
			return (T)(typeof(T) == typeof(string) ? call : (object)new AndroidJavaObject(call));
		}

		public void Call(string method, params object[] args) => Print<object>(method, args);
		public T Call<T>(string method, params object[] args) => Print<T>(method, args);
		public T CallStatic<T>(string method, params object[] args) => Print<T>(method, args);
		public T GetStatic<T>(string field) => Print<T>(field, null);
		public override string ToString() => className;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
