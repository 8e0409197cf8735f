/*
 * Applies saved audio settings on Awake. The Music key switches every background source on or off,
 * and the Sound key sets the global listener volume to 0 or 1.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using admob;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityStandardAssets.CrossPlatformInput;

public class AudioManager : MonoBehaviour
{
	public AudioListener[] SoundListener;

	public AudioSource[] BGMusic;

	public static AudioManager Instance;

	void Awake ()
	{
		Instance = this;
		CheckAudio ();
	}

	public void CheckAudio ()
	{
		// With no saved key, sources and volume keep their scene state; any nonzero value counts
		// as on.
		if (PlayerPrefs.HasKey ("Music")) {
			if (PlayerPrefs.GetInt ("Music") == 0) {
				foreach (AudioSource playAudio in BGMusic) {
					playAudio.enabled = false;
				}
			} else {
				foreach (AudioSource playAudio in BGMusic) {
					playAudio.enabled = true;
				}

            }
		}


		if (PlayerPrefs.HasKey ("Sound")) {
			if (PlayerPrefs.GetInt ("Sound") == 0) {
				AudioListener.volume = 0;

            } else {
				AudioListener.volume = 1;


            }
		}
	}
}
