// Plays the engine's part for the game's scripts: starts in the Menu scene, then runs the commands read on standard
// input, one a line (README.md lists them), and saves the PlayerPrefs when the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Builders must be registered before LoadScene looks the scene up by name, and the prefs are
// loaded first so the scene's scripts read the saved values.
Scenes.Register();
PlayerPrefs.Load("PlayerPrefs.txt");
Engine.LoadScene("Menu");
// One frame runs so that each behaviour's Start has run before the first command.
Engine.Frame();
string line;
while (!Engine.quitting && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    // The line is split on single spaces; type rejoins the words after the object's name, so the
    // typed text stays whole.
    string[] words = line.Split(' ');
    try
    {
        switch (words[0])
        {
            case "send":
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "type":
                Find(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                break;
            case "enter":
            case "exit":
                Engine.Touch(Find(words[1]), Find(words[2]), words[0] == "enter");
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "wait":
                // Each frame is counted as 0.02 seconds and the count is rounded: wait 1 runs 50
                // frames, while wait 0.01 gives 0.5, which Math.Round takes to the even 0, so no
                // frame runs.
                for (int i = 0; i < Math.Round(Number(words[1]) / 0.02f) && !Engine.quitting; i++)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                foreach (GameObject root in Engine.Roots)
                {
                    Show(root.transform, "");
                }
                Console.WriteLine($"Time.timeScale {Time.timeScale}, Screen.sleepTimeout {Screen.sleepTimeout}");
                break;
            case "prefs":
                PlayerPrefs.Lines().ToList().ForEach(Console.WriteLine);
                break;
            default:
                Console.WriteLine("unknown command: send, type, enter, exit, move, wait, show or prefs");
                break;
        }
    }
    catch (Exception e)
    {
        // A missing word, an object that cannot be found or a bad number ends only that command;
        // exceptions inside the scripts are logged by Engine.Message instead.
        Console.WriteLine("bad command: " + e.Message);
    }
}
PlayerPrefs.Save();

// Inactive objects cannot be found, so naming one throws rather than giving null.
static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

static void Show(Transform t, string indent)
{
    GameObject o = t.gameObject;
    string rotation = t.eulerAngles == default ? "" : " rotation " + t.eulerAngles;
    // Skip(1) drops the Transform, which is the first component of every GameObject.
    string components = string.Join(", ", o.GetComponents<Component>().Skip(1));
    Console.WriteLine($"{indent}{o.name}{(o.activeSelf ? "" : " [inactive]")} {t.position}{rotation}{(components == "" ? "" : ": " + components)}");
    for (int i = 0; i < t.childCount; i++)
    {
        Show(t.GetChild(i), indent + "  ");
    }
}
