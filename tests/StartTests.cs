using Xunit;

public class StartTests
{
    [Fact]
    public void TheHostLoadsTheTableAndShowsTheTitle()
    {
        string output = new Game().Run("wait 1", "screen");
        Assert.Contains("config server: GET /table.json?time=", output);
        Assert.Contains("main_state 2000", Game.After(output, "screen"));
    }
}
