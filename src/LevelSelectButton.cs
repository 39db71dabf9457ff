/*
 * Works out from saved PlayerPrefs clear flags whether one level button is cleared, unlocked or
 * locked, then colours its block and sets up its number label to match. Awake does this
 * classification once, and StageOpen and ChangeMaterial read the resulting ButonType when
 * LevelSelectManager handles a press. BlockShrink and BlockMagnify fill the shared colour and
 * margin fields that SetValue_StartMaterial uses, since iTween calls it each frame to blend the
 * block colour while the block rescales. SceneChange_MainGame saves the chosen tier and level
 * before loading the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectButton : MonoBehaviour {

	public string stageDifficulty;
	public int stageLevel;

	// デバッグ用、正解用
	public Material material_Nomal;
	public Material material_Deep;

	public Font text_Font;
	public Text_LevelButton text_LevelButton;
	[SerializeField]
	private Color clearColor;
	[SerializeField]
	private Color clearColor_Click;
	[SerializeField]
	private Color beforeClearColor;
	[SerializeField]
	private Color beforeClearColor_Click;
	[SerializeField]
	private Color notClearColor;

	/// <summary>
	/// Clear means this stage is cleared, BeforeClear means it is unlocked but not cleared, and
	/// NotClear means it is locked.
	/// </summary>
	enum ButonType{
		Clear,
		BeforeClear,
		NotClear,
	};

	private Color fromColor;
	private Color toColor;
	/// <summary>
	/// Per-channel difference toColor minus fromColor, filled by BlockShrink or BlockMagnify before
	/// their tween starts.
	/// </summary>
	private float marginR;
	private float marginG;
	private float marginB;
	private float marginA;
	private float alpha = 1f;

	private ButonType butonType;
	// Use this for initialization
	void Awake() {
		// この一つが一つのステージ
		Color textColor = new Color(1,1,1, 1);

		// 今のステージをクリア済みかどうかのチェック
		// 今のステージをクリアしているかチェック
		string currentStageClear = PlayerPrefs.GetString("Clear_" + stageDifficulty + stageLevel, "NotClear");

		// レベルを1手前でクリアしているかどうかのチェック
		string beforeStageClear = "null";
		// A stage unlocks when either of the two stages before it is cleared: for level 5 the key
		// for level 4 is read first and, failing that, the key for level 3.
		if(stageLevel != 1){
			beforeStageClear = PlayerPrefs.GetString("Clear_" + stageDifficulty + (stageLevel-1), "NotClear");
		}

		if(beforeStageClear != "Clear" && 2 < stageLevel){
			beforeStageClear = PlayerPrefs.GetString("Clear_" + 
				stageDifficulty + (stageLevel-2), "NotClear");
		}

		if(stageDifficulty != "EasyA"){
			string beforeAllClear = "null";
			if(stageDifficulty == "EasyB"){
				beforeAllClear = "EasyA";
			}else if(stageDifficulty == "HardA"){
				beforeAllClear = "EasyB";
			}else if(stageDifficulty == "HardB"){
				beforeAllClear = "HardA";
			}else if(stageDifficulty == "ManiaA"){
				beforeAllClear = "HardB";
			}else if(stageDifficulty == "ManiaB"){
				beforeAllClear = "ManiaA";
			}

			// The first two levels of a later tier can also be unlocked by the previous tier's
			// last stages: level 1 by its 24 or 25, level 2 by its 25. For example, HardA level 2
			// opens if HardA 1 or EasyB 25 is cleared.
			if(stageLevel == 1){
				// 一ステージ前のオールクリアをしたかどうかのチェック
				if(beforeStageClear != "Clear"){
					beforeStageClear = PlayerPrefs.GetString("Clear_" + beforeAllClear + 24, "NotClear");
				}

				if(beforeStageClear != "Clear"){
					beforeStageClear = PlayerPrefs.GetString("Clear_" + beforeAllClear + 25, "NotClear");
				}
			}else if(stageLevel == 2){
				// 一ステージ前のオールクリアをしたかどうかのチェック
				if(beforeStageClear != "Clear"){
					beforeStageClear = PlayerPrefs.GetString("Clear_" + beforeAllClear + 25, "NotClear");
				}
			}
			
		}

		// クリアしてるならば
		if(currentStageClear == "Clear"){
			butonType = ButonType.Clear;
		}
		// 手前のステージをクリアしたなら
		else if(beforeStageClear == "Clear"){
			butonType = ButonType.BeforeClear;
		}
		// それ以上なら
		else{
			butonType = ButonType.NotClear;
		}


		// 最初のやつは押せる
		if(butonType == ButonType.NotClear){
			if(stageDifficulty == "EasyA"){
				if(stageLevel == 1){
					butonType = ButonType.BeforeClear;
				}
			}
		}

		// Material Change
		switch(butonType){
			case ButonType.Clear:
				textColor = new Color(1,1,1, 1);
				this.GetComponent<Renderer>().material.color = clearColor;
				break;
			case ButonType.BeforeClear:
				textColor = new Color(1,1,1, 1);
				this.GetComponent<Renderer>().material.color = beforeClearColor;
				break;
			case ButonType.NotClear:
				// Locked stages get a text alpha of 50/255 instead of full opacity, and
				// Text_LevelButton.FadeIn later fades up to this value.
				textColor = new Color(1,1,1, 50/255f);
				this.GetComponent<Renderer>().material.color = notClearColor;
				break;
		}

		// 数字つける
		string numStr = "0";
		if(stageDifficulty == "EasyA"){
			numStr = stageLevel.ToString();
		}else if(stageDifficulty == "EasyB"){
			numStr = (25+stageLevel).ToString();
		}else if(stageDifficulty == "HardA"){
			numStr = (50+stageLevel).ToString();
		}else if(stageDifficulty == "HardB"){
			numStr = (75+stageLevel).ToString();
		}else if(stageDifficulty == "ManiaA"){
			numStr = (100+stageLevel).ToString();
		}else if(stageDifficulty == "ManiaB"){
			numStr = (125+stageLevel).ToString();
		}
		text_LevelButton.SetText(numStr);
		text_LevelButton.SetFont(text_Font);
		text_LevelButton.SetColor(textColor);
		text_LevelButton.SetFontSize(60);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SceneChange_MainGame(){
		PlayerPrefs.SetString("Difficulty", stageDifficulty);
		PlayerPrefs.SetInt("Level", stageLevel);

		SceneManager.LoadScene("MainGame");
	}

	/// <summary>
	/// LevelSelectManager calls this only after StageOpen returns true, so the else branch handles
	/// Clear buttons.
	/// </summary>
	public void ChangeMaterial(){
		if(butonType == ButonType.BeforeClear){
			this.GetComponent<Renderer>().material.color = beforeClearColor_Click;
		}else{
			this.GetComponent<Renderer>().material.color = clearColor_Click;
		}
	}

	public void TextFadeIn(){
		text_LevelButton.FadeIn();
	}

	public void TextFadeOut(){
		text_LevelButton.FadeOut();
	}

	/// <summary>
	/// Blends from clearColor back to the colour Awake chose over 0.4s while shrinking the block to
	/// 0.185 over 0.7s.
	/// </summary>
	public void BlockShrink(){
		toColor = this.GetComponent<Renderer>().material.color;
		fromColor = clearColor;

		marginR = toColor.r - fromColor.r;
		marginG = toColor.g - fromColor.g;
		marginB = toColor.b - fromColor.b;
		marginA = toColor.a - fromColor.a;

		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0f,
			"to", 1f,
			"time", 0.4f,
			"onupdate", "SetValue_StartMaterial"
			));
		iTween.ScaleTo(gameObject, iTween.Hash(
			"x", 0.185f,
			"y", 0.185f,
			"time", 0.7f
		));
	}

	/// <summary>
	/// Reverse of BlockShrink: blends from the current colour to clearColor and grows the block
	/// back to 0.2.
	/// </summary>
	public void BlockMagnify(){
		toColor = clearColor;
		fromColor =	this.GetComponent<Renderer>().material.color;

		marginR = toColor.r - fromColor.r;
		marginG = toColor.g - fromColor.g;
		marginB = toColor.b - fromColor.b;
		marginA = toColor.a - fromColor.a;

		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0,
			"to", 1f,
			"time", 0.4f,
			"onupdate", "SetValue_StartMaterial"
			));
		iTween.ScaleTo(gameObject, iTween.Hash(
			"x", 0.2f,
			"y", 0.2f,
			"time", 0.7f
		));
	}

	/// <summary>
	/// Linear blend driven by iTween's 0 to 1 value: with fromColor.r 0.2 and marginR 0.6, rate 0.5
	/// gives r 0.5.
	/// </summary>
	private void SetValue_StartMaterial(float rate){
		float r = fromColor.r + marginR * rate;
		float g = fromColor.g + marginG * rate;
		float b = fromColor.b + marginB * rate;
		float a = fromColor.a + marginA * rate;
		this.GetComponent<Renderer>().material.color = new Color(r, g, b, a);
	}

	public bool StageOpen(){
		bool stageOpen = false;
		if(butonType != ButonType.NotClear){
			stageOpen = true;
		}
		return stageOpen;
	}
}
