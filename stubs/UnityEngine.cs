// Stand-in for the Unity engine, which is not here: the types the game's scripts use, a scene of
// GameObjects, and Engine, a player loop that runs frames. No renderer, no physics but velocity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static List<string> labels = new List<string>();
		private static List<Coroutine> coroutines = new List<Coroutine>();
		
		// A running coroutine: the IEnumerators it is nested in, and when it goes on.
		private class Coroutine
		{
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public float wakeAt;
		}
		
		// One frame of the given length: Start, Update, coroutines, rigidbodies, OnGUI.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				// Start is called here even on a disabled behaviour, while Unity waits until the
				// behaviour is enabled.
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (behaviour.enabled)
				{
					behaviour.Call("Update");
				}
			}
			foreach (Coroutine routine in coroutines.ToArray())
			{
				if (routine.wakeAt <= Time.time)
				{
					Step(routine);
				}
			}
			// Bodies move after Update and coroutines here, while Unity runs its physics step
			// before Update.
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				if (!body.isKinematic)
				{
					body.position = body.position + body.velocity * seconds;
				}
			}
			labels.Clear();
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (behaviour.enabled)
				{
					behaviour.Call("OnGUI");
				}
			}
			keys.Clear();
			Time.time += seconds;
		}
		
		// The game closes: every behaviour is disabled, and the next game starts at time 0.
		public static void Quit()
		{
			Unload();
			Time.time = 0;
		}
		
		internal static void Unload()
		{
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				// OnDisable is called on disabled behaviours too, which Unity does not do.
				behaviour.Call("OnDisable");
			}
			scene.Clear();
			coroutines.Clear();
		}
		
		internal static void StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.stack.Push(routine);
			coroutines.Add(coroutine);
			Step(coroutine);
		}
		
		private static void Step(Coroutine routine)
		{
			while (routine.stack.Count > 0)
			{
				IEnumerator top = routine.stack.Peek();
				if (!top.MoveNext())
				{
					routine.stack.Pop();
				}
				else if (top.Current is IEnumerator)
				{
					routine.stack.Push((IEnumerator)top.Current);
				}
				else
				{
					WaitForSeconds wait = top.Current as WaitForSeconds;
					routine.wakeAt = Time.time + (wait != null ? wait.seconds : 0);
					return;
				}
			}
			coroutines.Remove(routine);
		}
	}
	
	public class Object
	{
		public string name;
		
		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}
		
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.scene.ToArray().SelectMany(go => go.components).OfType<T>().ToArray();
		}
		
		// Copies a GameObject with new copies of its components, into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.components.Clear();
			foreach (Component component in source.components)
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		
		public static void Destroy(Object obj)
		{
			// This stub takes only a GameObject and removes it at once, while Unity also destroys
			// components and delays destruction until after the current Update loop.
			GameObject go = (GameObject)obj;
			Engine.scene.Remove(go);
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>())
			{
				behaviour.Call("OnDisable");
			}
		}
	}
	
	public class GameObject : Object
	{
		public string tag = "Untagged";
		public List<Component> components = new List<Component>();
		
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}
		
		public Transform transform
		{
			get { return GetComponent<Transform>(); }
		}
		
		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}
		
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		
		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}
		
		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
			{
				component.Call(methodName);
			}
		}
		
		public static GameObject Find(string name)
		{
			return Engine.scene.Find(go => go.name == name);
		}
		
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.FindAll(go => go.tag == tag).ToArray();
		}
		
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag gives null here, unlike Unity, which throws.
			return Engine.scene.Find(go => go.tag == tag);
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject;
		
		public Transform transform
		{
			get { return gameObject.transform; }
		}
		
		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}
		
		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}
		
		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
		
		internal void Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
			{
				method.Invoke(this, null);
			}
		}
	}
	
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour
	{
		internal bool started = false;
		
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(routine);
		}
	}
	
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		
		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
		}
	}
	
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic = false;
		
		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}
	}
	
	public class Camera : Behaviour
	{
	}
	
	public class AudioSource : Behaviour
	{
		public bool mute = false;
		
		/// <summary>
		/// Nothing plays in this stub.
		/// </summary>
		public void Play()
		{
		}
	}
	
	public class AudioClip : Object
	{
	}
	
	public class Font : Object
	{
	}
	
	public class HideInInspector : Attribute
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
	
	public struct Vector3
	{
		public float x, y, z;
		
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		
		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
		
		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
		
		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		
		public override string ToString()
		{
			return string.Format("({0}, {1}, {2})", x, y, z);
		}
	}
	
	public struct Quaternion
	{
		public float x, y, z, w;
		
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
		
		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 twice = Vector3.Cross(axis, point) * 2;
			return point + twice * rotation.w + Vector3.Cross(axis, twice);
		}
	}
	
	// Nothing is drawn, so a colour and a rectangle hold nothing.
	public struct Color
	{
		public static readonly Color black = new Color();
	}
	
	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}
	
	public enum TextAnchor
	{
		MiddleCenter
	}
	
	public enum KeyCode
	{
		Escape
	}
	
	public class GUIStyleState
	{
		public Color textColor;
	}
	
	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
		
		/// <summary>
		/// The style passed in is ignored, while Unity copies it.
		/// </summary>
		public GUIStyle(GUIStyle other = null)
		{
		}
	}
	
	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}
	
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		
		// Nothing is drawn: the label's text is kept for the screen.
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.labels.Add(text);
		}
	}
	
	public static class Screen
	{
		/// <summary>
		/// Fixed here, while Unity reports the real screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}
	
	public static class Time
	{
		public static float time = 0;
		public static float deltaTime = 0;
	}
	
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keys.Contains(key);
		}
	}
	
	public static class Application
	{
		public static string loadedLevelName = "";
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MayTheForceBeWithUs");
		
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
		
		// The level is not in this project: the scene is left (OnDisable) and the request printed.
		public static void LoadLevelAsync(string levelName)
		{
			Console.WriteLine("LoadLevelAsync: " + levelName);
			Engine.Unload();
			loadedLevelName = levelName;
		}
	}
}
