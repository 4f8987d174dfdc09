using System.Collections.Generic;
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
        Host.keys = new HashSet<string>();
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
}
