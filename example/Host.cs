// The example host: it does the Unity player's part for the game on the stand-in scenes (stubs/), and
// plays a person's input on them, a command a line from standard input.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class Host
{
    // dotnet run --project example -- PACER LESSON
    public static void Main(string[] args)
    {
        Start(args[0], args[1]);
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
        {
            if (line.Trim() == "") { continue; }
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine($"{line}: {e.Message}"); }
        }
    }

    /// <summary>Clicks the pacer's button in the menu, then loads the lesson scene of SceneData LESSON.</summary>
    public static void Start(string pacer, string lesson)
    {
        // nothing chosen yet, as at the game's launch
        PacerController.pacer = null;
        Scenes.LoadMenu();
        Player.Frame();
        GameObject.Find(pacer)?.GetComponent<Button>().onClick.Invoke();
        Scenes.LoadLesson(typeof(LessonManager).Assembly.GetType("SceneData" + lesson) ?? throw new ArgumentException("no lesson " + lesson));
        Player.Frame();
    }

    /// <summary>Runs one command, then one frame.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "knob":
                UI_Knob knob = Find(words[1]).GetComponent<UI_Knob>();
                knob.knobValue = float.Parse(words[2]);
                knob.OnValueChanged.Invoke(knob.knobValue);
                break;
            case "slider":
                Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2]);
                break;
            case "toggle":
                Find(words[1]).GetComponent<Toggle>().isOn = words[2] == "on";
                break;
            case "click":
                Find(words[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "wait":
                Player.Run(float.Parse(words[1]));
                break;
            case "send":
                // as a wired UI event calls a public method
                foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                {
                    MethodInfo method = script.GetType().GetMethod(words[1]);
                    object[] arguments = method?.GetParameters().Select(p => Convert.ChangeType(words[2], p.ParameterType)).ToArray();
                    method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                }
                break;
            case "add":
                // as attaching the script in the editor
                GameObject gameObject = new GameObject(words[1]);
                gameObject.AddComponent(typeof(LessonManager).Assembly.GetType(words[1]) ?? throw new ArgumentException("no script " + words[1]));
                Player.roots.Add(gameObject);
                break;
            case "show":
                foreach (GameObject root in Player.roots) { Show(root, ""); }
                break;
            default:
                throw new ArgumentException("unknown command");
        }
        Player.Frame();
    }

    private static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    // the active objects as an indented tree, each with its value
    private static void Show(GameObject gameObject, string indent)
    {
        if (!gameObject.activeSelf) { return; }
        string value = gameObject.GetComponent<Text>()?.text ?? gameObject.GetComponent<TextMeshProUGUI>()?.text
            ?? gameObject.GetComponent<Slider>()?.value.ToString() ?? gameObject.GetComponent<UI_Knob>()?.knobValue.ToString()
            ?? gameObject.GetComponent<Toggle>()?.isOn.ToString();
        Console.WriteLine(indent + gameObject.name + (value == null ? "" : ": " + value));
        foreach (Transform child in gameObject.transform) { Show(child.gameObject, indent + "  "); }
    }
}
