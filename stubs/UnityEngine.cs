// Stand-in for the Unity engine (namespace UnityEngine), a host program that can't be had here:
// only the members that src/ and example/ call, enough for the scripts to run in the example's scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null reference is false here; Unity also gives false for an object that has been
		/// destroyed.
		/// </summary>
		public static implicit operator bool (Object o) => !(o is null);

		public static T FindObjectOfType<T> () where T : Object
		{
			return GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object
	{
		// Every object of the one scene, in the order the host made them.
		public static readonly List<GameObject> scene = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		/// <summary>
		/// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public static GameObject Find (string name) => scene.FirstOrDefault (g => g.activeSelf && g.name == name);

		/// <summary>
		/// A method that no component has is skipped silently here, where Unity by default logs an
		/// error.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var component in components.ToArray ())
				Call (component, methodName, value);
		}

		internal static void Call (Component target, string methodName, object value)
		{
			var method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (target, method.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Calls waiting for the host's clock (Time.time) to pass their time.
		public static readonly List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)> ();

		public void Invoke (string methodName, float time) => invokes.Add ((Time.time + time, this, methodName));

		public static void RunDueInvokes ()
		{
			foreach (var due in invokes.Where (i => i.time <= Time.time).ToList ()) {
				invokes.Remove (due);
				GameObject.Call (due.target, due.method, null);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;

		public Transform Find (string name) => GameObject.scene.FirstOrDefault (g => g.transform.parent == this && g.name == name)?.transform;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public enum ForceMode { Acceleration, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		// The host has no rotation, so the body's own axes are the world's.
		public void AddRelativeForce (Vector3 force, ForceMode mode)
		{
			velocity = velocity + (mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public void Play () { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>
		/// Any Camera on an active object is returned here, tag ignored; Unity returns the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera> ();
	}

	public static class Time
	{
		/// <summary>
		/// time is writable here for the host's clock; in Unity it is read-only.
		/// </summary>
		public static float timeScale = 1, time, deltaTime = 0.02f, fixedDeltaTime = 0.02f;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> prefs = new Dictionary<string, int> ();

		public static int GetInt (string key) => prefs.TryGetValue (key, out int value) ? value : 0;
		public static void SetInt (string key, int value) => prefs[key] = value;
		public static void DeleteAll () => prefs.Clear ();
	}

	public static class Application
	{
		// Scenes are the engine's files: loading one only records and prints its name.
		public static string loadedLevelName;

		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			Console.WriteLine ("LoadLevel " + name);
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.Error.WriteLine (message);
	}

	public static class Random { }
}

namespace UnityEngine.SocialPlatforms { }
