/*
 * Loads the scene named MainMenu five seconds after this object starts.
 */
using UnityEngine;

public class Redirect : MonoBehaviour {

    void Start()
    {
        Invoke("LoadMenu", 5);
    }
	void LoadMenu () {
        Application.LoadLevel("MainMenu");
    }
}
