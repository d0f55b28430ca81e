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
        Assert.Equal("Gold: 6", Get<UnityEngine.UI.Text>("GoldText").text);
        Assert.Null(Find("Gold"));
        Assert.Null(Find("BigGold"));
        Assert.NotNull(Find("PickupEffect(Clone)"));
    }
}
