using UnityEngine;

/// <summary>
/// The MainMenu scene's script: the level buttons start a level, and the music and sound buttons
/// flip their saved setting (1 is on, an unset key counts as on).
/// </summary>
public class MenuManger : MonoBehaviour
{
	// Set by UIManager.Next before it loads this scene.
	public static bool nextpressed;

	void Start ()
	{
		if (nextpressed) {
			nextpressed = false;
			// Each mission raises UnlockedLevels just before it completes; level 10 raises nothing,
			// so the menu stays.
			if (PlayerPrefs.GetInt ("UnlockedLevels") >= PlayerPrefs.GetInt ("UserLevel") + 1) {
				PlayLevel (PlayerPrefs.GetInt ("UserLevel") + 1);
			}
		}
	}

	public void PlayLevel (int level)
	{
		PlayerPrefs.SetInt ("UserLevel", level);
		// The per-level state that CollisionManager leaves to be reset elsewhere.
		PlayerPrefs.SetInt ("RingsCount", 0);
		CollisionManager.level4count = 0;
		CollisionManager.level9 = false;
		Application.LoadLevel ("Gameplay");
	}

	public void ToggleMusic ()
	{
		PlayerPrefs.SetInt ("Music", PlayerPrefs.GetInt ("Music", 1) == 1 ? 0 : 1);
		AudioManager.Instance.CheckAudio ();
	}

	public void ToggleSound ()
	{
		PlayerPrefs.SetInt ("Sound", PlayerPrefs.GetInt ("Sound", 1) == 1 ? 0 : 1);
		AudioManager.Instance.CheckAudio ();
	}
}
