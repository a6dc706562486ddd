// The start: does the Unity editor's and player's part. It loads MainMenu, runs the frames and feeds the
// commands read from standard input, one a line, to the game until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static Program() => Scenes.Register();

    public static void Main()
    {
        Start();
        Flush("");
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
            Flush(Do(line));
        Console.WriteLine("The game has ended.");
    }

    public static void Start()
    {
        Engine.quit = false;
        SceneManager.LoadScene("MainMenu");
        Engine.Step();
    }

    // Runs one command; returns what it has to say, if anything.
    public static string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string Word(int i) => words.Length > i ? words[i] : "";
        var target = GameObject.Find(Word(1));
        switch (Word(0))
        {
            case "click" when target?.GetComponent<Button>() is Button button:
                button.Press();
                break;
            case "slider" when target?.GetComponent<Slider>() is Slider slider:
                slider.value = Number(Word(2));
                break;
            case "toggle" when target?.GetComponent<Toggle>() is Toggle toggle:
                toggle.isOn = Word(2) == "on";
                break;
            case "key" when Word(1) == "escape":
                Input.pressed.Add(KeyCode.Escape);
                break;
            case "key" when Word(1) is "left" or "right" or "up":
                Input.held.Add(Word(1));
                Engine.Run(Number(Word(2)));
                Input.held.Clear();
                return "";
            case "tap":
                Input.mousePosition = new Vector3(Number(Word(1)), Number(Word(2)), 0);
                Input.mousePressed = true;
                break;
            case "wait":
                Engine.Run(Number(Word(1)));
                return "";
            case "show":
                return Show();
            case "click" or "slider" or "toggle":
                return "There is no " + Word(0) + " named '" + Word(1) + "' on the screen.";
            default:
                return "Unknown command: " + line;
        }
        // The frame that takes the input, and the next, in which a scene that it loads starts.
        Engine.Run(2 * Engine.frameTime);
        return "";
    }

    static float Number(string word) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : 0;

    static string Format(float n) => n.ToString("0.##", CultureInfo.InvariantCulture);

    // What a player would see of each active object; moving things with where they are.
    static string Show()
    {
        var lines = new List<string> { "scene " + SceneManager.GetActiveScene().name };
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var seen = new List<string>();
            if (o.GetComponent<Text>() is Text text)
                seen.Add("\"" + text.text + "\"");
            if (o.GetComponent<Image>()?.sprite is Sprite sprite)
                seen.Add("sprite " + sprite.name);
            if (o.GetComponent<Button>() is Button button && !button.interactable)
                seen.Add("not interactable");
            if (o.GetComponent<Slider>() is Slider slider)
                seen.Add("value " + Format(slider.value));
            if (o.GetComponent<Toggle>() is Toggle toggle)
                seen.Add(toggle.isOn ? "on" : "off");
            if (o.GetComponent<AudioSource>() is AudioSource audio)
                seen.Add("volume " + Format(audio.volume));
            if (o.GetComponent<Animator>() is Animator animator && animator.enabled)
                seen.Add("playing " + animator.state);
            var renderer = o.GetComponent<SpriteRenderer>();
            if (renderer != null)
                seen.Add(renderer.color.a > 0 ? "shown" : "hidden");
            if (renderer != null || o.GetComponent<Collider2D>() != null || o.GetComponent<Camera>() != null)
                seen.Add("at " + o.transform.position);
            lines.Add(o.name + (seen.Count > 0 ? ": " + string.Join(", ", seen) : ""));
        }
        return string.Join(Environment.NewLine, lines);
    }

    // Prints what played since the last command, then what the command had to say.
    static void Flush(string said)
    {
        foreach (var played in Engine.events.GroupBy(e => e))
            Console.WriteLine(played.Count() > 1 ? played.Key + " (" + played.Count() + " times)" : played.Key);
        Engine.events.Clear();
        if (said != "")
            Console.WriteLine(said);
    }
}
