/*
 * Sets the camera's three image effects once at start from the stored quality level. Level 2 turns
 * vignette, bloom and contrast on, levels 1 and 0 turn them off, and any other value leaves them
 * as configured on the camera.
 */
using UnityEngine;

public class CamFXCheck : MonoBehaviour {
 // Controls the Image effects

	void Start () {

	if (PlayerPrefs.GetInt ("QualitySetting") == 2) {
				GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().enabled = true;
				GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = true;
				GetComponent<UnityStandardAssets.ImageEffects.ContrastEnhance>().enabled = true;
				}

		// A missing QualitySetting key reads as 0, so the effects start disabled.
		if (PlayerPrefs.GetInt ("QualitySetting") == 1) {
						GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration> ().enabled = false;
						GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized> ().enabled = false;
						GetComponent<UnityStandardAssets.ImageEffects.ContrastEnhance> ().enabled = false;
				} else if (PlayerPrefs.GetInt ("QualitySetting") == 0) {
						GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration> ().enabled = false;
						GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized> ().enabled = false;
						GetComponent<UnityStandardAssets.ImageEffects.ContrastEnhance> ().enabled = false;
				}

	}
}
