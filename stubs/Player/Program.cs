// Stand-in for the Unity player: loads the first scene, then runs the commands read from standard input (see README) until it ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        // Quitting sets this flag, and the loop below ends once the command that quit has
        // returned, before the next line is read.
        Application.quitting += () => quit = true;
        Scenes.Register();
        SceneManager.LoadScene("KochavaScene");
        // The first frame loads the first scene, the next one starts it.
        PlayerLoop.RunFrame();
        // Unity runs frames on its own clock, while here time moves only inside the wait, drag and
        // key commands, so nothing changes between commands.
        PlayerLoop.RunFrame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line, Console.Out);
        }
        // Unity writes PlayerPrefs by itself when the player quits; here nothing reaches the file
        // until this call.
        PlayerPrefs.Save();
    }

    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = line.Trim().Substring(words.FirstOrDefault()?.Length ?? 0).Trim();
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                PlayerLoop.RunSeconds(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "click":
                var button = Live<Button>().FirstOrDefault(b => b.gameObject.name == argument && b.interactable && b.enabled);
                if (button == null) output.WriteLine("no button " + argument + " to click");
                else button.onClick.Invoke();
                break;
            case "type":
                var field = Live<InputField>().FirstOrDefault();
                if (field == null) output.WriteLine("no input field");
                else
                {
                    field.text = argument;
                    field.onValueChanged.Invoke(argument);
                    field.onEndEdit.Invoke(argument);
                }
                break;
            case "drag":
                Drag(words.Skip(1).ToList(), output);
                break;
            case "key" when argument == "escape":
                Input.PressKey(KeyCode.Escape);
                PlayerLoop.RunFrame();
                break;
            case "focus" when argument == "on" || argument == "off":
                PlayerLoop.SendFocus(argument == "on");
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("commands: wait S | click NAME | type TEXT | drag A B C | key escape | focus on|off | show");
                break;
        }
    }

    /// <summary>Presses on the first tile showing the first letter, moves over the others a frame each, lets go.</summary>
    private static void Drag(List<string> letters, TextWriter output)
    {
        var used = new List<LetterBox>();
        Vector3 position = Vector3.zero;
        foreach (string letter in letters)
        {
            LetterBox tile = Live<LetterBox>().FirstOrDefault(t => t.Letter == letter && !used.Contains(t))
                ?? Live<LetterBox>().FirstOrDefault(t => t.Letter == letter);
            if (tile == null)
            {
                output.WriteLine("no tile " + letter);
                break;
            }
            used.Add(tile);
            position = Camera.main.WorldToScreenPoint(tile.transform.position);
            // The pointer jumps from tile centre to tile centre, one frame each, with no positions
            // in between, unlike a finger or mouse moving in Unity.
            Input.SetMouse(position, true);
            PlayerLoop.RunFrame();
        }
        Input.SetMouse(position, false);
        PlayerLoop.RunSeconds(0.3f);
    }

    /// <summary>Top to bottom: each active text with its object's name, each active button and each other active UI image.</summary>
    private static void Show(TextWriter output)
    {
        output.WriteLine("scene " + PlayerLoop.ActiveScene);
        foreach (GameObject go in PlayerLoop.LiveObjects().Where(o => o.activeInHierarchy).OrderByDescending(o => o.transform.position.y))
        {
            string name = go.transform.parent == null ? go.name : go.transform.parent.gameObject.name + "/" + go.name;
            if (go.GetComponent<Text>() is Text text) output.WriteLine($"  {name}: {text.text}");
            if (go.GetComponent<TMPro.TextMeshProUGUI>() is TMPro.TextMeshProUGUI tmp) output.WriteLine($"  {name}: {tmp.text}");
            if (go.GetComponent<TextMesh>() is TextMesh mesh && go.transform.parent == null) output.WriteLine($"  {name}: {mesh.text}");
            var letters = ChildLetters(go);
            if (letters.Length > 0) output.WriteLine($"  {name}: {string.Concat(letters.Select(t => t.gameObject.activeSelf ? t.text : "_"))}");
            if (go.GetComponent<Selectable>() is Selectable s) output.WriteLine($"  [{name}]" + (s.interactable && s.enabled ? "" : " (not interactable)"));
            else if (go.GetComponent<Image>() != null) output.WriteLine($"  image {name}");
        }
    }

    private static TextMesh[] ChildLetters(GameObject go) =>
        PlayerLoop.LiveObjects().Where(o => o.transform.parent == go.transform).Select(o => o.GetComponent<TextMesh>()).Where(t => t != null).ToArray();

    private static IEnumerable<T> Live<T>() where T : Component =>
        PlayerLoop.LiveObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());
}
