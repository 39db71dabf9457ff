// The host's part: builds in code what the game's Unity scenes hold, and wires their buttons as
// the scenes' OnClick would. Art is blank; positions and colours are any that fit.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, sets their private serialized fields by reflection, and
/// fills Buttons with the clickable names of the scene just built.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each tier names a Home button and the stage select scene tier + "StageSelect".
    /// </summary>
    public static readonly string[] Tiers = { "EasyA", "EasyB", "HardA", "HardB", "ManiaA", "ManiaB" };

    // 今のシーンのボタン: 名前 → (ボタンのオブジェクト, OnClick).
    public static Dictionary<string, (GameObject button, Action onClick)> Buttons = new Dictionary<string, (GameObject, Action)>();

    // ステージ選択のブロックの色: 済み, 押せる, 押せない, 押した色(済み, 押せる).
    public static readonly Color Cleared = new Color(1f, 0.8f, 0.2f, 1f);
    public static readonly Color Open = new Color(0.3f, 0.7f, 1f, 1f);
    public static readonly Color Locked = new Color(0.4f, 0.4f, 0.4f, 1f);
    /// <summary>
    /// The pressed colours differ from their base colours, but Program.State still counts them as
    /// the same state.
    /// </summary>
    public static readonly Color ClearedClick = new Color(0.8f, 0.6f, 0.1f, 1f);
    public static readonly Color OpenClick = new Color(0.2f, 0.5f, 0.8f, 1f);

    /// <summary>
    /// This registers eight scenes. Each loop pass's lambda captures that pass's own tier, so each
    /// stage select is built for its own tier.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Home", BuildHome);
        Host.RegisterScene("MainGame", BuildMainGame);
        foreach (string tier in Tiers)
        {
            Host.RegisterScene(tier + "StageSelect", () => BuildStageSelect(tier));
        }
    }

    private static void BuildHome()
    {
        // Every builder replaces Buttons, so only the loaded scene's buttons can be clicked.
        Buttons = new Dictionary<string, (GameObject, Action)>();
        // The SoundManager gets the PlaySound tag, by which HomeManager.Start finds it.
        MakeSoundManager();
        HomeManager home = Make("HomeManager").AddComponent<HomeManager>();
        GameObject sound = Make("Sound");
        sound.AddComponent<Image>();
        SoundButton soundButton = sound.AddComponent<SoundButton>();
        Set(soundButton, "soundImage", new Sprite { name = "sound_on" });
        Set(soundButton, "silenceImage", new Sprite { name = "sound_off" });
        Set(home, "soundButton", soundButton);
        // Commands.Click only needs the object to be active in the hierarchy and then calls the
        // paired action.
        Buttons["Sound"] = (sound, home.Sound_Button);
        foreach (string tier in Tiers)
        {
            // The tier objects exist only so Click can see them as shown; the action passes the
            // tier to StageSelect_Button.
            Buttons[tier] = (Make(tier), () => home.StageSelect_Button(tier));
        }
    }

    private static void BuildStageSelect(string tier)
    {
        Buttons = new Dictionary<string, (GameObject, Action)>();
        MakeSoundManager();
        GameObject cameraObject = Make("Main Camera");
        // The MainCamera tag lets Camera.main, used by Commands.Tap and Program, find this camera.
        cameraObject.tag = "MainCamera";
        Camera camera = cameraObject.AddComponent<Camera>();

        GameObject block = Make("Block" + tier, null, new Vector3(0f, 0f, 9.5f));
        for (int level = 1; level <= 25; level++)
        {
            // Five columns 0.25 apart, with rows going down. Level 7 gives x = 1 * 0.25 - 0.5 =
            // -0.25 and y = 0.5 - 1 * 0.25 = 0.25 (integer division). Level 1 sits at (-0.5, 0.5)
            // and level 25 at (0.5, -0.5).
            GameObject stage = Make("Stage" + level, block.transform, new Vector3((level - 1) % 5 * 0.25f - 0.5f, 0.5f - (level - 1) / 5 * 0.25f, 0f));
            // Commands.Tap searches this tag, so tap takes the names Stage1 to Stage25.
            stage.tag = "LevelButton";
            stage.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            stage.AddComponent<BoxCollider>();
            // Program.State reads the stage state from this renderer's material colour.
            stage.AddComponent<Renderer>();
            GameObject number = Make("Text", stage.transform);
            // Text_LevelButton sits beside this Text, so Program reaches the number through
            // text_LevelButton.GetComponent<Text>().
            number.AddComponent<Text>();
            LevelSelectButton button = stage.AddComponent<LevelSelectButton>();
            button.stageDifficulty = tier;
            button.stageLevel = level;
            button.text_Font = new Font { name = "font" };
            button.text_LevelButton = number.AddComponent<Text_LevelButton>();
            // The button's private colours are set to the Scenes colours, so State can recognise
            // each one.
            Set(button, "clearColor", Cleared);
            Set(button, "beforeClearColor", Open);
            Set(button, "notClearColor", Locked);
            Set(button, "clearColor_Click", ClearedClick);
            Set(button, "beforeClearColor_Click", OpenClick);
        }

        LevelSelectManager manager = Make("LevelSelectManager").AddComponent<LevelSelectManager>();
        manager.mainCamera = camera;
        manager.block = block;
        // Both fields point at the same parent object of the 25 stages.
        manager.LevelSelectButton = block;
        manager.zoomPosition = new Vector3(0f, 0f, 14.81f);
        manager.FadeOutPanel = Make("FadeOutPanel");
        // The fade panel starts transparent black and inactive.
        manager.FadeOutPanel.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        manager.FadeOutPanel.SetActive(false);
        GameObject title = Make("TierTitle");
        title.AddComponent<Text>().text = tier;
        manager.text_StageLevel = title.AddComponent<Text_StageLevel>();
        GameObject panel = Make("BlockFadePanel");
        panel.AddComponent<SpriteRenderer>();
        manager.blockFadePanel = panel.AddComponent<BlockFadePanel>();
        manager.homeButton = MakeFadeMove("Home", new Vector3(-1f, 0f, 0f));
        manager.moreGamesImage = MakeFadeMove("MoreGames", new Vector3(0f, -1f, 0f));
        manager.soundImage = MakeFadeMove("SoundImage", new Vector3(0f, -1f, 0f));
        manager.difNumImage = Make("DifNum").AddComponent<SpriteRenderer>();
        // Only Home is clickable here; the stages are tapped.
        Buttons["Home"] = (manager.homeButton.gameObject, manager.Home_Button);
    }

    private static void BuildMainGame()
    {
        Buttons = new Dictionary<string, (GameObject, Action)>();
        StageManager stage = Make("StageManager").AddComponent<StageManager>();
        // The a, b, c and Start blocks can be entered; the Empty one, built as BlockF, cannot.
        stage.block_a = MakeBlockPrefab("BlockA", "a", true);
        stage.block_b = MakeBlockPrefab("BlockB", "b", true);
        stage.block_c = MakeBlockPrefab("BlockC", "c", true);
        stage.block_S = MakeBlockPrefab("BlockS", "Start", true);
        stage.block_Empty = MakeBlockPrefab("BlockF", "Empty", false);
        stage.player = Host.Prefab("Player");
        stage.player.AddComponent<Renderer>();

        GameManager game = Make("GameManager").AddComponent<GameManager>();
        game.Stage = stage;
        game.stageLevelText = Make("StageLevel").AddComponent<Text>();
        // Next is a child of ClearImage, which starts inactive. Until the image is shown, Next
        // fails Click's activeInHierarchy check and Program lists neither.
        game.clearImage = Make("ClearImage").AddComponent<ClearManager>();
        game.nextStageButton = Make("Next", game.clearImage.transform);
        game.clearImage.gameObject.SetActive(false);
        game.FadeInPanel = Make("FadePanel");
        // The fade-in panel starts opaque black and inactive.
        game.FadeInPanel.AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        game.FadeInPanel.SetActive(false);
        game.rewardFailedText = Make("RewardFailedText").AddComponent<Text>();
        game.rewardFailedText.text = "No ad could be shown.";
        game.rewardFailedText.gameObject.SetActive(false);
        // The interstitial is set on GameManager's private adMob field. The reward object below is
        // only tagged AdMobReward, not set.
        Set(game, "adMob", Make("AdMobInterstitial").AddComponent<AdMobInterstitial>());
        GameObject reward = Make("AdMobReward");
        reward.tag = "AdMobReward";
        reward.AddComponent<AdMobReward>();

        GameObject hint = Make("Hint");
        hint.AddComponent<Image>().sprite = new Sprite { name = "hint" };
        HintButton hintButton = hint.AddComponent<HintButton>();
        // hintImage is the sprite the button starts with, and unHintImage is hint_used; Program
        // prints whichever is current.
        Set(hintButton, "hintImage", hint.GetComponent<Image>().sprite);
        Set(hintButton, "unHintImage", new Sprite { name = "hint_used" });
        Set(game, "hintButton", hintButton);

        Animator tutorial = Make("Tutorial").AddComponent<Animator>();
        // The tutorial starts in Tutorial2, and each of the three triggers leads to the state it
        // names.
        tutorial.state = "Tutorial2";
        tutorial.transitions["NextTutorial3"] = "Tutorial3";
        tutorial.transitions["NextTutorial4"] = "Tutorial4";
        tutorial.transitions["NextTutorialEnd"] = "TutorialEnd";
        Set(game, "tutorial", tutorial);
        // Each overlay starts hidden and is set on the GameManager field with the same name.
        foreach (string overlay in new[] { "tutorial_Stage1", "tutorial_Stage2" })
        {
            GameObject overlayObject = Make(overlay);
            overlayObject.SetActive(false);
            Set(game, overlay, overlayObject);
        }

        Buttons["Hint"] = (hint, game.Hint_Button);
        Buttons["Reset"] = (Make("Reset"), game.Reset_Button);
        Buttons["Home"] = (Make("Home"), game.Home_Button);
        Buttons["StageSelect"] = (Make("StageSelect"), game.StageSelect_Button);
        // Next reuses the object under ClearImage, so it is clickable only once the clear image
        // shows.
        Buttons["Next"] = (game.nextStageButton, game.NextStage_Button);
        Buttons["Up"] = (Make("Up"), game.Up_Button);
        Buttons["Down"] = (Make("Down"), game.Down_Button);
        Buttons["Left"] = (Make("Left"), game.Left_Button);
        Buttons["Right"] = (Make("Right"), game.Right_Button);
    }

    private static void MakeSoundManager()
    {
        GameObject soundObject = Make("SoundManager");
        soundObject.tag = "PlaySound";
        SoundManager soundManager = soundObject.AddComponent<SoundManager>();
        Set(soundManager, "musicAudio", Make("Music", soundObject.transform).AddComponent<AudioSource>());
        // The field names are passed as the SoundManager declares them, buton1Sound included.
        Set(soundManager, "buton1Sound", Make("ButtonSound", soundObject.transform).AddComponent<AudioSource>());
    }

    private static FadeMove MakeFadeMove(string name, Vector3 offset)
    {
        GameObject image = Make(name);
        image.AddComponent<Image>();
        FadeMove fadeMove = image.AddComponent<FadeMove>();
        // FadeMove slides between its place and its place plus this offset.
        Set(fadeMove, "offset", offset);
        return fadeMove;
    }

    private static GameObject MakeBlockPrefab(string name, string blockType, bool active)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<Renderer>();
        // HintText is the prefab's only child and stays hidden until Block.SetActive_Hint.
        GameObject hintText = Make("HintText", prefab.transform);
        hintText.AddComponent<Text>();
        hintText.SetActive(false);
        Block block = prefab.AddComponent<Block>();
        block.blockType = blockType;
        block.active = active;
        Set(block, "hintText", hintText.GetComponent<Text>());
        return prefab;
    }

    private static GameObject Make(string name, Transform parent = null, Vector3 localPosition = default)
    {
        GameObject obj = new GameObject(name);
        // SetParent with false keeps the local values as given; a null parent leaves the object at
        // the root, and the default position is zero.
        obj.transform.SetParent(parent, false);
        obj.transform.localPosition = localPosition;
        return obj;
    }

    // Unity がシーンから入れる private の SerializeField を設定する.
    private static void Set(object target, string field, object value)
    {
        // GetField finds only instance non-public fields declared on the runtime type. A name it
        // does not find gives null, and the SetValue call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
