/*
 * Runs the snowman screen: it shows plays and coins, buys plays with coins or a rewarded video,
 * and runs the round's countdown. StartGame tells SnowManScript to begin and starts a coroutine
 * that ticks once a second and restarts itself. The countdown stops on zero time or GameOver and
 * suspends on Pause. When a round ends without the snowman melting, SnowmanFrostingPrizesScript
 * shows a prize.
 */
using UnityEngine;
using System.Collections;

public class SnowmanGUIScript : MonoBehaviour {
	
	public GameObject tapToStartButton;
	public GameObject timerBlock;
	public GameObject scoreBlock;
	public GameObject playsLeftBlock;
	public UILabel scoreText, timerText, playsLeft, totalGameCoinsAmount;
	public GameObject getMorePlaysButton;
	
	int score;
	/// <summary>
	/// Seconds left in the round; set to Variables.frostTheSnowmanTime at start and again when the
	/// timer stops.
	/// </summary>
	float currentTime;
	
	public GameObject coinStoreScreen;
	public bool isCoinStoreActive, isToyStoreActive;
	public MyToysPopulateScript toysPopulateScript;
	public GameObject toyCollectionScreen;
	public GameObject toyItemPrefab;
	
	public static SnowmanGUIScript instance;

	int bowlingPrizeCount, icefishingPrizeCount, snowmanPrizeCount, snowFightPrizeCount;

	void Start () {
		instance = this;
		Game.gameState = Game.GameState.Start;
		toyCollectionScreen.SetActive(false);
		
		SetGUIAccordingToGameType();
	}
	
	void SetGUIAccordingToGameType(){		
		// Unlocked means unlimited plays: the buy controls are hidden and ConsumeCoins returns
		// early.
		if(Game.frostTheSnowmanUnlocked == 1){
			getMorePlaysButton.SetActive(false);
			playsLeftBlock.SetActive(false);
		}
		
		currentTime = Variables.frostTheSnowmanTime;		
		playsLeft.text = Game.frostTheSnowManPlaysLeft.ToString();
		totalGameCoinsAmount.text = Game.noOfCoinsLeft.ToString();
		scoreBlock.SetActive(false);
		
		getMorePlaysButton.GetComponent<TweenScale>().enabled = false;

		CheckForUniquePrizes();
	}
	
	public void OnTapToStartButtonClicked(){
		if(Game.frostTheSnowManPlaysLeft <= 0){
			getMorePlaysButton.GetComponent<TweenScale>().enabled = true;
			
			OnGetMorePlaysButtonClicked();
			return;
		}
		
		StartGame();
	}
	
	void StartGame(){
		playsLeft.text = Game.frostTheSnowManPlaysLeft.ToString();
		
		tapToStartButton.SetActive(false);
		
		SnowManScript.instance.OnGameStart();
		// Started by name so that StopCoroutine("StartTimer") in PauseTimer can stop it.
		StartCoroutine("StartTimer");
		
		Game.SaveGameSettings();
		
		getMorePlaysButton.GetComponent<TweenScale>().enabled = false;
	}
	
	IEnumerator StartTimer(){
		yield return new WaitForSeconds(1.0f);

		// The check comes after the wait, so starting from 3 the label shows 02, 01 and 00, and
		// one second later the timer stops.
		if(currentTime <= 0 || Game.gameState == Game.GameState.GameOver){
			StopTimer();
			yield break;
		}
		
		// Pause ends the chain here; OnMyToysCloseButtonClicked starts it again.
		if(Game.gameState == Game.GameState.Pause){
			PauseTimer();
			yield break;
		}
		
		currentTime--;
		
		// Pads to two digits: 9 shows as "09", 10 as "10".
		if(currentTime <= 9)	timerText.text = "0" + currentTime;
		else					timerText.text = currentTime.ToString();
		
		StartCoroutine("StartTimer");
	}
	
	internal void PauseTimer(){
		Game.gameState = Game.GameState.Pause;
		StopCoroutine("StartTimer");
	}
	
	internal void StopTimer(){
		// Finish ends play, and the start button reappears for another round.
		Game.gameState = Game.GameState.Finish;
		
		StopCoroutine(StartTimer());
		tapToStartButton.SetActive(true);
		currentTime = Variables.frostTheSnowmanTime;
		
		// A melted snowman means GameOver came first, so no prize is given; surviving to zero time
		// brings the popup half a second later.
		if(!SnowManScript.instance.snowmanMelted)
			SnowmanFrostingPrizesScript.instance.Invoke("ShowPrizePopup", 0.5f);
	}
	
	internal void UpdateScoreText(int _score){
		if(_score <= 9)	scoreText.text = "0" + _score;
		else			scoreText.text = _score.ToString();
	}
	
	public void OnGetCoinsButtonClicked(){
		AudioManager.Play("buttons");
		// Offline the player sees an alert; online, with the ad helper present, a rewarded video
		// plays.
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
		// Only a running round is paused; in any other state the state is left alone.
		if(Game.gameState == Game.GameState.Playing) PauseTimer();
		isToyStoreActive = true;
		toyCollectionScreen.SetActive(true);
		ToyItem_FrostTheSnowman.noOfItemsGenerated = 0;
		toysPopulateScript.PopulateItems(toyItemPrefab, 3, 4);
	}
	
	public void OnMyToysCloseButtonClicked(){
		isToyStoreActive = false;
		toysPopulateScript.ClearCurrentItems();
		toyCollectionScreen.SetActive(false);
		// Resumes only from Pause: the state goes back to Playing and the countdown restarts.
		if(Game.gameState != Game.GameState.Pause) return;
		Game.gameState = Game.GameState.Playing;
		
		StartCoroutine("StartTimer");
	}
	
	public void OnHomeButtonClicked(){
		if( TTCommon.Instance != null && Game.noAdsUnlocked != 1){
			TTCommon.Instance.ShowInterstitial("sceneTransitions");
		}
		Game.isHomeButtonClicked = true;
		Application.LoadLevel("Main Menu");
	}
	
	public void OnGetMorePlaysButtonClicked(){
		ConsumeCoins(Variables.frostTheSnowmanGetMorePlaysCost);
	}
	
	public void ConsumeCoins(int amount){
		// No charge and no round start when the game is unlocked.
		if(Game.frostTheSnowmanUnlocked == 1) return;
		
		// Example: 20 coins and a cost of 30 offers the video instead; with 50 coins, 20 remain
		// and the new plays start a round at once.
		if(Game.noOfCoinsLeft < amount){
			OnGetCoinsButtonClicked();
		}else{
			Game.noOfCoinsLeft -= amount;
			PlayerPrefs.SetInt("Coins Left", Game.noOfCoinsLeft);
			totalGameCoinsAmount.text = Game.noOfCoinsLeft.ToString();
			
			Game.frostTheSnowManPlaysLeft += Variables.frostTheSnowmanMorePlaysBoughtCount;
			playsLeft.text = Game.frostTheSnowManPlaysLeft.ToString();
			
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
		
		int totalPrizeCount = bowlingPrizeCount + icefishingPrizeCount + snowmanPrizeCount + snowFightPrizeCount;
		// 10 or more prizes across all four games gives a 20 percent chance of the rate prompt.
		if(totalPrizeCount >= 10 &&  Random.Range(0f, 100f) < 20f){
			RateItHandler.ShowRateItPopup();
		}
	}
}
