using UnityEngine;

/// <summary>
/// Holds the music and SFX sources on the persistent object and switches them with the
/// MusicToggle and SFXToggle prefs, where 1 is on.
/// </summary>
public class AudioControl : MonoBehaviour
{
    public AudioSource musicPlayer;
    public AudioSource SFXPlayer;
    public AudioClip playButtonClip;

    // An unset pref reads 0, so both sources start muted.
    void Start ()
    {
        musicPlayer.mute = PlayerPrefs.GetInt("MusicToggle") != 1;
        SFXPlayer.mute = PlayerPrefs.GetInt("SFXToggle") != 1;
    }

    public void MusicToggle ()
    {
        Toggle("MusicToggle", musicPlayer);
    }

    public void SFXToggle ()
    {
        Toggle("SFXToggle", SFXPlayer);
    }

    void Toggle (string prefsName, AudioSource source)
    {
        int on = PlayerPrefs.GetInt(prefsName) == 1 ? 0 : 1;
        PlayerPrefs.SetInt(prefsName, on);
        PlayerPrefs.Save();
        source.mute = on == 0;
    }

    public void PlayButtonPlaySFX ()
    {
        if (PlayerPrefs.GetInt("SFXToggle") == 1)
        {
            SFXPlayer.PlayOneShot(playButtonClip);
        }
    }
}
