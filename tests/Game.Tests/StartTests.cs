using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void StartGameAndSelectGirlEnterTheLevelWithGirlAndTheMenusGameData()
    {
        var data = Data;
        Run("click 400 300", "send SelectCharacter selectGirl", "");
        Assert.Equal("Level", Scene);
        Assert.NotNull(Find("Player"));
        Assert.NotNull(Find("Girl"));
        Assert.Null(Find("Boy"));
        Assert.Null(Find("Prof"));
        Assert.Same(data, Data);
    }
}
