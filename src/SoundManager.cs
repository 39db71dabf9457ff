/*
 * Holds the music on/off setting, persisted under the Sound PlayerPrefs key as 1 or 0, and applies
 * it to the music source and to the button click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {

    [SerializeField]
    private AudioSource musicAudio;
    [SerializeField]
    private AudioSource buton1Sound;

    private bool musicSound;

    // Use this for initialization
    void Start () {
        int soundCheck = PlayerPrefs.GetInt("Sound", 1);

        // A missing key counts as on; a stored value other than 1 or 0 leaves musicSound false and
        // the music mute flag unchanged.
        if (soundCheck == 1)
        {
            musicSound = true;
            musicAudio.mute = false;
        }
        else if(soundCheck == 0)
        {
            musicSound = false;
            musicAudio.mute = true;
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetMuteSound()
    {
        PlayerPrefs.SetInt("Sound", 1);
        musicSound = true;
        musicAudio.mute = false;
    }

    public void SetMuteSilence()
    {
        PlayerPrefs.SetInt("Sound", 0);
        musicSound = false;
        musicAudio.mute = true;
    }

    public bool MusicSound()
    {
        return musicSound;
    }

    public void PlayButon1Sound()
    {
        // The click sound is silenced together with the music.
        if (musicSound)
        {
            buton1Sound.Play();
        }
    }
}
