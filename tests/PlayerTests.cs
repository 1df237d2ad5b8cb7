/*
 * The jobs the player drives, through a PlayerController whose PlayerInput reads the project's
 * PlayerActions asset, with keys and mouse held over frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Input;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void RunsUpToTheCapSlowsByDragAndJumpsOnlyFromTheGround()
    {
        PlayerController player = Player();
        // Holding D for 60 frames must reach maxVelocityX and stay there, to two decimal places,
        // rather than keep accelerating.
        Frames(60, KeyCode.D);
        Assert.Equal(player.maxVelocityX, player.rigidbody.velocity.x, 2);
        // Holding no keys releases D, and drag must bring the horizontal speed to between 0 and
        // 0.1 within 30 frames.
        Frames(30);
        Assert.InRange(player.rigidbody.velocity.x, 0f, 0.1f);
        Frames(1, KeyCode.Space);
        Assert.InRange(player.rigidbody.velocity.y, 6.5f, 7f);
        Frames(20);
        // Twenty frames after the jump the player is still rising, so a second Space press must
        // not jump again: the upward speed stays below 4, under the 6.5 a fresh jump gives.
        Frames(1, KeyCode.Space);
        Assert.InRange(player.rigidbody.velocity.y, 0f, 4f);
    }

    [Fact]
    public void StandingOnAPlatformSkipsDrag()
    {
        // The platform path runs along y -0.25 from x 0 to 5, under the player, who is lifted to y
        // 0.55 and given 10 frames to land on it.
        PlayerController player = Player(() => Level.Platform(new Vector2(0f, -0.25f), new Vector2(5f, -0.25f)));
        player.rigidbody.position = new Vector2(0f, 0.55f);
        Frames(10);
        // The speed is set directly after landing and is still 3 ten frames later, so no drag acts
        // on the platform, unlike the floor in the first test.
        player.rigidbody.velocity = new Vector2(3f, 0f);
        Frames(10);
        Assert.Equal(3f, player.rigidbody.velocity.x, 2);
    }

    [Fact]
    public void ACopyOfTheActionsKeepsOneReceiverWired()
    {
        PlayerController player = Player();
        // The map in use before the copy is kept so the assertion can show that it is still
        // enabled but is no longer the one the player reads.
        InputActionMap old = player.input.Player.Get();
        player.input.Player.SetCallbacks(player);
        // The copy replaces the map behind player.input.Player, and the deactivate and reactivate
        // cycle makes OnDisable and OnEnable run against it.
        player.input.MakePrivateCopyOfActions();
        player.gameObject.SetActive(false);
        player.gameObject.SetActive(true);
        Assert.True(old.enabled && player.input.Player.enabled && player.input.Player.Get() != old);
        // Right mouse toggles slow motion on each press, so if both the old and the copied map
        // delivered this press to the player it would toggle twice and leave inSlowMo false.
        Frames(1, KeyCode.Mouse1);
        Assert.True(player.inSlowMo);
    }

    [Fact]
    public void PicksUpOneWeaponOfEachTypeAndSwitchesBySlot()
    {
        Pistol second = null;
        PlayerController player = Player(() =>
        {
            Level.Weapon<SwingyWeapon>(new Vector2(1f, 0.3f));
            Level.Pistol(new Vector2(2f, 0.3f));
            second = Level.Pistol(new Vector2(3f, 0.3f));
            Level.Shotgun(new Vector2(4f, 0.3f));
        });
        Frames(70, KeyCode.D);
        // Four pickups fill only three slots. The second pistol is left without a holder, so a
        // type already carried is not taken again, and the shotgun, taken last, is in hand.
        Assert.Equal(new[] { 0, 1, 2 }, player.collectedWeapons.Keys);
        Assert.IsType<Shotgun>(player.heldWeapon);
        Assert.Null(second.holder);

        // Alpha2 selects slot 1, so number keys count from one while slots count from zero.
        Frames(1, KeyCode.Alpha2);
        Assert.IsType<Pistol>(player.heldWeapon);
        Weapon shotgun = player.collectedWeapons[2];
        Assert.False(shotgun.currentlyEquipped || shotgun.sprite.activeSelf || shotgun.GetComponent<Collider2D>().enabled);
        Assert.True(player.heldWeapon.sprite.activeSelf && player.heldWeapon.GetComponent<Collider2D>().enabled);
        // Starting from slot 1, scrolling up goes to slot 2, up again wraps to slot 0, and down
        // from 0 wraps back to 2.
        foreach (var (wheel, expected) in new[] { (1f, 2), (1f, 0), (-1f, 2) })
        {
            Engine.scroll = wheel;
            Frames(1);
            Assert.Same(player.collectedWeapons[expected], player.heldWeapon);
        }
    }

    [Fact]
    public void PistolRecoilsTogglesASwitchAndSpendsAmmoOnlyInTheAir()
    {
        Switch target = null;
        PlayerController player = Player(() =>
        {
            Level.Pistol(new Vector2(0f, 0.3f));
            target = Level.Switch(new Vector2(6f, 0.5f));
        });
        target.timer = 0f;
        // Aim maps the switch's world point (6, 0.5) to screen (1100, 475).
        Aim(6f, 0.5f);
        Frames(5);
        var pistol = (Pistol)player.heldWeapon;
        Frames(1, KeyCode.Mouse0);
        // A ground shot pushes the player away from the target, below -5 on x. It switches the
        // target on, shows the flash and spawns one Bullet, and currentBullets stays at 3, so
        // ground shots spend nothing.
        Assert.True(player.rigidbody.velocity.x < -5f);
        Assert.True(target.isOn && pistol.fireFlash.activeSelf);
        Assert.Equal((3, 1), (pistol.currentBullets, Object.FindObjectsOfType<Bullet>().Length));
        Frames(1);
        Frames(1, KeyCode.Mouse0);
        Assert.True(target.isOn);

        // Jumping, then holding fire for 30 frames in the air, spends exactly one bullet, 3 to 2.
        Frames(20, KeyCode.Space);
        Frames(30, KeyCode.Mouse0);
        Frames(1);
        Assert.Equal(2, pistol.currentBullets);
        // With the magazine empty, a press plays emptySound and moves horizontal speed by at most
        // 0.5, so there is no recoil. Within 90 more frames the pistol refills to 3, plays
        // reloadSound and spawns one Clip.
        pistol.currentBullets = 0;
        Frames(20);
        float speed = player.rigidbody.velocity.x;
        Frames(1, KeyCode.Mouse0);
        Assert.Equal(pistol.emptySound, pistol.audio.lastPlayed);
        Assert.InRange(player.rigidbody.velocity.x - speed, -0.5f, 0.5f);
        Frames(90);
        Assert.Equal((3, 1), (pistol.currentBullets, Object.FindObjectsOfType<Clip>().Length));
        Assert.Equal(pistol.reloadSound, pistol.audio.lastPlayed);
    }

    [Fact]
    public void ShotgunEjectsItsShellHalfWayThroughTheCooldown()
    {
        PlayerController player = Player(() => Level.Shotgun(new Vector2(0f, 0.3f)));
        Aim(6f, 0.5f);
        Frames(5);
        var shotgun = (Shotgun)player.heldWeapon;
        Frames(1, KeyCode.Mouse0);
        Assert.True(player.rigidbody.velocity.x < -10f);
        // No Shell exists 26 frames after the shot, and exactly one does at 36.
        Frames(25);
        Assert.Empty(Object.FindObjectsOfType<Shell>());
        Frames(10);
        Assert.Single(Object.FindObjectsOfType<Shell>());
        // lastPlayed is cleared first so that the check shows Reload itself played reloadSound.
        shotgun.audio.lastPlayed = null;
        shotgun.Reload();
        Assert.Equal(shotgun.reloadSound, shotgun.audio.lastPlayed);
    }

    [Fact]
    public void SwingingTheWeaponPushesOnlyWhileAirborne()
    {
        PlayerController player = Player(() => Level.Weapon<SwingyWeapon>(new Vector2(0f, 0.3f)));
        // Swinging the aim from right to nearly straight up while grounded must leave the
        // horizontal speed at 0.
        Aim(5f, 0.5f);
        Frames(5);
        Aim(0.1f, 5f);
        Frames(5);
        Assert.Equal(0f, player.rigidbody.velocity.x, 3);
        // Once airborne, swinging the aim to 5 units right of the player must raise horizontal
        // speed by over 0.2 within two frames.
        Frames(30, KeyCode.Space);
        Vector2 at = player.rigidbody.position;
        float speed = player.rigidbody.velocity.x;
        Aim(at.x + 5f, at.y);
        Frames(2);
        Assert.True(player.rigidbody.velocity.x > speed + 0.2f);
    }

    [Fact]
    public void AimsAtTheMouseAndFramesShakesAndZoomsTheCamera()
    {
        PlayerController player = Player(() => Level.Pistol(new Vector2(0f, 0.3f)));
        Aim(2f, 0.5f);
        Frames(5);
        Near(new Vector3(2f, 0f), player.mouseFollowPoint.transform.localPosition);
        // The follow point's weight falls from 1 to 0.5 as its offset grows to the 3-unit clamp
        // shown below, so at 2 units it is 1 - 0.5 × 2/3 ≈ 0.667.
        Assert.Equal(Mathf.Lerp(1f, 0.5f, 2f / 3f), player.targetGroup.m_Targets[1].weight, 3);
        Near(Vector3.right, player.heldWeapon.transform.right);
        Aim(10f, 0.5f);
        Frames(1);
        Near(new Vector3(3f, 0f), player.mouseFollowPoint.transform.localPosition);

        var vCam = Object.FindObjectOfType<Cinemachine.CinemachineVirtualCamera>();
        var noise = vCam.GetComponent<Cinemachine.CinemachineBasicMultiChannelPerlin>();
        // Firing raises camera noise above 0.9 and kicks the weapon back on its local x. After 200
        // frames both return to 0 and the lens settles at minCameraSize.
        Frames(1, KeyCode.Mouse0);
        Assert.True(noise.m_AmplitudeGain > 0.9f && player.heldWeapon.transform.localPosition.x < -0.1f);
        Frames(200);
        Assert.Equal(0f, noise.m_AmplitudeGain);
        Assert.Equal(0f, player.heldWeapon.transform.localPosition.x, 2);
        Assert.Equal(player.minCameraSize, vCam.m_Lens.OrthographicSize, 1);
        Frames(20, KeyCode.Space);
        Assert.True(vCam.m_Lens.OrthographicSize > player.minCameraSize + 0.05f);
    }

    [Fact]
    public void SlowMotionTogglesOnAPressDrainsThenRefillsAfterTheDelay()
    {
        PlayerController player = Player();
        // After one press and 60 frames, timeScale equals slowTimePercent and the meter has
        // drained to 2.5.
        Frames(1, KeyCode.Mouse1);
        Frames(60);
        Assert.Equal(player.slowTimePercent, Time.timeScale);
        Assert.Equal(2.5f, player.slowMoCurrentAmount, 1);
        Frames(1, KeyCode.Mouse1);
        Frames(1);
        Assert.Equal(1f, Time.timeScale);
        float drained = player.slowMoCurrentAmount;
        // The meter holds for 50 frames after slow motion ends, has risen by frame 70, and is full
        // at slowMoAmount 60 frames later, not beyond it.
        Frames(50);
        Assert.Equal(drained, player.slowMoCurrentAmount);
        Frames(20);
        Assert.True(player.slowMoCurrentAmount > drained);
        Frames(60);
        Assert.Equal(player.slowMoAmount, player.slowMoCurrentAmount);
    }

    [Theory]
    [InlineData(true, 1.5f)]
    [InlineData(false, 0.5f)]
    public void FallingOntoTheEnemyStompsItAndBounces(bool jumpHeld, float bounce)
    {
        // movementSpeed is zeroed so the enemy stays at x 3, and the player is dropped onto it
        // from y 3.
        PlayerController player = Player(() => Level.Goombox(new Vector2(3f, 0.4f)));
        Level.enemy.movementSpeed = 0f;
        player.rigidbody.position = new Vector2(3f, 3f);
        // Level.enemy converts to false once the enemy is destroyed, which ends the loop early,
        // with 60 frames as the limit.
        for (int i = 0; i < 60 && Level.enemy; i++)
        {
            Frames(1, jumpHeld ? new[] { KeyCode.Space } : new KeyCode[0]);
        }
        Assert.True(!Level.enemy && player.gameObject.activeSelf);
        // A stomp with Space held bounces at 1.5 × jumpSpeed and one without it at 0.5 ×, with up
        // to 0.5 below either value allowed.
        Assert.InRange(player.rigidbody.velocity.y, player.jumpSpeed * bounce - 0.5f, player.jumpSpeed * bounce);
    }

    [Fact]
    public void WalkingIntoTheEnemyKillsThePlayerAndEndsSlowMotion()
    {
        PlayerController player = Player(() => Level.Goombox(new Vector2(3f, 0.4f)));
        // Slow motion is on before the walk, so the timeScale check shows that the player's death
        // ends it.
        Frames(1, KeyCode.Mouse1);
        Frames(90, KeyCode.D);
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Level.enemy);
    }

    [Fact]
    public void TheKillBoxHidesThePlayerWhoReturnsAtTheCheckpointTwoSecondsLater()
    {
        GameObject checkpoint = null;
        PlayerController player = Player(() =>
        {
            Level.Pistol(new Vector2(0f, 0.3f));
            Level.Trigger("Pit", new Vector2(3f, 0.5f), Vector3.one, typeof(KillBox));
            checkpoint = new GameObject("Checkpoint");
        });
        // The checkpoint sits at x -5, behind the start, and is registered before any frame runs.
        checkpoint.transform.position = new Vector3(-5f, 0.5f);
        GameManager.Instance.SetCheckpoint(checkpoint);
        Engine.realTime = true;
        Frames(60, KeyCode.D);
        Assert.False(player.gameObject.activeSelf);
        // The pistol is emptied while the player is hidden, so the later count of 3 shows it
        // refilled on return.
        player.heldWeapon.currentBullets = 0;
        Frames(110);
        Assert.True(player.gameObject.activeSelf);
        Near(checkpoint.transform.position, player.transform.position, 0.1f);
        Assert.Equal(0f, player.rigidbody.velocity.magnitude, 1);
        Assert.Equal(3, player.heldWeapon.currentBullets);
    }

    [Fact]
    public void CheckpointBoxesSetTheCheckpointOnlyOnceWhenTriggerOnce()
    {
        GameObject first = null, second = null;
        PlayerController player = Player(() =>
        {
            first = Box(2f, false);
            second = Box(4f, true);
        });
        Frames(60, KeyCode.D);
        Assert.Same(second, GameManager.Instance.playerCheckpoint);
        // Walking back left crosses the repeatable box and resets the checkpoint. Walking right
        // again over the spent once-only box leaves it unchanged.
        Frames(80, KeyCode.A);
        Assert.Same(first, GameManager.Instance.playerCheckpoint);
        Frames(80, KeyCode.D);
        Assert.Same(first, GameManager.Instance.playerCheckpoint);
    }

    private static GameObject Box(float x, bool once)
    {
        // At 2 units tall and centred at y 1, the box spans 0 to 2 above the floor, so a walking
        // player passes through it.
        var box = Level.Trigger("CheckpointBox", new Vector2(x, 1f), new Vector2(0.5f, 2f), typeof(CheckpointBox)).GetComponent<CheckpointBox>();
        box.triggerOnce = once;
        // The assignment's value, the new checkpoint object, is returned so the caller can compare
        // it with playerCheckpoint.
        return box.associatedCheckpoint = new GameObject("Checkpoint");
    }
}
