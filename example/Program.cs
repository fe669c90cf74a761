// The start: does the Unity host's part. It registers the game's scenes, loads the first (or the one
// named) and carries out a player's typed commands between frames; the game moves on only in wait.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Scenes go in before any Load, since Load finds a scene by its index or its name in the list that
// Register fills.
Scenes.Register();
if (args.Length == 0)
{
    // With no argument, the first registered scene is built, and Register adds Menu first.
    Engine.Load(0);
}
else if (!Engine.Load(args[0]))
{
    Console.WriteLine("No scene named " + args[0]);
    return;
}

string line;
// Reading stops on a quit request or at the end of input, when ReadLine gives null.
while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
{
    // The line splits into at most three parts, so the third keeps its inner spaces: "type Name
    // Ann Lee" gives command type, name Name and text "Ann Lee".
    var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    string command = words.Length > 0 ? words[0] : "";
    string name = words.Length > 1 ? words[1] : "";
    string text = words.Length > 2 ? words[2] : "";
    var target = GameObject.Find(name);
    // A command whose name finds nothing to act on falls through to the default line.
    switch (command)
    {
        case "":
            break;
        // The invariant culture makes "wait 0.5" read as half a second in any locale; a wait
        // without a number goes to the default line.
        case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            Engine.Run(seconds);
            break;
        case "look":
            foreach (var obj in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                Console.WriteLine(Describe(obj));
            }
            break;
        // Tap takes the first active object whose name begins with the given prefix, so an empty
        // name picks the first active object of all.
        case "tap" when Engine.Tap(Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name.StartsWith(name))):
            break;
        case "press" when Engine.Click(target):
            break;
        // This Enum.TryParse overload is case-sensitive and also accepts a number string.
        case "key" when Enum.TryParse(name, out KeyCode key):
            Engine.PressKey(key);
            break;
        case "type" when target?.GetComponent<TMP_InputField>() != null:
            target.GetComponent<TMP_InputField>().text = text;
            break;
        // A target holding an input field is taken by the case above first; a dropdown value must
        // parse as a whole number.
        case "type" when target?.GetComponent<TMP_Dropdown>() != null && int.TryParse(text, out int value):
            target.GetComponent<TMP_Dropdown>().value = value;
            break;
        case "quit":
            return;
        default:
            Console.WriteLine("Can't do that: " + line.Trim());
            break;
    }
}

static string Describe(GameObject obj)
{
    var position = obj.transform.position;
    string description = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.0}, {2:0.0})", obj.name, position.x, position.y);
    var text = obj.GetComponent<TextMeshProUGUI>();
    var input = obj.GetComponent<TMP_InputField>();
    var dropdown = obj.GetComponent<TMP_Dropdown>();
    var button = obj.GetComponent<Button>();
    var audio = obj.GetComponent<AudioSource>();
    if (text != null)
    {
        // Line breaks in the text become spaces so each object stays on one output line.
        description += " text \"" + text.text.Replace("\n", " ") + "\"";
    }
    if (input != null)
    {
        description += " input \"" + input.text + "\"";
    }
    if (dropdown != null)
    {
        description += " value " + dropdown.value;
    }
    if (button != null)
    {
        description += button.interactable ? " button" : " button (not interactable)";
    }
    if (audio != null)
    {
        description += " volume " + audio.volume.ToString("0.00", CultureInfo.InvariantCulture);
    }
    return description;
}
