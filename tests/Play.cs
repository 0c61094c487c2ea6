using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh install of the app: an empty PlayerPrefs file, the stand-ins as
/// new, the menu started, and the console read as the log.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "skiiii-tests", "PlayerPrefs.txt");
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
        Session.Start();
    }

    /// <summary>Plays the actions, each of which must be taken, and returns the screen.</summary>
    protected static string Do(params string[] actions)
    {
        foreach (var action in actions) Assert.Null(Session.Do(action));
        return Session.Screen();
    }

    protected static T Find<T>() => Host.Find<T>().First();
    protected static GameObject Skier => GameObject.FindWithTag("Player");

    public void Dispose() => Console.SetOut(console);
}
