/*
 * Checks level and party behaviour through commands: pickups, scrolls and the last door, dialogue
 * timing and triggers, moving, falling and linked platforms, the ball catcher, state kept across
 * doors, the music manager and timed effects. Each test starts fresh and reads results from scene
 * objects, GameData and HealthManager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    [Fact]
    public void GoldPickupsGoLeaveTheirEffectAndAddTheirValuesToTheCounter()
    {
        EnterLevel();
        Run("touch Gold", "touch BigGold");
        // The two pickups' values sum to 6.
        Assert.Equal("Gold: 6", Get<UnityEngine.UI.Text>("GoldText").text);
        Assert.Null(Find("Gold"));
        Assert.Null(Find("BigGold"));
        Assert.NotNull(Find("PickupEffect(Clone)"));
    }

    [Fact]
    public void EachScrollAddsToTheCountAndTheFirstAndSecondShowTheirDialogues()
    {
        EnterLevel();
        // The short waits let the typed sentence finish before Shown is read.
        Run("touch Scroll1", "wait 0.3");
        Assert.Equal(1, Data.scrollAmount);
        Assert.Equal("You found the first scroll.", Shown);
        EndDialogue();
        Run("touch Scroll2", "wait 0.5");
        Assert.Equal(2, Data.scrollAmount);
        Assert.Equal("You found the second scroll. The last door awaits.", Shown);
    }

    [Fact]
    public void WithTwoScrollsTheLastDoorOpensWithItsDialogue()
    {
        EnterLevel();
        Run("touch Scroll1");
        EndDialogue();
        Run("touch Scroll2");
        EndDialogue();
        Run("touch LastDoor", "wait 0.5");
        Assert.True(Get<Animator>("LastDoor").GetBool("isOpen"));
        Assert.False(Get<BoxCollider>("DoorLeft").enabled);
        Assert.False(Get<BoxCollider>("DoorRight").enabled);
        Assert.Equal("The two scrolls glow. The door opens.", Shown);
    }

    [Fact]
    public void WithOneScrollTheLastDoorStaysShutAndSaysScrollsAreMissing()
    {
        EnterLevel();
        Run("touch Scroll1");
        EndDialogue();
        Run("touch LastDoor", "wait 0.5");
        Assert.False(Get<Animator>("LastDoor").GetBool("isOpen"));
        Assert.True(Get<BoxCollider>("DoorLeft").enabled);
        Assert.Equal("You need two scrolls to open this door.", Shown);
    }

    [Fact]
    public void ThePlayersTouchOpensTheChestAndTurnsItsColliderOff()
    {
        EnterLevel();
        Run("touch Chest");
        Assert.True(Get<Animator>("Chest").GetBool("isOpen"));
        Assert.False(Get<BoxCollider>("Chest").enabled);
    }

    [Fact]
    public void TheStartDialogueShowsAfterItsDelayTypesItsSentencesAndHidesAtTheEndAndTheMasterIsFound()
    {
        // After 1.4 s the panel is not yet open; by 1.52 s it is, with only the start of the first
        // sentence typed, which is why EnterLevel waits 1.6 s.
        Run("click 400 300", "send SelectCharacter selectGirl", "wait 1.4");
        Assert.Null(Find("DialoguePanel"));
        Run("wait 0.12");
        Assert.Equal("Professor", Get<UnityEngine.UI.Text>("DialogueName").text);
        Assert.StartsWith("W", Shown);
        Assert.NotEqual("Welcome to the academy!", Shown);
        Run("wait 0.5");
        Assert.Equal("Welcome to the academy!", Shown);
        // Continuing starts the next sentence; continuing past the last hides the panel and gives
        // input back.
        Run("send DialogueManager DisplayNextSentence");
        Assert.StartsWith("F", Shown);
        Run("wait 0.5", "send DialogueManager DisplayNextSentence");
        Assert.Null(Find("DialoguePanel"));
        Assert.False(Data.disableInput);
        Run("touch Master", "wait 0.5");
        Assert.True(Get<Animator>("Master").GetBool("hasMaster"));
        Assert.Equal("You made it. Welcome, my student!", Shown);
    }

    [Fact]
    public void ATriggerStartsADialogueOnlyWhenNoneIsActive()
    {
        EnterParty();
        // Entering the party starts the DJ's dialogue at once, with one letter typed so far and
        // input off.
        Assert.Equal("DJ", Get<UnityEngine.UI.Text>("DialogueName").text);
        Assert.Equal("W", Shown);
        Assert.True(Data.disableInput);
        // Touching the DJ during its dialogue does not restart it, so the first sentence goes on
        // to its full text.
        Run("wait 0.5", "touch DJ");
        Assert.Equal("Welcome to the party!", Shown);
        EndDialogue();
        Assert.Null(Find("DialoguePanel"));
        // Once the dialogue has ended, leaving and touching again starts it over from its first
        // letter.
        Run("leave DJ", "touch DJ");
        Assert.NotNull(Find("DialoguePanel"));
        Assert.Equal("W", Shown);
    }

    [Fact]
    public void PlatformsMoveOverTheirDistancesCarryThePlayerAndTheXPlatformWaitsForAnAttackOnItsSwitch()
    {
        EnterLevel();
        Run("wait 0.5");
        // PlatformX is still at its start after 0.5 s because it moves only after the attack
        // touches its switch.
        Assert.Equal(10, Find("PlatformX").transform.position.x);
        Run("press X", "wait 0.05", "touch MeleeBook PlatformSwitch", "touch PlatformX", "wait 0.5");
        // Half a second on the moving platform carries the player about one unit along x.
        Assert.InRange(PlayerAt.x, 0.95f, 1.1f);
        Run("leave PlatformX", "touch PlatformZ", "wait 0.5", "leave PlatformZ");
        // Leaving the platforms must leave the player's external movement summing to zero.
        Assert.Equal(0, Get<PlayerControler>("Player").externalMovementX + Get<PlayerControler>("Player").externalMovementZ);
        Assert.InRange(System.Math.Abs(PlayerAt.z), 0.9f, 1.1f);
        float z = PlayerAt.z;
        // Standing on PlatformZ while on the spikes for 0.26 s moves the player at most one unit.
        Run("touch PlatformZ", "touch Spikes", "wait 0.26", "leave Spikes", "leave PlatformZ");
        Assert.InRange(System.Math.Abs(PlayerAt.z - z), 0f, 1f);
        var seen = new Dictionary<string, List<float>> { ["x"] = new(), ["y"] = new(), ["z"] = new(), ["conveyor"] = new() };
        // Each empty command lets the platforms move on; 400 samples span their full travel, about
        // 0 to 4 units, with y reaching at least 2.925 and the conveyor ranging about 2 to 50
        // along z.
        for (int i = 0; i < 400; i++)
        {
            Run("");
            seen["x"].Add(Find("PlatformX").transform.position.x - 10);
            seen["y"].Add(Find("PlatformY").transform.position.y);
            seen["z"].Add(Find("PlatformZ").transform.position.z - 10);
            seen["conveyor"].Add(Find("Conveyor").transform.position.z);
        }
        foreach (var axis in new[] { "x", "y", "z" })
        {
            Assert.InRange(seen[axis].Min(), -0.1f, 0f);
            Assert.InRange(seen[axis].Max(), 3.9f * (axis == "y" ? 0.75f : 1), 4.1f);
        }
        Assert.InRange(seen["conveyor"].Min(), 1.85f, 2f);
        Assert.InRange(seen["conveyor"].Max(), 49.9f, 50.1f);
    }

    [Fact]
    public void ATouchedPlatformVanishesAndReturnsAPlateSinksWithItsLinkedPlateAndTheBallRestarts()
    {
        EnterLevel();
        // The platform is still solid at 2.9 s, gone by 3.1 s and back 3 s later.
        Run("touch FallingPlatform", "wait 2.9");
        Assert.True(Get<BoxCollider>("FallingPlatform").enabled);
        Run("wait 0.2");
        Assert.False(Get<BoxCollider>("FallingPlatform").enabled);
        Assert.False(Get<MeshRenderer>("FallingPlatform").enabled);
        Run("wait 3");
        Assert.True(Get<BoxCollider>("FallingPlatform").enabled);
        Assert.True(Get<MeshRenderer>("FallingPlatform").enabled);
        Transform a = Find("PlateA").transform, b = Find("PlateB").transform;
        // PlateA sinks first and PlateB follows later; both rise back within 0.05 of zero once the
        // player leaves.
        Run("touch PlateA", "wait 0.4");
        Assert.True(a.position.y < -0.3f);
        Assert.Equal(0, b.position.y);
        Run("wait 1");
        Assert.True(b.position.y < -0.45f);
        Run("leave PlateA", "wait 1");
        Assert.InRange(a.position.y, 0, 0.05f);
        Assert.InRange(b.position.y, 0, 0.05f);
        var ball = Find("Ball").transform;
        Assert.True(ball.position.x > -17);
        // Touching the catcher puts the ball back near x = -18 with its x speed under 0.1.
        Run("touch Ball BallCatcher");
        Assert.InRange(ball.position.x, -18, -17.99f);
        Assert.True(Get<Rigidbody>("Ball").velocity.x < 0.1f);
    }

    [Fact]
    public void DoorsCarryHealthEnergyAndScrollsToThePartyAndBackToTheDoorMatWithoutTheStartDialogueAgain()
    {
        EnterLevel();
        // Spikes and the attack leave health at 80 and energy at 95, and both values must survive
        // the door.
        Run("touch Spikes", "press X", "touch Scroll1");
        EndDialogue();
        Run("touch DoorMat", "touch PartyDoor");
        Assert.Equal("PartyScene", Scene);
        Assert.Equal(new Vector3(0, 0, -3), PlayerAt);
        Assert.Equal(80, Health.currentHealth);
        Assert.Equal(95, Health.currentEnergy);
        // Returning puts the player at (15, 0, 0) and, even after 2 s, opens no start dialogue.
        Run("touch ExitDoor", "wait 2");
        Assert.Equal("Level", Scene);
        Assert.Equal(new Vector3(15, 0, 0), PlayerAt);
        Assert.Equal(80, Health.currentHealth);
        Assert.Equal(1, Data.scrollAmount);
        Assert.Null(Find("DialoguePanel"));
    }

    [Fact]
    public void OneMusicManagerPlaysOnAcrossScenesFollowsAFinishedTrackAndTakesTheSlidersVolume()
    {
        var manager = Get<AudioManager>("AudioManager");
        var sources = manager.sounds.Select(s => s.source).ToList();
        Assert.True(sources[0].isPlaying);
        // Sliding the volume sets every source to 0.3.
        Run("slide VolumeSlider 0.3");
        Assert.All(sources, s => Assert.Equal(0.3f, s.volume));
        Run("click 400 300", "send SelectCharacter selectGirl", "wait 4");
        // After 4 s in the level the same manager is present and its track index numb points at a
        // playing source.
        Assert.Same(manager, Get<AudioManager>("AudioManager"));
        Assert.True(sources[manager.numb].isPlaying);
        // Reloading scene 0 still leaves the first manager as the instance and as the object found
        // by name.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Run("");
        Assert.Same(manager, AudioManager.instance);
        Assert.Same(manager, Get<AudioManager>("AudioManager"));
    }

    [Fact]
    public void EffectsRemoveThemselvesAndTheDiscoLightGoesRedToBlueAndBackOverTwoSeconds()
    {
        EnterLevel();
        // A pickup effect is still there at 0.9 s and gone by 1.1 s.
        Run("touch Gold", "wait 0.9");
        Assert.NotNull(Find("PickupEffect(Clone)"));
        Run("wait 0.2", "touch PartyDoor");
        Assert.Null(Find("PickupEffect(Clone)"));
        var light = Get<Light>("DiscoLight");
        var blue = new List<float>();
        // In every sample red and blue sum to 1 within three decimals, and over 100 samples blue
        // reaches both 0 and 1.
        for (int i = 0; i < 100; i++)
        {
            Run("");
            blue.Add(light.color.b);
            Assert.Equal(1, light.color.r + light.color.b, 3);
        }
        Assert.InRange(blue.Min(), 0, 0.001f);
        Assert.InRange(blue.Max(), 0.999f, 1);
    }
}
