/*
 * Checks the menu and character select: the Start Game button, the characters that SelectCharacter
 * and EnableCharacter show or hide across scenes, and that Program.Main stops reading input once
 * escape quits.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void StartGameAndSelectGirlEnterTheLevelWithGirlAndTheMenusGameData()
    {
        // Taken in the menu so Assert.Same can show the level keeps the same GameData object.
        var data = Data;
        Run("click 400 300", "send SelectCharacter selectGirl");
        Assert.Equal("[Level] player (0.00, 0.00, 0.00) health 100/100 energy 100/100 |  | scrolls 0", Program.Status());
        Assert.NotNull(Find("Girl"));
        Assert.Null(Find("Boy"));
        Assert.Null(Find("Prof"));
        Assert.Same(data, Data);
    }

    [Fact]
    public void TheMenuDrawsInstructionsAndAStartGameButtonAtCentreThatLoadsSceneOne()
    {
        Assert.Contains(Engine.drawn, d => d.StartsWith("Label") && d.Contains("Instructions"));
        // The button spans x 300 to 500 and y 275 to 325, so a click at 400 300 hits it and one at
        // 10 590 misses.
        Assert.Contains("Button (300, 275, 200, 50) \"Start Game\"", Engine.drawn);
        Run("click 10 590");
        Assert.Equal("Menu", Scene);
        Run("click 400 300");
        Assert.Equal("CharacterSelect", Scene);
    }

    [Fact]
    public void NextSceneKeepsTheChoiceSetProfPicksProfAndUnsetBookHidesTheBook()
    {
        Run("click 400 300", "send SelectCharacter nextScene");
        Assert.NotNull(Find("Boy"));
        Assert.Null(Find("Girl"));
        Run("send EnableCharacter setProf", "touch DoorMat", "touch PartyDoor");
        Assert.NotNull(Find("Prof"));
        Assert.Null(Find("Boy"));
        Run("touch ExitDoor");
        Assert.Equal("Level", Scene);
        Assert.NotNull(Find("Prof"));
        Assert.Null(Find("Boy"));
        Assert.NotNull(Find("Book"));
        Run("send EnableCharacter unsetBook");
        Assert.Null(Find("Book"));
    }

    [Fact]
    public void HoldingEscapeQuitsAndTheStartStopsReadingCommands()
    {
        // Main reads commands from Console.In; output is discarded here and the real writer put
        // back even if Main throws.
        var stdout = Console.Out;
        Console.SetOut(new StringWriter());
        Console.SetIn(new StringReader("click 400 300\nsend SelectCharacter selectGirl\nhold escape\ntouch PartyDoor\n"));
        try { Program.Main(); }
        finally { Console.SetOut(stdout); }
        Assert.True(Engine.quit);
        // The level is still shown, so the touch after the escape line was never run.
        Assert.Equal("Level", Scene);
    }
}
