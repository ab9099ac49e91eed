/*
 * Part of the level editor that copies a spawner's saved settings onto an editor tile, publishes
 * the current campaign or chunk pack folder to the Steam Workshop, and fills the help,
 * long-description, notification and yes/no dialogs. Publishing runs as a chain.
 * OpenWorkshopSubmission shows the panel. SubmitWorkshopContent checks the title, starts an
 * overlay coroutine, and either asks gc.steamGog to create a new item or reuses the known ID,
 * saves, and starts an item update. SubmitWorkshopContent3 then sets the title, preview, content
 * folder and tag and submits. The shared flag submittingWorkshopContent keeps the overlay up until
 * FinishedWorkshopSubmit or WorkshopFail clears it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Steamworks;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {

	//Fill in stats based on the data in the encapsulator
	public LevelEditorTile FillTile(LevelEditorTile myTile, SpawnerBasic mySpawner) {
		//Fill in the stats of the tile
		myTile.tileName = mySpawner.spawnerName;
		// The spawner's data overwrites the tile's fields one by one, and the same tile object is
		// returned, so callers may ignore the return value.
		myTile.extraVar = mySpawner.extraVar;
		// Any exception while copying the four extra strings is swallowed. The strings after the
		// failing one keep the tile's old values, and filling continues.
		try {
			myTile.extraVarString = mySpawner.extraVarString;
			myTile.extraVarString2 = mySpawner.extraVarString2;
			myTile.extraVarString3 = mySpawner.extraVarString3;
			myTile.extraVarString4 = mySpawner.extraVarString4;
		} catch {
		}
		// In level mode only the name, extra values and tile type are copied. Every spawn,
		// ownership, patrol and light setting below is skipped.
		if (levelMode == false) {
			myTile.spawnChance = mySpawner.spawnChance;
			// The second and third chances are taken from the spawner only while the tile still
			// holds 0, so a nonzero value already on the tile wins.
			if (myTile.spawnChance2 == 0) {
				myTile.spawnChance2 = mySpawner.spawnChance2;
			}
			if (myTile.spawnChance3 == 0) {
				myTile.spawnChance3 = mySpawner.spawnChance3;
			}
			// Boolean spawner flags are stored on the tile as the integers 1 and 0.
			if (mySpawner.important == true) {
				myTile.important = 1;
			} else {
				myTile.important = 0;
			}
			myTile.ownerID = mySpawner.ownerID;
			myTile.ownedByID = mySpawner.ownedByID;
			myTile.multipleInChunk = mySpawner.multipleInChunk;
			myTile.prison = mySpawner.prison;
			myTile.floorLayer = mySpawner.floorLayer;
			myTile.protectsProperty = mySpawner.protectsProperty;
			myTile.patrolNum = mySpawner.patrolNum;
			myTile.pointNum = mySpawner.pointNum;
			try {
				myTile.objectCount = mySpawner.itemCount;
			} catch {
			}
			myTile.oneOfEachScene = mySpawner.oneOfEachScene;
			myTile.direction = mySpawner.direction;
			myTile.defaultGoal = mySpawner.defaultGoal;
			myTile.lightSize = mySpawner.lightSize;
			myTile.lightSizeMedX = mySpawner.lightSizeMedX;
			myTile.lightSizeMedY = mySpawner.lightSizeMedY;
			if (mySpawner.onlyFull == true) {
				myTile.onlyFull = 1;
			} else {
				myTile.onlyFull = 0;
			}
			if (mySpawner.onlyMed == true) {
				myTile.onlyMed = 1;
			} else {
				myTile.onlyMed = 0;
			}
			// Scenario difficulty choices move the single chance into a per-difficulty slot. For
			// example, with "ScenarioDifficulty2", spawnChance 50 and spawnChance2 0, the tile
			// ends with spawnChance2 = 50 and spawnChance = 0, unless the tile's spawnDifficulty1
			// is already true.
			if (mySpawner.scenarioChoice == "ScenarioDifficulty1") {
				myTile.spawnDifficulty1 = true;
				myTile.spawnChance = mySpawner.spawnChance;
			}
			// This reads the spawner's spawnChance2, not the tile's. The move only happens when
			// the spawner has no explicit second chance.
			if (mySpawner.scenarioChoice == "ScenarioDifficulty2" && mySpawner.spawnChance2 == 0) {
				myTile.spawnChance2 = myTile.spawnChance;
				if (myTile.spawnDifficulty1 == false) {
					myTile.spawnChance = 0;
				}
			}
			if (mySpawner.scenarioChoice == "ScenarioDifficulty3" && mySpawner.spawnChance3 == 0) {
				myTile.spawnChance3 = myTile.spawnChance;
				if (myTile.spawnDifficulty1 == false) {
					myTile.spawnChance = 0;
				}
			}
			// The scenario choice is copied last, after the chance values have been adjusted.
			myTile.scenarioChoice = mySpawner.scenarioChoice;
		}
		// Plural spawner categories map to singular tile types. Any other spawnerType leaves
		// tileType as it was on the tile.
		switch (mySpawner.spawnerType) {
		case "Walls":
			myTile.tileType = "Wall";
			break;
		case "Floors":
			myTile.tileType = "Floor";
			break;
		case "Objects":
			myTile.tileType = "Object";
			break;
		case "Agents":
			myTile.tileType = "Agent";
			break;
		case "Lights":
			myTile.tileType = "Light";
			break;
		case "PatrolPoints":
			myTile.tileType = "PatrolPoint";
			break;
		case "Items":
			myTile.tileType = "Item";
			break;
		}
		// The tile is marked filled before SetTileImage runs, so the image refresh sees the new
		// state.
		myTile.tileFilled = true;
		SetTileImage(myTile);
		return myTile;
	}

	public void OpenWorkshopSubmission() {
		// Publishing is offered only on builds that are not GOG, UWP or GDK and only while the
		// session reports Steam in use. Every other case gets a notification instead.
		if (gc.usingGog == false && gc.usingUWP == false && gc.usingGDK == false && gc.sessionDataBig.usingSteam == true) {
			// When CheckCanSave fails, nothing opens and no notification is shown from here.
			if (CheckCanSave() == true) {
				workshopSubmission.SetActive(true);
				// The panel's children are looked up by name, so renaming them in the scene breaks
				// these lookups.
				Toggle publishAsNewToggle = workshopSubmission.transform.Find("WorkshopPublishAsNew").transform.Find("Checkbox").GetComponent<Toggle>();
				workshopSubmission.transform.Find("WorkshopContentName").GetComponent<InputField>().text = curPublishedFileName;
				string tempString = gc.nameDB.GetName("WorkshopContentImage", "Interface");
				// This base-folder rule is repeated in SubmitWorkshopContent3 and must match it.
				// Otherwise the folder shown to the user differs from the one uploaded.
				string saveString = Application.persistentDataPath;
				if (gc.usingMyDocuments == true && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false) {
					saveString = Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
				}
				// For a chunk name of "MyCamp", this gives "<base>/Campaigns/MyCamp/", or
				// "<base>/ChunkPacks/MyCamp/" in chunk pack mode.
				string myPath = saveString + "/Campaigns/" + chunkNameField.text + "/";
				if (chunkPacksMode == true) {
					myPath = saveString + "/ChunkPacks/" + chunkNameField.text + "/";
				}
				workshopSubmission.transform.Find("WorkshopContentImage").transform.Find("Text").GetComponent<Text>().text = tempString + "\n" + myPath;
				// Without a published ID, an update is impossible, so "publish as new" is forced
				// on and locked. With an ID, it defaults to updating.
				if (curPublishedFileID == PublishedFileId_t.Invalid) {
					publishAsNewToggle.isOn = true;
					publishAsNewToggle.interactable = false;
				} else {
					publishAsNewToggle.isOn = false;
					publishAsNewToggle.interactable = true;
				}
			}
		} else {
			OpenNotification("NotLoggedIntoSteam");
		}
	}

	public void CloseWorkshopSubmission() {
		// Only hides the panel. The submission flag and overlay are left to the finish and fail
		// handlers.
		workshopSubmission.SetActive(false);
	}

	public void PressSubmitWorkshopContent() {
		// The submission goes through the yes/no dialog under the type "SubmitWorkshopContent"
		// instead of starting directly.
		OpenYesNoSelection("SubmitWorkshopContent");
	}

	public void PressSubmitWorkshopTosButton() {
		Application.OpenURL ("http://steamcommunity.com/sharedfiles/workshoplegalagreement");
	}

	public void SubmitWorkshopContent() {
		// Title and description are stored in fields so later steps of the chain can read them.
		// Only the title is applied in SubmitWorkshopContent3.
		workshopTitle = workshopSubmission.transform.Find("WorkshopContentName").GetComponent<InputField>().text;
		workshopDescription = workshopSubmission.transform.Find("WorkshopContentDescription").GetComponent<InputField>().text;
		bool publishAsNew = workshopSubmission.transform.Find("WorkshopPublishAsNew").transform.Find("Checkbox").GetComponent<Toggle>().isOn;
		// An empty or null title stops here with a notification, and nothing is started.
		if (workshopTitle == "" || workshopTitle == null) {
			OpenNotification("NeedWorkshopContentName");
		} else {
			// The title is remembered as the current published name, so reopening the panel
			// prefills it.
			curPublishedFileName = workshopTitle;
			// StartCoroutine runs the coroutine up to its first yield at once. The flag and
			// overlay are therefore set before any Steam call below.
			StartCoroutine(SubmitWorkshopContentWait());
			//If there's no existing ID or player wants to publish as a new workshop item, then create an item and wait for the ID
			if (curPublishedFileID == PublishedFileId_t.Invalid || publishAsNew == true) {
				Debug.Log ("CREATE NEW ITEM ID");
				gc.steamGog.CreateItem();
			} else {
				Debug.Log ("HAS EXISTING ITEM ID");
				// An existing ID is handed to gc.steamGog so the update targets that item.
				gc.steamGog.myFileId = curPublishedFileID;
				// Saving first makes the uploaded folder match the editor. When neither campaign
				// nor chunk pack mode is on, nothing is saved.
				if (campaignMode == true) {
					SaveCampaign(true);
				} else if (chunkPacksMode == true) {
					SaveChunkPack(true);
				}
				SubmitWorkshopContent2();
			}
		}
	}

	/// <summary>
	/// Polls the flag once per frame and hides the overlay when it turns false. If no handler ever
	/// clears the flag, the overlay stays up.
	/// </summary>
	private IEnumerator SubmitWorkshopContentWait() {
		submittingWorkshopContent = true;
		workshopSubmissionOverlay.SetActive(true);
		while (submittingWorkshopContent == true) {
			yield return null;
		}
		workshopSubmissionOverlay.SetActive(false);
	}

	public void SubmitWorkshopContent2() {
		// Only starts the item update. The item's fields are set in SubmitWorkshopContent3.
		gc.steamGog.StartItemUpdate();
	}

	public void SubmitWorkshopContent3() {
		// Rebuilds the same folder path as OpenWorkshopSubmission from the current chunk name and
		// mode.
		string saveString = Application.persistentDataPath;
		if (gc.usingMyDocuments == true && gc.macVersion == false && gc.linuxVersion == false && gc.usingUWP == false) {
			saveString = Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
		}
		string myPath = saveString + "/Campaigns/" + chunkNameField.text + "/";
		if (chunkPacksMode == true) {
			myPath = saveString + "/ChunkPacks/" + chunkNameField.text + "/";
		}
		gc.steamGog.SetItemTitle (workshopTitle);
		DirectoryInfo contentFolder = new DirectoryInfo(myPath);
		FileInfo[] fileInfo = contentFolder.GetFiles();
		// The first file with a .png, .jpg or .gif extension, in the order GetFiles returns them
		// and ignoring case, becomes the preview image. If none matches, no preview is set.
		float numFiles = fileInfo.Length;
		for (int i = 0; i < numFiles; i++) {
			string tempString = fileInfo[i].Name.ToString();
			string tempExtension = fileInfo[i].Extension;
			if (tempExtension.ToLower() == ".png" || tempExtension.ToLower() == ".jpg" || tempExtension.ToLower() == ".gif") {
				Debug.Log ("Set Preview Image: " + myPath + tempString);
				gc.steamGog.SetItemPreview(myPath + tempString);
				break;
			}
		}
		// The whole folder is uploaded as the item's content, not just the saved data file.
		gc.steamGog.SetItemContent(myPath);
		// The tag follows the editor mode. In neither mode, no tag is set.
		if (campaignMode == true) {
			gc.steamGog.SetItemTags ("Campaign");
		} else if (chunkPacksMode == true) {
			gc.steamGog.SetItemTags ("Chunk Pack");
		}
		// Submission is the final call after title, preview, content and tag have been set.
		gc.steamGog.SubmitItemUpdate();
	}

	public void FinishedWorkshopSubmit() {
		OpenNotification("WorkshopSucceed");
		// Clearing the flag ends the overlay coroutine on its next frame. The panel is closed and
		// the item's page is opened.
		submittingWorkshopContent = false;
		CloseWorkshopSubmission();
		gc.steamGog.OpenWorkshopItemPage();
	}

	public void WorkshopFail(string failReason) {
		// failReason is used as a name-database key for the message. The panel stays open so the
		// user can try again.
		OpenNotification(failReason);
		submittingWorkshopContent = false;
	}

	public void OpenHelpScreen(string helpScreenType) {
		HideTopMenus();
		helpScreen.SetActive(true);
		// The text is cleared first, so an unmatched type or interface leaves the help screen
		// empty.
		helpScreenText.text = "";
		// Each entry is built from name-database lookups wrapped in rich-text color tags: a cyan
		// heading, then yellow labels followed by their explanation.
		if (helpScreenType == "Play") {
			helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("Play", "Interface") + "</color>";

			helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Character", "Interface") + ":</color> " + gc.nameDB.GetName("Help_Character", "Interface");

			helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("LightingButton", "Interface") + ":</color> " + gc.nameDB.GetName("Help_Lighting", "Interface");

			helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Difficulty", "Interface") + ":</color> " + gc.nameDB.GetName("Help_Difficulty", "Interface");
		} else if (helpScreenType == "Mode") {
			// Mode help uses the first active mode in this order: level, campaign, chunk pack.
			// Chunk help is the fallback when none is on.
			if (levelMode == true) {
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("Levels", "Interface") + "</color>";

				helpScreenText.text += "\n\n<color=yellow>A, S, D, W:</color> " + gc.nameDB.GetName ("Help_ASDW", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("StartingMouseWheel", "Interface") + ", Z, X:</color> " + gc.nameDB.GetName ("Help_Zoom", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("CharacterSelectInstr9", "Interface") + ":</color> " + gc.nameDB.GetName ("Help_Space", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("LeftClickTo", "Interface") + ":</color> " + gc.nameDB.GetName ("Help_LeftClickLevels", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("RightClickTo", "Interface") + ":</color> " + gc.nameDB.GetName ("Help_RightClickLevels", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Rotation", "Interface") + ":</color> " + gc.nameDB.GetName ("Help_Rotation", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Direction", "Interface") + ":</color> " + gc.nameDB.GetName ("Help_DirectionXY", "Interface");
			
			} else if (campaignMode == true) {
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("Campaigns", "Interface") + "</color>";

				helpScreenText.text += "\n\n" + gc.nameDB.GetName ("LoadCampaignButton_Instr", "Interface");

				// The extra campaign paragraph is left out on UWP, simulated UWP and GDK builds.
				// The same rule applies to the third chunk pack paragraph below.
				if (gc.usingUWP == false && gc.usingUWPFake == false && gc.usingGDK == false) {
					helpScreenText.text += "\n\n" + gc.nameDB.GetName ("Help_Campaigns1", "Interface");
				}
			} else if (chunkPacksMode == true) {
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("ChunkPacks", "Interface") + "</color>";

				helpScreenText.text += "\n\n" + gc.nameDB.GetName ("LoadChunkPackButton_Instr", "Interface");

				helpScreenText.text += "\n\n" + gc.nameDB.GetName ("Help_ChunkPacks1", "Interface");

				helpScreenText.text += "\n\n" + gc.nameDB.GetName ("Help_ChunkPacks2", "Interface");

				if (gc.usingUWP == false && gc.usingUWPFake == false && gc.usingGDK == false) {
					helpScreenText.text += "\n\n" + gc.nameDB.GetName ("Help_ChunkPacks3", "Interface");
				}
			} else {
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("Chunks", "Interface") + "</color>";

				helpScreenText.text += "\n\n<color=yellow>A, S, D, W:</color> " + gc.nameDB.GetName ("Help_ASDW", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("StartingMouseWheel", "Interface") + ", Z, X:</color> " + gc.nameDB.GetName ("Help_Zoom", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("CharacterSelectInstr9", "Interface") + ":</color> " + gc.nameDB.GetName ("Help_Space", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("LeftClickTo", "Interface") + ":</color> " + gc.nameDB.GetName ("Help_LeftClick", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("RightClickTo", "Interface") + ":</color> " + gc.nameDB.GetName ("Help_RightClick", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Shift", "Interface") + ":</color> " + gc.nameDB.GetName ("Help_Shift", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Ctrl", "Interface") + ":</color> " + gc.nameDB.GetName ("Help_Ctrl", "Interface");

				helpScreenText.text += "\n\n<color=cyan>" + gc.nameDB.GetName("Help_Tips", "Interface") + ":</color>";

				helpScreenText.text += "\n\n" + gc.nameDB.GetName ("Help_ChunkTip2", "Interface");

				helpScreenText.text += "\n\n" + gc.nameDB.GetName ("Help_ChunkTip3", "Interface");
			}
		} else {
			// Outside "Play" and "Mode", the help follows the editor tab currently shown. The
			// agent tab uses its own spawn-chance explanation.
			switch (currentInterface) {
			case "Walls":
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("Walls", "Interface") + "</color>";

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("SpawnChance", "Interface") + ":</color> " + gc.nameDB.GetName("Help_SpawnChance", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("OwnedByID", "Interface") + ":</color> " + gc.nameDB.GetName("Help_OwnedByID", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("WallSpawnSometimes", "Interface") + ":</color> " + gc.nameDB.GetName("Help_WallSpawnSometimes", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("MultipleInChunk", "Interface") + ":</color> " + gc.nameDB.GetName("Help_MultipleInChunkID", "Interface");

				break;
			case "Floors":
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("Floors", "Interface") + "</color>";

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("SpawnChance", "Interface") + ":</color> " + gc.nameDB.GetName("Help_SpawnChance", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("OwnedByID", "Interface") + ":</color> " + gc.nameDB.GetName("Help_OwnedByID", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("MultipleInChunk", "Interface") + ":</color> " + gc.nameDB.GetName("Help_MultipleInChunkID", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("PrisonID", "Interface") + ":</color> " + gc.nameDB.GetName("Help_PrisonID", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Layer", "Interface") + ":</color> " + gc.nameDB.GetName("Help_Layer", "Interface");

				helpScreenText.text += "\n\n<color=cyan>" + gc.nameDB.GetName("Help_Tips", "Interface") + ":</color>";

				helpScreenText.text += "\n\n" + gc.nameDB.GetName("Help_FloorTip1", "Interface");

				helpScreenText.text += "\n\n" + gc.nameDB.GetName("Help_FloorTip2", "Interface");

				break;
			case "Objects":
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("Objects", "Interface") + "</color>";

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("SpawnChance", "Interface") + ":</color> " + gc.nameDB.GetName("Help_SpawnChance", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Important", "Interface") + ":</color> " + gc.nameDB.GetName("Help_Important", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("OwnedByID", "Interface") + ":</color> " + gc.nameDB.GetName("Help_OwnedByID", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Direction", "Interface") + ":</color> " + gc.nameDB.GetName("Help_Direction", "Interface");

				helpScreenText.text += "\n\n<color=cyan>" + gc.nameDB.GetName("Help_Tips", "Interface") + ":</color>";

				helpScreenText.text += "\n\n" + gc.nameDB.GetName("Help_ObjectTip1", "Interface");

				helpScreenText.text += "\n\n" + gc.nameDB.GetName("Help_ObjectTip2", "Interface");

				break;
			case "Agents":
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("NPCs", "Interface") + "</color>";

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("SpawnChance", "Interface") + ":</color> " + gc.nameDB.GetName("Help_SpawnChanceAgent", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Important", "Interface") + ":</color> " + gc.nameDB.GetName("Help_Important", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("OwnerID", "Interface") + ":</color> " + gc.nameDB.GetName("Help_OwnerID", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("DefaultGoal", "Interface") + ":</color> " + gc.nameDB.GetName("Help_DefaultGoal", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("ProtectsProperty", "Interface") + ":</color> " + gc.nameDB.GetName("Help_ProtectsProperty", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("TalkAgent", "Interface") + ":</color> " + gc.nameDB.GetName("Help_TalkAgent", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("Direction", "Interface") + ":</color> " + gc.nameDB.GetName("Help_Direction", "Interface");

				break;
			case "Lights":
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("Lights", "Interface") + "</color>";

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("SpawnChance", "Interface") + ":</color> " + gc.nameDB.GetName("Help_SpawnChance", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("LightSize", "Interface") + ":</color> " + gc.nameDB.GetName("Help_LightSize", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("LightSizeMedX", "Interface") + ", " + gc.nameDB.GetName("LightSizeMedY", "Interface") + ":</color> " + gc.nameDB.GetName("Help_LightSizeXY", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("OnlyFull", "Interface") + ":</color> " + gc.nameDB.GetName("Help_OnlyFull", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("OnlyMed", "Interface") + ":</color> " + gc.nameDB.GetName("Help_OnlyMed", "Interface");

				break;
			case "PatrolPoints":
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("PatrolPoints", "Interface") + "</color>";

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("SpawnChance", "Interface") + ":</color> " + gc.nameDB.GetName("Help_SpawnChance", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("PatrolNum", "Interface") + ":</color> " + gc.nameDB.GetName("Help_PatrolID2", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("PointNum", "Interface") + ":</color> " + gc.nameDB.GetName("Help_PatrolPoint", "Interface");

				break;
			case "Items":
				helpScreenText.text = "<color=cyan>" + gc.nameDB.GetName("Items", "Interface") + "</color>";

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("SpawnChance", "Interface") + ":</color> " + gc.nameDB.GetName("Help_SpawnChance", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("OwnedByID", "Interface") + ":</color> " + gc.nameDB.GetName("Help_OwnedByID", "Interface");

				helpScreenText.text += "\n\n<color=yellow>" + gc.nameDB.GetName("ItemCount", "Interface") + ":</color> " + gc.nameDB.GetName("Help_ItemCount", "Interface");
				break;
			}
		}
		// The scrollbar is reset to 1 each time, so every opening starts at the same end of the
		// text.
		scrollBarHelp.value = 1.0f;
	}

	public void CloseHelpScreen() {
		helpScreen.SetActive(false);
	}

	public void PressedLongDescriptionOK() {
		CloseLongDescription();
	}

	public void OpenLongDescription(string descriptionType) {
		// The agent tab edits extraVarString4Agent, and every other tab edits
		// extraVarStringObject. The descriptionType argument does not affect the choice.
		if (currentInterface == "Agents") {
			longDescription.transform.Find("LongDescriptionField").GetComponent<InputField>().text = extraVarString4Agent.text;
		} else {
			longDescription.transform.Find("LongDescriptionField").GetComponent<InputField>().text = extraVarStringObject.text;
		}
		longDescription.SetActive(true);
	}

	public void CloseLongDescription() {
		string tempString = longDescription.transform.Find("LongDescriptionField").GetComponent<InputField>().text;
		// The text is written back to the field picked by the current tab. The tab must not change
		// while the dialog is open, or the text lands in the other field.
		if (currentInterface == "Agents") {
			extraVarString4Agent.text = tempString;
			// The label shows the localized "HasText" marker when any text is set and is blank
			// when the text is empty.
			if (extraVarString4Agent.text == "") {
				extraVarString4Agent.transform.Find("NameText").GetComponent<Text>().text = "";
			} else {
				extraVarString4Agent.transform.Find("NameText").GetComponent<Text>().text = gc.nameDB.GetName("HasText", "Interface");
			}
		} else {
			extraVarStringObject.text = tempString;
			if (extraVarStringObject.text == "") {
				extraVarStringObject.transform.Find("NameText").GetComponent<Text>().text = "";
			} else {
				extraVarStringObject.transform.Find("NameText").GetComponent<Text>().text = gc.nameDB.GetName("HasText", "Interface");
			}
		}
		longDescription.SetActive(false);
	}

	public void OpenNotification(string notificationType) {
		// Shorthand for a notification with no extra info.
		OpenNotification(notificationType, "");
	}

	public void OpenNotification(string notificationType, string myInfo) {
		notification.SetActive(true);
		// The notification type doubles as the name-database key for the message.
		notificationText.text = gc.nameDB.GetName(notificationType, "Interface");
		switch (notificationType) {
		case "ExtractedChunks":
			// For extract and refresh types, myInfo is appended with no separator, so callers must
			// include their own spacing. Other types ignore myInfo.
			notificationText.text += myInfo;
			break;
		case "ExtractedLevels":
			notificationText.text += myInfo;
			break;
		case "ExtractedCustomCharacters":
			notificationText.text += myInfo;
			break;
		case "RefreshedChunks":
			notificationText.text += myInfo;
			break;
		case "RefreshedLevels":
			notificationText.text += myInfo;
			break;
		case "RefreshedChunkPacks":
			notificationText.text += myInfo;
			break;
		case "RefreshedChunksInLevels":
			notificationText.text += myInfo;
			break;
		case "RefreshedChunksInCampaigns":
			notificationText.text += myInfo;
			break;
		case "RefreshedChunksInChunkPacks":
			notificationText.text += myInfo;
			break;
		case "RefreshedLevelsInCampaigns":
			notificationText.text += myInfo;
			break;
		case "RefreshedChunkPacksInCampaigns":
			notificationText.text += myInfo;
			break;
		case "RefreshedCustomCharacters":
			notificationText.text += myInfo;
			break;
		case "NeedElevator":
			// This type always adds the localized level-start name after a space.
			notificationText.text += " " + gc.nameDB.GetName("LevelStart", "Interface");
			break;
		}
		// The type is remembered for PressedNotificationOK. Opening a new notification replaces
		// it.
		curNotificationType = notificationType;
		HideTopMenus();
	}

	public void PressedNotificationOK() {
		CloseNotification();
		// Only these four refresh types trigger a save after OK. The "In..." refresh types, such
		// as RefreshedChunksInLevels, do not.
		if (curNotificationType == "RefreshedChunks" || curNotificationType == "RefreshedLevels" || curNotificationType == "RefreshedChunkPacks" || curNotificationType == "RefreshedCustomCharacters") {
			PressedSave();
		}
	}

	public void CloseNotification() {
		notification.SetActive(false);
	}

	public void OpenYesNoSelection(string myType) {
		// These overloads fill in an empty info string or a null ButtonHelper and forward to the
		// three-argument version.
		OpenYesNoSelection(myType, "", null);
	}

	public void OpenYesNoSelection(string myType, string myInfo) {
		OpenYesNoSelection(myType, myInfo, null);
	}

	public void OpenYesNoSelection(string myType, ButtonHelper buttonHelper) {
		OpenYesNoSelection(myType, "", buttonHelper);
	}
}
