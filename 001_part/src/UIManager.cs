/*
 * Drives the in-mission screens. At start it looks up five panels, a map, the buttons and three
 * texts by scene name, wires each button to a handler, and then swaps which panel is visible as
 * the mission is paused, resumed, completed or failed. Per-level text comes from inspector arrays
 * indexed by the saved UserLevel preference. Each screen change also sets Time.timeScale, sets the
 * listener volume when the Sound preference is 1, and makes ad calls unless RemoveAds is non-zero.
 * Other scripts reach MissionComplete, MissionFailed and MissionPause through the static instance,
 * while Home, Next and Restart leave through a scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so it is ready before any Start runs; if there is more than one UIManager, the
	/// last to wake wins.
	/// </summary>
	public static UIManager instance;

	/// <summary>
	/// Start rebuilds this array, so indices 0 to 4 always hold the objects named ObjectiveUI,
	/// GameplayUI, PausedUI, CompleteUI and FailedUI, and any inspector value is lost.
	/// </summary>
	public GameObject[] UIPanels;
	GameObject Map;

	public string RateUsLink;
	/// <summary>
	/// CompleteMsg and ObjectiveMsg need ten entries, one for each UserLevel from 1 to 10, at index
	/// level minus one.
	/// </summary>
	public string[] CompleteMsg;
	/// <summary>
	/// FailedMsg needs eleven entries. Level 5 uses index 4 or 5 depending on MissionTime, so
	/// levels 6 to 10 shift up by one to indices 6 to 10.
	/// </summary>
	public string[] FailedMsg;
	public string[] ObjectiveMsg;
	public Text MsgCompleted;
	public Text MsgFailed;
	public Text MsgObjective;
	public int TotalUI=5;
	public int TotalMissionCount=5;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// GameObject.Find returns only active objects, so every panel, button, text and the map
		// must be active when the scene loads. They are hidden only after all lookups are done.
		UIPanels = new GameObject[TotalUI];

		UIPanels [0] = GameObject.Find ("ObjectiveUI");
		UIPanels [1] = GameObject.Find ("GameplayUI");
		UIPanels [2] = GameObject.Find ("PausedUI");
		UIPanels [3] = GameObject.Find ("CompleteUI");
		UIPanels [4] = GameObject.Find ("FailedUI");
		Map = GameObject.Find ("Map");

		Button buttonOk = GameObject.Find ("OkButton").GetComponent<Button> ();
		buttonOk.onClick.AddListener (ContinuePressed);

		Button buttonHome = GameObject.Find ("MenuPauseButton").GetComponent<Button> ();
		buttonHome.onClick.AddListener (Home);

		Button buttonRestart = GameObject.Find ("RestartPauseButton").GetComponent<Button> ();
		buttonRestart.onClick.AddListener (Restart);

		Button buttonResume = GameObject.Find ("ResumeButton").GetComponent<Button> ();
		buttonResume.onClick.AddListener (Resume);

		Button buttonPause = GameObject.Find ("GameplayPauseButton").GetComponent<Button> ();
		buttonPause.onClick.AddListener (MissionPause);

		Button buttonHomecomplete = GameObject.Find ("MenuCompleteButton").GetComponent<Button> ();
		buttonHomecomplete.onClick.AddListener (Home);

		Button buttonRestartComplete = GameObject.Find ("RestartCompleteButton").GetComponent<Button> ();
		buttonRestartComplete.onClick.AddListener (Restart);

		Button buttonNext = GameObject.Find ("NextButton").GetComponent<Button> ();
		buttonNext.onClick.AddListener (Next);

		Button buttonHomeFailed = GameObject.Find ("MenuFailedButton").GetComponent<Button> ();
		buttonHomeFailed.onClick.AddListener (Home);

		Button buttonRestartFailed = GameObject.Find ("RestartFailedButton").GetComponent<Button> ();
		buttonRestartFailed.onClick.AddListener (Restart);

		MsgCompleted = GameObject.Find ("MessageComplete").GetComponent<Text> ();
		MsgFailed = GameObject.Find ("MessageFailed").GetComponent<Text> ();
		MsgObjective = GameObject.Find ("MessageObjective").GetComponent<Text> ();

		Map.SetActive (false);
		foreach (GameObject ui in UIPanels) {
			ui.SetActive (false);
		}

		UIPanels [0].SetActive (true);

		// UserLevel 1 to 10 picks ObjectiveMsg[level - 1], so level 3 shows ObjectiveMsg[2]. Any
		// other value, including an unset key read as 0, leaves the text as authored.
		if (PlayerPrefs.GetInt ("UserLevel") == 1) {
			MsgObjective.text = ObjectiveMsg [0];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 2) {
			MsgObjective.text = ObjectiveMsg [1];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 3) {
			MsgObjective.text = ObjectiveMsg [2];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 4) {
			MsgObjective.text = ObjectiveMsg [3];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 5) {
			MsgObjective.text = ObjectiveMsg [4];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 6) {
			MsgObjective.text = ObjectiveMsg [5];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 7) {
			MsgObjective.text = ObjectiveMsg [6];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 8) {
			MsgObjective.text = ObjectiveMsg [7];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 9) {
			MsgObjective.text = ObjectiveMsg [8];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 10) {
			MsgObjective.text = ObjectiveMsg [9];
		}
	
		// timeScale carries across scene loads, so this undoes a freeze left by the previous
		// scene.
		Time.timeScale = 1f;

		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			AdsManager.Instance.HideCustomBanner ();
			AdsManager.Instance.ShowBanner ();
		}

	}

	public void MissionComplete ()
	{
		if ((PlayerPrefs.GetInt ("Sound") == 1)) {
			AudioListener.volume = 0f;
		}
		foreach (GameObject ui in UIPanels) {
			ui.SetActive (false);
		}

		UIPanels [3].SetActive (true);

		if (PlayerPrefs.GetInt ("UserLevel") == 1) {
			MsgCompleted.text = CompleteMsg [0];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 2) {
			MsgCompleted.text = CompleteMsg [1];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 3) {
			MsgCompleted.text = CompleteMsg [2];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 4) {
			MsgCompleted.text = CompleteMsg [3];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 5) {
			MsgCompleted.text = CompleteMsg [4];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 6) {
			MsgCompleted.text = CompleteMsg [5];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 7) {
			MsgCompleted.text = CompleteMsg [6];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 8) {
			MsgCompleted.text = CompleteMsg [7];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 9) {
			MsgCompleted.text = CompleteMsg [8];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 10) {
			MsgCompleted.text = CompleteMsg [9];
		}

		// Invoke uses scaled time, and this method has not frozen the game, so the one-second
		// delay elapses. CompleteAds then freezes the game after requesting the ads.
		Invoke ("CompleteAds", 1f);


	}

	/// <summary>
	/// Bound to the OK button. With Mission6 set, only Controls[1] comes on and the panels are left
	/// as they are. Otherwise all panels close and Controls 0, 2, 3 and 4 come on. The map is shown
	/// in both cases.
	/// </summary>
	void ContinuePressed ()
	{
		if (GameManager.instance.Mission6) {
			Time.timeScale = 1f;
			GameManager.instance.Controls[0].SetActive (false);
			GameManager.instance.Controls[1].SetActive (true);
			GameManager.instance.Controls[2].SetActive (false);
			GameManager.instance.Controls[3].SetActive (false);
			GameManager.instance.Controls[4].SetActive (false);
			GameManager.instance.Controls[5].SetActive (false);
		} else {
			Time.timeScale = 1f;
			foreach (GameObject ui in UIPanels) {
				ui.SetActive (false);
			}
			GameManager.instance.Controls [0].SetActive (true);
			GameManager.instance.Controls [1].SetActive (false);
			GameManager.instance.Controls [2].SetActive (true);
			GameManager.instance.Controls [3].SetActive (true);
			GameManager.instance.Controls [4].SetActive (true);
			GameManager.instance.Controls [5].SetActive (false);
		}
		Map.SetActive (true);
	}

	void CompleteAds ()
	{
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			AdsManager.Instance.ShowMedium2Banner ();
			AdsManager.Instance.showUnityAdmob ();
		}
		Time.timeScale = 0f;
	}

	/// <summary>
	/// MissionFailed starts this by name, so renaming it breaks that StartCoroutine string. The ad
	/// requests run on the first step.
	/// </summary>
	IEnumerator FailedAds ()
	{
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			AdsManager.Instance.ShowMedium2Banner ();
			AdsManager.Instance.QuitFailHeyzappUnityApplovin ();
		}
		yield return new WaitForSeconds (1);
	}

	IEnumerator PauseAds ()
	{
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			AdsManager.Instance.PauseUnityHeyzappApplovin ();
			AdsManager.Instance.ShowMedium2Banner ();
		}
		yield return new WaitForSeconds (1);
	}

	public void MissionFailed ()
	{
		if ((PlayerPrefs.GetInt ("Sound") == 1)) {
			AudioListener.volume = 0f;
		}
		foreach (GameObject ui in UIPanels) {
			ui.SetActive (false);
		}

		// Resume switches this MissionTargets entry back on.
		GameManager.instance.MissionTargets[90].SetActive(false);

		UIPanels [4].SetActive (true);

		if (PlayerPrefs.GetInt ("UserLevel") == 1) {
			MsgFailed.text = FailedMsg [0];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 2) {
			MsgFailed.text = FailedMsg [1];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 3) {
			MsgFailed.text = FailedMsg [2];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 4) {
			MsgFailed.text = FailedMsg [3];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 5) {

			// Level 5 has two failure texts: MissionTime below 1 selects index 5, and anything
			// else selects index 4.
			if (GameManager.instance.MissionTime < 1) {
				MsgFailed.text = FailedMsg [5];
			} else {
				MsgFailed.text = FailedMsg [4];
			}

		} else if (PlayerPrefs.GetInt ("UserLevel") == 6) {
			MsgFailed.text = FailedMsg [6];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 7) {
			MsgFailed.text = FailedMsg [7];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 8) {
			MsgFailed.text = FailedMsg [8];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 9) {
			MsgFailed.text = FailedMsg [9];
		} else if (PlayerPrefs.GetInt ("UserLevel") == 10) {
			MsgFailed.text = FailedMsg [10];
		}


		Time.timeScale = 0f;

		StartCoroutine ("FailedAds");

	}

	public void MissionPause ()
	{

		GameManager.instance.MissionTargets[90].SetActive(false);

		if ((PlayerPrefs.GetInt ("Sound") == 1)) {
			AudioListener.volume = 0f;
		}

		Time.timeScale = 0f;
		foreach (GameObject ui in UIPanels) {
			ui.SetActive (false);
		}

		UIPanels [2].SetActive (true);

		StartCoroutine ("PauseAds");
	}

	public void Home ()
	{
		HideAdsMenu ();
		if ((PlayerPrefs.GetInt ("Sound") == 1)) {
			AudioListener.volume = 1f;
		}
	}

	public void Next ()
	{
		// The flag is static, so it is still set after HideAdsMenu loads MainMenu.
		MenuManger.nextpressed = true;
		HideAdsMenu ();
		if ((PlayerPrefs.GetInt ("Sound") == 1)) {
			AudioListener.volume = 1f;
		}
	}

	void HideAds ()
	{
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			AdsManager.Instance.HideCustomBanner ();
		}
	}

	void HideAdsMenu ()
	{
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			AdsManager.Instance.HideCustomBanner ();
			AdsManager.Instance.HideBanner ();
		}
		// timeScale is global and survives the load, so it is reset here after leaving a frozen
		// pause, complete or failed screen.
		Application.LoadLevel ("MainMenu");
		Time.timeScale = 1f;
	}


	public void Restart ()
	{
		HideAds ();
		if ((PlayerPrefs.GetInt ("Sound") == 1)) {
			AudioListener.volume = 0f;
		}
		// Reloads the current scene by index, and Start then repeats the panel and objective
		// setup.
		Application.LoadLevel (Application.loadedLevel);
		Time.timeScale = 1f;
	}

	public void RateUs ()
	{
		Application.OpenURL (RateUsLink);
	}

	public void Resume ()
	{
		GameManager.instance.MissionTargets[90].SetActive(true);

		HideAds ();
		if ((PlayerPrefs.GetInt ("Sound") == 1)) {
			AudioListener.volume = 1f;
		}

		foreach (GameObject ui in UIPanels) {
			ui.SetActive (false);
		}

		// SelectedControl chooses which controls come back: false turns on Controls 0, 2, 3 and 4,
		// and true turns on 2 and 6. Controls[5] is switched off either way.
		if (!GameManager.SelectedControl) {
			GameManager.instance.Controls [0].SetActive (true);
			GameManager.instance.Controls [2].SetActive (true);
			GameManager.instance.Controls [3].SetActive (true);
			GameManager.instance.Controls [4].SetActive (true);
			GameManager.instance.Controls [5].SetActive (false);
		} else {
			GameManager.instance.Controls [2].SetActive (true);
			GameManager.instance.Controls [5].SetActive (false);
			GameManager.instance.Controls [6].SetActive (true);
		}
		Time.timeScale = 1f;
	}

	public void Continue2ndlevel ()
	{

	}
}
