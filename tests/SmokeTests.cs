using Xunit;

public class SmokeTests : World
{
    [Fact]
    public void Boots()
    {
        StartGame();
        Assert.Equal("StartPanel", Scenes.Shown().name);
    }
}
