/*
 * Fills one optional big-quest panel of a quest sheet with progress text for the player agent who
 * opened the sheet. Start caches the global game controller, the parent sheet and the panel's
 * child widgets, and GetQuestInfo must run after it each time the panel should be refreshed.
 * GetQuestInfo rebuilds the header, title and description, choosing the wording by the agent's
 * big-quest name. The description is built top to bottom: a localized quest text, a blank line, a
 * current-run line, a level-theme line and a current-floor line. Run and theme lines come from
 * shared helpers that read per-player arrays in the session data at index isPlayer minus one,
 * while the floor line uses counts on the agent's oma object; colors are Unity rich-text tags,
 * lime for done, red for failed, yellow for targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;
using UnityEngine.EventSystems;
using Rewired;

/// <summary>
/// Lives on a child of the QuestSheet object, which supplies the player who opened the sheet and
/// whether another agent is involved.
/// </summary>
public class QuestSlotBig : MonoBehaviour
{
	public List<VectorLine> questLines = new List<VectorLine>();

	/// <summary>
	/// Global controller, cached in Start; every other method here reads it, so none of them can
	/// run before Start has.
	/// </summary>
	private GameController gc;

	public GameObject go;

	/// <summary>
	/// Player whose quest is shown. GetQuestInfo reassigns it from the sheet on every call, and
	/// each Display helper reads its isPlayer number as an array index and its oma counts.
	/// </summary>
	public Agent agent;

	/// <summary>
	/// Parent sheet found in Start; GetQuestInfo reads its openedByPlayer and otherAgent fields.
	/// </summary>
	public QuestSheet questSheet;

	public Image questBackground;

	public Text questTitle;

	public Text questDescription;

	public Material lineMaterial;

	public Texture lineTexture;

	/// <summary>
	/// Controls the panel's visibility through alpha: 0 hides it, 0.25 dims it and 1 shows it
	/// fully.
	/// </summary>
	public CanvasGroup canvasGroup;

	/// <summary>
	/// Header line reading the localized BigQuest label followed by the Optional label in
	/// parentheses, plus a colored player tag in multi-player modes.
	/// </summary>
	public Text optionalText;

	public Image questColorIndicator;

	public Transform questColorIndicatorTr;

	/// <summary>
	/// Set from the Endless challenge on every GetQuestInfo call before any helper runs. When true,
	/// the basic, counter and dollar run helpers and the ignore-floor run helper add nothing, so
	/// only theme and floor lines appear; DisplayRunFail does not read it.
	/// </summary>
	public bool endlessMode;

	/// <summary>
	/// Resolves every reference once. Each Find call looks for a child with exactly the given name;
	/// if it is missing Find returns null and the GetComponent call on it throws, so the child
	/// objects must keep these names.
	/// </summary>
	private void Start()
	{
		this.gc = GameController.gameController;
		this.go = base.gameObject;
		// The panel must sit directly under an object carrying QuestSheet; otherwise questSheet is
		// null and GetQuestInfo fails on its first line.
		this.questSheet = base.transform.parent.GetComponent<QuestSheet>();
		this.questBackground = base.transform.Find("QuestBackground").GetComponent<Image>();
		this.questTitle = base.transform.Find("QuestTitle").GetComponent<Text>();
		this.questDescription = base.transform.Find("QuestDescription").GetComponent<Text>();
		this.canvasGroup = base.GetComponent<CanvasGroup>();
		this.optionalText = base.transform.Find("OptionalText").GetComponent<Text>();
		this.questColorIndicator = base.transform.Find("QuestColorIndicator").GetComponent<Image>();
		this.questColorIndicatorTr = this.questColorIndicator.transform;
	}

	/// <summary>
	/// Maps the controller's levelTheme to the localized area name that labels every theme line.
	/// Values 0 to 4 select Floor1Name to Floor5Name, so levelTheme 2 looks up the Interface entry
	/// Floor3Name. Any other value returns an empty string, and a theme line then begins with just
	/// ': '.
	/// </summary>
	public string GetLevelName()
	{
		int levelTheme = this.gc.levelTheme;
		if (levelTheme == 0)
		{
			return this.gc.nameDB.GetName("Floor1Name", "Interface");
		}
		if (levelTheme == 1)
		{
			return this.gc.nameDB.GetName("Floor2Name", "Interface");
		}
		if (levelTheme == 2)
		{
			return this.gc.nameDB.GetName("Floor3Name", "Interface");
		}
		if (levelTheme == 3)
		{
			return this.gc.nameDB.GetName("Floor4Name", "Interface");
		}
		if (levelTheme != 4)
		{
			return string.Empty;
		}
		return this.gc.nameDB.GetName("Floor5Name", "Interface");
	}

	/// <summary>
	/// Rebuilds the whole panel for the current opener. The header, title and description are
	/// assigned rather than appended, so repeated calls don't stack text; the Display helpers
	/// called further down append to questDescription and rely on the assignment at the start of
	/// the non-mayor branch having reset it.
	/// </summary>
	public void GetQuestInfo()
	{
		// Refreshed first, because every check and helper below reads this agent.
		this.agent = this.questSheet.openedByPlayer;
		// The panel is filled only if the quest system allows a big quest for this agent and its
		// quest name is neither empty nor null. String == compares values and accepts null, so a
		// null name fails the last test without throwing. Otherwise the else branch at the bottom
		// only sets alpha to 0 and leaves the text fields as they were.
		if (this.gc.quests.CanHaveBigQuest(this.agent) && !(this.agent.bigQuest == string.Empty) && this.agent.bigQuest != null)
		{
			this.canvasGroup.alpha = 1f;
			// With another agent on the sheet the panel stays visible but is drawn at a quarter of
			// full opacity.
			if (this.questSheet.otherAgent != null)
			{
				this.canvasGroup.alpha = 0.25f;
			}
			// Stored in a field rather than a local because the run helpers read it later.
			if (this.gc.challenges.Contains("Endless"))
			{
				this.endlessMode = true;
			}
			else
			{
				this.endlessMode = false;
			}
			// The header is reassigned here so a player tag from an earlier call is not repeated.
			this.optionalText.text = string.Concat(new string[]
			{
				this.gc.nameDB.GetName("BigQuest", "Interface"),
				" (",
				this.gc.nameDB.GetName("Optional", "Interface"),
				")"
			});
			// In co-op or four-player mode a colored player tag is appended: isPlayer 1 to 4 use
			// cyan, lime, magenta and yellow with the P1 to P4 entries. For player 2 the header
			// ends with ' <color=lime>(' then the P2 text, closed by the line after the branches.
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				int isPlayer = this.agent.isPlayer;
				if (isPlayer != 1)
				{
					if (isPlayer != 2)
					{
						if (isPlayer != 3)
						{
							if (isPlayer == 4)
							{
								Text text = this.optionalText;
								text.text += " <color=yellow>(";
								text = this.optionalText;
								text.text += this.gc.nameDB.GetName("P4", "Interface");
							}
						}
						else
						{
							Text text = this.optionalText;
							text.text += " <color=magenta>(";
							text = this.optionalText;
							text.text += this.gc.nameDB.GetName("P3", "Interface");
						}
					}
					else
					{
						Text text = this.optionalText;
						text.text += " <color=lime>(";
						text = this.optionalText;
						text.text += this.gc.nameDB.GetName("P2", "Interface");
					}
				}
				else
				{
					Text text = this.optionalText;
					text.text += " <color=cyan>(";
					text = this.optionalText;
					text.text += this.gc.nameDB.GetName("P1", "Interface");
				}
				// Closes the parenthesis and the color tag opened by whichever branch above ran.
				this.optionalText.text += ")</color>";
			}
			// Hidden for every named quest; only the default case turns it back on. The title text
			// is still set from the Unlock entry named after the quest plus _BQ.
			this.questTitle.gameObject.SetActive(false);
			this.questTitle.text = this.gc.nameDB.GetName(this.agent.bigQuest + "_BQ", "Unlock");
			// On a level containing the mayor, the description is only a final verdict: completed
			// if this player's isPlayer number is in agentsCompletedBigQuest, failed otherwise. No
			// run, theme or floor lines are added on such a level.
			if (this.gc.loadLevel.LevelContainsMayor())
			{
				if (this.gc.sessionData.agentsCompletedBigQuest.Contains(this.agent.isPlayer))
				{
					this.questDescription.text = this.gc.nameDB.GetName("BigQuestCompletedEnd", "Interface");
				}
				else
				{
					this.questDescription.text = this.gc.nameDB.GetName("BigQuestFailedEnd", "Interface");
				}
			}
			else
			{
				// The description restarts from the Unlock entry D2_ plus quest name plus _BQ.
				// This newline and the next one leave a blank line between the quest text and the
				// progress lines.
				this.questDescription.text = this.gc.nameDB.GetName("D2_" + this.agent.bigQuest + "_BQ", "Unlock") + "\n";
				this.questDescription.text += "\n";
				// A quick game lowers the run and theme targets in the counter and dollar cases
				// below.
				bool flag = this.gc.challenges.Contains("QuickGame");
				// Floor progress for this player. A total of 0 shows a cleared floor in the cases
				// that test it, and 255, 88 or 99 pick red or unknown-total wording only in the
				// cases that test those values.
				int bigQuestObjectCount = this.agent.oma.bigQuestObjectCount;
				int bigQuestObjectCountTotal = this.agent.oma.bigQuestObjectCountTotal;
				// Run target and theme target; they stay 0 unless a counter or dollar case sets
				// them, and only those cases read them.
				int num = 0;
				int num2 = 0;
				// An exception thrown while building the text, such as an out-of-range player
				// index in the session arrays, is caught and logged. The description then keeps
				// whatever was appended before the throw.
				try
				{
					string bigQuest = this.agent.bigQuest;
					// Each case appends a run line, a theme line and a floor line, in that order.
					// Cases with fixed numeric targets pass the run and theme totals to the
					// counter or dollar helpers, which add the stored session count to this
					// floor's count. The rest call the basic helpers, which show a status word.
					switch (bigQuest)
					{
					// Standard count layout, also used by several cases below. A floor total of 0
					// shows FloorClear2 in lime; a floor the quest system reports complete shows
					// count/total in lime; otherwise count/total is plain, e.g. 2/5 followed by
					// the Neutralized word.
					case "Gangbanger":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface")
							});
						}
						break;
					// Same checks, layout and Neutralized wording as the case above.
					case "GangbangerB":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface")
							});
						}
						break;
					// Same standard layout and Neutralized wording again.
					case "MechPilot":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface")
							});
						}
						break;
					// Standard layout plus two checks placed after the completion test. An empty
					// first target or a total of 88 gives a red OutOfOptions floor line. A total
					// of 99 prints the count against ?? instead of a number, e.g. 1/?? followed by
					// Neutralized.
					case "Guard":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface"),
								"</color>"
							});
						}
						else if (this.agent.oma.bigQuestTarget1 == string.Empty || bigQuestObjectCountTotal == 88)
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new string[]
							{
								text2.text,
								"<color=red>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								this.gc.nameDB.GetName("OutOfOptions", "Interface"),
								"</color>"
							});
						}
						else if (bigQuestObjectCountTotal == 99)
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/?? ",
								this.gc.nameDB.GetName("Neutralized", "Interface")
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface")
							});
						}
						break;
					// Standard layout with spaces around the slash and the Zombified word, e.g. 3
					// / 7 Zombified.
					case "Zombie":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								" / ",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Zombified", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								" / ",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Zombified", "Interface")
							});
						}
						break;
					// Run and theme targets are 100 and 20 in a quick game, 150 and 30 otherwise.
					// The run line adds stored session points to this floor's count, so 40 stored
					// and 3 here print 43/100. The floor line compares the count with a fixed 10,
					// not with the floor total.
					case "Cop":
						if (flag)
						{
							num = 100;
							num2 = 20;
						}
						else
						{
							num = 150;
							num2 = 30;
						}
						// Both flags false: unfinished run and theme lines stay plain counts,
						// without red and without status words.
						this.DisplayCounterRunMessage(bigQuestObjectCount, num, "CopPoints", false, false);
						this.DisplayCounterThemeMessage(bigQuestObjectCount, num2, "CopPoints", false, false);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/10 ",
								this.gc.nameDB.GetName("CopPoints", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/10 ",
								this.gc.nameDB.GetName("CopPoints", "Interface")
							});
						}
						break;
					// Targets are 20 and 4 in a quick game, 30 and 6 otherwise, counted as
					// StatsKilled. With both flags set, unfinished lines are red, and a run
					// waiting for the next game or starting over shows that status instead of a
					// count. The floor line compares with a fixed 2 and stays red until the floor
					// is complete.
					case "Doctor":
						if (flag)
						{
							num = 20;
							num2 = 4;
						}
						else
						{
							num = 30;
							num2 = 6;
						}
						this.DisplayCounterRunMessage(bigQuestObjectCount, num, "StatsKilled", true, true);
						this.DisplayCounterThemeMessage(bigQuestObjectCount, num2, "StatsKilled", true, true);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/2 ",
								this.gc.nameDB.GetName("StatsKilled", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=red>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/2 ",
								this.gc.nameDB.GetName("StatsKilled", "Interface"),
								"</color>"
							});
						}
						break;
					// Targets are 15 and 3 in a quick game, 20 and 4 otherwise. The floor line
					// shows the count and the StatsKilled word with no total: lime when complete,
					// red otherwise.
					case "Bouncer":
						if (flag)
						{
							num = 15;
							num2 = 3;
						}
						else
						{
							num = 20;
							num2 = 4;
						}
						this.DisplayCounterRunMessage(bigQuestObjectCount, num, "StatsKilled", true, true);
						this.DisplayCounterThemeMessage(bigQuestObjectCount, num2, "StatsKilled", true, true);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								" ",
								this.gc.nameDB.GetName("StatsKilled", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=red>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								" ",
								this.gc.nameDB.GetName("StatsKilled", "Interface"),
								"</color>"
							});
						}
						break;
					// A custom character without the Addict trait gets run and theme lines from
					// the IgnoreFloor helpers and a red QuestFailed floor line. Any other
					// character counts Withdrawals toward 15 and 3 in a quick game or 20 and 4
					// otherwise, with a fixed floor target of 2.
					case "Businessman":
						if (this.agent.agentName == "Custom" && !this.agent.statusEffects.hasTrait("Addict"))
						{
							this.DisplayBasicRunMessageIgnoreFloor();
							this.DisplayBasicThemeMessageIgnoreFloor();
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("QuestFailed", "Interface") + "</color>";
						}
						else
						{
							if (flag)
							{
								num = 15;
								num2 = 3;
							}
							else
							{
								num = 20;
								num2 = 4;
							}
							this.DisplayCounterRunMessage(bigQuestObjectCount, num, "Withdrawals", true, true);
							this.DisplayCounterThemeMessage(bigQuestObjectCount, num2, "Withdrawals", true, true);
							if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new object[]
								{
									text2.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									bigQuestObjectCount,
									"/2 ",
									this.gc.nameDB.GetName("Withdrawals", "Interface"),
									"</color>"
								});
							}
							else
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new object[]
								{
									text2.text,
									"<color=red>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									bigQuestObjectCount,
									"/2 ",
									this.gc.nameDB.GetName("Withdrawals", "Interface"),
									"</color>"
								});
							}
						}
						break;
					// Counts ObjectsBurnt toward 30 and 6 in a quick game or 45 and 9 otherwise.
					// Unfinished lines are red, and the floor line uses a fixed target of 3.
					case "Firefighter":
						if (flag)
						{
							num = 30;
							num2 = 6;
						}
						else
						{
							num = 45;
							num2 = 9;
						}
						this.DisplayCounterRunMessage(bigQuestObjectCount, num, "ObjectsBurnt", true, true);
						this.DisplayCounterThemeMessage(bigQuestObjectCount, num2, "ObjectsBurnt", true, true);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/3 ",
								this.gc.nameDB.GetName("ObjectsBurnt", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=red>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/3 ",
								this.gc.nameDB.GetName("ObjectsBurnt", "Interface"),
								"</color>"
							});
						}
						break;
					// A floor total of 255 is handled as a failure: the two failure helpers write
					// red run and theme lines and the floor line reads OutOfOptions. Otherwise the
					// floor goal reads Kill, the agent named by bigQuestTarget2, With, the agent
					// named by bigQuestTarget1, both from the Agent category. An empty first
					// target also gives OutOfOptions.
					case "ShapeShifter":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text2 = this.questDescription;
							text2.text = string.Concat(new string[]
							{
								text2.text,
								"<color=red>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								this.gc.nameDB.GetName("OutOfOptions", "Interface"),
								"</color>"
							});
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (bigQuestObjectCountTotal == 0)
							{
								Text text2 = this.questDescription;
								text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Kill", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget2, "Agent"),
									" ",
									this.gc.nameDB.GetName("With", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color>"
								});
							}
							else if (this.agent.oma.bigQuestTarget1 == string.Empty)
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=red>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("OutOfOptions", "Interface"),
									"</color>"
								});
							}
							else
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Kill", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget2, "Agent"),
									"</color> ",
									this.gc.nameDB.GetName("With", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color>"
								});
							}
						}
						break;
					// No counts here: the floor line says InstalledMalware when complete and
					// InstallMalware otherwise. The 255 total is tested only after the basic
					// helpers and the completion check, and it gives the red NoComputersLeft text.
					case "Hacker":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("InstalledMalware", "Interface") + "</color>";
						}
						else if (bigQuestObjectCountTotal == 255)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=red>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("NoComputersLeft", "Interface") + "</color>";
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("InstallMalware", "Interface");
						}
						break;
					// No zero-total check, so the floor line always shows count/total with the
					// Slain word. The unfinished branch appends piece by piece; its text matches
					// the uncolored Concat form used in other cases.
					case "Werewolf":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Slain", "Interface"),
								"</color>"
							});
						}
						else
						{
							this.questDescription.text += this.gc.nameDB.GetName("Floor", "Interface");
							this.questDescription.text += ": ";
							this.questDescription.text += bigQuestObjectCount;
							this.questDescription.text += "/";
							this.questDescription.text += bigQuestObjectCountTotal;
							this.questDescription.text += " ";
							this.questDescription.text += this.gc.nameDB.GetName("Slain", "Interface");
						}
						break;
					// Same shape as the Werewolf case, with the Destroyed word and no zero-total
					// check.
					case "Demolitionist":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Destroyed", "Interface"),
								"</color>"
							});
						}
						else
						{
							this.questDescription.text += this.gc.nameDB.GetName("Floor", "Interface");
							this.questDescription.text += ": ";
							this.questDescription.text += bigQuestObjectCount;
							this.questDescription.text += "/";
							this.questDescription.text += bigQuestObjectCountTotal;
							this.questDescription.text += " ";
							this.questDescription.text += this.gc.nameDB.GetName("Destroyed", "Interface");
						}
						break;
					// Same shape again, counting DrinksServed.
					case "Bartender":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("DrinksServed", "Interface"),
								"</color>"
							});
						}
						else
						{
							this.questDescription.text += this.gc.nameDB.GetName("Floor", "Interface");
							this.questDescription.text += ": ";
							this.questDescription.text += bigQuestObjectCount;
							this.questDescription.text += "/";
							this.questDescription.text += bigQuestObjectCountTotal;
							this.questDescription.text += " ";
							this.questDescription.text += this.gc.nameDB.GetName("DrinksServed", "Interface");
						}
						break;
					// Standard layout with the Freed word.
					case "Gorilla":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Freed", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Freed", "Interface")
							});
						}
						break;
					// Standard layout with the Robbed word.
					case "Thief":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Robbed", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Robbed", "Interface")
							});
						}
						break;
					// Failure handling matches ShapeShifter, but with one target: the goal asks to
					// defeat the agent named by bigQuestTarget1, shown in yellow until complete.
					// An empty target gives OutOfOptions.
					case "Wrestler":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text2 = this.questDescription;
							text2.text = string.Concat(new string[]
							{
								text2.text,
								"<color=red>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								this.gc.nameDB.GetName("OutOfOptions", "Interface"),
								"</color>"
							});
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (bigQuestObjectCountTotal == 0)
							{
								Text text2 = this.questDescription;
								text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Defeat", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color>"
								});
							}
							else if (this.agent.oma.bigQuestTarget1 == string.Empty)
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=red>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("OutOfOptions", "Interface"),
									"</color>"
								});
							}
							else
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Defeat", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color> "
								});
							}
						}
						break;
					// The target is an object type from bigQuestTarget1, read from the Object
					// category and followed by count/total, e.g. Destroy, then the yellow object
					// name, then 2/4. This floor line carries its own trailing newline.
					case "Athlete":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								this.gc.nameDB.GetName("Destroy", "Interface"),
								" ",
								this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Object"),
								" ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								"\n</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								this.gc.nameDB.GetName("Destroy", "Interface"),
								" <color=yellow>",
								this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Object"),
								"</color> ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								"\n"
							});
						}
						break;
					// The zero-total test sits inside the completed branch, so FloorClear2 appears
					// only when the quest system also reports the floor complete. With a total of
					// 0 and an unfinished floor, the plain line prints the count against 0.
					case "Comedian":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							if (bigQuestObjectCountTotal == 0)
							{
								Text text2 = this.questDescription;
								text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new object[]
								{
									text2.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									bigQuestObjectCount,
									" / ",
									bigQuestObjectCountTotal,
									" ",
									this.gc.nameDB.GetName("Entertained", "Interface"),
									"</color>"
								});
							}
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								" / ",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Entertained", "Interface")
							});
						}
						break;
					// A total of 255 is handled as in ShapeShifter, and there is no zero-total
					// check. The unfinished goal names the yellow target from bigQuestTarget1 and
					// then appends the EnslaveBringEntrance text.
					case "Slavemaster":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text2 = this.questDescription;
							text2.text = string.Concat(new string[]
							{
								text2.text,
								"<color=red>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								this.gc.nameDB.GetName("OutOfOptions", "Interface"),
								"</color>"
							});
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Enslaved", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color>"
								});
							}
							else if (this.agent.oma.bigQuestTarget1 == string.Empty)
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=red>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("OutOfOptions", "Interface"),
									"</color>"
								});
							}
							else
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Enslave", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color> ",
									this.gc.nameDB.GetName("EnslaveBringEntrance", "Interface")
								});
							}
						}
						break;
					// Standard layout with the Destroyed word.
					case "Soldier":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Destroyed", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Destroyed", "Interface")
							});
						}
						break;
					// Standard layout with the PartsCollected word.
					case "Alien":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("PartsCollected", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("PartsCollected", "Interface")
							});
						}
						break;
					// Standard layout with the Deactivated word.
					case "RobotPlayer":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Deactivated", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Deactivated", "Interface")
							});
						}
						break;
					// The floor line depends on the ManyWerewolf challenge. With it, the standard
					// layout counts StatsKilled. Without it, a total of 0 still shows FloorClear2,
					// and otherwise there is a single goal: KillWerewolf, then KilledWerewolf in
					// lime once complete.
					case "Vampire":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (this.gc.challenges.Contains("ManyWerewolf"))
						{
							if (bigQuestObjectCountTotal == 0)
							{
								Text text2 = this.questDescription;
								text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new object[]
								{
									text2.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									bigQuestObjectCount,
									"/",
									bigQuestObjectCountTotal,
									" ",
									this.gc.nameDB.GetName("StatsKilled", "Interface"),
									"</color>"
								});
							}
							else
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new object[]
								{
									text2.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									bigQuestObjectCount,
									"/",
									bigQuestObjectCountTotal,
									" ",
									this.gc.nameDB.GetName("StatsKilled", "Interface")
								});
							}
						}
						else if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("KilledWerewolf", "Interface") + "</color>";
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + this.gc.nameDB.GetName("Floor", "Interface") + ": " + this.gc.nameDB.GetName("KillWerewolf", "Interface");
						}
						break;
					// Money goal: run and theme targets are 500 and 100 dollars in a quick game,
					// 750 and 150 otherwise, and the floor line compares the count with a fixed
					// $50. With flags false the unfinished run is plain, e.g. 300 stored plus 20
					// here prints $320/$750.
					case "Hobo":
						if (flag)
						{
							num = 500;
							num2 = 100;
						}
						else
						{
							num = 750;
							num2 = 150;
						}
						this.DisplayDollarRunMessage(bigQuestObjectCount, num, false, false);
						this.DisplayDollarThemeMessage(bigQuestObjectCount, num2, false, false);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": $",
								bigQuestObjectCount,
								"/$50</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": $",
								bigQuestObjectCount,
								"/$50"
							});
						}
						break;
					// In area theme 2 the theme target is smaller: 4 instead of 6 in a quick game,
					// 6 instead of 9 otherwise. The run target is 28 or 42. Unlike Cop or Courier,
					// the floor line uses the real floor total.
					case "Mafia":
						if (flag)
						{
							num = 28;
							if (this.gc.levelTheme == 2)
							{
								num2 = 4;
							}
							else
							{
								num2 = 6;
							}
						}
						else
						{
							num = 42;
							if (this.gc.levelTheme == 2)
							{
								num2 = 6;
							}
							else
							{
								num2 = 9;
							}
						}
						this.DisplayCounterRunMessage(bigQuestObjectCount, num, "ShakenDown", false, false);
						this.DisplayCounterThemeMessage(bigQuestObjectCount, num2, "ShakenDown", false, false);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("ShakenDown", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("ShakenDown", "Interface")
							});
						}
						break;
					// Counts Delivered toward 40 and 8 in a quick game or 60 and 12 otherwise. The
					// floor line compares with a fixed 4.
					case "Courier":
						if (flag)
						{
							num = 40;
							num2 = 8;
						}
						else
						{
							num = 60;
							num2 = 12;
						}
						this.DisplayCounterRunMessage(bigQuestObjectCount, num, "Delivered", false, false);
						this.DisplayCounterThemeMessage(bigQuestObjectCount, num2, "Delivered", false, false);
						if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/4 ",
								this.gc.nameDB.GetName("Delivered", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/4 ",
								this.gc.nameDB.GetName("Delivered", "Interface")
							});
						}
						break;
					// A total of 255 is handled as in ShapeShifter. The goal names the agent from
					// bigQuestTarget1 after the CannibalEat text; there is no empty-target check
					// here.
					case "Cannibal":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text2 = this.questDescription;
							text2.text = string.Concat(new string[]
							{
								text2.text,
								"<color=red>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								this.gc.nameDB.GetName("OutOfOptions", "Interface"),
								"</color>"
							});
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (bigQuestObjectCountTotal == 0)
							{
								Text text2 = this.questDescription;
								text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("CannibalEat", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color>"
								});
							}
							else
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("CannibalEat", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color> "
								});
							}
						}
						break;
					// A total of 255 is handled as in ShapeShifter. The target is read from the
					// Item category after the Sell text, and an empty target gives OutOfOptions.
					case "Shopkeeper":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text2 = this.questDescription;
							text2.text = string.Concat(new string[]
							{
								text2.text,
								"<color=red>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								this.gc.nameDB.GetName("OutOfOptions", "Interface"),
								"</color>"
							});
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Sell", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Item"),
									"</color>"
								});
							}
							else if (this.agent.oma.bigQuestTarget1 == string.Empty)
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=red>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("OutOfOptions", "Interface"),
									"</color>"
								});
							}
							else
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Sell", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Item"),
									"</color> "
								});
							}
						}
						break;
					// Standard layout with the Neutralized word.
					case "Assassin":
						this.DisplayBasicRunMessage();
						this.DisplayBasicThemeMessage();
						if (bigQuestObjectCountTotal == 0)
						{
							Text text2 = this.questDescription;
							text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
						}
						else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								"<color=lime>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface"),
								"</color>"
							});
						}
						else
						{
							Text text2 = this.questDescription;
							text2.text = string.Concat(new object[]
							{
								text2.text,
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								bigQuestObjectCount,
								"/",
								bigQuestObjectCountTotal,
								" ",
								this.gc.nameDB.GetName("Neutralized", "Interface")
							});
						}
						break;
					// A total of 255 is handled as in ShapeShifter. The goal joins the agent named
					// by bigQuestTarget1 with the status effect named by bigQuestTarget2, read
					// from the Agent and StatusEffect categories, both yellow until complete.
					case "Scientist":
						if (bigQuestObjectCountTotal == 255)
						{
							this.DisplayRunFail();
							this.DisplayThemeFail();
							Text text2 = this.questDescription;
							text2.text = string.Concat(new string[]
							{
								text2.text,
								"<color=red>",
								this.gc.nameDB.GetName("Floor", "Interface"),
								": ",
								this.gc.nameDB.GetName("OutOfOptions", "Interface"),
								"</color>"
							});
						}
						else
						{
							this.DisplayBasicRunMessage();
							this.DisplayBasicThemeMessage();
							if (bigQuestObjectCountTotal == 0)
							{
								Text text2 = this.questDescription;
								text2.text = text2.text + "<color=lime>" + this.gc.nameDB.GetName("FloorClear2", "Interface") + "</color>";
							}
							else if (this.gc.quests.CheckIfBigQuestCompleteFloor(this.agent))
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=lime>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Research", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									" ",
									this.gc.nameDB.GetName("InfectedWith", "Interface"),
									" ",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget2, "StatusEffect"),
									"</color>"
								});
							}
							else if (this.agent.oma.bigQuestTarget1 == string.Empty)
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									"<color=red>",
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("OutOfOptions", "Interface"),
									"</color>"
								});
							}
							else
							{
								Text text2 = this.questDescription;
								text2.text = string.Concat(new string[]
								{
									text2.text,
									this.gc.nameDB.GetName("Floor", "Interface"),
									": ",
									this.gc.nameDB.GetName("Research", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget1, "Agent"),
									"</color> ",
									this.gc.nameDB.GetName("InfectedWith", "Interface"),
									" <color=yellow>",
									this.gc.nameDB.GetName(this.agent.oma.bigQuestTarget2, "StatusEffect"),
									"</color>"
								});
							}
						}
						break;
					// A quest name with no case shows the title object but blanks both the title
					// set earlier and the description, then logs the agent and quest name.
					default:
						this.questTitle.gameObject.SetActive(true);
						this.questTitle.text = string.Empty;
						this.questDescription.text = string.Empty;
						UnityEngine.Debug.Log("ComingSoon? " + this.agent + " - " + this.agent.bigQuest);
						break;
					}
				}
				catch
				{
					UnityEngine.Debug.LogError("Error getting BigQuest info");
				}
			}
		}
		else
		{
			// Only hidden: the text fields keep whatever an earlier call wrote.
			this.canvasGroup.alpha = 0f;
		}
	}

	/// <summary>
	/// Red run line for cases whose floor total of 255 is handled as a failure. A run status of
	/// QuestWaitForNextGame or QuestStartFromBeginning is shown under its own name, any other as
	/// QuestFailed. This helper does not read endlessMode, so the line also appears in endless
	/// games.
	/// </summary>
	public void DisplayRunFail()
	{
		// The status string from the session data is passed straight to GetName as the Interface
		// key, so the text shown is that status's localized entry.
		if (this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestWaitForNextGame" || this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestStartFromBeginning")
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=red>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": ",
				this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1], "Interface"),
				"\n</color>"
			});
		}
		else
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=red>",
				this.gc.nameDB.GetName("CurrentRun", "Interface"),
				": ",
				this.gc.nameDB.GetName("QuestFailed", "Interface"),
				"\n</color>"
			});
		}
	}

	/// <summary>
	/// Theme version of the failure line, labelled with GetLevelName: QuestWaitForNextArea is shown
	/// under its own name, any other status as QuestFailed.
	/// </summary>
	public void DisplayThemeFail()
	{
		if (this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1] == "QuestWaitForNextArea")
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=red>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1], "Interface"),
				"\n</color>"
			});
		}
		else
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=red>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName("QuestFailed", "Interface"),
				"\n</color>"
			});
		}
	}

	/// <summary>
	/// Run line for quests without numeric targets, written only outside endless mode. Checks go in
	/// priority order: a completed run wins; then a failed, waiting or start-over status is shown
	/// red by its own name; then a floor total of 255 forces red QuestFailed; otherwise the current
	/// status name is shown uncolored.
	/// </summary>
	public void DisplayBasicRunMessage()
	{
		if (!this.endlessMode)
		{
			if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, false))
			{
				Text text = this.questDescription;
				text.text = string.Concat(new string[]
				{
					text.text,
					"<color=lime>",
					this.gc.nameDB.GetName("CurrentRun", "Interface"),
					": ",
					this.gc.nameDB.GetName("QuestCompleted", "Interface"),
					"\n</color>"
				});
			}
			else if (this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestFailed" || this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestWaitForNextGame" || this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestStartFromBeginning")
			{
				Text text = this.questDescription;
				text.text = string.Concat(new string[]
				{
					text.text,
					"<color=red>",
					this.gc.nameDB.GetName("CurrentRun", "Interface"),
					": ",
					this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1], "Interface"),
					"\n</color>"
				});
			}
			else if (this.agent.oma.bigQuestObjectCountTotal == 255)
			{
				// Reached only when the run is neither complete nor in a red status; a 255 floor
				// total still forces the failed wording.
				Text text = this.questDescription;
				text.text = string.Concat(new string[]
				{
					text.text,
					"<color=red>",
					this.gc.nameDB.GetName("CurrentRun", "Interface"),
					": ",
					this.gc.nameDB.GetName("QuestFailed", "Interface"),
					"\n</color>"
				});
			}
			else
			{
				// Uncolored status line: whatever status the session holds for this player is
				// looked up and shown by its own name.
				Text text = this.questDescription;
				text.text = string.Concat(new string[]
				{
					text.text,
					this.gc.nameDB.GetName("CurrentRun", "Interface"),
					": ",
					this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1], "Interface"),
					"\n"
				});
			}
		}
	}

	/// <summary>
	/// The same priority order for the area, using bigQuestStatusTheme. Only QuestFailed and
	/// QuestWaitForNextArea count as red statuses. This helper does not read endlessMode, so in
	/// endless games its line comes first after the description.
	/// </summary>
	public void DisplayBasicThemeMessage()
	{
		if (this.gc.quests.CheckIfBigQuestCompleteTheme(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=lime>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName("QuestCompleted", "Interface"),
				"\n</color>"
			});
		}
		else if (this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1] == "QuestFailed" || this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1] == "QuestWaitForNextArea")
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=red>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1], "Interface"),
				"\n</color>"
			});
		}
		else if (this.agent.oma.bigQuestObjectCountTotal == 255)
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=red>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName("QuestFailed", "Interface"),
				"\n</color>"
			});
		}
		else
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1], "Interface"),
				"\n"
			});
		}
	}

	/// <summary>
	/// Run line that skips the status arrays and the 255 check. A true result from
	/// CheckIfBigQuestCompleteRun with false means completed; otherwise a true result from the call
	/// with true means in progress; otherwise failed. Nothing is written in endless mode.
	/// </summary>
	public void DisplayBasicRunMessageIgnoreFloor()
	{
		if (!this.endlessMode)
		{
			if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, false))
			{
				Text text = this.questDescription;
				text.text = string.Concat(new string[]
				{
					text.text,
					"<color=lime>",
					this.gc.nameDB.GetName("CurrentRun", "Interface"),
					": ",
					this.gc.nameDB.GetName("QuestCompleted", "Interface"),
					"</color>\n"
				});
			}
			else if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, true))
			{
				Text text = this.questDescription;
				text.text = text.text + this.gc.nameDB.GetName("CurrentRun", "Interface") + ": " + this.gc.nameDB.GetName("QuestInProgress", "Interface") + "\n";
			}
			else
			{
				Text text = this.questDescription;
				text.text = string.Concat(new string[]
				{
					text.text,
					"<color=red>",
					this.gc.nameDB.GetName("CurrentRun", "Interface"),
					": ",
					this.gc.nameDB.GetName("QuestFailed", "Interface"),
					"\n</color>"
				});
			}
		}
	}

	/// <summary>
	/// Uses the same two run checks as the run variant rather than a theme check, so when both
	/// lines are shown they report the same state; only the label, from GetLevelName, differs.
	/// </summary>
	public void DisplayBasicThemeMessageIgnoreFloor()
	{
		if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=lime>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName("QuestCompleted", "Interface"),
				"</color>\n"
			});
		}
		else if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, true))
		{
			Text text = this.questDescription;
			text.text = text.text + this.GetLevelName() + ": " + this.gc.nameDB.GetName("QuestInProgress", "Interface") + "\n";
		}
		else
		{
			Text text = this.questDescription;
			text.text = string.Concat(new string[]
			{
				text.text,
				"<color=red>",
				this.GetLevelName(),
				": ",
				this.gc.nameDB.GetName("QuestFailed", "Interface"),
				"\n</color>"
			});
		}
	}

	/// <summary>
	/// Run line for counted quests, written only outside endless mode. The value shown is this
	/// player's stored bigQuestCountGame plus objectCount from the current floor, against myTotal
	/// and labelled with the pointsType entry. A completed run is lime. useRed makes an unfinished
	/// line red, and only with useRed does useWaitForNextGame swap the count for a waiting or
	/// start-over status.
	/// </summary>
	public void DisplayCounterRunMessage(int objectCount, int myTotal, string pointsType, bool useRed, bool useWaitForNextGame)
	{
		if (!this.endlessMode)
		{
			if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, false))
			{
				Text text = this.questDescription;
				text.text = string.Concat(new object[]
				{
					text.text,
					"<color=lime>",
					this.gc.nameDB.GetName("CurrentRun", "Interface"),
					": ",
					this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
					"/",
					myTotal,
					" ",
					this.gc.nameDB.GetName(pointsType, "Interface"),
					"</color>\n"
				});
			}
			else if (useRed)
			{
				// The status wording replaces the count only when the caller asked for it and the
				// run is waiting for the next game or starting over.
				if (useWaitForNextGame && (this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestWaitForNextGame" || this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestStartFromBeginning"))
				{
					Text text = this.questDescription;
					text.text = string.Concat(new string[]
					{
						text.text,
						"<color=red>",
						this.gc.nameDB.GetName("CurrentRun", "Interface"),
						": ",
						this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1], "Interface"),
						"\n</color>"
					});
				}
				else
				{
					// Red count, e.g. stored 12 plus 2 on this floor against 20 prints 14/20
					// followed by the StatsKilled word.
					Text text = this.questDescription;
					text.text = string.Concat(new object[]
					{
						text.text,
						"<color=red>",
						this.gc.nameDB.GetName("CurrentRun", "Interface"),
						": ",
						this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
						"/",
						myTotal,
						" ",
						this.gc.nameDB.GetName(pointsType, "Interface"),
						"</color>\n"
					});
				}
			}
			else
			{
				// Uncolored branch for callers passing useRed false, such as Cop, Mafia and
				// Courier; e.g. stored 25 plus 3 against 42 prints 28/42 followed by the
				// ShakenDown word.
				Text text = this.questDescription;
				text.text = string.Concat(new object[]
				{
					text.text,
					this.gc.nameDB.GetName("CurrentRun", "Interface"),
					": ",
					this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
					"/",
					myTotal,
					" ",
					this.gc.nameDB.GetName(pointsType, "Interface"),
					"\n"
				});
			}
		}
	}

	/// <summary>
	/// Area version of the counter line, reading bigQuestCountTheme and labelled by GetLevelName.
	/// It does not read endlessMode. The waiting check tests only QuestWaitForNextArea and shows
	/// that fixed key.
	/// </summary>
	public void DisplayCounterThemeMessage(int objectCount, int myTotal, string pointsType, bool useRed, bool useWaitForNextTheme)
	{
		if (this.gc.quests.CheckIfBigQuestCompleteTheme(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new object[]
			{
				text.text,
				"<color=lime>",
				this.GetLevelName(),
				": ",
				this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
				"/",
				myTotal,
				" ",
				this.gc.nameDB.GetName(pointsType, "Interface"),
				"</color>\n"
			});
		}
		else if (useRed)
		{
			if (useWaitForNextTheme && this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1] == "QuestWaitForNextArea")
			{
				Text text = this.questDescription;
				text.text = string.Concat(new string[]
				{
					text.text,
					"<color=red>",
					this.GetLevelName(),
					": ",
					this.gc.nameDB.GetName("QuestWaitForNextArea", "Interface"),
					"\n</color>"
				});
			}
			else
			{
				Text text = this.questDescription;
				text.text = string.Concat(new object[]
				{
					text.text,
					"<color=red>",
					this.GetLevelName(),
					": ",
					this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
					"/",
					myTotal,
					" ",
					this.gc.nameDB.GetName(pointsType, "Interface"),
					"</color>\n"
				});
			}
		}
		else
		{
			Text text = this.questDescription;
			text.text = string.Concat(new object[]
			{
				text.text,
				this.GetLevelName(),
				": ",
				this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
				"/",
				myTotal,
				" ",
				this.gc.nameDB.GetName(pointsType, "Interface"),
				"\n"
			});
		}
	}

	/// <summary>
	/// Like the counter run line but formatted as money, with a dollar sign before both numbers and
	/// no label word. It writes nothing in endless mode, and the only caller here, the Hobo case,
	/// passes false for both flags, so its unfinished run is uncolored.
	/// </summary>
	public void DisplayDollarRunMessage(int objectCount, int myTotal, bool useRed, bool useWaitForNextGame)
	{
		if (!this.endlessMode)
		{
			if (this.gc.quests.CheckIfBigQuestCompleteRun(this.agent, false))
			{
				Text text = this.questDescription;
				text.text = string.Concat(new object[]
				{
					text.text,
					"<color=lime>",
					this.gc.nameDB.GetName("CurrentRun", "Interface"),
					": $",
					this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
					"/$",
					myTotal,
					"</color>\n"
				});
			}
			else if (useRed)
			{
				if (useWaitForNextGame && (this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestWaitForNextGame" || this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1] == "QuestStartFromBeginning"))
				{
					Text text = this.questDescription;
					text.text = string.Concat(new string[]
					{
						text.text,
						"<color=red>",
						this.gc.nameDB.GetName("CurrentRun", "Interface"),
						": ",
						this.gc.nameDB.GetName(this.gc.sessionData.bigQuestStatusGame[this.agent.isPlayer - 1], "Interface"),
						"\n</color>"
					});
				}
				else
				{
					Text text = this.questDescription;
					text.text = string.Concat(new object[]
					{
						text.text,
						"<color=red>",
						this.gc.nameDB.GetName("CurrentRun", "Interface"),
						": $",
						this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
						"/$",
						myTotal,
						"</color>\n"
					});
				}
			}
			else
			{
				Text text = this.questDescription;
				text.text = string.Concat(new object[]
				{
					text.text,
					this.gc.nameDB.GetName("CurrentRun", "Interface"),
					": $",
					this.gc.sessionData.bigQuestCountGame[this.agent.isPlayer - 1] + objectCount,
					"/$",
					myTotal,
					"\n"
				});
			}
		}
	}

	/// <summary>
	/// Area version of the money line, reading bigQuestCountTheme and labelled by GetLevelName;
	/// e.g. 80 stored plus 15 on the floor against 150 prints $95/$150.
	/// </summary>
	public void DisplayDollarThemeMessage(int objectCount, int myTotal, bool useRed, bool useWaitForNextTheme)
	{
		if (this.gc.quests.CheckIfBigQuestCompleteTheme(this.agent, false))
		{
			Text text = this.questDescription;
			text.text = string.Concat(new object[]
			{
				text.text,
				"<color=lime>",
				this.GetLevelName(),
				": $",
				this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
				"/$",
				myTotal,
				"</color>\n"
			});
		}
		else if (useRed)
		{
			if (useWaitForNextTheme && this.gc.sessionData.bigQuestStatusTheme[this.agent.isPlayer - 1] == "QuestWaitForNextArea")
			{
				Text text = this.questDescription;
				text.text = string.Concat(new string[]
				{
					text.text,
					"<color=red>",
					this.GetLevelName(),
					": ",
					this.gc.nameDB.GetName("QuestWaitForNextArea", "Interface"),
					"\n</color>"
				});
			}
			else
			{
				Text text = this.questDescription;
				text.text = string.Concat(new object[]
				{
					text.text,
					"<color=red>",
					this.GetLevelName(),
					": $",
					this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
					"/$",
					myTotal,
					"</color>\n"
				});
			}
		}
		else
		{
			Text text = this.questDescription;
			text.text = string.Concat(new object[]
			{
				text.text,
				this.GetLevelName(),
				": $",
				this.gc.sessionData.bigQuestCountTheme[this.agent.isPlayer - 1] + objectCount,
				"/$",
				myTotal,
				"\n"
			});
		}
	}

	/// <summary>
	/// Does nothing each frame; within this class the text changes only when GetQuestInfo runs.
	/// </summary>
	private void Update()
	{
	}
}
