/*
 * Runs the coin store popup. Awake writes the coin amount of each of six packs into the coinText
 * labels. When Unibiller is initialised, it also fills six tagged price labels with each pack's
 * localized price. Each item button starts the purchase of one pack. A completed purchase rewrites
 * the label under the object named COINS from Game.noOfCoinsLeft. Closing clears isShown and
 * destroys the popup after a short delay.
 */
using UnityEngine;
using Unibill;

public class CoinStoreScript : MonoBehaviour {
		
		public GameObject coinText1, coinText2, coinText3, coinText4, coinText5,coinText6;
		
		public static bool isShown;
		
		/// <summary>
		/// Only the first store to wake sets this and initializes. Unity's overloaded == treats a
		/// destroyed store as null, so a store opened after the last was destroyed initializes
		/// again, while a second copy alive at the same time returns early from Awake.
		/// </summary>
		public static CoinStoreScript instance = null;
	private GameObject _coinsObject;

		
		void Awake()
		{
				if(instance == null)
				{
						instance = this;
				}
				else
				{
						// Don't run below code..
						return;
				}
				
				isShown = true;
				SetStorePrices();
				SetPriceAmount();
		}
		
		void OnEnable()
		{
			Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
		}
		
		void OnDisable()
		{
			Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
		}
		
		void SetStorePrices()
		{
				// Each label is filled only if its object is assigned and has a UILabel. If
				// coinPack1Amount were 500, the first label would read "500 Coins".
				if(coinText1)
				{
						UILabel textLabel = coinText1.GetComponent<UILabel>();
						if(textLabel)
						{
								textLabel.text = Variables.coinPack1Amount + " Coins";
						}
				}
				
				if(coinText2)
				{
						UILabel textLabel = coinText2.GetComponent<UILabel>();
						if(textLabel)
						{
								textLabel.text = Variables.coinPack2Amount + " Coins";
						}
				}
				
				if(coinText3)
				{
						UILabel textLabel = coinText3.GetComponent<UILabel>();
						if(textLabel)
						{
								textLabel.text = Variables.coinPack3Amount + " Coins";
						}
				}
				
				if(coinText4)
				{
						UILabel textLabel = coinText4.GetComponent<UILabel>();
						if(textLabel)
						{
								textLabel.text = Variables.coinPack4Amount + " Coins";
						}
				}
				
				if(coinText5)
				{
						UILabel textLabel = coinText5.GetComponent<UILabel>();
						if(textLabel)
						{
								textLabel.text = Variables.coinPack5Amount + " Coins";
						}
				}
				
				if(coinText6)
				{
						UILabel textLabel = coinText6.GetComponent<UILabel>();
						if(textLabel)
						{
								textLabel.text = Variables.coinPack6Amount + " Coins";
						}
				}
				
		}

		void SetPriceAmount()
		{
			
			// Before Unibiller is initialised, the price labels keep whatever text the prefab gave
			// them.
			if(Unibiller.Initialised)
			{
					// Price labels are found by tag, pairing the tags RollOfCoins through
					// TruckFull in order with coinPack1 to coinPack6.
					GameObject go1 = GameObject.FindGameObjectWithTag("RollOfCoins");
					UILabel textLabel1 = go1.GetComponentInChildren<UILabel>();
					// If Unibiller knows no item for the pack's id, the label shows the coin
					// amount instead of a price. A known item with a null price string leaves the
					// label unchanged.
					if(Unibiller.GetPurchasableItemById(GlobalObject.coinPack1) == null)
					{
						textLabel1.text = Variables.coinPack1Amount.ToString();
					}
					else
					{
					string price = Unibiller.GetPurchasableItemById(GlobalObject.coinPack1).localizedPriceString;
				
						if(price != null)
						{
							textLabel1.text = price;
						}
					}
												
					GameObject go2 = GameObject.FindGameObjectWithTag("ABag");
					UILabel textLabel2 = go2.GetComponentInChildren<UILabel>();
				
					if(Unibiller.GetPurchasableItemById(GlobalObject.coinPack2) == null)
					{
						textLabel2.text = Variables.coinPack2Amount.ToString();
					}
					else
					{
					string price = Unibiller.GetPurchasableItemById(GlobalObject.coinPack2).localizedPriceString;
				
						if(price != null)
						{
							textLabel2.text = price;
						}
					}
					
					GameObject go3 = GameObject.FindGameObjectWithTag("PiggyBank");
					UILabel textLabel3 = go3.GetComponentInChildren<UILabel>();
				
					if(Unibiller.GetPurchasableItemById(GlobalObject.coinPack3) == null)
					{
						textLabel3.text = Variables.coinPack3Amount.ToString();
					}
					else
					{
					string price = Unibiller.GetPurchasableItemById(GlobalObject.coinPack3).localizedPriceString;
				
						if(price != null)
						{
							textLabel3.text = price;
						}
					}
					
					GameObject go4 = GameObject.FindGameObjectWithTag("Basket");
					UILabel textLabel4 = go4.GetComponentInChildren<UILabel>();
				
					if(Unibiller.GetPurchasableItemById(GlobalObject.coinPack4) == null)
					{
						textLabel4.text = Variables.coinPack4Amount.ToString();
					}
					else
					{
					string price = Unibiller.GetPurchasableItemById(GlobalObject.coinPack4).localizedPriceString;
				
						if(price != null)
						{
							textLabel4.text = price;
						}
					}
					
					GameObject go5 = GameObject.FindGameObjectWithTag("Wagon");
					UILabel textLabel5 = go5.GetComponentInChildren<UILabel>();
				
					if(Unibiller.GetPurchasableItemById(GlobalObject.coinPack5) == null)
					{
						textLabel5.text = Variables.coinPack5Amount.ToString();
					}
					else
					{
					string price = Unibiller.GetPurchasableItemById(GlobalObject.coinPack5).localizedPriceString;
				
						if(price != null)
						{
							textLabel5.text = price;
						}
					}
					
					GameObject go6 = GameObject.FindGameObjectWithTag("TruckFull");
					UILabel textLabel6 = go6.GetComponentInChildren<UILabel>();
				
					if(Unibiller.GetPurchasableItemById(GlobalObject.coinPack6) == null)
					{
						textLabel6.text = Variables.coinPack6Amount.ToString();
					}
					else
					{
					string price = Unibiller.GetPurchasableItemById(GlobalObject.coinPack6).localizedPriceString;
				
						if(price != null)
						{
							textLabel6.text = price;
						}
					}
				
			}
				
		}
		
		void HandlePurchaseCompleteEvent(PurchaseEvent purchaseEvent)
		{
				
				// COINS is looked up by name on every completed purchase of any kind, and its
				// label shows the current coin balance.
				_coinsObject = GameObject.Find("COINS");
				
				if(_coinsObject != null)
				{
						_coinsObject.GetComponentInChildren<UILabel>().text = Game.noOfCoinsLeft.ToString();
				}
		}
		
		
		//what happens when the close button is clicked..
		public void OnCloseButtonClicked()
		{
				isShown = false;
				// isShown clears at once, but the object lives 0.3 seconds longer before it is
				// destroyed.
				Destroy(gameObject, 0.3f);
		}
		
		public void OnItem1Clicked()
		{
			// Each item button buys its own pack, coinPack1 to coinPack6, with source
			// "Coin_Store".
			InAppBridge.instance.InitiateProductPurchase(GlobalObject.coinPack1, "Coin_Store");
				
		}
		
		public void OnItem2Clicked()
		{
				InAppBridge.instance.InitiateProductPurchase(GlobalObject.coinPack2, "Coin_Store");
				
		}
		
		public void OnItem3Clicked()
		{
			InAppBridge.instance.InitiateProductPurchase(GlobalObject.coinPack3, "Coin_Store");
				
		}
		
		public void OnItem4Clicked()
		{
			InAppBridge.instance.InitiateProductPurchase(GlobalObject.coinPack4, "Coin_Store");
				
		}
		
		public void OnItem5Clicked()
		{
			InAppBridge.instance.InitiateProductPurchase(GlobalObject.coinPack5, "Coin_Store");
				
		}
		
		public void OnItem6Clicked()
		{
				InAppBridge.instance.InitiateProductPurchase(GlobalObject.coinPack6, "Coin_Store");
				
		}
		
}
