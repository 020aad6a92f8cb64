/*
 * Drives the level's HUD: Start resets time scale, the loading flag and game-over state; Update
 * mirrors ThirdPerson.slideCount onto two slide icons and, once RigidBodySplineController.GameOver
 * turns true, shows the game-over menu 2 seconds later. The button handlers play BtnSound, then
 * pause, resume, reload the current scene or load MainMenu, setting Loading.Loading1 before a load
 * so the spinner shows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIWork : MonoBehaviour
{
    public GameObject PauseBtn, PauseMenu,GameOverMenu;
    public Image slideCount, SlideCountDark;
    public GameObject AllAiwork;
    public AudioClip BtnSound;
    int gameEndStarted;
    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale is global and survives a scene reload, so a restart from the pause menu
        // would otherwise stay frozen at 0.
        Time.timeScale = 1;
        Loading.Loading1 = false;
        PauseBtn.SetActive(true);
        PauseMenu.SetActive(false);
        GameOverMenu.SetActive(false);
        AllAiwork.SetActive(true);
        FluffyUnderware.Curvy.Examples.RigidBodySplineController.GameOver = false;
        gameEndStarted = 0;
        SlideCountDark.enabled = true;
        slideCount.enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (ThirdPerson.slideCount > 0)
        {
            SlideCountDark.enabled = false;
            slideCount.enabled = true;
        }
        else
        {
            SlideCountDark.enabled = true;
            slideCount.enabled = false;
        }
        // The flag gameEndStarted makes sure GameEnd starts only once, even though GameOver stays set.
        if (FluffyUnderware.Curvy.Examples.RigidBodySplineController.GameOver && gameEndStarted == 0)
        {
            StartCoroutine(GameEnd());
            gameEndStarted = 1;
        }
    }
    IEnumerator GameEnd()
    {
        // WaitForSeconds uses scaled time, so pausing during this delay postpones the menu.
        yield return new WaitForSeconds(2f);
        GameOverMenu.SetActive(true);
        PauseBtn.SetActive(false);
    }
    public void Pause()
    {
        gameObject.GetComponent<AudioSource>().clip = BtnSound;
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        PauseBtn.SetActive(false);
        PauseMenu.SetActive(true);
        // At time scale 0 scaled time and physics stop, but Update and the button handlers still
        // run.
        Time.timeScale = 0;
    }

    public void Resume()
    {
        gameObject.GetComponent<AudioSource>().clip = BtnSound;
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        PauseBtn.SetActive(true);
        PauseMenu.SetActive(false);
        Time.timeScale = 1;
    }
    public void Restart()
    {
        gameObject.GetComponent<AudioSource>().clip = BtnSound;
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        PauseBtn.SetActive(true);
        PauseMenu.SetActive(false);
        GameOverMenu.SetActive(false);
        Loading.Loading1 = true;
        // Application.loadedLevel is the current scene's index, so this reloads the level in
        // place.
        Application.LoadLevelAsync(Application.loadedLevel);
    }
    public void Home()
    {
        gameObject.GetComponent<AudioSource>().clip = BtnSound;
        if (!gameObject.GetComponent<AudioSource>().isPlaying)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        Loading.Loading1 = true;
        SceneManager.LoadSceneAsync("MainMenu");
    }
}
