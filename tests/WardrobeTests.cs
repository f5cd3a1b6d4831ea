/*
 * Opens the wardrobe before each test, then checks gallery browsing, buying and wearing headwear,
 * and the spinning preview model. cycleGallery moves the gallery by a signed number of steps, and
 * the preview images and arrows follow that position. updateOutfitSelection then acts on the item
 * in the middle: it wears an owned item, offers an affordable one for purchase, or asks for more
 * balloons.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WardrobeTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts in the wardrobe after two
    /// frames.
    /// </summary>
    public WardrobeTests()
    {
        Run("click LoadingWardrobe SetActive true", "frames 2");
    }

    /// <summary>
    /// A property rather than a field, so each read finds the gallery in the scene that is
    /// currently loaded.
    /// </summary>
    static WardrobeGallery Gallery => Get<WardrobeGallery>("WardrobeGallery");

    [Fact]
    public void BrowsingColoursTabsShowsArrowsAtTheEndsAndTicksOrCosts()
    {
        // Headwear is the starting tab and its first item is owned and worn, so the back arrow and
        // cost are hidden and the tick shows.
        Assert.Equal(Gallery.On, Get<Image>("HeadwearTab").color);
        Assert.Equal(Gallery.Off, Get<Image>("ClothingTab").color);
        Assert.False(Find("LastButton").activeSelf);
        Assert.True(Find("NextButton").activeSelf);
        Assert.Equal(Gallery.selected, Get<Image>("MainPreview").color);
        Assert.True(Find("Tick").activeSelf);
        Assert.False(Find("Cost").activeSelf);

        // The selected colour follows the worn item, now in LastPreview, while the unowned middle
        // item shows its cost of 100.
        Run("click WardrobeGallery cycleGallery 1");
        Assert.Equal(Gallery.selected, Get<Image>("LastPreview").color);
        Assert.Equal(Color.white, Get<Image>("MainPreview").color);
        Assert.Equal("100", Get<Text>("Cost").text);
        Assert.True(Find("Cost").activeSelf && Find("LastButton").activeSelf);
        Assert.False(Find("Tick").activeSelf);

        // Five more steps reach the last item, which costs 400, so the next arrow and preview
        // hide.
        Run("click WardrobeGallery cycleGallery 5");
        Assert.Equal("400", Get<Text>("Cost").text);
        Assert.False(Find("NextButton").activeSelf || Find("NextPreview").activeSelf);

        // Switching to clothing starts at that tab's first item, which hides the back arrow.
        Run("click WardrobeGallery outfitTypeSet 1", "frames 1");
        Assert.Equal(Gallery.On, Get<Image>("ClothingTab").color);
        Assert.Equal(Gallery.Off, Get<Image>("HeadwearTab").color);
        Assert.False(Find("LastButton").activeSelf);
    }

    [Fact]
    public void OwnedItemsAreWornAffordableOnesBoughtAndDearOnesAskForBalloons()
    {
        Run("click LevelManager GPGSLogin");
        // 120 balloons cannot pay for the item two steps in, so MoreBalloonsScreen opens, but they
        // do cover the 100-cost item one step back.
        PlayerPrefs.SetInt("CollectableCount", 120);
        Run("click WardrobeGallery cycleGallery 2", "click WardrobeGallery updateOutfitSelection");
        Assert.True(Find("MoreBalloonsScreen").activeSelf);
        Assert.False(Find("PurchaseScreen").activeSelf);

        Run("click WardrobeGallery cycleGallery -1", "click WardrobeGallery updateOutfitSelection");
        Assert.True(Find("PurchaseScreen").activeSelf);
        Assert.Equal("100", Get<Text>("BuyCost").text);

        Run("click WardrobeGallery BuyOutfit");
        // 120 - 100 leaves 20. The hat is worn at once with only its mesh enabled, and because
        // login came first the achievement reaches 100.
        Assert.Equal(20, PlayerPrefs.GetInt("CollectableCount"));
        Assert.Equal("TopHat", PlayerPrefs.GetString("HeadwearCur"));
        Assert.True(Get<MeshRenderer>("TopHat").enabled);
        Assert.False(Get<MeshRenderer>("HeadwearDefault").enabled || Get<MeshRenderer>("Crown").enabled);
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_NICE_LID_ID"]);

        // Going back to the owned default wears it again without spending any balloons.
        Run("click WardrobeGallery cycleGallery -1", "click WardrobeGallery updateOutfitSelection");
        Assert.Equal("HeadwearDefault", PlayerPrefs.GetString("HeadwearCur"));
        Assert.False(Get<MeshRenderer>("TopHat").enabled);
        Assert.Equal(20, PlayerPrefs.GetInt("CollectableCount"));
    }

    [Fact]
    public void TheModelSpinsAtItsSpeed()
    {
        float angle = Find("Model").transform.localEulerAngles.y;
        Run("frames 30");
        // Thirty frames are expected to turn the model by exactly spinSpeed degrees, checked to
        // two decimal places.
        Assert.Equal(angle + Get<PlayerSpin>("Model").spinSpeed, Find("Model").transform.localEulerAngles.y, 2);
    }
}
