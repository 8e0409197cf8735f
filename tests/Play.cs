using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's statics: they run one at a time, each from a fresh engine.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Plays the game from its start: the start's scenes, driven by typed lines.
public abstract class Play
{
	readonly StringWriter printed = new StringWriter ();

	protected Play ()
	{
		Engine.Out = printed;
		Scenes.Begin ();
	}

	protected string Printed { get { return printed.ToString (); } }

	// How many times the run has printed that line.
	protected int Count (string line)
	{
		return Regex.Matches (Printed, Regex.Escape (line)).Count;
	}

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Lines.Do (line);
	}

	// Through the splash and the menu to the level's Ok.
	protected static void Level (int level)
	{
		Run ("wait 8.2", "click Level" + level, "wait 0.1", "click OkButton");
	}

	protected static void GetIn (string car)
	{
		Run ("enter " + car + "Entry", "wait 0.1", "click GetInButton", "wait 0.1");
	}

	protected static GameObject Get (string name)
	{
		return Engine.Objects ().First (g => g.name == name);
	}

	protected static bool Active (string name)
	{
		return Engine.Objects ().Any (g => g.name == name && g.activeInHierarchy);
	}

	protected static string TextOf (string name)
	{
		return Get (name).GetComponent<Text> ().text;
	}

	protected static float Fill (string name)
	{
		return Get (name).GetComponent<Image> ().fillAmount;
	}

	protected static int Pref (string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	protected static GameManager Game { get { return GameManager.instance; } }
}
