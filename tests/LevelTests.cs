/*
 * The example's own level as scene 0: the HUD, the pause menu, and the restart after a fall with
 * no checkpoint.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// SceneManager.LoadScene only records the index and the scene is built at the end of a frame,
    /// so frames must run before the scene's objects can be reached.
    /// </summary>
    public LevelTests()
    {
        Engine.scenes.Add(Level.Build);
        SceneManager.LoadScene(0);
        Frames(2);
    }

    [Fact]
    public void HudShowsAmmoTheSlowMotionBarAndTheCrosshair()
    {
        InGameCanvas canvas = Level.canvas;
        // The ammo text must be empty on the first frame and again after Alpha1, and read 3/3 only
        // after the longer run holding D.
        Frames(1, KeyCode.D);
        Assert.Equal("", canvas.ammoCounter.text);
        Assert.False(canvas.slowMoMeter.gameObject.activeSelf);
        Frames(40, KeyCode.D);
        Assert.Equal("3/3", canvas.ammoCounter.text);
        Frames(2, KeyCode.Alpha1);
        Assert.Equal("", canvas.ammoCounter.text);

        Frames(60, KeyCode.Mouse1);
        // The bar's width is 200 times the player's slow-motion amount divided by 3, so an amount
        // of 1.5 gives a width of 100, checked to within 1.
        Assert.True(canvas.slowMoMeter.gameObject.activeSelf);
        Assert.Equal(200f * Level.player.slowMoCurrentAmount / 3f, canvas.slowMoMeter.GetComponent<RectTransform>().sizeDelta.x, 1.0);

        // The crosshair must follow the aimed world point, here (2, 3), one frame after aiming.
        Aim(2f, 3f);
        Frames(1);
        Assert.True(canvas.crosshair.gameObject.activeSelf);
        Near(new Vector3(2f, 3f), canvas.crosshair.transform.position);

        // After Engine.Reset, a scene holding only what Level.Canvas builds must get through a
        // frame without writing to standard error. The old writer is put back before the assert,
        // so a failure still leaves later output on the real stream.
        Engine.Reset();
        Engine.Build(() => Level.Canvas());
        TextWriter stderr = Console.Error;
        var errors = new StringWriter();
        Console.SetError(errors);
        Frames(1);
        Console.SetError(stderr);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void EscapePausesAndTheMenuButtonsWork()
    {
        InGameCanvas canvas = Level.canvas;
        // Holding Mouse1 before pausing shows two things: leaving the pause with Escape gives back
        // the player's slowTimePercent, and the Continue button below gives back 1. While paused
        // at timeScale 0, the player must not move even with D held.
        Frames(1, KeyCode.Mouse1);
        Frames(1, KeyCode.Escape);
        Assert.True(GameManager.Instance.gameIsPaused && canvas.pauseMenu.activeSelf && Cursor.visible);
        Assert.Equal(0f, Time.timeScale);
        Vector2 at = Level.player.rigidbody.position;
        Frames(30, KeyCode.D);
        Assert.Equal(at, Level.player.rigidbody.position);
        Frames(1, KeyCode.Escape);
        Assert.False(GameManager.Instance.gameIsPaused || canvas.pauseMenu.activeSelf || Cursor.visible);
        Assert.Equal(Level.player.slowTimePercent, Time.timeScale);

        Frames(1, KeyCode.Mouse1);
        Frames(1, KeyCode.Escape);
        // The button handlers are called directly, not through input. The credits panel must show
        // while the pause menu is open, and Exit is checked through Engine.quitRequested.
        canvas.Pause_CreditsPressed();
        Assert.True(canvas.creditsPanel.activeInHierarchy);
        canvas.Pause_CreditsClosePressed();
        Assert.False(canvas.creditsPanel.activeSelf);
        canvas.Pause_ContinuePressed();
        Assert.False(GameManager.Instance.gameIsPaused || canvas.pauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        canvas.Pause_ExitPressed();
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void FallingIntoThePitWithNoCheckpointRestartsTheSceneKeepingTheManager()
    {
        GameManager manager = GameManager.Instance;
        PlayerController first = Level.player;
        // 180 frames are three seconds at 1/60 s each, enough for the fall from (7.5, -7) and the
        // reload at the end of a frame.
        first.rigidbody.position = new Vector2(7.5f, -7f);
        Engine.realTime = true;
        Frames(180);
        // A destroyed object tests false, so the first player must be gone, while the manager is
        // the same Instance, kept across the load. The new player must stand at (-13, -5.5).
        Assert.False(first);
        Assert.True(manager && manager == GameManager.Instance);
        Near(new Vector3(-13f, -5.5f), Level.player.transform.position);
        // Pausing after the reload checks that the surviving manager drives the new scene's pause
        // menu.
        Frames(1, KeyCode.Escape);
        Assert.True(manager.gameIsPaused && Level.canvas.pauseMenu.activeSelf);
    }
}
