// The start: the engine's part for the game's scripts. It loads the scenes (Scenes.cs), runs frames
// and reads the player's actions as typed lines on standard input, one per line (see the README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Lines
{
	/// <summary>
	/// Touches queued by "finger" lines. They are handed to Engine.touches only for the next
	/// "wait", then cleared, so each finger lasts exactly one wait.
	/// </summary>
	static readonly List<Touch> fingers = new List<Touch> ();

	/// <summary>
	/// Builds the scenes, then follows standard input line by line until it ends.
	/// </summary>
	public static void Main ()
	{
		Scenes.Begin ();
		Run (Console.In);
	}

	public static void Run (TextReader input)
	{
		// ReadLine gives null at the end of the input, which ends the loop and the run.
		for (string line = input.ReadLine (); line != null; line = input.ReadLine ())
			Do (line);
	}

	public static void Do (string line)
	{
		// Runs of spaces are collapsed by RemoveEmptyEntries. A blank line yields no words and
		// counts as followed, so it prints nothing.
		string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		bool followed;
		try {
			followed = w.Length == 0 || Follow (w);
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException) {
			followed = false;
		}
		if (!followed)
			Engine.Print ("can't follow: " + line);
	}

	static bool Follow (string[] w)
	{
		switch (w [0]) {
		case "wait":
			Engine.touches.AddRange (fingers);
			// Seconds become frames, e.g. "wait 0.5" is 0.5 / (1/60) = 30 frames. "wait 0.001"
			// rounds to 0 frames, but the queued fingers are still dropped.
			for (int frames = (int)Math.Round (Number (w [1]) / Engine.FrameTime); frames > 0; frames--)
				Engine.Frame ();
			Engine.touches.Clear ();
			fingers.Clear ();
			return true;
		case "click":
			Button button = Active (w [1]).GetComponent<Button> ();
			if (!button)
				return false;
			// An exception from a listener is printed, and the line still counts as followed, so a
			// failing handler never shows as "can't follow".
			try {
				button.onClick.Invoke ();
			} catch (Exception e) {
				Engine.Print (e.ToString ());
			}
			return true;
		case "key":
			// The key is held for exactly one frame, then released.
			Engine.keys.Add ((KeyCode)Enum.Parse (typeof(KeyCode), w [1]));
			Engine.Frame ();
			Engine.keys.Clear ();
			return true;
		case "enter":
		case "leave":
			// Without a second name the other side is the object tagged Player.
			GameObject a = Active (w [1]), b = w.Length > 2 ? Active (w [2]) : GameObject.FindGameObjectWithTag ("Player");
			// Both sides need a Collider because Engine reads each side's collider when sending
			// contact messages.
			if (!a.GetComponent<Collider> () || !b.GetComponent<Collider> ())
				return false;
			if (w [0] == "enter")
				Engine.Touch (a, b);
			else
				Engine.Part (a, b);
			return true;
		case "move":
			Active (w [1]).transform.position = new Vector3 (Number (w [2]), Number (w [3]), Number (w [4]));
			return true;
		case "drive":
			// FirstOrDefault gives null when no active Player-tagged car exists. The next line
			// then throws NullReferenceException, which Do reports as "can't follow".
			GameObject car = Engine.Objects ().FirstOrDefault (g => g.activeInHierarchy && g.tag == "Player" && g.GetComponent<RCC_CarControllerV3> ());
			// The word is km/h, divided by 3.6 for units per second along the car's forward, e.g.
			// "drive 36" gives 10.
			car.GetComponent<Rigidbody> ().velocity = car.transform.rotation * Vector3.forward * (Number (w [1]) / 3.6f);
			return true;
		case "fill":
			Active (w [1]).GetComponent<Image> ().fillAmount = Number (w [2]);
			return true;
		case "send":
			Engine.Message (Active (w [1]), w [2], w.Skip (3).ToArray<object> ());
			return true;
		case "finger":
			fingers.Add (new Touch {
				position = new Vector2 (Number (w [1]), Number (w [2])),
				deltaPosition = new Vector2 (Number (w [3]), Number (w [4])),
				phase = (TouchPhase)Enum.Parse (typeof(TouchPhase), w [5])
			});
			return true;
		case "axis":
			// Every word between the first and the last forms the axis name, so "axis Mouse X 0.5"
			// sets "Mouse X" to 0.5. Axes and tilt stay set until Engine.Reset.
			Engine.axes [string.Join (" ", w.Skip (1).Take (w.Length - 2))] = Number (w [w.Length - 1]);
			return true;
		case "tilt":
			Engine.acceleration = new Vector3 (Number (w [1]), Number (w [2]), Number (w [3]));
			return true;
		case "show":
			if (w.Length > 1)
				return Show (w [1]);
			Engine.Print ("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale + ", volume " + AudioListener.volume);
			foreach (KeyValuePair<string, int> pref in Engine.Prefs ())
				Engine.Print ("pref " + pref.Key + " = " + pref.Value);
			foreach (Text text in Engine.Objects ().Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Text> ()).Where (x => x && x.text != ""))
				Engine.Print (text.name + ": " + text.text);
			return true;
		}
		return false;
	}

	static bool Show (string name)
	{
		// Ordering by !activeInHierarchy puts active objects (false) first, so an active one wins
		// over an inactive namesake. No match leaves g null, which fails the line.
		GameObject g = Engine.Objects ().Where (o => o.name == name).OrderBy (o => !o.activeInHierarchy).FirstOrDefault ();
		Image image = g.GetComponent<Image> ();
		Text text = g.GetComponent<Text> ();
		Engine.Print (name + (g.activeInHierarchy ? " active" : " inactive") + " at " + g.transform.position + ", rotation " + g.transform.eulerAngles
			+ (image ? ", fill " + image.fillAmount.ToString ("0.###") : "") + (text ? ", text \"" + text.text + "\"" : ""));
		// Each part that can be turned on or off, and the values the jobs change.
		foreach (Component c in g.GetComponentsInChildren<Component> ().Where (c => c.gameObject == g)) {
			// Only components with an enabled flag are listed, so Transform and the like are
			// skipped.
			bool? on = c is Behaviour ? ((Behaviour)c).enabled : c is Collider ? ((Collider)c).enabled : c is MeshRenderer ? ((MeshRenderer)c).enabled : (bool?)null;
			RCC_Camera view = c as RCC_Camera;
			LensFlare flare = c as LensFlare;
			if (on.HasValue)
				Engine.Print (c.GetType ().Name + (on.Value ? " on" : " off") + (view ? ", distance " + view.distance + " height " + view.height : "")
					+ (c == image && image.sprite ? ", sprite " + image.sprite.name : "") + (flare ? ", brightness " + flare.brightness : ""));
		}
		return true;
	}

	// An active object by name; a missing one fails the line.
	static GameObject Active (string name)
	{
		GameObject g = GameObject.Find (name);
		if (!g)
			throw new ArgumentException (name);
		return g;
	}

	static float Number (string word)
	{
		// InvariantCulture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse (word, CultureInfo.InvariantCulture);
	}
}
