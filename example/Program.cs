using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CoverShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: registers the game's scenes, loads scene 0 (the splash) and runs frames of 1/60 s
/// while it reads typed commands, one a line, until "quit", the end of input or Application.Quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        // LoadScene only sets a pending index, and Engine.Frame builds that scene at the end of a
        // frame. Without the Frame call, the splash scene would not exist until the first "wait".
        SceneManager.LoadScene(0);
        Engine.Frame();
        string line;
        // QuitRequested is checked before reading, so Application.Quit ends the loop without
        // waiting for one more line.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Run(line.Trim());
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
    }

    static void Run(string line)
    {
        // Splits at the first space only, so "play GameManager/Player Fire" gives "play" and
        // "GameManager/Player Fire".
        string[] words = line.Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1] : "";
        // The last space separates the path from the state name for "play". Without a space it is
        // -1, and the Substring call throws, which Main prints.
        int last = rest.LastIndexOf(' ');
        switch (words[0])
        {
            // Engine.Run steps 1/60 s frames while t stays below seconds minus 0.0001. "wait 1.5"
            // runs about 90 frames, and "wait 0" runs none.
            case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "click": Click(rest); break;
            // "call MainUtill.ShowRewardVideo" passes a null argument. "call
            // LevelSelection.OnClickPlayMission 3" passes "3".
            case "call": Call(rest.Split(' ')[0], rest.Contains(' ') ? rest.Substring(rest.IndexOf(' ') + 1) : null); break;
            case "kill": Find(rest).GetComponent<CharacterMotor>().IsAlive = false; break;
            case "play": Find(rest.Substring(0, last)).GetComponent<Animator>().Play(rest.Substring(last + 1)); break;
            case "show": Console.WriteLine(Show(rest)); break;
            case "prefs":
                // Ordinal sorting makes the listing independent of the dictionary's insertion
                // order.
                foreach (string key in PlayerPrefs.All.Keys.OrderBy(k => k, StringComparer.Ordinal))
                    Console.WriteLine(key + " = " + PlayerPrefs.All[key]);
                break;
            case "": break;
            default: Console.WriteLine("Commands: wait S, click PATH, call TYPE.METHOD [ARG], kill PATH, play PATH STATE, show PATH, prefs, quit"); break;
        }
    }

    /// <summary>
    /// Throws instead of returning null, so no command acts on a missing object, and Main prints
    /// the message.
    /// </summary>
    public static GameObject Find(string path) => Engine.Find(path) ?? throw new ArgumentException("no object at " + path);

    // What the event system does with a tap: a disabled or inactive button does nothing.
    public static void Click(string path)
    {
        Button button = Find(path).GetComponent<Button>();
        if (button.enabled && button.gameObject.activeInHierarchy) button.onClick.Invoke();
    }

    // What a button wired in a scene does: calls METHOD of the active component of TYPE.
    static void Call(string typeAndMethod, string arg)
    {
        // Splits at the last dot, so everything before it is the type name and the rest is the
        // method name.
        int dot = typeAndMethod.LastIndexOf('.');
        string typeName = typeAndMethod.Substring(0, dot);
        // Matches the simple name among the types in MainUtill's assembly, ignoring namespaces.
        // First throws when no type matches.
        Type type = typeof(MainUtill).Assembly.GetTypes().First(t => t.Name == typeName);
        MethodInfo method = type.GetMethod(typeAndMethod.Substring(dot + 1));
        object target = UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + typeName);
        // Each parameter is filled from the single argument. A GameObject parameter is looked up
        // as a path, a string is passed as typed, and any other type is converted with invariant
        // culture, e.g. "3" to int 3.
        object[] args = method.GetParameters().Select(p =>
            p.ParameterType == typeof(GameObject) ? Find(arg)
            : p.ParameterType == typeof(string) ? arg
            : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // Exceptions thrown inside the method arrive wrapped in TargetInvocationException. They
        // are logged unwrapped, and the loop goes on.
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException);
        }
    }

    static string Show(string path)
    {
        GameObject go = Find(path);
        // Starts the line such as "Menu/Shop: inactive". activeInHierarchy also reflects inactive
        // parents.
        string s = path + ": " + (go.activeInHierarchy ? "active" : "inactive");
        Text text = go.GetComponent<Text>();
        if (text != null) s += ", text \"" + text.text + "\"" + (text.enabled ? "" : " (hidden)");
        Image image = go.GetComponent<Image>();
        // Fill is printed with two decimals in invariant culture, so 0.5 shows as "0.50".
        if (image != null) s += ", fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + ", sprite " + (image.sprite != null ? image.sprite.name : "none");
        Button button = go.GetComponent<Button>();
        // Only a disabled button is reported; an enabled one adds nothing.
        if (button != null && !button.enabled) s += ", disabled";
        return s;
    }
}
