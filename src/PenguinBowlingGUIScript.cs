/*
 * Runs the penguin bowling menu screen. On start it shows the plays, the coins and the price of
 * more plays, and may ask for a rating. Tapping start spends one play and begins a round through
 * BowlingScript. With no plays left it buys more with coins, or offers a rewarded video when the
 * balance is too low. There is no unlocked check, so every round started costs a play.
 */
using UnityEngine;

public class PenguinBowlingGUIScript : MonoBehaviour {
	public GameObject tapToStartButton;
	public GameObject timerBlock;
	public GameObject scoreBlock;
	public GameObject playsLeftBlock;
	public UILabel scoreText, timerText, playsLeft, totalGameCoinsAmount;
	public GameObject getMorePlaysButton;
	public GameObject toyItemPrefab;
	public MyToysPopulateScript toysPopulateScript;
	public GameObject toyCollectionScreen;
	public UILabel morePlaysText;

	private float currentTime;
	
	public GameObject coinStoreScreen;
	public bool isCoinStoreActive, isToyStoreActive;

	/// <summary>
	/// Assigned in Start, so it is null until this component has started.
	/// </summary>
	public static PenguinBowlingGUIScript instance;

	int bowlingPrizeCount, icefishingPrizeCount, snowmanPrizeCount, snowFightPrizeCount;
	
	void Start () {
		instance = this;
		
		Game.gameState = Game.GameState.Start;
		toyCollectionScreen.SetActive(false);

		SetGUIAccordingToGameType();
	}

	void SetGUIAccordingToGameType(){		
		timerBlock.SetActive(false);
		playsLeft.text = Game.bowlingPlaysLeft.ToString();
		totalGameCoinsAmount.text = Game.noOfCoinsLeft.ToString();
		// The buy button's label shows the current coin cost.
		morePlaysText.text = Variables.bowlingGetMorePlaysCost.ToString();
		scoreBlock.SetActive(false);
		getMorePlaysButton.GetComponent<TweenScale>().enabled = false;

		CheckForUniquePrizes();
	}

	public void OnTapToStartButtonClicked() {		
		// Zero or fewer plays routes to a purchase, which starts the round itself when it
		// succeeds.
		if(Game.bowlingPlaysLeft <= 0){
			getMorePlaysButton.GetComponent<TweenScale>().enabled = true;
			
			OnGetMorePlaysButtonClicked();
			return;
		}

		StartGame();
	}
	
	void StartGame(){
		//Reduce the no Of plays left
		Game.bowlingPlaysLeft--;
		// Example: 1 play left becomes 0, so the next tap goes down the purchase path.
		playsLeft.text = Game.bowlingPlaysLeft.ToString();

		tapToStartButton.SetActive(false);
		
		BowlingScript.instance.OnGameStart();

		Game.SaveGameSettings();
		
		// Stops the pulsing that began when plays ran out.
		getMorePlaysButton.GetComponent<TweenScale>().enabled = false;
	}

	public void OnGetCoinsButtonClicked(){
		AudioManager.Play("buttons");
		// Rewarded video only with the ad helper present and the network reachable; offline an
		// alert is shown instead.
		if(TTCommon.Instance){
			if(Application.internetReachability == NetworkReachability.NotReachable){
				Prime31.EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
				return;
			}else{
				if( TTCommon.Instance != null )
				{
					TTCommon.Instance.ShowRewardedVideo();
					return;
				}
			}
		}
	}
	
	public void OpenCoinStore(){
		AudioManager.Play("buttons");
		GameObject go = Resources.Load("Stores/CoinStoreScreen") as GameObject;
		
		if(go != null)
			NGUITools.AddChild(NGUITools.GetRoot(gameObject), go);
	}
	
	public void OnMyToysButtonClicked(){
		// Opening the toy grid leaves the game state untouched.
		isToyStoreActive = true;
		toyCollectionScreen.SetActive(true);
		// Zero the static item counter before the grid is rebuilt.
		ToyItem_Bowling.noOfItemsGenerated = 0;
		toysPopulateScript.PopulateItems(toyItemPrefab, 3, 4);
	}
	
	public void OnMyToysCloseButtonClicked(){
		isToyStoreActive = false;
		toysPopulateScript.ClearCurrentItems();
		toyCollectionScreen.SetActive(false);
	}

	public void OnHomeButtonClicked(){
		// The interstitial is skipped when the no-ads purchase is set.
		if( TTCommon.Instance != null && Game.noAdsUnlocked != 1){
			TTCommon.Instance.ShowInterstitial("sceneTransitions");
		}
		Game.isHomeButtonClicked = true;
		Application.LoadLevel("Main Menu");
	}

	public void OnGetMorePlaysButtonClicked(){
		ConsumeCoins(Variables.bowlingGetMorePlaysCost);
	}

	public void ConsumeCoins(int amount){
		// Example: with 40 coins and a cost of 25, 15 remain, plays rise by the purchase count,
		// and StartGame immediately spends one of them.
		if(Game.noOfCoinsLeft < amount){
			OnGetCoinsButtonClicked();
		}else{
			Game.noOfCoinsLeft -= amount;
			// Written to PlayerPrefs right away, not only through the later SaveGameSettings call.
			PlayerPrefs.SetInt("Coins Left", Game.noOfCoinsLeft);
			totalGameCoinsAmount.text = Game.noOfCoinsLeft.ToString();
			
			Game.bowlingPlaysLeft += Variables.bowlingMorePlaysBoughtCount;
			playsLeft.text = Game.bowlingPlaysLeft.ToString();
			
			StartGame();
		}
	}

	void CheckForUniquePrizes(){
		for(int itemIndex1 = 0; itemIndex1 < Game.bowlingPrizesUnlockedStatus.Length; itemIndex1++){
			if(Game.bowlingPrizesUnlockedStatus[itemIndex1] == 1){
				bowlingPrizeCount++;
			}
		}
		
		for(int itemIndex2 = 0; itemIndex2 < Game.iceFishingPrizesUnlockedStatus.Length; itemIndex2++){
			if(Game.iceFishingPrizesUnlockedStatus[itemIndex2] == 1){
				icefishingPrizeCount++;
			}
		}
		
		for(int itemIndex3 = 0; itemIndex3 < Game.snowmanFrostingPrizesUnlockedStatus.Length; itemIndex3++){
			if(Game.snowmanFrostingPrizesUnlockedStatus[itemIndex3] == 1){
				snowmanPrizeCount++;
			}
		}
		
		for(int itemIndex4 = 0; itemIndex4 < Game.snowBallFightPrizesUnlockedStatus.Length; itemIndex4++){
			if(Game.snowBallFightPrizesUnlockedStatus[itemIndex4] == 1){
				snowFightPrizeCount++;
			}
		}
		
		// Counts every unlocked prize in all four games; 10 or more gives a 20 percent chance of
		// the rate prompt.
		int totalPrizeCount = bowlingPrizeCount + icefishingPrizeCount + snowmanPrizeCount + snowFightPrizeCount;
		if(totalPrizeCount >= 10 &&  Random.Range(0f, 100f) < 20f){
			RateItHandler.ShowRateItPopup();
		}
	}
}
