/*
 * Plays levels one to ten from start to finish through Play's typed lines, then checks scene
 * objects, texts, PlayerPrefs, GameManager state and printed ad lines. Each test starts from a
 * fresh engine. It passes the splash and menu with Level, boards cars with GetIn and advances time
 * only through waits, so each asserted time window is measured from the step before it. Mission
 * target indexes, pref keys and texts must match exactly what the game sets.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void LevelOneBusSendsTheTargetRunningAndTheFirstCarHintShowsOnce ()
	{
		Level (1);
		// The bus entry shows the instruction panel, which holds timeScale at 0 until its Ok
		// button is clicked.
		Run ("enter BusEntry", "wait 0.1");
		Assert.True (Active ("Instruction"));
		Assert.Equal (0f, Time.timeScale);
		Run ("click InstructionOkButton");
		Assert.False (Active ("Instruction"));
		Assert.Equal (1f, Time.timeScale);
		// One second after boarding and entering InEyes, the first target and its objective are
		// up, and the runner is running somewhere between x 43 and 80.
		Run ("click GetInButton", "enter InEyes", "wait 1");
		Assert.True (Game.MissionTargets [0].activeSelf);
		Assert.Equal ("Car objective 0", TextOf ("ObjectiveCarText"));
		Assert.True (Get ("Runner").GetComponent<Animator> ().GetBool ("Run"));
		Assert.InRange (Get ("Runner").transform.position.x, 43f, 80f);
		// Leaving the car brings back neither the instruction nor the pause, so the hint shows
		// only once.
		Run ("leave InEyes", "click ExitCarButton", "wait 0.1");
		Assert.True (Active ("GetInButton"));
		Assert.False (Active ("Instruction"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void LevelTwoHackOpensTheVanStepAndTheParkedVanCompletesAndUnlocksThree ()
	{
		Level (2);
		// A hack fill of 0.6 leaves the panel open and DisableCamera at 0, while 0.7 completes it,
		// so the threshold lies between the two.
		Run ("enter DisableCam", "wait 0.1", "fill HackBar 0.6", "wait 0.1");
		Assert.True (Active ("HackPanel"));
		Assert.Equal (0, Pref ("DisableCamera"));
		Run ("fill HackBar 0.7", "wait 0.1");
		Assert.Equal (1, Pref ("DisableCamera"));
		Assert.False (Active ("DisableCam") || Active ("HackPanel"));
		Assert.True (Game.MissionTargets [73].activeSelf && Game.MissionTargets [76].activeSelf);
		Assert.Equal ("Get Into Security Van", TextOf ("ObjectiveText"));
		// Entering the garage door turns on the garage animator and hides the door. Just over
		// three seconds in VanSpot then completes the level and unlocks level 3.
		GetIn ("Van");
		Run ("enter GarageDoor", "wait 0.1");
		Assert.True (Get ("Garage").GetComponent<Animator> ().enabled);
		Assert.False (Active ("GarageDoor"));
		Run ("enter VanSpot", "wait 3.1");
		Assert.True (Active ("CompleteUI"));
		Assert.Equal (3, Pref ("UnlockedLevels"));
		// Next reloads Gameplay with UserLevel set to 3, the newly unlocked level.
		Run ("click NextButton", "wait 0.2");
		Assert.Equal ("Gameplay", Application.loadedLevelName);
		Assert.Equal (3, Pref ("UserLevel"));
	}

	[Fact]
	public void CompletingAnEarlierLevelNeverLowersUnlockedLevels ()
	{
		Run ("wait 8.2");
		// The pref is set after the splash but before level 2 is picked. Finishing level 2 would
		// give 3, but the stored 9 stays because the value only rises.
		PlayerPrefs.SetInt ("UnlockedLevels", 9);
		Run ("click Level2", "wait 0.1", "click OkButton");
		GetIn ("Van");
		Run ("enter VanSpot", "wait 3.1");
		Assert.True (Active ("CompleteUI"));
		Assert.Equal (9, Pref ("UnlockedLevels"));
	}

	[Fact]
	public void LevelThreeLuxaryParkedFourSecondsDropsTheLimoGuestThenParkedAgainCompletes ()
	{
		Level (3);
		GetIn ("Luxary");
		// The guest is still there at 3.9 s and gone by 4.1 s, so the drop takes four seconds
		// parked in DropSpot. After it the timer runs and the car can't be left.
		Run ("move Luxary 50 0 0", "enter DropSpot", "wait 3.9");
		Assert.True (Active ("Female_Limo") && Active ("ParkProgress"));
		Run ("wait 0.2");
		Assert.False (Active ("Female_Limo") || Active ("DropSpot"));
		Assert.True (Game.StartTimer && Active ("TimerPanel"));
		Assert.False (Game.CanExit);
		// A second stop of just over four seconds in LimoSpot completes the level and unlocks
		// level 4.
		Run ("move Luxary 60 0 0", "enter LimoSpot", "wait 4.1");
		Assert.True (Active ("CompleteUI"));
		Assert.Equal (4, Pref ("UnlockedLevels"));
	}

	[Fact]
	public void LevelFourThreeSunniesParkedAndLeftThroughTheDoorCompleteAndUnlockFive ()
	{
		Level (4);
		foreach (string car in new[] { "Sunny2", "Sunny1", "Sunny3" }) {
			GetIn (car);
			// Each Sunny enters through the garage door and parks in its own spot, and the player
			// then walks back out through the door.
			Run ("enter GarageDoor", "wait 0.1", "leave GarageDoor", "enter " + car + "Spot", "wait 0.1");
			Assert.Equal ("Park The Car & Leave The Garage", TextOf ("ObjectiveCarText"));
			Run ("click ExitCarButton", "wait 0.1", "enter GarageDoor", "wait 0.1", "leave GarageDoor");
		}
		// Three parked cars give level4count 3, and two seconds later the level completes and
		// unlocks 5.
		Assert.Equal (3, CollisionManager.level4count);
		Run ("wait 2");
		Assert.True (Active ("CompleteUI"));
		Assert.Equal (5, Pref ("UnlockedLevels"));
	}

	[Fact]
	public void LevelFourCountsEachSunnyOnlyOnce ()
	{
		Level (4);
		GetIn ("Sunny2");
		Run ("enter GarageDoor", "wait 0.1", "leave GarageDoor", "enter Sunny2Spot", "wait 0.1", "click ExitCarButton", "wait 0.1", "enter GarageDoor", "wait 0.1", "leave GarageDoor");
		// After one parked car the objective advances. Getting back into the same Sunny leaves the
		// count at 1.
		Assert.Equal ("Objective 4", TextOf ("ObjectiveText"));
		Run ("wait 0.1", "click GetInButton", "wait 1");
		Assert.True (Active ("CarControls"));
		Assert.Equal (1, CollisionManager.level4count);
	}

	[Fact]
	public void LevelFiveDropStartsTheTimerTheHintComesNearTheRacerAndTwoRamsComplete ()
	{
		Level (5);
		GetIn ("Bus");
		// Parking the bus in RacerSpot for 4.2 s drops the racer, starts the timer and shows her
		// marker.
		Run ("move Bus 70 0 0", "enter RacerSpot", "wait 4.2");
		Assert.True (Game.StartTimer && Active ("RacerMarker"));
		Assert.False (Active ("Female_Racer"));
		// An offset of 15 across and 10 ahead of the marker, about 18 units away, is close enough
		// for the jump hint and its text.
		Get ("Bus").transform.position = Get ("RacerMarker").transform.position + new Vector3 (15, 0, 10);
		Run ("wait 0.1");
		Assert.Equal ("Jump out from Car to Damage The Racer", TextOf ("ObjectiveCarText"));
		Assert.True (Get ("JumpHint").GetComponent<Animator> ().enabled);
		// Here the player leaves the car before the ram, so Sunny1's Traffic script is switched
		// off and the second marker and target 82 appear. The second Sunny stops the timer, and
		// the level completes 8 s later.
		Run ("drive 40", "click ExitCarButton", "wait 0.1", "enter Sunny1 Bus", "wait 0.1");
		Assert.False (Get ("Sunny1Root").GetComponent<Traffic> ().enabled);
		Assert.True (Active ("RacerMarker2") && Game.MissionTargets [82].activeSelf);
		Run ("enter Sunny2 Bus", "wait 0.1");
		Assert.False (Game.StartTimer);
		Run ("wait 8");
		Assert.Equal (6, Pref ("UnlockedLevels"));
		Assert.True (Active ("CompleteUI"));
	}

	[Fact]
	public void LevelFiveRamWhileDrivingFailsWithTheTimeLeftMessage ()
	{
		Level (5);
		GetIn ("Bus");
		// Touching Sunny1 while still in the bus fails within 2.1 s, and target 82 never appears.
		Run ("enter Sunny1", "wait 2.1");
		Assert.False (Game.MissionTargets [82].activeSelf);
		Assert.True (Active ("FailedUI"));
		Assert.Equal ("Failed 4", TextOf ("MessageFailed"));
	}

	[Fact]
	public void LevelSixBombMeterFillsSlowDrainsFastAndTheTimersEndDefusesIt ()
	{
		Level (6);
		GetIn ("Luxary");
		// The bomb objective pauses play at ten seconds: timeScale is still 1 at 9.8 s and 0 by 10
		// s.
		Run ("wait 9.8");
		Assert.Equal (1f, Time.timeScale);
		Run ("wait 0.2");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Active ("ObjectiveUI") && Active ("BombPanel"));
		Assert.Contains ("bomb in car", TextOf ("MessageObjective"));
		// After Ok, two seconds at speed 50 bring the meter to 0.4, or 0.2 per second. One second
		// at 80 then takes it down to 0.3.
		Run ("click OkButton", "drive 50", "wait 2");
		Assert.True (Active ("CarControls"));
		Assert.InRange (Fill ("BombMeter"), 0.39f, 0.41f);
		Assert.Equal ("50", TextOf ("Speed"));
		Run ("drive 80", "wait 1");
		Assert.InRange (Fill ("BombMeter"), 0.29f, 0.31f);
		// After the 60 s wait the bomb counts as defused and its panel hides. Five seconds later
		// the level completes, and Next prints one video ad line.
		Run ("wait 60");
		Assert.Equal ("Bomb Diffused!!", TextOf ("ObjectiveCarText"));
		Assert.False (Active ("BombPanel"));
		Run ("wait 5");
		Assert.True (Active ("CompleteUI"));
		Assert.Equal (7, Pref ("UnlockedLevels"));
		Run ("wait 1", "click NextButton", "wait 0.1");
		Assert.Equal (1, Count ("unity ads: video shown"));
	}

	[Fact]
	public void LevelSixRefusesExitAndFailsOnlyOnceTheMeterIsFull ()
	{
		Level (6);
		GetIn ("Luxary");
		// Exit is refused during the job: a message shows and the car keeps the Player tag.
		Run ("click ExitCarButton");
		Assert.Equal ("Complete the Job First", TextOf ("ObjectiveCarText"));
		Assert.Equal ("Player", Get ("Luxary").tag);
		// Starting from 0.9 at speed 30, target 37 is not up at 0.45 s but is by 0.65 s. The
		// failure screen follows within 1.5 s more, and restarting prints one banner line.
		Run ("wait 10.1", "click OkButton", "drive 30", "fill BombMeter 0.9", "wait 0.45");
		Assert.False (Game.MissionTargets [37].activeSelf);
		Run ("wait 0.2");
		Assert.False (Active ("FailedUI"));
		Assert.True (Game.MissionTargets [37].activeSelf);
		Run ("wait 1.5");
		Assert.True (Active ("FailedUI"));
		Assert.Equal ("Failed 6", TextOf ("MessageFailed"));
		Run ("click RestartFailedButton", "wait 0.1");
		Assert.Equal (1, Count ("admob: banner TopLeft 300x250 shown at 6"));
	}

	[Fact]
	public void LevelSevenBombsPlantedBlowUpAfterTheGetawayAndLosingTheCopCompletes ()
	{
		Level (7);
		// Filling BGElectric to 0.8 hides it and Chest1 and shows the first bomb site. The two
		// LookAt zones then bring up targets 45 and 47.
		Run ("enter DisableCam", "wait 0.1", "fill BGElectric 0.8", "wait 0.1");
		Assert.False (Active ("BGElectric") || Active ("Chest1"));
		Assert.True (Active ("BombSite1"));
		Run ("enter LookAt", "wait 0.1", "enter LookAt2", "wait 0.1");
		Assert.True (Game.MissionTargets [45].activeSelf && Game.MissionTargets [47].activeSelf);
		GetIn ("Getaway");
		// Timed from boarding: the first blast comes at 2 s with controls and target 41 hidden,
		// the second at 5 s, controls return at 8 s and the cop appears at 11 s.
		Run ("wait 2");
		Assert.True (Active ("Blast1"));
		Assert.False (Active ("CarControls") || Game.MissionTargets [41].activeSelf);
		Run ("wait 3");
		Assert.True (Active ("Blast2"));
		Assert.False (Active ("Blast1"));
		Run ("wait 3");
		Assert.True (Active ("CarControls"));
		Run ("wait 3");
		Assert.True (Active ("Thula"));
		Run ("drive 100", "wait 20");
		Assert.Equal (8, Pref ("UnlockedLevels"));
		Assert.True (Active ("CompleteUI"));
	}

	[Fact]
	public void LevelSevenCopTouchFailsOnlyAfterTenSecondsAndOnlyOnce ()
	{
		Level (7);
		GetIn ("Getaway");
		// Contact with the cop begins at 11 s. Nothing fails at 9.8 s of contact, and the failure
		// shows by 10.1 s.
		Run ("wait 11", "enter Thula", "wait 9.8");
		Assert.False (Active ("FailedUI"));
		Run ("wait 0.3");
		Assert.True (Active ("FailedUI"));
		Assert.Equal ("Failed 7", TextOf ("MessageFailed"));
		// The printed length is marked so the next half second can be checked for any further ad
		// line.
		int mark = Printed.Length;
		Run ("wait 0.5");
		Assert.DoesNotContain ("shown", Printed.Substring (mark));
	}

	[Fact]
	public void LevelEightWitnessMeterFillsAtHundredAndHoldsBelowItUntilItCompletes ()
	{
		Level (8);
		GetIn ("WitnessCar");
		// Boarding the witness car shows the meter and starts a timer of about 100 s.
		Assert.True (Active ("WitnessPanel") && Game.StartTimer);
		Assert.InRange (Game.MissionTime, 99f, 100f);
		// At 110 the meter gains 0.05 per second, reaching 0.1 in 2 s, and at 90 it holds. At 100
		// it gains the last 0.9 in 18 s, so 100 itself counts as fast enough.
		Run ("drive 110", "wait 2");
		Assert.InRange (Fill ("WitnessMeter"), 0.09f, 0.11f);
		Run ("drive 90", "wait 2");
		Assert.InRange (Fill ("WitnessMeter"), 0.09f, 0.11f);
		Run ("drive 100", "wait 18.1");
		Assert.Equal ("She Agreed not to testify", TextOf ("ObjectiveCarText"));
		Assert.True (Get ("WitnessAgree").GetComponent<AudioSource> ().enabled);
		Run ("wait 1.6");
		Assert.True (Active ("CompleteUI"));
		Assert.Equal (9, Pref ("UnlockedLevels"));
		Run ("wait 1", "click NextButton", "wait 0.1");
		Assert.Equal (1, Count ("unity ads: video shown"));
	}

	[Fact]
	public void LevelEightWitnessCarEnteringAZoneFails ()
	{
		Level (8);
		GetIn ("WitnessCar");
		// With the witness aboard, entering InEyes fails at once.
		Run ("enter InEyes", "wait 0.1");
		Assert.True (Active ("FailedUI"));
		Assert.Equal ("Failed 8", TextOf ("MessageFailed"));
	}

	[Fact]
	public void LevelNineHacksInOrderOpenTheFinalDoorAndASlowTouchAfterFifteenSecondsFails ()
	{
		Level (9);
		// The final door stays shut before the tasks, and DisableCam moves the player to (0, 0,
		// 200).
		Run ("enter FinalDoor", "wait 0.1", "leave FinalDoor");
		Assert.Equal ("Complete the Task First", TextOf ("ObjectiveText"));
		Run ("enter DisableCam", "wait 0.1");
		Assert.Equal (new Vector3 (0, 0, 200), Get ("Player").transform.position);
		// The scan sets level9, shows target 65 and hides foot controls. The camera task 5 s later
		// shows target 63, and 5 s after that the controls return with targets 63 and 102 hidden.
		Run ("enter ComputerScan", "wait 0.1", "leave ComputerScan");
		Assert.True (CollisionManager.level9 && Game.MissionTargets [65].activeSelf);
		Assert.False (Active ("FootControls"));
		Run ("wait 5", "enter CamerasDisable", "wait 0.1", "leave CamerasDisable");
		Assert.True (Game.MissionTargets [63].activeSelf);
		Run ("wait 5");
		Assert.True (Active ("FootControls"));
		Assert.False (Game.MissionTargets [63].activeSelf || Game.MissionTargets [102].activeSelf);
		Run ("enter FinalDoor", "wait 0.1", "leave FinalDoor");
		Assert.Equal ("Loose the Cops", TextOf ("ObjectiveText"));
		Assert.Equal (new Vector3 (0, 0, 300), Get ("Player").transform.position);
		GetIn ("Bus");
		Run ("wait 10");
		Assert.True (Active ("Thula"));
		// The cop appears 10 s after boarding, and touching it fails only between 14.5 and 15.1 s
		// of contact.
		Run ("enter Thula", "wait 14.5");
		Assert.False (Active ("FailedUI"));
		Run ("wait 0.6");
		Assert.True (Active ("FailedUI"));
	}

	[Fact]
	public void LevelNineInEyesBlowsTheCover ()
	{
		Level (9);
		Run ("enter InEyes", "wait 2.1");
		Assert.Equal ("Your Cover has been blown", TextOf ("ObjectiveText"));
		Assert.True (Active ("FailedUI"));
		Assert.Equal ("Failed 9", TextOf ("MessageFailed"));
	}

	[Fact]
	public void LevelTenZoneShowsTheRhinoFiveRingsOpenTheEndWhichCompletesAndNextStaysInTheMenu ()
	{
		Level (10);
		// The rhino stays hidden until DisableCam is entered, and boarding it starts a 300 s
		// timer.
		Assert.False (Active ("Rhino"));
		Run ("enter DisableCam", "wait 0.1");
		Assert.True (Active ("Rhino"));
		GetIn ("Rhino");
		Assert.True (Game.StartTimer && Active ("Rings"));
		Assert.Equal (300f, Game.MissionTime, 0);
		// Four rings store RingsCount 4 and End stays hidden; End can be entered to complete the
		// level only after the fifth ring.
		for (int ring = 1; ring <= 4; ring++)
			Run ("enter Ring" + ring, "wait 0.1");
		Assert.Equal (4, Pref ("RingsCount"));
		Assert.False (Active ("End"));
		Run ("enter Ring5", "wait 0.1", "enter End", "wait 0.1");
		Assert.True (Active ("CompleteUI"));
		// Unlike level 2, Next here loads MainMenu.
		Run ("click NextButton", "wait 0.3");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
