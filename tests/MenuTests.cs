using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void LaunchShowsStartPanelCoinsVersionAndRestoresPrefs()
    {
        Start();
        Assert.True(Active("Panel0"));
        Assert.Equal("2000", Text("CurrencyText0"));
        Assert.Equal("Version 1.0", Text("VersionText"));
        Assert.True(Active("FreeCashPrompt"));
        Assert.Equal(2000, PlayerPrefs.GetFloat("Currency"));
        Assert.Empty(Host.Errors);
    }
}
