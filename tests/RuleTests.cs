/*
 * Tests play the game through the Play helpers, which clear saved settings and start a scene, then
 * feed swipes, button clicks or raw touch frames and check where the piece stands, which blocks
 * remain and what got saved. Each case writes Difficulty and Level to PlayerPrefs before its scene
 * starts. Cases that loop restart the stage each time, so no case sees an earlier one's moves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests
{
    [Fact]
    public void SwipeAngleGivesTheDirectionPastSeventyPixels()
    {
        // HardB4: S は (2,1), 四方に入れるブロックがある.
        (float dx, float dy, string cell)[] swipes =
        {
            (100f, 100f, "2,0"), (100f, 0f, "2,0"),
            (100f, -100f, "1,1"), (0f, -100f, "1,1"),
            (-100f, -100f, "2,2"), (-100f, -1f, "2,2"),
            (-100f, 100f, "3,1"), (0f, 100f, "3,1"), (-100f, 0f, "3,1"),
            (40f, 40f, "2,1"),
        };
        // (40,40) is about 57 pixels long and is the only swipe that leaves the piece on 2,1.
        foreach ((float dx, float dy, string cell) in swipes)
        {
            // Restarting per swipe puts the piece back on 2,1, so (100,0) lands like the diagonal
            // Down and (-100,-1) like Up.
            Play.Stage("HardB", 4);
            Commands.Swipe(dx, dy);
            Assert.Equal(cell, Play.Piece());
        }
    }

    [Fact]
    public void HoldingRepeatsTheMoveAfterFourTenthsOfASecond()
    {
        Play.Stage("EasyA", 2);
        // The drag ends one Play.Right offset from the centre.
        Vector3 end = Commands.Centre + new Vector3(Play.Right.x, Play.Right.y, 0f);
        Host.Frame(true, Commands.Centre);
        // Twenty held frames after the press move the piece once, from the start 0,2 to 1,2; ten
        // more bring the repeat to 2,2.
        for (int frame = 0; frame < 20; frame++)
        {
            Host.Frame(true, end);
        }
        Assert.Equal("1,2", Play.Piece());
        for (int frame = 0; frame < 10; frame++)
        {
            Host.Frame(true, end);
        }
        Assert.Equal("2,2", Play.Piece());
        // Releases the touch so the test ends with nothing held.
        Host.Frame(false, end);
    }

    [Fact]
    public void EmptyDroppedAndSeeThroughCellsCantBeEnteredAndTheStartComesBackLast()
    {
        // EasyA2: S(0,2) c(1,2) b(2,2) / c(0,1) b(1,1) a(2,1) / F F F.
        Play.Stage("EasyA", 2);
        // From S at 0,2: Down to c(0,1); Down into F stays; Up into the dropped start stays; Right
        // to b(1,1); Left into c, dropped when left for another type, stays; Up to c(1,2); Right
        // to b(2,2).
        string[] moves = { "Down", "Down", "Up", "Right", "Left", "Up", "Right" };
        string[] cells = { "0,1", "0,1", "0,1", "1,1", "1,1", "1,2", "2,2" };
        for (int i = 0; i < moves.Length; i++)
        {
            Commands.Click(moves[i]);
            Assert.Equal(cells[i], Play.Piece());
            // The start cell is down after every one of the seven moves.
            Assert.False(Play.Cell(0, 2).active);
        }
        // Only once the piece steps to a(2,1) does the start cell come back, and no clear image
        // appears.
        Commands.Click("Down");
        Assert.Equal("2,1", Play.Piece());
        Assert.True(Play.Cell(0, 2).active);
        Assert.Null(Play.Named("ClearImage"));
    }

    [Fact]
    public void LeavingForTheSameTypeKeepsTheBlock()
    {
        // EasyA1: (2,1) と (1,1) はどちらも b.
        Play.Stage("EasyA", 1);
        Commands.Click("Down");
        Commands.Click("Left");
        Assert.Equal("1,1", Play.Piece());
        Assert.True(Play.Cell(2, 1).active);
    }

    [Fact]
    public void StartShowsTheNumberOrATutorialOverlay()
    {
        Play.Stage("EasyB", 3);
        // EasyB3 shows no number but the tutorial_Stage2 overlay, without the Tutorial object that
        // EasyB1 adds.
        Assert.Equal("", Play.One<GameManager>().stageLevelText.text);
        Assert.NotNull(Play.Named("tutorial_Stage2"));
        Assert.Null(Play.Named("Tutorial"));
        Play.Stage("EasyB", 1);
        Assert.NotNull(Play.Named("tutorial_Stage1"));
        Assert.NotNull(Play.Named("Tutorial"));
    }

    [Fact]
    public void StagesOpenFromEitherOfTheTwoBeforeAcrossTiers()
    {
        Play.StageSelect("EasyA", "EasyA3");
        // With EasyA3 cleared, 4 and 5 open as one and two after it, while 2 stays locked though 1
        // is open.
        Assert.Equal(new[] { "open", "locked", "cleared", "open", "open", "locked" }, Enumerable.Range(1, 6).Select(l => Program.State(Play.Button(l))));
        Play.StageSelect("EasyB");
        Assert.Equal("locked", Program.State(Play.Button(1)));
        Play.StageSelect("HardA", "EasyB24");
        // EasyB24, two before HardA1 across the tier line, opens it; HardA2 stays locked.
        Assert.Equal(new[] { "open", "locked" }, Enumerable.Range(1, 2).Select(l => Program.State(Play.Button(l))));
        Play.StageSelect("ManiaB", "ManiaA25");
        Assert.Equal(new[] { "open", "open", "locked" }, Enumerable.Range(1, 3).Select(l => Program.State(Play.Button(l))));
    }

    [Fact]
    public void NextStageAfterTwentyFiveGoesToTheNextTierAndWrapsByHome()
    {
        // The modulo by 6 expects six tiers, the last wrapping to the first.
        string[] tiers = Scenes.Tiers;
        for (int i = 0; i < tiers.Length; i++)
        {
            Play.Stage(tiers[i], 25);
            Play.One<GameManager>().NextStage_Button();
            Commands.Wait(1f);
            // Only the last tier goes Home; the others load MainGame on the next tier's level 1.
            Assert.Equal(i < 5 ? "MainGame" : "Home", Host.sceneName);
            Assert.Equal(tiers[(i + 1) % 6], PlayerPrefs.GetString("Difficulty", ""));
            Assert.Equal(1, PlayerPrefs.GetInt("Level", 0));
        }
    }

    [Fact]
    public void InterstitialShowsOnTheFourthNextAndTheFifthOnTheWayHome()
    {
        (string tier, int level, int before, bool shown, int after)[] cases =
        {
            ("EasyA", 4, 2, false, 3), ("EasyA", 4, 3, true, 0), ("ManiaB", 25, 3, false, 4), ("ManiaB", 25, 4, true, 0),
        };
        foreach ((string tier, int level, int before, bool shown, int after) in cases)
        {
            Play.Fresh();
            PlayerPrefs.SetString("Difficulty", tier);
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("ClearCount", before);
            Commands.Begin("MainGame");
            // The console is captured over the press and the second of waiting, so an ad printed
            // during the transition is seen.
            string output = Play.Output(() =>
            {
                Play.One<GameManager>().NextStage_Button();
                Commands.Wait(1f);
            });
            Assert.Equal(shown, output.Contains("interstitial ad shown"));
            // A normal next shows the ad at the fourth count and the trip Home at the fifth,
            // resetting it to 0; otherwise the count rises by one.
            Assert.Equal(after, PlayerPrefs.GetInt("ClearCount", -1));
        }
    }

    [Fact]
    public void EveryStageFileLoadsAsWritten()
    {
        string[] types = { "a", "b", "c", "Start", "Empty" };
        foreach (string tier in Scenes.Tiers)
        {
            for (int level = 1; level <= 25; level++)
            {
                Play.Fresh();
                PlayerPrefs.SetString("Difficulty", tier);
                PlayerPrefs.SetInt("Level", level);
                Host.LoadScene("MainGame");
                // One untouched frame lets the scene build its blocks before they are counted.
                Host.Frame(false, Commands.Centre);
                // The file holds width, height, one comma row per y from 0, then the hint count.
                string[] lines = ((TextAsset)Resources.Load("StageData/" + tier + "Stage/" + tier + level)).text.Split('\n');
                int width = int.Parse(lines[0]);
                int height = int.Parse(lines[1]);
                Assert.Equal(width * height, Object.FindObjectsOfType<Block>().Length);
                for (int y = 0; y < height; y++)
                {
                    string[] row = lines[2 + y].Split(',');
                    for (int x = 0; x < width; x++)
                    {
                        // "abcSF".IndexOf maps each letter to its index in types, so S is Start
                        // and F is Empty.
                        Assert.Equal(types["abcSF".IndexOf(row[x])], Play.Cell(x, y).blockType);
                    }
                }
                Assert.Equal(int.Parse(lines[2 + height]), Play.One<StageManager>().GetMaxHintNum());
                Assert.Equal("Start", Play.Cell(int.Parse(Play.Piece().Split(',')[0]), int.Parse(Play.Piece().Split(',')[1])).blockType);
            }
        }
    }
}
