/*
 * Builds the contents of the editor's scrolling "load" menu: the Create…List methods fill fixed
 * lists of internal names and hand them to OpenObjectLoad, which turns each name into a ButtonData
 * entry. OpenObjectLoad reads the shared scrollingMenuType field to choose how each entry's
 * visible text is looked up through gc.nameDB, and which entry is marked as the current choice by
 * comparing it with editor fields such as curLevelMusic or curLevelTheme. The entries end up in
 * the shared buttonsDataLoad list, which is reordered, renumbered and then handed to
 * scrollerControllerLoad for display. Each list builder calls ActivateLoadMenu, sets
 * numButtonsLoad, passes its lists to OpenObjectLoad and then starts the SetScrollBarPlacement
 * coroutine. The CreateLevelFeatureList… methods only return per-theme subsets of the names in the
 * full level feature list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;
using Object = System.Object;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
	//Creates a scrolling menu based on a list of strings
	public void OpenObjectLoad(List<string> dataList, List<string> dataList2, List<string> dataList3)
	{
		//If the menu can't fit all the buttons, turn the scrollbar on
		if (dataList.Count + dataList2.Count + dataList3.Count <= 16)
		{
			// Sixteen rows fit without scrolling. With list sizes 4, 10 and 0, the total of 14
			// hides the bar; with 2, 53 and 0, the total of 55 shows it.
			scrollBarLoad.gameObject.SetActive(false);
		}
		else
		{
			scrollBarLoad.gameObject.SetActive(true);
		}

		//Deactivate any data left over from the previous menu
		foreach (ButtonData item in buttonsDataLoad)
		{
			if (item != null)
			{
				item.isActive = false;
			}

			// Entries from the previous menu are put back to their plain, unselected look and made
			// inactive before the list drops them.
			item.scrollingHighlighted = false;
			item.scrollingHighlighted2 = false;
			item.scrollingHighlighted3 = false;

			item.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
			item.interactable = true;
		}

		// From here on, buttonsDataLoad only collects entries from the first list; the other two
		// groups wait in temporary lists until the ordering step below.
		buttonsDataLoad.Clear();

		// tempList receives the entries built from dataList2, and tempList2 receives those built
		// from dataList3.
		List<ButtonData> tempList = new List<ButtonData>();
		List<ButtonData> tempList2 = new List<ButtonData>();

		//Set the size of the scrollable area
		float height = (dataList.Count + dataList2.Count + dataList3.Count) * 46;
		// Each entry takes 46 units of height. For example, 55 entries give a content height of 55
		// * 46 = 2530, while the current width is kept.
		RectTransform rt = contentLoad.GetComponent<RectTransform>();
		rt.sizeDelta = new Vector2(rt.rect.width, height);

		//Reset the scrolling bar
		scrollBarLoad.value = 1f;
		StartCoroutine(MakeButtonsVisible2());

		//Iterate through all the data
		for (int i = 0; i < dataList.Count + dataList2.Count + dataList3.Count; i++)
		{
			// Every new entry starts active, is tied to the player agent, and has its text
			// auto-fitted to the button.
			ButtonData newData = new ButtonData();
			newData.isActive = true;
			newData.agent = gc.playerAgent;

			newData.resizeTextForBestFit = true;

			string effectiveName = "";

			// The index walks the three lists as one sequence. With sizes 4, 10 and 2, indices 0–3
			// read dataList into buttonsDataLoad, 4–13 read dataList2[i - 4] into tempList, and
			// 14–15 read dataList3[i - 14] into tempList2.
			if (i >= dataList.Count + dataList2.Count)
			{
				effectiveName = dataList3[i - dataList.Count - dataList2.Count];
				tempList2.Add(newData);
			}
			else if (i >= dataList.Count)
			{
				effectiveName = dataList2[i - dataList.Count];
				tempList.Add(newData);
			}
			else
			{
				effectiveName = dataList[i];
				buttonsDataLoad.Add(newData);
			}

			// scrollingButtonType keeps the raw name from the list, which the selection checks
			// below compare against. buttonText starts as the same raw name and stays that way for
			// any menu type the switch does not handle.
			newData.scrollingButtonType = effectiveName;
			newData.buttonText = newData.scrollingButtonType;

			// Every entry starts unselected. Only the settings-style cases below, such as
			// mutators, characters, disasters, music, difficulty, the Yes/No toggles, level
			// features, themes and chunk special type, turn the highlight on and swap in the
			// selected sprite when the entry matches the current editor value.
			newData.scrollingHighlighted = false;
			newData.scrollingHighlighted2 = false;
			newData.scrollingHighlighted3 = false;
			// In most cases the name is looked up with gc.nameDB.GetName in a category such as
			// "Object", "Agent", "Item" or "Interface". If the result contains "E_", the raw key
			// is shown instead. LoadLevelFeatures tries Object, then Agent, then Item, then falls
			// back to the raw key; LoadChunkDescription tries Object, then Interface, then the raw
			// key.
			newData.highlightedSprite = gc.mainGUI.characterCreationScript.solidObjectButton;
			// For campaign mutators, a key containing "NoD_" has every "NoD_" removed by
			// Regex.Replace. The key "NoD_X" is then shown as the "Remove" text, " - ", and the
			// text for "LevelFeelingX_Name". Disasters other than "None" are looked up as
			// "LevelFeeling" + key + "_Name".
			newData.interactable = true;

			// LoadMusic labels entries by position, not by key. Index 0 gets "HomeBase", indices
			// 1–15 get Floor1Name through Floor5Name with " 1"/" 2"/" 3" (for example, index 5
			// gives Floor2Name + " 2"), and index 16 gets Floor6Name. Any other index keeps the
			// raw key. For characters, disasters and music, an empty current value selects the
			// "PlayerChooses" or "None" entry.
			newData.scrollingHighlighted = false;

			//Depending on what the type of the menu, the list data is set to different types of data
			switch (scrollingMenuType)
			{
				//Walls
				case "LoadWall": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Object"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//Floors
				case "LoadFloor": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Object"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//Agents
				case "LoadAgent": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Agent"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//Items
				case "LoadItem": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Item"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//Objects
				case "LoadObject": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Object"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//Lights
				case "LoadLight": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Object"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//Goals
				case "LoadGoal": if (newData.scrollingButtonType == "None") { newData.buttonText = gc.nameDB.GetName("GameChooses", "Interface"); } else { newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); } if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//Directions
				case "LoadDirection": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars Door
				case "LoadExtraVarsDoor": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars FlameGrate
				case "LoadExtraVarsFlameGrate": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars LaserEmitter
				case "LoadExtraVarsLaserEmitter": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars Elevator
				case "LoadExtraVarsElevator": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars StringChest
				case "LoadExtraVarsStringChest": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Item"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars String2Chest
				case "LoadExtraVarsString2Chest": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Item"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars String3Chest
				case "LoadExtraVarsString3Chest": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Item"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars StringAgentItems
				case "LoadExtraVarsStringAgentItems": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Item"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars StringAgentItems2
				case "LoadExtraVarsStringAgentItems2": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Item"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars StringAgentItems3
				case "LoadExtraVarsStringAgentItems3": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Item"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//ExtraVars ProtectsProperty
				case "LoadProtectsProperty": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
				//Mutators (Level)
				case "LoadMutatorsLevel": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Unlock"); if (curLevelMutators.Contains(newData.scrollingButtonType)) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//Mutators (Campaign)
				case "LoadMutatorsCampaign": if (newData.scrollingButtonType.Contains("NoD_")) { string removeD = Regex.Replace(newData.scrollingButtonType, "NoD_", ""); newData.buttonText = gc.nameDB.GetName("Remove", "Interface") + " - " + gc.nameDB.GetName("LevelFeeling" + removeD + "_Name", "Interface"); } else { newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Unlock"); } if (curCampaignMutatorList.Contains(newData.scrollingButtonType)) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//Characters (Campaign)
				case "LoadCharactersCampaign": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Agent"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } if (curCampaignCharacter == newData.scrollingButtonType || (curCampaignCharacter == "" && newData.scrollingButtonType == "PlayerChooses")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//Characters (Campaign)
				case "LoadCharactersCampaign2": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Agent"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } if (curCampaignCharacter2 == newData.scrollingButtonType || (curCampaignCharacter2 == "" && newData.scrollingButtonType == "PlayerChooses")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//Characters (Campaign)
				case "LoadCharactersCampaign3": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Agent"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } if (curCampaignCharacter3 == newData.scrollingButtonType || (curCampaignCharacter3 == "" && newData.scrollingButtonType == "PlayerChooses")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//Characters (Campaign)
				case "LoadCharactersCampaign4": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Agent"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } if (curCampaignCharacter4 == newData.scrollingButtonType || (curCampaignCharacter4 == "" && newData.scrollingButtonType == "PlayerChooses")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//Characters (Testing)
				case "LoadCharactersTesting": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Agent"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } if (testingCharacter == newData.scrollingButtonType || (testingCharacter == "" && newData.scrollingButtonType == "None")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//Disasters
				case "LoadDisasters": if (newData.scrollingButtonType == "None") { newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); } else { newData.buttonText = gc.nameDB.GetName("LevelFeeling" + newData.scrollingButtonType + "_Name", "Interface"); } if (curLevelDisaster == newData.scrollingButtonType || (curLevelDisaster == "" && newData.scrollingButtonType == "None")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//Music
				case "LoadMusic": switch (i) { case 0: newData.buttonText = gc.nameDB.GetName("HomeBase", "Interface"); break; case 1: newData.buttonText = gc.nameDB.GetName("Floor1Name", "Interface") + " 1"; break; case 2: newData.buttonText = gc.nameDB.GetName("Floor1Name", "Interface") + " 2"; break; case 3: newData.buttonText = gc.nameDB.GetName("Floor1Name", "Interface") + " 3"; break; case 4: newData.buttonText = gc.nameDB.GetName("Floor2Name", "Interface") + " 1"; break; case 5: newData.buttonText = gc.nameDB.GetName("Floor2Name", "Interface") + " 2"; break; case 6: newData.buttonText = gc.nameDB.GetName("Floor2Name", "Interface") + " 3"; break; case 7: newData.buttonText = gc.nameDB.GetName("Floor3Name", "Interface") + " 1"; break; case 8: newData.buttonText = gc.nameDB.GetName("Floor3Name", "Interface") + " 2"; break; case 9: newData.buttonText = gc.nameDB.GetName("Floor3Name", "Interface") + " 3"; break; case 10: newData.buttonText = gc.nameDB.GetName("Floor4Name", "Interface") + " 1"; break; case 11: newData.buttonText = gc.nameDB.GetName("Floor4Name", "Interface") + " 2"; break; case 12: newData.buttonText = gc.nameDB.GetName("Floor4Name", "Interface") + " 3"; break; case 13: newData.buttonText = gc.nameDB.GetName("Floor5Name", "Interface") + " 1"; break; case 14: newData.buttonText = gc.nameDB.GetName("Floor5Name", "Interface") + " 2"; break; case 15: newData.buttonText = gc.nameDB.GetName("Floor5Name", "Interface") + " 3"; break; case 16: newData.buttonText = gc.nameDB.GetName("Floor6Name", "Interface"); break; } if (curLevelMusic == newData.scrollingButtonType || (curLevelMusic == "" && newData.scrollingButtonType == "None")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//LoadDifficulty
				case "LoadDifficulty": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); int difficultyInt = 0; if (!newData.scrollingButtonType.Equals("Automatic")) { difficultyInt = Int32.Parse(newData.scrollingButtonType.Replace("Difficulty", "")); newData.buttonText = gc.nameDB.GetName("Difficulty", "Interface") + " " + difficultyInt; } if (curLevelDifficulty == difficultyInt || (curLevelDifficulty == 0 && newData.scrollingButtonType.Equals("Automatic"))) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//LoadRandomizeLevelContent
				case "LoadRandomizeLevelContent": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if ((curRandomizeLevelContent && newData.scrollingButtonType == "YesButton") || (!curRandomizeLevelContent && newData.scrollingButtonType == "NoButton")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//LoadRandomizeQuests
				case "LoadRandomizeQuests": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if ((curRandomizeQuests && newData.scrollingButtonType == "YesButton") || (!curRandomizeQuests && newData.scrollingButtonType == "NoButton")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//LoadAllowTeleport
				case "LoadAllowTeleport": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if ((!curAllowTeleport && newData.scrollingButtonType == "YesButton") || (curAllowTeleport && newData.scrollingButtonType == "NoButton")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//LoadUseOnlyChunkPacks
				case "LoadUseOnlyChunkPacks": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if ((curUseOnlyChunkPacks && newData.scrollingButtonType == "YesButton") || (!curUseOnlyChunkPacks && newData.scrollingButtonType == "NoButton")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//LoadLevelFeatures
				case "LoadLevelFeatures": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Object"); if (newData.buttonText.Contains("E_")) { newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Agent"); if (newData.buttonText.Contains("E_")) { newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Item"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } } } if (curLevelFeatures.Contains(newData.scrollingButtonType)) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//LoadLevelThemes
				case "LoadLevelThemes": 
					// LoadDifficulty strips "Difficulty" from the key and parses the rest, so
					// "Difficulty3" shows the "Difficulty" text plus " 3" and is selected when
					// curLevelDifficulty is 3. "Automatic" stays 0 and matches a
					// curLevelDifficulty of 0, and any other key that does not reduce to an
					// integer makes Int32.Parse throw.
					string effectiveName3 = "";
					int curLevelTheme2 = 0;
					switch (newData.scrollingButtonType)
					{
						// The six theme names map in order to Floor1Name…Floor6Name and to the
						// indices 0–5 that curLevelTheme uses. For example, "Park" shows the
						// Floor3Name text and is selected when curLevelTheme is 2.
						case "Slums": effectiveName3 = gc.nameDB.GetName("Floor1Name", "Interface"); curLevelTheme2 = 0; break;
						case "Industrial": effectiveName3 = gc.nameDB.GetName("Floor2Name", "Interface"); curLevelTheme2 = 1; break;
						case "Park": effectiveName3 = gc.nameDB.GetName("Floor3Name", "Interface"); curLevelTheme2 = 2; break;
						case "Downtown": effectiveName3 = gc.nameDB.GetName("Floor4Name", "Interface"); curLevelTheme2 = 3; break;
						case "Uptown": effectiveName3 = gc.nameDB.GetName("Floor5Name", "Interface"); curLevelTheme2 = 4; break;
						case "MayorVillage": effectiveName3 = gc.nameDB.GetName("Floor6Name", "Interface"); curLevelTheme2 = 5; break;
					}

					// At most one of the six theme names can share an index with curLevelTheme, so
					// at most one of them is highlighted.
					if (curLevelTheme == curLevelTheme2)
					{
						newData.scrollingHighlighted = true;
						newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
					}

					// The label is set only here, after the lookup, so a name outside the six gets
					// an empty label.
					newData.buttonText = effectiveName3;
				break;
				//LoadLevelThemesChunk
				case "LoadLevelThemesChunk":
					// This chunk variant repeats the theme mapping and also checks the selection
					// against the same curLevelTheme field.
					string effectiveName4 = "";
					int curLevelTheme3 = 0;
					switch (newData.scrollingButtonType)
					{
						// LoadChunkSpecialType selects the entry whose key equals "ChunkType"
						// followed by the text of chunkSpecialTypeField, so a field text of "4"
						// matches "ChunkType4". A field text of "0" selects "None".
						// LoadAllowTeleport highlights "YesButton" when curAllowTeleport is false
						// and "NoButton" when it is true, the reverse of the other Yes/No toggles.
						case "Slums": effectiveName4 = gc.nameDB.GetName("Floor1Name", "Interface"); curLevelTheme3 = 0; break;
						case "Industrial": effectiveName4 = gc.nameDB.GetName("Floor2Name", "Interface"); curLevelTheme3 = 1; break;
						case "Park": effectiveName4 = gc.nameDB.GetName("Floor3Name", "Interface"); curLevelTheme3 = 2; break;
						case "Downtown": effectiveName4 = gc.nameDB.GetName("Floor4Name", "Interface"); curLevelTheme3 = 3; break;
						case "Uptown": effectiveName4 = gc.nameDB.GetName("Floor5Name", "Interface"); curLevelTheme3 = 4; break;
						case "MayorVillage": effectiveName4 = gc.nameDB.GetName("Floor6Name", "Interface"); curLevelTheme3 = 5; break;
					}

					if (curLevelTheme == curLevelTheme3)
					{
						newData.scrollingHighlighted = true;
						newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected;
					}

					newData.buttonText = effectiveName4;
				break;
				//LoadChunkDescription
				case "LoadChunkDescription": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Object"); if (newData.buttonText.Contains("E_")) { newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } } break;
				//LoadChunkSpecialType
				case "LoadChunkSpecialType": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } if ("ChunkType" + chunkSpecialTypeField.text == newData.scrollingButtonType || (chunkSpecialTypeField.text == "0" && newData.scrollingButtonType == "None")) { newData.scrollingHighlighted = true; newData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButtonSelected; } break;
				//Quests
				case "LoadQuests": newData.buttonText = gc.nameDB.GetName(newData.scrollingButtonType, "Interface"); if (newData.buttonText.Contains("E_")) { newData.buttonText = newData.scrollingButtonType; } break;
			}
		}

		// For the menu types listed here, the entries keep the order of the first list and
		// tempList and tempList2 are never appended, so only dataList entries remain in
		// buttonsDataLoad.
		if (scrollingMenuType != "LoadLevelThemes" && scrollingMenuType != "LoadLevelThemesChunk" && scrollingMenuType != "LoadMusic" && scrollingMenuType != "LoadDifficulty" && scrollingMenuType != "LoadCampaignStack" 
			&& scrollingMenuType != "LoadDirection" && scrollingMenuType != "LoadProtectsProperty" && scrollingMenuType != "LoadRandomizeLevelContent" 
			&& scrollingMenuType != "LoadRandomizeQuests" && scrollingMenuType != "LoadExtraVarsDoor" && scrollingMenuType != "LoadExtraVarsLaserEmitter" && scrollingMenuType != "LoadExtraVarsElevator"
			&& scrollingMenuType != "LoadExtraVarsFlameGrate" && scrollingMenuType != "LoadAllowTeleport" && scrollingMenuType != "LoadUseOnlyChunkPacks")
		{
			// Both lists are sorted with List.Sort's default comparer for ButtonData, and each
			// group is sorted on its own. The third group is not sorted.
			buttonsDataLoad.Sort();
			tempList.Sort();

			// The final order is the sorted first group, then the sorted second group, then the
			// third group in the order it was given. For example, with sizes 4, 10 and 2,
			// positions 0–3, 4–13 and 14–15 hold the three groups.
			buttonsDataLoad.AddRange(tempList);
			buttonsDataLoad.AddRange(tempList2);
		}

		//Fix the element numbers for sorted Lists
		for (int i = 0; i < buttonsDataLoad.Count; i++)
		{
			// scrollingButtonNum is set after reordering, so it always equals the entry's final
			// position; an entry sorted to position 6 gets 6.
			buttonsDataLoad[i].scrollingButtonNum = i;

			if (buttonsDataLoad[i].scrollingButtonType == "PlayerChooses")
			{
				// For "PlayerChooses" entries, every "- " is removed from the label text.
				buttonsDataLoad[i].buttonText = buttonsDataLoad[i].buttonText.Replace("- ", "");
			}
		}

		//Refresh the scrolling menu
		scrollerControllerLoad.RefreshMenuData(true);
		// The scrollbar is set to 1 again after RefreshMenuData, repeating the reset done before
		// the entries were built.
		scrollBarLoad.value = 1f;
	}

	//Creates a list with the names of all wall types
	public void CreateWallList()
	{
		// The first list holds the wall types (4 names), and the second holds the wall materials
		// (10 names including the separator), which are shown after them.
		List<string> objectList = new List<string>();
		List<string> objectList2 = new List<string>();

		objectList.Add("WallsNormal");
		objectList.Add("WallsWeak");
		objectList.Add("WallsStrong");
		objectList.Add("WallsHideout");

		// The row of dashes is an ordinary entry at the head of the second group. It goes through
		// the same lookup as the other names and gets a row of its own.
		objectList2.Add("------------------------");
		objectList2.Add("Normal");
		objectList2.Add("Border");
		objectList2.Add("Wood");
		objectList2.Add("Steel");
		objectList2.Add("Cave");
		objectList2.Add("Hedge");
		objectList2.Add("Glass");
		objectList2.Add("Bars");
		objectList2.Add("BarbedWire");

		// Each list builder follows the same sequence: activate the load menu, record the total
		// entry count in numButtonsLoad, build the entries, then start the scroll bar placement
		// coroutine.
		ActivateLoadMenu();

		// The two lists give 4 + 10 = 14 entries.
		numButtonsLoad = objectList.Count + objectList2.Count;
		// Only two lists are passed here, so there is no third group.
		OpenObjectLoad(objectList, objectList2);

		// SetScrollBarPlacement starts only after OpenObjectLoad has filled buttonsDataLoad and
		// refreshed the scroller.
		StartCoroutine(SetScrollBarPlacement());
	}

	//Creates a list with the names of all floor types
	public void CreateFloorList()
	{
		// The first group holds the two special floor types, and the second holds the separator
		// plus 52 floor tile names, for 55 entries in total.
		List<string> objectList = new List<string>();
		List<string> objectList2 = new List<string>();

		objectList.Add("Rug");
		objectList.Add("Disposal");

		// The separator again marks where the second group begins.
		objectList2.Add("------------------------");
		objectList2.Add("Normal");
		objectList2.Add("MetalFloor");
		objectList2.Add("PurpleRug");
		objectList2.Add("BlueRug");
		objectList2.Add("DarkBlueRug");
		objectList2.Add("GreenRug");
		objectList2.Add("RedRug");
		objectList2.Add("BathroomTile");
		objectList2.Add("Checkerboard");
		objectList2.Add("Checkerboard2");
		objectList2.Add("OfficeFloor");
		objectList2.Add("CasinoFloor");
		objectList2.Add("HideoutFloor");
		objectList2.Add("BankFloor");
		objectList2.Add("HospitalFloor");
		objectList2.Add("ArmoryFloor");
		objectList2.Add("PoliceStationFloor");
		objectList2.Add("FactoryFloor");
		objectList2.Add("DrugDenFloor");
		objectList2.Add("PrisonFloor");
		objectList2.Add("CaveFloor");
		objectList2.Add("DirtFloor");
		objectList2.Add("Bathhouse");
		objectList2.Add("DanceFloor");
		objectList2.Add("Gym");
		objectList2.Add("Mall");
		objectList2.Add("Posh");
		objectList2.Add("WoodClean");
		objectList2.Add("WoodSlats");
		objectList2.Add("IceRink");
		objectList2.Add("Pool");
		objectList2.Add("Canal");
		objectList2.Add("CityParkFloor");
		objectList2.Add("CleanTiles");
		objectList2.Add("DirtyTiles");
		objectList2.Add("DanceFloorRaised");
		objectList2.Add("CleanTilesRaised");
		objectList2.Add("SmallTiles");
		objectList2.Add("ElectronicPlates");
		objectList2.Add("SolidPlates");
		objectList2.Add("Facility");
		objectList2.Add("MetalPlates");
		objectList2.Add("Muted");
		objectList2.Add("Hole");
		objectList2.Add("FlamePit");
		objectList2.Add("ConveyorBelt");
		objectList2.Add("Water");
		objectList2.Add("Ice");
		objectList2.Add("ArenaFloor");
		objectList2.Add("BrickIndoor");
		objectList2.Add("ClearFloor");
		objectList2.Add("ClearFloor2");

		ActivateLoadMenu();

		// With 55 entries, this list needs the scroll bar.
		numButtonsLoad = objectList.Count + objectList2.Count;
		OpenObjectLoad(objectList, objectList2);

		StartCoroutine(SetScrollBarPlacement());
	}

	//Creates a list with the names of all light types
	public void CreateLightList()
	{
		// The first group holds 12 light presets, and the second holds the separator plus 27 plain
		// light names, for 40 entries in total.
		List<string> objectList = new List<string>();
		List<string> objectList2 = new List<string>();

		objectList.Add("BarLight");
		objectList.Add("BarMoodLight");
		objectList.Add("DanceFloorLight");
		objectList.Add("CasinoLight");
		objectList.Add("ShadyInteriorLight");
		objectList.Add("ShadyInteriorLightLevel3");
		objectList.Add("HomeLightVaried");
		objectList.Add("PrisonLight");
		objectList.Add("ArenaLight");
		objectList.Add("PoliceStationLight");
		objectList.Add("CaveLight");
		objectList.Add("MilitaryOutpostLight");

		objectList2.Add("------------------------");
		objectList2.Add("DefaultLight");
		objectList2.Add("RedLight");
		objectList2.Add("WhiteLight");
		objectList2.Add("PinkLight");
		objectList2.Add("PinkWhiteLight");
		objectList2.Add("BlueLight");
		objectList2.Add("PurpleLight");
		objectList2.Add("CyanLight");
		objectList2.Add("GreenLight");
		objectList2.Add("CyanGreenLight");
		objectList2.Add("LabLight");
		objectList2.Add("HomeLight");
		objectList2.Add("KitchenLight");
		objectList2.Add("OfficeLight");
		objectList2.Add("HospitalLight");
		objectList2.Add("BankLight");
		objectList2.Add("GraveyardLight");
		objectList2.Add("FarmLight");
		objectList2.Add("PoolLight");
		objectList2.Add("ZooLight");
		objectList2.Add("PrivateClubLight");
		objectList2.Add("LightBlueLight");
		objectList2.Add("FireStationLight");
		objectList2.Add("ArenaRingLight");
		objectList2.Add("LakeLight");
		objectList2.Add("MallLight");
		objectList2.Add("TVStationLight");

		ActivateLoadMenu();

		// The count of 40 is stored before the entries are built.
		numButtonsLoad = objectList.Count + objectList2.Count;
		OpenObjectLoad(objectList, objectList2);

		StartCoroutine(SetScrollBarPlacement());
	}

	//Creates a list with the names of all level features
	public void CreateLevelFeatureList()
	{
		// The first group holds object-type features, with Tracks and its nine numbered variants
		// first. The second group holds the separator plus seven agent-type features.
		List<string> objectList = new List<string>();
		List<string> objectList2 = new List<string>();

		// These keys are looked up as Object, then Agent, then Item names when the menu type is
		// LoadLevelFeatures.
		objectList.Add("Tracks"); objectList.Add("Tracks1"); objectList.Add("Tracks2"); objectList.Add("Tracks3"); objectList.Add("Tracks4"); objectList.Add("Tracks5"); objectList.Add("Tracks6"); objectList.Add("Tracks7"); objectList.Add("Tracks8"); objectList.Add("Tracks9");
		objectList.Add("FlameGrate");
		objectList.Add("LockdownWall");
		objectList.Add("Lake");
		objectList.Add("PowerBox");
		objectList.Add("SlimeBarrel");
		objectList.Add("OilSpill");
		objectList.Add("VendingMachine");
		objectList.Add("TrashCan");
		objectList.Add("VendorCart");
		objectList.Add("PoliceBox");
		objectList.Add("AlarmButton");
		objectList.Add("Manhole");
		objectList.Add("FireHydrant");
		objectList.Add("ExplodingSlimeBarrel");
		objectList.Add("FlamingBarrel");
		objectList.Add("Barbecue");
		objectList.Add("Tree");
		objectList.Add("Boulder");
		objectList.Add("Bush");
		objectList.Add("Mine");
		objectList.Add("BearTrap");
		objectList.Add("Lamp");

		objectList2.Add("------------------------");
		// These are agent names. Under LoadLevelFeatures their labels come from the "Agent"
		// category after the "Object" lookup fails with an "E_" result.
		objectList2.Add("Mayor");
		objectList2.Add("Hobo");
		objectList2.Add("Musician");
		objectList2.Add("Cop");
		objectList2.Add("CopBot");
		objectList2.Add("Gangbanger");
		objectList2.Add("Mafia");

		ActivateLoadMenu();

		// The object list has 32 entries and the agent list has 8 including the separator, giving
		// numButtonsLoad = 40.
		numButtonsLoad = objectList.Count + objectList2.Count;
		OpenObjectLoad(objectList, objectList2);

		StartCoroutine(SetScrollBarPlacement());
	}

	//Creates a list with the names of all level features (for Slums)
	public List<string> CreateLevelFeatureListSlums()
	{
		// Returns the Slums subset of level feature names without touching the menu. Every name
		// here also appears in the full list built by CreateLevelFeatureList.
		List<string> themeFeatures = new List<string>();

		// The order here is only the insertion order; no sorting is done on these lists.
		themeFeatures.Add("PowerBox");
		themeFeatures.Add("VendingMachine");
		themeFeatures.Add("TrashCan");
		themeFeatures.Add("FireHydrant");
		themeFeatures.Add("FlamingBarrel");
		themeFeatures.Add("Lamp");
		themeFeatures.Add("Hobo");
		themeFeatures.Add("Cop");
		themeFeatures.Add("Gangbanger");

		return themeFeatures;
	}

	//Creates a list with the names of all level features (for Industrial)
	public List<string> CreateLevelFeatureListIndustrial()
	{
		// Returns the Industrial subset: the Slums set plus Tracks, FlameGrate, OilSpill and
		// ExplodingSlimeBarrel. Each call builds a new list.
		List<string> themeFeatures = new List<string>();

		themeFeatures.Add("Tracks");
		themeFeatures.Add("FlameGrate");
		themeFeatures.Add("PowerBox");
		themeFeatures.Add("OilSpill");
		themeFeatures.Add("VendingMachine");
		themeFeatures.Add("TrashCan");
		themeFeatures.Add("FireHydrant");
		themeFeatures.Add("ExplodingSlimeBarrel");
		themeFeatures.Add("FlamingBarrel");
		themeFeatures.Add("Lamp");
		themeFeatures.Add("Hobo");
		themeFeatures.Add("Cop");
		themeFeatures.Add("Gangbanger");

		return themeFeatures;
	}

	//Creates a list with the names of all level features (for Park)
	public List<string> CreateLevelFeatureListPark()
	{
		// Returns the Park subset, which adds outdoor features such as Lake, Tree and BearTrap and
		// leaves out PowerBox and Cop.
		List<string> themeFeatures = new List<string>();

		themeFeatures.Add("Lake");
		themeFeatures.Add("SlimeBarrel");
		themeFeatures.Add("VendingMachine");
		themeFeatures.Add("TrashCan");
		themeFeatures.Add("VendorCart");
		themeFeatures.Add("FlamingBarrel");
		themeFeatures.Add("Barbecue");
		themeFeatures.Add("Tree");
		themeFeatures.Add("Boulder");
		themeFeatures.Add("Bush");
		themeFeatures.Add("Mine");
		themeFeatures.Add("BearTrap");
		themeFeatures.Add("Lamp");
		themeFeatures.Add("Hobo");
		themeFeatures.Add("Gangbanger");

		return themeFeatures;
	}

	//Creates a list with the names of all level features (for Downtown)
	public List<string> CreateLevelFeatureListDowntown()
	{
		// Returns the Downtown subset, which adds PoliceBox, AlarmButton, Manhole and Mafia to the
		// street features.
		List<string> themeFeatures = new List<string>();

		themeFeatures.Add("Tracks");
		themeFeatures.Add("PowerBox");
		themeFeatures.Add("VendingMachine");
		themeFeatures.Add("TrashCan");
		themeFeatures.Add("PoliceBox");
		themeFeatures.Add("AlarmButton");
		themeFeatures.Add("Manhole");
		themeFeatures.Add("FireHydrant");
		themeFeatures.Add("Lamp");
		themeFeatures.Add("Hobo");
		themeFeatures.Add("Cop");
		themeFeatures.Add("Gangbanger");
		// Mafia appears in the Downtown subset and in none of the other three theme lists shown
		// here.
		themeFeatures.Add("Mafia");

		return themeFeatures;
	}
}
