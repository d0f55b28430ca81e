using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh through example/ and drives it with the start's commands.</summary>
public abstract class Play
{
    // The scripts' static fields as a newly launched game has them, put back before each test.
    static readonly List<(FieldInfo field, object value)> launched = typeof(GameData).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t =>
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        })
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToList();

    protected Play()
    {
        foreach (var (field, value) in launched) field.SetValue(null, value);
        Program.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
        Assert.Empty(Engine.errors);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static HealthManager Health => Object.FindObjectOfType<HealthManager>();
    protected static GameData Data => Object.FindObjectOfType<GameData>();
    protected static Vector3 PlayerAt => Find("Player").transform.position;
    protected static string Shown => Get<UnityEngine.UI.Text>("DialogueText").text;

    /// <summary>From the menu into the level, past the start dialogue.</summary>
    protected static void EnterLevel(string choice = "selectGirl")
    {
        Run("click 400 300", "send SelectCharacter " + choice, "wait 1.6");
        EndDialogue();
    }

    /// <summary>Presses continue until the dialogue ends.</summary>
    protected static void EndDialogue()
    {
        for (int i = 0; i < 20 && DialogueManager.isDialogueActive(); i++) Run("wait 0.4", "send DialogueManager DisplayNextSentence");
    }

    protected static void EnterParty()
    {
        EnterLevel();
        Run("touch DoorMat", "touch PartyDoor");
    }
}
