// A plain stand-in for the Unity engine, which cannot be had here; it is not Unity. It holds only the
// members that the scripts in src/ and the example call: a scene of GameObjects, a frame runner
// (Engine.Frame), Invoke, box triggers, PlayerPrefs kept in PlayerPrefs.txt, and a Transform with
// world position and Euler angles only (no hierarchy maths).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityScript.Lang
{
	public class Array { }
}

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public class Object
	{
		public string name;

		public override string ToString() { return name; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject prefab = (GameObject)original;
			GameObject clone = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component c in prefab.components)
				if (!(c is Transform))
				{
					Component copy = (Component)c.MemberwiseClone();
					copy.gameObject = clone;
					clone.components.Add(copy);
				}
			Engine.Awake();
			return clone;
		}

		// Removes a GameObject from the scene at the end of the frame, or once t seconds have passed.
		public static void Destroy(Object obj, float t = 0)
		{
			Engine.destroys.Add((obj as GameObject, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		// A prefab (inScene false) is not in the scene: it is not found and its scripts do not run.
		public GameObject(string name, bool inScene = true)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene)
				Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public static void print(object message) { Console.WriteLine(message); }

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}
	}

	// Runs the scene as Unity's player loop would, one call a frame.
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<(MonoBehaviour script, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
		static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();
		static int level = -1;

		// True while an Invoke waits for its time.
		public static bool busy { get { return invokes.Count > 0; } }

		public static void Reset()
		{
			scene.Clear();
			invokes.Clear();
			destroys.Clear();
			inside.Clear();
			level = -1;
		}

		static List<MonoBehaviour> Scripts()
		{
			return scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Live(Component c) { return c.gameObject.activeSelf && scene.Contains(c.gameObject); }

		static void Call(object target, string method, params object[] args)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				args.Select(a => a.GetType()).ToArray(), null)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Awake()
		{
			foreach (MonoBehaviour s in Scripts())
				if (!s.awoken)
				{
					s.awoken = true;
					Call(s, "Awake");
				}
		}

		static void Run(string method)
		{
			foreach (MonoBehaviour s in Scripts())
				if (s.started && Live(s))
					Call(s, method);
		}

		// Runs one frame and returns the level that Application.LoadLevel asked for in it, else -1;
		// a loaded level leaves the scene empty for the caller to build.
		public static int Frame()
		{
			Awake();
			foreach (MonoBehaviour s in Scripts())
				if (!s.started && Live(s))
				{
					s.started = true;
					Call(s, "Start");
				}
			Run("Update");
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(i);
				Call(i.script, i.method);
			}
			Triggers();
			Run("LateUpdate");
			Run("OnGUI");
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				scene.Remove(d.obj);
			}
			Time.time += Time.deltaTime;
			int loaded = level;
			if (loaded >= 0)
				Reset();
			return loaded;
		}

		// OnTriggerEnter on a trigger's scripts when a non-trigger collider's position comes inside its box.
		static void Triggers()
		{
			List<Collider> colliders = scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<Collider>()).ToList();
			foreach (Collider t in colliders.Where(c => c.isTrigger))
				foreach (Collider c in colliders.Where(c => !c.isTrigger))
				{
					Vector3 d = c.transform.position - t.transform.position;
					bool within = Math.Abs(d.x) <= t.size.x / 2 && Math.Abs(d.y) <= t.size.y / 2 && Math.Abs(d.z) <= t.size.z / 2;
					if (!within)
						inside.Remove((t, c));
					else if (inside.Add((t, c)))
						foreach (MonoBehaviour s in t.gameObject.components.OfType<MonoBehaviour>())
							Call(s, "OnTriggerEnter", c);
				}
		}

		internal static void Load(int n) { level = n; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent;

		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Quaternion rotation { get { return new Quaternion(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

		public void Rotate(float x, float y, float z) { eulerAngles += new Vector3(x, y, z); }

		// Moves along the axes the transform faces: roll about z, then pitch about x, then yaw about y.
		public void Translate(float x, float y, float z)
		{
			double r = Math.PI / 180, cz = Math.Cos(eulerAngles.z * r), sz = Math.Sin(eulerAngles.z * r);
			double cx = Math.Cos(eulerAngles.x * r), sx = Math.Sin(eulerAngles.x * r);
			double cy = Math.Cos(eulerAngles.y * r), sy = Math.Sin(eulerAngles.y * r);
			double x1 = x * cz - y * sz, y1 = x * sz + y * cz;
			double y2 = y1 * cx - z * sx, z2 = y1 * sx + z * cx;
			position += new Vector3((float)(x1 * cy + z2 * sy), (float)y2, (float)(z2 * cy - x1 * sy));
		}

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioClip : Object { }
	public class Texture2D : Object { }
	public class GUISkin : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			if (!AudioListener.pause)
				Console.WriteLine("sound " + clip);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class GUI
	{
		public static GUISkin skin;
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.Load(index); }
	}

	// Integer settings, read from PlayerPrefs.txt in the working folder at first use and written back by Save.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs
		{
			get
			{
				return prefs ??= File.Exists("PlayerPrefs.txt")
					? File.ReadAllLines("PlayerPrefs.txt").Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}

		public static int GetInt(string key, int defaultValue) { return Prefs.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void Save() { File.WriteAllLines("PlayerPrefs.txt", Prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float t) { return new Vector3(a.x * t, a.y * t, a.z * t); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	// A rotation held as its Euler angles in degrees.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public Quaternion(Vector3 eulerAngles) { this.eulerAngles = eulerAngles; }

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(new Vector3(x, y, z)); }

		public static Quaternion LookRotation(Vector3 forward)
		{
			double d = 180 / Math.PI;
			return Euler((float)(-Math.Asin(forward.y / forward.magnitude) * d), (float)(Math.Atan2(forward.x, forward.z) * d), 0);
		}

		// Turns each angle the short way round.
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			Vector3 d = b.eulerAngles - a.eulerAngles;
			d = new Vector3(Wrap(d.x), Wrap(d.y), Wrap(d.z));
			return new Quaternion(a.eulerAngles + d * Math.Clamp(t, 0, 1));
		}

		static float Wrap(float angle) { return ((angle % 360) + 540) % 360 - 180; }
	}
}
