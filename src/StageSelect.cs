using UnityEngine;
using UnityEngine.SceneManagement;

public class StageSelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetDifficulty(string difficulty)
    {
		PlayerPrefs.SetString("Difficulty", difficulty);
    }

    /// <summary>
    /// Always stores "Hard", overwriting whatever SetDifficulty stored.
    /// </summary>
    public void LoadGame(int stageLevel)
    {
		PlayerPrefs.SetString("Difficulty", "Hard");

		PlayerPrefs.SetInt("Level", stageLevel);

		SceneManager.LoadScene("MainGame");
	}

	public void SceneChange_Home(){
		SceneManager.LoadScene("Home");
	}
}
