/*
 * Drives the Simon block puzzle: touching a start block fills SimonGame.way with block names, the
 * game lights them in turn, and touching them in order opens that path's gate while a wrong block
 * reloads the level. In block names the row digit sits at index 7 and the column digit at index 8.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SimonTests : Play
{
    [Fact]
    public void WayAIsAPathOfAdjacentBlocksFromRowZeroToRowThreeAndWalkingItOpensGateA()
    {
        EnterLevel();
        Run("touch startA");
        // A path starts in row 0, ends in row 3, repeats no block and steps one cell at a time:
        // BlockA_12 to BlockA_13 gives digit differences 0 and 1, summing to 1.
        var way = SimonGame.way.Cast<string>().ToList();
        Assert.Equal('0', way[0][7]);
        Assert.Equal('3', way[^1][7]);
        Assert.Equal(way.Count, way.Distinct().Count());
        for (int k = 1; k < way.Count; k++)
            Assert.Equal(1, Math.Abs(way[k][7] - way[k - 1][7]) + Math.Abs(way[k][8] - way[k - 1][8]));
        Assert.Equal(SimonGame.GameState.ShowWay, SimonGame.check(way[0]));
        Assert.EndsWith($"| blocks: {way[0]} (0.00, 1.00, 0.00)", Program.Status());
        // One second per block lets the whole showing finish, after which the status lists no lit
        // block.
        Run("wait " + way.Count);
        Assert.DoesNotContain("blocks:", Program.Status());
        foreach (var block in way) Run("touch " + block);
        Assert.True(Get<Animator>("GateA").GetBool("isOpen"));
        Assert.False(Find("GateA").transform.GetChild(2).GetComponent<BoxCollider>().enabled);
        Assert.False(Find("GateA").transform.GetChild(3).GetComponent<BoxCollider>().enabled);
    }

    /// <summary>
    /// Reads the colour of the block's second child, the mesh whose tint changes as the path is
    /// shown.
    /// </summary>
    static Color Shade(string block) => Find(block).transform.GetChild(1).GetComponent<MeshRenderer>().material.GetColor("_Color");

    [Fact]
    public void StartBlocksShowTheirPathThenResetAndPathsBAndCCloseTheGateBeforeWhileTheGateControllerOpensItsGate()
    {
        EnterLevel();
        Assert.True(Get<Animator>("Gate").GetBool("isOpen"));
        Assert.False(Find("Gate").transform.GetChild(3).GetComponent<BoxCollider>().enabled);
        // Paths run A, B, C, so walking B leaves GateA shut and walking C leaves GateB shut.
        foreach (var path in "ABC")
        {
            Run("touch start" + path);
            var way = SimonGame.way.Cast<string>().ToList();
            Assert.Equal(new Color(0, 1, 0, 1), Shade(way[0]));
            Run("wait 1");
            Assert.Equal(new Color(0.4f, 1, 0.4f, 1), Shade(way[0]));
            Run("wait " + way.Count);
            Assert.Equal(new Color(0.6f, 0.6f, 0.5411765f, 1), Shade(way[0]));
            foreach (var block in way) Run("touch " + block);
        }
        Assert.False(Get<Animator>("GateA").GetBool("isOpen"));
        Assert.True(Find("GateA").transform.GetChild(2).GetComponent<BoxCollider>().enabled);
        Assert.False(Get<Animator>("GateB").GetBool("isOpen"));
        Assert.True(Find("GateB").transform.GetChild(3).GetComponent<BoxCollider>().enabled);
        Assert.True(Get<Animator>("GateC").GetBool("isOpen"));
    }

    [Fact]
    public void AWrongBlockTurnsRedAndReloadsTheLevel()
    {
        EnterLevel();
        Run("touch startA");
        Run("wait " + SimonGame.way.Count);
        // Takes the first row-0 block that is not the path's first, e.g. BlockA_01 when the path
        // starts at BlockA_00.
        var wrong = Enumerable.Range(0, 4).Select(j => "BlockA_0" + j).First(name => name != (string)SimonGame.way[0]);
        var block = Find(wrong);
        // The material is kept before the touch because the reload destroys the block, which
        // Unity's == then reports as null.
        var material = block.transform.GetChild(1).GetComponent<MeshRenderer>().material;
        Run("touch " + wrong);
        Assert.Equal(new Color(0.8627451f, 0.078431375f, 0.23529412f, 1f), material.GetColor("_Color"));
        Assert.True(block == null);
        Assert.Equal("Level", Scene);
        Assert.NotNull(Find(wrong));
    }
}
