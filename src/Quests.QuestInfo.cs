/*
 * Handles what happens after a quest is completed or failed, picks a target category for a quest
 * from the giver's agent name and the quest type, decides whether big quests are allowed on the
 * current level, and raises a guard-target-check flag for a short time. The completion and failure
 * entry points each start QuestUpdateBig, which waits one frame before acting. It then drops the
 * update if the game is over, the level is restarting or is HomeBase, or the quest is no longer in
 * mainQuestList. Completed quests go to CompleteQuest, while failed quests with a reason may show
 * a failure or ending and are then removed with RemoveQuest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Quests : MonoBehaviour
{
	public void StartCompletedCoroutine(Quest quest)
	{
		StartCoroutine(QuestUpdateBig(quest, "Completed"));
	}

	public void StartFailedCoroutine(Quest quest)
	{
		if (quest != null)
		{
			Debug.Log("StartFailedCoroutine " + quest?.ToString() + " - " + quest.questType);
		}
		StartCoroutine(QuestUpdateBig(quest, "Failed"));
	}

	public IEnumerator QuestUpdateBig(Quest quest, string status)
	{
		// Waiting one frame means the checks below see the state as of the next frame, not the
		// frame in which the update was requested.
		yield return null;
		// A quest missing from mainQuestList ends the coroutine silently, so a quest that was
		// already removed is not completed or failed a second time.
		if (gc.mainGUI.questNotification.gameIsOver || !mainQuestList.Contains(quest) || gc.loadLevel.restartingGame || gc.levelType == "HomeBase")
		{
			yield break;
		}
		if (status == "Completed")
		{
			CompleteQuest(quest.player, quest);
			yield break;
		}
		// Only a status of exactly "Failed" with a non-null, non-empty failureReason goes on; any
		// other status string also ends here.
		if (!(status == "Failed") || !(quest.failureReason != "") || quest.failureReason == null)
		{
			yield break;
		}
		// A quest that was never accepted shows no failure message but is still removed below.
		if (quest.wasAccepted)
		{
			// On a level with a mayor, failing an accepted quest starts the ending cinematics for
			// gc.playerAgent in place of the mission-failed notification.
			if (gc.loadLevel.LevelContainsMayor())
			{
				gc.ending.enabled = true;
				gc.ending.StartCinematics2(gc.playerAgent);
			}
			else
			{
				StartCoroutine(gc.mainGUI.questNotification.MissionFailed(quest.failureReason, quest));
			}
		}
		RemoveQuest(quest.player, quest);
	}

	/// <summary>
	/// Each supported giver maps each quest type to a fixed category or to a set of candidates
	/// handed to gc.Choose. For example, ("Shopkeeper", "Kill") passes "Shopkeeper" and
	/// "Hooligans". Any unmatched giver or quest type leaves the loop with text still "", which is
	/// returned.
	/// </summary>
	public string setQuestInfo(string agentName, string questType)
	{
		string text = "";
		switch (agentName)
		{
		case "DrugDealer":
			switch (questType)
			{
			case "Deliver":
				return "Hooligans";
			case "Destroy":
				return "TrashCan";
			case "DestroyAndRetrieve":
				return "TrashCan";
			case "Escort":
				return "Shopkeeper";
			case "FreeSlave":
				return "Slave";
			case "GiveStatusEffect":
				return "Shopkeeper";
			case "Kill":
				return gc.Choose<string>("DrugDealer", "Shopkeeper", new string[1] { "Hooligans" });
			case "KillAndRetrieve":
				return gc.Choose<string>("DrugDealer", "Shopkeeper", new string[1] { "Hooligans" });
			case "PrisonBreak":
				return gc.Choose<string>("DrugDealer", "Slave");
			case "Rescue":
				return gc.Choose<string>("Prostitute", "Slave");
			case "RetrieveDontKill":
				return "Shopkeeper";
			case "RoughUp":
				return "Hooligans";
			case "UseObject":
				return "Computer";
			}
			break;
		case "Gangbanger":
			switch (questType)
			{
			case "Deliver":
				return "Gangbanger";
			case "Destroy":
				return "TrashCan";
			case "DestroyAndRetrieve":
				return "TrashCan";
			case "Escort":
				return "Gangbanger";
			case "FreeSlave":
				return "Slave";
			case "GiveStatusEffect":
				// Gangbanger givers use "HooligansNoGangbangers" in place of "Hooligans", and
				// their Kill candidates include the other gangbanger type.
				return gc.Choose<string>("HooligansNoGangbangers", "BusinessOwners");
			case "Kill":
				return gc.Choose<string>("GangbangerB", "HooligansNoGangbangers", new string[1] { "BusinessOwners" });
			case "KillAndRetrieve":
				return gc.Choose<string>("GangbangerB", "HooligansNoGangbangers", new string[1] { "BusinessOwners" });
			case "PrisonBreak":
				return "Gangbanger";
			case "Rescue":
				return "Gangbanger";
			case "RetrieveDontKill":
				return gc.Choose<string>("HooligansNoGangbangers", "BusinessOwners");
			case "RoughUp":
				return gc.Choose<string>("HooligansNoGangbangers", "BusinessOwners");
			case "UseObject":
				return "Computer";
			}
			break;
		case "GangbangerB":
			switch (questType)
			{
			case "Deliver":
				return "GangbangerB";
			case "Destroy":
				return "TrashCan";
			case "DestroyAndRetrieve":
				return "TrashCan";
			case "Escort":
				return "GangbangerB";
			case "FreeSlave":
				return "Slave";
			case "GiveStatusEffect":
				return gc.Choose<string>("HooligansNoGangbangers", "BusinessOwners");
			case "Kill":
				return gc.Choose<string>("Gangbanger", "HooligansNoGangbangers", new string[1] { "BusinessOwners" });
			case "KillAndRetrieve":
				return gc.Choose<string>("Gangbanger", "HooligansNoGangbangers", new string[1] { "BusinessOwners" });
			case "PrisonBreak":
				return "GangbangerB";
			case "Rescue":
				return "GangbangerB";
			case "RetrieveDontKill":
				return gc.Choose<string>("HooligansNoGangbangers", "BusinessOwners");
			case "RoughUp":
				return gc.Choose<string>("HooligansNoGangbangers", "BusinessOwners");
			case "UseObject":
				return "Computer";
			}
			break;
		case "Shopkeeper":
			switch (questType)
			{
			case "Deliver":
				return "Shopkeeper";
			case "Destroy":
				return "TrashCan";
			case "DestroyAndRetrieve":
				return "TrashCan";
			case "Escort":
				return "Shopkeeper";
			case "FreeSlave":
				return "Slave";
			case "GiveStatusEffect":
				return "Shopkeeper";
			case "Kill":
				return gc.Choose<string>("Shopkeeper", "Hooligans");
			case "KillAndRetrieve":
				return gc.Choose<string>("Shopkeeper", "Hooligans");
			case "PrisonBreak":
				return "Shopkeeper";
			case "Rescue":
				return "Prostitute";
			case "RetrieveDontKill":
				return "Shopkeeper";
			case "RoughUp":
				return "Hooligans";
			case "UseObject":
				return "Computer";
			}
			break;
		}
		if (text != null)
		{
			return text;
		}
		Debug.Log("SetQuestInfo failed on " + agentName + ", " + questType);
		return null;
	}

	/// <summary>
	/// Returns false in arcade, demo or free mode, under the NewCharacterEveryLevel challenge, on
	/// HomeBase or Tutorial levels, or on a level with a mayor. Otherwise it returns true, whatever
	/// myAgent is.
	/// </summary>
	public bool CanHaveBigQuest(Agent myAgent)
	{
		if (myAgent != null)
		{
			_ = myAgent.agentName;
			_ = myAgent.statusEffects.customShapeShifter;
		}
		if (gc.arcadeMode || gc.demoMode || gc.freeVersion || gc.challenges.Contains("NewCharacterEveryLevel") || gc.levelType == "HomeBase" || gc.levelType == "Tutorial" || gc.loadLevel.LevelContainsMayor())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// guardTargetCheck stays true for 0.2 seconds of scaled game time and is then cleared.
	/// </summary>
	private IEnumerator InitialGuardTargetCheck()
	{
		guardTargetCheck = true;
		yield return new WaitForSeconds(0.2f);
		guardTargetCheck = false;
	}
}
