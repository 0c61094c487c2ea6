using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the locked characters for money through the store. A completed purchase unlocks the
/// character the way an in-game purchase keeps it.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public const string SkiGuyPro = "skiguypro";
    public const string Robo = "robo";
    public CharacterLoader characterLoader;

    private IStoreController storeController;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(SkiGuyPro, ProductType.NonConsumable);
        builder.AddProduct(Robo, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuySkiGuyPro()
    {
        storeController.InitiatePurchase(SkiGuyPro);
    }

    public void BuyRobo()
    {
        storeController.InitiatePurchase(Robo);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // SkiGuyPro is character 1 and Robo character 2, as CharacterLoader.PurchaseWithCurrency sends them.
        int character = args.purchasedProduct.definition.id == SkiGuyPro ? 1 : 2;
        PlayerPrefs.SetInt("unlocked" + character, 1);
        characterLoader.RefreshPurchased();
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        print("Purchase of " + product.definition.id + " failed: " + reason);
    }
}
