/*
 * Sells two balloon packs and ad removal through Unity IAP. Start registers the three product ids
 * and begins initialization. OnInitialized stores the controller that every Buy method passes its
 * id to. ProcessPurchase grants what was bought, saves the prefs and reports the purchase as
 * complete.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases through Unity IAP: two consumable balloon packs and the non-consumable ad
/// removal. Only a processed purchase grants its product.
/// </summary>
public class IAPpurchaser : MonoBehaviour, IStoreListener
{
    const string balloons500 = "balloons_500";
    const string balloons1000 = "balloons_1000";
    const string noAds = "no_ads";

    IStoreController storeController;

    void Start ()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(balloons500, ProductType.Consumable);
        builder.AddProduct(balloons1000, ProductType.Consumable);
        builder.AddProduct(noAds, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void Buy500Ballons ()
    {
        BuyProduct(balloons500);
    }

    public void Buy1000Ballons ()
    {
        BuyProduct(balloons1000);
    }

    public void RemoveAds ()
    {
        BuyProduct(noAds);
    }

    void BuyProduct (string productId)
    {
        storeController.InitiatePurchase(productId);
    }

    public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed (InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
    {
        string productId = args.purchasedProduct.definition.id;

        if (productId == balloons500 || productId == balloons1000)
        {
            // Adds 500 or 1000 to the stored balloon count. An unset count reads 0, so a first
            // purchase of balloons_500 leaves 500.
            PlayerPrefs.SetInt("CollectableCount", PlayerPrefs.GetInt("CollectableCount") + (productId == balloons500 ? 500 : 1000));
        }

        if (productId == noAds)
        {
            PlayerPrefs.SetInt("AdsRemoved", 1);
            // GetComponent looks on this object only, so AdmobHandler has to share it, as
            // Scenes.Persistent arranges.
            GetComponent<AdmobHandler>().HideBanner();

            // In the game the button sits in the pause screen, which may be closed.
            AdsButton adsButton = FindObjectOfType<AdsButton>();
            if (adsButton != null)
            {
                adsButton.checkAds();
            }
        }

        PlayerPrefs.Save();
        // Complete tells Unity IAP that the grant is done, so the purchase is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed (Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
    }
}
