// The host part of the Unity stand-in: what the engine does for the scripts. The start registers
// scenes built in code, then runs frames; contacts and input come from it too. Not Unity's code.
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
		public const float FrameTime = 1f / 60f;
		public static TextWriter Out = Console.Out;

		// Input for the next frames, set by the host.
		public static readonly List<Touch> touches = new List<Touch> ();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static Vector3 acceleration;

		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject> (), doomed = new HashSet<GameObject> ();
		static readonly List<Pending> pending = new List<Pending> ();
		static readonly List<Contact> contacts = new List<Contact> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static bool building;
		static int sceneToLoad = -1;

		class Pending
		{
			public MonoBehaviour owner;
			public float time;
			public Action action;
		}

		class Contact
		{
			public GameObject a, b;
			public bool entered;
		}

		public static void Print (string line)
		{
			Out.WriteLine (line);
		}

		// A fresh engine: no objects, prefs or pending calls, time running.
		public static void Reset ()
		{
			foreach (GameObject g in objects)
				Kill (g);
			objects.Clear ();
			kept.Clear ();
			doomed.Clear ();
			pending.Clear ();
			contacts.Clear ();
			scenes.Clear ();
			touches.Clear ();
			keys.Clear ();
			axes.Clear ();
			acceleration = Vector3.zero;
			PlayerPrefs.ints.Clear ();
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			sceneToLoad = -1;
		}

		public static void AddScene (string name, Action build)
		{
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		internal static int SceneIndex (string name)
		{
			return scenes.FindIndex (s => s.Key == name);
		}

		public static IEnumerable<GameObject> Objects ()
		{
			return objects.Where (g => !g.destroyed);
		}

		// Every saved pref, for the host to show.
		public static IEnumerable<KeyValuePair<string, int>> Prefs ()
		{
			return PlayerPrefs.ints;
		}

		internal static void Add (GameObject g)
		{
			objects.Add (g);
		}

		internal static void Load (int index)
		{
			sceneToLoad = index;
		}

		internal static void Keep (Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			kept.Add (g);
		}

		internal static void Destroy (Object target)
		{
			doomed.Add (target as GameObject ?? ((Component)target).gameObject);
		}

		static void Kill (GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components)
				c.destroyed = true;
			foreach (Transform child in g.transform.children)
				Kill (child.gameObject);
		}

		// Awake for the behaviours of an active object and its active children, once each.
		internal static void Wake (GameObject g)
		{
			if (building || !g.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ()) {
				if (!b.awoken) {
					b.awoken = true;
					Call (b, "Awake");
				}
			}
			foreach (Transform child in g.transform.children.ToList ())
				Wake (child.gameObject);
		}

		internal static void Later (MonoBehaviour owner, float time, Action action)
		{
			pending.Add (new Pending { owner = owner, time = time, action = action });
		}

		// A coroutine runs to its first yield at once, then resumes after the time it waits.
		internal static void Run (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine != null && routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				Later (owner, wait != null ? wait.seconds : 0f, () => Run (owner, routine));
			}
		}

		// Calls a message by name, private ones too; an exception is printed and the game goes on.
		internal static object Call (MonoBehaviour b, string name, params object[] args)
		{
			string key = b.GetType ().FullName + "." + name;
			if (!methods.TryGetValue (key, out MethodInfo method))
				methods [key] = method = b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			try {
				ParameterInfo[] parameters = method.GetParameters ();
				object[] values = parameters.Select ((p, i) => i >= args.Length || p.ParameterType.IsInstanceOfType (args [i]) ? (i < args.Length ? args [i] : null)
					: Convert.ChangeType (args [i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray ();
				return method.Invoke (b, values);
			} catch (Exception e) {
				Print ((e.InnerException ?? e).ToString ());
				return null;
			}
		}

		// SendMessage, and the host's own message with any number of values, each converted by Call.
		public static void Message (GameObject g, string name, params object[] args)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ())
				Call (b, name, args);
		}

		static void Send (GameObject g, string name, object arg)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ()) {
				if (b.enabled && !g.destroyed)
					Call (b, name, arg);
			}
		}

		// Loads a scene now: everything not kept is destroyed, the scene is built, then woken.
		public static void LoadNow (int index)
		{
			foreach (GameObject g in objects.Where (g => g.transform.parent == null && !kept.Contains (g)).ToList ())
				Kill (g);
			Sweep ();
			building = true;
			scenes [index].Value ();
			building = false;
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes [index].Key;
			Print ("scene " + scenes [index].Key);
			foreach (GameObject g in objects.Where (g => g.transform.parent == null).ToList ())
				Wake (g);
		}

		static void Sweep ()
		{
			objects.RemoveAll (g => g.destroyed);
			pending.RemoveAll (p => p.owner.destroyed);
			contacts.RemoveAll (c => c.a.destroyed || c.b.destroyed);
		}

		// B starts touching A: contact messages are sent each frame until Part.
		public static void Touch (GameObject a, GameObject b)
		{
			if (!contacts.Any (c => c.a == a && c.b == b))
				contacts.Add (new Contact { a = a, b = b });
		}

		public static void Part (GameObject a, GameObject b)
		{
			Contact contact = contacts.Find (c => c.a == a && c.b == b);
			if (contact == null)
				return;
			contacts.Remove (contact);
			Both (contact, IsTrigger (contact) ? "OnTriggerExit" : "OnCollisionExit");
		}

		// Each side gets the message: a trigger message with the other's collider, a collision one
		// with a Collision naming the other.
		static void Both (Contact c, string message)
		{
			bool trigger = message.StartsWith ("OnTrigger");
			Send (c.a, message, trigger ? (object)c.b.GetComponent<Collider> () : new Collision { gameObject = c.b });
			Send (c.b, message, trigger ? (object)c.a.GetComponent<Collider> () : new Collision { gameObject = c.a });
		}

		static bool IsTrigger (Contact c)
		{
			return c.a.GetComponent<Collider> ().isTrigger || c.b.GetComponent<Collider> ().isTrigger;
		}

		public static void Frame ()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			List<GameObject> live = objects.Where (g => !g.destroyed && g.activeInHierarchy).ToList ();
			foreach (Rigidbody body in live.Select (g => g.GetComponent<Rigidbody> ()).Where (r => r && !r.isKinematic))
				body.transform.position += body.velocity * Time.deltaTime;
			foreach (UnityEngine.AI.NavMeshAgent agent in live.Select (g => g.GetComponent<UnityEngine.AI.NavMeshAgent> ()).Where (a => a && a.enabled))
				agent.Move (Time.deltaTime);

			foreach (Contact c in contacts.ToList ()) {
				// Physics doesn't step while time is stopped, so no contact is sent then.
				if (Time.timeScale <= 0 || c.a.destroyed || c.b.destroyed || !c.a.activeInHierarchy || !c.b.activeInHierarchy
				    || !c.a.GetComponent<Collider> ().enabled || !c.b.GetComponent<Collider> ().enabled)
					continue;
				if (IsTrigger (c)) {
					Both (c, "OnTriggerStay");
				} else {
					if (!c.entered) {
						c.entered = true;
						Both (c, "OnCollisionEnter");
					}
					Both (c, "OnCollisionStay");
				}
			}

			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			Each ("Update");

			foreach (Pending p in pending.ToList ()) {
				p.time -= Time.deltaTime;
				if (p.time <= 0 && Time.timeScale > 0 && !p.owner.destroyed && pending.Remove (p))
					p.action ();
			}

			Each ("LateUpdate");

			foreach (GameObject g in doomed) {
				if (g.transform.parent)
					g.transform.parent.children.Remove (g.transform);
				Kill (g);
			}
			doomed.Clear ();
			Sweep ();
			if (sceneToLoad >= 0) {
				int index = sceneToLoad;
				sceneToLoad = -1;
				LoadNow (index);
			}
		}

		// Only active objects and enabled behaviours get Update and LateUpdate.
		static void Each (string message)
		{
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					Call (b, message);
			}
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return objects.Where (g => !g.destroyed && g.activeInHierarchy)
				.SelectMany (g => g.components.OfType<MonoBehaviour> ())
				.Where (b => b.enabled && !b.destroyed).ToList ();
		}
	}
}
