using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine with the start's scenes registered.
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        Random.InitState(1);
    }

    protected static spawnManager Spawner => Object.FindObjectOfType<spawnManager>();

    // The home screen, its frame pacing lifted so that the test runs at full speed.
    protected static void Menu()
    {
        Engine.Load("Menu");
        Object.FindObjectOfType<FrameRateManager>().TargetFrameRate = 1e6f;
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static GameObject First(string prefix) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name.StartsWith(prefix));

    protected static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;

    protected static bool Interactable(string name) => Find(name).GetComponent<Button>().interactable;

    protected static void Press(string name) => Assert.True(Engine.Click(Find(name)), name);

    protected static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 3600 && !done(); i++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }

    // The next Random.Range(1, 13), an orange crow's power-up roll, comes out as roll.
    protected static void Roll(int roll)
    {
        int seed = 0;
        do
        {
            Random.InitState(++seed);
        }
        while (Random.Range(1, 13) != roll);
        Random.InitState(seed);
    }

    protected static string Log(Action action)
    {
        var writer = new StringWriter();
        var console = Console.Out;
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }
}
