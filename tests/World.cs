using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: Android, empty saved data, a quiet device, no input.
/// </summary>
public abstract class World
{
    static bool booted;

    protected World()
    {
        Application.platform = RuntimePlatform.Android;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "tests", Guid.NewGuid().ToString("N"));
        AndroidJavaObject.calls.Clear();
        AndroidJavaObject.answers.Clear();
        Input.SetMouseButton(0, false);
        Input.touches = new Touch[0];
    }

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.Frame();
        }
    }

    /// <summary>
    /// Everything written to the log while the action runs.
    /// </summary>
    protected static string Logs(Action action)
    {
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(error);
        }
        return log.ToString();
    }

    /// <summary>
    /// The game as the start program starts it: Main, then the saved level, the start panel on show.
    /// A later call reloads the saved level and returns to the start panel.
    /// </summary>
    protected static void StartGame()
    {
        if (!booted)
        {
            booted = true;
            Scenes.Register();
            SceneManager.LoadScene("Main");
            Frames(1);
        }
        else
        {
            GameManager.RestartGame();
            PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.StartPanel);
        }
        Frames(1);
    }
}
