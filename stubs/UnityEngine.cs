// Stand-in for the Unity engine, which does not run here: only the members that the scripts in src/ call,
// each doing the plain thing the scripts expect, and the engine's loop (Engine) that a host drives frame by
// frame. Every change the scripts make to the engine is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's loop: scenes registered by the host, loading them, and one frame at a time.</summary>
	public static class Engine
	{
		public const double step = 0.1; // engine time, in seconds, that one frame moves on
		public static int frame;
		public static (string name, Action build)[] scenes = { };
		internal static object pendingLevel;
		static List<(IEnumerator routine, int frame)> routines = new List<(IEnumerator, int)>();

		public static void Load(object level)
		{
			var scene = level is int index ? scenes[index] : scenes.First(s => s.name == (string)level);
			GameObject.all.Clear();
			routines.Clear();
			pendingLevel = null;
			scene.build();
			Console.WriteLine("level " + level + " loaded");
		}

		/// <summary>Start, then the frame's input, Update, coroutines that are due, OnGUI; a level load last.</summary>
		public static void Frame(Action input = null)
		{
			foreach (var b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			input?.Invoke();
			foreach (var b in Live())
				Call(b, "Update");
			foreach (var r in routines.Where(r => r.frame <= frame).ToArray())
			{
				routines.Remove(r);
				Resume(r.routine);
			}
			foreach (var b in Live())
				Call(b, "OnGUI");
			frame++;
			Input.touches = new Touch[0];
			Input.keysUp.Clear();
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		static MonoBehaviour[] Live() => GameObject.all.Where(g => g.active)
			.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

		internal static void Call(Component c, string method) =>
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(c, null);

		internal static int FramesFor(double seconds) => Math.Max(1, (int)Math.Ceiling(seconds / step - 1e-4));

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, frame + (routine.Current is WaitForSeconds w ? FramesFor(w.seconds) : 1)));
		}

		internal static void Show(Object o, string change) => Console.WriteLine(o.name + ": " + change);
	}

	public class Object
	{
		public string name;

		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		public List<Component> components = new List<Component>();
		bool isActive = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			all.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Animation animation => (Animation)GetComponent(typeof(Animation));

		public bool active
		{
			get => isActive;
			set { isActive = value; Engine.Show(this, "active " + value); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { name = name, gameObject = this };
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>By name, or by a "parent/child" path; only active objects are found.</summary>
		public static GameObject Find(string path)
		{
			GameObject found = null;
			foreach (var part in path.Split('/'))
			{
				var pool = found == null ? all : found.transform.children.Select(t => t.gameObject);
				found = pool.FirstOrDefault(g => g.name == part && g.active);
				if (found == null)
					return null;
			}
			return found;
		}

		public void SendMessage(string method)
		{
			foreach (var c in components.ToArray())
				c.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(c, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		/// <summary>The object's own components first, then its children's.</summary>
		public Component[] GetComponentsInChildren(Type type) =>
			gameObject.components.Where(type.IsInstanceOfType)
				.Concat(transform.children.SelectMany(t => t.GetComponentsInChildren(type))).ToArray();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		public List<Transform> children = new List<Transform>();
		Transform parentTransform;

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

		// Rotation is left out: no script's result depends on it.
		public Vector3 InverseTransformPoint(Vector3 p) =>
			new Vector3((p.x - position.x) / localScale.x, (p.y - position.y) / localScale.y, (p.z - position.z) / localScale.z);

		public Vector3 TransformDirection(Vector3 direction) => direction;
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set { isEnabled = value; Engine.Show(this, GetType().Name + " enabled " + value); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Animation animation => gameObject.animation;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

		public void StartCoroutine_Auto(IEnumerator routine) => Engine.Resume(routine);
	}

	public class Camera : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void Play() => Engine.Show(this, "plays");

		public void Stop() => Engine.Show(this, "stops");

		public void PlayOneShot(AudioClip clip) => Engine.Show(this, "plays " + clip?.name);
	}

	public class Animation : Behaviour
	{
		public double length = 0.5; // every clip's length, in seconds of engine time
		string clip;
		int endFrame;

		public void Play(string name)
		{
			clip = name;
			endFrame = Engine.frame + Engine.FramesFor(length);
			Engine.Show(this, "animation " + name);
		}

		public bool IsPlaying(string name) => clip == name && Engine.frame < endFrame;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset; // the texture's rectangle on the screen, in pixels from the bottom left
		Texture shown;

		public Texture texture
		{
			get => shown;
			set { shown = value; Engine.Show(this, "texture " + value?.name); }
		}

		public bool HitTest(Vector2 p) => p.x >= pixelInset.x && p.x < pixelInset.x + pixelInset.width
			&& p.y >= pixelInset.y && p.y < pixelInset.y + pixelInset.height;
	}

	public class GUIStyle
	{
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) =>
			Console.WriteLine("label \"" + text + "\" at " + position.x + ", " + position.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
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
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	/// <summary>Saved settings, kept in a plain text file of "key value" lines so that they outlast a run.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read() => File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + " " + p.Value));
		}

		public static void DeleteAll() => File.Delete(file);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static void LoadLevel(int index) => Engine.pendingLevel = index;

		public static void LoadLevel(string name) => Engine.pendingLevel = name;

		public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>This frame's input, which the host sets and the engine clears at the frame's end.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static int touchCount => touches.Length;

		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>Makes the C# stand-in of a Java class, found in this assembly by its class name, and calls it.</summary>
	public class AndroidJavaObject
	{
		readonly object target;

		public AndroidJavaObject(string className, params object[] args) =>
			target = Activator.CreateInstance(Type.GetType(className, true), args);

		public void Call(string method, params object[] args) => Invoke(method, args);

		public T Call<T>(string method, params object[] args) => (T)Invoke(method, args);

		object Invoke(string method, object[] args) => target.GetType().GetMethod(method).Invoke(target, args);
	}
}
