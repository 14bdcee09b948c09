/*
 * Runs the maker store. Each purchase handler plays the click sound and passes a product id to the
 * purchase bridge. RefreshButtonText labels every row with its localized price or with Owned. The
 * static isShown and fromBoothSelectScreen flags are shared with the screens that open the store.
 * Closing clears isShown, then either destroys the store when a gameplay GUI exists or sends the
 * main menu back to the screen it came from.
 */
using UnityEngine;
using Unibill;

public class MakerStoreScript : MonoBehaviour 
{
	/// <summary>
	/// Set true in Awake and by openers, and cleared on close.
	/// </summary>
	public static bool isShown;
	/// <summary>
	/// Set by the opener; decides which menu screen the close button returns to.
	/// </summary>
	public static bool fromBoothSelectScreen;

	[SerializeField]
	private GameObject purchaseBuyAllButton, purchaseIceFishingButton, 
						purchaseSodaSlushMakerButton, purchaseFrozenHotCocoaMakerButton, 
						purchaseFrostTheSnowmanButton, purchaseNoAdsButton;

	[SerializeField]
	private UILabel purchaseBuyAllText, purchaseIceFishingText, 
						purchaseSodaSlushMakerText, purchaseFrozenHotCocoaMakerText,
						purchaseFrostTheSnowmanText, purchaseNoAdsText;

	[SerializeField]
	private GameObject mysteryBackground, mysteryQuestionMark, restoreButton;

	public static MakerStoreScript instance=null;

	void Awake () 
	{
		// Unity reports a destroyed object as null, so after a closed store is destroyed the next
		// one takes over. A second live copy returns here and skips the setup below.
		if (instance == null){
			instance = this;
		}else{
			return ;		
		}
		isShown = true;
		
		restoreButton.SetActive(false);
		
		TTCommon.LogEvent("Got_to_Store",false,"Scene_Source",GlobalObject.instance.currentSceneName);

	}

	void Start()
	{
		RefreshButtonText ();
	}

	public void OnRestorePurchasesButtonPressed()
	{
		AudioManager.Play("buttons");
		Unibiller.restoreTransactions();
	}
	
	public void OnBuyAllMakersButtonClicked()
	{
		AudioManager.Play("buttons");
		InAppBridge.instance.InitiateProductPurchase(GlobalObject.buyAllMakers, "Main_Store");
	}
	
	
	public void PurchaseIceFishing()
	{
		AudioManager.Play("buttons");	
		InAppBridge.instance.InitiateProductPurchase(GlobalObject.iceFishing,"Main_Store");
	}
	
	public void PurchaseSodaSlushMaker()
	{
		AudioManager.Play("buttons");	
		InAppBridge.instance.InitiateProductPurchase(GlobalObject.sodaSlushieMaker,"Main_Store");
	}
	
	public void PurchaseFrozenHotCocoaMaker()
	{
		AudioManager.Play("buttons");	
		InAppBridge.instance.InitiateProductPurchase(GlobalObject.frozenHotCocoaMaker,"Main_Store");
	}
	
	public void PurchaseFrostTheSnowman()
	{
		AudioManager.Play("buttons");	
		InAppBridge.instance.InitiateProductPurchase(GlobalObject.frostTheSnowman,"Main_Store");
	}
	public void PurchaseNoAds()
	{
		AudioManager.Play("buttons");	
		InAppBridge.instance.InitiateProductPurchase(GlobalObject.noAdvertisement,"Main_Store");
	}
	
	void RefreshPrices()
	{
		// For each still-locked product with billing initialised, the label gets the localized
		// price, or Get it! when the product isn't found or has no price. Example: with ice
		// fishing at 0 and a found product carrying a price string, that string is shown. When
		// billing isn't initialised, labels keep their current text. Buy-all is tested with
		// IsEverythingPurchased, the others with their unlock flags at 0.
		if(!Game.IsEverythingPurchased() && Unibiller.Initialised)
		{
			if(Unibiller.GetPurchasableItemById(GlobalObject.buyAllMakers) == null)
			{
				purchaseBuyAllText.text = "Get it!";
			}
			else
			{
				string price = Unibiller.GetPurchasableItemById(GlobalObject.buyAllMakers).localizedPriceString;
				if(price != null)
				{
					purchaseBuyAllText.text = price;
				}
				else
				{
					purchaseBuyAllText.text = "Get it!";
				}
			}
		}
		
	if(Game.iceFishingUnlocked == 0 && Unibiller.Initialised)
	{	
		if(Unibiller.GetPurchasableItemById(GlobalObject.iceFishing) == null)
		{
			purchaseIceFishingText.text = "Get it!";
		}
		else
		{
			string price = Unibiller.GetPurchasableItemById(GlobalObject.iceFishing).localizedPriceString;
			if(price != null)
			{
				purchaseIceFishingText.text = price;
			}
			else
			{
				purchaseIceFishingText.text = "Get it!";
			}
		}
		
	}
		
	if(Game.sodaSlushieMakerUnlocked == 0 && Unibiller.Initialised)
	{
		if(Unibiller.GetPurchasableItemById(GlobalObject.sodaSlushieMaker) == null)
		{
			purchaseSodaSlushMakerText.text = "Get it!";
		}
		else
		{
			string price = Unibiller.GetPurchasableItemById(GlobalObject.sodaSlushieMaker).localizedPriceString;
			if(price != null)
			{
				purchaseSodaSlushMakerText.text = price;
			}
			else
			{
				purchaseSodaSlushMakerText.text = "Get it!";
			}
		}
	}

	if(Game.frozenHotCocoaMakerUnlocked == 0 && Unibiller.Initialised)
	{
		if(Unibiller.GetPurchasableItemById(GlobalObject.frozenHotCocoaMaker) == null)
		{
			purchaseFrozenHotCocoaMakerText.text = "Get it!";
		}
		else
		{
			string price = Unibiller.GetPurchasableItemById(GlobalObject.frozenHotCocoaMaker).localizedPriceString;
			if(price != null)
			{
				purchaseFrozenHotCocoaMakerText.text = price;
			}
			else
			{
				purchaseFrozenHotCocoaMakerText.text = "Get it!";
			}
		}
	}
		
	if(Game.frostTheSnowmanUnlocked == 0 && Unibiller.Initialised)
	{
		if(Unibiller.GetPurchasableItemById(GlobalObject.frostTheSnowman) == null)
		{
			purchaseFrostTheSnowmanText.text = "Get it!";
		}
		else
		{
			string price = Unibiller.GetPurchasableItemById(GlobalObject.frostTheSnowman).localizedPriceString;
			if(price != null)
			{
				purchaseFrostTheSnowmanText.text = price;
			}
			else
			{
				purchaseFrostTheSnowmanText.text = "Get it!";
			}
		}
	}

		if(Game.noAdsUnlocked == 0 && Unibiller.Initialised)
		{
			if(Unibiller.GetPurchasableItemById(GlobalObject.noAdvertisement) == null)
			{
				purchaseNoAdsText.text = "Get it!";
			}
			else
			{
				string price = Unibiller.GetPurchasableItemById(GlobalObject.noAdvertisement).localizedPriceString;
				if(price != null)
				{
					purchaseNoAdsText.text = price;
				}
				else
				{
					purchaseNoAdsText.text = "Get it!";
				}
			}
		}
	}
	public  void RefreshButtonText (){
		// Prices go first so the Owned labels below overwrite them for bought items.
		RefreshPrices ();
		if(Game.IsEverythingPurchased())
		{
			purchaseBuyAllText.text = "Owned";
			// Disabling the collider stops the button from taking clicks while it stays visible.
			purchaseBuyAllButton.GetComponent<Collider>().enabled = false;
		}
		
		if(Game.frozenHotCocoaMakerUnlocked == 1)
		{
			// Owning this maker also reveals the mystery tile by switching its sprite and hiding
			// the question mark.
			mysteryBackground.GetComponent<UISprite>().spriteName = "FrozenHotCocoa";
			mysteryQuestionMark.SetActive(false);
			purchaseFrozenHotCocoaMakerText.text = "Owned";
			purchaseFrozenHotCocoaMakerButton.GetComponent<Collider>().enabled = false;
		}
		if(Game.sodaSlushieMakerUnlocked == 1)
		{
			purchaseSodaSlushMakerText.text = "Owned";
			purchaseSodaSlushMakerButton.GetComponent<Collider>().enabled = false;
		}
		if(Game.frostTheSnowmanUnlocked == 1)
		{
			purchaseFrostTheSnowmanText.text = "Owned";
			purchaseFrostTheSnowmanButton.GetComponent<Collider>().enabled = false;
		}
		if(Game.iceFishingUnlocked == 1)
		{
			purchaseIceFishingText.text = "Owned";
			purchaseIceFishingButton.GetComponent<Collider>().enabled = false;
		}
		if(Game.noAdsUnlocked == 1)
		{
			purchaseNoAdsText.text = "Owned";
			purchaseNoAdsButton.GetComponent<Collider>().enabled = false;
		}
	}
	public void OnCloseButtonClicked()
	{
		isShown = false;
		// When a gameplay GUI instance exists, the store is just destroyed after 0.3 s; otherwise
		// the menu switches to the screen it was opened from.
		if(GamePlayCommonGUI.instance)
		{
			Destroy(gameObject, 0.3f);
		}
		else if(fromBoothSelectScreen)
		{
			MainMenuScreenHandler.instance.EnableScreen(MainMenuScreenHandler.MainMenuScreens.BoothSelectionScreen);
		}
		else
		{
			MainMenuScreenHandler.instance.EnableScreen(MainMenuScreenHandler.MainMenuScreens.MainScreen);
		}
	}
}
