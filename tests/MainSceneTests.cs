using UnityEngine;
using Xunit;

public class MainSceneTests : GameTest
{
    [Fact]
    public void GameDataIsSavedAndLoadedAcrossARestart()
    {
        StartGame();
        Game.gamedata.levelSvs[2].bestTime = 31.5f;
        Game.AddExtraStar(2);
        StartGame();
        Assert.Equal(31.5f, Game.gamedata.levelSvs[2].bestTime);
        Assert.Equal(2, Game.gamedata.extraStars);
        Assert.Equal(200, Game.gamedata.levelSvs.Length);
    }
}
