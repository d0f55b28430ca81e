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
        var way = SimonGame.way.Cast<string>().ToList();
        Assert.Equal('0', way[0][7]);
        Assert.Equal('3', way[^1][7]);
        Assert.Equal(way.Count, way.Distinct().Count());
        for (int k = 1; k < way.Count; k++)
            Assert.Equal(1, Math.Abs(way[k][7] - way[k - 1][7]) + Math.Abs(way[k][8] - way[k - 1][8]));
        Assert.Equal(SimonGame.GameState.ShowWay, SimonGame.check(way[0]));
        Run("wait " + way.Count);
        foreach (var block in way) Run("touch " + block);
        Assert.True(Get<Animator>("GateA").GetBool("isOpen"));
        Assert.False(Find("GateA").transform.GetChild(2).GetComponent<BoxCollider>().enabled);
        Assert.False(Find("GateA").transform.GetChild(3).GetComponent<BoxCollider>().enabled);
    }
}
