/*
 * Handles the Home scene's buttons. A tier button records Home as PreviousScene in PlayerPrefs and
 * loads that tier's stage select. The sound button toggles the music and swaps the button's image,
 * using the SoundManager that Start finds by the PlaySound tag, so Start must run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Home scene: opens a tier's stage select and switches the sound.
/// </summary>
public class HomeManager : MonoBehaviour
{
    [SerializeField]
    private SoundButton soundButton;

    private SoundManager soundManager;

    void Start()
    {
        GameObject[] subCameraObj = GameObject.FindGameObjectsWithTag("PlaySound");
        soundManager = subCameraObj[0].GetComponent<SoundManager>();
    }

    // 難易度ボタンがクリックされたとき.
    public void StageSelect_Button(string difficulty)
    {
        // 遷移前のシーンを設定(ステージ選択はズームインで始まる).
        PlayerPrefs.SetString("PreviousScene", "Home");
        SceneManager.LoadScene(difficulty + "StageSelect");
    }

    // サウンドボタンがクリックされたとき.
    public void Sound_Button()
    {
        // While music plays, it is muted and the silence image shown; otherwise sound comes back
        // with its image.
        if (soundManager.MusicSound())
        {
            soundManager.SetMuteSilence();
            soundButton.SetSilenceImage();
        }
        else
        {
            soundManager.SetMuteSound();
            soundButton.SetSoundImage();
        }
    }
}
