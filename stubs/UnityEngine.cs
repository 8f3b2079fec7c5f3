// Stand-in for the Unity engine (not rebuilt, and no registry serves it): only the UnityEngine members
// that src/ calls, with a plain player loop, box raycasts, circle triggers and a GUI that records what
// it draws, enough to play the scripts headless. Engine is the host's side: scenes, frames and touches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle / Mathf.Rad2Deg / 2, s = MathF.Sin(half) / MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 180 / MathF.PI;
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		public static int Range(int min, int max) => generator.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * generator.Next(int.MaxValue) / (int.MaxValue - 1f);
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, whereas Unity reports the size of the actual window
		/// or display.
		/// </summary>
		public const int width = 1280, height = 720;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Keeps its values as key=value lines in a file beside the program, so they last across runs.</summary>
	public static class PlayerPrefs
	{
		static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read() => !File.Exists(path) ? new Dictionary<string, int>()
			: File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

		public static int GetInt(string key) => Read().GetValueOrDefault(key);

		public static void SetInt(string key, int value)
		{
			var values = Read();
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static void LoadLevel(int index) => Engine.level = index;
		public static void Quit() => Engine.quit = true;
	}

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Copy((GameObject)original, position, rotation);

		/// <summary>Removes the object at the end of the frame, or after t seconds of scaled time; the earliest asked stands.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			var o = (GameObject)obj;
			Engine.destroys[o] = Math.Min(Engine.destroys.GetValueOrDefault(o, float.MaxValue), Engine.now + t);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>A new object joins the running scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		/// <summary>
		/// Any tag with no live object gives null here, whether the tag is defined or not, unlike
		/// Unity, which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		internal Component Clone() => (Component)MemberwiseClone();
	}

	/// <summary>Start, Update, OnGUI and the messages are found by name, so none is declared here.</summary>
	public class MonoBehaviour : Component
	{
		internal bool started;

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, next = Engine.now + time, rate = repeatRate });
	}

	/// <summary>Scripts of a lower order run their Update and OnGUI first; equal orders keep the scene's order.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class DefaultExecutionOrder : Attribute
	{
		public int order;
		public DefaultExecutionOrder(int order) { this.order = order; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * Vector3.forward;
		public void Translate(Vector3 translation) => position += rotation * translation;

		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.AngleAxis(eulers.y, Vector3.up)
			* Quaternion.AngleAxis(eulers.x, Vector3.right) * Quaternion.AngleAxis(eulers.z, Vector3.forward);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	/// <summary>An orthographic camera looking along z; orthographicSize is half the screen's height in world units.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Takes the first live object with any Camera component, whereas Unity's Camera.main gives
		/// only an enabled camera whose object is tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.Live().Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		float UnitsPerPixel => 2 * orthographicSize / Screen.height;

		public Ray ScreenPointToRay(Vector3 point)
		{
			var c = transform.position;
			return new Ray { origin = new Vector3(c.x + (point.x - Screen.width / 2f) * UnitsPerPixel, c.y + (point.y - Screen.height / 2f) * UnitsPerPixel, c.z) };
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			var c = transform.position;
			return new Vector3((point.x - c.x) / UnitsPerPixel + Screen.width / 2f, (point.y - c.y) / UnitsPerPixel + Screen.height / 2f, point.z - c.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	/// <summary>A box of the given size around its object, facing the camera.</summary>
	public class Collider : Component
	{
		/// <summary>
		/// Unity's base Collider class has no size, only BoxCollider does; in this stub every
		/// Collider is such a box, which Raycast tests in x and y only, ignoring rotation.
		/// </summary>
		public Vector2 size = new Vector2(1, 1);
	}

	/// <summary>A circle of the given radius around its object.</summary>
	public class Collider2D : Component
	{
		/// <summary>
		/// Unity's base Collider2D has no radius, only CircleCollider2D does; in this stub every
		/// Collider2D is such a circle.
		/// </summary>
		public float radius = 0.5f;
	}

	public static class Physics
	{
		/// <summary>Finds the collider under the ray that is nearest the camera.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			foreach (var c in Engine.Live().Select(o => o.GetComponent<Collider>()).Where(c => c != null))
			{
				var p = c.transform.position;
				if (Math.Abs(ray.origin.x - p.x) <= c.size.x / 2 && Math.Abs(ray.origin.y - p.y) <= c.size.y / 2
					&& (hit.collider == null || p.z < hit.collider.transform.position.z))
					hit.collider = c;
			}
			return hit.collider != null;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches => Engine.touches.ToArray();
		public static int touchCount => Engine.touches.Count;
		public static Touch GetTouch(int index) => Engine.touches[index];
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public static GUISkin skin;
		public static void Label(Rect position, string text) => Engine.drawn.Add(("Label", position, text));
		public static void Box(Rect position, string text) => Engine.drawn.Add(("Box", position, text));

		/// <summary>True when the frame's click, not yet taken by an earlier button, lies in the rect.</summary>
		public static bool Button(Rect position, string text)
		{
			Engine.drawn.Add(("Button", position, text));
			// Here a button answers on the frame a touch begins, whereas Unity's GUI.Button
			// answers when the press is released over it.
			if (Engine.click is not Vector2 p || p.x < position.x || p.y < position.y || p.x >= position.x + position.width || p.y >= position.y + position.height)
				return false;
			Engine.click = null;
			return true;
		}
	}

	public class AudioClip : Object { }

	/// <summary>There is no sound device: Play plays nothing.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() { }
	}

	/// <summary>
	/// The player loop at 30 frames a second, driven by the host, which registers the scenes, loads
	/// one and hands in touches.
	/// </summary>
	public static class Engine
	{
		public static Action[] scenes;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Touch> touches = new List<Touch>();
		public static List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();
		public static bool quit;
		internal static float now;
		internal static int? level;
		internal static Vector2? click;
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
		static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float next, rate;
		}

		public static IEnumerable<GameObject> Live() => objects.Where(o => o.active);

		public static void Load(int index)
		{
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			overlaps.Clear();
			level = null;
			scenes[index]();
		}

		/// <summary>A touch that begins on the next frame and ends on the one after.</summary>
		public static void Touch(float x, float y) => touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });

		public static void Frame()
		{
			// deltaTime is always timeScale/30 seconds in this stub, a fixed step, whereas Unity
			// measures how long the last frame really took.
			Time.deltaTime = Time.timeScale / 30;
			now += Time.deltaTime;
			drawn.Clear();
			click = null;
			foreach (var b in Live().SelectMany(Behaviours).Where(b => !b.started).ToList())
			{
				b.started = true;
				// Start runs in scene order, ignoring DefaultExecutionOrder, and Awake and
				// OnEnable are never sent, whereas Unity calls those first and applies the
				// execution order to them and to Start as well.
				Send(b, "Start");
			}
			foreach (var t in touches.Where(t => t.phase == TouchPhase.Began).Take(1))
			{
				click = new Vector2(t.position.x, Screen.height - t.position.y);
				if (Camera.main is Camera camera && Physics.Raycast(camera.ScreenPointToRay(t.position), out var hit))
					SendAll(hit.collider.gameObject, "OnMouseDown");
			}
			var running = Live().SelectMany(Behaviours).Where(b => b.started).OrderBy(b => b.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToList();
			running.ForEach(b => Send(b, "Update"));
			Triggers();
			foreach (var i in invokes.Where(i => now >= i.next).ToList())
			{
				i.next += i.rate;
				Send(i.target, i.method);
			}
			running.ForEach(b => Send(b, "OnGUI"));
			touches = touches.Where(t => t.phase == TouchPhase.Began).Select(t => new Touch { phase = TouchPhase.Ended, position = t.position }).ToList();
			foreach (var o in destroys.Where(d => d.Value <= now).Select(d => d.Key).ToList())
			{
				objects.Remove(o);
				destroys.Remove(o);
				invokes.RemoveAll(i => i.target.gameObject == o);
			}
			if (level is int next)
				Load(next);
		}

		/// <summary>Copies an object and its components into the running scene; references to the original's parts point at the copy's.</summary>
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
			var parts = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = copy };
			copy.components = original.components.Select(c => (Component)(parts[c] = c.Clone())).ToList();
			foreach (var c in copy.components)
				for (var type = c.GetType(); type != typeof(object); type = type.BaseType)
					foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object value && parts.TryGetValue(value, out var part))
							f.SetValue(c, part);
			copy.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.started = false);
			copy.transform = (Transform)parts[original.transform];
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Sends OnTriggerEnter2D to both objects when two circles first overlap.</summary>
		static void Triggers()
		{
			var circles = Live().Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
			var current = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < circles.Count; i++)
				for (int j = i + 1; j < circles.Count; j++)
				{
					Collider2D a = circles[i], b = circles[j];
					var d = a.transform.position - b.transform.position;
					// Any two overlapping circles count here, and circles that only just touch do
					// not, whereas Unity sends OnTriggerEnter2D only when a trigger collider and a
					// Rigidbody2D are involved.
					if (d.x * d.x + d.y * d.y >= (a.radius + b.radius) * (a.radius + b.radius))
						continue;
					current.Add((a, b));
					if (overlaps.Contains((a, b)))
						continue;
					SendAll(a.gameObject, "OnTriggerEnter2D", b);
					SendAll(b.gameObject, "OnTriggerEnter2D", a);
				}
			overlaps = current;
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject o) => o.components.OfType<MonoBehaviour>();

		static void SendAll(GameObject o, string name, params object[] args) => Behaviours(o).ToList().ForEach(b => Send(b, name, args));

		/// <summary>Calls the named method whatever its access; as in Unity, an exception is logged and play goes on.</summary>
		static void Send(MonoBehaviour b, string name, params object[] args)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}
	}
}
