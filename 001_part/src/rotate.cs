/*
 * Spins its object a fixed number of degrees per frame. In the Gameplay scene the checks run in
 * order, and the first match wins: a grandparent name containing Bus turns X by 5, its own name
 * containing arrowRed turns Y by 2, a grandparent containing HashBack turns X by 5, and anything
 * else turns Z by 1. In any other scene it turns Z by -4.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (Application.loadedLevelName=="Gameplay") {
			if (transform.parent.parent.name.Contains ("Bus")) {
				transform.Rotate (5, 0, 0);
				return;
			} else if (transform.name.Contains ("arrowRed")) {
				transform.Rotate (0, 2, 0);
				return;
			} else if (transform.parent.parent.name.Contains("HashBack")) {
				transform.Rotate (5, 0, 0);
				return;
			} else {
				transform.Rotate (0, 0, 1);
			}

		} else {
			transform.Rotate (0, 0, -4);
		}

	}
}
