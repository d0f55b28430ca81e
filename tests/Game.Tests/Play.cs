using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh through example/ and drives it with the start's commands.</summary>
public abstract class Play
{
    protected Play()
    {
        // The scripts' static fields start as in a newly launched game.
        foreach (var type in typeof(GameData).Assembly.GetTypes()) type.TypeInitializer?.Invoke(null, null);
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
        Run("touch DoorMat", "touch PartyDoor", "");
    }
}
