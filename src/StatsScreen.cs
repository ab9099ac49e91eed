using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-level statistics screen of one player (one per MainGUI, and one inside the
/// character sheet). MainGUI shows and hides it; once the level is finished the player's submit
/// calls Continue, which leads on to the next level. In arcade mode ExitPoint skips the screen
/// and calls NextStep directly.
/// </summary>
public class StatsScreen : MonoBehaviour
{
	private GameController gc;
	public Agent agent;
	public ScrollRect scrollRect;
	// The list's scroll bar: 1 is the top, 0 the bottom.
	public Scrollbar scrollBar;
	// Set when the screen is shown without end-of-level rewards (a player who left the level
	// early in multiplayer).
	public bool dontGiveBonuses;
	public bool continued;
	public float scrollStep = 0.05f;
	private List<int> unlocksDoneFor = new List<int>();

	private void Awake()
	{
		gc = GameController.gameController;
		if (scrollRect == null)
		{
			scrollRect = GetComponentInChildren<ScrollRect>(true);
		}
		if (scrollBar == null)
		{
			scrollBar = GetComponentInChildren<Scrollbar>(true);
		}
	}

	/// <summary>
	/// Moves the list by one step: 1 scrolls up, -1 down, held at the ends.
	/// </summary>
	public void DoScroll(int scrollDir)
	{
		if (scrollBar == null)
		{
			return;
		}
		scrollBar.value = Mathf.Clamp01(scrollBar.value + scrollDir * scrollStep);
	}

	/// <summary>
	/// Layout for split screens: each of the four players' screens takes a quarter of the view, so
	/// the panel is drawn at half size.
	/// </summary>
	public void SetFourPlayerVals()
	{
		transform.localScale = new Vector3(0.5f, 0.5f, 1f);
	}

	public void SetNormalVals()
	{
		transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Ready for the next level's screen.
	/// </summary>
	public void RevertValues()
	{
		continued = false;
		dontGiveBonuses = false;
		unlocksDoneFor.Clear();
		if (scrollBar != null)
		{
			scrollBar.value = 1f;
		}
	}

	/// <summary>
	/// The unlocks earned by finishing a level, for player playerNum; once per player per level,
	/// and none when the screen gives no bonuses.
	/// </summary>
	public void DoStatsScreenUnlocks(int playerNum)
	{
		if (unlocksDoneFor.Contains(playerNum))
		{
			return;
		}
		unlocksDoneFor.Add(playerNum);
		if (dontGiveBonuses || !gc.unlocks.CanDoUnlocks())
		{
			return;
		}
		gc.unlocks.DoUnlock("CompleteAnyLevel", "Extra");
		// The level's "floor-stage" number (GameController.findFloorName): the last stage of a floor (the
		// third, the second in a quick game) counts the player's character toward the next floor, and
		// with the TimeLimit mutator unlocks TimeLimitQuestsGiveMoreTime; some stages unlock a mutator.
		string floorNum = gc.floorNameNum;
		if (floorNum.Length == 3 && floorNum[2] == (gc.challenges.Contains("QuickGame") ? '2' : '3'))
		{
			Agent player = gc.playerAgentList.Find(a => a.isPlayer == playerNum);
			if (floorNum[0] < '5' && player != null)
			{
				gc.unlocks.DoUnlockProgress("Floor" + (floorNum[0] - '0' + 1), "Floor", player.agentName == "Custom" ? player.customCharacterData.characterName : player.agentName);
			}
			if (gc.challenges.Contains("TimeLimit"))
			{
				gc.unlocks.DoUnlock("TimeLimitQuestsGiveMoreTime", "Challenge");
			}
		}
		if (floorNum == "4-2")
		{
			gc.unlocks.DoUnlock("MixedUpLevels", "Challenge");
		}
		else if (floorNum == "5-1")
		{
			gc.unlocks.DoUnlock("QuickGame", "Challenge");
		}
		else if (floorNum == "5-2")
		{
			gc.unlocks.DoUnlock("RandomLevelThemes", "Challenge");
		}
	}

	/// <summary>
	/// The player confirms the finished screen; the first confirmation moves on.
	/// </summary>
	public void Continue()
	{
		if (continued || !gc.finishedLevel)
		{
			return;
		}
		continued = true;
		NextStep();
	}

	/// <summary>
	/// Gives the local players their unlocks and starts the next level. The host (or a single
	/// player) drives the change; a client follows the host's level transition. A single player
	/// who gained levels first picks a trait for each in the Traits menu, and the disaster vote
	/// runs when one is due; those menus go on to the next level themselves.
	/// </summary>
	public void NextStep()
	{
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			if (gc.playerAgentList[i].localPlayer)
			{
				DoStatsScreenUnlocks(gc.playerAgentList[i].isPlayer);
			}
		}
		if (!gc.multiplayerMode && !gc.coopMode && !gc.fourPlayerMode)
		{
			if (gc.playerAgent.skillPoints.levelsGained > 0)
			{
				gc.mainGUI.ShowScrollingMenu("Traits", null, gc.playerAgent);
				return;
			}
			if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(false) && (gc.sessionDataBig.twitchOn || gc.twitchMode) && (gc.sessionDataBig.twitchLevelFeelings || gc.twitchMode) && (gc.sessionData.nextLevelFeeling == "" || gc.sessionData.nextLevelFeeling == null) && !gc.challenges.Contains("NoLevelFeelings") && !gc.levelFeelingsScript.CanceledAllLevelFeelings() && gc.levelFeelingsScript.GetLevelFeeling() != "")
			{
				gc.mainGUI.ShowScrollingMenu("LevelFeelings", null, gc.playerAgent);
				return;
			}
		}
		if (gc.multiplayerMode && !gc.serverPlayer)
		{
			return;
		}
		if (!gc.loadLevel.restartingGame && !gc.loadLevel.switchingLevel)
		{
			gc.loadLevel.NextLevel();
		}
	}
}
