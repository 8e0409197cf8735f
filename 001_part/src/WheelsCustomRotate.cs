/*
 * Spins a wheel about its local X axis each frame from a parent's velocity. With a NavMeshAgent
 * among the parents it turns |vx| + |vz| degrees, so velocity (-2, 0, 3) gives 5. While
 * Controls[0] is active it also turns -(vz + vx) from the grandparent's Rigidbody, which is
 * signed, so both can apply in one frame.
 */
using UnityEngine;


public class WheelsCustomRotate : MonoBehaviour
{
	float speed;
	float speed1;
	float speed2;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
			if (transform.GetComponentInParent <UnityEngine.AI.NavMeshAgent> ()) {
				speed1 = transform.GetComponentInParent <UnityEngine.AI.NavMeshAgent> ().velocity.x;
				speed2 = transform.GetComponentInParent <UnityEngine.AI.NavMeshAgent> ().velocity.z;
				if (speed1 < 0) {
					speed1 = speed1 * -1;
				}
				if (speed2 < 0) {
					speed2 = speed2 * -1;
				}

				speed = speed1 + speed2;		

				transform.Rotate (1 * speed, 0, 0);
		}

		if (GameManager.instance.Controls [0].activeInHierarchy) {

			speed1 = transform.parent.parent.GetComponent <Rigidbody> ().velocity.z;
			speed2 = transform.parent.parent.GetComponent <Rigidbody> ().velocity.x;
			speed = speed1 + speed2;
			speed = speed * -1;
			transform.Rotate (1 * speed, 0, 0);
		}


	}
}
