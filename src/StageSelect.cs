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
    /// Plays the given level of the tier that SetDifficulty stored.
    /// </summary>
    public void LoadGame(int stageLevel)
    {
		PlayerPrefs.SetInt("Level", stageLevel);

		SceneManager.LoadScene("MainGame");
	}

	public void SceneChange_Home(){
		SceneManager.LoadScene("Home");
	}
}
