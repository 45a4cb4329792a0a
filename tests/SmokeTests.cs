using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void GamePlayRunsIdleWithoutException()
    {
        GameSetup game = PlayGame();
        Run(5);
        Assert.Equal("Level 01", game.levelNoText.text);
        AssertNoException();
    }
}
