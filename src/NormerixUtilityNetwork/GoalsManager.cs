/*
 * Loads goal definitions through the shared definitions loader, picks random challenge goals and
 * tracks per-action progress in player prefs. ReportGoalAction is the progress entry point: it
 * bumps the stored count, counts maker completions toward unlocking the goal popup, and marks the
 * current goal met once its requirement is reached. GetChallenge sets CurrentGoal and raises
 * newGoalBecameCurrent, and reporting a Challenges action clears it. As with GameVariablesManager,
 * the instance comes from the SGFManager container and the goal map is static.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

namespace NormerixUtilityNetwork {
	[Serializable]
	public class Goal
	{
		public int goalID { get; private set; }
		public string goalName { get; private set; }
		public GoalActionID goalActionID { get; private set; }
		public int goalRequirement { get; private set; }
		public string achievementID { get; private set; }
	}

	public class NewGoalEventArgs : System.EventArgs
	{
		public NewGoalEventArgs(Goal g){ this.goal = g; }
		public Goal goal { get; private set; }
	}

	public class GoalsManager : SGFSingletonBehaviour 
	{
		private static readonly string GoalsDefinitionsFileKey = "GoalsDefinitions";
		
		/// <summary>
		/// Keyed by goalID, and static, so any manager instance shares it.
		/// </summary>
		private static Dictionary<int, Goal> _goalsMap;
		private long _currentDefinitionsTimestamp;
		private bool _definitionsLoadFinished;
		/// <summary>
		/// Recently picked goals, built with capacity 2; GetChallenge removes these from its
		/// candidates.
		/// </summary>
		private CappedList<Goal> _goalHistory;
		private static GoalsManager _instance;

		public static event System.EventHandler<NewGoalEventArgs> newGoalBecameCurrent;

		#region GoalsVariables

		private GoalsManager()
		{}

		public bool GoalsLoaded { get; private set; }

		public Goal CurrentGoal { get; private set; } 

		public bool CurrentGoalMet { get; private set; }

		/// <summary>
		/// Reads false whenever a goal is current, whatever the stored flag says.
		/// </summary>
		public bool readyToShowGoalPopup
		{
			get
			{
				// On a read with no stored flag, a configured maker threshold (default 2) of zero
				// or less allows the popup at once.
				if(!ValPlayerPrefs.HasKey ("readyToShowGoalPopup") 
				   && GameVariablesManager.GetManager().GetValueOrDefault<int>(GameVariableID.Goal_NumberOfMakersCompleted,2) <= 0)
					readyToShowGoalPopup = true;

				int result = ValPlayerPrefs.GetInt ("readyToShowGoalPopup", 0);
		
				return (CurrentGoal == null) && result != 0;
			}
			private set
			{
				ValPlayerPrefs.SetInt ("readyToShowGoalPopup", value ? 1 : 0);
			}
		}

		private int noOfMakerCompletion
		{
			get
			{
				return ValPlayerPrefs.GetInt ("noOfMakerCompletion", 0);
			}
			set
			{
				ValPlayerPrefs.SetInt ("noOfMakerCompletion", value);
				// Example with the default threshold 2: the first completion stores 1 and nothing
				// else, and the second stores 2 and raises the ready flag.
				if (value >= GameVariablesManager.GetManager().GetValueOrDefault<int>(GameVariableID.Goal_NumberOfMakersCompleted,2) && !readyToShowGoalPopup)
					readyToShowGoalPopup = true;
			}
		}

		private bool popupHasShown
		{
			get
			{
				int result = ValPlayerPrefs.GetInt ("goalPopupHasShown", 0);
				return !(result == 0);
			}
			set
			{
				ValPlayerPrefs.SetInt ("goalPopupHasShown", value ? 1 : 0);
			}
		}
		#endregion

		#region Interface
		
		public static void Initialize() {
			// Init singleton.
			GetManager();
		}
		
		public static GoalsManager GetManager() {
			if (!_shuttingDown) {
				if (_instance == null) {
					_instance = SGFManager.GetContainer().GetContainerComponent<GoalsManager>();
				}
			}
			
			return _instance;
		}

		void Awake()
		{
			// Created before loading starts because GetChallenge reads it.
			_goalHistory = new CappedList<Goal> (2);
			StartCoroutine (this.LoadGoalsDefinitions());
		}

		void OnEnable()
		{
		}
		
		void OnDisable()
		{
		}

		void HandleplayerAuthenticatedEvent ()
		{
		}
		
		private System.Collections.IEnumerator LoadGoalsDefinitions()
		{
			if ((_goalsMap == null) || (_goalsMap.Count == 0))
			{
				// Set current definitions timestamp to -1 so updated definitions file is downloaded if is new.
				//
				_currentDefinitionsTimestamp = -1L;
			}
			
			SGFCoroutine<DefinitionFileData<Goal>> goalLoaderRoutine = GlobalObject.StartSGFCoroutine<DefinitionFileData<Goal>>(
				this.LoadDefinitions<Goal>(GoalsDefinitionsFileKey, _currentDefinitionsTimestamp));
			
			yield return goalLoaderRoutine.WaitForCompletion();
			
			try
			{
				DefinitionFileData<Goal> goalsDefintionsData = goalLoaderRoutine.Result;
				if (goalsDefintionsData != null)
				{
					if ((goalsDefintionsData.Entries != null) && (goalsDefintionsData.Entries.Count > 0))
					{
						// A duplicate goalID makes ToDictionary throw, which lands in the catch
						// and keeps the old map.
						_goalsMap = goalsDefintionsData.Entries.ToDictionary(k => k.goalID, v => v );
						_currentDefinitionsTimestamp = goalsDefintionsData.UpdateTimestamp;
						
						this.GoalsLoaded = true;
						
						Debug.Log("GoalDefinitions Load Complete! Goal Variables: " + _goalsMap.Count);
					}
					else
					{
						Debug.LogError("Goal definitions load failed. JSON parse returned no results. Data: " + goalsDefintionsData.RawData);
					}
				}
			}
			catch (System.Exception e)
			{
				Debug.LogError("Goal definitions download failed! Exception: " + e);
			}
			// Set whatever the outcome, so waiters are released on failure too.
			_definitionsLoadFinished = true;
		}
		
		public Coroutine WaitForDefinitionsLoadComplete()
		{
			return StartCoroutine(this.InternalWaitForDefinitionsLoadComplete());
		}
		
		private System.Collections.IEnumerator InternalWaitForDefinitionsLoadComplete()
		{
			while (!_definitionsLoadFinished)
			{
				yield return null;
			}
		}
		#endregion

		/// <summary>
		/// A met goal shows the completed popup. Otherwise the requested mode shows only when the
		/// ready flag holds and at least one challenge exists.
		/// </summary>
		public void ShowGoalPopup(GoalPopupMode popupMode, GameObject parent)
		{
			if(CurrentGoalMet)
				GoalPopup._ShowGoalPopup(GoalPopupMode.GOAL_COMPLETED, parent);
			else if(readyToShowGoalPopup && GoalChallenges().Count > 0)
				GoalPopup._ShowGoalPopup(popupMode, parent);
		}

		public void TrackMakerCompletion()
		{
			noOfMakerCompletion++;
		}
		
		public long LastTimeStamp
		{
			get
			{
				return _currentDefinitionsTimestamp;
			}
			private set
			{
				// Do not allow values to be set externally.
			}
		}

		public Goal GetChallenge()
		{
			Goal randomGoal = null;
			if (_goalsMap != null) {
				// Candidates are goals with no achievement ID, minus those in the history; Remove
				// matches by reference, since Goal does not override Equals.
				List<Goal> challenges = GoalChallenges ();

				for (int i = 0; i < _goalHistory.Count; i++ ) {
					Goal goal = _goalHistory[i];
					challenges.Remove(goal);
				}

				if (challenges != null && challenges.Count > 0) {
					int index = UnityEngine.Random.Range(0, challenges.Count);
					randomGoal = challenges[index];
				}
			}

			// Assigned even when null, so a call with no candidates clears the current goal
			// without raising the event.
			CurrentGoal = randomGoal;

			if (randomGoal != null) {
				_goalHistory.Push(randomGoal);

				if (newGoalBecameCurrent != null) {
					newGoalBecameCurrent.Raise(this, new NewGoalEventArgs(randomGoal));
				}
			}
			
			return randomGoal;
		}

		public List<Goal> GoalsFromActionType(GoalActionID goalActionType)
		{
			List<Goal> goals = new List<Goal> ();
			if (_goalsMap != null)
			{
				foreach (KeyValuePair<int, Goal> kvp in _goalsMap) {
					Goal goal = kvp.Value;
					if(goal.goalActionID == goalActionType)
						goals.Add(goal);
				}
			}
			return goals;
		}

		public List<Goal> GoalChallenges()
		{
			List<Goal> challenges = new List<Goal> ();
			if (_goalsMap != null) 
			{
				foreach (KeyValuePair<int, Goal> kvp in _goalsMap) {
					Goal goal = kvp.Value;
					if(string.IsNullOrEmpty(goal.achievementID))
						challenges.Add(goal);
				}
			}
			return challenges;
		}

		#region OLD GOALS_METHODS
		public void ReportGoalAction(GoalActionID goalActionType, int amount = 1)
		{
			Increment(goalActionType, amount);
			// Relies on enum order: every action at or below IcecreamMaker counts as a maker
			// completion.
			if(goalActionType <= GoalActionID.IcecreamMaker)
				TrackMakerCompletion();
			// Compares the stored count for the action, which picking a goal does not reset, so a
			// count already at the requirement meets the goal on the next matching report.
			if(CurrentGoal != null && CurrentGoal.goalActionID == goalActionType && Get(goalActionType) >= CurrentGoal.goalRequirement)
				CurrentGoalMet = true;
			// Ending the goal here also lets readyToShowGoalPopup read true again.
			if(goalActionType == GoalActionID.Challenges)
			{
				CurrentGoal = null;
				CurrentGoalMet = false;
			}
		}
		#region Local Progress Tracker

		/// <summary>
		/// Get the value of a player's action from the device.
		/// This is only meant for testing and development.
		/// You should always get the goal progress from the server.
		/// </summary>
		/// <returns>The current number.</returns>
		public static int Get(GoalActionID goalActionType)
		{
			// Stored under GOALACTION- plus the enum name, for example GOALACTION-Challenges, with
			// 0 when absent.
			return ValPlayerPrefs.GetInt ("GOALACTION-" + goalActionType.ToString (), 0);
		}
		/// <summary>
		/// Increment the value of a player's action.
		/// </summary>
		public static void Increment(GoalActionID goalActionType, int value = 1)
		{
			Set (goalActionType, Get (goalActionType) + value);
		}
		/// <summary>
		/// Set the value of a player's action.
		/// </summary>
		public static void Set(GoalActionID goalActionType, int value = 0)
		{
			// Floors negatives at 0: a stored 1 incremented by -3 saves 0.
			int saveThis = Mathf.Clamp (value, 0,int.MaxValue);
			ValPlayerPrefs.SetInt ("GOALACTION-" + goalActionType.ToString (), saveThis);
			
			// Listeners learn which action changed after the new value is stored, and the prefs
			// are then saved.
			if (GoalsManager.valueUpdated != null)
				GoalsManager.valueUpdated (goalActionType);

			Save ();
		}
		#endregion
		#endregion
		public delegate void ValueUpdated(GoalActionID goalActionType);
		public static ValueUpdated valueUpdated;

		/// <summary>
		/// Don't call this without specific intent.
		/// PlayerPrefs is automatically saved.
		
		/// </summary>
		public static void Save()
		{
			ValPlayerPrefs.Save ();
		}
	}


}
