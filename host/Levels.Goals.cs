// The goal popup prefab: GoalPopup and the parts its code reads on its children.
using UnityEngine;

public static partial class Levels
{
	static GameObject GoalPopupPrefab()
	{
		return Scene.Prefab("GoalPopup", go =>
		{
			GoalPopup popup = go.GetComponent<GoalPopup>();
			// ChangeMakerImage reads the question mark's Animation and UISprite, RewardCoins the Collect button's collider.
			Scene.Set(popup, "mysteryQuestionMark", Scene.Child(go, "mysteryQuestionMark", typeof(Animation), typeof(UISprite)));
			Scene.Set(popup, "collectButton", Scene.Child(go, "collectButton", typeof(BoxCollider)));
			// Collect adds an AnimatedCoin, which flies clones of a coin carrying a TweenPosition.
			GameObject coin = Scene.Prefab("Coin", null, typeof(TweenPosition));
			Scene.Set(popup, "animatedCoinPrefab", Scene.Prefab("AnimatedCoin", c => Scene.Set(c.GetComponent<AnimatedCoin>(), "_coinPrefab", coin), typeof(AnimatedCoin)));
		}, typeof(GoalPopup));
	}
}
