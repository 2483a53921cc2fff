using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, with its own settings file, and reads what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected void Start(bool android = false)
    {
        Player.Start(android, prefs);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Player.Do(line);
        }
    }

    /// <summary>
    /// What the game has printed since the last call.
    /// </summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static bool Shows(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static Vector3 Position(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected void ToMenu(bool android = false)
    {
        Start(android);
        Do("wait 7.1");
    }

    protected void ToSelect()
    {
        ToMenu();
        Do("send Control SelectScene", "wait 3.1");
    }

    protected void ToGame(int girl)
    {
        ToSelect();
        Do("send Control SelectGirl" + girl, "wait 4.1");
    }
}
