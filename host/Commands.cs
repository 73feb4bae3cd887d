// The start's typed commands, played through the plain stand-in for the Unity engine in stubs/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Commands
{
    /// <summary>
    /// The words a command may use for keys; any other word makes the whole command unknown, and
    /// matching is case-sensitive.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["space"] = KeyCode.Space, ["shift"] = KeyCode.LeftShift,
        ["c"] = KeyCode.C, ["esc"] = KeyCode.Escape, ["x"] = KeyCode.X,
    };

    /// <summary>
    /// "click NAME", "KEYS [N]" with keys joined by +, or "wait N".
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Split drops repeated spaces, so a blank line gives no words and does nothing.
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "click" && words.Length == 2)
        {
            Click(words[1]);
            return;
        }
        // "wait" holds no keys and only runs frames; otherwise "shift+right 10" gives held =
        // [shift, right].
        string[] held = words[0] == "wait" ? new string[0] : words[0].Split('+');
        string unknown = held.FirstOrDefault(k => !keys.ContainsKey(k));
        // "left 5 6" is refused for its extra word; the message names the first unknown key, or
        // the whole line when every key was known.
        if (unknown != null || words.Length > 2)
        {
            Console.WriteLine($"unknown command or key: {unknown ?? line}");
            return;
        }
        // A count that isn't a number falls back to one frame, so "space x" runs 1 frame while
        // "right 10" runs 10; a zero or negative count runs none, but the keys are still held and
        // released.
        int frames = words.Length == 2 && int.TryParse(words[1], out int n) ? n : 1;
        Input.Hold(held.Select(k => keys[k]).ToArray());
        // Stops early once a frame sets Engine.quit.
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame();
        }
        // Releasing every key here means each command starts with nothing held.
        Input.Hold();
    }

    /// <summary>
    /// Presses the button that calls a public method of a MenuButtons or PauseMenu shown in the
    /// scene; the click is taken in a frame.
    /// </summary>
    static void Click(string name)
    {
        // Only behaviours on active objects are searched, in scene order, and the first one that
        // declares the method wins.
        foreach (MonoBehaviour menu in Engine.Find<MonoBehaviour>().Where(b => b is MenuButtons || b is PauseMenu))
        {
            // Public with DeclaredOnly keeps to the menu class's own methods, so inherited ones
            // such as StartCoroutine can't be clicked; the name must match exactly.
            MethodInfo method = menu.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (method != null)
            {
                method.Invoke(menu, null);
                // Engine.Frame loads a pending scene at its end, so a button that changes scene
                // has done so before the status is printed.
                Engine.Frame();
                return;
            }
        }
        Console.WriteLine($"no {name} button in this scene");
    }

    /// <summary>
    /// Joins the time, the scene name and each player, enemy, boss and princess on active objects
    /// with " | ".
    /// </summary>
    public static string Status()
    {
        var parts = new List<string> { $"t={Time.time:0.00} {SceneManager.GetActiveScene().name}" };
        foreach (PlayerHP p in Engine.Find<PlayerHP>())
        {
            var move = p.GetComponent<Player_Movement>();
            // The power is picked in order: UseSp gives stone, else UseFp gives fire, else water.
            parts.Add($"Player {p.transform.position} HP {p.HP} {(move.UseSp ? "stone" : move.UseFp ? "fire" : "water")}");
        }
        foreach (EnemyHP e in Engine.Find<EnemyHP>())
        {
            parts.Add($"{e.gameObject.name} {e.transform.position} HP {e.HP}");
        }
        foreach (BossHP b in Engine.Find<BossHP>())
        {
            parts.Add($"{b.gameObject.name} {b.transform.position} HP {b.HP}");
        }
        foreach (PrincessMovement p in Engine.Find<PrincessMovement>())
        {
            parts.Add($"Princess {p.transform.position}");
        }
        return string.Join(" | ", parts);
    }
}
