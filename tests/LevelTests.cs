using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
    [Fact]
    public void LevelStartShowsOnlyTheChosenLevelAndItsIntro()
    {
        Run("level 3", "wait 1");
        Assert.Equal(0, Position("LevelPre3").x);
        Run("wait 3.1");
        Assert.Equal("268", TimerText);
        Assert.True(Active("Level3"));
        Assert.False(Active("Level1"));
        Assert.Equal(-850, Position("LevelPre3").x);
        Assert.True(Radar.enabled);
    }

    [Fact]
    public void LevelStartFollowsEachLevelsOwnRules()
    {
        Run("level 1", "wait 0.1");
        Assert.Equal("150", TimerText);
        Assert.False(Radar.Show);
        Assert.False(Active("RadarText"));
        Run("level 2", "wait 0.1");
        Assert.True(Active("RadarText"));
        Assert.True(Radar.Show);
        Run("level 5", "wait 0.1");
        Assert.Equal(new Vector3(244, -2.7f, -1168), Position("Helicopter"));
    }
}
