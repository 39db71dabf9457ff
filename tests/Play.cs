using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one state for the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the example's scenes and commands, as a user would.
/// </summary>
static class Play
{
    // 盤面は 135° 回っている: 右上 = Down, 右下 = Left, 左下 = Up, 左上 = Right.
    public static readonly Vector2 Down = new Vector2(100f, 100f);
    public static readonly Vector2 Left = new Vector2(100f, -100f);
    public static readonly Vector2 Up = new Vector2(-100f, -100f);
    public static readonly Vector2 Right = new Vector2(-100f, 100f);

    public static void Fresh()
    {
        PlayerPrefs.DeleteAll();
        Scenes.Register();
    }

    /// <summary>
    /// A fresh run in MainGame on the given stage, once its blocks have landed.
    /// </summary>
    public static void Stage(string tier, int level)
    {
        Fresh();
        PlayerPrefs.SetString("Difficulty", tier);
        PlayerPrefs.SetInt("Level", level);
        Commands.Begin("MainGame");
        Commands.Wait(3f);
    }

    /// <summary>
    /// A fresh run in the tier's stage select, zoomed in from Home.
    /// </summary>
    public static void StageSelect(string tier, params string[] cleared)
    {
        Fresh();
        foreach (string stage in cleared)
        {
            PlayerPrefs.SetString("Clear_" + stage, "Clear");
        }
        Commands.Begin("Home");
        Commands.Click(tier);
    }

    public static void Swipe(Vector2 direction)
    {
        Commands.Swipe(direction.x, direction.y);
    }

    public static T One<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>()[0];
    }

    public static GameObject Named(string name)
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => t.gameObject).FirstOrDefault();
    }

    public static Block Cell(int x, int y)
    {
        return Object.FindObjectsOfType<Block>().Single(b => b.name.EndsWith("_" + x + "_" + y));
    }

    /// <summary>
    /// The cell under the piece, as "x,y".
    /// </summary>
    public static string Piece()
    {
        Vector3 piece = One<StageManager>().player.transform.position;
        Block block = Object.FindObjectsOfType<Block>().Single(b => Mathf.Abs(b.transform.position.x - piece.x) < 0.01f && Mathf.Abs(b.transform.position.y - piece.y) < 0.01f);
        return block.name.Split('_')[1] + "," + block.name.Split('_')[2];
    }

    public static LevelSelectButton Button(int level)
    {
        return Object.FindObjectsOfType<LevelSelectButton>().Single(b => b.stageLevel == level);
    }

    /// <summary>
    /// What the console printed while the action ran.
    /// </summary>
    public static string Output(System.Action action)
    {
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return output.ToString();
    }
}
