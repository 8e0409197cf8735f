/*
 * Orbits this object around a target from touch, scroll and pinch input. Update reads only the
 * first touch while it lies in the touch area: horizontal drag builds a drift term x1, clamped to
 * [-5, 5], and vertical drag moves pitch y directly. LateUpdate then eases x1 back to zero when no
 * drag is active, advances yaw x every frame, applies zoom, clamps distance and pitch, and places
 * the object behind the target. Start also stores an accelerometer calibration that
 * getAccelerometer applies.
 */
using System;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class camRot : MonoBehaviour
{		
	public Transform target;
	public float distanceMin = 10f;
	public float distanceMax = 15f;
	float distanceInitial = 12.5f;
	public float scrollSpeed = 1f;
	public float xSpeed = 250f;
	public float ySpeed = 120f; 			
	public int yMinLimit = -40;	
	public int yMaxLimit = 80;  
	float x = 112.73439f;
	float y = 486.6357f;		

	float distanceCurrent;
	Rect TouchArea;
	Vector2 startPos;
	bool move;
	float x1;
	bool right;
	bool left;
	bool upperRight;
	bool upperLeft;
	Matrix4x4 calibrationMatrix;
	
	public void Start () 
	{
		// Screen y runs upward from the bottom, so this rect covers the upper 80% of the screen;
		// touches in the bottom fifth are ignored.
		TouchArea = new Rect(Screen.width * 0, Screen.height * 0.2f, Screen.width, Screen.height * 0.8f);
		calibrateAccelerometer();
		
		// Yaw and pitch are read from the current rotation, replacing the field initial values.
		var angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		distanceCurrent = distanceInitial;

		if (GetComponent<Rigidbody>()) GetComponent<Rigidbody>().freezeRotation = true;
	}
	
	public void Update()
	{
 		if(Input.touchCount > 0 && TouchArea.Contains(Input.touches[0].position))
 		{
 			var touch = Input.touches[0];
 			var phase = touch.phase;

			switch(phase)
			{
			case TouchPhase.Began:
				startPos = touch.position;
				move = false;
				break;
			case TouchPhase.Moved:
				move = true;
				if(Mathf.Sign(touch.position.x - startPos.x) > 0)
				{
				// The offset is measured from where the touch began, not from the last frame, so
				// x1 keeps growing while the finger stays away; 180 px right adds 2, scaled by
				// about 0.17 at 60 fps.
				x1 = Mathf.Lerp(x1, x1 + ((touch.position.x - startPos.x) / 90), Time.deltaTime * 10);
				right = true;
				left = false;
				}
				else if(Mathf.Sign(touch.position.x - startPos.x) < 0)
				{
				x1 = Mathf.Lerp(x1, x1 + ((touch.position.x - startPos.x) / 90), Time.deltaTime * 10);
				left = true;
				right = false;
				}
					
						
				if(Mathf.Sign(touch.position.y - startPos.y) > 0)
				{
				// Pitch falls as the finger moves up; at 60 fps the factor deltaTime * 40 is about
				// 0.67, and Mathf.Lerp caps it at 1 on slower frames.
				y = Mathf.Lerp(y, y - ((touch.position.y - startPos.y) / 90), Time.deltaTime * 40);
				upperRight = true;
				upperLeft = false;
				}
				else if(Mathf.Sign(touch.position.y - startPos.y) < 0)
				{	
				y = Mathf.Lerp(y, y - ((touch.position.y - startPos.y) / 90), Time.deltaTime * 40);
				upperLeft = true;
				upperRight = false;
				}
				break;
			case TouchPhase.Stationary:
				move = false;
				break;
			case TouchPhase.Ended:
				move = false;
				break;
			}
		}
		else
			move = false;
		
		x1 = Mathf.Clamp(x1, -5 ,5);
	}
	
	public void LateUpdate() 
	{
		// Without an active drag, x1 decays toward 0, so yaw returns to the constant 0.2 step.
		if(!move)
		x1 = Mathf.Lerp(x1, 0, Time.deltaTime * 2);
		
		if(target) 
		{
		//Camera Rotation Snippet
		
			if(right)
			x = Mathf.Lerp(x, x + (0.2f) + x1, Time.deltaTime * 40);
			else if (left)
			x = Mathf.Lerp(x, x -(0.2f) + x1, Time.deltaTime * 40);
			else 
			x = Mathf.Lerp(x, x - (0.2f) + x1, Time.deltaTime * 40);
			
		//Camera Zoom Snippet
		
		distanceCurrent -= Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;
		
		// Zoom compares finger separation now with last frame's; spreading fingers from 200 to 220
		// px sets the target distance 10 closer.
		if(Input.touchCount > 1)
		{
		var Touch0 = Input.GetTouch(0);
		var Touch1 = Input.GetTouch(1);
		Vector2 curVec = Touch0.position - Touch1.position;
		Vector2 prevVec = (Touch0.position - Touch0.deltaPosition) - (Touch1.position - Touch1.deltaPosition);
		distanceCurrent = Mathf.Lerp(distanceCurrent, distanceCurrent - ((curVec.magnitude - prevVec.magnitude) / 2), Time.deltaTime * 10);						
		}
		
		distanceCurrent = Mathf.Clamp(distanceCurrent, distanceMin, distanceMax);
		
		
		y = ClampAngle(y, yMinLimit, yMaxLimit);
		
		var rotation = Quaternion.Euler(y, x, 0);
		// Offsetting along the rotated -Z axis leaves the target straight ahead of the object.
		var position = rotation * new Vector3(0f, 0f, -distanceCurrent) + target.position;
		
		transform.rotation = rotation;
		transform.position = position;

		
		
		}
		
	}

		/// <summary>
		/// Wraps an angle past ±180 by 360 once, so 350 reads as -10, before the clamp to
		/// [min, max].
		/// </summary>
		public static float ClampAngle (float angle, float min, float max) 
	{
		// Only one wrap is done: 600 becomes 240, which then clamps to max.
		if (angle < -180)
			angle += 360;
		if (angle > 180)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	

// calibrates the accelerometer of your device for the current rotation
public void calibrateAccelerometer()
	{
		// "forward" in the input calibration is the current direction of the screen
		Vector3 forward = Input.acceleration;
		// The inverse of this fixed-axis-to-current-reading rotation is what getAccelerometer
		// applies to later readings.
		Quaternion baseOrientationCorrection =
			Quaternion.FromToRotation (new Vector3 (352.1544f, 0, 0), forward);
		Matrix4x4 matrix = Matrix4x4.TRS (Vector3.zero,
			baseOrientationCorrection, new Vector3(1, 1, 1));
		calibrationMatrix = matrix.inverse;
	}

public Vector3 getAccelerometer(Vector3 accelerator)
	{
		return calibrationMatrix.MultiplyVector(accelerator);
	}
}
