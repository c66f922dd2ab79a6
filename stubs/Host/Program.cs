// Stand-in for the Unity player: registers scene "Main" (one GameObject holding GameManager), loads it,
// runs the given simulated seconds, sends the app to the background (the game saves) and exits. Usage: Host [seconds] [save folder]
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60f;
        Application.persistentDataPath = Path.GetFullPath(args.Length > 1 ? args[1] : "save");
        Engine.Reset();
        RegisterMain();
        SceneManager.LoadScene("Main");
        Engine.Run(seconds);
        Engine.Background();
        PlayerPrefs.Save();
        Console.WriteLine(string.Format("Host: {0} simulated seconds, {1} errors", seconds, Engine.Errors.Count));
        return 0;
    }

    /// <summary>Scene "Main" is one GameObject holding GameManager.</summary>
    public static void RegisterMain()
    {
        Engine.RegisterScene("Main", () => new GameObject("GameManager").AddComponent<GameManager>());
    }
}
