/*
 * Registers the remove_ads product as non-consumable with Unity IAP at Start and keeps the store
 * controller that initialization hands back. BuyRemoveAd starts a purchase through that
 * controller, and ProcessPurchase records a completed one as the RemoveAd PlayerPrefs flag.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the remove-ads product through the store.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager instance;
    public const string REMOVE_AD_PRODUCT_ID = "remove_ads";
    /// <summary>
    /// Set only when the store calls OnInitialized.
    /// </summary>
    private IStoreController storeController;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(REMOVE_AD_PRODUCT_ID, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyRemoveAd()
    {
        storeController.InitiatePurchase(REMOVE_AD_PRODUCT_ID);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("Store initialization failed: " + error);
    }

    /// <summary>
    /// A completed purchase of remove ads is saved; AdManager checks it before each interstitial.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (e.purchasedProduct.definition.id == REMOVE_AD_PRODUCT_ID) {
            PlayerPrefs.SetInt(MyGameManager.PlayerPrefKey.RemoveAd.ToString(), 1);
        }
        // Complete is returned for every product, matching or not, which ends the transaction with
        // the store instead of leaving it pending.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
    }
}
