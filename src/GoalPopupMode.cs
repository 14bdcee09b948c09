/*
 * What the goal popup shows: a new goal to play, or a completed goal whose coins can be collected.
 */
public enum GoalPopupMode
{
	NEW_GOAL,
	GOAL_COMPLETED
}
