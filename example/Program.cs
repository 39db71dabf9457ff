// The host's part: starts in Home, reads one command a line from standard input, and after each
// prints the scene's name and, as text, what the screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads commands from standard input, drives them through Commands, and prints what the current
/// scene shows as text.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The scene builders are handed to Host first, so Commands.Begin can load Home by name;
        // Begin then runs 1.5 s of frames before the first screen is printed.
        Scenes.Register();
        Commands.Begin("Home");
        Console.WriteLine(Show());
        string line;
        // Reading stops at the end of input or at a line that trims to quit; blank lines print
        // nothing.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            if (!Commands.Run(line))
            {
                // An unknown or malformed command prints this usage line and no screen.
                Console.WriteLine("Commands: click NAME, tap NAME, swipe DX DY, wait SECONDS, quit");
                continue;
            }
            Console.WriteLine(Show());
        }
    }

    private static string Show()
    {
        StringBuilder text = new StringBuilder("== " + Host.sceneName + " ==\n");
        if (Host.sceneName == "Home")
        {
            // Home shows only the sound button's sprite name, which is sound_on or sound_off as
            // Scenes names them.
            text.Append("sound button: " + Find<SoundButton>()[0].GetComponent<Image>().sprite.name + "\n");
        }
        else if (Host.sceneName == "MainGame")
        {
            ShowMainGame(text);
        }
        else
        {
            // Any other scene is a stage select. Its buttons are sorted by level and each is
            // padded to 16 characters, with a break after every fifth (i = 4, 9, ...), so 25
            // buttons make a 5 by 5 grid.
            LevelSelectButton[] buttons = Find<LevelSelectButton>().OrderBy(b => b.stageLevel).ToArray();
            for (int i = 0; i < buttons.Length; i++)
            {
                Text number = buttons[i].text_LevelButton.GetComponent<Text>();
                // A number is marked dim when its text alpha is below 0.5.
                text.Append((number.text + (number.color.a < 0.5f ? " (dim)" : "") + " " + State(buttons[i])).PadRight(16) + " " + (i % 5 == 4 ? "\n" : ""));
            }
            text.Append("camera size: " + Camera.main.orthographicSize.ToString("0.000") + "\n");
        }
        return text.ToString();
    }

    // 盤面: 上の行ほど y が大きい. a b c S は種類, . は空, _ は落ちた, s は透明のスタート, 数字はヒント, @ はコマ.
    private static void ShowMainGame(StringBuilder text)
    {
        StageManager stage = Find<StageManager>()[0];
        Block[] blocks = Find<Block>();
        text.Append("stage: " + Find<GameManager>()[0].stageLevelText.text + (blocks.All(b => b.AnimationEnd()) ? "" : " (blocks flying in)") + "\n");
        // The board size comes from the largest x and y in the block names: blocks up to
        // BlockA_3_2 give width 4 and height 3. Every cell of that rectangle must hold a block for
        // First to find.
        int width = blocks.Max(b => Cell(b, 1)) + 1;
        int height = blocks.Max(b => Cell(b, 2)) + 1;
        for (int y = height - 1; y >= 0; y--)
        {
            for (int x = 0; x < width; x++)
            {
                Block block = blocks.First(b => Cell(b, 1) == x && Cell(b, 2) == y);
                // The hint Text is the block's first child, which MakeBlockPrefab creates as its
                // only child.
                Text hint = block.transform.Cast<Transform>().First().GetComponent<Text>();
                // An inactive a, b or c shows _ whether it dropped or was made transparent, since
                // both clear active. Only Start has its own inactive mark.
                string cell = block.blockType == "Empty" ? "." : block.active ? block.blockType.Substring(0, 1) : block.blockType == "Start" ? "s" : "_";
                if (hint.gameObject.activeSelf)
                {
                    cell += hint.text;
                }
                // Only x and y are compared, so the piece is marked on its cell even while blocks
                // fly in along z.
                if (Math.Abs(block.transform.position.x - stage.player.transform.position.x) < 0.01f && Math.Abs(block.transform.position.y - stage.player.transform.position.y) < 0.01f)
                {
                    cell += "@";
                }
                text.Append(cell.PadRight(5));
            }
            text.Append("\n");
        }
        // Each name is listed only when FindObjectsOfType returns a Transform with that name.
        foreach (string name in new[] { "ClearImage", "Next", "RewardFailedText", "tutorial_Stage1", "tutorial_Stage2" })
        {
            if (Find<Transform>().Any(t => t.name == name))
            {
                text.Append(name + " shown" + (name == "RewardFailedText" ? " (alpha " + Find<GameManager>()[0].rewardFailedText.color.a.ToString("0.00") + ")" : "") + "\n");
            }
        }
        text.Append("hint button: " + Find<HintButton>()[0].GetComponent<Image>().sprite.name + "\n");
    }

    /// <summary>
    /// A stage block's state as its colour shows it: cleared, open or locked.
    /// </summary>
    public static string State(LevelSelectButton button)
    {
        Color color = button.GetComponent<Renderer>().material.color;
        // Pressed colours count as their base state. A colour that matches none of them, as during
        // a colour change, reads changing.
        return Same(color, Scenes.Cleared) || Same(color, Scenes.ClearedClick) ? "cleared" : Same(color, Scenes.Locked) ? "locked" : Same(color, Scenes.Open) || Same(color, Scenes.OpenClick) ? "open" : "changing";
    }

    private static T[] Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    private static bool Same(Color a, Color b)
    {
        // Alpha is left out, and the summed RGB gap must be under 0.01: Cleared against
        // ClearedClick sums 0.2 + 0.2 + 0.1 = 0.5, so the two differ.
        return Math.Abs(a.r - b.r) + Math.Abs(a.g - b.g) + Math.Abs(a.b - b.b) < 0.01f;
    }

    // ブロック名 "BlockA_x_y" から x (1) か y (2) を取り出す.
    private static int Cell(Block block, int part)
    {
        // For BlockC_4_0, part 1 gives 4 and part 2 gives 0.
        return int.Parse(block.name.Split('_')[part]);
    }
}
