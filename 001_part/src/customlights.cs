using UnityEngine;

public class customlights : MonoBehaviour
{
	RCC_CarControllerV3 carController;
	LensFlare _light;


	// Use this for initialization
	void Start ()
	{
		carController = GetComponentInParent <RCC_CarControllerV3> ();
		_light = GetComponent <LensFlare> ();

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void Lighting (float input)
	{
		// The input becomes the flare brightness as it is, with no clamping.
		_light.brightness = input;
	}
}
