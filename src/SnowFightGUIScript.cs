/*
 * Runs the snowball fight round's screen. Starting costs one play, or buys plays with coins when
 * none are left. Starting sets the state to Playing, launches the one-second countdown and makes
 * every KidPopUpScript spawn. The countdown reschedules itself each second and ends the round when
 * time runs out or the game is over. It then shows the start button again, plus a prize popup if
 * anything was hit. The screen also opens the toy collection, which pauses the game, the coin
 * store and a rewarded video for coins.
 */
using UnityEngine;
using System.Collections;

public class SnowFightGUIScript : MonoBehaviour
{
    public GameObject tapToStartButton;
    public GameObject timerBlock,scoreBlock,playsLeftBlock;

    public UILabel scoreText;
    public UILabel timerText;
    public UILabel playsLeft;
    public UILabel totalGameCoinsAmount;
    public GameObject getMorePlaysButton;
    
    float currentTime;

    public GameObject coinStoreScreen;
    public bool isToyStoreActive;

    public MyToysPopulateScript toysPopulateScript;

    public GameObject toyCollectionScreen;
    
    public GameObject toyItemPrefab;

    public static SnowFightGUIScript instance;

    public UILabel moreGamesText;
    void Start()
    {
		instance = this;
		Game.gameState = Game.GameState.Start;
        
        toyCollectionScreen.SetActive(false);
        SetGUIAccordingToGameType();
        
    }

    void SetGUIAccordingToGameType()
    {
        currentTime = Variables.snowFightTime;
        playsLeft.text = Game.snowFightPlaysLeft.ToString();
        totalGameCoinsAmount.text = Game.noOfCoinsLeft.ToString();
		moreGamesText.text=Variables.snowFightGetMorePlaysCost.ToString();
		// The Get More Plays pulse stays off until a start is tried with no plays left.
		getMorePlaysButton.GetComponent<TweenScale>().enabled=false;
       	CheckForUniquePrizes();
	}

    public void OnTapToStartButtonClicked()
    {
	   // With no plays left, it tries to buy plays; on success ConsumeCoins starts the game
	   // itself.
	   if(Game.snowFightPlaysLeft <=0)
	   {
		getMorePlaysButton.GetComponent<TweenScale>().enabled=true;
		OnGetMorePlaysButtonClicked();
		return;
	    	
	   }
	   StartGame();
	}

	void StartGame ()
	{
		// The decremented count is saved by Game.SaveGameSettings below.
		Game.snowFightPlaysLeft--;
        playsLeft.text = Game.snowFightPlaysLeft.ToString();
        
		tapToStartButton.SetActive(false);
		Game.gameState = Game.GameState.Playing;
		SnowBallScript.instance.score=0;
		UpdateScoreText(0);
	
		// Prevents a second countdown chain from running at the same time.
		if(!_timerIsRunning)
		{
			StartCoroutine(StartTimer());
		}
		
		Game.SaveGameSettings();
		getMorePlaysButton.GetComponent<TweenScale>().enabled=false;

		KidPopUpScript[] childs=FindObjectsOfType<KidPopUpScript>();
		for(int i=0;i<childs.Length;i++)
		{
			childs[i].StartSpawning();
		}
	}
    
   
    bool _timerIsRunning;

    /// <summary>
    /// Each call waits one second and then ends, pauses or decrements and starts a fresh copy of
    /// itself, so the countdown is a chain of coroutines.
    /// </summary>
    IEnumerator StartTimer()
    {
		if (!_timerIsRunning)
		{
			_timerIsRunning = true;
		}

		yield return new WaitForSeconds(1);

		if (currentTime <= 0 || Game.gameState == Game.GameState.GameOver)
		{
			StopTimer();
			yield break;
		}
		
		// Opening the toy screen sets Pause, which ends this chain here; closing it starts a new
		// one.
		if(Game.gameState == Game.GameState.Pause)
		{
			PauseTimer();
			yield break;
		}

		currentTime--;
		if(currentTime <= 9)
		{
			// Pads single digits, so 7 shows as "07".
			timerText.text="0"+currentTime;
		}
		else
			timerText.text = currentTime.ToString();

		StartCoroutine(StartTimer());
    }

	internal void PauseTimer ()
	{
		_timerIsRunning = false;
		Game.gameState = Game.GameState.Pause;
		StopCoroutine(StartTimer());
		tapToStartButton.SetActive(true);
	}

	internal void StopTimer ()
	{
		_timerIsRunning = false;
		Game.gameState = Game.GameState.Finish;
		StopCoroutine(StartTimer());
		tapToStartButton.SetActive(true);
		currentTime = Variables.snowFightTime;
		
		// A prize comes only if at least one kid was hit, after 0.5 s.
		if(SnowBallScript.instance.score>0)
			SnowFightPrizesScript.instance.Invoke("ShowPrizePopup",0.5f);
	}

	internal void UpdateScoreText (int _score)
	{
		if(_score <=9)
		{
			scoreText.text="0" + _score;
		}
		else
			scoreText.text=_score.ToString();
	}

    public void OnGetCoinsButtonClicked()
    {
		AudioManager.Play("buttons");

        if (TTCommon.Instance)
        {
			// With no network, an alert is shown and no video is requested.
			if(Application.internetReachability==NetworkReachability.NotReachable)
			{
				Prime31.EtceteraAndroid.showAlert("Sorry!","Please check your internet connection and try again.","OK");
				return;
			}


			if (TTCommon.Instance != null)
			{
				TTCommon.Instance.ShowRewardedVideo();
			}
        }
    }
	
	public void OpenCoinStore ()
	{
		AudioManager.Play("buttons");

		// Loads the store prefab from Resources and adds it under the NGUI root.
		GameObject storeScreen = Resources.Load("Stores/CoinStoreScreen") as GameObject;
        if (storeScreen != null)
        {
            NGUITools.AddChild(NGUITools.GetRoot(gameObject), storeScreen);
			
        }
	}

    public void OnMyToysButtonClicked()
    {
		if(Game.gameState==Game.GameState.Playing)
			Game.gameState=Game.GameState.Pause;
		isToyStoreActive=true;
        toyCollectionScreen.SetActive(true);
        // The static counter is reset so the new population starts counting from zero.
        ToyItem_SnowFight.noOfItemsGenerated=0;
        toysPopulateScript.PopulateItems(toyItemPrefab,3,4);
    }

    public void OnMyToysCloseButtonClicked()
    {
        isToyStoreActive=false;
        toysPopulateScript.ClearCurrentItems();
        toyCollectionScreen.SetActive(false);
		// Only a round that the toy screen paused resumes; a countdown that never saw the pause goes on.
		if(Game.gameState==Game.GameState.Pause)
		{
			Game.gameState=Game.GameState.Playing;
			tapToStartButton.SetActive(false);
			if(!_timerIsRunning)
				StartCoroutine(StartTimer());
		}
    }
    
    public void OnHomeButtonClicked ()
	{
        // The interstitial is skipped when noAdsUnlocked is 1.
        if (TTCommon.Instance != null && Game.noAdsUnlocked != 1) {
            TTCommon.Instance.ShowInterstitial ("sceneTransitions", false);
        }
		
		Game.isHomeButtonClicked = true; 
		
		Application.LoadLevel("Main Menu");
	}

	public void OnGetMorePlaysButtonClicked ()
	{
		ConsumeCoins(Variables.snowFightGetMorePlaysCost);
	}
	
	/// <summary>
	/// With too few coins, it offers the rewarded video and adds nothing. Otherwise it deducts and
	/// saves the coins under "Coins Left", adds the bought plays and starts a game, which uses one.
	/// For example, with 50 coins and a cost of 20, 30 coins remain.
	/// </summary>
	public void ConsumeCoins (int amount)
	{
		if(Game.noOfCoinsLeft<amount)
		{
			OnGetCoinsButtonClicked();
			return;
		}
		else
		{
			Game.noOfCoinsLeft-=amount;
			PlayerPrefs.SetInt("Coins Left",Game.noOfCoinsLeft);
			totalGameCoinsAmount.text=Game.noOfCoinsLeft.ToString();
		}

		Game.snowFightPlaysLeft+=Variables.snowFightMorePlaysBoughtCount;
		playsLeft.text=Game.snowFightPlaysLeft.ToString();
		StartGame();
	}

	int bowlingPrizeCount;
	int icefishingPrizeCount;
	int snowmanPrizeCount;
	int snowFightPrizeCount;
	/// <summary>
	/// Counts unlocked flags across all four games. The counters start at zero on each scene load
	/// because Start runs once. With 10 or more prizes, there is about a 20% chance of a rate
	/// prompt.
	/// </summary>
	void CheckForUniquePrizes ()
	{
		for(int i=0;i<Game.bowlingPrizesUnlockedStatus.Length;i++)
		{
			if(Game.bowlingPrizesUnlockedStatus[i]==1)
			{
				bowlingPrizeCount++;
			}
		}

		for(int i=0;i<Game.iceFishingPrizesUnlockedStatus.Length;i++)
		{
			if(Game.iceFishingPrizesUnlockedStatus[i]==1)
			{
				icefishingPrizeCount++;
			}
		}
		
		for(int i=0;i<Game.snowmanFrostingPrizesUnlockedStatus.Length;i++)
		{
			if(Game.snowmanFrostingPrizesUnlockedStatus[i]==1)
			{
				snowmanPrizeCount++;
			}
		}
		for(int i=0;i<Game.snowBallFightPrizesUnlockedStatus.Length;i++)
		{
			if(Game.snowBallFightPrizesUnlockedStatus[i]==1)
			{
				snowFightPrizeCount++;
			}
		}
		int totalPrizesCollected=bowlingPrizeCount+icefishingPrizeCount+snowmanPrizeCount+snowFightPrizeCount;
		if(totalPrizesCollected>=10 && Random.Range(0,100f)<20f)
		{
			RateItHandler.ShowRateItPopup();
		}
	}
}
