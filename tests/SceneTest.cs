using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's scene, time and keys are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from an empty scene with time running and a fixed random seed.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.buildSettings = Scenes.buildSettings;
        Host.Clear();
        Host.quitRequested = false;
        Time.timeScale = 1;
        UnityEngine.Random.InitState(1);
    }

    /// <summary>
    /// Holds the keys for the given frames, as the example's `KEYS FRAMES` command does.
    /// </summary>
    protected static void Run(int frames, params string[] keys)
    {
        Host.keys = new HashSet<string>(keys);
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
        }
    }

    /// <summary>
    /// Runs single frames until done, at most the given count, so a broken job fails instead of hanging.
    /// </summary>
    protected static void RunUntil(Func<bool> done, int most, params string[] keys)
    {
        for (int i = 0; i < most && !done(); i++)
        {
            Run(1, keys);
        }
    }

    /// <summary>
    /// The lowest and highest x that the object reaches in the given frames.
    /// </summary>
    protected static (float min, float max) RangeOfX(Transform transform, int frames)
    {
        float min = transform.position.x, max = min;
        for (int i = 0; i < frames; i++)
        {
            Run(1);
            min = Math.Min(min, transform.position.x);
            max = Math.Max(max, transform.position.x);
        }
        return (min, max);
    }

    /// <summary>
    /// What Debug.Log and Gizmos print while the action runs.
    /// </summary>
    protected static string Printed(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
