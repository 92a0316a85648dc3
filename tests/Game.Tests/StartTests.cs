using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMenuWithTheSavedNameAndGoldAndExitQuits()
    {
        string data = HostRun.NewDataFolder();
        string first = HostRun.Run(data, "wait 0.5", "screen", "tap Exit");
        Assert.Contains("scene: main", first);
        string name = HostRun.Label(first, "NameLabel");
        Assert.False(string.IsNullOrEmpty(name));
        Assert.Equal("0", HostRun.Label(first, "GoldNumLabel"));
        Assert.Contains("Application.Quit", first);

        string second = HostRun.Run(data, "wait 0.5", "screen", "quit");
        Assert.Equal(name, HostRun.Label(second, "NameLabel"));
    }
}
