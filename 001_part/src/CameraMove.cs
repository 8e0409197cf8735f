/*
 * Orbits the camera around a target by rotating the target and placing this transform behind it.
 * Input comes from a one-finger drag on the right half of the screen, a two-finger pinch and the
 * scroll wheel. Update clamps angles and distance, then eases the target toward the new rotation.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CameraMove : MonoBehaviour
{
	public Transform target;
	public float distance = 1.5f;

	public int cameraSpeed = 5;
	
	public float xSpeed = 175.0f;
	public float ySpeed = 75.0f;
	
	public int xMinLimit = 10;
	public int xMaxLimit = 80;
	
	public int yMinLimit = 10;
	public int yMaxLimit = 80;

	public float minDistance = 0.5f;
	public float maxDistance = 1.5f;

	public float pinchSpeed;
	private float lastDist;
	private float curDist;

	private float x = 0.0f;
	private float y = 0.0f;
	private  Touch touch;

	void Start ()
	{
		var euler = target.localEulerAngles;
		x = euler.y;
		y = euler.x;
	
		if (GetComponent<Rigidbody> ())
			GetComponent<Rigidbody> ().freezeRotation = true;
	}

	void Update ()
	{
	
		if (target && GetComponent<Camera> ()) {
			{
		
				// Scroll scales distance by itself: 1.5 with a scroll of 0.1 becomes 1.65, then
				// the clamp returns it to 1.5.
				distance += Input.GetAxis ("Mouse ScrollWheel") * distance;
				distance = Mathf.Clamp (distance, minDistance, maxDistance);  
			}

			if (Input.touchCount == 1) 
			{
				if (Input.GetTouch (0).phase == TouchPhase.Moved) {
	             	touch = Input.GetTouch (0);
	
					if (touch.position.x > Screen.width / 2) {
						x += touch.deltaPosition.x * xSpeed * 0.02f;
						y -= touch.deltaPosition.y * ySpeed * 0.02f;
					}
				}
			}

			// touch keeps the last one-finger move, so pinch and placement run only while that
			// stored position is on the right half; before any touch its x is 0.
			if(touch.position.x > Screen.width/2)
			{
				if (Input.touchCount > 1)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Moved
					    || Input.GetTouch(1).phase == TouchPhase.Moved)
					{
						var t1 = Input.GetTouch(0);
						var t2 = Input.GetTouch(1);
						curDist = Vector2.Distance(t1.position, t2.position);
						// Spreading the fingers adds and pinching subtracts the gap between the
						// two finger deltas, times pinchSpeed over 10.
						if (curDist > lastDist)
						{
							distance += Vector2.Distance(t1.deltaPosition, t2.deltaPosition) * pinchSpeed / 10f;
						}
						else
						{
							distance -= Vector2.Distance(t1.deltaPosition, t2.deltaPosition) * pinchSpeed / 10f;
						}
						lastDist = curDist;
					}
				}

				distance = Mathf.Clamp (distance, minDistance, maxDistance);
				x = ClampAngle (x, xMinLimit, xMaxLimit);
				y = ClampAngle (y, yMinLimit, yMaxLimit);
          
				var rotation = Quaternion.Euler (y, x, 0);
				var position = new Vector3 (0.0f, 0.0f, -distance);
				target.localRotation = Quaternion.Slerp(target.localRotation ,rotation, Time.deltaTime * cameraSpeed);
				// The camera sits distance units behind target along its eased view.
				transform.position = target.rotation * position + target.position;
			}
		}
	}

	static float ClampAngle (float angle, float min, float max)
	{
		// Wraps only one turn past ±360 before clamping to the limits.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
