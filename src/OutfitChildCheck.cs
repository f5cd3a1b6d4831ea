/*
 * At start, gives each current-outfit pref a default and saves it. It then keeps active only the
 * object whose name equals the value stored under prefCheck and destroys all the others.
 */
using UnityEngine;

public class OutfitChildCheck : MonoBehaviour {
	public GameObject[] outfitObjects;
	/// <summary>
	/// Name of a PlayerPrefs key, such as HeadwearCur, whose stored value chooses the surviving
	/// object.
	/// </summary>
	public string prefCheck;

	void Start ()
	{
		if (!PlayerPrefs.HasKey ("HeadwearCur")) 
		{
			PlayerPrefs.SetString ("HeadwearCur", "HeadwearDefault");
		}
		
		if (!PlayerPrefs.HasKey ("ClothingCur")) 
		{
			PlayerPrefs.SetString ("ClothingCur", "ClothingDefault");
		}
		
		if (!PlayerPrefs.HasKey ("FootwearCur")) 
		{
			PlayerPrefs.SetString ("FootwearCur", "FootwearDefault");
		}

		PlayerPrefs.Save ();

		foreach (GameObject outfitObject in outfitObjects)
		{
			if (outfitObject.name == PlayerPrefs.GetString(prefCheck))
			{
				outfitObject.SetActive(true);
			}

			else
			{
				Destroy(outfitObject);
			}
		}
	}
}
