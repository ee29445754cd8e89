using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example as a player does: fresh prefs, the main menu, then the example's commands.
/// </summary>
public static class Play
{
    public static void Menu()
    {
        PlayerPrefs.DeleteAll();
        Host.Boot();
    }

    public static void Game()
    {
        Menu();
        Host.Run("click Play");
    }

    // Runs the commands and returns what they printed.
    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            foreach (string command in commands)
                Host.Run(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    public static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();

    public static string Text(string path) => Get<Text>(path).text;

    public static bool Shown(string path) => GameObject.Find(path) != null;

    public static GameObject[] Roots(string name) => SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.name == name).ToArray();

    // Keeps the bird level at y = 0 and the pipes' gaps around it, so that it passes every pipe.
    public static BirdScript Hover()
    {
        BirdScript bird = Get<BirdScript>("Bird");
        bird.birdGravity = 0;
        bird.flapStrength = 0;
        Get<PipeSpawnScript>("Pipe Spawner").heightOffset = 0;
        return bird;
    }
}
