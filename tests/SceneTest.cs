using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in a fresh menu scene with empty PlayerPrefs, as the example host starts.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        _EventManager.Instance._winCounter = 0;
        _GameManager.Instance.currentGameState = eGameState.Gameplay;
        InAppBilling.Paid = false;
        Program.Start();
    }

    /// <summary>
    /// Plays the lines as typed commands and returns what was printed meanwhile.
    /// </summary>
    protected static string Play(params string[] lines)
    {
        return Capture(() => Array.ForEach(lines, Program.Do));
    }

    protected static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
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

    protected static void LoadMenu()
    {
        SceneManager.LoadScene("MyMenu");
        EngineLoop.Step();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
    }

    protected static GameObject Named(string name)
    {
        return EngineLoop.Objects.First(o => o.name == name);
    }

    protected static int Count(string output, string line)
    {
        return output.Split(line).Length - 1;
    }
}
