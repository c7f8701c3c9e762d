// Test helpers. Each test runs in a load of its own of the game, the engine stand-in and the player,
// so that the game's static state starts new, as it does when Unity starts the game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Player;
using UnityEngine;
using Xunit;

public static class World
{
    private static readonly string[] Fresh = { "Tests", "Player", "Assembly-CSharp", "UnityEngine" };

    private class FreshLoad : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(Fresh, name.Name) < 0)
                return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }

    /// <summary>
    /// In the test runner's load, runs the calling test in a fresh load and gives true (the caller
    /// then returns); in a fresh load, gives false and the test goes on.
    /// </summary>
    public static bool Isolate(object test, object[] arguments = null, [CallerMemberName] string method = null)
    {
        if (AssemblyLoadContext.GetLoadContext(typeof(World).Assembly) != AssemblyLoadContext.Default)
            return false;
        Run(test.GetType(), method, arguments);
        return true;
    }

    /// <summary>Runs a method of a test class in a fresh load: a new start of the game.</summary>
    public static void Run(Type type, string method, params object[] arguments)
    {
        Assembly tests = new FreshLoad().LoadFromAssemblyPath(typeof(World).Assembly.Location);
        Type fresh = tests.GetType(type.FullName);
        try
        {
            fresh.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(fresh), arguments);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    public static string TempPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "hippo-test-" + Guid.NewGuid().ToString("N") + ".playerprefs");
    }
}

/// <summary>The game as the player starts it, driven by the player's commands.</summary>
public class Game
{
    public readonly Session Session;
    public readonly Options Options;

    public Game(Options options = null)
    {
        Options = options ?? new Options();
        if (options == null)
            Options.PrefsPath = World.TempPrefs();
        Session = new Session(Options);
    }

    /// <summary>Runs the commands, one a line, and gives what the player printed.</summary>
    public List<string> Run(string commands)
    {
        List<string> output = new List<string>();
        foreach (string line in commands.Split('\n'))
            output.AddRange(Session.Run(line.Trim()));
        Assert.Empty(Host.Errors);
        return output;
    }

    public List<string> Windows
    {
        get { return Session.ShownWindows(); }
    }

    /// <summary>Play on the start screen, the boy in the hero picker (the first time), level 1 in the chooser.</summary>
    public List<string> StartLevel()
    {
        return Run("tap 400 350\ntap 200 250\nwait 1\ntap 120 150");
    }

    /// <summary>A point of the world, where the camera shows it, in the player's coordinates.</summary>
    public static string At(Vector3 world)
    {
        Vector3 p = Main.Camera.WorldToScreenPoint(world);
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", p.x, Screen.height - p.y);
    }

    /// <summary>Taps the screen where the camera shows a point of the world.</summary>
    public List<string> TapAt(Vector3 world)
    {
        return Run("tap " + At(world));
    }

    public static List<string> Sounds(List<string> output)
    {
        return output.FindAll(line => line.StartsWith("sound: "));
    }
}
