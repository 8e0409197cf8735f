/*
 * Drives one gameplay scene by switching the on-foot and in-car panels held in Controls and the
 * mission objects held in the MissionTargets array, according to the level number stored in
 * PlayerPrefs under "UserLevel". Update runs only in the "Gameplay" scene and handles pausing, the
 * F key, the shared countdown in MissionTime and StartTimer, the damaged-car prompt, and
 * frame-by-frame checks for levels 5, 6 and 8. GetIntoVehicle hands TempPlayerV1 to the player and
 * starts each level's setup, and ExitCar with ResetPosition turns that back. Invoke chains of
 * private methods run timed sequences, and the end-of-mission methods call UIManager and raise
 * "UnlockedLevels".
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it points at whichever GameManager ran Awake last.
	/// </summary>
	public static GameManager instance;

	/// <summary>
	/// Index roles as used below: 0 is shown on foot and 1 in a car, 5 is shown whenever play
	/// pauses or ends, 2 to 4 are hidden during pauses and in the car, and 6 is hidden whenever 5
	/// opens from the in-car side.
	/// </summary>
	public GameObject[] Controls;

	[HideInInspector]
	public Transform PlayerPositiontemp,PlayerPerson;
	/// <summary>
	/// TempPlayerV1 is the car whose controller, wheel colliders and tag are switched. TempPlayerV2
	/// is tagged "Active" on entry, which lets ResetPosition find it, and "Enter" on exit.
	/// </summary>
	public GameObject TempPlayerV1,TempPlayerV2;

	[HideInInspector]
	public Transform TempVehicleTires;
	public GameObject GetInButton;
	private GameObject ParentTemp;
	/// <summary>
	/// Static, so every GameManager shares it: true after GetIntoVehicle, false after Start and
	/// after a controller-backed exit.
	/// </summary>
	public static bool SelectedControl;
	private bool escape;
	public Text CurrentObjective,CurrentObjectiveCar;
	/// <summary>
	/// Start reads Objectives[level - 1] for levels 1 to 4 and Objectives[level] for levels 5 to
	/// 10, so the array needs at least 11 entries.
	/// </summary>
	public string[] Objectives;
	public string[] ObjectivesCar;
	public GameObject[] MissionTargets;
	public bool Mission6;
	/// <summary>
	/// Seconds left on the shared countdown, reset to 60, 100 or 300 when levels 6, 8 and 10 begin.
	/// </summary>
	public float MissionTime=60f;
	/// <summary>
	/// Levels 6, 7, 8 and 10 clear this when their car is entered, and then ExitCar only shows a
	/// message.
	/// </summary>
	public bool CanExit;
	/// <summary>
	/// Set by GetIntoVehicle and cleared by ResetPosition. StartTimer is read every frame by
	/// Update.
	/// </summary>
	public bool StartTimer,picked;
	private float tempspeed,tempno,temptime;
	/// <summary>
	/// once is used only in level 5, so the prompt reverts only after the car has come close at
	/// least once. controlswitch holds the steering value ChangeControl just chose.
	/// </summary>
	private bool once,controlswitch;
	/// <summary>
	/// Shown on MissionTargets[98]: Buttons while the RCC steering wheel is on, Handle while it is
	/// off.
	/// </summary>
	public Sprite Handle,Buttons;
	public Text RewardNote;

    void Awake()
    {
		// Awake turns on panels 0 and 2 to 4. In the "Gameplay" scene, Start later hides 2 to 4
		// and shows 5.
		instance = this;
		CanExit = true;
		StartTimer = false;
		picked = false;
		once = false;
		Controls [0].SetActive(true);
		Controls [1].SetActive(false);
		Controls [2].SetActive(true);
		Controls [3].SetActive(true);
		Controls [4].SetActive(true);
		// Keeps the device screen from dimming while this scene runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "Gameplay") {
			escape = false;
			Mission6 = false;
			SelectedControl = false;
			controlswitch = false;
			Controls [0].SetActive(true);
			Controls [1].SetActive(false);
			Controls [2].SetActive(false);
			Controls [3].SetActive(false);
			Controls [4].SetActive(false);
			Controls[5].SetActive(true);
			// PlayerPrefs.GetInt returns 0 for a missing key. Level 0 and levels above 10 match no
			// branch, so the objective texts keep their scene values.
			if (PlayerPrefs.GetInt ("UserLevel") == 1) {
				CurrentObjective.text = Objectives [0];
				CurrentObjectiveCar.text = Objectives [0];
			} else if (PlayerPrefs.GetInt ("UserLevel") == 2) {
				CurrentObjective.text = Objectives [1];
				CurrentObjectiveCar.text = Objectives [1];
			} else if (PlayerPrefs.GetInt ("UserLevel") == 3) {
				CurrentObjective.text = Objectives [2];
				CurrentObjectiveCar.text = Objectives [2];
			} else if (PlayerPrefs.GetInt ("UserLevel") == 4) {
				CurrentObjective.text = Objectives [3];
				CurrentObjectiveCar.text = Objectives [3];
			} else if (PlayerPrefs.GetInt ("UserLevel") == 5) {
				CurrentObjective.text = Objectives [5];
				CurrentObjectiveCar.text = Objectives [5];
			} else if (PlayerPrefs.GetInt ("UserLevel") == 6) {
				CurrentObjective.text = Objectives [6];
				CurrentObjectiveCar.text = Objectives [6];
			} else if (PlayerPrefs.GetInt ("UserLevel") == 7) {
				CurrentObjective.text = Objectives [7];
				CurrentObjectiveCar.text = Objectives [7];
			} else if (PlayerPrefs.GetInt ("UserLevel") == 8) {
				CurrentObjective.text = Objectives [8];
				CurrentObjectiveCar.text = Objectives [8];
			} else if (PlayerPrefs.GetInt ("UserLevel") == 9) {
				CurrentObjective.text = Objectives [9];
				CurrentObjectiveCar.text = Objectives [9];
			} else if (PlayerPrefs.GetInt ("UserLevel") == 10) {
				CurrentObjective.text = Objectives [10];
				CurrentObjectiveCar.text = Objectives [10];
			}
		}
		// The toggle sprite reflects the current RCC steering setting, which ChangeControl flips.
		if (RCC_Settings.instance.useSteeringWheelForSteering) {
			MissionTargets [98].GetComponent<Image> ().sprite = Buttons;
		} else {
			MissionTargets [98].GetComponent<Image> ().sprite = Handle;
		}
	}

	// Update is called once per frame
	void Update () {

		if (Application.loadedLevelName == "Gameplay") {
			// Both branches of the escape flag do the same thing: they resume if Controls[5] is
			// showing and open the pause otherwise. The flag only chooses which branch runs.
			if (ControlFreak2.CF2Input.GetKeyDown (KeyCode.Escape)) {
				escape = !escape;
				if (escape) {
					if (!Controls [5].activeInHierarchy) {
						// On foot, the pause hides panels 2 to 4. In the car it hides 6, and panel
						// 1 is left as it is.
						if (Controls [0].activeInHierarchy) {
							Controls [0].SetActive (true);
							Controls [5].SetActive (true);
							Controls [2].SetActive (false);
							Controls [3].SetActive (false);
							Controls [4].SetActive (false);
							Invoke ("PauseGame", 0.1f);
						}
						else {
							Controls [5].SetActive (true);
							Controls [6].SetActive (false);
							Invoke ("PauseGame", 0.1f);
						}
					} else {
						UIManager.instance.Resume ();
					}
				} else if (Controls [5].activeInHierarchy) {
					UIManager.instance.Resume ();
				} else if (Controls [0].activeInHierarchy) {
					Controls [0].SetActive (true);
					Controls [5].SetActive (true);
					Controls [2].SetActive (false);
					Controls [3].SetActive (false);
					Controls [4].SetActive (false);
					Invoke ("PauseGame", 0.1f);
				} else {
					Controls [6].SetActive (false);
					Controls [5].SetActive (true);
					Invoke ("PauseGame", 0.1f);
				}
			}
			// Acts on whatever TempPlayerV1 currently refers to, with no check that the player is
			// near it.
			if (ControlFreak2.CF2Input.GetKeyDown (KeyCode.F)) {
				GetIntoVehicle ();
			}

			if (StartTimer) {
				// The countdown stops at 1, not 0, so the end branch fires with about one second
				// still shown. It runs every frame after that until the level ends the timer; level
				// 6 ends it at once, so DoneLevel6 is queued only once.
				if (MissionTime > 1) {
					// Counts down in scaled seconds, so it halts while Time.timeScale is 0. For
					// example, 60 minus a 0.016 s frame gives 59.984, which is shown as "59.98".
					MissionTime = MissionTime - 1 * Time.deltaTime;
					MissionTargets [24].GetComponent<Text> ().text = MissionTime.ToString ("F2");
					MissionTargets [29].GetComponent<Text> ().text = MissionTime.ToString ("F2");
				} else {

					// For levels 3, 5, 8 and 10, MissionTargets[97] is re-shown every frame until
					// CloseWatchVideo stops the timer.
					if (PlayerPrefs.GetInt ("UserLevel") == 3) {
						MissionTargets [97].SetActive (true);
					
					}
					if (PlayerPrefs.GetInt ("UserLevel") == 5) {
						MissionTargets [97].SetActive (true);

					}
					if (PlayerPrefs.GetInt ("UserLevel") == 6) {
						MissionTargets [27].SetActive (false);
						MissionTargets [33].SetActive (false);
						MissionTargets [34].SetActive (false);
						CurrentObjective.text = "Bomb Diffused!!";
						CurrentObjectiveCar.text = "Bomb Diffused!!";
						StartTimer = false;
						Invoke ("DoneLevel6", 5f);
					}
					if (PlayerPrefs.GetInt ("UserLevel") == 8) {
						MissionTargets [97].SetActive (true);

					}
					if (PlayerPrefs.GetInt ("UserLevel") == 10) {
						MissionTargets [97].SetActive (true);

					}
				}
			}

			// This runs every frame while the key stays 1, so timeScale is forced back to 0 even
			// after HideInstuction sets it to 1. The MissionTargets[99] test is Unity's null check
			// on an unassigned or destroyed object.
			if (PlayerPrefs.GetInt ("CarDamaged") == 1) {
				if (MissionTargets [90].activeInHierarchy) {
					MissionTargets [90].SetActive (false);
				}
				if (MissionTargets [99]) {
					MissionTargets [99].SetActive (false);
				}
				MissionTargets [97].SetActive (true);
				Time.timeScale = 0f;
			}
			if (PlayerPrefs.GetInt ("UserLevel") == 6 && MissionTargets [33].activeInHierarchy) {
				// Level 6 bomb gauge, checked only while MissionTargets[33] is active.
				tempspeed = TempPlayerV1.GetComponent<RCC_CarControllerV3> ().speed;
				// The "####" format rounds to a whole number, for example 72.6 to "73", and prints
				// nothing for a speed that rounds to 0.
				MissionTargets [36].GetComponent<Text> ().text = tempspeed.ToString ("####");
				// At 60 or below, the fill of MissionTargets[35] rises 0.2 per second, so it goes
				// from empty to full in 5 seconds. At 61 or above it drains 0.1 per second. Speeds
				// between 60 and 61 leave it unchanged.
				if (tempspeed <= 60f) {
					// Image.fillAmount is clamped to 0–1, so an overshoot lands on exactly 1 and
					// this equality test can pass.
					if (MissionTargets [35].GetComponent<Image> ().fillAmount == 1) {
						// This branch runs every frame while the fill stays at 1; only the first,
						// which turns on MissionTargets[37], queues MissionFailedNow.
						if (!MissionTargets [37].activeSelf) {
							MissionTargets [37].SetActive (true);
							Invoke ("MissionFailedNow", 1.5f);
						}
					} else {
						MissionTargets [35].GetComponent<Image> ().fillAmount = MissionTargets [35].GetComponent<Image> ().fillAmount + 0.2f * Time.deltaTime;
					}
				} else if (tempspeed >= 61f) {
					if (MissionTargets [35].GetComponent<Image> ().fillAmount != 0) {
						MissionTargets [35].GetComponent<Image> ().fillAmount = MissionTargets [35].GetComponent<Image> ().fillAmount - 0.1f * Time.deltaTime;
					}
				}
			}
			// While on foot in level 8, MissionTargets[56] is kept shown.
			if (PlayerPrefs.GetInt ("UserLevel") == 8) {
				if (Controls [0].activeInHierarchy) {
					MissionTargets [56].SetActive (true);
				}

				if (TempPlayerV1 && TempPlayerV1.gameObject.name.Contains ("WitnessCar")) {
					tempspeed = TempPlayerV1.GetComponent<RCC_CarControllerV3> ().speed;
					MissionTargets [36].GetComponent<Text> ().text = tempspeed.ToString ("####");
					// At 100 or more, the fill of MissionTargets[59] rises 0.05 per second, so it
					// needs 20 seconds in total to fill from empty. Below 100 it neither rises nor
					// drains.
					if (tempspeed >= 100f) {
						
						if (MissionTargets [59].GetComponent<Image> ().fillAmount < 1) {
							MissionTargets [59].GetComponent<Image> ().fillAmount = MissionTargets [59].GetComponent<Image> ().fillAmount + 0.05f * Time.deltaTime;
						}
						else if (MissionTargets [58].activeSelf) {
							MissionTargets [91].GetComponent<AudioSource> ().enabled = false;
							MissionTargets [92].GetComponent<AudioSource> ().enabled = true;
							MissionTargets [27].SetActive (false);
							MissionTargets [33].SetActive (false);
							MissionTargets [58].SetActive (false);
							CurrentObjectiveCar.text = "She Agreed not to testify";
							// Once full, this branch runs while MissionTargets[58] is shown and hides
							// it, so MissionComplete8 is queued only once.
							Invoke ("MissionComplete8", 1.5f);
						}
					}

				}
			}
			if (PlayerPrefs.GetInt ("UserLevel") == 5) {
				// Only while in the car. The value compared is the world-space distance from the
				// car to MissionTargets[26], or to MissionTargets[83] when 26 is inactive. Under
				// 30 units, the prompt and the animator on MissionTargets[81] turn on.
				if (Controls [1].activeInHierarchy) {
					if (MissionTargets [26].activeInHierarchy) {
						float Myspeed = Vector3.Distance (MissionTargets [26].GetComponent<Transform> ().position, TempPlayerV1.transform.position);
						if (Myspeed < 30f) {
							CurrentObjective.text = "Jump out from Car to Damage The Racer";
							CurrentObjectiveCar.text = "Jump out from Car to Damage The Racer";
							MissionTargets [81].GetComponent<Animator> ().enabled = true;
							once = true;

						} else if (once) {
							CurrentObjective.text = "Locate the Racer's Car to Damage";
							CurrentObjectiveCar.text = "Locate the Racer's Car to Damage";
							MissionTargets [81].GetComponent<Animator> ().enabled = false;
						}
					} else {
						if (MissionTargets [83].activeInHierarchy) {
							float Myspeed1 = Vector3.Distance (MissionTargets [83].GetComponent<Transform> ().position, TempPlayerV1.transform.position);
							if (Myspeed1 < 30f) {
								CurrentObjective.text = "Jump out from Car to Damage The Racer";
								CurrentObjectiveCar.text = "Jump out from Car to Damage The Racer";
								MissionTargets [81].GetComponent<Animator> ().enabled = true;
								once = true;

							} else if (once) {
								CurrentObjective.text = "Locate the Racer's Car to Damage";
								CurrentObjectiveCar.text = "Locate the Racer's Car to Damage";
								MissionTargets [81].GetComponent<Animator> ().enabled = false;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Ends level 8 after the scare succeeds: it silences MissionTargets[92], shows panel 5, and
	/// lifts "UnlockedLevels" to at least 9 without ever lowering it.
	/// </summary>
	private void MissionComplete8()
	{
		MissionTargets [92].GetComponent<AudioSource> ().enabled = false;
		Controls [2].SetActive (false);
		Controls [3].SetActive (false);
		Controls [4].SetActive (false);
		Controls [6].SetActive (false);
		Controls[5].SetActive(true);
		if (PlayerPrefs.GetInt ("UnlockedLevels") < 9) {
			PlayerPrefs.SetInt ("UnlockedLevels", 9);
		}
		UIManager.instance.MissionComplete();
	}

	/// <summary>
	/// With CanExit false, only the message changes and the car stays driven. Otherwise wheel
	/// colliders are turned off first, and the camera targets are cleared after ResetPosition. The
	/// level 5 check runs in both cases.
	/// </summary>
	public void ExitCar(){
		if (!CanExit) {
			CurrentObjectiveCar.text = "Complete the Job First";
		} else {
			RCC_WheelCollider[] wheelcollider = TempPlayerV1.GetComponentsInChildren<RCC_WheelCollider> ();
			foreach (RCC_WheelCollider rccwheeltemp in wheelcollider) {
				rccwheeltemp.enabled = false;
			}
			ResetPosition ();
			FollowTarget.instance.target = null;
			LookAtPlayer.instance.TargetMission = null;
		}
		if (PlayerPrefs.GetInt ("UserLevel") == 5) {
			if (MissionTargets [26].activeInHierarchy == true) {
				MissionTargets [81].GetComponent<Animator> ().enabled = false;
			}
		}
	}

	/// <summary>
	/// The player is moved before the tags change, so TempPlayerV2 is still tagged "Active" when it
	/// is found. If no object has that tag, the .transform access throws.
	/// </summary>
	private void ResetPosition(){
		PlayerPositiontemp = GameObject.FindGameObjectWithTag ("Active").transform;
		PlayerPerson.position = new Vector3 (PlayerPositiontemp.position.x, PlayerPositiontemp.position.y, PlayerPositiontemp.position.z);
		// A controller that exists but is already disabled leaves only the position move.
		if (TempPlayerV1.GetComponent<RCC_CarControllerV3> ()) {
			if (TempPlayerV1.GetComponent<RCC_CarControllerV3> ().enabled) {
				TempPlayerV1.GetComponent<RCC_CarControllerV3> ().enabled = false;
				TempPlayerV1.tag = "TrafficCar";
				TempPlayerV2.tag = "Enter";
				SelectedControl = false;
				Controls [0].SetActive (true);
				Controls [1].SetActive (false);
				Controls [2].SetActive (true);
				Controls [3].SetActive (true);
				Controls [4].SetActive (true);
				picked = false;
			}	
		} else if (picked) {
			// With no car controller on TempPlayerV1, this calls ExitCar again, which calls
			// ResetPosition again; clearing picked first makes that the only repeat.
			picked = false;
			ExitCar ();
			Debug.LogError ("InsideMasla");
		}
	}

	/// <summary>
	/// Ends level 6 the same way as MissionComplete8, but lifts "UnlockedLevels" to at least 7.
	/// </summary>
	private void DoneLevel6()
	{
		Controls [2].SetActive (false);
		Controls [3].SetActive (false);
		Controls [4].SetActive (false);
		Controls [6].SetActive (false);
		Controls[5].SetActive(true);
		if (PlayerPrefs.GetInt ("UnlockedLevels") < 7) {
			PlayerPrefs.SetInt ("UnlockedLevels", 7);
		}
		UIManager.instance.MissionComplete();
	}	

	/// <summary>
	/// Order: the car is claimed and its wheels are enabled, then the level-specific setup runs,
	/// then physics and AI are released, then the driving controller and the panels switch, and
	/// finally the camera is fitted.
	/// </summary>
	public void GetIntoVehicle(){
		SelectedControl = true;
		picked = true;
		RCC_WheelCollider[] wheelcollider = TempPlayerV1.GetComponentsInChildren<RCC_WheelCollider> ();
		foreach (RCC_WheelCollider rccwheeltemp in wheelcollider) {
			rccwheeltemp.enabled = true;
		}
		TempPlayerV1.tag = "Player";
		// Level setups match on case-sensitive substrings of the car name. For example, level 1
		// treats any name containing "Bus" as the mission vehicle, and any other car gets the
		// generic objective.
		if (PlayerPrefs.GetInt ("UserLevel") == 1) {
			if (TempPlayerV1.name.Contains ("Bus")) {
				MissionTargets [0].SetActive (true);
				CurrentObjectiveCar.text = ObjectivesCar [0];
			} else {
				MissionTargets [0].SetActive (false);
				CurrentObjectiveCar.text = Objectives [0];
			}
		}
		if (PlayerPrefs.GetInt ("UserLevel") == 2) {
			if (TempPlayerV1.name.Contains ("Van")) {
				MissionTargets [1].SetActive (true);
				MissionTargets [3].SetActive (true);
				MissionTargets [95].SetActive (true);
				MissionTargets [73].SetActive (false);
				CurrentObjectiveCar.text = ObjectivesCar [1];
			} else {
				CurrentObjectiveCar.text = Objectives [1];
			}
		}
		if (PlayerPrefs.GetInt ("UserLevel") == 3) {
			if (TempPlayerV1.name.Contains ("Luxary")) {
				MissionTargets [4].SetActive (false);
				MissionTargets [5].SetActive (true);
				MissionTargets [77].SetActive (false);
				MissionTargets [78].SetActive (true);
				MissionTargets [79].SetActive (true);
				MissionTargets [80].SetActive (true);
				CurrentObjectiveCar.text = ObjectivesCar [2];
			} else {
				CurrentObjectiveCar.text = Objectives [2];
			}
		}
		if (PlayerPrefs.GetInt ("UserLevel") == 4) {
			// The three Sunny variants share the setup of MissionTargets[99], [96] and [8], and
			// differ only in which pair they show: 9 and 10, 14 and 15, or 19 and 20.
			if (TempPlayerV1.name.Contains ("Sunny2")) {
				if (MissionTargets [99]) {
					MissionTargets [99].SetActive (true);
				}
				MissionTargets [96].SetActive (true);
				if (MissionTargets [8]) {
					MissionTargets [8].SetActive (false);
				}
				if (MissionTargets [9]) {
					MissionTargets [9].SetActive (true);
				}
				if (MissionTargets [10]) {
					MissionTargets [10].SetActive (true);
				}
				CurrentObjectiveCar.text = ObjectivesCar [4];
			} else if (TempPlayerV1.name.Contains ("Sunny1")) {
				if (MissionTargets [99]) {
					MissionTargets [99].SetActive (true);
				}
				MissionTargets [96].SetActive (true);
				if (MissionTargets [8]) {
					MissionTargets [8].SetActive (false);
				}
				if (MissionTargets [14]) {
					MissionTargets [14].SetActive (true);
				}
				if (MissionTargets [15]) {
					MissionTargets [15].SetActive (true);
				}
				CurrentObjectiveCar.text = ObjectivesCar [4];
			} else if (TempPlayerV1.name.Contains ("Sunny3")) {
				if (MissionTargets [99]) {
					MissionTargets [99].SetActive (true);
				}
				MissionTargets [96].SetActive (true);
				if (MissionTargets [8]) {
					MissionTargets [8].SetActive (false);
				}
				if (MissionTargets [19]) {
					MissionTargets [19].SetActive (true);
				}
				if (MissionTargets [20]) {
					MissionTargets [20].SetActive (true);
				}
				CurrentObjectiveCar.text = ObjectivesCar [4];
			} else {
				CurrentObjectiveCar.text = Objectives [3];
			}
		}
		if (PlayerPrefs.GetInt ("UserLevel") == 6) {
			if (TempPlayerV1.name.Contains ("Luxary")) {
				CurrentObjectiveCar.text = ObjectivesCar [7];
				MissionTargets [89].SetActive (false);
				MissionTargets [38].SetActive (false);
				CanExit = false;
				MissionTime = 60f;
				// Invoke uses scaled time, so StartTheGame runs 10 game seconds after entering.
				Invoke ("StartTheGame", 10f);
			}
		}
		if (PlayerPrefs.GetInt ("UserLevel") == 7) {
			if (TempPlayerV1.name.Contains ("Getaway")) {
				CurrentObjectiveCar.text = ObjectivesCar [8];
				MissionTargets [47].SetActive (false);
				CanExit = false;
				// Starts a chain in which each step invokes the next. From entry: StartExplosion
				// at 2 s, EnableFire1 at 3 s, SecondBlast at 5 s, EnableFire2 at 6 s, EndEffect at
				// 8 s and CallCops at 11 s.
				Invoke ("StartExplosion", 2f);
			}
		}
		if (PlayerPrefs.GetInt ("UserLevel") == 8) {
			if (TempPlayerV1.name.Contains ("WitnessCar")) {
				MissionTargets [54].SetActive (false);
				MissionTargets [57].SetActive (true);
				MissionTargets [58].SetActive (true);
				MissionTargets [33].SetActive(true);
				MissionTargets [27].SetActive (true);
				MissionTargets [100].SetActive (false);
				CanExit = false;
				// Level 8 gives 100 seconds, and the scare gauge needs 20 seconds at speed, so the
				// margin is 80 seconds.
				MissionTime = 100f;
				StartTimer = true;
				CurrentObjectiveCar.text = "Drive over 100 km/h to Scare the Witness in time";
			}
		}
		if (PlayerPrefs.GetInt ("UserLevel") == 10) {
			if (TempPlayerV1.name.Contains ("Rhino")) {
				MissionTargets [71].SetActive (true);
				MissionTargets [27].SetActive (true);
				instance.CurrentObjectiveCar.text = ObjectivesCar [9];
				MissionTime = 300f;
				StartTimer = true;
				CanExit = false;
			}
		}
		if (TempPlayerV1.GetComponent<Rigidbody> ()) {
			// Releases any frozen axes and sets a fixed mass of 1850 for player driving.
			TempPlayerV1.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
			TempPlayerV1.GetComponent<Rigidbody> ().mass = 1850;
		}
		// The car's parent holds the traffic AI, so TempPlayerV1 must have a parent or this line
		// throws. The NavMeshAgent and Traffic are turned off so they stop steering the car.
		if (TempPlayerV1.transform.parent.gameObject.GetComponent<NavMeshAgent> ()) {
			TempPlayerV1.transform.parent.gameObject.GetComponent<NavMeshAgent> ().enabled = false;
		}
		if (TempPlayerV1.transform.parent.gameObject.GetComponent<Traffic> ()) {
			TempPlayerV1.transform.parent.gameObject.GetComponent<Traffic> ().enabled = false;
		}
		// Unlike the checks around it, this line assumes a Rigidbody is present.
		TempPlayerV1.GetComponent<Rigidbody> ().isKinematic = false;
		if (TempPlayerV1.GetComponentInChildren<TrafficStop> ()) {
			TempPlayerV1.GetComponentInChildren<TrafficStop> ().enabled = false;
		}
		TempPlayerV1.GetComponent<RCC_CarControllerV3> ().enabled = true;
		TempPlayerV2.tag = "Active";
		Controls [0].SetActive (false);
		Controls [1].SetActive (true);
		Controls [2].SetActive (false);
		Controls [3].SetActive (false);
		Controls [4].SetActive (false);
		// The first matching substring wins. For example, "PoliceCar" gives a distance of 6.6 and
		// a height of 1.8, and a name matching none of them gives 7 and 3.83. "Sunny" is tested
		// after the more specific names.
		if (TempPlayerV1.gameObject.name.Contains ("Bus")) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 17f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 4f;
		} else if (TempPlayerV1.gameObject.name.Contains ("Nissan")) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 5.5f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 2.5f;
		} else if (TempPlayerV1.gameObject.name.Contains ("Getaway")) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 5.5f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 2.5f;
		} else if (TempPlayerV1.gameObject.name.Contains ("Limo")) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 8.5f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 3.83f;
		}  else if (TempPlayerV1.gameObject.name.Contains ("Luxary")) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 8.5f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 3.83f;
		} else if (TempPlayerV1.gameObject.name.Contains ("HashBack")) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 6f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 2.5f;
		}else if (TempPlayerV1.gameObject.name.Contains ("WitnessCar")) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 3.4f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 3.4f;
		} else if (TempPlayerV1.gameObject.name.Contains ("PoliceCar")) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 6.6f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 1.8f;
		} else if (TempPlayerV1.gameObject.name.Contains ("CopCar")) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 6.6f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 1.8f;
		}else if (TempPlayerV1.gameObject.name.Contains ("Sunny")) {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 5.42f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 2.5f;
		}else {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().distance = 7f;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCC_Camera>().height = 3.83f;
		}
		// Silences this object's own AudioSource once driving starts.
		if (gameObject.GetComponent<AudioSource> ()) {
			gameObject.GetComponent<AudioSource> ().enabled = false;
		}
	}

	/// <summary>
	/// Does the same as the Escape path and does nothing when Controls[5] is already showing.
	/// </summary>
	public void CarPaused(){
		if (!Controls [5].activeInHierarchy) {
			if (Controls [0].activeInHierarchy) {
				Controls [0].SetActive (true);
				Controls [5].SetActive (true);
				Controls [2].SetActive (false);
				Controls [3].SetActive (false);
				Controls [4].SetActive (false);
				Invoke ("PauseGame", 0.1f);
			} else {
				Controls [5].SetActive (true);
				Controls [6].SetActive (false);
				Invoke ("PauseGame", 0.1f);
			}
		}
	}

	/// <summary>
	/// Reached only through Invoke. If timeScale is already 0 when it is queued, it does not fire
	/// until time runs again.
	/// </summary>
	private void PauseGame(){
		UIManager.instance.MissionPause();
	}

	/// <summary>
	/// Shows the failure screen without changing "UnlockedLevels".
	/// </summary>
	private void MissionFailedNow()
	{
		Controls [2].SetActive (false);
		Controls [3].SetActive (false);
		Controls [4].SetActive (false);
		Controls [6].SetActive (false);
		Controls[5].SetActive(true);
		UIManager.instance.MissionFailed ();
	}

	public void WatchVideo()
	{
		// The reward flow is left to AdsManager. Nothing here changes state.
		AdsManager.Instance.showRewardedUnity ();
	}
	/// <summary>
	/// Declining the video hides the prompt, ends the timer so that its end does not show the
	/// prompt again, and goes straight to the failure screen.
	/// </summary>
	public void CloseWatchVideo()
	{
		MissionTargets [97].SetActive (false);
		StartTimer = false;
		Controls [2].SetActive (false);
		Controls [3].SetActive (false);
		Controls [4].SetActive (false);
		Controls [6].SetActive (false);
		Controls[5].SetActive(true);
		UIManager.instance.MissionFailed ();
	}
	public void HideInstuction()
	{
		// Undoes the timeScale of 0 set by StartTheGame or by the damaged-car check. It also
		// releases the level 6 countdown, which is frozen until then.
		instance.MissionTargets [94].SetActive (false);
		Time.timeScale = 1f;
	}
	private void StartExplosion(){
		// Hides the in-car panel until EndEffect brings it back at 8 seconds.
		Controls [1].SetActive (false);
		MissionTargets [41].SetActive (false);
		MissionTargets [42].SetActive (true);
		Invoke ("EnableFire1", 1f);
	}
	private void EnableFire1(){
		// Stops the animator on MissionTargets[42] while leaving the object shown for the first
		// fire.
		MissionTargets [42].GetComponent<Animator> ().enabled = false;
		MissionTargets [40].SetActive (true);
		Invoke ("SecondBlast", 2f);
	}
	private void SecondBlast(){
		MissionTargets [45].SetActive (false);
		MissionTargets [42].SetActive (false);
		MissionTargets [40].SetActive (false);
		MissionTargets [48].SetActive (true);
		Invoke ("EnableFire2", 1f);
	}
	private void EnableFire2(){
		// Second blast: the same pattern as EnableFire1, using MissionTargets[48] and [44].
		MissionTargets [48].GetComponent<Animator> ().enabled = false;
		MissionTargets [44].SetActive (true);
		Invoke ("EndEffect", 2f);
	}
	private void EndEffect(){
		MissionTargets [48].SetActive (false);
		MissionTargets [44].SetActive (false);
		Controls [1].SetActive (true);
		Invoke ("CallCops", 3f);
	}
	/// <summary>
	/// The last step of the level 7 chain, which changes the objective and shows the pursuit
	/// objects.
	/// </summary>
	private void CallCops(){
		CurrentObjectiveCar.text = "Loose the Cops & Try not to get Busted";
		MissionTargets [49].SetActive (true);
		MissionTargets [50].SetActive (true);
	}
	private void StartTheGame(){
		// Freezes the game and shows the message panel, so the 60-second countdown and the gauge's
		// fill rates stay at 0 until timeScale is restored.
		Time.timeScale = 0f;
		Mission6 = true;
		StartTimer = true;
		MissionTargets [27].SetActive (true);
		MissionTargets [32].SetActive (true);
		MissionTargets [33].SetActive (true);
		MissionTargets [34].SetActive (true);
		Controls [1].SetActive (false);
		Controls [5].SetActive (true);
		UIManager.instance.UIPanels [0].SetActive (true);
		UIManager.instance.MsgObjective.text = "Oh Shit!!! There's a bomb in car.Keep your Speed upto 60 Km/h for 1 Minute to Deactivate Bomb....";
	}
	public void ChangeControl()
	{
		// controlswitch takes the opposite of the current setting, so each call flips steering
		// between wheel and buttons and updates the MissionTargets[98] sprite to match.
		controlswitch = !RCC_Settings.instance.useSteeringWheelForSteering;
		if (controlswitch) {
			RCC_Settings.instance.useSteeringWheelForSteering = true;
			MissionTargets [98].GetComponent<Image> ().sprite = Buttons;
		} else {
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			MissionTargets [98].GetComponent<Image> ().sprite = Handle;
		}
	}
}
