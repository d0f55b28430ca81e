// The start: does the engine's part for the game in src/ on the stand-in in stubs/UnityEngine.
// It builds the scenes (Scenes.cs) and turns typed commands into frames, keys, clicks, messages
// and contacts; all behaviour comes from the game's scripts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Status());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            Console.WriteLine(Status());
        }
    }

    /// <summary>Registers the scenes in build order and loads the first.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Run("");
    }

    public static void Run(string line)
    {
        var p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (p.FirstOrDefault())
        {
            case null: break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(p[1]) / Engine.step); i > 1; i--) Engine.Frame();
                break;
            case "press": foreach (var k in p.Skip(1)) Engine.Press(Key(k)); break;
            case "hold": Engine.Hold(Key(p[1])); break;
            case "release": Engine.Release(Key(p[1])); break;
            case "click": Engine.Click(float.Parse(p[1]), float.Parse(p[2])); break;
            case "send":
                object value = p.Length == 4 ? float.Parse(p[3]) : p.Length == 5 ? new Vector2(float.Parse(p[3]), float.Parse(p[4])) : null;
                // The Input System hands its messages an InputValue.
                Find(p[1]).SendMessage(p[2], p[2].StartsWith("On") ? new InputValue(value) : value);
                break;
            case "slide": Find(p[1]).GetComponent<Slider>().value = float.Parse(p[2]); break;
            case "touch": Engine.Touch(Find(p[1]), Find(p.Length > 2 ? p[2] : "Player")); break;
            case "leave": Engine.Leave(Find(p[1]), Find(p.Length > 2 ? p[2] : "Player")); break;
            case "hit": Engine.Hit(Find(p[1]), Find(p[2])); break;
            case "bump": Engine.Bump(Find("Player").GetComponent<CharacterController>(), Find(p[1])); break;
            default: throw new ArgumentException("unknown command " + p[0]);
        }
        // A loaded scene is first seen after its first frame.
        if (Engine.Frame()) Engine.Frame();
    }

    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    public static string Status()
    {
        var player = GameObject.Find("Player");
        var health = UnityEngine.Object.FindObjectOfType<HealthManager>();
        var data = UnityEngine.Object.FindObjectOfType<GameData>();
        var panel = GameObject.Find("DialoguePanel");
        // Simon blocks whose Cube is not the grey BlockController gives it at start.
        var lit = Scenes.blocks.Where(b => b != null)
            .Select(b => (b.name, c: b.transform.GetChild(1).GetComponent<Renderer>().material.GetColor("_Color")))
            .Where(b => !b.c.Equals(new Color(0.6f, 0.6f, 0.5411765f)))
            .Select(b => $"{b.name} ({b.c.r:F2}, {b.c.g:F2}, {b.c.b:F2})");
        return $"[{SceneManager.GetActiveScene().name}]"
            + (player != null ? $" player {player.transform.position}" : "")
            + (health != null ? $" health {health.currentHealth}/{health.maxHealth} energy {health.currentEnergy}/{health.maxEnergy}" : "")
            + (GameObject.Find("GoldText") is GameObject gold ? $" | {gold.GetComponent<Text>().text}" : "")
            + (data != null ? $" | scrolls {data.scrollAmount}" : "")
            + (panel != null ? $" | {Text(panel, "DialogueName")}: {Text(panel, "DialogueText")}" : "")
            + (lit.Any() ? " | blocks: " + string.Join(", ", lit) : "")
            + (Engine.drawn.Count > 0 ? " | gui: " + string.Join("; ", Engine.drawn).Replace("\n", "\\n") : "");
    }

    static string Text(GameObject panel, string child) => panel.transform.Find(child).GetComponent<Text>().text;
}
