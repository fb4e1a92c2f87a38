/*
 * Checks that ReturnSecondsToMinutes shows _thetimetaken as two-digit minutes and seconds with the
 * fraction dropped, so 75.4 gives 01 : 15.
 */
using UnityEngine;
using Xunit;

public class GameTimerTests
{
    [Fact]
    public void ReturnSecondsToMinutesFormatsTheTimeTaken()
    {
        GameTimer timer = new GameObject("Timer").AddComponent<GameTimer>();
        timer._thetimetaken = 75.4f;
        Assert.Equal("01 : 15", timer.ReturnSecondsToMinutes());
        timer._thetimetaken = 605;
        Assert.Equal("10 : 05", timer.ReturnSecondsToMinutes());
    }
}
