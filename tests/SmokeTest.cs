using Xunit;
public class SmokeTest : GameTest
{
    [Fact]
    public void Starts()
    {
        Assert.Contains("Week1Status: Up Next!", Run("press PlayButton"));
    }
}
