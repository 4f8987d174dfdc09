// Stand-in for the Unity engine, which can't be had here: time, input, logging, gizmos, the
// animator and sprite that nothing renders, and the host's frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Time
{
    public static float timeScale = 1;
    public static float fixedDeltaTime = 0.02f;
    public static float deltaTime => fixedDeltaTime * timeScale;
}

public static class Input
{
    /// <summary>
    /// Horizontal is right minus left, Vertical up minus down, as held in this frame.
    /// </summary>
    public static float GetAxisRaw(string axisName)
    {
        return axisName == "Horizontal" ? Held("right") - Held("left") : Held("up") - Held("down");
    }

    /// <summary>
    /// True only in the frame the key goes down; Jump is space.
    /// </summary>
    public static bool GetButtonDown(string buttonName)
    {
        string key = buttonName == "Jump" ? "space" : buttonName;
        return Host.keys.Contains(key) && !Host.lastKeys.Contains(key);
    }

    public static bool GetKey(string name) => Host.keys.Contains(name);

    static int Held(string key) => Host.keys.Contains(key) ? 1 : 0;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static void Quit() => Host.quitRequested = true;
}

/// <summary>
/// Prints each draw as a line, since nothing renders here.
/// </summary>
public static class Gizmos
{
    public static Color color;

    public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"Gizmos line {from} to {to} {color}");
    public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"Gizmos wire sphere at {center} radius {radius} {color}");
    public static void DrawWireCube(Vector3 center, Vector3 size) => Console.WriteLine($"Gizmos wire cube at {center} size {size} {color}");
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

/// <summary>
/// Takes the parameters the scripts set; with no animations here, nothing plays them.
/// </summary>
public class Animator : Behaviour
{
    public void SetFloat(string name, float value)
    {
    }

    public void SetInteger(string name, int value)
    {
    }

    public void SetTrigger(string name)
    {
    }
}

public class SpriteRenderer : Component
{
    public Color color = new Color(1, 1, 1, 1);
    public bool flipY;
}

/// <summary>
/// The host's side, which the Unity editor or player does: the scene's objects, the build
/// settings, the held keys and the frame.
/// </summary>
public static class Host
{
    /// <summary>Scene builders by build index.</summary>
    public static Action[] buildSettings;
    public static int sceneIndex;
    public static int frameCount;
    public static bool quitRequested;
    /// <summary>Keys held in this frame: left, right, up, down, space, escape.</summary>
    public static HashSet<string> keys = new HashSet<string>();

    internal static HashSet<string> lastKeys = new HashSet<string>();
    internal static float time;
    internal static int sceneToLoad = -1;
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<MonoBehaviour> fresh = new List<MonoBehaviour>();
    internal static List<(MonoBehaviour target, string method, float due)> invokes = new();
    internal static List<(GameObject target, float due)> destroys = new();

    public static IEnumerable<GameObject> activeObjects => objects.Where(o => o.activeSelf);

    /// <summary>
    /// Empties the scene: every object, pending call and contact goes.
    /// </summary>
    public static void Clear()
    {
        objects.Clear();
        fresh.Clear();
        invokes.Clear();
        destroys.Clear();
        Physics2D.contacts.Clear();
        sceneToLoad = -1;
    }

    public static void Load(int index)
    {
        Clear();
        sceneIndex = index;
        buildSettings[index]();
    }

    /// <summary>
    /// One frame of fixedDeltaTime: Awake then Start for new behaviours, FixedUpdate and the
    /// physics step while time runs, Update, due Invokes and Destroys, then a scene load.
    /// </summary>
    public static void Frame()
    {
        frameCount++;
        var starting = fresh.Where(b => b.gameObject.activeSelf).ToList();
        fresh.RemoveAll(starting.Contains);
        starting.ForEach(b => b.Receive("Awake"));
        starting.ForEach(b => b.Receive("Start"));
        if (Time.timeScale > 0)
        {
            Each("FixedUpdate");
            Physics2D.Step();
        }
        Each("Update");

        time += Time.deltaTime;
        foreach (var call in invokes.Where(i => i.due <= time).ToList())
        {
            invokes.Remove(call);
            call.target.Receive(call.method);
        }
        foreach (var destroy in destroys.Where(d => d.due <= time).ToList())
        {
            destroys.Remove(destroy);
            objects.Remove(destroy.target);
            invokes.RemoveAll(i => i.target.gameObject == destroy.target);
        }
        if (sceneToLoad >= 0)
        {
            Load(sceneToLoad);
        }
        lastKeys = new HashSet<string>(keys);
    }

    static void Each(string message)
    {
        foreach (var behaviour in activeObjects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
        {
            behaviour.Receive(message);
        }
    }
}
