/*
 * Base of the tests: a fresh engine for each, a small scene with the player, and input over frames.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Holds the keys for that many frames, releasing all others.
    /// </summary>
    protected static void Frames(int count, params KeyCode[] keys)
    {
        Engine.keys.Clear();
        Engine.keys.UnionWith(keys);
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Puts the pointer over a world point of the example's camera (at the origin, 50 pixels a unit).
    /// </summary>
    protected static void Aim(float x, float y)
    {
        Engine.mousePosition = new Vector3(800f + x * 50f, 450f + y * 50f);
    }

    /// <summary>
    /// A game manager, a long floor with its top at 0, and the player standing at the origin.
    /// </summary>
    protected static PlayerController Player(Action more = null)
    {
        Engine.Build(() =>
        {
            new GameObject("GameManager", typeof(GameManager));
            Level.Box("Floor", new Vector2(0f, -1f), new Vector2(40f, 2f));
            Level.Player(new Vector2(0f, 0.5f));
            more?.Invoke();
        });
        return Level.player;
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.02f)
    {
        Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");
    }
}
