/*
 * Reads the stored ads-removed flag at start and whenever checkAds is called; when it is 1, the
 * button is disabled and its texts swapped, and in the in-game menu it is hidden entirely.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsButton : MonoBehaviour {

	public GameObject noAdsText;
	public GameObject adsRemovedText;
	public bool inGameMenu;

	void Start () {
		checkAds ();
	}
	
	public void checkAds () {
		// A missing AdsRemoved key reads as 0, so the button stays active.
		if (PlayerPrefs.GetInt ("AdsRemoved") == 1) {
			this.gameObject.GetComponent<Button> ().interactable = false;
			adsRemovedText.SetActive (true);
			noAdsText.SetActive (false);
		}

		if ((inGameMenu == true) && (PlayerPrefs.GetInt ("AdsRemoved") == 1)) {
			this.gameObject.SetActive(false);
		}
	}
}
