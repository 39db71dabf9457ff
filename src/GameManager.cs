/*
 * Runs one puzzle scene. Start reads the difficulty, level and last action from PlayerPrefs, has
 * StageManager load the board, and restores a hint that was shown before a reset. Each frame,
 * Update sends level 1 to Tutorial and every other level to Game. Both wait until StageManager
 * reports setup done, turn flicks found by FlickEnd into moves through SetControlKey, and treat
 * exactly one remaining active block as a clear. Buttons and the reward-ad callbacks write
 * PlayerPrefs keys (FromAction, Hint, Level, Difficulty, ClearCount) that the next scene load
 * reads, and they leave the scene through iTween fades whose completion handlers are looked up by
 * method name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    // ゲームの状態を管理する変数.
    private enum GameState
    {
        SettingStage = 0,   // ステージのセッティング.
        PlayingGame = 1,    // ゲームプレイ中.
        ClearGame   = 2,    // ゲームクリア.
        /// <summary>
        /// Stay has no case in Tutorial or Game, so once a clear sets it, the per-frame switch does
        /// nothing more.
        /// </summary>
        Stay        = 3,    // そのまま維持.
        Non         = 4,    // 定義されていない.
    }

    /// <summary>
    /// Start sets Tutorial2 as the first step, so Tutorial1 is never entered by this code. Each
    /// later value is reached only by the flick that Tutorial expects for the current step.
    /// </summary>
    private enum TutorialState
    {
        Tutorial1       = 0,
        Tutorial2       = 1,
        Tutorial3       = 2,
        Tutorial4       = 3,
        TutorialEnd     = 4,
    }

    /// <summary>
    /// SetControlKey returns one of the four directions, and every switch on it passes the matching
    /// name to StageManager.PlayerMove.
    /// </summary>
    private enum ControlKey
    {
        Up      = 0,
        Down    = 1,
        Left    = 2,
        Right   = 3,
        Non     = 4,
    }

    public GameObject nextStageButton;      // 次のステージへのボタン.
    public Text stageLevelText;             // ステージレベルを表示するためのテキスト.
    public StageManager Stage;              // ステージ管理クラス.
    public ClearManager clearImage;         // 触れる演出のためのスクリプト.
    public GameObject FadeInPanel;          // フェード用のパネル.
    
    // 再生が押されたときのタッチの開始点.
    private Vector3 touchStartPos;      
    // 再生が押されたときのタッチの終了点.
    private Vector3 touchEndPos;
    // 巻き戻し中のタッチの開始点.
    private Vector3 rTouchStartPos;      
    // 巻き戻し中のタッチの終了点.
    private Vector3 rTouchEndPos;
    // タッチ後の経過時間.
    private float timer;
    // パズルの設問の難易度.
    private string stageDifficulty;
    // パズルの設問のレベル.
    private int stageLevel;
    // パズルの設問の最大ヒント数.
    private int maxHintNum;
    // 表示されているヒントの数.
    private int showHintNum;
    // ヒント管理変数.
    private int hint;
    // 遷移前のシーン名.
    private string previousScene;

    /// <summary>
    /// Filled in Start from the first object tagged AdMobReward rather than through the Inspector.
    /// </summary>
    private AdMobReward adMobReward;
    [SerializeField]
    private AdMobInterstitial adMob;

    [SerializeField]
    private HintButton hintButton;      // ヒント表示用システムのスクリプト.

    // ステージクリア数.
    private int clearCount;

    // チュートリアルステージのみ表示用.
    [SerializeField]
    private Animator tutorial;
    [SerializeField]
    private GameObject tutorial_Stage1;
    [SerializeField]
    private GameObject tutorial_Stage2;

    public Text rewardFailedText;
    
    // is flick over this time, it process other control.
    // this is in seconds.
    private float flickTime = 0.35f;
    // is flick over than this value, send flick control.
    // initial value is 70px.
    private float flickMagnitude = 70f;
    // this is game state.
    private GameState gameState                   = GameState.SettingStage;
    /// <summary>
    /// Changed only by Tutorial; Start resets it to Tutorial2 on every scene load.
    /// </summary>
    private TutorialState tutorialState;
    /// <summary>
    /// The direction decoded from the most recent accepted flick; it is overwritten on each one.
    /// </summary>
    private ControlKey controlKey;
    // is touch stay, no change results.
    // this is for keep cleared state.
    private bool touchStay  = false;
    // is touch started fast in this flick time.
    // this is for prevent leap from pinned state,. We need to clear flick feeling
    private bool fastTouch  = false;

    // Start is called before the first frame update
    private void Start()
    {
        // PCで開いたときにfpsを抑えてくれるらしい.
        QualitySettings.vSyncCount = 0;
        // 60fpsに指定.
        Application.targetFrameRate = 60;

        // Start needs at least one object with this tag in the scene, and only the first one found
        // is used.
        GameObject[] AdMobReward = GameObject.FindGameObjectsWithTag("AdMobReward");
        adMobReward = AdMobReward[0].GetComponent<AdMobReward>();
        

        // クリア数を取得.
        clearCount = PlayerPrefs.GetInt("ClearCount", 0);
        // 遷移前のシーンを取得(遷移前のシーンぼ値に応じてゲームシーンの動作を変える).
        previousScene = PlayerPrefs.GetString("PreviousScene", "MainGame");
        // 問題の難易度を取得.
        stageDifficulty = PlayerPrefs.GetString("Difficulty", "EasyA");
        // 問題のレベルを取得.
        stageLevel = PlayerPrefs.GetInt("Level",1);
        // The displayed number counts on across difficulties in blocks of 25, e.g. EasyB level 3
        // shows 25 + 3 = 28. A difficulty that is not one of the six leaves "0".
        string stageNumber = "0";
        if (stageDifficulty == "EasyA")
        {
            stageNumber = stageLevel.ToString();
        }
        else if (stageDifficulty == "EasyB" )
        {
            stageNumber = (25 + stageLevel).ToString();
        }
        else if (stageDifficulty == "HardA")
        {
            stageNumber = (50 + stageLevel).ToString();
        }
        else if (stageDifficulty == "HardB")
        {
            stageNumber = (75 + stageLevel).ToString();
        }
        else if (stageDifficulty == "ManiaA")
        {
            stageNumber = (100 + stageLevel).ToString();
        }
        else if (stageDifficulty == "ManiaB")
        {
            stageNumber = (125 + stageLevel).ToString();
        }

        // 遷移操作取得.
        string fromAction = PlayerPrefs.GetString("FromAction", "Nomal");
        // Writing Nomal back right after reading limits a Reset request to one scene load. Later
        // loads take the normal path unless Reset_Button sets Reset again.
        PlayerPrefs.SetString("FromAction", "Nomal");
        // The normal path fades in, animates the blocks and clears any stored hint. The Reset path
        // skips the fade and the animation, and re-shows a hint the player had already unlocked.
        if (fromAction == "Nomal")
        {
            // フェードイン.
            Panel_FadeIn();
            // ステージをロード.StageDataフォルダのstageDifficultyフォルダ以下を参照.
            Stage.LoadStage("StageData/" + stageDifficulty + "Stage/" + stageDifficulty + stageLevel.ToString(), true);
            // PlayerPrefsのhint変数をリセット.
            PlayerPrefs.SetInt("Hint", 0);
        }
        else if (fromAction == "Reset")
        {
            // ステージをロード.StageDataフォルダのstageDifficultyフォルダ以下を参照.
            Stage.LoadStage("StageData/" + stageDifficulty + "Stage/" + stageDifficulty + stageLevel.ToString(), false);
            hint = PlayerPrefs.GetInt("Hint", 0);
            if (hint == 1)
            {
                // maxHintNum must be set before ShowHint, because ShowHint loops up to it. The
                // assignment after this block sets it again for both paths.
                maxHintNum = Stage.GetMaxHintNum();
                ShowHint();
            }
            // PlayerPrefsのhint変数をリセット.
            PlayerPrefs.SetInt("Hint", 0);
        }
        maxHintNum = Stage.GetMaxHintNum();

        // Both update loops start here and leave only once StageManager reports that the opening
        // block animations have finished.
        gameState = GameState.SettingStage;
        tutorialState = TutorialState.Tutorial2;
        
        // stageLevel counts within a difficulty, so level 1 and level 3 of every difficulty show a
        // tutorial overlay instead of the number. Only level 1 also gets the scripted Tutorial
        // loop in Update.
        if (stageLevel == 1)
        {
            stageLevelText.text = string.Empty;
            tutorial_Stage1.SetActive(true);
        }
        else if(stageLevel == 3)
        {
            stageLevelText.text = string.Empty;
            tutorial_Stage2.SetActive(true);
        }
        else
        {
            // Every other level shows the cross-difficulty number computed above.
            stageLevelText.text = stageNumber;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The tutorial stage (level 1, whose overlay Start shows) takes only the tutorial's moves.
        if (stageLevel == 1)
        {
            Tutorial();
        }
        else
        {
            Game();
        }
    }

    // チュートリアルステージの処理.
    private void Tutorial()
    {
        switch (gameState)
        {   // ステージセットアップ.
            case GameState.SettingStage:
                if (Stage.StageSetupComplete())
                {   // セットアップが完了し次第ゲームスタート
                    gameState = GameState.PlayingGame;
                }
                break;
            // プレイ中.
            case GameState.PlayingGame:
                // タッチ終了検出.
                if (FlickEnd())
                {   // タッチによるブロックの移動処理開始.
                    // フリック方向から移動方向を決める.
                    controlKey = SetControlKey(touchStartPos, touchEndPos);

                    bool nextTutorial = false;
                    // The scripted steps run Tutorial2 (Down), Tutorial3 (Down), Tutorial4 (Left),
                    // then TutorialEnd, and each step fires the trigger for the next animator
                    // state. A flick in any other direction is dropped without moving the piece.
                    switch (tutorialState)
                    {
                        // After the scripted steps, level 1 accepts all four directions, just as
                        // Game does.
                        case TutorialState.TutorialEnd:
                            switch (controlKey)
                            {
                                case ControlKey.Down:
                                    Stage.PlayerMove("Down");
                                    break;
                                case ControlKey.Left:
                                    Stage.PlayerMove("Left");
                                    break;
                                case ControlKey.Up:
                                    Stage.PlayerMove("Up");
                                    break;
                                case ControlKey.Right:
                                    Stage.PlayerMove("Right");
                                    break;
                            }
                            break;
                        case TutorialState.Tutorial4:
                            // IsName checks the current state of animator layer 0, so a flick made
                            // before the animator reaches the matching state, or during a
                            // transition, is ignored.
                            nextTutorial = tutorial.GetCurrentAnimatorStateInfo(0).IsName("Tutorial4");
                            if (nextTutorial && controlKey == ControlKey.Left)
                            {
                                Stage.PlayerMove("Left");
                                tutorialState = TutorialState.TutorialEnd;
                                tutorial.SetTrigger("NextTutorialEnd");
                            }
                            break;
                        case TutorialState.Tutorial3:
                            nextTutorial = tutorial.GetCurrentAnimatorStateInfo(0).IsName("Tutorial3");
                            if (nextTutorial && controlKey == ControlKey.Down)
                            {
                                Stage.PlayerMove("Down");
                                tutorialState = TutorialState.Tutorial4;
                                tutorial.SetTrigger("NextTutorial4");
                            }
                            break;
                        case TutorialState.Tutorial2:
                            nextTutorial = tutorial.GetCurrentAnimatorStateInfo(0).IsName("Tutorial2");
                            if (nextTutorial && controlKey == ControlKey.Down)
                            {
                                Stage.PlayerMove("Down");
                                tutorialState = TutorialState.Tutorial3;
                                tutorial.SetTrigger("NextTutorial3");
                            }
                            break;
                    }
                    
                }

                // 移動後、クリア判定.
                if (Stage.ActiveBlockNum() == 1)
                {   // クリアしていたらクリア演出.
                    // This check runs every frame in PlayingGame, not only after a flick, so a
                    // clear caused by a direction button is also picked up.
                    gameState = GameState.ClearGame;
                }
                break;
            // ゲームクリア.
            case GameState.ClearGame:
                clearImage.Active();
                // The key joins difficulty and level, e.g. Clear_EasyA1. Because the state then
                // switches to Stay, this write happens once per clear.
                PlayerPrefs.SetString("Clear_" + stageDifficulty + stageLevel, "Clear");
                // これ以上プレイヤーが操作しないために動作を止める.
                gameState = GameState.Stay;
                break;
        }
    }

    // ゲームの流れ.
    private void Game()
    {
        // Runs every frame, keeping the tutorial animator hidden on every level other than 1.
        tutorial.gameObject.SetActive(false);
        switch (gameState)
        {
            // ステージセットアップ.
            case GameState.SettingStage:
                if (Stage.StageSetupComplete())
                {   // セットアップが完了し次第ゲームスタート
                    gameState = GameState.PlayingGame;
                }
                break;
            // プレイ中.
            case GameState.PlayingGame:
                // タッチ終了検出.
                if (FlickEnd())
                {   // タッチによるブロックの移動処理開始.
                    // フリック方向から移動方向を決める.
                    controlKey = SetControlKey(touchStartPos, touchEndPos);
                    // Same four-way dispatch as the TutorialEnd case in Tutorial, with no scripted
                    // restriction.
                    switch (controlKey)
                    {
                        case ControlKey.Down:
                            Stage.PlayerMove("Down");
                            break;
                        case ControlKey.Left:
                            Stage.PlayerMove("Left");
                            break;
                        case ControlKey.Up:
                            Stage.PlayerMove("Up");
                            break;
                        case ControlKey.Right:
                            Stage.PlayerMove("Right");
                            break;
                    }
                }

                // 移動後、クリア判定.
                if (Stage.ActiveBlockNum() == 1)
                {   // クリアしていたらクリア演出.
                    gameState = GameState.ClearGame;
                }
                break;
            // ゲームクリア.
            case GameState.ClearGame:
                clearImage.Active();
                // Same clear handling as in Tutorial: save the key once, then stop in Stay.
                PlayerPrefs.SetString("Clear_" + stageDifficulty + stageLevel, "Clear");
                // これ以上プレイヤーが操作しないために動作を止める.
                gameState = GameState.Stay;
                break;
        }   
    }

    // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = 
    // flick accepted, this method send true.
    private bool FlickEnd()
    {
        // Returns true at most once per frame, either for the first flick of a press or for each
        // repeat while the press is held. The positions it leaves in touchStartPos and touchEndPos
        // are what SetControlKey reads afterwards.
        bool returnFlag = false;
        // Each new press resets the repeat interval to 0.4 s (replacing the 0.35 s initial value),
        // restarts the timer and records the start point.
        if (Input.GetMouseButtonDown(0))
        {
            // clear counter.
            flickTime = 0.4f;
            // タイマーをリセット.
            timer = 0f;

            // save touch start position.
            touchStartPos = Input.mousePosition;
            // mark as fast touch.
            fastTouch = true;
        }
        // Mouse pressed.
        else if (Input.GetMouseButton(0))
        {
            // A zero touchEndPos means this press has not flicked yet. Release clears it again,
            // which re-arms this branch.
            if (touchEndPos == new Vector3(0f, 0f, 0f))
            {
                // flick may be enable. confirm.
                Vector3 tempPos = Input.mousePosition;
                Vector2 tempMagnitude = (new Vector2(tempPos.x, tempPos.y) - new Vector2(touchStartPos.x, touchStartPos.y));
                // The distance is measured in screen pixels. A press at (100,100) dragged to
                // (100,180) gives 80 ≥ 70, so the flick fires once and later frames of the same
                // press fall into the repeat branch.
                if (tempMagnitude.magnitude >= flickMagnitude)
                {   // flick. 
                    Debug.Log("direction = " + tempMagnitude.magnitude);
                    touchEndPos = tempPos;
                    // reset timer.
                    timer = 0f;
                    // flick is to now, it do not "Stay".
                    touchStay = false;
                    // flick accepted, send true.
                    returnFlag = true;
                }
            }
            else if (timer > flickTime)
            {   // flick accepted.
                // update flick end position.
                Vector3 tempPos = Input.mousePosition;
                // While the press is held after a flick, another move is returned every flickTime
                // seconds. If the pointer has moved 70 px or more from the last end point, that
                // new segment becomes the direction; otherwise start and end stay as they were, so
                // the same direction repeats.
                Vector2 tempMagnitude = (new Vector2(tempPos.x, tempPos.y) - new Vector2(touchEndPos.x, touchEndPos.y));
                if (tempMagnitude.magnitude >= flickMagnitude)
                {
                    // Shifting start to the old end point measures the new direction from where
                    // the previous segment stopped.
                    touchStartPos = touchEndPos;
                    touchEndPos = tempPos;
                }

                // reset timer.
                timer = 0f;
                // flick accepted, send true.
                returnFlag = true;
            }

        /* GetMouseButtonUp(引数に押したキーの番号を入力)
         * 引数で指定したキーが離された瞬間
         * 0 左クリック
         * 1 右クリック
         * 2 ホイールクリック
        */
    }
        // ボタンを離した瞬間
        else if (Input.GetMouseButtonUp(0))
        {
            // Mouse released.
            // clear edge position.
            touchEndPos = new Vector3(0f, 0f, 0f);
            // Clearing both points lets the next press start fresh in the first-flick branch.
            touchStartPos = new Vector3(0f, 0f, 0f);
        }

        // Time.deltaTime は, 前回updateからの経過時間.
        timer += Time.deltaTime;

        return returnFlag;
    }
    // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = 
    // return direction from x-axis. by degree.
    private float GetAim(Vector3 startPos, Vector3 endPos)
    {
        // get x-axis from start to end.
        float x = endPos.x - startPos.x;
        // get y-axis from start to end.
        float y = endPos.y - startPos.y;
        // get rad.
        float rad = Mathf.Atan2(y, x);
        // get degree.
        return rad * Mathf.Rad2Deg;
    }
    // = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = 
    // get ControlKey.
    private ControlKey SetControlKey(Vector3 startPos, Vector3 endPos)
    {
        // GetAim's result lies between -180 and 180 degrees, and the four branches cover that
        // range, so this initial Down is always replaced. Examples: a drag of (60,60) gives 45°
        // and Down; (-60,60) gives 135° and Right; (-60,-60) gives -135° and Up; (60,-60) gives
        // -45° and Left. These diagonal quadrants go with StageManager rotating the board by 135
        // degrees.
        ControlKey tempControlKey = ControlKey.Down;
        // get degree.
        float degree = GetAim(startPos, endPos);
        // down
        if(0f <= degree && degree < 90f)
        {
            tempControlKey = ControlKey.Down;
        }
        // left
        else if (-90f <= degree && degree < 0f)
        {
            tempControlKey = ControlKey.Left;
        }
        // up
        else if (-180f <= degree && degree < -90f)
        {
            tempControlKey = ControlKey.Up;
        }
        // right
        else if (90f <= degree && degree <= 180f)
        {
            tempControlKey = ControlKey.Right;
        }

        return tempControlKey;
    }

    // fade in.
    private void Panel_FadeIn()
    {
        // 色取得.
        float r = FadeInPanel.GetComponent<Image>().color.r;
        // Keeps the panel's RGB and forces alpha to 1 so the stage starts hidden. iTween then
        // eases alpha to 0 over 0.7 s after a 0.2 s delay. SetValue_FadePanel and
        // SetActiveFalse_FadePanel are called by name on this GameObject, so renaming either one
        // stops the fade from updating or finishing.
        float g = FadeInPanel.GetComponent<Image>().color.g;
        float b = FadeInPanel.GetComponent<Image>().color.b;

        // 色変更.
        FadeInPanel.GetComponent<Image>().color = new Color(r, g, b, 1.0f);
        // Panel表示
        FadeInPanel.SetActive(true);

        // 指定した時間でアルファ 1から0に変更.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f,
                                                          "time", 0.7f,
                                                          "delay", 0.2f,
                                                          "onupdate", "SetValue_FadePanel",
                                                          "oncomplete", "SetActiveFalse_FadePanel"
                                                          ));
    }

    // fade out.
    private void Panel_FadeOut(string changeScene)
    {
        // 色取得.
        float r = FadeInPanel.GetComponent<Image>().color.r;
        // Reverse fade: alpha goes from 0 to 1 over 0.6 s. changeScene is used as the oncomplete
        // method name, so callers pass one of the SceneChange_ method names, and the scene
        // switches only once the panel is fully opaque.
        float g = FadeInPanel.GetComponent<Image>().color.g;
        float b = FadeInPanel.GetComponent<Image>().color.b;

        // 色変更（a値を0）.
        FadeInPanel.GetComponent<Image>().color = new Color(r, g, b, 0f);
        // Panel表示.
        FadeInPanel.SetActive(true);

        // 指定した時間でアルファ値 0から1に変更.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f,
                                                          "time", 0.6f,
                                                          "onupdate", "SetValue_FadePanel",
                                                          "oncomplete", changeScene
                                                          ));
    }

    // フェード中呼ばれる関数.
    private void SetValue_FadePanel(float alpha)
    {
        // 色取得.
        float r = FadeInPanel.GetComponent<Image>().color.r;
        // Called by iTween on each update with the current tweened value; only the alpha is
        // replaced.
        float g = FadeInPanel.GetComponent<Image>().color.g;
        float b = FadeInPanel.GetComponent<Image>().color.b;

        // 色変更（aは引数から）.
        FadeInPanel.GetComponent<Image>().color = new Color(r, g, b, alpha);
    }

    /// <summary>
    /// Runs when the fade-in finishes, so the panel no longer covers the board.
    /// </summary>
    private void SetActiveFalse_FadePanel()
    {
        // Panel非表示.
        FadeInPanel.SetActive(false);
    }

    /// <summary>
    /// The SceneChange_ methods are reached through the iTween oncomplete names that Home_Button
    /// and NextStage_Button pass to Panel_FadeOut, so their names must match those strings.
    /// </summary>
    private void SceneChange_EasyAStageSelect()
    {
        // EasyAStageSelectに遷移
        SceneManager.LoadScene("EasyAStageSelect");
    }

    private void SceneChange_EasyBStageSelect()
    {
        // EasyBStageSelectに遷移
        SceneManager.LoadScene("EasyBStageSelect");
    }

    private void SceneChange_HardAStageSelect()
    {
        // HardAStageSelectに遷移
        SceneManager.LoadScene("HardAStageSelect");
    }

    private void SceneChange_HardBStageSelect()
    {
        // HardBStageSelectに遷移
        SceneManager.LoadScene("HardBStageSelect");
    }

    private void SceneChange_ManiaAStageSelect()
    {
        // ManiaAStageSelectに遷移
        SceneManager.LoadScene("ManiaAStageSelect");
    }

    private void SceneChange_ManiaBStageSelect()
    {
        // ManiaBStageSelectに遷移
        SceneManager.LoadScene("ManiaBStageSelect");
    }

    /// <summary>
    /// NextStage_Button raises clearCount by one before this runs. At 4 or more an interstitial is
    /// shown and the count restarts: a saved 3 becomes 4, the ad shows, and 0 is saved. The count
    /// is saved either way, so it carries into the next scene load.
    /// </summary>
    private void SceneChange_MainGame()
    {
        // クリア数を確認.
        if(clearCount >= 4)
        {
            // 広告を表示.
            adMob.ShowInterstitial();
            clearCount = 0;
        }
        PlayerPrefs.SetInt("ClearCount", clearCount);
        
        SceneManager.LoadScene("MainGame");
    }

    /// <summary>
    /// Reached after the last ManiaB level; this path uses a threshold of 5 instead of 4.
    /// </summary>
    private void SceneChange_Home()
    {
        // クリア数を確認.
        if (clearCount >= 5)
        {
            adMob.ShowInterstitial();
            clearCount = 0;
        }
        PlayerPrefs.SetInt("ClearCount", clearCount);

        SceneManager.LoadScene("Home");
    }

    // 右ボタンがクリックされたとき.
    public void Right_Button()
    {
        // The direction buttons call PlayerMove directly, bypassing gameState and FlickEnd. A
        // clear they cause is still caught by the per-frame ActiveBlockNum check.
        Stage.PlayerMove("Right");
    }

    // 左ボタンがクリックされたとき.
    public void Left_Button()
    {
        Stage.PlayerMove("Left");
    }

    // 上ボタンがクリックされたとき.
    public void Up_Button()
    {
        Stage.PlayerMove("Up");
    }

    // 下ボタンがクリックされたとき.
    public void Down_Button()
    {
        Stage.PlayerMove("Down");
    }

    // ホームボタンがクリックされたとき.
    public void Home_Button()
    {
        // 遷移前のシーンを設定.
        PlayerPrefs.SetString("PreviousScene", "MainGame");

        // 難易度に応じて遷移先を変える.
        if(stageDifficulty == "EasyA")
        {
            // The completion handler is chosen per difficulty; a difficulty outside the six starts
            // no fade and no scene change.
            Panel_FadeOut("SceneChange_EasyAStageSelect");
        }
        else if (stageDifficulty == "EasyB")
        {
            Panel_FadeOut("SceneChange_EasyBStageSelect");
        }
        else if (stageDifficulty == "HardA")
        {
            Panel_FadeOut("SceneChange_HardAStageSelect");
        }
        else if (stageDifficulty == "HardB")
        {
            Panel_FadeOut("SceneChange_HardBStageSelect");
        }
        else if (stageDifficulty == "ManiaA")
        {
            Panel_FadeOut("SceneChange_ManiaAStageSelect");
        }
        else if (stageDifficulty == "ManiaB")
        {
            Panel_FadeOut("SceneChange_ManiaBStageSelect");
        }
    }

    // ステージ選択ボタンがクリックされたとき.
    public void StageSelect_Button()
    {
        // 遷移前のシーンを設定.
        PlayerPrefs.SetString("PreviousScene", "MainGame");

        // 難易度に応じて遷移先を変える.
        SceneManager.LoadScene(stageDifficulty + "StageSelect");
    }

    // リセットボタンがクリックされたとき.
    public void Reset_Button()
    {
        // 次のシーンが "FromAction" を判断できるように設定しておく.
        PlayerPrefs.SetString("FromAction", "Reset");
        // Saving hint lets Start in the reloaded scene call ShowHint again, so a hint unlocked
        // through an ad survives the reset.
        PlayerPrefs.SetInt("Hint", hint);

        // リセットは MainGame へ遷移する.
        SceneManager.LoadScene("MainGame");
    }

    // 次の問題へボタンを押したとき.
    public void NextStage_Button()
    {
        // クリア数をカウント.
        clearCount++;
        // 次の問題を設定.
        if (stageLevel == 25)
        {
            // Level 25 is the last level of each difficulty, so the next stage is level 1 of the
            // following difficulty, with ManiaB wrapping around to EasyA.
            PlayerPrefs.SetInt("Level", 1);
            if (stageDifficulty == "EasyA")
            {
                PlayerPrefs.SetString("Difficulty", "EasyB");
            }
            else if (stageDifficulty == "EasyB")
            {
                PlayerPrefs.SetString("Difficulty", "HardA");
            }
            else if (stageDifficulty == "HardA")
            {
                PlayerPrefs.SetString("Difficulty", "HardB");
            }
            else if (stageDifficulty == "HardB")
            {
                PlayerPrefs.SetString("Difficulty", "ManiaA");
            }
            else if (stageDifficulty == "ManiaA")
            {
                PlayerPrefs.SetString("Difficulty", "ManiaB");
            }
            else if (stageDifficulty == "ManiaB")
            {
                PlayerPrefs.SetString("Difficulty", "EasyA");
            }
        }
        else
        {
            // The difficulty is written as well, so the next load uses this scene's difficulty
            // together with the new level.
            PlayerPrefs.SetString("Difficulty", stageDifficulty);
            PlayerPrefs.SetInt("Level", stageLevel + 1);
        }

        // After ManiaB level 25 the game goes Home instead of loading the next stage, even though
        // the prefs already point to EasyA level 1.
        if (stageLevel == 25 && stageDifficulty == "ManiaB")
        {
            Panel_FadeOut("SceneChange_Home");
        }
        else
        {
            // MainGameに遷移
            Panel_FadeOut("SceneChange_MainGame");
        }
        
    }

    // ヒントボタンを押したとき.
    public void Hint_Button()
    {
        // hint becomes 1 once a hint is shown, so the reward ad is not offered again on this
        // stage.
        if (hint == 0)
        {
            // リワード広告を起動し、視聴が完了したら ShowHint を実行する.
            adMobReward.ShowAdMob(ShowHint, ShowFailedText);
        }
    }

    // ヒントを表示するメソッド.
    public void ShowHint()
    {
        // Marks the hint as shown and persists it for Reset_Button. The loop calls
        // SetActive_HintText with every value from 0 to maxHintNum, and each call activates that
        // many entries from the start of StageManager's hint list. With maxHintNum = 3, the last
        // call activates entries 0 to 2.
        hintButton.SetUnHintImage();
        hint = 1;
        PlayerPrefs.SetInt("Hint", hint);
        for (int i = 0; i <= maxHintNum; i++)
        {
            Stage.SetActive_HintText(i);
        }
    }

    // 広告を表示できなかったとき.
    public void ShowFailedText()
    {
        // 失敗テキストを表示して, フェードアウト後に非表示.
        rewardFailedText.gameObject.SetActive(true);
        // The text stays fully visible for the 1 s delay, then fades to 0 over 1 s. The two
        // handlers are found by name, like the panel fades.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f,
                                                          "time", 1f,
                                                          "delay", 1f,
                                                          "onupdate", "RewardFailedText_Alpha",
                                                          "oncomplete", "RewardFailedText_ActiveFalse"
                                                          ));
    }
    /// <summary>
    /// Called by iTween with the tweened alpha, leaving the text's colour unchanged.
    /// </summary>
    private void RewardFailedText_Alpha(float alpha)
    {
        // 色取得.
        float r = rewardFailedText.color.r;
        float g = rewardFailedText.color.g;
        float b = rewardFailedText.color.b;

        // 色変更（aは引数から）.
        rewardFailedText.color = new Color(r, g, b, alpha);
    }

    private void RewardFailedText_ActiveFalse()
    {
        rewardFailedText.gameObject.SetActive(false);
        // 色取得.
        float r = rewardFailedText.color.r;
        // Alpha goes back to 1 after hiding, so the next failure shows the text fully opaque
        // before it fades again.
        float g = rewardFailedText.color.g;
        float b = rewardFailedText.color.b;
        rewardFailedText.color = new Color(r, g, b, 1f);
    }
}
