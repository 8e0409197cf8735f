/*
 * Checks world behaviour outside the missions: traffic and its stops, the gameplay and menu
 * cameras, the map camera and pointer, and spinning or lit props. Each test reaches its scene
 * through Play's splash, menu and GetIn steps, then compares transforms, component fields and
 * printed text after timed waits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests : Play
{
	[Fact]
	public void TrafficComesOnInItsAreaAndLoopsItsPathsWaypoints ()
	{
		// Traffic stays hidden until TrafficArea is entered, and only Traffic1 comes on, not
		// TrafficB.
		Level (2);
		Assert.False (Active ("Traffic1"));
		Run ("enter TrafficArea", "wait 0.1");
		Assert.True (Active ("Traffic1"));
		Assert.False (Active ("TrafficB"));
		Traffic traffic = Get ("Traffic1Root").GetComponent<Traffic> ();
		// Sampling current every 0.1 s for 20 s and keeping only changes gives the waypoint order.
		// The sequence 0, 1, 2, 0, 1 means three waypoints that wrap back to the first.
		List<int> reached = new List<int> { traffic.current };
		for (int i = 0; i < 200; i++) {
			Run ("wait 0.1");
			if (reached.Last () != traffic.current)
				reached.Add (traffic.current);
		}
		Assert.Equal (new[] { 0, 1, 2, 0, 1 }, reached.Take (5));
	}

	[Fact]
	public void TrafficStopHoldsACarBehindThePlayerAndTheCarBehindItThenLetsThemGo ()
	{
		Level (2);
		Run ("enter TrafficArea", "wait 0.1");
		GetIn ("Bus");
		// Traffic1's stop is entered with BusStop and Traffic2's with Traffic1Stop. Both agents
		// stop, and leaving BusStop frees them both.
		Run ("enter Traffic1Stop BusStop", "wait 0.1", "enter Traffic2Stop Traffic1Stop", "wait 0.1");
		NavMeshAgent first = Get ("Traffic1Root").GetComponent<NavMeshAgent> (), second = Get ("Traffic2Root").GetComponent<NavMeshAgent> ();
		Vector3 held = second.transform.position;
		Run ("wait 1");
		Assert.True (first.isStopped && second.isStopped);
		Assert.Equal (held, second.transform.position);
		Run ("leave Traffic1Stop BusStop", "wait 0.1");
		Assert.False (first.isStopped || second.isStopped);
		Run ("wait 0.5");
		Assert.NotEqual (held, second.transform.position);
	}

	[Fact]
	public void CameraMoveTurnsOnARightHalfDragAndPinchesCloser ()
	{
		Level (2);
		Transform pivot = Get ("CameraPivot").transform;
		// A drag at x 100 leaves the pivot untouched, while the same drag at x 1000 turns it to a
		// yaw of 30 to 80 and a pitch of 9 to 10.
		Run ("finger 100 300 10 0 Moved", "wait 0.5");
		Assert.Equal (Quaternion.identity, pivot.localRotation);
		Run ("finger 1000 300 10 0 Moved", "wait 1");
		Assert.InRange (pivot.localEulerAngles.y, 30f, 80f);
		Assert.InRange (pivot.localEulerAngles.x, 9f, 10f);
		// Two fingers 100 apart, each moving 10 toward the other, pull the camera in below
		// distance 1.5.
		Run ("finger 1000 300 10 0 Moved", "finger 1100 300 -10 0 Moved", "wait 0.05");
		Assert.True (Get ("MainCamera").GetComponent<CameraMove> ().distance < 1.5f);
	}

	[Fact]
	public void MenuCamerasKeepTheirPlaceSwipeDriftZoomCalibrateAndOrbitUntilChanged ()
	{
		// With tilt (0, 0, -1), the menu camera starts at pitch 15, yaw about 200 and 12.5 from
		// the car, then drifts more than 5 degrees in a second.
		Run ("tilt 0 0 -1", "wait 8.1");
		Transform view = Get ("MenuCamera").transform, car = Get ("MenuCar").transform;
		Assert.InRange (view.eulerAngles.x, 14.9f, 15.1f);
		Assert.InRange (view.eulerAngles.y, 199f, 200f);
		Assert.InRange (Vector3.Distance (view.position, car.position), 12.4f, 12.6f);
		float yaw = view.eulerAngles.y;
		Run ("wait 1");
		Assert.True (view.eulerAngles.y < yaw - 5);
		yaw = view.eulerAngles.y;
		// A right swipe turns it back. Fingers at 600 and 800 moving apart set the distance to 10,
		// and a scroll of -1 sets it to 15.
		Run ("finger 600 400 0 0 Began", "wait 0.02", "finger 700 400 100 0 Moved", "wait 0.5");
		Assert.True (view.eulerAngles.y > yaw + 5);
		Run ("finger 600 400 -50 0 Moved", "finger 800 400 50 0 Moved", "wait 0.5");
		Assert.InRange (Vector3.Distance (view.position, car.position), 9.9f, 10.1f);
		Run ("axis Mouse ScrollWheel -1", "wait 0.2");
		Assert.InRange (Vector3.Distance (view.position, car.position), 14.9f, 15.1f);
		// A reading of (0, 0, -1) calibrates to an x of about 1, and a pitch of -10 set before
		// Start reads back as 350.
		Vector3 level = Get ("MenuCamera").GetComponent<camRot> ().getAccelerometer (new Vector3 (0, 0, -1));
		Assert.InRange (level.x, 0.99f, 1.01f);
		view.eulerAngles = new Vector3 (-10, 200, 0);
		Get ("MenuCamera").GetComponent<camRot> ().Start ();
		Run ("wait 0.1");
		Assert.InRange (view.eulerAngles.x, 349.9f, 350.1f);

		Transform orbit = Get ("OrbitCamera").transform;
		// Mouse X of 2 swings the orbit into 1 to 90 degrees at distance 10. At 0.3, each 0.0167 s
		// step adds 1.5 degrees, and CameraButton stops the orbit.
		Run ("axis Mouse X 2", "wait 0.1");
		Assert.InRange (orbit.eulerAngles.y, 1f, 90f);
		Assert.InRange (Vector3.Distance (orbit.position, car.position), 9.9f, 10.1f);
		Run ("axis Mouse X 0.3", "wait 0.1");
		for (int frame = 0; frame < 2; frame++) {
			yaw = orbit.eulerAngles.y;
			Run ("wait 0.0167");
			Assert.InRange (orbit.eulerAngles.y - yaw, 1.49f, 1.51f);
		}
		Run ("click CameraButton", "wait 0.1");
		yaw = orbit.eulerAngles.y;
		Run ("wait 0.1");
		Assert.Equal (yaw, orbit.eulerAngles.y);
	}

	[Fact]
	public void FollowTargetAndLookAtPlayerKeepToThePlayerAndFindItAgain ()
	{
		Level (9);
		// The map camera sits 7.5 above the player or the car being driven. The pointer's yaw is
		// 90 after a move along +x and 180 after one along -z.
		Run ("move Player 10 0 0", "wait 0.1");
		Assert.Equal (new Vector3 (10, 7.5f, 0), Get ("MapCamera").transform.position);
		Assert.InRange (Get ("PlayerPointer").transform.eulerAngles.y, 89.9f, 90.1f);
		GetIn ("Van");
		Assert.Equal (Get ("Van").transform.position + new Vector3 (0, 7.5f, 0), Get ("MapCamera").transform.position);
		Run ("click ExitCarButton", "move Player 0 0 -10", "wait 0.1");
		Assert.Equal (FollowTarget.instance.target, Get ("Player").transform);
		Assert.InRange (Get ("PlayerPointer").transform.eulerAngles.y, 179.9f, 180.1f);
		// Once ComputerScan hides the player, the map camera keeps its last place and no
		// NullReferenceException is printed.
		Run ("enter ComputerScan", "wait 1");
		Assert.False (Active ("Player"));
		Assert.Equal (new Vector3 (0, 7.5f, -10), Get ("MapCamera").transform.position);
		Assert.DoesNotContain ("NullReferenceException", Printed);
	}

	[Fact]
	public void WheelsSpinByTheirCarsSpeedArrowsAndPropsRotateAndLightsTakeTheirBrightness ()
	{
		Level (2);
		Run ("enter TrafficArea", "wait 0.1");
		// Traffic wheels turn within 0.02 s. The bus wheel, after driving at 36 and getting out,
		// reads 350, which is -10 degrees.
		Transform wheel = Get ("Traffic1Wheel").transform;
		float spin = wheel.localEulerAngles.x;
		Run ("wait 0.02");
		Assert.NotEqual (spin, wheel.localEulerAngles.x);
		GetIn ("Bus");
		Run ("drive 36", "click ExitCarButton");
		Transform busWheel = Get ("BusWheel").transform;
		Run ("wait 0.02");
		Assert.InRange (busWheel.localEulerAngles.x, 349.9f, 350.1f);
		// The red arrow turns 2 degrees per 0.02 s, and the headlight takes brightness 0.5 from a
		// Lighting message.
		Transform arrow = Get ("arrowRed").transform;
		spin = arrow.localEulerAngles.y;
		Run ("wait 0.02");
		Assert.InRange (arrow.localEulerAngles.y - spin, 1.9f, 2.1f);
		Run ("send Headlight Lighting 0.5");
		Assert.Equal (0.5f, Get ("Headlight").GetComponent<LensFlare> ().brightness);
		// In the pause menu the prop turns 4 degrees back in z per 0.02 s, and adding 360 before
		// the modulo keeps the wrap past 0 positive.
		Run ("click GameplayPauseButton", "click MenuPauseButton", "wait 0.1");
		Transform prop = Get ("Prop").transform;
		spin = prop.localEulerAngles.z;
		Run ("wait 0.02");
		Assert.InRange ((spin - prop.localEulerAngles.z + 360) % 360, 3.9f, 4.1f);
	}
}
