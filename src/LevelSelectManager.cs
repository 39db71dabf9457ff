/*
 * Runs the level-select screen: it gathers the level buttons, plays an entry animation chosen by
 * the PreviousScene key, and turns clicks on unlocked buttons into a zoom toward that stage before
 * loading the game. Camera size, block movement and panel fades are iTween tweens that call back
 * into this component by method name. Their oncomplete callbacks either re-enable input through
 * InputPossibleToTrue or change scene. The inputPossible flag gates Update and the Home button and
 * is cleared when a zoom starts, so presses during an animation are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectManager : MonoBehaviour {

	public Camera mainCamera;
	public GameObject block;
	public Vector3 zoomPosition;
	public GameObject LevelSelectButton;
	public GameObject FadeOutPanel;
	public Text_StageLevel text_StageLevel;
	public BlockFadePanel blockFadePanel;

	public FadeMove homeButton;
	public FadeMove moreGamesImage;
	public FadeMove soundImage;
	public SpriteRenderer difNumImage;

	private List<LevelSelectButton> levelButtons = new List<LevelSelectButton>();
	/// <summary>
	/// The last open level button pressed; it is not cleared on release, and
	/// LevelSelectButtonZoomIn and SceneChange_MainGame read it.
	/// </summary>
	private GameObject downObject;
	private GameObject upObject;
	private string previousScene;
	private bool inputPossible;

	private SoundManager soundManager;
	// Use this for initialization
	void Start () {
		// Uses the first object tagged PlaySound as the source of button click sounds.
		GameObject[] subCameraObj = GameObject.FindGameObjectsWithTag("PlaySound");
		soundManager = subCameraObj[0].GetComponent<SoundManager>();

		// Defaults to StageSelect when unset; that value matches neither branch below, so no entry
		// animation runs and inputPossible keeps its default false.
		previousScene = PlayerPrefs.GetString("PreviousScene", "StageSelect");

		SetLevelButtons();

		// Coming from Home: swap the home UI for the back button, shrink the blocks, show their
		// numbers and zoom the camera in from size 5.
		if(previousScene == "Home"){
			moreGamesImage.FadeOutMove();
			soundImage.FadeOutMove();
			homeButton.FadeInMove();

			for(int i=0; i<levelButtons.Count; i++){
				levelButtons[i].BlockShrink();
				levelButtons[i].TextFadeIn();
			}

			text_StageLevel.TextFadeOut();
			StageSelectButtonZoomIn();
		}else if(previousScene == "MainGame"){
			soundImage.gameObject.SetActive(false);
			moreGamesImage.gameObject.SetActive(false);

			for(int i=0; i<levelButtons.Count; i++){
				levelButtons[i].BlockShrink();
			}

			GameObject currentStageBlock = GetCurrentStageBlock();
			LevelSelectButtonZoomOut(currentStageBlock);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(inputPossible){
			if(Input.GetMouseButtonDown(0)){
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;

				// Only an object tagged LevelButton whose stage is open is recorded; a locked
				// stage gives no feedback.
				if(Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity)){
					// オブジェクトにヒットし、そのオブジェクトがLevelButtonならば、押せる
					if(hit.collider.gameObject.CompareTag("LevelButton") && hit.collider.gameObject.GetComponent<LevelSelectButton>().StageOpen()){
						downObject = hit.collider.gameObject;
						downObject.GetComponent<LevelSelectButton>().ChangeMaterial();
						soundManager.PlayButon1Sound();
					}
				}
			}else if(Input.GetMouseButtonUp(0)){
				// A release anywhere starts the zoom into the recorded button, and
				// LevelSelectButtonZoomIn does nothing once input is already off.
				if(downObject != null && downObject.CompareTag("LevelButton")){

					LevelSelectButtonZoomIn();

				}
			}
		}
	}

	// このメソッドを呼んだ時点で、入力は出来ない
	private void StageSelectButtonZoomIn(){
		inputPossible = false;

		// 時間
		float time = 0.6f;

		// 新バージョン
		blockFadePanel.FadeIn(time/2);

		// 大きさ
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 5f,
			"to", 1.4f,
			"time", time,
			"easeType", iTween.EaseType.easeInOutSine,
			"onupdate", "SetValue_Camera",
			"oncomplete", "InputPossibleToTrue"
			));

		// 移動
		iTween.MoveTo(
			block, iTween.Hash(
				"position", zoomPosition,
				"time", time,
				"easeType", iTween.EaseType.easeInOutSine
				)
		);

		// difNumみせる
		difNumImage.gameObject.SetActive(true);
		// Hides the tier number image within a quarter of the zoom time, 0.15s.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 1f,
			"to", 0f,
			"time", time/4f,
			"onupdate", "DifNumImage_Alpha"
			));
	}

	private void LevelSelectButtonZoomIn(){
		if(inputPossible){
			inputPossible = false;
				float time = 0.8f;

				// 最初だけフェードパネルをアクティブにする
				FadeOutPanel.SetActive(true);

				// 移動先
				float zoomPos_X = downObject.transform.position.x *-1 + zoomPosition.x;
				float zoomPos_Y = downObject.transform.position.y *-1 + zoomPosition.y;
				float zoomPos_Z = 14.81f;
				// The target is zoomPosition minus the pressed button's current x and y, so
				// zoomPosition.x 1 and a button at x 3 give -2; z is fixed at 14.81.
				Vector3 zoomPos = new Vector3(zoomPos_X, zoomPos_Y, zoomPos_Z);

				// 色
				iTween.ValueTo(gameObject, iTween.Hash(
					"from", 0f,
					"to", 1f,
					"time", time,
					"onupdate", "FadeOutPanel_Alpha",
					"oncomplete", "SceneChange_MainGame"
					));
				// Runs alongside the 0.8s fade tween above, whose completion calls
				// SceneChange_MainGame, while the camera closes from 1.4 to a near-zero size.
				iTween.ValueTo(gameObject, iTween.Hash(
					"from", 1.4f,
					"to", 0.001f,
					"time", time,
					"easeType", iTween.EaseType.easeInOutSine,
					"onupdate", "SetValue_Camera"
					));
				iTween.MoveTo(
					block, iTween.Hash(
						"position", zoomPos,
						"time", time,
						"easeType", iTween.EaseType.easeInOutSine
						)
				);
		}
	}

	private void LevelSelectButtonZoomOut(GameObject startPointObj){
		float time = 0.7f;

		// フェードパネル
		FadeOutPanel.SetActive(true);
		blockFadePanel.FadeIn(time/2);

		// 実際のブロックを置く場所
		float pos_X = startPointObj.transform.position.x *-1;
		float pos_Y = startPointObj.transform.position.y *-1;
		float pos_Z = 14.81f;
		Vector3 pos = new Vector3(pos_X, pos_Y, pos_Z);
		block.transform.position = pos;

		// ブロックを置いて、ズームアウトしていく
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 1f,
			"to", 0f,
			"time", time,
			"onupdate", "FadeOutPanel_Alpha",
			"oncomplete", "InputPossibleToTrue"
			));
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0.001f,
			"to", 1.4,
			"time", time,
			"easeType", iTween.EaseType.easeInOutSine,
			"onupdate", "SetValue_Camera"
			));
		iTween.MoveTo(
			block, iTween.Hash(
				"position", zoomPosition,
				"time", time,
				"easeType", iTween.EaseType.easeInOutSine
				)
		);
		difNumImage.gameObject.SetActive(false);
	}

	private void StageSelectButtonZoomOut(){
		// Reverse of StageSelectButtonZoomIn: the camera goes from 1.4 back to 5, the block
		// returns to (0, 0, 9.5), and completion loads Home.
		if(inputPossible){
			inputPossible = false;
			float time = 0.6f;

			// 新バージョン
			blockFadePanel.FadeOut(time/2);

			// 大きさ
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1.4f,
				"to", 5f,
				"time", time,
				"easeType", iTween.EaseType.easeInOutSine,
				"onupdate", "SetValue_Camera",
				"oncomplete", "SceneChange_Home"
				));

			// 移動
			iTween.MoveTo(
				block, iTween.Hash(
					"position", new Vector3(0, 0, 9.5f),
					"time", time,
					"easeType", iTween.EaseType.easeInOutSine
					)
			);

			// Alpha is set to 0 before the image is activated, so the 0.3s fade-in starts from
			// transparent.
			float r = difNumImage.color.r;
			float g = difNumImage.color.g;
			float b = difNumImage.color.b;
			difNumImage.color = new Color(r,g,b,0);

			// difNumみせる
			difNumImage.gameObject.SetActive(true);
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 0f,
				"to", 1f,
				"time", time/2f,
				"onupdate", "DifNumImage_Alpha"
				));
		}
	}

	// フェードパネルを切る
	private void SetActiveFalse_FadePanel(){
		FadeOutPanel.SetActive(false);
	}

	/// <summary>
	/// iTween onupdate target: keeps the panel's RGB and applies the tweened alpha.
	/// </summary>
	private void FadeOutPanel_Alpha(float alpha){
		float r = FadeOutPanel.GetComponent<Image>().color.r;
		float g = FadeOutPanel.GetComponent<Image>().color.g;
		float b = FadeOutPanel.GetComponent<Image>().color.b;
		FadeOutPanel.GetComponent<Image>().color = new Color(r,g,b,alpha);
	}

	private void DifNumImage_Alpha(float alpha){
		float r = difNumImage.color.r;
		float g = difNumImage.color.g;
		float b = difNumImage.color.b;
		difNumImage.color = new Color(r,g,b,alpha);
	}

	/// <summary>
	/// Marks this screen as the previous scene, then lets the pressed button store its tier and
	/// level and load MainGame.
	/// </summary>
	private void SceneChange_MainGame(){
		PlayerPrefs.SetString("PreviousScene", "StageSelect");

		// シーン遷移は押されたボタン側にしてもらう
		downObject.GetComponent<LevelSelectButton>().SceneChange_MainGame();
	}

	private void SceneChange_Home(){
		PlayerPrefs.SetString("PreviousScene", "StageSelect");

		SceneManager.LoadScene("Home");
	}

	private void SetValue_Camera(float size){
		mainCamera.orthographicSize = size;
	}

	/// <summary>
	/// A missing key falls back to "EasyA", as in GameManager. If several blocks match, the last one
	/// wins.
	/// </summary>
	private GameObject GetCurrentStageBlock(){
		// Returns null when no collected button matches the saved tier and level.
		GameObject currnetBlock = null;
		string difficulty = PlayerPrefs.GetString("Difficulty", "EasyA");
		int stageLevel = PlayerPrefs.GetInt("Level", 1);

		for(int i=0; i<levelButtons.Count; i++){
			if(levelButtons[i].stageDifficulty == difficulty && levelButtons[i].stageLevel == stageLevel){
				currnetBlock = levelButtons[i].gameObject;
			}
		}
		return currnetBlock;
	}

	private void SetLevelButtons(){
		// Iterates only the direct children of the LevelSelectButton object and keeps those tagged
		// LevelButton.
		foreach(Transform tran in LevelSelectButton.transform){
			// LevelButtonタグがついてたら
			if(tran.tag == "LevelButton"){
				LevelSelectButton levelSelectButton = tran.gameObject.GetComponent<LevelSelectButton>();
				levelButtons.Add(levelSelectButton);
			}
		}
	}

	// UIのやつ
	public void Home_Button(){
		// Undoes the Home entry animation: restores the home UI, grows the blocks, hides their
		// numbers and zooms out.
		if(inputPossible){
			moreGamesImage.FadeInMove();
			soundImage.FadeInMove();
			homeButton.FadeOutMove();

			for(int i=0; i<levelButtons.Count; i++){
				levelButtons[i].BlockMagnify();
				levelButtons[i].TextFadeOut();
			}

			text_StageLevel.TextFadeIn();
			StageSelectButtonZoomOut();
		}
	}

	/// <summary>
	/// oncomplete target of both entry zooms: hides the fade panel and re-enables clicks.
	/// </summary>
	private void InputPossibleToTrue(){
		FadeOutPanel.SetActive(false);
		inputPossible = true;
	}
}
