/*
 * Shows a popup that either offers a new goal or rewards a finished one with coins. _ShowGoalPopup
 * loads the prefab from Resources, adds it under a parent, and sets popupMode and gameType, whose
 * setters rewrite the texts, buttons and booth image. The new popup becomes the static instance
 * that lookups and sounds use. The go button either starts a purchase or loads the booth's scene.
 * The collect button flies coins toward a fixed point, credits one coin as each arrives, and
 * closes the popup once every coin has spawned.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using NormerixUtilityNetwork;

public class GoalPopup : MonoBehaviour
{
	/// <summary>
	/// This string is also the Resources path of the prefab and the name Awake gives the object, so
	/// GameObject.Find can locate it.
	/// </summary>
	private static readonly string gameObjectName = "GoalPopup";

	private static GoalPopup _instance;

	private GoalPopupMode _popupMode;
	private GameType _gameType;

	#region Inspector Attributes
	[SerializeField]
	private GameObject mainContent;
	
	[SerializeField]
	private TweenScale contentTweenScale;
	
	[SerializeField]
	private UILabel titleText;
	
	[SerializeField]
	private UILabel subTitleText;
	
	[SerializeField]
	private UILabel mainMessage;
	
	[SerializeField]
	private UISprite makerImage;

	[SerializeField]
	private UISprite makerNameImage;

	[SerializeField]
	private UISprite makerImageGlow;

	[SerializeField]
	private GameObject mysteryQuestionMark;

	[SerializeField]
	private UISprite lockImage;

	[SerializeField]
	private GameObject closeButton;

	[SerializeField]
	private GameObject goButton;

	[SerializeField]
	private GameObject noThanksButton;

	[SerializeField]
	private GameObject collectButton;

	[SerializeField]
	private GameObject animatedCoinPrefab;

	[SerializeField]
	private AudioClip completionSound;
	
	[SerializeField]
	private AudioClip completionMusicCoinsSound;

	[SerializeField]
	private AudioClip newGoalSound;

	[SerializeField]
	private AudioClip coinRewarded;
	#endregion

	public GoalPopupMode popupMode
	{
		get { return _popupMode; }
		set
		{
			_popupMode = value;
			ChangeContentText(_popupMode);
		}
	}

	public GameType gameType
	{
		get { return _gameType; }
		set
		{
			_gameType = value;
			ChangeMakerImage(_gameType);
		}
	}

	/// <summary>
	/// Turns false as soon as ClosePopup hides mainContent, even though the object still lives for
	/// five more seconds.
	/// </summary>
	public static bool isCurrentlyShowing
	{
		get { return instance != null && instance.mainContent.activeSelf; }
	}

	private static GoalPopup instance
	{
		get
		{
			// When no instance is stored, it is looked up by object name; the result stays null if
			// no such object exists.
			if(_instance == null)
			{
				GameObject go = GameObject.Find(GoalPopup.gameObjectName);
				if(go != null)
					_instance = go.GetComponent(typeof(GoalPopup)) as GoalPopup;
			}

			return _instance;
		}
		set
		{
			_instance = value;
		}
	}

	void Awake()
	{
		// Renaming the object lets the lazy instance lookup find it by name.
		gameObject.name = GoalPopup.gameObjectName;
		// The content starts at zero scale, and the scale tween changes it from there.
		contentTweenScale.transform.localScale = Vector3.zero;
	}

	private void Start()
	{
		makerImage.color = Color.white;
	}

	void OnEnable()
	{
		// Purchase events are received only while the popup is enabled; the removal in OnDisable
		// keeps a disabled or destroyed popup off the event.
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
	}

	void OnDisable()
	{
		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
	}

	//*------------------------------------------------------------------
	// Public Methods
	//*------------------------------------------------------------------
	public static void _ShowGoalPopup(GoalPopupMode popupMode, GameObject parent)
	{
		GameObject prefab = PopupPrefab();

		// Nothing is shown if the prefab isn't found under Resources or no parent is given.
		if(prefab != null && parent != null)
		{
			GameObject go = NGUITools.AddChild(parent, prefab);
			if(go != null)
			{
				GoalPopup goalPopup = go.GetComponent(typeof(GoalPopup)) as GoalPopup;
				if(goalPopup != null)
				{
					// Setting popupMode first rewrites the titles and which buttons are visible;
					// gameType then picks the booth image.
					goalPopup.popupMode = popupMode;
					if(popupMode == GoalPopupMode.NEW_GOAL)
					{
						// A new goal shows the booth of the upcoming challenge, and a finished
						// goal shows the booth of the current goal; in both cases goalActionID is
						// cast straight to GameType.
						Goal goal = GoalsManager.GetManager().GetChallenge();
						goalPopup.gameType = (GameType)goal.goalActionID;
					}
					else
					{
						goalPopup.gameType = (GameType)GoalsManager.GetManager().CurrentGoal.goalActionID;
					}
					// instance is assigned before the sound coroutine starts because
					// PlayPopupSound reads its clips through instance.
					instance = goalPopup;
					instance.StartCoroutine(instance.PlayPopupSound(popupMode));
				}
			}
		}
	}

	public void CloseButtonClicked()
	{
		AudioManager.Play("buttons");
		StartCoroutine(ClosePopup());
	}

	public void PlayButtonClick()
	{
		AudioManager.Play("buttons");
		GoToMaker(gameType);
	}

	public void CollectButtonClicked()
	{
		AudioManager.Play("buttons");
		RewardCoins();
	}

	//*------------------------------------------------------------------
	// Private Methods
	//*------------------------------------------------------------------
	private static GameObject PopupPrefab()
	{
		return Resources.Load(GoalPopup.gameObjectName) as GameObject;
	}

	private void ChangeContentText(GoalPopupMode mode)
	{
		// Any mode other than NEW_GOAL gets the reward layout, where collect is the only button
		// shown.
		if(mode == GoalPopupMode.NEW_GOAL)
		{
			titleText.text = "Earn Free Coins!";
			subTitleText.text = "Make this Dessert Next!";
			mainMessage.text = string.Empty;

			goButton.SetActive(true);
			collectButton.SetActive(false);
			closeButton.SetActive(true);
		}
		else
		{
			titleText.text = "Great Job!";
			subTitleText.text = "You Earned Free Coins!";
			mainMessage.text = string.Empty;
			
			goButton.SetActive(false);
			collectButton.SetActive(true);
			closeButton.SetActive(false);
		}
	}

	private void ChangeMakerImage(GameType type)
	{
		// The lock, the question marks and their animation are cleared first, so overlays from an
		// earlier booth don't remain; a type with no branch below keeps the previous maker sprite.
		lockImage.spriteName = string.Empty;
		Animation mysteryBoothAnimation = mysteryQuestionMark.GetComponent<Animation>();
		UISprite mysteryBoothSprite = mysteryQuestionMark.GetComponent<UISprite>();
		mysteryBoothSprite.spriteName = string.Empty;
		
		if(mysteryBoothAnimation.isPlaying)
		{
			mysteryBoothAnimation.Stop();
		}

		if(type == GameType.FrozenYoghurtMaker)
		{
			// Any value other than 1 counts as locked here.
			if(Game.frozenYoghurtMakerUnlocked != 1)
			{
				lockImage.spriteName = "Lock";
			}
			
			makerImage.spriteName = "Churro_Booth";
			makerImage.width = 190;
			makerImage.height = 209;
		}
		else if(type == GameType.ColdCandyRocksMaker)
		{
			makerImage.spriteName = "Booth_Crazy_Cake_Bowl";
			makerImage.width = 160;
			makerImage.height = 194;
		}
		else if(type == GameType.PopsiclesMaker)
		{
			makerImage.spriteName = "Booth_Cinnamon_Roll";
			makerImage.width = 142;
			makerImage.height = 231;
		}
		else if(type == GameType.FrozenHotCocoaMaker)
		{
			// Until this booth is unlocked, it is shown as the mystery booth with animated
			// question marks.
			if(Game.frozenHotCocoaMakerUnlocked != 1)
			{
				makerImage.spriteName = "Booth_Mystery_Booth";
				mysteryBoothSprite.spriteName = "Booth_Mystery_Questionmarks";
				mysteryBoothAnimation.Play();
				makerImage.width = 125;
				makerImage.height = 209;
			}
			else
			{
				makerImage.spriteName = "Booth_Rainbow_Geletin";
				makerImage.width = 180;
				makerImage.height = 191;
			}

		}
		else if(type == GameType.SodaSlushieMaker)
		{
			makerImage.spriteName = "Booth_Deep_Fried_Sponge_Cake";
			makerImage.width = 206;
			makerImage.height = 208;
		}
		else if(type == GameType.IcecreamMaker)
		{
			makerImage.spriteName = "Booth_Deep_Fried_Ice_Cream";
			makerImage.width = 162;
			makerImage.height = 202;
		}

		makerImage.color = Color.white;
	}


	private void GoToMaker(GameType type)
	{
		// Only these two booths can require a purchase: when the unlock flag is 0 and not
		// everything has been bought, a purchase starts and no scene loads.
		if(type == GameType.FrozenHotCocoaMaker && Game.frozenHotCocoaMakerUnlocked == 0 && !Game.IsEverythingPurchased())
			InAppBridge.instance.InitiateProductPurchase(GlobalObject.frozenHotCocoaMaker, "Booth_Select");
		else if(type == GameType.SodaSlushieMaker && Game.sodaSlushieMakerUnlocked == 0 && !Game.IsEverythingPurchased())
			InAppBridge.instance.InitiateProductPurchase(GlobalObject.sodaSlushieMaker, "Booth_Select");
		else
		{
			// The chosen type is stored globally before loading, because the scene name is derived
			// from it.
			Game.gameType = type;
			Application.LoadLevel(Game.GetCurrentGameName());
		}
	}

	private void RewardCoins()
	{
		// Disabling the collider keeps a second tap from paying out twice.
		collectButton.GetComponent<Collider>().enabled = false;
		// The reward defaults to 5 when the variable is not set; one Challenges action is then
		// reported for the finished goal.
		int rewardAmount = GameVariablesManager.GetManager().GetValueOrDefault(GameVariableID.Goal_ChallengeReward, 5);
	
		ShowCoinAnimation(rewardAmount);
		GoalsManager.GetManager().ReportGoalAction(GoalActionID.Challenges, 1);
	}

	private void ShowCoinAnimation(int rewardAmount)
	{
		GameObject go = NGUITools.AddChild(gameObject, animatedCoinPrefab);
		AnimatedCoin animatedCoin = go.GetComponent(typeof(AnimatedCoin)) as AnimatedCoin;
		
		// Coins fly for 1 s from the collect button to a fixed point; with no parent given, they
		// become children of the AnimatedCoin object inside this popup.
		animatedCoin.Animate(collectButton.transform.localPosition, new Vector3(150, 440, 0), rewardAmount, 1.0f);
		// Each arriving coin credits exactly one coin. A reward of 5 therefore raises the balance
		// five times, and each time the balance is saved to PlayerPrefs and the gameplay coin
		// label is refreshed, or the main screen's label when there is no gameplay GUI.
		animatedCoin.coinAnimationCompleted += ((object sender, AnimatedCoinEventArgs e) => 
		                                        {
			Destroy(e.coin);
			PlayCoinsRewardedSound();
			Game.noOfCoinsLeft++;	
			if(GamePlayCommonGUI.instance){
				GamePlayCommonGUI.instance.UpdateCoinsGUIText();
			}else{
				MainScreen.instance.UpdateCoinsGUIText();
			}
			PlayerPrefs.SetInt("Coins Left", Game.noOfCoinsLeft);		
			});
		
		// Closing starts once the last coin is spawned; the waits in ClosePopup outlast that
		// coin's 1-second flight, so it lands before the popup and its children are destroyed.
		animatedCoin.animationCompleted += ((object sender, EventArgs e) => 
		                                        {
			StartCoroutine(ClosePopup());                                      
		});
	}

	private IEnumerator ClosePopup()
	{
		// Shrinks the content back, waits for the length of the tween, then hides the content.
		contentTweenScale.PlayReverse();

		yield return new WaitForSeconds(contentTweenScale.duration);
		mainContent.SetActive(false);
		
		yield return new WaitForSeconds(5);
		DestroyPopup();
	}

	private void DestroyPopup()
	{
		// Clearing the static reference keeps isCurrentlyShowing and the lookup from returning a
		// popup that has been destroyed.
		instance = null;
		Destroy(gameObject);
	}

	private IEnumerator PlayPopupSound(GoalPopupMode mode)
	{
		// A new goal plays one clip; a completion plays the completion clip, then the coins music
		// after a fixed pause.
		if(mode == GoalPopupMode.NEW_GOAL)
		{
			AudioManager.Play(instance.newGoalSound);
		}
		else
		{
			AudioManager.Play(instance.completionSound);
			yield return new WaitForSeconds(1.933f); 
			AudioManager.Play(instance.completionMusicCoinsSound);
		}
		yield return null;
	}

	private void PlayCoinsRewardedSound()
	{
		AudioManager.Play(instance.coinRewarded);
	}
	
	private void HandlePurchaseCompleteEvent (Unibill.PurchaseEvent obj)
	{
	}
}
