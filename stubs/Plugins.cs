// Stand-ins for Realistic Car Controller (RCC_*) and Control Freak 2, and the Unity namespaces the
// scripts import without using: only the members the scripts call. No car physics.
using System;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	// km/h, from the Rigidbody's velocity.
	public float speed {
		get { return GetComponent<Rigidbody> () ? (float)Math.Round (GetComponent<Rigidbody> ().velocity.magnitude * 3.6f, 2) : 0f; }
	}
}

public class RCC_Settings
{
	public static RCC_Settings instance = new RCC_Settings ();

	public bool useSteeringWheelForSteering;
}

public class RCC_WheelCollider : MonoBehaviour
{
}

public class RCC_Camera : MonoBehaviour
{
	public float distance = 6f;
	public float height = 2f;
}

namespace ControlFreak2
{
	public static class CF2Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Input.GetKeyDown (key);
		}
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
}
