using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the sound or mute sprite to match the "Sound" preference.
/// </summary>
public class SoundButton : MonoBehaviour
{
    [SerializeField]
    private Sprite soundImage;
    [SerializeField]
    private Sprite silenceImage;

    // Start is called before the first frame update
    void Start()
    {
        // Sound変数を取得.
        int sound = PlayerPrefs.GetInt("Sound", 1);
        // The preference defaults to 1, which means sound on. Any value other than 0 or 1 leaves
        // the sprite set in the prefab.
        if(sound == 1)
        {
            // サウンドが有効ならサウンド画像にする.
            GetComponent<Image>().sprite = soundImage;
        }
        else if(sound == 0)
        {
            // サウンドが無効なら消音画像にする.
            GetComponent<Image>().sprite = silenceImage;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only the sprite changes here. The preference and audio are left to the caller.
    /// </summary>
    public void SetSilenceImage()
    {
        GetComponent<Image>().sprite = silenceImage;
    }

    public void SetSoundImage()
    {
        GetComponent<Image>().sprite = soundImage;
    }
}
