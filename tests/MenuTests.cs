/*
 * Checks the home screen and small scenes around it. Each button opens its panel and Back returns.
 * Level buttons start rounds of difficulty 1 to 3 with time running. A backdrop crow is sent every
 * five seconds, the round spawns eight background layers, and the music fades in. Frame pacing
 * changes between menu and rounds, the fader hides itself, and the dropdown demo reports its
 * choices. Panels are checked by whether GameObject.Find reaches them, so only active ones count.
 */
using System.Diagnostics;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    static readonly string[] Panels = { "StartMenu", "RulesPage1", "RulesPage2", "LevelMenu", "LeaderboardMenu" };

    static void Showing(string panel)
    {
        // Exactly one of the five panels may be active, and it must be the named one.
        Assert.Equal(new[] { panel }, Panels.Where(p => Find(p) != null));
    }

    [Fact]
    public void HomeScreenOpensEachPanelAndReturns()
    {
        Menu();
        Engine.Frame();
        Showing("StartMenu");
        Press("Play");
        Showing("LevelMenu");
        // Back on the level menu returns to the start menu, where HowToPlay is then pressed.
        Press("Back");
        Press("HowToPlay");
        Showing("RulesPage1");
        Press("Next");
        Showing("RulesPage2");
        // Back from the second rules page goes straight to the start menu, not to the first page.
        Press("Back");
        Showing("StartMenu");
        Press("Leaderboard");
        Showing("LeaderboardMenu");
        Press("Back");
        Showing("StartMenu");
        Press("Quit");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void LevelSelectStartsEachRoundWithTimeRunning()
    {
        foreach (var (level, difficulty) in new[] { ("Easy", 1), ("Medium", 2), ("Hard", 3) })
        {
            Menu();
            Engine.Frame();
            Press("Play");
            // Time is stopped before the level is chosen, so the later check shows that starting a
            // round sets the time scale back to 1.
            Time.timeScale = 0;
            Press(level);
            Engine.Frame();
            Assert.Equal(level, SceneManager.GetActiveScene().name);
            Assert.Equal(difficulty, Spawner.difficulty);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void BackdropSendsACrowEveryFiveSeconds()
    {
        Menu();
        // No crow after 4.9 seconds, but one by 5.1 seconds.
        Engine.Run(4.9f);
        Assert.Null(First("MenuCrow"));
        Engine.Run(0.2f);
        var crow = First("MenuCrow").transform.position;
        // The left crow starts at x = -17 and the right one at x = 16, at a height between -6 and
        // 4.
        Assert.Equal(First("MenuCrow").name == "MenuCrowLeft(Clone)" ? -17f : 16f, crow.x);
        Assert.InRange(crow.y, -6f, 4f);
        Engine.Run(5);
        // By 10.1 seconds a second crow has been sent, and the first is still there.
        Assert.Equal(2, Engine.Objects.Count(o => o.name.StartsWith("MenuCrow") && o.activeInHierarchy));
    }

    [Fact]
    public void BackgroundSpawnsItsEightLayers()
    {
        Engine.Load("Easy");
        Engine.Frame();
        var layers = Enumerable.Range(1, 8).Select(i => "Layer" + i + "(Clone)");
        Assert.Equal(layers, Engine.Objects.Where(o => o.name.StartsWith("Layer") && o.activeInHierarchy).Select(o => o.name));
    }

    [Fact]
    public void MusicFadesInOverThreeSeconds()
    {
        Menu();
        var music = Find("Music").GetComponent<AudioSource>();
        Engine.Frame();
        // Volume is 0 on the first frame, about 0.5 after 1.5 seconds and 1 after 3.1 seconds, so
        // it rises linearly over three seconds.
        Assert.Equal(0f, music.volume);
        Engine.Run(1.5f);
        Assert.InRange(music.volume, 0.45f, 0.55f);
        Engine.Run(1.6f);
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void RoundsUseThePlatformFrameRateAndTheMenuPacesSixtyAcrossLoads()
    {
        Engine.Load("Easy");
        Engine.Frame();
        // A round leaves the frame rate at -1 on this player.
        Assert.Equal(-1, Application.targetFrameRate);
        Engine.Load("Menu");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Engine.Load("Easy");
        // Loading the menu twice more must still leave a single frame-rate manager.
        Engine.Load("Menu");
        Engine.Frame();
        Assert.Single(Engine.Objects, o => o.GetComponent<FrameRateManager>() != null);
        Engine.Load("Easy");
        // Menu() is not used here, so the menu's pacing is still in force. Half a second of game
        // time in the round must take at least 0.45 seconds of wall time.
        var clock = Stopwatch.StartNew();
        Engine.Run(0.5f);
        Assert.True(clock.Elapsed.TotalSeconds >= 0.45);
    }

    [Fact]
    public void FaderHidesItselfWhenItsAnimationCallsIt()
    {
        Engine.Load("Menu");
        // Called directly, as the fade animation's event would call it.
        Find("Fader").GetComponent<LevelChanger>().DisableObject();
        Assert.Null(Find("Fader"));
    }

    [Fact]
    public void DropdownButtonReportsBothSelectionsOrAsksForOne()
    {
        Engine.Load("Dropdown");
        Press("Button");
        // With no selection the button asks for one. Choices 1 and 2 are reported as "1 - 2".
        Assert.Equal("Error: Please make a selection", Text("Result"));
        Find("Dropdown1").GetComponent<TMP_Dropdown>().value = 1;
        Find("Dropdown2").GetComponent<TMP_Dropdown>().value = 2;
        Press("Button");
        Assert.Equal("Selected values:\n1 - 2", Text("Result"));
    }
}
