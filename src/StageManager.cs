/*
 * Builds and runs one puzzle board. LoadStage reads a text resource into flat cell and hint
 * arrays, creates one block per cell in blocks[row][column], tags hint blocks, scales and rotates
 * the board, and can start entry animations. These steps run in that order because each one reads
 * what the previous step built. The game loop then polls StageManager for setup completion, moves
 * and the active-block count, all of which read each block's Block component. The piece's grid
 * cell is kept in PlayerPos_x and PlayerPos_y, and the start block is kept separately so it can be
 * made transparent when left and set back when it is the only active block.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StageManager : MonoBehaviour {
    /**
	 *  各ブロックのPrefab
	 */
    public GameObject block_a;
    public GameObject block_b;
    public GameObject block_c;
    public GameObject block_S;
    public GameObject block_Empty;

	public GameObject Stage;

	/// <summary>
	/// Holds the piece prefab until InstantiateBlocks replaces it with the spawned instance; every
	/// later move repositions that instance.
	/// </summary>
	public GameObject player;

	// playerの座標.
	private int PlayerPos_x;
	private int PlayerPos_y;

	// スタートブロックを格納する変数.
	private GameObject startBlock;

	private string[] stageData;
	private int stage_W;
	private int stage_H;
	/// <summary>
	/// Same row-major layout as stageData, holding hint numbers as text.
	/// </summary>
	private string[] hintData;
	/// <summary>
	/// Read from the resource line that follows the cell rows.
	/// </summary>
	private int maxHintNum;

	/**
	 * Playerが動けるかどうかの判定に使用する
	 */
	bool playerMove;
	
	// ステージ設定情報より各ブロックを格納するリスト.
	private List<List<GameObject>> blocks = new List<List<GameObject>>();
	// ヒントマス格納変数.
	private List<GameObject> Hintblocks = new List<GameObject>();

	/* [MEMO]
	 *  各ブロックは 2次元配列 blocks[y][x] で格納されている.
	 *  ステージは 配列 stageData[y * stage_w + x] で格納されている.
	 */

	// Use this for initialization
	void Start () {

        foreach(Transform childTransform in transform)
        {
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	// ====================================
	// ステージ情報テキストをstageData配列に格納
	private void SetStageData(string stageDataAddress) {
	    
		//*************************************
		// Resourcesフォルダからステージデータを読み込む.
		TextAsset textAsset = Resources.Load(stageDataAddress) as TextAsset;

		// Expected resource layout: a width line, a height line, stage_H cell rows, a hint-count
		// line, then stage_H hint rows. ReadLine drops the line break and the rows are joined
		// before splitting, so each row has to end with a comma or space, or its last cell merges
		// with the first cell of the next row.
		using (System.IO.StringReader reader = new System.IO.StringReader(textAsset.text)) {
			
			// テキストの一行目を読み込み、intに変換して格納(ステージ横幅)
			stage_W = int.Parse(reader.ReadLine());
			
			// テキストの二行目を読み込み、intに変換して格納(ステージ高さ)
			stage_H = int.Parse(reader.ReadLine());
			
			// stage_Hの数の分だけ一行ずつ読み込む.
			string stageText = null;
			for (int i = 0; i < stage_H; i++) {
				
				// 一行読み込み tempに格納.
				string temp = reader.ReadLine();
				stageText += temp;
			}
			// 文字列中のいらない文字($カンマや改行コードなど)を認識して取り除く.
			// これらの文字を認識して要素を分割する.
			string[] delimiter = { ",", " ", "\r\n", "\n", "\r"};

			// 上記の処理が行われた stageText をdelimiterで区切って stageData 配列に格納.
            stageData = stageText.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
			
			//*************************************

			// ステージの次の行を読み込み、intに変換して格納(ヒント数)
			maxHintNum = int.Parse(reader.ReadLine());

            // stage_Hの数の分だけ一行ずつ読み込む.
            string hintText = null;
            for (int i = 0; i < stage_H; i++)
            {
                // 一行読み込み tempに格納.
                string temp = reader.ReadLine();
                hintText += temp;
            }
            // 文字列中のいらない文字($カンマや改行コードなど)を認識して取り除く.
            // これらの文字を認識して要素を分割する.
            string[] hintDelimiter = { ",", " ", "\r\n", "\n", "\r" };
            // 上記の処理が行われた hintText をhintDelimiterで区切って hintData 配列に格納.
            hintData = hintText.Split(hintDelimiter, System.StringSplitOptions.RemoveEmptyEntries);
        }
        //*************************************
    }

    // ====================================
    // アニメーションさせるためのブロックを生成.
    private void InstantiateBlocks() {
		// Spacing between cell centres. The base offset centres the grid on the origin: with
		// stage_W = 4, x starts at -1.09 × 1.5 = -1.635, so the columns sit at -1.635, -0.545,
		// 0.545 and 1.635.
		const float blockInterval = 1.09f;

        // 生成基準位置
        Vector3 baseInstantiatePos;

        float LeftInstantiatePos_x = -blockInterval*(stage_W/2f - 0.5f);
        float LeftInstantiatePos_y = -blockInterval*(stage_H/2f - 0.5f);
		float LeftInstantiatePos_z = -2f;
        baseInstantiatePos = new Vector3(LeftInstantiatePos_x, LeftInstantiatePos_y, LeftInstantiatePos_z);

		Vector3 placePos;
        float x;
        float y;
        float z;

        // Parenting the blocks to this object lets SetStageTransform's scale and rotation apply to
        // the whole board.
        Transform parentTransform = transform;
        // stage_Hの数の分だけ一行ずつ繰り返し.
        for (int i = 0; i < stage_H; ++i) {
			// マスの機能を格納するため.
			// 行ごとに一次元リスト配列を作成する.
			List<GameObject> blocksLine = new List<GameObject>();
			
			// stage_Wの数の分だけ一列ずつ繰り返し.
			for (int j = 0; j < stage_W; ++j) {
				
				// 基準位置から離す量を算出.
                x = blockInterval * j;
                y = blockInterval * i;
                z = block_a.transform.localScale.z / 2;
				placePos = new Vector3(x, y, z);
				
				// stageDataのi行目のj列目がa,b,c,S,Fならそれぞれ該当マスを生成してblocksLineに格納.
				switch (stageData[i * stage_W + j]) {
				    // y grows with i, so the first text row sits lowest; PlayerMove's Up adds 1 to
				    // the row index to match this.
				    case "a":
                        blocksLine.Add(Instantiate(block_a, baseInstantiatePos + placePos, Quaternion.identity, parentTransform));
					    blocksLine[blocksLine.Count() - 1].name = "BlockA_" + j + "_" + i;
					    break;
				
				    case "b":
                        blocksLine.Add(Instantiate(block_b, baseInstantiatePos + placePos, Quaternion.identity, parentTransform));
					    blocksLine[blocksLine.Count() - 1].name = "BlockB_" + j + "_" + i;
					    break;
					
				    case "c":
                        blocksLine.Add(Instantiate(block_c, baseInstantiatePos + placePos, Quaternion.identity, parentTransform));
					    blocksLine[blocksLine.Count() - 1].name = "BlockB_" + j + "_" + i;
					    break;

                    case "S":
                        blocksLine.Add(Instantiate(block_S, baseInstantiatePos + placePos, Quaternion.identity, parentTransform));
                        // The prefab field is overwritten with the spawned instance. Its z is then
                        // set to -0.25 + -2 = -2.25, just in front of the blocks' base plane.
                        player = Instantiate(player, baseInstantiatePos + placePos, Quaternion.identity, parentTransform);
						// 足元の少し上にコマを配置する
						player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y,
								-0.25f + LeftInstantiatePos_z);
						// The S cell's column and row become the piece's starting grid position.
						PlayerPos_x = j;
						PlayerPos_y = i;
                        blocksLine[blocksLine.Count() - 1].name = "BlockS_" + j + "_" + i;
						startBlock = blocksLine[blocksLine.Count() - 1];
                        break;

                    case "F":
                        blocksLine.Add(Instantiate(block_Empty, baseInstantiatePos + placePos, Quaternion.identity, parentTransform));
                        blocksLine[blocksLine.Count() - 1].name = "BlockF_" + j + "_" + i;
                        break;
                }
				
			}
			
			// blocksLineをblocksに格納.
			// 列が揃った状態で格納する.
			blocks.Add(blocksLine);
		}

	}

    // ====================================
    // ヒントを設置.
    private void SetHint() {
        // hintNum is incremented before each scan, so the first pass looks for cells marked "1".
        // Hintblocks ends up ordered by hint number, then row, then column, and SetActive_HintText
        // reveals the blocks in that order.
        int hintNum = 0;
        while (hintNum <= maxHintNum) {
            hintNum++;
            for (int i = 0; i < stage_H; ++i) {
                for (int j = 0; j < stage_W; ++j) {
                    if(hintData[(i * stage_W + j)] == hintNum.ToString()) {
                            blocks[i][j].GetComponent<Block>().SetHintNunber(hintNum);
                        Hintblocks.Add(blocks[i][j]);
                    }
                }
            }
        }
    }

    // ====================================
    // ランダムに発火するアニメーション.
    private void StartAnimation() {
		// Each block other than the start block gets its own random time between 0.5 and 1, so the
		// blocks animate out of step; the start block is not animated.
		float time = 0.5f;
        // stage_Hの数の分だけ一行ずつ繰り返し処理.
        for (int i = 0; i < stage_H; ++i) {
			
			// stage_Wの数の分だけ一列ずつ繰り返し処理.
			for (int j = 0; j < stage_W; ++j) {

				string blockType = blocks[i][j].GetComponent<Block>().blockType;
				if (blockType != "Start")
				{
					time = Random.Range(0.5f, 1f);
					blocks[i][j].GetComponent<Block>().StartAnimation(-30, 10, time);
				}
			}
		}
    }

    // ==================================== //
    // ヒントテキストを起動(現在のヒント数に応じて). //
    public void SetActive_HintText(int showHintNum) {
        // Activates the first showHintNum entries of Hintblocks, in the order SetHint built them.
        for (int i = 0; i < showHintNum;++i) {
            Hintblocks[i].GetComponent<Block>().SetActive_Hint();
        }
    }

	// ==================================== //
	// StageManagerの位置調整.
	private void SetStageTransform() {
        // Turns the board 135 degrees about z, the orientation that SetControlKey's diagonal flick
        // quadrants go with.
        transform.Rotate(new Vector3(0, 0, 135));
		float bigger;
		
		// Boards no larger than 4 are sized as if they were one cell larger, so they are not blown
		// up. A 3x3 board gives bigger = 4 × 1.12 = 4.48 and a scale of 5 / 4.48 ≈ 1.12; a 6x6
		// board gives 6.72 and a scale of about 0.74.
		if(Mathf.Max(stage_W, stage_H) <= 4) {
			
			bigger = Mathf.Max(stage_W+1, stage_H+1) * 1.12f;
			
		} else {
			
			bigger = Mathf.Max(stage_W, stage_H) * 1.12f;
			
		}
		
		transform.localScale = new Vector3(5.0f / bigger, 5.0f / bigger, 5.0f / bigger);
        float tempX = transform.position.x;
		float tempY = transform.position.y;
		// Larger boards move toward negative z: a 5-wide board gets 1 - 0.18 × 5 = 0.1.
		float tempZ = 1f + -0.18f * Mathf.Max(stage_H, stage_W);
        transform.position = new Vector3(tempX, tempY, tempZ);
    }

    // ==================================== //
    // ステージロード.
    public void LoadStage(string stageDataAddress, bool animate) {

        // ステージ情報テキストをstageData配列に格納.
        SetStageData(stageDataAddress);
		
		// アニメーションさせるためのブロックを生成.
		InstantiateBlocks();
		
		// ヒントを設置.
		SetHint();

        // StageManagerの位置調整.
        SetStageTransform();
		
		// ランダムに発火するアニメーション.
		if (animate) StartAnimation();
    }

    // ==================================== //
    // 最大ヒント数を返す.
    public int GetMaxHintNum()
    {
        return maxHintNum;
    }

    // ==================================== //
    // ステージ最初のアニメーションがすべて終了したか.
    public bool StageSetupComplete() {
		
		// 戻り値用フラグ.
		bool returnFlag = false;
		
		// アニメーションが終了しているブロックを確認したときに1増えるカウンタ.
		int endCount = 0;
		
		// One block short of the total still counts as finished: on a 4x4 board, 15 finished
		// blocks give 15 + 1 >= 16.
		for (int i = 0; i < stage_H; ++i) {
			
			for (int j = 0; j < stage_W; ++j) {
				bool anim = blocks[i][j].GetComponent<Block>().AnimationEnd();
				if(anim) endCount++;
			}
		}
        
		// カウンタに1を足したものがブロック個数以上ならアニメーションが終了していると認識。
		if (endCount + 1 >= (stage_H * stage_W)) {
			returnFlag = true;
		}

		return returnFlag;
	}

	// ==================================== //
	// playerが移動する処理.
	public void PlayerMove(string acttionType) {
        // Right and Left change the column index, Up and Down the row index; the target cell is
        // then read from blocks.
        int x = 0;
        int y = 0;

        // 移動方向に応じて移動後の座標を取得.
        switch (acttionType) {
            case "Right":
                x = PlayerPos_x + 1;
                y = PlayerPos_y;
                break;
            case "Left":
                x = PlayerPos_x - 1;
                y = PlayerPos_y;
                break;
            case "Up":
                x = PlayerPos_x;
                y = PlayerPos_y + 1;
                break;
            case "Down":
                x = PlayerPos_x;
                y = PlayerPos_y - 1;
                break;
        }
        // 現在Playerが乗っているブロック.
        GameObject preBlock = blocks[PlayerPos_y][PlayerPos_x];
        // 移動後のブロック.
        GameObject nextBlock = blocks[y][x];
        // Only an active target moves the piece. Otherwise playerMove stays false and the only
        // thing that runs is the start-block check at the end.
        bool nextBlockActive = nextBlock.GetComponent<Block>().active;

        // 移動判定を 初期化(false).
        playerMove = false;

        // 移動するブロックが動かせるブロック(Active)だったらPlayer座標変更.
        if (nextBlockActive) {
            // 移動判定を (true).
            playerMove = true;

            float nextX = nextBlock.transform.position.x;
            float nextY = nextBlock.transform.position.y;
            float playerZ = player.transform.position.z;
            // The piece takes the target block's world x and y but keeps its own z.
            player.transform.position = new Vector3(nextX, nextY, playerZ);

            PlayerPos_x = x;
            PlayerPos_y = y;

            // pre と移動先のブロック種別を取得.
            string preBlockType = preBlock.GetComponent<Block>().blockType;
            string nextBlockType = nextBlock.GetComponent<Block>().blockType;

            // スタートブロックに乗っている場合は透明にして押せるようにする、
            if (preBlockType == "Start")
            {
                startBlock.GetComponent<Block>().StartBlockTransparent(true);
            }
            // それ以外は抜け殻を落とす.
            else if(preBlockType != nextBlockType)
            {
                // A block of the same type as the destination stays in place when the piece leaves
                // it.
                preBlock.GetComponent<Block>().ToDrop();
            }
        }

        // 移動後、スタートブロック以外中が押せなかったら スタートブロック復活.
        if (!startBlock.GetComponent<Block>().active && ActiveBlockNum() == 1)
        {
            // This check runs on every call, whether or not the piece moved; it fires when the
            // start block is inactive and exactly one active block remains.
            startBlock.GetComponent<Block>().StartBlockTransparent(false);
        }

    }

	// ==================================== //
	public bool GetState_PlayerMove() {
		// Reports whether the most recent PlayerMove call moved the piece.
		return playerMove;
	}

    // ==================================== //
    // アクティブなブロックの数を取得.
    public int ActiveBlockNum() {
		// 戻り値用.
		int actBlock = 0;
		
		// stage_Hの数の分だけ一行ずつ繰り返し処理.
        for (int i = 0; i < stage_H; ++i) {
			
			// stage_Wの数の分だけ一列ずつ繰り返し処理.
			for (int j = 0; j < stage_W; ++j) {
				
				// アクティブかを返す
				bool active = blocks[i][j].GetComponent<Block>().active;
				// The game loops treat a count of exactly 1 as a clear, and PlayerMove uses the
				// same count to decide when to set the start block back.
				if(active) actBlock++;
			}
		}
		
		return actBlock;
	}

}
