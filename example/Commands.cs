// The host's part: passes the user's clicks, taps, swipes and waits to the scene, running the
// frames for each, as Unity's player would.
using System.Globalization;
using UnityEngine;

public static class Commands
{
    // 一つのコマンドのあとに進める時間(秒).
    private const float settle = 1.5f;

    public static Vector3 Centre => new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);

    public static void Begin(string scene)
    {
        Host.LoadScene(scene);
        Wait(settle);
    }

    /// <summary>
    /// Runs one command line; false for an unknown command.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            Click(words[1]);
        }
        else if (words.Length == 2 && words[0] == "tap")
        {
            Tap(words[1]);
        }
        else if (words.Length == 3 && words[0] == "swipe")
        {
            Swipe(Number(words[1]), Number(words[2]));
        }
        else if (words.Length == 2 && words[0] == "wait")
        {
            Wait(Number(words[1]));
        }
        else
        {
            return false;
        }
        return true;
    }

    public static void Click(string name)
    {
        if (Scenes.Buttons.TryGetValue(name, out var button) && button.button.activeInHierarchy)
        {
            Host.Guard(button.onClick);
        }
        else
        {
            System.Console.WriteLine("No button " + name + " is shown.");
        }
        Wait(settle);
    }

    /// <summary>
    /// A touch at the object's place on the screen: pressed one frame, released the next.
    /// </summary>
    public static void Tap(string name)
    {
        GameObject target = System.Linq.Enumerable.FirstOrDefault(GameObject.FindGameObjectsWithTag("LevelButton"), o => o.name == name);
        if (target == null || Camera.main == null)
        {
            System.Console.WriteLine("No " + name + " is shown.");
            return;
        }
        Press(target);
        Wait(settle);
    }

    /// <summary>
    /// One frame pressed on the object's place, one released.
    /// </summary>
    public static void Press(GameObject target)
    {
        Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
        Host.Frame(true, point);
        Host.Frame(false, point);
    }

    /// <summary>
    /// A drag from the screen's centre by dx, dy pixels (y up), then released.
    /// </summary>
    public static void Swipe(float dx, float dy)
    {
        Vector3 end = Centre + new Vector3(dx, dy, 0f);
        Host.Frame(true, Centre);
        Host.Frame(true, end);
        Host.Frame(false, end);
        Wait(settle);
    }

    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < seconds * 60f; frame++)
        {
            Host.Frame(false, Input.mousePosition);
        }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
