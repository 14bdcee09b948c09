/*
 * Pause popup handlers: continue removes the popup, restart and main menu go through
 * GameUIController.instance, and shop loads the Store scene.
 */
using UnityEngine;

public class PauseScreenScript : MonoBehaviour
{
	void PauseGame() {
		Time.timeScale = 0f;
	}
	
	void ContinueButtonClicked() {
		Destroy(gameObject);
	}
	
	void RestartButtonClicked() {
		GameUIController.instance.RestartButtonClicked();
	}
	
	void MainMenuButtonClicked() {
		GameUIController.instance.MainMenuButtonClicked();
	}
	
	void MoreGamesButtonClicked() {
		
	}
	
	void FreeAppButtonClicked() {
		
	}
	
	void ShopButtonClicked() {
		Application.LoadLevel("Store");
	}
	
	void LoadLevel() {
		
	}

}
