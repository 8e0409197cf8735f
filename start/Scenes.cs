// The start's scenes, built in code with the game's own classes where a Unity scene file would
// hold them, in build order: Splash, Intro, MainMenu, Gameplay. Every value is a plain placeholder;
// missing art is a blank Sprite.
using admob;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	// A fresh engine with the four scenes, scene 0 loaded.
	public static void Begin ()
	{
		// Reset comes first, so a second Begin starts with no objects, prefs or pending calls from
		// the last run.
		Engine.Reset ();
		// The order of these AddScene calls sets each scene's index, which LoadNow(0) and later
		// index-based loads rely on.
		Engine.AddScene ("Splash", Splash);
		Engine.AddScene ("Intro", () => Make ("Redirect").AddComponent<Redirect> ());
		Engine.AddScene ("MainMenu", MainMenu);
		Engine.AddScene ("Gameplay", Gameplay);
		// LoadNow builds and wakes Splash at once. Start and Update only come with the first
		// Engine.Frame.
		Engine.LoadNow (0);
	}

	static void Splash ()
	{
		AdsManager ads = Make ("AdsManager").AddComponent<AdsManager> ();
		ads.BannerId = "banner-id";
		ads.InterstitialId = "interstitial-id";
		ads.UnityAdsId = "unity-ads-id";
		ads.HeyzapId = "heyzap-id";
		ads.AppLovinSdkKey = "applovin-sdk-key";
		ads.BannerPosition = AdPosition.BOTTOM_CENTER;
		Make ("AAA").AddComponent<AAA> ();
	}

	static void MainMenu ()
	{
		MenuManger menu = Make ("MenuManger").AddComponent<MenuManger> ();
		GameObject canvas = Make ("Canvas");
		for (int level = 1; level <= 10; level++) {
			// The copy gives each button's lambda its own value. Capturing the shared loop
			// variable would make every button play level 11, its value after the loop.
			int picked = level;
			Press ("Level" + level, canvas, () => menu.PlayLevel (picked));
		}
		Press ("MusicButton", canvas, menu.ToggleMusic);
		Press ("SoundButton", canvas, menu.ToggleSound);
		GameObject car = Make ("MenuCar");
		GameObject view = At (Make ("MenuCamera"), 0, 5, -12);
		view.transform.eulerAngles = new Vector3 (15, 200, 0);
		view.AddComponent<camRot> ().target = car.transform;
		GameObject orbit = Make ("OrbitCamera");
		orbit.AddComponent<RCCCameraOrbit> ().target = car.transform;
		// The component is looked up when the button is clicked, not while the scene is built.
		Press ("CameraButton", canvas, () => orbit.GetComponent<RCCCameraOrbit> ().ChangeCamera (orbit));
		Make ("Prop").AddComponent<rotate> ();
		Audio (view);
	}

	static void Gameplay ()
	{
		UIManager ui = Make ("UIManager").AddComponent<UIManager> ();
		GameManager gm = Make ("GameManager").AddComponent<GameManager> ();
		// 104 slots, 0 to 103. The named objects below fill some slots, and the loop at the end
		// fills every slot still null with a generic target.
		GameObject[] t = new GameObject[104];
		GameObject canvas = Make ("Canvas"), targets = Make ("Targets");

		// Player is a child of OnFoot and starts at its position. OnFoot is also the first entry
		// of gm.Controls.
		GameObject onFoot = Make ("OnFoot"), player = Make ("Player", onFoot, true, "Player");
		player.AddComponent<BoxCollider> ();
		// The trigger is a child of the player, so it stays at the player's position.
		Trigger ("PlayerStop", "TrafficStopPlayer", player);
		GameObject car = Make ("CarControls"), foot = Make ("FootControls");
		Press ("ExitCarButton", car, gm.ExitCar);
		Press ("CarPauseButton", car, gm.CarPaused);
		t [98] = Press ("ControlButton", car, gm.ChangeControl);
		t [98].AddComponent<Image> ();
		t [29] = Label ("CarTimer", car).gameObject;
		Make ("GameplayPauseButton", foot).AddComponent<Button> ();
		gm.Controls = new[] { onFoot, car, foot, Make ("Joystick"), Make ("ActionButtons"), Make ("PanelBackground"), Make ("CarDashboard") };
		gm.CurrentObjective = Label ("ObjectiveText", foot);
		gm.CurrentObjectiveCar = Label ("ObjectiveCarText", car);
		gm.PlayerPerson = player.transform;
		// Made inactive, unlike the other buttons here.
		gm.GetInButton = Press ("GetInButton", canvas, gm.GetIntoVehicle, false);
		gm.Handle = new Sprite { name = "Handle" };
		gm.Buttons = new Sprite { name = "Buttons" };
		// Texts gives "Objective 0" to "Objective 10", 11 entries, while the car list below has
		// 10.
		gm.Objectives = Texts ("Objective ", 11);
		gm.ObjectivesCar = Texts ("Car objective ", 10);

		GameObject objective = Make ("ObjectiveUI", canvas);
		Label ("MessageObjective", objective);
		Press ("OkButton", objective, null);
		Make ("GameplayUI", canvas);
		GameObject paused = Make ("PausedUI", canvas), complete = Make ("CompleteUI", canvas), failed = Make ("FailedUI", canvas);
		Press ("MenuPauseButton", paused, null);
		Press ("RestartPauseButton", paused, null);
		Press ("ResumeButton", paused, null);
		Label ("MessageComplete", complete);
		Press ("MenuCompleteButton", complete, null);
		Press ("RestartCompleteButton", complete, null);
		Press ("NextButton", complete, null);
		Press ("RateUsButton", complete, ui.RateUs);
		Label ("MessageFailed", failed);
		Press ("MenuFailedButton", failed, null);
		Press ("RestartFailedButton", failed, null);
		Make ("Map");
		ui.CompleteMsg = Texts ("Complete ", 10);
		ui.FailedMsg = Texts ("Failed ", 11);
		ui.ObjectiveMsg = Texts ("Objective message ", 10);
		ui.RateUsLink = "rate-us-link";

		// These panels start inactive. Their buttons are children, so they are inactive in the
		// hierarchy too.
		t [94] = Make ("Instruction", canvas, false);
		Press ("InstructionOkButton", t [94], gm.HideInstuction);
		t [97] = Make ("VideoOffer", canvas, false);
		Press ("WatchVideoButton", t [97], gm.WatchVideo);
		Press ("CloseVideoButton", t [97], gm.CloseWatchVideo);
		t [27] = Make ("TimerPanel", canvas, false);
		t [24] = Label ("Timer", t [27]).gameObject;
		t [33] = Make ("BombPanel", canvas, false);
		t [35] = Meter ("BombMeter", t [33]);
		t [36] = Label ("Speed", t [33]).gameObject;
		t [58] = Make ("WitnessPanel", canvas, false);
		t [59] = Meter ("WitnessMeter", t [58]);
		t [74] = Make ("HackPanel", canvas, false);
		t [75] = Meter ("HackBar", t [74]);
		t [93] = Meter ("ParkProgress", canvas, false);
		t [81] = Make ("JumpHint", canvas);
		t [81].AddComponent<Animator> ().enabled = false;
		t [90] = Make ("Minimap", canvas);
		// The image exists but is disabled, so it draws nothing until enabled.
		Meter ("FadeImage", canvas).GetComponent<Image> ().enabled = false;
		Meter ("BGElectric", canvas);

		GameObject runner = At (Make ("Runner"), 40, 0, 0);
		runner.AddComponent<Animator> ();
		runner.AddComponent<NavMeshAgent> ();
		At (Make ("Run Path"), 80, 0, 0);
		// The zone sits at x 30 between the runner at 40 and its path at 80. The runner is the
		// zone's only mission object.
		At (Zone ("InEyes", "InEyes"), 30, 0, 0).GetComponent<CollisionManager> ().MissionObjects = new[] { runner };
		Zone ("DisableCam", "DisableCam").AddComponent<AudioSource> ().enabled = false;
		GameObject garage = Make ("Garage");
		garage.AddComponent<Animator> ().enabled = false;
		Zone ("GarageDoor", "GarageDoor", garage);
		// With no parent given, Zone puts the trigger under the shared Zones object.
		t [1] = Zone ("VanSpot", "Parked", null, false);
		t [5] = At (Zone ("DropSpot", "Parked", null, false), 50, 0, 0);
		t [6] = At (Zone ("LimoSpot", "Parked", null, false), 60, 0, 0);
		t [6].AddComponent<AudioSource> ().enabled = false;
		t [9] = Zone ("Sunny2Spot", "Parked", null, false);
		t [14] = Zone ("Sunny1Spot", "Parked", null, false);
		t [19] = Zone ("Sunny3Spot", "Parked", null, false);
		t [25] = At (Zone ("RacerSpot", "Parked"), 70, 0, 0);
		Make ("Female_Limo");
		Make ("Female_Racer");
		Make ("Chest1");
		t [39] = Make ("BombSite1", null, false);
		Zone ("LookAt", "LookAt", t [39]);
		t [43] = Make ("BombSite2", null, false);
		Zone ("LookAt2", "LookAt2", t [43]);
		// Both hack zones get the DisableCam tag, a MeshRenderer and one security camera as their
		// only mission object, e.g. "ComputerScanCamera".
		foreach (string hack in new[] { "ComputerScan", "CamerasDisable" }) {
			GameObject zone = Zone (hack, "DisableCam");
			zone.AddComponent<MeshRenderer> ();
			zone.GetComponent<CollisionManager> ().MissionObjects = new[] { SecurityCamera (hack + "Camera") };
		}
		Zone ("FinalDoor", "DisableCam");
		t [60] = At (Make ("Hideout"), 0, 0, 200);
		t [67] = At (Make ("Outside"), 0, 0, 300);
		// Slot 62 holds the on-foot player itself.
		t [62] = player;
		// Both cops are named Thula and start inactive, 60 and 80 units behind the origin on z.
		t [49] = Cop (-60);
		t [68] = Cop (-80);
		t [71] = Make ("Rings", null, false);
		// Ring1 to Ring5 are active themselves but start hidden, because their parent Rings is
		// inactive.
		for (int i = 1; i <= 5; i++)
			Zone ("Ring" + i, "Ring", t [71]);
		t [72] = Zone ("End", "End", null, false);
		t [42] = Make ("Blast1", null, false);
		t [42].AddComponent<Animator> ();
		t [48] = Make ("Blast2", null, false);
		t [48].AddComponent<Animator> ();
		t [91] = Make ("WitnessTalk");
		t [91].AddComponent<AudioSource> ();
		t [92] = Make ("WitnessAgree");
		t [92].AddComponent<AudioSource> ().enabled = false;

		GameObject path = Make ("Path1");
		// Three waypoints under Path1, which every Traffic car below is given as its path.
		At (Make ("W1", path), 0, 0, 40);
		At (Make ("W2", path), 40, 0, 40);
		At (Make ("W3", path), 40, 0, 80);
		// TrafficA starts inactive and TrafficB active. Traffic1 and Traffic2 are made under
		// TrafficA, so they start hidden with it.
		GameObject areaA = Make ("TrafficA", null, false), areaB = Make ("TrafficB");
		Car ("Traffic1", 0, path, areaA);
		Car ("Traffic2", 10, path, areaA);
		TrafficActivator activator = Trigger ("TrafficArea", "Untagged").AddComponent<TrafficActivator> ();
		activator.TrafficofArea = areaA;
		activator.OtherAreas = new[] { areaB };

		// Car returns the body, not the root, so the headlight is a child of the bus body.
		GameObject bus = Car ("Bus", 0);
		GameObject headlight = Make ("Headlight", bus);
		headlight.AddComponent<customlights> ();
		headlight.AddComponent<LensFlare> ();
		Car ("Van", 5);
		Car ("Luxary", 10);
		GameObject sunny1 = Car ("Sunny1", 15, path), sunny2 = Car ("Sunny2", 20, path);
		Car ("Sunny3", 25, path);
		// The markers ride on the Sunny1 and Sunny2 bodies, hidden at first.
		t [26] = Make ("RacerMarker", sunny1, false);
		t [83] = Make ("RacerMarker2", sunny2, false);
		// Sunny1's body has the marker on Sunny2 as its mission object.
		sunny1.AddComponent<CollisionManager> ().MissionObjects = new[] { t [83] };
		sunny2.AddComponent<CollisionManager> ();
		Car ("Getaway", 30);
		Car ("WitnessCar", 35);
		// Car returns the body, so walking up to the parent stores the inactive RhinoRoot, which
		// holds the agent.
		t [70] = Car ("Rhino", 40, null, null, false).transform.parent.gameObject;
		Make ("arrowRed", Make ("ArrowHolder", Make ("Arrows"))).AddComponent<rotate> ();

		// The camera is a child of CameraPivot, and CameraMove is given that pivot as its target.
		GameObject view = Make ("MainCamera", Make ("CameraPivot"), true, "MainCamera");
		view.AddComponent<Camera> ();
		view.AddComponent<RCC_Camera> ();
		CameraMove move = view.AddComponent<CameraMove> ();
		move.target = view.transform.parent;
		move.pinchSpeed = 1f;
		Make ("MapCamera").AddComponent<FollowTarget> ();
		Make ("PlayerPointer").AddComponent<LookAtPlayer> ();
		Audio (view);

		// No StartActive index is filled above, so the list only decides the generic targets, e.g.
		// Target4 starts active and Target0 inactive.
		for (int i = 0; i < t.Length; i++) {
			if (t [i] == null)
				t [i] = Make ("Target" + i, targets, System.Array.IndexOf (StartActive, i) >= 0);
		}
		gm.MissionTargets = t;
	}

	// The generic targets that a level hides before it shows them again.
	static readonly int[] StartActive = { 4, 8, 13, 18, 23, 31, 38, 47, 54, 77, 85, 86, 87, 88, 89, 100, 101, 102, 103 };

	static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		// A child starts where its parent is.
		if (parent) {
			g.transform.parent = parent.transform;
			g.transform.position = parent.transform.position;
		}
		// This is the object's own flag. A child made active under an inactive parent is still
		// inactive in the hierarchy, as with the rings.
		g.SetActive (active);
		return g;
	}

	static GameObject At (GameObject g, float x, float y, float z)
	{
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}

	static string[] Texts (string prefix, int count)
	{
		string[] texts = new string[count];
		// E.g. Texts("Failed ", 3) gives "Failed 0", "Failed 1", "Failed 2".
		for (int i = 0; i < count; i++)
			texts [i] = prefix + i;
		return texts;
	}

	// A button wired as the inspector would; UIManager wires the ones it finds by name itself.
	static GameObject Press (string name, GameObject parent, UnityAction action, bool active = true)
	{
		GameObject g = Make (name, parent, active);
		Button button = g.AddComponent<Button> ();
		// A null action adds no listener, so clicking that button does nothing unless something
		// else wires it.
		if (action != null)
			button.onClick.AddListener (action);
		return g;
	}

	static Text Label (string name, GameObject parent)
	{
		return Make (name, parent).AddComponent<Text> ();
	}

	// An image an animation fills, empty at the start.
	static GameObject Meter (string name, GameObject parent, bool active = true)
	{
		GameObject g = Make (name, parent, active);
		// The Animator starts disabled and the fill at 0, so the meter shows nothing until one of
		// them is changed.
		g.AddComponent<Animator> ().enabled = false;
		g.AddComponent<Image> ().fillAmount = 0f;
		return g;
	}

	static GameObject Trigger (string name, string tag, GameObject parent = null, bool active = true)
	{
		GameObject g = Make (name, parent, active, tag);
		g.AddComponent<BoxCollider> ().isTrigger = true;
		return g;
	}

	// A mission zone: a trigger that CollisionManager reads by its name and tag. It needs a parent,
	// which CollisionManager takes for a car when the player stands in it.
	static GameObject Zone (string name, string tag, GameObject parent = null, bool active = true)
	{
		// The first zone without a parent makes Zones, and later ones find it by name.
		GameObject g = Trigger (name, tag, parent ?? GameObject.Find ("Zones") ?? Make ("Zones"), active);
		g.AddComponent<CollisionManager> ();
		return g;
	}

	static GameObject SecurityCamera (string name)
	{
		GameObject g = Make (name);
		g.AddComponent<Animator> ();
		g.AddComponent<BoxCollider> ();
		return g;
	}

	static GameObject Cop (float z)
	{
		// Inactive at (0, 0, z). Its agent is faster than the traffic cars' 10.
		GameObject cop = At (Make ("Thula", null, false), 0, 0, z);
		cop.AddComponent<BoxCollider> ();
		NavMeshAgent agent = cop.AddComponent<NavMeshAgent> ();
		agent.speed = 12f;
		// No Path is set, unlike Traffic on path cars.
		cop.AddComponent<Traffic> ().Vehicle = agent;
		return cop;
	}

	// A car: a parent with its agent (and Traffic on a path), the body, its entry trigger, a wheel
	// and the trigger that holds traffic behind it.
	static GameObject Car (string name, float x, GameObject path = null, GameObject parent = null, bool active = true)
	{
		// Every car root stands at z 20, spaced along x, e.g. Van at (5, 0, 20).
		GameObject root = At (Make (name + "Root", parent, active), x, 0, 20);
		NavMeshAgent agent = root.AddComponent<NavMeshAgent> ();
		agent.speed = 10f;
		// Only cars given a path get Traffic. The others just carry the agent.
		if (path) {
			Traffic traffic = root.AddComponent<Traffic> ();
			traffic.Path = path;
			traffic.Vehicle = agent;
		}
		// The body starts at its root's position, since the root was placed before the body was
		// made.
		GameObject body = Make (name, root, true, "TrafficCar");
		body.AddComponent<BoxCollider> ();
		// Engine.Frame only moves non-kinematic bodies by their velocity, so this body moves only
		// with its root.
		body.AddComponent<Rigidbody> ().isKinematic = true;
		body.AddComponent<RCC_CarControllerV3> ().enabled = false;
		// The entry zone is tagged Enter and parented to the body, which is the car that
		// CollisionManager takes.
		Zone (name + "Entry", "Enter", body);
		GameObject wheel = Make (name + "Wheel", Make ("Wheels", body));
		wheel.AddComponent<RCC_WheelCollider> ().enabled = false;
		wheel.AddComponent<WheelsCustomRotate> ();
		Trigger (name + "Stop", "TrafficStop", body).AddComponent<TrafficStop> ();
		return body;
	}

	static void Audio (GameObject listener)
	{
		AudioManager audio = Make ("AudioManager").AddComponent<AudioManager> ();
		// The listener goes on the given camera object. The music source is made on its own
		// object.
		audio.SoundListener = new[] { listener.AddComponent<AudioListener> () };
		audio.BGMusic = new[] { Make ("Music").AddComponent<AudioSource> () };
	}
}
