/*
 * Runs the game from console commands. It registers the scene builders, loads scene 0, then reads
 * one command per line until input ends or Application.Quit has been called. "frames N" advances
 * the engine N frames, and "hold" and "release" change which keys Input reports. "click" fires the
 * listeners of an active button found by name. "show" prints each active object's name, position,
 * angle and x scale, plus a hidden flag and any TextMeshProUGUI text.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// The host's part: starts the game at the menu, takes typed commands, and shows the scene as text,
// a renderer stand-in.
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        string line;
        // The quit flag is checked before each read, so the command that asked to quit runs to its
        // end and the loop stops before the next line.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Splits at the first space only: "click Story" gives command "click" and argument
            // "Story", and a line with no space gives an empty argument. A count or key name that
            // fails to parse falls through to "unknown command".
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            if (words[0] == "frames" && int.TryParse(argument, out int count))
            {
                Engine.Frames(count);
            }
            else if (words[0] == "hold" && Enum.TryParse(argument, out KeyCode key))
            {
                Input.Hold(key);
            }
            else if (words[0] == "release" && Enum.TryParse(argument, out key))
            {
                Input.Release(key);
            }
            else if (words[0] == "click")
            {
                Click(argument);
            }
            else if (words[0] == "show")
            {
                Show();
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }

    static void Click(string name)
    {
        Button button = Engine.objects.Find(o => o.activeSelf && o.name == name && o.GetComponent<Button>() != null)?.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("no active button " + name);
            return;
        }
        button.onClick.Invoke();
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.sceneIndex);
        foreach (GameObject shown in Engine.objects.FindAll(o => o.activeSelf))
        {
            Transform transform = shown.transform;
            // Invariant culture keeps "." as the decimal point, so the bottom paddle of the Pong
            // scene prints as "PlayerOne 0.00 -3.50 0.00 2.00".
            string line = string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} {2:0.00} {3:0.00} {4:0.00}", shown.name, transform.position.x, transform.position.y, transform.rotation.eulerAngles.z, transform.localScale.x);
            if (shown.GetComponent<Renderer>() is Renderer renderer && !renderer.enabled)
            {
                line += " hidden";
            }
            if (shown.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text)
            {
                line += " \"" + text.text + "\"";
            }
            Console.WriteLine(line);
        }
    }
}
