// Does Unity's part for the game: loads its scenes, then runs frames from commands typed one a
// line until the input ends or the game quits.
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Start();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            try
            {
                Run(words[0], words.Length > 1 ? words[1] : "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    private static void Run(string command, string rest)
    {
        string[] args = rest.Split(' ');
        switch (command)
        {
            case "move": Scenes.Move(float.Parse(args[0]), float.Parse(args[1])); break;
            case "key": Scenes.Press(Enum.Parse<KeyCode>(rest)); break;
            case "wait": Scenes.Wait(float.Parse(rest)); break;
            case "click": Scenes.Click(rest); break;
            case "type": Scenes.Type(rest); break;
            case "send": GameObject.Find(args[0]).SendMessage(args[1], args.Length > 2 ? Value(args[2]) : null); break;
            case "show": Show(); break;
            default: Console.WriteLine("Commands: move X Y, key K, wait S, click T, type T, send O M [A], show"); break;
        }
    }

    // An int or a bool where the word reads as one, else the word itself.
    private static object Value(string word)
    {
        if (int.TryParse(word, out int number)) return number;
        if (bool.TryParse(word, out bool flag)) return flag;
        return word;
    }

    private static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            string line = t.name + " " + t.position;
            TMP_Text label = t.GetComponent<TMP_Text>();
            SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
            if (label != null) line += " \"" + label.text + "\"";
            if (sprite != null) line += sprite.enabled ? " " + sprite.color : " hidden";
            Console.WriteLine(line);
        }
    }
}
