using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Hands the scenes over as build settings, loads the title, then runs one command a line from
/// standard input until it ends or the game quits: `KEYS [FRAMES]` or `send OBJECT MESSAGE`.
/// </summary>
public static class Program
{
    static readonly string[] keyNames = { "left", "right", "up", "down", "space", "escape" };

    public static void Main()
    {
        Host.buildSettings = Scenes.buildSettings;
        Host.Load(0);
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = 1;
            if (words.Length == 0)
            {
                continue;
            }
            if (words.Length == 3 && words[0] == "send")
            {
                var target = GameObject.Find(words[1]);
                if (target == null)
                {
                    Console.WriteLine("no active object named " + words[1]);
                    continue;
                }
                // As a UI button's OnClick or the editor would.
                target.SendMessage(words[2]);
                Host.Frame();
            }
            else if (words.Length <= 2 && ReadKeys(words[0]) is HashSet<string> keys
                && (words.Length == 1 || int.TryParse(words[1], out frames) && frames > 0))
            {
                Host.keys = keys;
                for (int i = 0; i < frames && !Host.quitRequested; i++)
                {
                    Host.Frame();
                }
            }
            else
            {
                Console.WriteLine("can't read: " + line);
                continue;
            }
            Print();
        }
    }

    /// <summary>
    /// `none`, or a comma list of key names; null when a name is not a key.
    /// </summary>
    static HashSet<string> ReadKeys(string word)
    {
        var keys = new HashSet<string>(word == "none" ? new string[0] : word.Split(','));
        return keys.All(keyNames.Contains) ? keys : null;
    }

    static void Print()
    {
        Console.WriteLine($"frame {Host.frameCount}, scene {Host.sceneIndex}{(Host.quitRequested ? ", quit" : "")}");
        foreach (var o in Host.activeObjects)
        {
            int? hp = o.GetComponent<Player>()?.hp ?? o.GetComponent<Enemy>()?.hp;
            Console.WriteLine(FormattableString.Invariant($"  {o.name} ({o.transform.position.x:F2}, {o.transform.position.y:F2})") + (hp == null ? "" : " hp " + hp));
        }
    }
}
