/*
 * The scripts that need only objects, time and coroutines: Switch, PathFollower, SpinningObject.
 */
using UnityEngine;
using Xunit;

public class ScriptTests : SceneTest
{
    [Fact]
    public void SwitchTogglesColoursFiresEventsAndTurnsOffOnItsTimer()
    {
        Switch target = null;
        int on = 0, off = 0;
        Engine.Build(() => target = Level.Switch(Vector2.zero));
        target.On.AddListener(() => on++);
        target.Off.AddListener(() => off++);
        target.timer = 0f;
        Frames(1);
        Assert.Equal(Color.red, target.GetComponent<SpriteRenderer>().color);

        // Activate turns an off switch on and green. Activate(false) turns it off without raising
        // Off, while TurnOff raises Off even when the switch is already off.
        target.Activate();
        Assert.True(target.isOn);
        Assert.Equal(Color.green, target.GetComponent<SpriteRenderer>().color);
        target.Activate(false);
        Assert.Equal((false, 1, 0), (target.isOn, on, off));
        target.TurnOff();
        Assert.Equal((false, 1, 1), (target.isOn, on, off));

        // At 60 frames a second, the 0.5-second timer still holds at 25 frames (0.42 s) and has
        // switched off by 35 (0.58 s), raising Off and going red.
        target.timer = 0.5f;
        target.TurnOn();
        Frames(25);
        Assert.True(target.isOn);
        Frames(10);
        Assert.Equal((false, 2, 2), (target.isOn, on, off));
        Assert.Equal(Color.red, target.GetComponent<SpriteRenderer>().color);
    }

    [Theory]
    [InlineData(false, false, 1f, 0.75f)]
    [InlineData(true, false, 0.823f, 0.823f)]
    [InlineData(false, true, 1f, 1f)]
    public void PathFollowerPingPongsLoopsOrStopsAtTheEnd(bool loop, bool stop, float x, float y)
    {
        PathFollower follower = null;
        int reached = 0;
        // The path is 2 units long. At speed 5.4, 25 frames cover 5.4 × 25 / 60 = 2.25 units, 0.25
        // past the end.
        Engine.Build(() => follower = Level.Platform(new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(1f, 1f)));
        follower.rigidbody = null;
        follower.speed = 5.4f;
        follower.loopBackToStart = loop;
        follower.stopAtEnd = stop;
        follower.ReachedEnd.AddListener(() => reached++);
        follower.TurnOn();
        Frames(25);
        // Ping-pong comes back down to (1, 0.75). Looping runs 0.25 along the diagonal to the
        // start, 1 - 0.25 / 1.414 ≈ 0.823 on each axis. Stopping holds at (1, 1) and raises
        // ReachedEnd once.
        Near(new Vector3(x, y), follower.transform.position);
        Assert.Equal((!stop, stop ? 1 : 0), (follower.isOn, reached));
    }

    [Fact]
    public void PathFollowerSwitchesOnAndOffAndDrawsItsPath()
    {
        PathFollower follower = null;
        Engine.Build(() => follower = Level.Platform(new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(1f, 1f)));
        follower.speed = 6f;
        // At speed 6, five frames cover 0.5 units, and nothing moves after TurnOff, leaving (0.5,
        // 0).
        follower.Activate();
        Frames(5);
        follower.TurnOff();
        Frames(5);
        Near(new Vector3(0.5f, 0f), follower.transform.position);
        follower.Activate();
        Assert.True(follower.isOn);

        // Each leg is drawn as a green line, followed by a red half-size cube at the last point
        // and a green quarter-size sphere at the first.
        Engine.Send(follower, "OnDrawGizmos");
        Assert.Equal(new[]
        {
            ("line", Color.green, new Vector3(0f, 0f), new Vector3(1f, 0f)),
            ("line", Color.green, new Vector3(1f, 0f), new Vector3(1f, 1f)),
            ("cube", Color.red, new Vector3(1f, 1f), Vector3.one / 2f),
            ("sphere", Color.green, new Vector3(0f, 0f), Vector3.one * 0.25f)
        }, Gizmos.drawn);
    }

    [Fact]
    public void SpinningObjectTurnsBySpeedPerSecond()
    {
        SpinningObject spinner = null;
        Engine.Build(() => spinner = new GameObject("Spinner", typeof(SpinningObject)).GetComponent<SpinningObject>());
        spinner.speed = 90f;
        Frames(60);
        // At 90 degrees a second, 60 frames make one second, so the spinner ends at 90 on z.
        Assert.Equal(90f, spinner.transform.eulerAngles.z, 1);
    }
}
