using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject scoreMenu;
    public GameObject timerMenu;
    public GameObject pauseButton;
    public GameObject gameOverMenu;

    public GameObject wipeButton;
    public GameObject slowPowerUpButton;
    public GameObject bigBirdButton;

    spawnManager mySpawnManager;

    // Start is called before the first frame update
    void Start()
    {
        pauseMenu.SetActive(false);
        pauseButton.SetActive(true);
        scoreMenu.SetActive(true);
        timerMenu.SetActive(true);
        gameOverMenu.SetActive(false);
        mySpawnManager = FindObjectOfType<spawnManager>();
        // timeScale persists across scene loads, so a reload after an ad or pause would otherwise
        // stay frozen.
        Time.timeScale = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        PauseMenu();

    }

    public void PauseMenu()
    {

        // If "Esc" key is pressed, the pause menu is activated or disactivated
        if (Input.GetKeyDown(KeyCode.Escape) && !gameOverMenu.activeSelf)
        {
            // If pause menu is active, disactivate
            if (pauseMenu.activeSelf) 
            {
                pauseMenu.SetActive(false);
                Time.timeScale = 1f;
                scoreMenu.SetActive(true);
                timerMenu.SetActive(true);
                pauseButton.SetActive(true);

            }
            else // Makes pause menu appear if "Esc" button is pressed
            {
                pauseMenu.SetActive(true); // Turns pause menu on
                Time.timeScale = 0f; // Freezes gameplay
                scoreMenu.SetActive(false);
                timerMenu.SetActive(false);
                pauseButton.SetActive(false);

            }
        }

    }

    public void PlayButton()
    {

        pauseMenu.SetActive(false);
        timerMenu.SetActive(true);
        scoreMenu.SetActive(true);
        Time.timeScale = 1f;


    }

    public void LoadMenu()
    {
        // Loads whichever scene is at build index 0.
        SceneManager.LoadScene(0);
        // A pause or the game-over freeze leaves timeScale at 0, which would stall the home screen.
        Time.timeScale = 1;
    }


    public void RePlay() 
    {
        StartCoroutine(ReplayAfterAd());
    }


    /// <summary>
    /// Same state as pressing Escape while unpaused.
    /// </summary>
    public void PauseButton()
    {
        pauseMenu.SetActive(true);
        pauseButton.SetActive(false);

        scoreMenu.SetActive(false);
        timerMenu.SetActive(false);
        Time.timeScale = 0f;
    }

    public void ResumeButton()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1f;
        scoreMenu.SetActive(true);
        timerMenu.SetActive(true);
        pauseButton.SetActive(true);
    }

    public void WipeBirds()
    {
        wipeButton.SetActive(false);
        // Started on spawnManager so the coroutine runs on that object, not this menu.
        mySpawnManager.StartCoroutine(mySpawnManager.WipeBirds());

    }

    public void SlowPowerDown()
    {
        slowPowerUpButton.SetActive(false);
        mySpawnManager.StartCoroutine(mySpawnManager.slowTimeDown());

    }

    public void BigBird()
    {
        bigBirdButton.SetActive(false);
        mySpawnManager.StartCoroutine(mySpawnManager.BigBird());
    }

    /// <summary>
    /// Reloads the active scene by name one frame after requesting the next ad.
    /// </summary>
    public IEnumerator ReplayAfterAd() 
    {
        // Requests the next interstitial before reloading; requires an Interstitial in the scene.
        FindObjectOfType<Interstitial>().LoadAd();
        // Wait for the next frame
        yield return null;

        // Reload the current scene
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }


}
