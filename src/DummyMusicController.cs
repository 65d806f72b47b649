/*
 * Passes volume slider values to the persistent MusicController, which Start finds by object name,
 * so scene UI can reach an object that lives across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DummyMusicController : MonoBehaviour {

	private MusicController musicController;

	void Start () {
		musicController = GameObject.Find ("MusicController").GetComponent<MusicController> ();
	}
	
	public void SetMasterLevel (float sliderValue)
    {
		musicController.SetMasterLevel (sliderValue);
	}

	public void SetMusicLevel (float sliderValue)
    {
		musicController.SetMusicLevel (sliderValue);
	}

	public void SetEffectsLevel (float sliderValue)
    {
		musicController.SetEffectsLevel (sliderValue);
	}
}
