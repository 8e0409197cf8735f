// Stand-in for Unity's UI (Text, Image, Button), events (UnityEvent) and navigation (NavMeshAgent):
// only the members the game's scripts call, plus the press the host gives a button.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			listeners.Add (call);
		}

		// The host's press: every listener, in the order added.
		public void Invoke ()
		{
			foreach (UnityAction call in listeners.ToArray ())
				call ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1f;

		public Sprite sprite;

		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp (value, 0f, 1f); }
		}
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}

namespace UnityEngine.AI
{
	// Moves its transform straight toward the destination at speed; no navigation mesh.
	public class NavMeshAgent : Behaviour
	{
		Vector3? destination;

		public float speed = 3.5f;
		public bool isStopped;
		public Vector3 velocity { get; private set; }

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			return true;
		}

		internal void Move (float deltaTime)
		{
			Vector3 toGo = destination.HasValue ? destination.Value - transform.position : Vector3.zero;
			velocity = isStopped || toGo.magnitude < 0.01f ? Vector3.zero : toGo.normalized * speed;
			if (velocity.magnitude > 0)
				transform.position += toGo.magnitude <= speed * deltaTime ? toGo : velocity * deltaTime;
		}
	}
}
