/*
 * Owns the game's audio: one object that lives across scenes, switches between menu and game music
 * by scene, and turns volume sliders into decibel values on a shared AudioMixer. Awake keeps a
 * single instance. Each frame Update compares the active scene with the known level and menu
 * names. When the needed track is silent, it starts the sheep ambience and cross-fades using the
 * nested AudioFadeOut and AudioFadeIn coroutines. FadeIn starts its source right away, so
 * isPlaying turns true at once and the same scene does not start the fade again on the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class MusicController : MonoBehaviour
{
    public AudioMixer mixer;
    public AudioSource Menu_Music;
    public AudioSource Game_Music;

    public AudioSource SheepAmbi;

    public AudioSource chime;
    /// <summary>
    /// Starts at 1, so a first effects value of 1 plays no chime.
    /// </summary>
    float last_chime_value = 1f;

    private float maxMusicVol;
    private float maxEffectsVol;

    void Awake()
    {
        mixer.GetFloat("MusicVolume", out maxEffectsVol);
        mixer.GetFloat("MusicVolume", out maxMusicVol);
        // If a second object tagged Music exists, the first one returned is destroyed so that only
        // one is left.
        GameObject[] musicObjects = GameObject.FindGameObjectsWithTag("Music");
        if (musicObjects.Length > 1)
        {
            Destroy(musicObjects[0].gameObject);
        }
        // Keeps this object and its playing sources alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    public GameObject Self;

    void Update()
    {
        // GetSceneByName returns an invalid scene for names that are not loaded, so only the
        // active scene's own name matches.
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Tutorial 1") && Game_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Menu_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Game_Music, 0.5f));
        }

        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Tutorial 2") && Game_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Menu_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Game_Music, 0.5f));
        }

        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Tutorial 3") && Game_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Menu_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Game_Music, 0.5f));
        }

        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Tutorial 4") && Game_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Menu_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Game_Music, 0.5f));
        }


          if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level 1") && Game_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Menu_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Game_Music, 0.5f));
        }

          if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level 2") && Game_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Menu_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Game_Music, 0.5f));
        }

          if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level 3") && Game_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Menu_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Game_Music, 0.5f));
        }

        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level 4") && Game_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Menu_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Game_Music, 0.5f));
        }

        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level 5") && Game_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Menu_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Game_Music, 0.5f));
        }

        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level 5 backup") && Game_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Menu_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Game_Music, 0.5f));
        }

        // The menu fade-in uses 0.3 instead of 0.5, so it rises faster each frame.
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Mainmenu") && Menu_Music.isPlaying == false)
        {
            SheepAmbi.Play(1);
            StartCoroutine(AudioFadeOut.FadeOut(Game_Music, 0.5f));
            StartCoroutine(AudioFadeIn.FadeIn(Menu_Music, 0.3f));
        }

    }

    public void SetMasterLevel(float sliderValue)
    {
        Debug.Log(sliderValue);
        // Log10(0) is negative infinity, so 0 is raised to 0.001, which gives -60 dB.
        if (sliderValue == 0f)
        {
            sliderValue = 0.001f;
        }
        // Turns a linear slider value into decibels: 1 gives 0 dB and 0.5 gives about -6 dB.
        mixer.SetFloat("MasterVolume", Mathf.Log10(sliderValue) * 20);
    }

    public void SetMusicLevel(float sliderValue)
    {
        Debug.Log(sliderValue);
        if (sliderValue == 0f)
        {
            sliderValue = 0.001f;
        }
        mixer.SetFloat("MusicVolume", Mathf.Log10(sliderValue) * 20);
    }

    public void SetEffectsLevel(float sliderValue)
    {
        if (sliderValue == 0f)
        {
            sliderValue = 0.001f;
        }
        mixer.SetFloat("EffectsVolume", Mathf.Log10(sliderValue) * 20);

        // Plays a preview chime at the new level. The value is stored only when the chime starts,
        // so slider moves made while it is playing are skipped until a later change.
        if (last_chime_value != sliderValue)
        {
            if (chime.isPlaying == false)
            {
                chime.volume = sliderValue;
                chime.Play(1);
                last_chime_value = sliderValue;
            }
        }
    }

    public static class AudioFadeOut
    {
        /// <summary>
        /// Lowers the volume by startVolume * deltaTime / FadeTime each frame, reaching 0 in about
        /// FadeTime seconds. It then stops the source and restores startVolume, so the next Play
        /// uses the original level.
        /// </summary>
        public static IEnumerator FadeOut(AudioSource audioSource, float FadeTime)
        {
            float startVolume = audioSource.volume;

            while (audioSource.volume > 0)
            {
                audioSource.volume -= startVolume * Time.deltaTime / FadeTime;

                yield return null;
            }

            audioSource.Stop();
            audioSource.volume = startVolume;
        }
    }

    public static class AudioFadeIn
    {
        /// <summary>
        /// Raises the volume from 0 by 0.1 * deltaTime / FadeTime each frame until it reaches 0.3,
        /// which takes 3 * FadeTime seconds (1.5 s for 0.5), then jumps to 1.
        /// </summary>
        public static IEnumerator FadeIn(AudioSource audioSource, float FadeTime)
        {
            float volumeStep = 0.1f;

            audioSource.volume = 0;
            audioSource.Play();

            while (audioSource.volume < 0.3f)
            {
                audioSource.volume += volumeStep * Time.deltaTime / FadeTime;

                yield return null;
            }
            audioSource.volume = 1f;
        }
    }
}
