using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does and types its commands.
/// </summary>
static class Play
{
    static StringWriter log;

    public static void Start(int buildIndex)
    {
        Player_Movement.currhp = 2000;
        Player_Movement.fpenabled = Player_Movement.spenabled = false;
        Console.SetOut(log = new StringWriter());
        Scenes.Register();
        Engine.Start(buildIndex);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    /// <summary>
    /// How often a line was shown or heard since the start.
    /// </summary>
    public static int Lines(string line) => log.ToString().Split('\n').Count(l => l.Trim() == line);

    public static string Scene => SceneManager.GetActiveScene().name;

    public static T One<T>() => Engine.Find<T>().First();

    public static GameObject Named(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    public static int Count(string name) => Engine.objects.Count(o => o.name == name);

    public static Player_Movement Player => One<Player_Movement>();

    public static void Put(string tag, float x, float y = 0.5f) => GameObject.FindWithTag(tag).transform.position = new Vector3(x, y, 0);
}
