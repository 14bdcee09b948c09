// Stand-in for the Unibill billing plug-in: there is no store, so every purchase answers unpaid
// (onPurchaseFailed), a restore restores nothing, and items have no price to show.
using System;
using Unibill;
using UnityEngine;

public class PurchasableItem
{
	public PurchasableItem(string id)
	{
		Id = id;
		AvailableToPurchase = true;
	}

	public string Id { get; private set; }
	public bool AvailableToPurchase { get; private set; }
	// Null: no store has priced the item, and the game shows its own text instead.
	public string localizedPriceString { get; private set; }
	public string isoCurrencySymbol { get; private set; }
}

public static class Unibiller
{
	// Never raised here: only test code completes a purchase.
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	public static bool Initialised { get; private set; }

	public static void Initialise()
	{
		Initialised = true;
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		return new PurchasableItem(id);
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		Debug.Log("Unibiller: no store, purchase of " + item.Id + " failed");
		if (onPurchaseFailed != null)
		{
			onPurchaseFailed(new PurchaseFailedEvent(item));
		}
	}

	public static void restoreTransactions()
	{
		if (onTransactionsRestored != null)
		{
			onTransactionsRestored(true);
		}
	}
}

namespace Unibill
{
	public class PurchaseEvent
	{
		public PurchaseEvent(PurchasableItem purchasedItem)
		{
			PurchasedItem = purchasedItem;
		}

		public PurchasableItem PurchasedItem { get; private set; }
	}

	public class PurchaseFailedEvent
	{
		public PurchaseFailedEvent(PurchasableItem purchasedItem)
		{
			PurchasedItem = purchasedItem;
		}

		public PurchasableItem PurchasedItem { get; private set; }
	}
}
