/*
 * Keeps the graphics quality level in sync with three indicator buttons. Start restores the saved
 * level, defaulting it to 1, and applies it. qualityOption applies and saves a newly chosen level,
 * and buttonUpdate repaints the buttons to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualityOptions : MonoBehaviour 
{
	public Image Q1Image, Q2Image, Q3Image;
	public Color On,Off;
	public Sprite OnSprite, OffSprite;

	void Start()
	{
		if (!PlayerPrefs.HasKey ("QualitySetting")) 
		{
			PlayerPrefs.SetInt("QualitySetting",1);
			PlayerPrefs.Save();
		}

		// Passing true applies the expensive changes, such as anti-aliasing, right away.
		QualitySettings.SetQualityLevel (PlayerPrefs.GetInt("QualitySetting"), true);

		buttonUpdate (PlayerPrefs.GetInt ("QualitySetting"));
	}

	public void qualityOption(int qualityLevel)
	{
		QualitySettings.SetQualityLevel (qualityLevel, true);
		PlayerPrefs.SetInt ("QualitySetting", qualityLevel);
		PlayerPrefs.Save ();
		buttonUpdate (qualityLevel);
	}

	/// <summary>
	/// Lights the buttons up to the level, so level 1 turns Q1 and Q2 On and leaves Q3 Off. A level
	/// outside 0 to 2 leaves every image unchanged.
	/// </summary>
	public void buttonUpdate (int qualityLevel)
	{
		if (qualityLevel == 0) 
		{
			Q1Image.color = On;
			Q2Image.color = Off;
			Q3Image.color = Off;
		}

		if (qualityLevel == 1) 
		{
			Q1Image.color = On;
			Q2Image.color = On;
			Q3Image.color = Off;
		}

		if (qualityLevel == 2) 
		{
			Q1Image.color = On;
			Q2Image.color = On;
			Q3Image.color = On;
		}

		if (qualityLevel == 0) 
		{
			Q1Image.sprite = OnSprite;
			Q2Image.sprite = OffSprite;
			Q3Image.sprite = OffSprite;
		}
		
		if (qualityLevel == 1) 
		{
			Q1Image.sprite = OnSprite;
			Q2Image.sprite = OnSprite;
			Q3Image.sprite = OffSprite;
		}

		if (qualityLevel == 2) 
		{
			Q1Image.sprite = OnSprite;
			Q2Image.sprite = OnSprite;
			Q3Image.sprite = OnSprite;
		}
	}
}
