/*
 * Drives settings buttons that flip a stored on/off preference and tint the child image to match.
 * Each toggle reads the key named by PrefsName. It then flips music or sound effects through
 * AudioControl, or writes the vibrate flag itself, and paints the button with the colour for the
 * opposite state. Start paints the button from the stored value.
 */
using UnityEngine;

public class ButtonToggleColor : MonoBehaviour {

    public Color On;
    public Color Off;
    public string PrefsName;
    AudioControl audioControl;

	void Start () {
		audioControl = FindObjectOfType<AudioControl>();
		ButtonColor(PlayerPrefs.GetInt(PrefsName));
	}

	public void MusicButtonToggle(){
		audioControl = FindObjectOfType<AudioControl>();

        // Only 0 and 1 are handled; any other stored value toggles nothing and leaves the colour
        // unchanged.
        if (PlayerPrefs.GetInt(PrefsName) == 1){
		        audioControl.MusicToggle();
                ButtonColor(0);
        }
        else if (PlayerPrefs.GetInt(PrefsName) == 0){
        audioControl.MusicToggle();
        ButtonColor(1);
        }
	}

	public void SFXButtonToggle(){
		audioControl = FindObjectOfType<AudioControl>();
		if (PlayerPrefs.GetInt(PrefsName) == 1){
			audioControl.SFXToggle();
			ButtonColor(0);
		}
		else if (PlayerPrefs.GetInt(PrefsName) == 0){
			audioControl.SFXToggle();
			ButtonColor(1);
		}
	}

	public void VibrateButtonToggle(){
		audioControl = FindObjectOfType<AudioControl>();
		if (PlayerPrefs.GetInt(PrefsName) == 1){
			// This writes the fixed VibrateToggle key, while the branch is chosen by PrefsName.
			PlayerPrefs.SetInt("VibrateToggle", 0);
			ButtonColor(0);
		}
		else if (PlayerPrefs.GetInt(PrefsName) == 0){
			PlayerPrefs.SetInt("VibrateToggle", 1);
			ButtonColor(1);
			// Vibrates only when switching on, as feedback that vibration is now enabled.
			Handheld.Vibrate();
		}
		PlayerPrefs.Save();
	}

	public void ButtonColor(int ButtonOnOff){
		if (ButtonOnOff == 1){
			GetComponentInChildren<UnityEngine.UI.Image>().color = On;
		}
		else if (ButtonOnOff == 0){
			GetComponentInChildren<UnityEngine.UI.Image>().color = Off;
		}
	}
}
