/*
 * Checks that the saved Amount unlocks paints and that Scene1 and Scene2 count bus stops
 * differently, by playing scenes through the base class's Play commands.
 */
using UnityEngine;
using Xunit;

// The rules and branches the jobs rest on.
public class RuleTests : Played
{
    /// <summary>
    /// Each paint is tested on both sides of its threshold: for paint 1, 2599 stays locked and 2600
    /// unlocks.
    /// </summary>
    [Theory]
    [InlineData(2599, 1, true)]
    [InlineData(2600, 1, false)]
    [InlineData(6399, 2, true)]
    [InlineData(6400, 2, false)]
    public void PaintsUnlockAtTheirSavedAmount(int amount, int paint, bool locked)
    {
        PlayerPrefs.SetInt("Amount", amount);
        Play("load BusSelection");
        // Next is tapped once per paint index, so paint 2 needs two taps.
        for (int i = 0; i < paint; i++) Play("tap BusSelectionManager Next");
        // Lets the scene update before the shown buttons are checked.
        Play("run 0.05");
        Assert.Equal(locked, Shown("LockButton"));
        Assert.Equal(!locked, Shown("SelectButton"));
    }

    [Theory]
    [InlineData("Scene1", 1)]
    [InlineData("Scene2", 2)]
    public void OnlyScene1PinsTheStopCount(string scene, int count)
    {
        Play("load " + scene, "run 0.05", "drive BusStop1", "run 5", "drive BusStop2", "run 5");
        Assert.Equal(count, BusMovements.CountStopNo);
        // Kid2 should be inactive only when the count reaches 2.
        Assert.Equal(count == 2, !Object("Kid2").activeSelf);
    }
}
