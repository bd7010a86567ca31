using Xunit;

public class SmokeTest : Play
{
    [Fact]
    public void Level1Opens()
    {
        StartLevel(1);
        Assert.Equal(GameManager.GameState.Play, GameManager.Instance.gameState);
    }
}
