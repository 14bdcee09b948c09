/*
 * Records the store name and logs a click, then either grants the product directly through
 * GlobalObject.PurchaseSuccessfulID when Game.isTestIAPEnabled is set, or starts a Unibiller
 * purchase.
 */
using UnityEngine;

public class InAppBridge : MonoBehaviour
{
	public static InAppBridge instance;
	[HideInInspector]
	public string lastStoreName;

	private void Awake()
	{
		instance = this;
	}

	internal void InitiateProductPurchase(string productId, string storeName)
	{
		lastStoreName = storeName;
		TTCommon.LogEvent(storeName, false, new string[] { "Clicks", productId });

		if (Game.isTestIAPEnabled)
			GlobalObject.instance.PurchaseSuccessfulID(productId);
		else
			Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(productId), string.Empty);
	}
}
