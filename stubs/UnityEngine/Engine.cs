// A plain stand-in for the Unity engine: objects, components, the scene and its player loop,
// resources, and one log of what would be played, vibrated or opened. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, unlike Unity, where any Object can. Components
			// are copied field by field, so references still point at the original's objects,
			// whereas Unity repoints those that lie inside the copied object.
			GameObject o = (GameObject)original, copy = new GameObject(o.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in o.components) copy.Add((Component)c.MemberwiseClone());
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { internal bool started; }
	public class GUIText : Behaviour { }
	public class TextAsset : Object { public string text; }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { public float length; }
	public class UnityException : Exception { }
	public class ExecuteInEditMode : Attribute { }

	// Unity's main camera is the one tagged MainCamera; here, the one on "Main Camera".
	public class Camera : Behaviour { public static Camera main => GameObject.Find("Main Camera").GetComponent<Camera>(); }

	public class AudioSource : Behaviour
	{
		public bool mute, loop, isPlaying;
		public AudioClip clip;
		/// <summary>
		/// No sound is played, and isPlaying stays true, unlike Unity, where it turns false when a
		/// clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; Debug.Log("play " + clip.name + (loop ? " looped" : "")); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("play " + clip.name);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public void Rotate(Vector3 axis, float angle) => rotation *= Quaternion.AngleAxis(angle, axis);
		public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			rotation = Quaternion.Euler(-MathF.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool prefab;

		// A prefab is a template, not in the running scene: Instantiate puts a copy of it in.
		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			this.prefab = prefab;
			transform = new Transform { gameObject = this };
			if (!prefab) PlayerLoop.Objects.Add(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Add((Component)Activator.CreateInstance(type));
		public static GameObject Find(string name) => PlayerLoop.Objects.Find(o => o.name == name);

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (!prefab && c is MonoBehaviour b)
			{
				PlayerLoop.Behaviours.Add(b);
				PlayerLoop.Call(b, "Awake");
			}
			return c;
		}
	}

	public static class Debug
	{
		public static List<string> Lines = new List<string>();
		public static void Log(object message) => Lines.Add(message.ToString());
	}

	public static class Handheld { public static void Vibrate() => Debug.Log("vibrate"); }
	public static class Application { public static void OpenURL(string url) => Debug.Log("open " + url); }

	// Reads Unity's Resources folder, copied beside the build.
	public static class Resources
	{
		/// <summary>
		/// A missing folder throws DirectoryNotFoundException, unlike Unity, where Load returns
		/// null.
		/// </summary>
		public static Object Load(string path) => LoadAll(Path.GetDirectoryName(path)).FirstOrDefault(o => o.name == Path.GetFileName(path));
		public static Object[] LoadAll(string path) => Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).Select(Read).ToArray();

		static Object Read(string file)
		{
			byte[] b = File.ReadAllBytes(file);
			Object o = file.EndsWith(".txt") ? new TextAsset { text = File.ReadAllText(file) }
				: file.EndsWith(".wav") ? new AudioClip { length = BitConverter.ToInt32(b, 40) / (float)BitConverter.ToInt32(b, 28) }
				: new Texture2D();
			o.name = Path.GetFileNameWithoutExtension(file);
			return o;
		}
	}

	// The host's part: Unity's player loop, one call a frame.
	public static class PlayerLoop
	{
		public static List<GameObject> Objects = new List<GameObject>();
		internal static List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

		public static void NewScene()
		{
			Objects.Clear();
			Behaviours.Clear();
			Debug.Lines.Clear();
			Time.timeScale = 1;
			Random.Seed();
			Input.Press();
			Input.touches = new Touch[0];
		}

		public static void Run(float step)
		{
			Time.deltaTime = Time.smoothDeltaTime = step * Time.timeScale;
			List<MonoBehaviour> all = Behaviours.ToList();
			foreach (MonoBehaviour b in all)
				if (b.enabled && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			GUI.Drawn.Clear();
			// FixedUpdate and OnGUI each run once a frame, unlike Unity, which runs FixedUpdate on
			// its own fixed timestep and OnGUI once per GUI event.
			foreach (string method in new[] { "FixedUpdate", "Update", "LateUpdate", "OnGUI" })
				foreach (MonoBehaviour b in all)
					if (b.enabled && b.started) Call(b, method);
			Input.Before = new HashSet<KeyCode>(Input.Held);
		}

		// An exception thrown by a script is logged and the frame goes on, as in Unity.
		internal static void Call(MonoBehaviour b, string method)
		{
			try { b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null); }
			catch (TargetInvocationException e) { Debug.Log("error in " + b.GetType().Name + "." + method + ": " + e.InnerException.Message); }
		}
	}
}
