/*
 * Drives the game through text commands (waits in seconds, clicks, keys, entering or leaving a
 * trigger, moving an object) and checks scene names, prefs, active objects, texts and printed ad
 * lines. The tests follow the player's path: splash and intro timing, menu buttons, the gameplay
 * start, pausing, the complete and failed panels, getting in and out of a vehicle, and the mission
 * timer with its video offer.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests : Play
{
	[Fact]
	public void SplashOpensIntroAfterThreeSecondsThenIntroOpensTheMenuFiveSecondsLater ()
	{
		// Intro must open between 2.9 and 3.1 s; after 4.8 more (7.9 in all) it is still showing,
		// and by 8.2 the menu is open, so intro lasts about five seconds.
		Run ("wait 2.9");
		Assert.Equal ("Splash", Application.loadedLevelName);
		Run ("wait 0.2");
		Assert.Equal ("Intro", Application.loadedLevelName);
		Run ("wait 4.8");
		Assert.Equal ("Intro", Application.loadedLevelName);
		Run ("wait 0.3");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelButtonSavesTheLevelClearsItsStateAndOpensGameplay ()
	{
		// The 8.2 seconds come from the first test: splash about 3 s, then intro about 5 s, so the
		// main menu is open by then.
		Run ("wait 8.2");
		PlayerPrefs.SetInt ("RingsCount", 3);
		// These statics are set before the click so the test can show that the level button resets
		// them.
		CollisionManager.level4count = 2;
		CollisionManager.level9 = true;
		Run ("click Level4", "wait 0.1");
		Assert.Equal ("Gameplay", Application.loadedLevelName);
		Assert.Equal (4, Pref ("UserLevel"));
		Assert.Equal (0, Pref ("RingsCount"));
		Assert.Equal (0, CollisionManager.level4count);
		Assert.False (CollisionManager.level9);
	}

	[Fact]
	public void MusicAndSoundButtonsFlipTheirSettingAndAudioManagerAppliesIt ()
	{
		// One click of each button turns music and sound off: the Music pref is 0, the music
		// source is disabled and the listener volume is 0. A second click of each turns them back
		// on.
		Run ("wait 8.2", "click MusicButton", "click SoundButton");
		Assert.Equal (0, Pref ("Music"));
		Assert.False (Get ("Music").GetComponent<AudioSource> ().enabled);
		Assert.Equal (0f, AudioListener.volume);
		Run ("click MusicButton", "click SoundButton");
		Assert.Equal (1, Pref ("Sound"));
		Assert.True (Get ("Music").GetComponent<AudioSource> ().enabled);
		Assert.Equal (1f, AudioListener.volume);
	}

	[Fact]
	public void GameplayStartsOnFootWithTheLevelObjectiveAndTheBanner ()
	{
		Run ("wait 8.2", "click Level7", "wait 0.1");
		GameObject[] controls = Game.Controls;
		// On foot, controls 0 and 5 are the only ones of the first six expected active.
		Assert.True (controls [0].activeSelf && controls [5].activeSelf);
		Assert.False (controls [1].activeSelf || controls [2].activeSelf || controls [3].activeSelf || controls [4].activeSelf);
		Assert.Equal ("Objective 7", Game.CurrentObjective.text);
		Assert.True (Active ("ObjectiveUI"));
		Assert.False (Active ("PausedUI") || Active ("CompleteUI") || Active ("FailedUI") || Active ("GameplayUI") || Active ("Map"));
		Assert.Equal ("Objective message 6", TextOf ("MessageObjective"));
		Assert.Contains ("admob: banner defaultBanner 320x50 shown at 5", Printed);
	}

	[Fact]
	public void OkPlaysAndTheButtonEscapeAndCarPauseEachPauseUntilResume ()
	{
		Level (2);
		Assert.False (Active ("ObjectiveUI"));
		Assert.True (Active ("Map") && Active ("FootControls"));
		Run ("click GameplayPauseButton");
		Assert.True (Active ("PausedUI"));
		Assert.Equal (0f, Time.timeScale);
		Assert.Contains ("unity ads: video shown", Printed);
		Run ("click ResumeButton");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Active ("Minimap") && Active ("FootControls"));
		// Escape pauses only after a short wait, while the second Escape below resumes at once.
		Run ("key Escape", "wait 0.2");
		Assert.True (Active ("PausedUI"));
		Assert.Equal (0f, Time.timeScale);
		Run ("key Escape");
		Assert.False (Active ("PausedUI"));
		Assert.Equal (1f, Time.timeScale);
		GetIn ("Bus");
		// Pausing from the car also hides the dashboard, and Resume brings it back.
		Run ("click CarPauseButton", "wait 0.2");
		Assert.True (Active ("PausedUI") && Active ("PanelBackground"));
		Assert.False (Active ("CarDashboard"));
		Run ("click ResumeButton");
		Assert.True (Active ("CarDashboard"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void RestartReloadsHomeOpensTheMenuAndRateUsOpensItsLink ()
	{
		Level (2);
		Run ("click GameplayPauseButton", "click RestartPauseButton", "wait 0.1");
		// The Gameplay scene line is expected twice, once from Level and once from the restart.
		Assert.Equal (2, Count ("scene Gameplay"));
		Assert.True (Active ("ObjectiveUI"));
		Assert.Equal (1f, Time.timeScale);
		Run ("click OkButton", "click GameplayPauseButton", "click MenuPauseButton", "wait 0.1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Level (2);
		GetIn ("Van");
		// Reaching VanSpot and waiting 3.1 s opens the complete panel, where the rate button is
		// clicked.
		Run ("enter VanSpot", "wait 3.1", "click RateUsButton");
		Assert.Contains ("open url rate-us-link", Printed);
	}

	[Fact]
	public void CompleteAndFailedPanelsShowTheLevelMessageTheirAdsAndFreezeTime ()
	{
		Level (2);
		GetIn ("Van");
		Run ("enter VanSpot", "wait 3.1");
		Assert.True (Active ("CompleteUI"));
		Assert.Equal ("Complete 1", TextOf ("MessageComplete"));
		// The complete panel is up within 3.1 s, but time is only frozen by one second later.
		Run ("wait 1");
		Assert.Equal (0f, Time.timeScale);
		Assert.Contains ("admob: banner TopLeft 300x250 shown at 6", Printed);
		Assert.Contains ("unity ads: video shown", Printed);
		// Entering InEyes fails the level after about two seconds: not yet at 1.9 s, but by 2.1 s.
		Run ("click RestartCompleteButton", "wait 0.1", "click OkButton", "enter InEyes", "wait 1.9");
		Assert.False (Active ("FailedUI"));
		Run ("wait 0.2");
		Assert.True (Active ("FailedUI"));
		Assert.False (Active ("Minimap"));
		Assert.Equal ("Failed 1", TextOf ("MessageFailed"));
		Assert.Equal (0f, Time.timeScale);
		Assert.Contains ("heyzap: interstitial shown", Printed);
	}

	[Fact]
	public void EntryTriggerOffersTheCarFGetsInExitCarGetsOutAndTheToggleFlipsSteering ()
	{
		// Set before Level so the control image starts as Buttons; each ControlButton click flips
		// both the setting and the sprite.
		RCC_Settings.instance.useSteeringWheelForSteering = true;
		Level (3);
		Assert.Equal ("Buttons", Game.MissionTargets [98].GetComponent<Image> ().sprite.name);
		// Entering and leaving InEyes alone must not offer the car; only BusEntry does.
		Run ("enter InEyes", "wait 0.1", "leave InEyes");
		Assert.False (Active ("GetInButton"));
		Run ("enter BusEntry", "wait 0.1");
		Assert.True (Active ("GetInButton"));
		Run ("key F");
		GameObject bus = Get ("Bus");
		Assert.Equal ("Player", bus.tag);
		Assert.True (Active ("CarControls") && bus.GetComponent<RCC_CarControllerV3> ().enabled);
		Assert.False (Active ("Player"));
		RCC_Camera view = Get ("MainCamera").GetComponent<RCC_Camera> ();
		// Inside the bus the camera follows at distance 17 and height 4.
		Assert.Equal (17f, view.distance);
		Assert.Equal (4f, view.height);
		Run ("click ControlButton");
		Assert.False (RCC_Settings.instance.useSteeringWheelForSteering);
		Assert.Equal ("Handle", Game.MissionTargets [98].GetComponent<Image> ().sprite.name);
		Run ("click ControlButton");
		Assert.True (RCC_Settings.instance.useSteeringWheelForSteering);
		Run ("move Bus 5 0 5", "click ExitCarButton");
		Assert.Equal ("TrafficCar", bus.tag);
		Assert.True (Active ("Player") && Active ("FootControls"));
		Assert.False (bus.GetComponent<RCC_CarControllerV3> ().enabled);
		// The bus is moved first, yet the player is expected back at BusEntry's position.
		Assert.Equal (Get ("BusEntry").transform.position, Get ("Player").transform.position);
	}

	[Fact]
	public void TheTimerRunsDownToTheVideoOfferAndWatchingGivesTheLevelsTime ()
	{
		Level (5);
		GetIn ("Bus");
		// After the 4.2 s wait, 30 s more leaves between 29 and 31 on the timer; since watching
		// the video sets it back to 60, the timer appears to start near 60.
		Run ("move Bus 70 0 0", "enter RacerSpot", "wait 4.2", "wait 30");
		Assert.InRange (Game.MissionTime, 29f, 31f);
		// The timer text shows the remaining time with two decimals.
		Assert.Equal (Game.MissionTime.ToString ("F2"), TextOf ("Timer"));
		Run ("wait 30");
		Assert.True (Active ("VideoOffer"));
		Run ("click WatchVideoButton");
		Assert.Contains ("unity ads: rewardedVideo shown", Printed);
		Assert.Equal (60f, Game.MissionTime);
		Assert.False (Active ("VideoOffer"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void TheTimerStopsAtOneAndClosingTheVideoFailsWithTheOutOfTimeMessage ()
	{
		Level (5);
		GetIn ("Bus");
		// 4.2 plus 62 s runs past the start value, yet the timer stops just under 1 and stays
		// there while the offer is open.
		Run ("move Bus 70 0 0", "enter RacerSpot", "wait 4.2", "wait 62");
		float stopped = Game.MissionTime;
		Assert.InRange (stopped, 0.98f, 1f);
		Run ("wait 1");
		Assert.Equal (stopped, Game.MissionTime);
		Run ("click CloseVideoButton", "wait 0.1");
		Assert.False (Active ("VideoOffer"));
		Assert.True (Active ("FailedUI"));
		Assert.Equal ("Failed 5", TextOf ("MessageFailed"));
	}
}
