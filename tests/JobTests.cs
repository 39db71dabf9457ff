using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test for each job in JOBS.md, run from its start in the example.
/// </summary>
public class JobTests
{
    // EasyA2: S は (0,2), 解は Right Right Down Left Left Up, ヒントは 2 つ.
    private static void ClearEasyA2()
    {
        // Ends back on the start at (0,2), where Job09 finds the stage cleared.
        foreach (Vector2 move in new[] { Play.Right, Play.Right, Play.Down, Play.Left, Play.Left, Play.Up })
        {
            Play.Swipe(move);
        }
    }

    [Fact]
    public void Job01_ChoosingATierOpensItsStageSelectZoomingIn()
    {
        Play.Fresh();
        Commands.Begin("Home");
        Commands.Click("HardA");
        Assert.Equal("HardAStageSelect", Host.sceneName);
        Assert.Equal("Home", PlayerPrefs.GetString("PreviousScene", ""));
        // Read with no wait: right after the click the camera is already at 1.4 and MoreGames is
        // absent.
        Assert.Equal(1.4f, Camera.main.orthographicSize, 3);
        Assert.NotNull(Play.Named("Home"));
        Assert.Null(Play.Named("MoreGames"));
    }

    [Fact]
    public void Job02_SoundSwitchesPreferenceMuteSpriteAndButtonSound()
    {
        Play.Fresh();
        // The Sound preference carries over, so the first pass turns sound off (0) and the second
        // back on (1).
        foreach ((int sound, string sprite) in new[] { (0, "sound_off"), (1, "sound_on") })
        {
            Commands.Begin("Home");
            Commands.Click("Sound");
            Assert.Equal(sound, PlayerPrefs.GetInt("Sound", -1));
            Assert.Equal(sound == 0, Play.Named("Music").GetComponent<AudioSource>().mute);
            Assert.Equal(sprite, Play.One<SoundButton>().GetComponent<Image>().sprite.name);
            Commands.Click("EasyA");
            AudioSource buttonSound = Play.Named("ButtonSound").GetComponent<AudioSource>();
            Commands.Tap("Stage1");
            Assert.Equal(sound == 1, buttonSound.isPlaying);
        }
    }

    [Fact]
    public void Job03_BlocksShowTheirNumberAndState()
    {
        Play.StageSelect("EasyB", "EasyA25", "EasyB2");
        string[] states = { "open", "cleared", "open", "open", "locked" };
        for (int level = 1; level <= 5; level++)
        {
            Assert.Equal(states[level - 1], Program.State(Play.Button(level)));
            // Numbers run on across tiers, tier index times 25 plus level: EasyB, index 1, level 1
            // shows 26.
            Assert.Equal((25 + level).ToString(), Play.Button(level).text_LevelButton.GetComponent<Text>().text);
        }
        // Locked numbers show at alpha 50/255; open ones at full alpha.
        Assert.Equal(50 / 255f, Play.Button(5).text_LevelButton.GetComponent<Text>().color.a, 3);
        Assert.Equal(1f, Play.Button(4).text_LevelButton.GetComponent<Text>().color.a, 3);
    }

    [Fact]
    public void Job04_TappingAnOpenBlockPlaysThatStage()
    {
        Play.StageSelect("HardB", "HardB6");
        AudioSource buttonSound = Play.Named("ButtonSound").GetComponent<AudioSource>();
        Commands.Press(Play.Button(9).gameObject);
        Assert.False(buttonSound.isPlaying);
        Assert.Equal("locked", Program.State(Play.Button(9)));

        Commands.Press(Play.Button(7).gameObject);
        Assert.True(buttonSound.isPlaying);
        // Only blue is checked: 1 when open, 0.8 once clicked.
        Assert.Equal(Scenes.OpenClick.b, Play.Button(7).GetComponent<Renderer>().material.color.b, 3);
        // ズーム中のタップは受け付けない.
        Commands.Press(Play.Button(8).gameObject);
        // Stage 8 was pressed during the zoom, yet level 7 loads.
        Commands.Wait(1f);
        Assert.Equal("MainGame", Host.sceneName);
        Assert.Equal("HardB", PlayerPrefs.GetString("Difficulty", ""));
        Assert.Equal(7, PlayerPrefs.GetInt("Level", 0));
        // HardB is tier index 3: 3 × 25 + 7 = 82.
        Assert.Equal("82", Play.One<GameManager>().stageLevelText.text);
    }

    [Fact]
    public void Job05_HomeButtonZoomsOutToHome()
    {
        Play.StageSelect("ManiaB", "ManiaA25");
        AudioSource buttonSound = Play.Named("ButtonSound").GetComponent<AudioSource>();
        Play.One<LevelSelectManager>().Home_Button();
        Host.Frame(false, Commands.Centre);
        Assert.NotNull(Play.Named("MoreGames"));
        // ズーム中のタップは受け付けない.
        Commands.Press(Play.Button(1).gameObject);
        Assert.False(buttonSound.isPlaying);
        Commands.Wait(1f);
        Assert.Equal("Home", Host.sceneName);
    }

    [Fact]
    public void Job06_ComingBackStartsOnTheStageAndZoomsOut()
    {
        Play.Fresh();
        // Set up as after clearing EasyB stage 7 in MainGame.
        PlayerPrefs.SetString("PreviousScene", "MainGame");
        PlayerPrefs.SetString("Difficulty", "EasyB");
        PlayerPrefs.SetInt("Level", 7);
        PlayerPrefs.SetString("Clear_EasyB7", "Clear");
        Host.LoadScene("EasyBStageSelect");
        Vector3 stage7 = Play.Button(7).transform.position;
        Host.Frame(false, Commands.Centre);
        // With the grid at the origin stage 7 is at (-0.25, 0.25), so the grid moves to (0.25,
        // -0.25) to centre it.
        Assert.Equal(-stage7.x, Play.Named("BlockEasyB").transform.position.x, 3);
        Assert.Equal(-stage7.y, Play.Named("BlockEasyB").transform.position.y, 3);
        Commands.Wait(1f);
        Assert.Equal(1.4f, Camera.main.orthographicSize, 3);
        Commands.Tap("Stage7");
        Assert.Equal("MainGame", Host.sceneName);
    }

    [Fact]
    public void Job07_StartShowsTheStageFadesInAndWaitsForTheBlocks()
    {
        Play.Fresh();
        PlayerPrefs.SetString("Difficulty", "EasyA");
        PlayerPrefs.SetInt("Level", 2);
        Host.LoadScene("MainGame");
        // After one frame the fade panel is up and blocks still fly in, so the swipe is ignored;
        // after 3 s it moves.
        Host.Frame(false, Commands.Centre);
        Assert.Equal("2", Play.One<GameManager>().stageLevelText.text);
        Assert.NotNull(Play.Named("FadePanel"));
        Assert.Contains(Object.FindObjectsOfType<Block>(), b => !b.AnimationEnd());
        Play.Swipe(Play.Right);
        Assert.Equal("0,2", Play.Piece());
        Commands.Wait(3f);
        Assert.Null(Play.Named("FadePanel"));
        Play.Swipe(Play.Right);
        Assert.Equal("1,2", Play.Piece());
    }

    [Fact]
    public void Job08_SwipeMovesDropsAndTurnsTheStartSeeThrough()
    {
        Play.Stage("EasyA", 2);
        Play.Swipe(Play.Right);
        Assert.Equal("1,2", Play.Piece());
        // The block left behind drops; here it is the start, which Program shows as s.
        Assert.False(Play.Cell(0, 2).active);
        Play.Swipe(Play.Right);
        Assert.Equal("2,2", Play.Piece());
        Assert.False(Play.Cell(1, 2).active);
        Play.Swipe(Play.Down);
        Assert.Equal("2,1", Play.Piece());
    }

    [Fact]
    public void Job09_ArrowButtonsMoveThePiece()
    {
        Play.Stage("EasyA", 2);
        Commands.Click("Right");
        Assert.Equal("1,2", Play.Piece());
        foreach (string button in new[] { "Right", "Down", "Left", "Left", "Up" })
        {
            Commands.Click(button);
        }
        Assert.Equal("0,2", Play.Piece());
        Assert.NotNull(Play.Named("ClearImage"));
        Assert.Equal("Clear", PlayerPrefs.GetString("Clear_EasyA2", ""));
    }

    [Fact]
    public void Job10_TutorialTakesOnlyItsSwipesThenFreePlay()
    {
        Play.Stage("EasyA", 1);
        Animator tutorial = Play.One<Animator>();
        Play.Swipe(Play.Left);
        Assert.Equal("2,2", Play.Piece());
        Play.Swipe(Play.Down);
        Assert.Equal("Tutorial3", tutorial.state);
        Play.Swipe(Play.Down);
        Assert.Equal("Tutorial4", tutorial.state);
        Play.Swipe(Play.Left);
        Assert.Equal("TutorialEnd", tutorial.state);
        Assert.Equal("1,0", Play.Piece());
        Play.Swipe(Play.Up);
        Assert.Equal("1,1", Play.Piece());
        Play.Swipe(Play.Up);
        Play.Swipe(Play.Right);
        Assert.Equal("Clear", PlayerPrefs.GetString("Clear_EasyA1", ""));
    }

    [Fact]
    public void Job11_ClearShowsTheImageAndSavesTheRecord()
    {
        Play.Stage("EasyA", 2);
        // Next sits under the hidden ClearImage, so it is not found before the clear.
        Assert.Null(Play.Named("Next"));
        ClearEasyA2();
        Assert.NotNull(Play.Named("ClearImage"));
        Assert.NotNull(Play.Named("Next"));
        Assert.Equal("Clear", PlayerPrefs.GetString("Clear_EasyA2", ""));
    }

    [Fact]
    public void Job12_ResetReloadsWithoutFlyInKeepingTheHint()
    {
        Play.Stage("EasyA", 2);
        // Hint is used before Reset to check it survives the reload.
        Commands.Click("Hint");
        Play.Swipe(Play.Right);
        Commands.Click("Reset");
        Assert.Equal("0,2", Play.Piece());
        Assert.All(Object.FindObjectsOfType<Block>(), b => Assert.True(b.AnimationEnd()));
        Assert.NotNull(Play.Named("HintText"));
        Assert.Equal("hint_used", Play.One<HintButton>().GetComponent<Image>().sprite.name);
        Play.Swipe(Play.Right);
        Assert.Equal("1,2", Play.Piece());
    }

    [Fact]
    public void Job13_HintShowsTheNumbersAfterTheAdOrTheFailureText()
    {
        Play.Stage("EasyA", 2);
        Assert.Contains("rewarded ad shown", Play.Output(() => Commands.Click("Hint")));
        // EasyA2 has two hints, numbered 1 and 2.
        Assert.Equal(new[] { "1", "2" }, Object.FindObjectsOfType<Text>().Where(t => t.name == "HintText").Select(t => t.text).OrderBy(t => t));
        Assert.Equal("hint_used", Play.One<HintButton>().GetComponent<Image>().sprite.name);
        // A used hint shows its numbers without another ad.
        Assert.DoesNotContain("rewarded ad shown", Play.Output(() => Commands.Click("Hint")));

        // ADS_NO_FILL makes the rewarded ad fail; it is process-wide, so finally clears it for the
        // tests that follow.
        System.Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
        try
        {
            Play.Stage("EasyA", 2);
            Commands.Click("Hint");
            Assert.NotNull(Play.Named("RewardFailedText"));
            Assert.True(Play.Named("RewardFailedText").GetComponent<Text>().color.a < 1f);
            // The failure text fades out within 1 s and no hint numbers appear.
            Commands.Wait(1f);
            Assert.Null(Play.Named("RewardFailedText"));
            Assert.Null(Play.Named("HintText"));
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
        }
    }

    [Fact]
    public void Job14_NextStagePlaysTheNextLevel()
    {
        Play.Stage("EasyA", 2);
        ClearEasyA2();
        Commands.Click("Next");
        Assert.Equal("MainGame", Host.sceneName);
        Assert.Equal(3, PlayerPrefs.GetInt("Level", 0));
        Assert.Equal("EasyA", PlayerPrefs.GetString("Difficulty", ""));
        Assert.NotNull(Play.Named("tutorial_Stage2"));
    }

    [Fact]
    public void Job15_HomeAndStageSelectButtonsOpenThisTiersStageSelect()
    {
        Play.Stage("ManiaA", 3);
        Commands.Click("Home");
        Assert.Equal("ManiaAStageSelect", Host.sceneName);
        Commands.Wait(1f);
        Assert.Equal(1.4f, Camera.main.orthographicSize, 3);

        Play.Stage("ManiaA", 3);
        // Called directly, then two frames: the first loads the scene, the second centres the grid
        // on stage 3.
        Play.One<GameManager>().StageSelect_Button();
        Host.Frame(false, Commands.Centre);
        Assert.Equal("ManiaAStageSelect", Host.sceneName);
        Host.Frame(false, Commands.Centre);
        // Stage3 は段の上の列の真ん中 (0, 0.5).
        Assert.Equal(-0.5f, Play.Named("BlockManiaA").transform.position.y, 3);
    }

    [Fact]
    public void Job16_StageSelectComponentLoadsTheStoredTierAndLevel()
    {
        Play.Fresh();
        Commands.Begin("Home");
        StageSelect stageSelect = new GameObject("StageSelect").AddComponent<StageSelect>();
        stageSelect.SetDifficulty("HardB");
        stageSelect.LoadGame(4);
        Commands.Wait(1f);
        Assert.Equal("MainGame", Host.sceneName);
        // HardB level 4: 3 × 25 + 4 = 79.
        Assert.Equal("79", Play.One<GameManager>().stageLevelText.text);

        Play.Fresh();
        Commands.Begin("Home");
        // With no tier set, EasyA is used, as level 5 showing 5 and Home leading to
        // EasyAStageSelect bear out.
        new GameObject("StageSelect").AddComponent<StageSelect>().LoadGame(5);
        Commands.Wait(5f);
        Assert.Equal("5", Play.One<GameManager>().stageLevelText.text);
        Commands.Click("Home");
        Commands.Wait(1f);
        Assert.Equal("EasyAStageSelect", Host.sceneName);
        Assert.Equal(1.4f, Camera.main.orthographicSize, 3);

        new GameObject("StageSelect").AddComponent<StageSelect>().SceneChange_Home();
        Commands.Wait(0.1f);
        Assert.Equal("Home", Host.sceneName);
    }
}
