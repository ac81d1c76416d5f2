/*
 * Keeps a saved sound on/off setting and plays short UI clips through one shared AudioSource.
 * Awake reads the setting, which defaults to on. SetSound applies it to the global listener volume
 * and writes it back, and the sound button flips it.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour { 

    public AudioClip buttonClick;
    public AudioClip errorSound;
    public AudioClip nextLevelSound;
    public AudioSource _sound;
    /// <summary>
    /// 1 means on. Any other stored value counts as off and is saved back as 0.
    /// </summary>
    private int _musicState;

    private void Awake()
    {
        _musicState = PlayerPrefs.GetInt(Utilidades.prefix + "music", 1);
        SetSound();
    }

    void SetSound()
    {
        if (_musicState == 1)
        {
            AudioListener.volume = 1;
            // Saving on every change lets the choice persist across launches through PlayerPrefs.
            PlayerPrefs.SetInt(Utilidades.prefix + "music", 1);
        }
        else
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt(Utilidades.prefix + "music", 0);
        }
    }

    public void OnSoundButtonClick()
    {
        if (_musicState == 1)
        {
            _musicState = 0;
            SetSound();
        }
        else
        {
            _musicState = 1;
            SetSound();
        }
    }

    public void PlayButtonClick()
    {
        // One source serves all clips, so starting a new clip cuts off the one still playing.
        _sound.clip = buttonClick;
        _sound.Play();
    }

    public void PlayError()
    {
        _sound.clip = errorSound;
        _sound.Play();
    }

    public void PlayWin()
    {
        _sound.clip = nextLevelSound;
        _sound.Play();
    }
}
