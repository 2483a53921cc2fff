using Xunit;

/// <summary>
/// One test a job of the game's job list, played through the player's input.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void J1_StartChainOpensLoadSceneThenTheMenu()
    {
        Start();
        Do("wait 1.98");
        Assert.Equal(Scenes.First, Scene);
        Do("wait 0.07");
        Assert.Equal("LoadScene", Scene);
        Assert.NotNull(Find<LoadSc>("Loading"));
        Do("wait 2.93");
        Assert.Equal("LoadScene", Scene);
        Do("wait 0.07");
        Assert.Equal("MenuScene", Scene);
    }
}
