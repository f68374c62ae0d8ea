/*
 * Sells the level packs through the store. At start it asks the store for one non-consumable
 * product per stage that has an androidStoreKey. BuyProductID starts a purchase when the store is
 * ready and the product can be bought; a completed purchase raises onItemPurchased. Restoring asks
 * the store for earlier purchases, which come back through the same path.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
	public event Action<Product> onItemPurchased;

	private IStoreController storeController;
	private IExtensionProvider storeExtensionProvider;

	void Start()
	{
		InitializePurchasing();
	}

	public void InitializePurchasing()
	{
		if (IsInitialized())
		{
			return;
		}
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (StageXD stage in LevelData.levels.StageXD)
		{
			if (!string.IsNullOrEmpty(stage.AndroidStoreKey))
			{
				builder.AddProduct(stage.AndroidStoreKey, ProductType.NonConsumable);
			}
		}
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		return storeController != null && storeExtensionProvider != null;
	}

	public Product GetProductByID(string productId)
	{
		return IsInitialized() ? storeController.products.WithID(productId) : null;
	}

	public void BuyProductID(string productId)
	{
		Product product = GetProductByID(productId);
		if (product != null && product.availableToPurchase)
		{
			Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
			storeController.InitiatePurchase(product);
		}
		else
		{
			Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
		}
	}

	public void RestorePurchases()
	{
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		storeExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions((result) => {
			Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
		});
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		storeController = controller;
		storeExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		if (onItemPurchased != null)
		{
			onItemPurchased(args.purchasedProduct);
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
	}
}
