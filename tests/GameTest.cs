using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from the host, in the host's scene, with a seeded roll. A test
/// fails when the game logged an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly Host host;
    readonly StringWriter screen = new StringWriter();
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter standardError = Console.Error;

    protected GameTest()
    {
        Console.SetError(log);
        UnityEngine.Random.InitState(7);
        host = new Host(screen);
        Assert.True(host.Start());
    }

    protected static GamePlaySession Session { get { return GamePlaySession.instance; } }

    /// <summary>Runs the commands as the host reads them, and returns what it printed.</summary>
    protected string Run(params string[] commands)
    {
        screen.GetStringBuilder().Clear();
        foreach (string command in commands) { host.Execute(command); }
        return screen.ToString();
    }

    protected static T Find<T>(string name)
    {
        return Host.FindObject(name).GetComponent<T>();
    }

    protected static CardObject Card(int id)
    {
        return Session.GSI.GetCard(id).Clone();
    }

    public void Dispose()
    {
        Console.SetError(standardError);
        Assert.DoesNotContain("Exception:", log.ToString());
    }
}
