// The game's scenes, built in code as the Unity editor would have saved them: the objects, their
// inspector values and the wiring of buttons and events. Prefabs stay under an inactive holder.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The builders run inside Engine.Load while it holds back Awake, so every reference set here is in
/// place before any script wakes.
/// </summary>
public static class Scenes
{
    // The build order; the TMP sample scene, Dropdown, comes after it.
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        // Each round scene is rebuilt from its lambda on every load, with difficulty 1, 2 or 3.
        Engine.AddScene("Easy", () => Round(1));
        Engine.AddScene("Medium", () => Round(2));
        Engine.AddScene("Hard", () => Round(3));
        Engine.AddScene("Dropdown", Dropdown);
    }

    static void Menu()
    {
        // Children of this inactive holder are not active in the hierarchy, so the engine neither
        // wakes nor updates them and Tap refuses them.
        var prefabs = Make("Prefabs", null, false);
        // The panels are saved showing; HomeScreen hides all but the start menu on entry.
        var home = Make("HomeScreen").AddComponent<HomeScreen>();
        home.startMenu = Make("StartMenu");
        home.RuleMenu = Make("RulesPage1");
        home.RuleMenu2 = Make("RulesPage2");
        home.levelMenu = Make("LevelMenu");
        home.leaderboardMenu = Make("LeaderboardMenu");
        // A method group on home becomes a listener bound to this HomeScreen instance.
        MakeButton("Play", home.startMenu, home.SelectLevel);
        MakeButton("HowToPlay", home.startMenu, home.HowToPlay);
        MakeButton("Leaderboard", home.startMenu, home.LeaderBoard);
        MakeButton("Quit", home.startMenu, home.QuitGame);
        MakeButton("Next", home.RuleMenu, home.RuleMenuTwo);
        MakeButton("Back", home.RuleMenu, home.ReturnToStartMenu);
        MakeButton("Back", home.RuleMenu2, home.ReturnToStartMenu);
        MakeButton("Easy", home.levelMenu, home.LoadEasy);
        MakeButton("Medium", home.levelMenu, home.LoadMedium);
        MakeButton("Hard", home.levelMenu, home.LoadHard);
        MakeButton("Back", home.levelMenu, home.ReturnToStartMenu);
        // The leaderboard panel gets ten text children and the Leaderboard component itself.
        Board(home.leaderboardMenu);
        MakeButton("Back", home.leaderboardMenu, home.ReturnToStartMenu);

        // Plain crows: CrowMove needs a spawnManager, which this scene lacks.
        var backdrop = Make("MenuBackground").AddComponent<MainMenuBackground>();
        backdrop.crowLeft = Make("MenuCrowLeft", prefabs);
        backdrop.crowRight = Make("MenuCrowRight", prefabs);
        // The eight background layers sit under the inactive holder, like the crows.
        Layers(prefabs);
        var music = Make("Music");
        // FadeMusic is given the AudioSource on its own Music object.
        music.AddComponent<FadeMusic>().musicSource = music.AddComponent<AudioSource>();
        Make("FrameRateManager").AddComponent<FrameRateManager>();
        Set(Make("Ads").AddComponent<AdsInitializer>(), ("_androidGameId", "1234567"), ("_iOSGameId", "1234568"));
        // The three banner buttons are made with no listener; the Banner receives them only
        // through its private fields.
        Set(Make("Banner").AddComponent<Banner>(), ("_loadBannerButton", MakeButton("LoadBanner")), ("_showBannerButton", MakeButton("ShowBanner")), ("_hideBannerButton", MakeButton("HideBanner")));
        var rewards = Set(Make("RewardAds").AddComponent<RewardAds>(), ("_showAdButton", MakeButton("ShowAd")));
        // LoadAd is a separate root button wired straight to the reward component.
        MakeButton("LoadAd", null, rewards.LoadAd);
        var fader = Make("Fader");
        fader.AddComponent<LevelChanger>();
        var levelFader = Make("LevelFader").AddComponent<LevelFader>();
        levelFader.fader = fader;
        // LevelFader's animator is the one on the Fader object, which also holds LevelChanger.
        levelFader.animator = fader.AddComponent<Animator>();
    }

    static void Round(int difficulty)
    {
        var prefabs = Make("Prefabs", null, false);
        var spawner = Make("SpawnManager").AddComponent<spawnManager>();
        spawner.difficulty = difficulty;
        spawner.timeLeft = 60;
        // Each crow crosses the screen from the side where spawnManager puts it.
        spawner.leftCrow = Crow("BlueLeft", "Blue", true, prefabs);
        spawner.rightCrow = Crow("BlueRight", "Blue", false, prefabs);
        spawner.goldRightCrow = Crow("GoldRight", "Yellow", false, prefabs);
        spawner.goldLeftCrow = Crow("GoldLeft", "Yellow", true, prefabs);
        spawner.orangeLeftCrow = Crow("OrangeLeft", "Orange", true, prefabs);
        spawner.orangeRightCrow = Crow("OrangeRight", "Orange", false, prefabs);
        // The red boss crow gets no tag and no CrowMove; it carries CrowBoss instead.
        spawner.RedRightCrow = Make("RedCrow", prefabs);
        spawner.RedRightCrow.AddComponent<Rigidbody2D>();
        spawner.RedRightCrow.AddComponent<Animator>();
        var boss = spawner.RedRightCrow.AddComponent<CrowBoss>();
        boss.isClickable = true;
        // Flying left from x = 20, it leaves past x = -30 after about 7 s.
        boss.flightSpeed = 2;
        spawner.leftShadow = Make("ShadowLeft", prefabs);
        spawner.rightShadow = Make("ShadowRight", prefabs);

        spawner.scoreUI = Make("ScoreUI");
        spawner.scoreText = MakeText("Score", spawner.scoreUI);
        spawner.timerUI = Make("TimerUI");
        spawner.timerText = MakeText("Timer", spawner.timerUI);
        // Made inactive, so its BossHealth text is also inactive in the hierarchy until the holder
        // is activated.
        spawner.bossHealthUI = Make("BossHealthUI", null, false);
        MakeText("BossHealth", spawner.bossHealthUI);

        var menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.scoreMenu = spawner.scoreUI;
        menu.timerMenu = spawner.timerUI;
        // The chained assignment hands MainMenu and spawnManager the same Pause object.
        menu.pauseButton = spawner.pauseButton = MakeButton("Pause", null, menu.PauseButton).gameObject;
        // The three power-up buttons start inactive but already have their MainMenu listeners.
        menu.slowPowerUpButton = spawner.slowDownTimerButton = MakeButton("SlowTime", null, menu.SlowPowerDown, false).gameObject;
        menu.bigBirdButton = spawner.bigBirdButton = MakeButton("BigBirds", null, menu.BigBird, false).gameObject;
        menu.wipeButton = spawner.wipeBirdsButton = MakeButton("WipeBirds", null, menu.WipeBirds, false).gameObject;
        // Saved showing, like the game-over panel; MainMenu and spawnManager hide them on entry.
        menu.pauseMenu = Make("PauseMenu");
        MakeButton("Resume", menu.pauseMenu, menu.ResumeButton);
        MakeButton("Play", menu.pauseMenu, menu.PlayButton);
        MakeButton("Menu", menu.pauseMenu, menu.LoadMenu);

        // One GameOver panel is shared by MainMenu and spawnManager, and it holds the final score,
        // the board, the name field and its buttons.
        var over = menu.gameOverMenu = spawner.gameOverUI = Make("GameOver");
        spawner.scoreFInalText = MakeText("FinalScore", over);
        var board = Board(over);
        // ScoreManager gets the input field called Name for the player's name and the FinalScore
        // text for the score.
        var scores = Set(Make("ScoreManager", over).AddComponent<ScoreManager>(), ("inputName", Make("Name", over).AddComponent<TMP_InputField>()), ("inputScore", spawner.scoreFInalText));
        // The event is made here, and its only listener is SetLeaderboardEntry on the Leaderboard
        // that Board put on this panel.
        scores.submitScoreEvent = new UnityEvent<string, int>();
        scores.submitScoreEvent.AddListener(board.SetLeaderboardEntry);
        MakeButton("Submit", over, scores.SubmitScore);
        // Replay's listener is ShowAd on a new Interstitial object under GameOver.
        MakeButton("Replay", over, Make("Interstitial").AddComponent<Interstitial>().ShowAd);
        MakeButton("Menu", over, menu.LoadMenu);
        Layers(prefabs);
        Make("FrameRate").AddComponent<FrameRate>();
    }

    static void Dropdown()
    {
        var plain = Make("Dropdown1").AddComponent<TMP_Dropdown>();
        var placeholder = Make("Dropdown2").AddComponent<TMP_Dropdown>();
        // Value -1 is the placeholder state that the TMP_Dropdown stub describes; Dropdown1 keeps
        // the default 0.
        placeholder.value = -1;
        var sample = Set(Make("DropdownSample").AddComponent<DropdownSample>(), ("text", MakeText("Result")), ("dropdownWithoutPlaceholder", plain), ("dropdownWithPlaceholder", placeholder));
        MakeButton("Button", null, sample.OnButtonClick);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        // A null parent gives a null transform parent, which leaves the object at the scene root.
        obj.transform.parent = parent?.transform;
        // With active false, the object and every child later parented to it are inactive in the
        // hierarchy.
        obj.SetActive(active);
        return obj;
    }

    static Button MakeButton(string name, GameObject parent = null, UnityAction onClick = null, bool active = true)
    {
        var button = Make(name, parent, active).AddComponent<Button>();
        // With no listener, the button exists only to be found or passed to a component.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static TextMeshProUGUI MakeText(string name, GameObject parent = null)
    {
        return Make(name, parent).AddComponent<TextMeshProUGUI>();
    }

    // Serialized fields, private ones too, set the way the scene loader sets them.
    static T Set<T>(T component, params (string field, object value)[] fields)
    {
        // Fields are looked up on T, the static type, so a private field declared on a base class
        // is not found with these flags.
        foreach (var (field, value) in fields)
        {
            // A name that matches no field makes GetField return null and this call throw; a value
            // of the wrong type makes SetValue throw ArgumentException.
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }

    static GameObject Crow(string name, string tag, bool fliesRight, GameObject prefabs)
    {
        var crow = Make(name, prefabs);
        // The tag carries the colour: Blue, Yellow or Orange.
        crow.tag = tag;
        // Both axes are scaled to 0.4.
        crow.transform.localScale = new Vector2(0.4f, 0.4f);
        crow.AddComponent<Rigidbody2D>();
        crow.AddComponent<Animator>();
        crow.AddComponent<CrowMove>().fliesRight = fliesRight;
        return crow;
    }

    // Five name and five score slots.
    static Leaderboard Board(GameObject panel)
    {
        // ToList forces each text object to be made once; left lazy, every enumeration of the
        // query would make five more.
        var names = Enumerable.Range(1, 5).Select(i => MakeText("Name" + i, panel)).ToList();
        var scores = Enumerable.Range(1, 5).Select(i => MakeText("Score" + i, panel)).ToList();
        return Set(panel.AddComponent<Leaderboard>(), ("names", names), ("scores", scores));
    }

    static void Layers(GameObject prefabs)
    {
        // Pairs Background1 with Layer1 through Background8 with Layer8; the object cast lets the
        // tuples match Set's (string, object) parameters.
        Set(Make("BackGround").AddComponent<BackGround>(), Enumerable.Range(1, 8).Select(i => ("Background" + i, (object)Make("Layer" + i, prefabs))).ToArray());
    }
}
