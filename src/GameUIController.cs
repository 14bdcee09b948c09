/*
 * Scene-wide UI controller, reached through the static instance set in Awake. Popups and pause
 * screens call it to reload the scene, go to the main menu, or spawn popup prefabs at the world
 * origin with no parent.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour
{
	internal static GameUIController instance;
	
	internal bool isGoingToMainMenu;
	
	public GameObject gameFinishPopupPrefab;
	public GameObject gameOverPopupPrefab;
	public GameObject pauseScreenPopupPrefab;
	public GameObject wheelScreenPrefab;
	
	private float previousTimeScale = 1.0f;
	
	
	void Awake() {
		instance = this;
	}
	
	
	void Start () {
	

		// Removes a leftover object with this name if one exists when the scene starts.
		if(GameObject.Find("P31CoroutineSurrogate")!=null){
			Destroy(GameObject.Find("P31CoroutineSurrogate"));
		}
	}
	
	
	internal void ContinueButtonClicked() {
		Time.timeScale = previousTimeScale;
		Time.timeScale = 1f;
	}
	
	internal void RestartButtonClicked() {
		// Invoke calls RestartClicked by name after 0.25 s, so that method must keep its name.
		Invoke("RestartClicked", 0.25f);
	}
	
	void RestartClicked() {
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void MainMenuButtonClicked() {
		Application.LoadLevel("Main Menu");
	}
	
	void MainMenuClicked() {
		Application.LoadLevel("Main Menu");
	}
	
	internal void PauseButtonClicked() {
		// The pause screen is spawned only in the Playing or Start state; in any other state the
		// button does nothing.
		if (Game.gameState == Game.GameState.Playing || Game.gameState == Game.GameState.Start) {
			Instantiate(pauseScreenPopupPrefab, Vector3.zero, Quaternion.identity);
		}
		
	}
	
	internal void ShowGameFinishedPopup() {
		Instantiate(gameFinishPopupPrefab, Vector3.zero, Quaternion.identity);
	}
	
	internal void ShowGameOverPopup() {
		Instantiate(gameOverPopupPrefab, Vector3.zero, Quaternion.identity);
	}
}
