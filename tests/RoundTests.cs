using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Drives played rounds through the engine clock, taps and key presses, and checks them against
/// fixed numbers. These cover spawn counts per difficulty, the 60-second countdown and its display,
/// what each crow kind pays in points and seconds, the boss fight, the three power-ups, and the
/// pause and game-over states with their time scale. Each test loads a level scene, advances with
/// Engine.Run, Frame or RunUntil, and reads state through the spawner, object names and tags. Roll
/// fixes the next power-up roll, so an orange crow's outcome is known beforehand.
/// </summary>
public class RoundTests : GameTest
{
    /// <summary>
    /// Names of the in-round display objects that game over and pause hide.
    /// </summary>
    static readonly string[] Hud = { "TimerUI", "ScoreUI", "Pause" };

    [Fact]
    public void RoundSpawnsFromBothSidesCountsDownAndEnds()
    {
        Engine.Load("Easy");
        // After 3.1 seconds on Easy there are four blue crows, two from each side. Left ones fly
        // right and right ones fly left.
        Engine.Run(3.1f);
        var blue = GameObject.FindGameObjectsWithTag("Blue");
        Assert.Equal(2, blue.Count(c => c.name == "BlueLeft(Clone)"));
        Assert.Equal(2, blue.Count(c => c.name == "BlueRight(Clone)"));
        Assert.All(blue, c => Assert.Equal(c.name == "BlueLeft(Clone)", c.GetComponent<Rigidbody2D>().velocity.x > 0));
        // 60 - 3.1 = 56.9 seconds left, shown rounded up as 57.
        Assert.Equal("00 : 57", Text("Timer"));
        // 61.1 seconds in total ends the round: the time left stops at 0, time freezes, and game
        // over replaces the display.
        Engine.Run(58);
        Assert.Equal(0f, Spawner.timeLeft);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("GameOver"));
        Assert.All(Hud, n => Assert.Null(Find(n)));
    }

    [Theory]
    [InlineData("Medium", 6)]
    [InlineData("Hard", 8)]
    public void HarderRoundsSpawnFaster(string level, int blue)
    {
        Engine.Load(level);
        Engine.Run(3.1f);
        // Medium gives 6 and Hard 8 blue crows by 3.1 seconds, against 4 on Easy.
        Assert.Equal(blue, GameObject.FindGameObjectsWithTag("Blue").Length);
    }

    [Fact]
    public void TimerShowsTimeRoundedUpAndPulsesRedBelowTen()
    {
        Engine.Load("Easy");
        Engine.Frame();
        // 10.5 seconds is shown as 11, because the display rounds up.
        Spawner.UpdateTimer(10.5f);
        Assert.Equal("00 : 11", Text("Timer"));
        var timer = Find("Timer").GetComponent<TextMeshProUGUI>();
        Spawner.timeLeft = 8;
        Engine.Run(0.5f);
        Assert.Equal("00 : 08", Text("Timer"));
        // Below ten seconds the timer's green channel has dropped to between 0.3 and 0.7 after
        // half a second of pulsing. At 20 seconds left it is back to full green.
        Assert.InRange(timer.color.g, 0.3f, 0.7f);
        Spawner.timeLeft = 20;
        Engine.Run(0.5f);
        Assert.Equal(1f, timer.color.g);
    }

    [Fact]
    public void TappedCrowScoresOnceDiesAndIsRemovedOffScreen()
    {
        Engine.Load("Easy");
        Engine.Run(0.1f);
        var crow = First("BlueLeft");
        Engine.Tap(crow);
        Engine.Tap(crow);
        // A second tap on the same crow pays nothing, so the score stays 1.
        Assert.Equal(1f, Spawner.finalScore);
        Assert.Equal("BirdDie", crow.GetComponent<Animator>().lastTrigger);
        Engine.Frame();
        Assert.Equal("1", Text("Score"));
        // Within 3.5 seconds the dying crow is removed from the scene.
        Engine.Run(3.5f);
        Assert.DoesNotContain(crow, Engine.Objects);
    }

    [Fact]
    public void YellowPaysTwoAndOrangeTenWithTwoSecondsAndARoll()
    {
        Engine.Load("Easy");
        // By 8.1 seconds the gold pair has appeared.
        Engine.Run(8.1f);
        // The gold pair starts one on each side, each at its own height, and flies inward.
        var gold = GameObject.FindGameObjectsWithTag("Yellow");
        var blueHeights = GameObject.FindGameObjectsWithTag("Blue").Select(c => c.transform.position.y);
        Assert.Equal(2, gold.Length);
        Assert.All(gold, c =>
        {
            Assert.Equal(c.name == "GoldLeft(Clone)", c.transform.position.x < 0);
            Assert.Equal(c.transform.position.x < 0, c.GetComponent<Rigidbody2D>().velocity.x > 0);
            Assert.DoesNotContain(c.transform.position.y, blueHeights);
        });
        Engine.Tap(First("Gold"));
        // Gold pays 2, taking the score from 0 to 2.
        Assert.Equal(2f, Spawner.finalScore);
        float timeLeft = Spawner.timeLeft;
        // The next power-up roll comes out as 4, which brings up none of the three power-up
        // buttons. The orange crow pays 10 (2 to 12) and adds 2 seconds.
        Roll(4);
        Engine.Tap(First("OrangeLeft"));
        Assert.Equal(12f, Spawner.finalScore);
        Assert.Equal(timeLeft + 2, Spawner.timeLeft);
        Assert.All(new[] { "SlowTime", "BigBirds", "WipeBirds" }, n => Assert.Null(Find(n)));
        Engine.Run(0.5f);
        // About 60 - 8.1 + 2 = 53.9 seconds remain, well above ten, yet the timer's red channel is
        // now below 1.
        Assert.True(Find("Timer").GetComponent<TextMeshProUGUI>().color.r < 1);
    }

    [Fact]
    public void AfterTheTimerEndsTapsScoreNothingAndEscapeIsIgnored()
    {
        Engine.Load("Easy");
        Engine.Run(61);
        // After the round has ended, a tap scores nothing, so the score stays 0.
        Engine.Tap(First("Blue"));
        Assert.Equal(0f, Spawner.finalScore);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Null(Find("PauseMenu"));
    }

    [Fact]
    public void BossComesAfterTwoShadowsAndAKillPaysOnce()
    {
        Engine.Load("Easy");
        RunUntil(() => Find("ShadowRight(Clone)") != null);
        // The right shadow appears between 15 and 25 seconds of game time.
        Assert.InRange(Time.time, 15f, 25f);
        RunUntil(() => Find("RedCrow(Clone)") != null);
        // By the time the boss appears, the left shadow is there too.
        Assert.NotNull(Find("ShadowLeft(Clone)"));
        Engine.Frame();
        var boss = Find("RedCrow(Clone)").GetComponent<CrowBoss>();
        Assert.Contains(boss.health, new[] { 20f, 25f });
        float score = Spawner.finalScore;
        Engine.Tap(boss.gameObject);
        Engine.Run(0.05f);
        // After one tap the boss bar shows the boss's health, and the boss has grown above scale
        // 1.
        Assert.Equal(boss.health.ToString(), Text("BossHealth"));
        Assert.True(boss.transform.localScale.x > 1);
        float timeLeft = Spawner.timeLeft;
        // With health at most 25, these 31 taps in all are more than enough. The fight pays 40
        // points and 10 seconds once, and its bar hides.
        for (int i = 0; i < 30; i++)
        {
            Engine.Tap(boss.gameObject);
        }
        Assert.Equal(score + 40, Spawner.finalScore);
        Assert.Equal(timeLeft + 10, Spawner.timeLeft);
        Assert.Null(Find("BossHealthUI"));
    }

    [Fact]
    public void WipeSparesTheBossAndAnEscapedBossHidesItsBar()
    {
        Engine.Load("Easy");
        RunUntil(() => Find("RedCrow(Clone)") != null);
        // Tagged birds are taken before the wipe; each is worth 2 points when wiped.
        var birds = new[] { "Blue", "Yellow", "Orange" }.SelectMany(GameObject.FindGameObjectsWithTag).ToList();
        float score = Spawner.finalScore;
        // The power-up button is switched on directly instead of being rolled for.
        Spawner.wipeBirdsButton.SetActive(true);
        Press("WipeBirds");
        Engine.Run(0.5f);
        Assert.All(birds, b => Assert.DoesNotContain(b, Engine.Objects));
        Assert.Equal(score + 2 * birds.Count, Spawner.finalScore);
        Assert.NotNull(Find("RedCrow(Clone)"));
        // The boss is left to escape untapped. Its bar hides and the score does not change.
        RunUntil(() => Find("RedCrow(Clone)") == null);
        Assert.Null(Find("BossHealthUI"));
        Assert.Equal(score + 2 * birds.Count, Spawner.finalScore);
    }

    [Fact]
    public void PowerUpsShowOnTheirRollAndEachHidesWhenUsed()
    {
        Engine.Load("Easy");
        Engine.Run(8.1f);
        // Rolls 1 and 2 bring up two power-up buttons but not WipeBirds. Roll 3, on an orange crow
        // 11 seconds later, brings that one up.
        Roll(1);
        Engine.Tap(First("OrangeLeft"));
        Roll(2);
        Engine.Tap(First("OrangeRight"));
        Assert.Null(Find("WipeBirds"));
        Engine.Run(11);
        Roll(3);
        Engine.Tap(First("Orange"));
        var birds = new[] { "Blue", "Yellow", "Orange" }.SelectMany(GameObject.FindGameObjectsWithTag).ToList();
        float score = Spawner.finalScore;

        Press("SlowTime");
        Press("BigBirds");
        Press("WipeBirds");
        Assert.All(new[] { "SlowTime", "BigBirds", "WipeBirds" }, n => Assert.Null(Find(n)));
        // Slow time sets the time scale to 0.4. Big birds give the crow a scale of 1, against 0.4
        // once it ends.
        Assert.Equal(0.4f, Time.timeScale);
        Assert.Equal(1f, Spawner.leftCrow.transform.localScale.x);
        Engine.Run(1);
        Assert.All(birds, b => Assert.DoesNotContain(b, Engine.Objects));
        Assert.Equal(score + 2 * birds.Count, Spawner.finalScore);
        // Both end on real time, slow time after 5 s and big birds after 8 s.
        Engine.Run(4.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, Spawner.leftCrow.transform.localScale.x);
        Engine.Run(3);
        Assert.Equal(0.4f, Spawner.leftCrow.transform.localScale.x);
    }

    // Slow time ending on real time leaves a pause or the game over frozen.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SlowTimeEndingKeepsAPauseOrTheGameOverFrozen(bool pause)
    {
        Engine.Load("Easy");
        Engine.Frame();
        // With one second left the round ends during slow time. Six seconds later, the end of slow
        // time must not restart time under the game-over screen or the pause menu.
        Spawner.timeLeft = 1;
        Spawner.slowDownTimerButton.SetActive(true);
        Press("SlowTime");
        if (pause)
        {
            Press("Pause");
        }
        Engine.Run(6);
        Assert.NotNull(Find(pause ? "PauseMenu" : "GameOver"));
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Paused means the pause menu is shown, time is at 0, and the score and timer displays are
    /// hidden; not paused is the reverse of each.
    /// </summary>
    static void Paused(bool paused)
    {
        Assert.Equal(paused, Find("PauseMenu") != null);
        Assert.Equal(paused ? 0f : 1f, Time.timeScale);
        Assert.Equal(!paused, Find("ScoreUI") != null && Find("TimerUI") != null);
    }

    [Fact]
    public void EscapeOrThePauseButtonPausesAndEachWayBackResumes()
    {
        Engine.Load("Easy");
        Engine.Frame();
        Paused(false);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Paused(true);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Paused(false);
        Press("Pause");
        Paused(true);
        Press("Resume");
        Paused(false);
        Press("Pause");
        // Play on the pause menu resumes just as Resume does.
        Press("Play");
        Paused(false);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        // Menu from the pause menu loads the home screen with time running again.
        Press("Menu");
        Engine.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }
}
