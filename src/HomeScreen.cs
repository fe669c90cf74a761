/*
 * Switches the home screen between its start, two rules pages, level-select and leaderboard panels
 * by toggling each panel's active state. Picking a level loads the Easy, Medium or Hard scene.
 * Start shows only the start panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeScreen : MonoBehaviour
{
    public GameObject startMenu;
    public GameObject RuleMenu;
    public GameObject levelMenu;
    public GameObject leaderboardMenu;
    public GameObject RuleMenu2;

    // Start is called before the first frame update
    void Start()
    {
        startMenu.SetActive(true);
        RuleMenu.SetActive(false);
        levelMenu.SetActive(false);
        leaderboardMenu.SetActive(false);
        RuleMenu2.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SelectLevel()
    {
        startMenu.SetActive(false);
        levelMenu.SetActive(true);
        leaderboardMenu.SetActive(false);
    }

    public void QuitGame()
    {

        Application.Quit();
    }

    public void HowToPlay()
    {
        RuleMenu.SetActive(true);
        startMenu.SetActive(false);
        leaderboardMenu.SetActive(false);
        RuleMenu2.SetActive(false);
    }

    public void ReturnToStartMenu()
    {
        RuleMenu.SetActive(false);
        startMenu.SetActive(true);
        levelMenu.SetActive(false);
        leaderboardMenu.SetActive(false);
        RuleMenu2.SetActive(false);
    }

    public void LeaderBoard()
    {
        RuleMenu.SetActive(false);
        startMenu.SetActive(false);
        levelMenu.SetActive(false);
        leaderboardMenu.SetActive(true);
    }

    /// <summary>
    /// LoadScene finishes on a later frame, so resetting timeScale straight after still takes
    /// effect; it clears a 0 left by an earlier pause or game-over freeze.
    /// </summary>
    public void LoadEasy()
    {
        SceneManager.LoadScene("Easy");
        Time.timeScale = 1;
    }

    public void LoadMedium()
    {
        SceneManager.LoadScene("Medium");
        Time.timeScale = 1;
    }
    public void LoadHard()
    {
        SceneManager.LoadScene("Hard");
        Time.timeScale = 1;
       
        
    }
     /// <summary>
     /// Swaps the first rules page for the second; ReturnToStartMenu hides both pages.
     /// </summary>
     public void RuleMenuTwo()
    {
        RuleMenu2.SetActive(true);
        RuleMenu.SetActive(false);
    }

    
}
