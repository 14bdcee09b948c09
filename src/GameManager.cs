/*
 * Tracks the game state through a static instance. Start sets the state to Start; StartGame moves
 * it to Playing only from Start; GameIsOver saves settings, then sets GameOver.
 */
using UnityEngine;

/// <summary>
/// Game manager
/// </summary>
public class GameManager : MonoBehaviour 
{
	internal static GameManager instance = null;
    
	internal int currentScore = 0;
	
	void Awake ()
    {
        instance = this;
	}

	void Start () 
	{
        Game.gameState = Game.GameState.Start;
	}

	internal void StartGame()
	{
		if( Game.gameState == Game.GameState.Start )
            Game.gameState = Game.GameState.Playing;
    }
	
	internal void GameIsOver()
	{
		Game.SaveGameSettings();
        Game.gameState = Game.GameState.GameOver;
    }
}
