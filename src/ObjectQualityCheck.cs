/*
 * At start, deactivates this object when the saved QualitySetting is below qualityLevelOn; tier-2
 * objects need setting 2, tier-1 objects need at least 1.
 */
using UnityEngine;

public class ObjectQualityCheck : MonoBehaviour {
	public int qualityLevelOn;

	void Start ()
	{
		if (PlayerPrefs.GetInt ("QualitySetting") <= 1 && qualityLevelOn == 2)
		{
			gameObject.SetActive(false);
		}

		if (PlayerPrefs.GetInt ("QualitySetting") == 0 && qualityLevelOn == 1)
		{
			gameObject.SetActive(false);
		}
	}
}
