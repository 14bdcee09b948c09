/*
 * The IDs of the game variables read from the "GameVariableDefinitions" entries of Legacy.json.
 */
public enum GameVariableID
{
	Start_CoinsBalance,
	Goal_NumberOfMakersCompleted,
	Goal_ChallengeReward
}
