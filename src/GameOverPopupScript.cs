/*
 * Game over popup whose main menu and restart handlers forward to GameUIController.instance; Show
 * runs Start again.
 */
using UnityEngine;

public class GameOverPopupScript : MonoBehaviour
{
	public static GameOverPopupScript instance;
	
	void Awake() {
		instance = this;
	}
	
	void Start () {
	}
	
	void UpdateBestScore() {
		
	}
	
	
	void MainMenuButtonClicked() {
		GameUIController.instance.MainMenuButtonClicked();
	}
	
	void RestartButtonClicked() {
		GameUIController.instance.RestartButtonClicked();
	}
	
	internal void Show ()
	{
		Start();
	}

}
