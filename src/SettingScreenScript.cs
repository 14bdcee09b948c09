/*
 * Settings panel: Awake publishes the instance and Start hides the game-center and restore
 * buttons. The handlers play the click sound, then return the camera to the main screen, restore
 * purchases or reset saved game state.
 */
using UnityEngine;

public class SettingScreenScript : MonoBehaviour
{
	public static SettingScreenScript instance;
	
	public GameObject[] restoreStuffs;
	public GameObject gameCenterButton;
	public GameObject restoreButton;
	
	void Awake()
	{
		instance = this;	
	}
		
	void Start()
	{
		gameCenterButton.SetActive(false);
		restoreButton.SetActive(false);		
	}
	
	public void GameCenterButtonClicked()
	{

	}
	
	internal void BringItForward()
	{
		// iTween moves the panel to the origin over one second.
		iTween.MoveTo(gameObject,new Vector3(0.0f,0.0f,0.0f),1.0f);
	}
	
	/// <summary>
	/// Back Button in Setting Screen
	/// </summary>
	public void BackButtonClicked()
	{
		AudioManager.Play("buttons");
		MainMenuCameraMovement.instance.MoveCameraTo("Main Screen",0.0f);
	}
	
	public void RestoreAllPurchasesClicked()
	{
		AudioManager.Play("buttons");
		Unibiller.restoreTransactions();
	}
	
	public void ResetGame()
	{
		AudioManager.Play("buttons");
		Game.Reset();
	}
}
