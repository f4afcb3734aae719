/*
 * Drives whole levels through typed commands and checks the scene afterwards. Each test starts
 * from the reset in the Scene constructor, since xUnit builds a new instance for every Fact. Run
 * executes the commands, advances play with "wait" and returns the printed output, while helpers
 * read positions, active flags, the timer text and the radar. A panel sits at x 0 when shown and
 * at x -850 when hidden.
 */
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
        // After 1 + 3.1 = 4.1 seconds the level 3 timer has gone from 270 to 268, so ticking has
        // begun by then.
        Assert.Equal("268", TimerText);
        Assert.True(Active("Level3"));
        Assert.False(Active("Level1"));
        Assert.Equal(-850, Position("LevelPre3").x);
        Assert.True(Radar.enabled);
    }

    [Fact]
    public void LevelStartFollowsEachLevelsOwnRules()
    {
        // Waiting 0.1 seconds after each "level" command lets the new level's start-up settings
        // take effect before they are read.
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

    [Fact]
    public void CountdownTicksFromThreeSecondsAndEndsInGameOver()
    {
        Run("level 3", "wait 2.9");
        Assert.Equal("270", TimerText);
        // At 2.9 + 272.1 = 275 seconds in all, the timer stops at "1" rather than 0, and game over
        // is already set.
        string printed = Run("wait 272.1");
        Assert.True(GameManager.Instance.gameoverStatus);
        Assert.Contains("ad 3", printed);
        Assert.Equal("1", TimerText);
        Assert.True(Object("LevelFail").GetComponent<AudioSource>().isPlaying);
        Assert.False(Object("BGsound").GetComponent<AudioSource>().isPlaying);
        Assert.False(Radar.enabled);
        Assert.Equal(0, Position("GameoverDialog").x);
    }

    [Fact]
    public void PauseStopsTheCountAndContinueRestartsIt()
    {
        // The pause began at 5 seconds, yet time still runs 0.9 seconds later, so the freeze comes
        // after a delay.
        string printed = Run("level 3", "wait 5", "send GC Paused", "wait 0.9");
        Assert.Contains("ad 2", printed);
        Assert.Equal(1, Time.timeScale);
        Run("wait 3");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(0, Position("PauseScreen").x);
        Assert.Equal("268", TimerText);
        Run("send GC Continue", "wait 2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal(-850, Position("PauseScreen").x);
        Assert.Equal("266", TimerText);
        // A continue within the pause's first second leaves time running.
        Run("send GC Paused", "wait 0.5", "send GC Continue", "wait 1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HelpScreenShowsUntilContinue()
    {
        Run("level 3", "wait 0.1", "send GC showHelpScreen");
        Assert.True(Active("HelpScreen"));
        Run("send GC Continue");
        Assert.False(Active("HelpScreen"));
    }

    [Fact]
    public void ReplayNextAndMenuLoadTheirScenes()
    {
        // Replay restarts level 3, so its timer is back at 270 after 0.1 seconds, even though 10
        // seconds had passed.
        Run("level 3", "wait 10", "send GC replayBtn", "wait 0.1");
        Assert.Equal(3, GameManager.Instance.currentLevel);
        Assert.Equal("270", TimerText);
        Assert.True(Active("Level3"));
        Run("send GC NextBtn", "wait 1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Active("Level4"));
        Assert.False(Active("Level3"));
        Assert.Equal(0, Position("LevelPre4").x);
        // Going to the menu from a paused game must still reset the time scale and unpause the
        // audio.
        Run("send GC Paused", "wait 1.1", "send GC mainMenuBtn");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(Object("GC"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void RewardedVideoResumesPlayWith120Seconds()
    {
        Run("level 3", "wait 275", "send GC WatchVideo", "wait 2");
        Assert.False(GameManager.Instance.gameoverStatus);
        Assert.False(GameManager.Instance.Reward);
        Assert.Equal(1, Time.timeScale);
        // The reward restarts the clock at 120 seconds, and 2 seconds later it shows 118.
        Assert.Equal("118", TimerText);
        Assert.Equal(-850, Position("GameoverDialog").x);
    }
}
