using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Wardrobe menu. It browses headwear, clothing and footwear, buys items with CollectableCount
/// balloons and marks the item being worn. Ownership is a PlayerPrefs int key named after the item.
/// The worn item for each type is a string in HeadwearCur, ClothingCur or FootwearCur.
/// </summary>
public class WardrobeGallery : MonoBehaviour {


	/// <summary>
	/// name must equal both the GameObject name of the worn model and the ownership key. cost 0
	/// means the item is free.
	/// </summary>
	[System.Serializable]
	public class outfitItem
	{
		public string name;
		public int cost;
		public Sprite PreviewImage;
	}

	private LevelManager levelManager;

	private GameObject[] headwearItems, clothingItems, footwearItems;

	public GameObject headwearButton, clothingButton, footwearButton;

	public Color On, Off, selected;
	
	public Button lastButton, nextButton;
	public Button mainPreviewButton;
	public GameObject mainPreview, lastPreview, nextPreview;
	public Image	mainPreviewImage, lastPreviewImage, nextPreviewImage,
					mainLockImage, lastLockImage, nextLockImage, tickImage;

	public Text costText, costTextBuy;
	public GameObject purchaseScreen, moreBallonsScreen;

	/// <summary>
	/// outfitTypeIndex is 0 for headwear, 1 for clothing and 2 for footwear, and it indexes
	/// previewsArray. cycleGallery keeps galleryIndex within the current array.
	/// </summary>
	private int galleryIndex, outfitTypeIndex;
	private string outfitPrefName;
	public outfitItem[] headwearOptions;
	public outfitItem[] clothingOptions;
	public outfitItem[] footwearOptions;
	private List<outfitItem[]> previewsArray;

	private GPGSHelper GPGSScript;

	// Use this for initialization
	void Start () {
	
		GPGSScript = FindObjectOfType<GPGSHelper>();

		// This order must match outfitTypeIndex 0, 1, 2. Each Inspector array needs at least one
		// item, or indexing throws.
		previewsArray = new List<outfitItem[]>(){headwearOptions,clothingOptions,footwearOptions};

		galleryIndex = 0; outfitTypeIndex = 0;
		lastButton.gameObject.SetActive(false);
		lastPreview.SetActive(false);

		//If no player prefs are set, default them.
		if (!PlayerPrefs.HasKey ("HeadwearCur") || !PlayerPrefs.HasKey ("ClothingCur") || !PlayerPrefs.HasKey ("FootwearCur")) 
		{
			// If any one key is missing, all three are rewritten and the free items are marked as
			// owned.
			PlayerPrefs.SetString ("HeadwearCur","HeadwearDefault");
			PlayerPrefs.SetString ("ClothingCur","Pyjamas");
			PlayerPrefs.SetString ("FootwearCur","FootwearDefault");

			// Only the existence of these keys matters; ownership is tested with HasKey, not by
			// value.
			PlayerPrefs.SetInt ("HeadwearDefault",1);
			PlayerPrefs.SetInt ("UnderPants",1);
			PlayerPrefs.SetInt ("Pyjamas",1);
			PlayerPrefs.SetInt ("FootwearDefault",1);
		}

		PlayerPrefs.Save ();

		//Run update to check touch items are displayed correctly.
		headwearUpdate ();
		clothingUpdate ();
		footwearUpdate ();

		//Run GalleryCycle to set the OutfitMainPreview to the selected outfit for this type.
		cycleGallery(0);
	}
	
	
	// Update is called once per frame
	void Update () {

		//These if statements control the background button colours along the top bar.
		if(outfitTypeIndex == 0)
		{
			// GetComponentInChildren returns the first Image found, checking the button itself
			// before its children.
			headwearButton.GetComponentInChildren<Image>().color = On;
			clothingButton.GetComponentInChildren<Image>().color = Off;
			footwearButton.GetComponentInChildren<Image>().color = Off;
		}
		
		if(outfitTypeIndex == 1)
		{
			headwearButton.GetComponentInChildren<Image>().color = Off;
			clothingButton.GetComponentInChildren<Image>().color = On;
			footwearButton.GetComponentInChildren<Image>().color = Off;
		}
		
		if(outfitTypeIndex == 2)
		{
			headwearButton.GetComponentInChildren<Image>().color = Off;
			clothingButton.GetComponentInChildren<Image>().color = Off;
			footwearButton.GetComponentInChildren<Image>().color = On;
		}

		// Sprites are refreshed every frame from the indices. At either end, the hidden side
		// preview keeps its old sprite.
		mainPreviewImage.sprite = previewsArray[outfitTypeIndex][galleryIndex].PreviewImage;
		
		if(galleryIndex >=1)
		{
			lastPreviewImage.sprite = previewsArray[outfitTypeIndex][galleryIndex-1].PreviewImage;
		}
		
		if(galleryIndex < previewsArray[outfitTypeIndex].Length -1)
		{
			nextPreviewImage.sprite = previewsArray[outfitTypeIndex][galleryIndex+1].PreviewImage;
		}

	}
	
	
	/// <summary>
	/// Switching type restarts at the first item; cycleGallery(0) then refreshes the arrows and
	/// highlights.
	/// </summary>
	public void outfitTypeSet(int outfitType)
	{
		outfitTypeIndex = outfitType; galleryIndex = 0;
		cycleGallery(0);
	}

	/// <summary>
	/// Any step is clamped to 0..Length-1. Example: with Length 4 and index 3, direction +1 gives
	/// 4, which is clamped to 3 and hides Next. With Length 1, both arrows hide.
	/// </summary>
	public void cycleGallery(int direction)
	{
		galleryIndex = galleryIndex + direction;

		//if at the start, disable previous.

		if (galleryIndex <=0) // If we're at or less than the start of the menu, cap it to the start and hide the previous preview.
		{
			galleryIndex = 0;
			lastPreview.SetActive(false);
			lastButton.gameObject.SetActive(false);
		}
		
		if (galleryIndex >0)// If we're not at the start of the gallery, we should have a previous preview.
		{
			lastPreview.SetActive(true);
			lastButton.gameObject.SetActive(true);
		}

		//if at the end, disable next.

		if (galleryIndex >= previewsArray[outfitTypeIndex].Length-1) // If we're at or beyond the end of the menu, cap it to the end and hide the next preview.
		{
			galleryIndex = (previewsArray[outfitTypeIndex].Length-1);
			nextPreview.SetActive(false);
			nextButton.gameObject.SetActive(false);
		}

		if (galleryIndex < previewsArray[outfitTypeIndex].Length-1) //if we're not at the ned of the gallery, we should have an next preview.
		{
			nextPreview.SetActive(true);
			nextButton.gameObject.SetActive(true);
		}

		if(outfitTypeIndex == 0)
		{
			outfitPrefName = "HeadwearCur";
		}
		
		if(outfitTypeIndex == 1)
		{
			outfitPrefName = "ClothingCur";
		}
		
		if(outfitTypeIndex == 2)
		{
			outfitPrefName = "FootwearCur";
		}
		
		// Reset all three tints first, so a highlight from the previous position does not linger.
		mainPreview.GetComponent<Image>().color = Color.white;
		lastPreview.GetComponent<Image>().color = Color.white; 
		nextPreview.GetComponent<Image>().color = Color.white;
		if(previewsArray[outfitTypeIndex][galleryIndex].name == PlayerPrefs.GetString(outfitPrefName)) // Should we have selected outfit showing in the main window? We can make this green.
		{
			mainPreview.GetComponent<Image>().color = selected;
		}
		if(galleryIndex>0)
		{
			if(previewsArray[outfitTypeIndex][galleryIndex-1].name == PlayerPrefs.GetString(outfitPrefName)) // Second guessing that selected outfit might also be in previous preview's window, this will cater for that too.
			{
				lastPreview.GetComponent<Image>().color = selected;
			}
		}
		
		if(galleryIndex < previewsArray[outfitTypeIndex].Length-1)
		{
			if(previewsArray[outfitTypeIndex][galleryIndex+1]!=null)
			{
				if(previewsArray[outfitTypeIndex][galleryIndex+1].name == PlayerPrefs.GetString(outfitPrefName)) // Second guessing that selected outfit might also be in next preview's window, this will cater for that too.
				{
					nextPreview.GetComponent<Image>().color = selected;
				}
			}
		}

		// Do we show the lock image, or the tick image in the main preview? We can use the cost value to determine this, make cost 0 to get the tick.

		costText.text = previewsArray[outfitTypeIndex][galleryIndex].cost.ToString();

		// The tick shows for free items or for any item whose name key exists; otherwise the cost
		// is shown.
		if (previewsArray[outfitTypeIndex][galleryIndex].cost == 0 || PlayerPrefs.HasKey (previewsArray[outfitTypeIndex][galleryIndex].name))
		{
			costText.gameObject.SetActive(false);
			tickImage.gameObject.SetActive(true);
		}

		else
		{
			costText.gameObject.SetActive(true);
			tickImage.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Precondition: the caller has already confirmed the balance. This method marks the item owned
	/// and deducts its cost without checking.
	/// </summary>
	public void BuyOutfit()
	{
		PlayerPrefs.SetInt(previewsArray[outfitTypeIndex][galleryIndex].name,1);
		// Example: a balance of 120 and a cost of 50 leave 70.
		PlayerPrefs.SetInt ("CollectableCount", PlayerPrefs.GetInt("CollectableCount")-(previewsArray[outfitTypeIndex][galleryIndex].cost));
		PlayerPrefs.Save ();

		if(outfitTypeIndex == 0)
		{
			GPGSScript.completeAchievement(FreeFallGooglePlayRescources.achievement_nice_lid);
		}
		if(outfitTypeIndex == 1)
		{
			GPGSScript.completeAchievement(FreeFallGooglePlayRescources.achievement_new_threads);
		}
		if(outfitTypeIndex == 2)
		{
			GPGSScript.completeAchievement(FreeFallGooglePlayRescources.achievement_shoe_shopper);
		}

		// The ownership key now exists, so this takes the equip branch.
		updateOutfitSelection();
	}

	//Method for if we really should try to buy the bloody thing, or if we need to show the player the more balloons screen.
	public void updateOutfitSelection()
	{
		// Owned items are equipped at once. Unowned ones open the purchase screen or the
		// more-balloons screen. A cost equal to the balance counts as affordable.
		if(PlayerPrefs.HasKey(previewsArray[outfitTypeIndex][galleryIndex].name))
		{
			if(outfitTypeIndex == 0)
			{
				headwearSelect(previewsArray[outfitTypeIndex][galleryIndex].name);
			}

			if(outfitTypeIndex == 1)
			{
				clothingSelect(previewsArray[outfitTypeIndex][galleryIndex].name);
			}
			
			if(outfitTypeIndex == 2)
			{
				footwearSelect(previewsArray[outfitTypeIndex][galleryIndex].name);
			}

			cycleGallery(0);
		}

		else if(!PlayerPrefs.HasKey(previewsArray[outfitTypeIndex][galleryIndex].name))
		{
			if(previewsArray[outfitTypeIndex][galleryIndex].cost <= PlayerPrefs.GetInt("CollectableCount"))
			{
				costTextBuy.text = previewsArray[outfitTypeIndex][galleryIndex].cost.ToString();
				purchaseScreen.SetActive(true);
			}

			else if (previewsArray[outfitTypeIndex][galleryIndex].cost > PlayerPrefs.GetInt("CollectableCount"))
			{
				moreBallonsScreen.SetActive(true);
			}
		}
	}

	public void headwearSelect(string headwearName)
	{
		PlayerPrefs.SetString ("HeadwearCur",headwearName);
		PlayerPrefs.Save ();
		headwearUpdate ();
	}

	/// <summary>
	/// Shows only the Headwear-tagged object named like HeadwearCur. FindGameObjectsWithTag finds
	/// active objects only. Each match needs a MeshRenderer, or this throws.
	/// </summary>
	public void headwearUpdate()
	{
		headwearItems = GameObject.FindGameObjectsWithTag ("Headwear");
		
		foreach (GameObject gameObject in headwearItems) 
		{
			if (gameObject.gameObject.name == PlayerPrefs.GetString ("HeadwearCur")) 
			{
				gameObject.gameObject.GetComponent<MeshRenderer>().enabled = true;
			}
			
			else if (gameObject.gameObject.name != PlayerPrefs.GetString ("HeadwearCur")) 
			{
				gameObject.gameObject.GetComponent<MeshRenderer>().enabled = false;
			}
		}
	}

	public void clothingSelect(string clothingName)
	{
		PlayerPrefs.SetString ("ClothingCur",clothingName);
		PlayerPrefs.Save ();
		clothingUpdate ();
	}

	/// <summary>
	/// Handles both MeshRenderer and SkinnedMeshRenderer; an object with neither is skipped.
	/// </summary>
	public void clothingUpdate()
	{
		clothingItems = GameObject.FindGameObjectsWithTag ("Clothing");
		
		foreach (GameObject gameObject in clothingItems) 
		{
			if (gameObject.gameObject.name == PlayerPrefs.GetString ("ClothingCur")) 
			{
				if(gameObject.gameObject.GetComponent<MeshRenderer>()!=null)
				{
					gameObject.gameObject.GetComponent<MeshRenderer>().enabled = true;
				}
				
				else if(gameObject.gameObject.GetComponent<SkinnedMeshRenderer>()!=null)
				{
					gameObject.gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
				}
			}
			
			else if (gameObject.gameObject.name != PlayerPrefs.GetString ("ClothingCur")) 
			{
				if(gameObject.gameObject.GetComponent<MeshRenderer>()!=null)
				{
					gameObject.gameObject.GetComponent<MeshRenderer>().enabled = false;
				}
				
				else if(gameObject.gameObject.GetComponent<SkinnedMeshRenderer>()!=null)
				{
					gameObject.gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
				}
			}
		}
	}

	public void footwearSelect(string footwearName)
	{
		PlayerPrefs.SetString ("FootwearCur",footwearName);
		PlayerPrefs.Save ();
		footwearUpdate ();
	}

	/// <summary>
	/// Footwear models may use either renderer type; objects with neither are left alone.
	/// </summary>
	public void footwearUpdate()
	{
		footwearItems = GameObject.FindGameObjectsWithTag ("Footwear");
		
		foreach (GameObject gameObject in footwearItems) 
		{
			if (gameObject.gameObject.name == PlayerPrefs.GetString ("FootwearCur")) 
			{
				if(gameObject.gameObject.GetComponent<MeshRenderer>()!=null)
				{
					gameObject.gameObject.GetComponent<MeshRenderer>().enabled = true;
				}
				
				else if(gameObject.gameObject.GetComponent<SkinnedMeshRenderer>()!=null)
				{
					gameObject.gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
				}
			}
			
			else if (gameObject.gameObject.name != PlayerPrefs.GetString ("FootwearCur")) 
			{
				if(gameObject.gameObject.GetComponent<MeshRenderer>()!=null)
				{
					gameObject.gameObject.GetComponent<MeshRenderer>().enabled = false;
				}
				
				else if(gameObject.gameObject.GetComponent<SkinnedMeshRenderer>()!=null)
				{
					gameObject.gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
				}
			}
		}
	}
}
