/*
 * Plays the helicopter level through the command lines that the example host reads (level, wait,
 * send, stick) and checks objects, flags and shared state afterwards. Most tests load a level and
 * wait 4 s, which is 200 frames. They then send button messages to GC, contacts to Helicopter or
 * joystick axes, and assert on positions, angles, activity, timeScale and printed ad lines.
 * Flight, Touch and Trackcounter look their value up again on every read, so they follow each new
 * level load. PlayerPrefs and GameManager.Instance are static and survive the loads within a test,
 * which the unlock checks rely on.
 */
using UnityEngine;
using Xunit;

public class FlightTests : Scene
{
    static HelicopterController Flight => Object("Helicopter").GetComponent<HelicopterController>();

    static HeliTouchController Touch => Object("GC").GetComponent<HeliTouchController>();

    /// <summary>
    /// The default is 0 here, while the example's show uses 1, so 0 means the pref was never set.
    /// </summary>
    static int Trackcounter => PlayerPrefs.GetInt("trackcounter", 0);

    [Fact]
    public void UpClimbsDownSinksAndTheStickTiltsAndMoves()
    {
        // Up stays held from UpPressed until UpPressedUp; the 2 s wait is 100 frames of 0.02 s.
        Run("level 3", "wait 4", "send GC UpPressed", "wait 2");
        Assert.Equal(50, Flight.EngineForce, 0.5);
        Assert.Equal(1.2f, Object("Helicopter").GetComponent<AudioSource>().pitch);
        Assert.True(Position("Helicopter").y > 1);
        // With no fourth word, OnCollisionExit is sent without a contact, or with null if the
        // method takes one.
        Run("send GC UpPressedUp", "send Helicopter OnCollisionExit", "send GC DownPressed", "wait 1");
        Assert.Equal(0, Flight.EngineForce);

        // No gravity here: Down's own sink is what lowers a helicopter that does not climb.
        Run("level 3", "wait 4", "send Helicopter OnCollisionExit", "send GC DownPressed", "wait 1");
        Assert.True(Position("Helicopter").y < -0.4f);
        Run("send GC DownPressedUp", "send GC RightPressed", "wait 1");
        // eulerAngles run 0..360, so a right turn of up to half a turn reads 10..180, while a left
        // turn would read near 360.
        Assert.InRange(Object("Helicopter").transform.eulerAngles.y, 10, 180);
        // The stick values stay set after this test, since the axes are held in a static
        // dictionary.
        Run("send GC RightPressedUp", "level 3", "wait 4", "send Helicopter OnCollisionExit", "stick 0 1", "wait 1");
        // eulerAngles.x is asin(-forward.y), so a value of 1..20 means the nose points somewhat
        // down.
        Assert.InRange(Object("Helicopter").transform.eulerAngles.x, 1, 20);
        Assert.True(Object("Helicopter").GetComponent<Rigidbody>().velocity.z > 0);
    }

    [Fact]
    public void TurningAndLeaningWaitForLiftOff()
    {
        // Without the OnCollisionExit that the test above sends, Right and a full forward stick
        // neither move nor turn the body.
        Run("level 3", "wait 4", "send GC RightPressed", "stick 0 1", "wait 1");
        // Vector3 equality compares fields exactly, so this needs the origin itself, not a value
        // near it.
        Assert.Equal(Vector3.zero, Position("Helicopter"));
        Assert.Equal(0, Object("Helicopter").transform.eulerAngles.y);
    }

    [Fact]
    public void StickAndButtonsSetTheTouchFlags()
    {
        // 0.1 s is 5 frames; these flags need no 4 s start-up wait.
        Run("level 3", "stick 0 1", "wait 0.1");
        Assert.True(Touch.forward);
        Run("stick 0 0", "wait 0.1");
        Assert.False(Touch.forward);
        Run("stick 1 0", "wait 0.1");
        Assert.True(Touch.leanright);
        // Horizontal 0.3 still counts as leaning right while Vertical -1 counts as backward, so
        // both flags hold at once.
        Run("stick 0.3 -1", "wait 0.1");
        Assert.True(Touch.backward);
        Assert.True(Touch.leanright);
        Run("send GC UpPressed", "send GC DownPressed", "send GC LeftPressed", "send GC RightPressed");
        Assert.True(Touch.moveup && Touch.movedown && Touch.left && Touch.right);
        Run("send GC UpPressedUp", "send GC DownPressedUp", "send GC LeftPressedUp", "send GC RightPressedUp");
        Assert.False(Touch.moveup || Touch.movedown || Touch.left || Touch.right);
    }

    [Fact]
    public void FireBlastsAndEndsTheGame()
    {
        // The fourth word makes a contact object named and tagged Fire. 'ad 3' is what the stub ad
        // SDK prints; 3 is not the rewarded index 4, so this ad does not set Reward.
        string printed = Run("level 3", "wait 4", "send Helicopter OnCollisionEnter Fire", "wait 2");
        Assert.True(Active("Blast"));
        Assert.Contains("ad 3", printed);
        Assert.True(GameManager.Instance.gameoverStatus);
        // GameoverDialog was built at x = -850, so 0 means it has been moved fully into place.
        Assert.Equal(0, Position("GameoverDialog").x);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Radar.enabled);
    }

    [Fact]
    public void FinishShowsTheWinDialogAndHidesNextOnTheLastLevel()
    {
        string printed = Run("level 6", "wait 4", "send Helicopter OnTriggerEnter collider");
        Assert.True(Active("WinDialog"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ad 3", printed);
        Assert.True(GameManager.Instance.gameoverStatus);
        Assert.False(Active("NextBtn"));
        // Each load rebuilds NextBtn active, so this checks that finishing level 5 does not hide
        // it.
        Run("level 5", "wait 0.1", "send Helicopter OnTriggerEnter collider");
        Assert.True(Active("NextBtn"));
    }

    [Fact]
    public void FinishUnlocksOnlyTheNextLevelAndNothingPastSix()
    {
        // Trace: finishing 1 gives 2 and finishing 2 gives 3; finishing 1 again and then 5 leaves
        // 3; with the pref set to 6, finishing 6 leaves 6.
        Run("level 1", "wait 0.1", "send Helicopter OnTriggerEnter collider");
        Assert.Equal(2, Trackcounter);
        Run("level 2", "wait 0.1", "send Helicopter OnTriggerEnter collider");
        Assert.Equal(3, Trackcounter);
        Run("level 1", "wait 0.1", "send Helicopter OnTriggerEnter collider");
        Run("level 5", "wait 0.1", "send Helicopter OnTriggerEnter collider");
        Assert.Equal(3, Trackcounter);
        PlayerPrefs.SetInt("trackcounter", 6);
        Run("level 6", "wait 0.1", "send Helicopter OnTriggerEnter collider");
        Assert.Equal(6, Trackcounter);
    }

    [Fact]
    public void CheckpointHidesItsNoticeThenShowsLevelEnd()
    {
        Run("level 2", "wait 4", "send Helicopter OnTriggerEnter collider2");
        Assert.False(Active("level2"));
        Assert.False(Active("characters0"));
        Assert.True(Active("notification"));
        // 2.4 s is 120 frames and 2.6 s is 130, so levelend appears and the notice goes somewhere
        // between those two frames.
        Run("wait 2.4");
        Assert.False(Active("levelend"));
        Run("wait 0.2");
        Assert.True(Active("levelend"));
        Assert.False(Active("notification"));
    }

    [Fact]
    public void TutorialTakesEightStepsInOrderThenWins()
    {
        Run("level 1", "wait 4");
        Assert.True(Active("Inst0") && Active("MsgPanel"));
        Assert.Equal(0, Time.timeScale);
        // Descend is not the first step's action, so Inst0 stays. The 1 s wait still runs 50
        // frames at timeScale 0, so Updates run while Time.time stands still.
        Run("send Level1 Descend", "wait 1");
        Assert.True(Active("Inst0"));
        // Step i is what Inst i asks for. 'stick 0 0' centres the stick before the last step,
        // since the axes would otherwise keep the -1 from step seven.
        string[][] steps =
        {
            new[] { "send GC UpPressed", "send Level1 Ascend", "send GC UpPressedUp" },
            new[] { "send Level1 TurnRight" },
            new[] { "send Level1 TurnLeft" },
            new[] { "stick 0 1" },
            new[] { "stick 0 -1" },
            new[] { "stick 1 0" },
            new[] { "stick -1 0" },
            new[] { "stick 0 0", "send Level1 Descend" },
        };
        // Each step runs its action, then 0.1 s for its Inst to close and time to run again, then
        // 10 s after which the next Inst opens and pauses time. After the eighth step the
        // WinDialog opens instead.
        for (int step = 0; step < 8; step++)
        {
            Run(steps[step]);
            Run("wait 0.1");
            Assert.False(Active("Inst" + step));
            Assert.Equal(1, Time.timeScale);
            Run("wait 10");
            if (step < 7)
            {
                Assert.True(Active("Inst" + (step + 1)));
                Assert.Equal(0, Time.timeScale);
            }
        }
        Assert.True(Active("WinDialog"));
        Assert.True(GameManager.Instance.gameoverStatus);
        // Winning the tutorial unlocks level 2, as finishing level 1 does above.
        Assert.Equal(2, Trackcounter);
    }
}
