using UnityEngine;

public class AAA : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Opens the scene at build index 1 three seconds after this scene starts.
		Invoke ("Up", 3f);
	}
	
	void Up () {
		
		Application.LoadLevel (1);
	}
	
}
