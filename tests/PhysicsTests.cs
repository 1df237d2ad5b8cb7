/*
 * The jobs that rest on the 2D physics: the enemy's walk, the ground rule, the moving platform's
 * body, wind, and the impact sounds of spent ammo.
 */
using System;
using UnityEngine;
using Xunit;

public class PhysicsTests : SceneTest
{
    [Fact]
    public void GoomboxWalksAndTurnsAtAWallAndAtALedge()
    {
        Goombox enemy = null;
        Engine.Build(() =>
        {
            Level.Box("Ground", new Vector2(0f, -1f), new Vector2(6f, 2f));
            Level.Box("Wall", new Vector2(2.5f, 0.5f), new Vector2(1f, 1f));
            Level.Goombox(new Vector2(0f, 0.4f));
            enemy = Level.enemy;
        });
        // Thirty frames of 1/60 s are half a second, and by then the enemy must be heading right
        // at 2 units a second.
        Frames(30);
        Assert.Equal((true, 2f), (enemy.movingRight, enemy.rigidbody.velocity.x));
        Frames(30);
        Assert.False(enemy.movingRight);
        // By frame 60 it has met the wall at x 2 and turned, with its centre between 1 and 1.61.
        Assert.InRange(enemy.transform.position.x, 1f, 1.61f);
        // 150 frames walk 5 units. That is more than the roughly 4.6 from x 1.6 to the ledge at
        // -3, so it must have turned at the ledge and be coming back. A y still at 0.4 shows it
        // never fell off.
        Frames(150);
        Assert.True(enemy.movingRight);
        Assert.InRange(enemy.transform.position.x, -2.6f, -1f);
        Assert.Equal(0.4f, enemy.transform.position.y, 2);
    }

    [Fact]
    public void GroundCheckCountsFloorsButNotWallsOrCeilings()
    {
        Rigidbody2D body = null;
        Engine.Build(() =>
        {
            // The floor's top is at y 0 across x -5 to 5, the wall covers x 1 to 3 and y 0 to 6,
            // and the ceiling covers x -4 to -2 and y 2.5 to 3.5. The unit body starts resting on
            // the floor.
            Level.Box("Floor", new Vector2(0f, -1f), new Vector2(10f, 2f));
            Level.Box("Wall", new Vector2(2f, 3f), new Vector2(2f, 6f));
            Level.Box("Ceiling", new Vector2(-3f, 3f), new Vector2(2f, 1f));
            body = Level.Box("Body", new Vector2(0f, 0.5f), Vector3.one, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
        });
        var contacts = new ContactPoint2D[4];
        Frames(2);
        Assert.True(Util.CheckIsGrounded(body, new ContactFilter2D(), contacts));
        // At (0.4, 3) the body's right side is at 0.9, just short of the wall, and its bottom is
        // 2.5 above the floor. Pushing right therefore touches only the wall, whose normal points
        // back along -x.
        body.position = new Vector2(0.4f, 3f);
        Push(body, new Vector2(20f, 0f));
        Assert.False(Util.CheckIsGrounded(body, new ContactFilter2D(), contacts));
        Assert.Equal(new Vector2(-1f, 0f), contacts[0].normal);
        // At (-3, 1.8) the body's top is at 2.3, under the ceiling's bottom at 2.5, and its bottom
        // at 1.3 is clear of the floor. The only contact is then the ceiling, with normal (0, -1).
        body.position = new Vector2(-3f, 1.8f);
        Push(body, new Vector2(0f, 20f));
        Assert.False(Util.CheckIsGrounded(body, new ContactFilter2D(), contacts));
        Assert.Equal(new Vector2(0f, -1f), contacts[0].normal);
    }

    /// <summary>
    /// Contacts are those of the last step, so the body keeps moving into the surface.
    /// </summary>
    private static void Push(Rigidbody2D body, Vector2 velocity)
    {
        for (int i = 0; i < 3; i++)
        {
            // The velocity setter also wakes the body, so a body that fell asleep still moves.
            body.velocity = velocity;
            Frames(1);
        }
    }

    [Fact]
    public void KinematicPlatformMovesItsBodyAndCarriesWhatStandsOnIt()
    {
        Rigidbody2D crate = null;
        Engine.Build(() =>
        {
            // The platform runs from (0, 0) to (0, 2). At speed 3, 20 frames (1/3 s) carry it 1
            // unit, to (0, 1).
            Level.Platform(new Vector2(0f, 0f), new Vector2(0f, 2f));
            crate = Level.Box("Crate", new Vector2(0f, 0.75f), Vector3.one, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
        });
        Level.platform.speed = 3f;
        Level.platform.TurnOn();
        Frames(20);
        Near(new Vector3(0f, 1f), Level.platform.rigidbody.position);
        // The crate started 0.75 above the platform's centre. A y between 1.65 and 1.8 keeps about
        // that offset, so the crate rode up rather than staying behind.
        Assert.InRange(crate.position.y, 1.65f, 1.8f);
    }

    [Fact]
    public void WindWakesPushesAlongItsUpAndCapsSpeedWhileOn()
    {
        Rigidbody2D crate = null;
        Engine.Build(() =>
        {
            // The wind area, centred at (0, 2) with size 4 by 4, covers x -2 to 2 and y 0 to 4, so
            // the crate resting at (-1, 0.5) is inside it.
            Level.Wind(new Vector2(0f, 2f), new Vector2(4f, 4f));
            Level.Box("Floor", new Vector2(0f, -1f), new Vector2(10f, 2f));
            crate = Level.Box("Crate", new Vector2(-1f, 0.5f), Vector3.one, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
        });
        Wind wind = Level.wind;
        // Sixty frames let the crate settle and sleep. TurnOn must wake it at once, before any
        // frame runs.
        Frames(60);
        Assert.True(crate.IsSleeping());
        wind.TurnOn();
        Assert.False(crate.IsSleeping());
        Assert.True(wind.particles.isPlaying && wind.audio.isPlaying && wind.particleWind.gameObject.activeSelf);
        Frames(30);
        // After half a second the crate must be above y 1, lifted against gravity. A speed of 40
        // must then be cut to Wind.maxVelocity within two frames.
        Assert.True(crate.position.y > 1f);
        crate.velocity = new Vector2(40f, 0f);
        Frames(2);
        Assert.Equal(Wind.maxVelocity, crate.velocity.magnitude, 2);

        wind.TurnOff();
        Assert.False(wind.particles.isPlaying || wind.audio.isPlaying || wind.particleWind.gameObject.activeSelf);
        // With the wind off and the velocity zeroed, 10 frames of gravity at the 9.81 used below
        // give about 9.81 × 10 / 60 ≈ 1.6 units a second downwards, past the -1 checked.
        crate.velocity = Vector2.zero;
        Frames(10);
        Assert.True(crate.velocity.y < -1f);
    }

    [Theory]
    [InlineData(typeof(Bullet))]
    [InlineData(typeof(Clip))]
    [InlineData(typeof(Shell))]
    public void DroppedAmmoSoundsAsLoudAsItLands(Type script)
    {
        GameObject ammo = null;
        Engine.Build(() =>
        {
            Level.Box("Floor", new Vector2(0f, -1f), new Vector2(10f, 2f));
            ammo = Level.Ammo("Ammo", new GameObject("Weapon"), script);
        });
        // The ammo is moved to y 2.1 above the floor's top at 0, and its simulation, collider and
        // object are switched on so it falls.
        ammo.transform.position = new Vector3(0f, 2.1f);
        ammo.GetComponent<Rigidbody2D>().simulated = true;
        ammo.GetComponent<BoxCollider2D>().enabled = true;
        ammo.SetActive(true);
        // Falling about 2 units at 9.81 takes near 0.64 s, so 60 frames (one second) are enough
        // for it to land.
        Frames(60);
        // dynamic reads the audio field by name from whichever of the three scripts is under test.
        AudioSource audio = ((dynamic)ammo.GetComponent(script)).audio;
        Assert.True(audio.isPlaying);
        // The landing speed is sqrt(2 × 9.81 × 2) ≈ 6.26, so the volume is 0.1 of that, about
        // 0.63, compared after rounding both to one decimal.
        Assert.Equal(Mathf.Sqrt(2f * 9.81f * 2f) * 0.1f, audio.volume, 1);
        // A shell must have played one of its two named clips. For Bullet and Clip, the played
        // clip or its name must be null.
        Assert.Contains(audio.lastPlayed?.name, script == typeof(Shell) ? new[] { "shell 1", "shell 2" } : new string[] { null });
    }
}
