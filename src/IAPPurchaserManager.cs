/*
 * Sells ad removal through Unity IAP from one persistent object. The first instance survives scene
 * loads and starts store initialisation; OnInitialized keeps the controller that BuyNonConsumable
 * needs, and ProcessPurchase has GameManager remove ads before confirming.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// A persistent singleton that sells the non-consumable ad removal. A paid purchase has
/// GameManager write the flag; a failed one changes nothing.
/// </summary>
public class IAPPurchaserManager : MonoBehaviour, IStoreListener
{
    public static string RemoveAdsProductId = "removeads";
    private static IAPPurchaserManager instance;
    private IStoreController storeController;

    public static IAPPurchaserManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("IAPPurchaserManager").AddComponent<IAPPurchaserManager>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        if (instance)
        {
            // A later copy destroys its own object at once, so only one listener initialises the
            // store.
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            UnityPurchasing.Initialize(this, new Product(RemoveAdsProductId, ProductType.NonConsumable));
        }
    }

    public void BuyNonConsumable()
    {
        // Needs OnInitialized to have run first; until then storeController is null.
        storeController.InitiatePurchase(RemoveAdsProductId);
    }

    public void OnInitialized(IStoreController controller)
    {
        storeController = controller;
    }

    public PurchaseProcessingResult ProcessPurchase(Product product)
    {
        // The product is not checked; removeads is the only one registered.
        GameManager.Instance.RemoveAds();
        Debug.Log("Ads removed");
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.id + " failed: " + reason);
    }
}
