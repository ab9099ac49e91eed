/*
 * Keeps the level editor's property panel in step with the selected tiles, in both directions.
 * UpdateInterface reads every tile in selectedTiles and works out one shared value per field,
 * leaving a field blank where the tiles disagree. It writes those values into the input fields of
 * the panel named by currentInterface, and SetNameText and SetCheckbox fill each field's
 * "NameText" label and "Checkbox" toggle. The Set* handlers go the other way: they read the
 * current panel's field, parse and clamp it, and store it on every selected tile. SetCheckbox and
 * CheckedCheckbox share the autoToggling flag, so a toggle changed from code is not written back
 * into its field.
 */
using Rewired;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Rebuilds the panel for currentInterface from selectedTiles. If nothing is selected,
    /// setDefaults true fills the panel with that panel's default values, and setDefaults false
    /// returns without touching any field. Otherwise the first tile supplies the values and every
    /// later tile can only blank a field out.
    /// </summary>
    public void UpdateInterface(bool setDefaults)
    {
        // Set once the first selected tile has been read; that tile's raw values become the
        // reference that every later tile is compared against.
        bool first = false;
        string tileName = "";
        int spawnChance = 0;
        int spawnChance2 = 0;
        int spawnChance3 = 0;
        int important = 0;
        int ownedByID = 0;
        int ownerID = 0;
        int extraVar = 0;
        string extraVarString = "";
        string extraVarString2 = "";
        string extraVarString3 = "";
        string extraVarString4 = "";
        int multipleInChunk = 0;
        int prison = 0;
        int floorLayer = 0;
        int protectsProperty = 0;
        int patrolNum = 0;
        int pointNum = 0;
        int objectCount = 0;
        string oneOfEachScene = "";
        string direction = "";
        string defaultGoal = "";
        int lightSize = 0;
        int lightSizeMedX = 0;
        int lightSizeMedY = 0;
        int onlyFull = 0;
        int onlyMed = 0;
        int rotation = 0;
        int directionX = 0;
        int directionY = 0;
        string specificQuest = "";

        // These strings are what finally goes into the input fields. An empty string means either
        // that the current panel does not use the field or that the selected tiles hold different
        // values for it.
        string tileNameText = "";
        string spawnChanceText = "";
        string spawnChance2Text = "";
        string spawnChance3Text = "";
        string importantText = "";
        string ownedByIDText = "";
        string ownerIDText = "";
        string extraVarText = "";
        string extraVarStringText = "";
        string extraVarString2Text = "";
        string extraVarString3Text = "";
        string extraVarString4Text = "";
        string multipleInChunkText = "";
        string prisonText = "";
        string layerText = "";
        string protectsPropertyText = "";
        string patrolNumText = "";
        string pointNumText = "";
        string objectCountText = "";
        string oneOfEachSceneText = "";
        string directionText = "";
        string defaultGoalText = "";
        string lightSizeText = "";
        string lightSizeMedXText = "";
        string lightSizeMedYText = "";
        string onlyFullText = "";
        string onlyMedText = "";
        string rotationText = "";
        string directionXText = "";
        string directionYText = "";
        string specificQuestText = "";

        // Runs before the empty-selection check, so the selection box is rebuilt even when the
        // method returns early with nothing selected.
        tilemapSelectionBox.Build();

		// With an empty selection the loop further down does not run, so the defaults chosen here
		// flow straight into the write-out switch.
		if (selectedTiles.Count == 0)
        {
            if (setDefaults == true)
            {
                // Each panel fills only its own fields; fields for other panels stay empty and are
                // not written out for this panel.
                switch (currentInterface)
                {
                    case "Walls":
                        tileNameText = "";
                        spawnChanceText = "100";
                        ownedByIDText = "0";
                        extraVarText = "0";
                        multipleInChunkText = "0";
                        break;
                    case "Floors":
                        tileNameText = "";
                        spawnChanceText = "100";
                        // Floors default to owner ID 1 rather than 0. This matches SetOwnedByID,
                        // which keeps floors at a minimum of 1, and the read of a stored 0 as 1
                        // further down.
                        ownedByIDText = "1";
                        extraVarText = "0";
                        multipleInChunkText = "0";
                        prisonText = "0";
                        // The default floor layer follows the active layer: "Floors2" gives 1,
                        // "Floors3" gives 2, and any other layer gives 0.
                        if (currentLayer == "Floors2")
                        {
                            layerText = "1";
                        }
                        else if (currentLayer == "Floors3")
                        {
                            layerText = "2";
                        }
                        else
                        {
                            layerText = "0";
                        }

                        directionText = "";
                        break;
                    case "Objects":
                        tileNameText = "";
                        spawnChanceText = "100";
                        importantText = "0";
                        ownedByIDText = "0";
                        extraVarText = "0";
                        extraVarStringText = "";
                        extraVarString2Text = "";
                        extraVarString3Text = "";
                        oneOfEachSceneText = "";
                        directionText = "";
                        break;
                    case "Agents":
                        tileNameText = "";
                        spawnChanceText = "100";
                        spawnChance2Text = "0";
                        spawnChance3Text = "0";
                        importantText = "0";
                        ownerIDText = "0";
                        extraVarText = "0";
                        extraVarStringText = "";
                        extraVarString2Text = "";
                        extraVarString3Text = "";
                        extraVarString4Text = "";
                        defaultGoalText = "";
                        protectsPropertyText = "0";
                        patrolNumText = "0";
                        directionText = "";
                        break;
                    case "Lights":
                        tileNameText = "";
                        spawnChanceText = "100";
                        // Light size defaults to 2, the same value shown further down when a
                        // selected light stores 0.
                        lightSizeText = "2";
                        lightSizeMedXText = "0";
                        lightSizeMedYText = "0";
                        onlyFullText = "0";
                        onlyMedText = "0";
                        break;
                    case "PatrolPoints":
                        tileNameText = "";
                        spawnChanceText = "100";
                        patrolNumText = "1";
                        pointNumText = "1";
                        break;
                    case "Items":
                        tileNameText = "";
                        spawnChanceText = "100";
                        ownedByIDText = "0";
                        objectCountText = "1";
                        break;
                    case "Level":
                        tileNameText = "";
                        rotationText = "0";
                        directionXText = "0";
                        directionYText = "0";
                        specificQuestText = "";
                        break;
                }
            }
            else
            {
                // Nothing is selected and no defaults were asked for, so the panel keeps whatever
                // it showed before.
                return;
            }
        }

        foreach (LevelEditorTile levelEditorTile in selectedTiles)
        {
            if (first == false)
            {
                first = true;
                // All fields of the first tile are copied whatever the panel, so the comparisons
                // in the else branch work for every field.
                tileName = levelEditorTile.tileName;
                spawnChance = levelEditorTile.spawnChance;
                spawnChance2 = levelEditorTile.spawnChance2;
                spawnChance3 = levelEditorTile.spawnChance3;
                important = levelEditorTile.important;
                ownedByID = levelEditorTile.ownedByID;
                ownerID = levelEditorTile.ownerID;
                extraVar = levelEditorTile.extraVar;
                extraVarString = levelEditorTile.extraVarString;
                extraVarString2 = levelEditorTile.extraVarString2;
                extraVarString3 = levelEditorTile.extraVarString3;
                extraVarString4 = levelEditorTile.extraVarString4;
                multipleInChunk = levelEditorTile.multipleInChunk;
                prison = levelEditorTile.prison;
                floorLayer = levelEditorTile.floorLayer;
                protectsProperty = levelEditorTile.protectsProperty;
                patrolNum = levelEditorTile.patrolNum;
                pointNum = levelEditorTile.pointNum;
                objectCount = levelEditorTile.objectCount;
                oneOfEachScene = levelEditorTile.oneOfEachScene;
                direction = levelEditorTile.direction;
                defaultGoal = levelEditorTile.defaultGoal;
                lightSize = levelEditorTile.lightSize;
                lightSizeMedX = levelEditorTile.lightSizeMedX;
                lightSizeMedY = levelEditorTile.lightSizeMedY;
                onlyFull = levelEditorTile.onlyFull;
                onlyMed = levelEditorTile.onlyMed;
                rotation = levelEditorTile.rotation;
                directionX = levelEditorTile.directionX;
                directionY = levelEditorTile.directionY;
                specificQuest = levelEditorTile.specificQuest;

				// Formats the first tile's values for the current panel only; fields the panel
				// does not show keep their empty text.
				switch (currentInterface)
				{
				    case "Walls":
				        tileNameText = tileName;
				        spawnChanceText = spawnChance.ToString();
				        ownedByIDText = ownedByID.ToString();
				        extraVarText = extraVar.ToString();
				        multipleInChunkText = multipleInChunk.ToString();
				        break;
				    case "Floors":
				        tileNameText = tileName;
				        spawnChanceText = spawnChance.ToString();
				        ownedByIDText = ownedByID.ToString();
				        // A floor that stores owner 0 is shown as owner 1, the same minimum
				        // SetOwnedByID enforces for floors.
				        if (ownedByIDText == "0")
				        {
				            ownedByIDText = "1";
				        }
				        extraVarText = extraVar.ToString();
				        multipleInChunkText = multipleInChunk.ToString();
				        prisonText = prison.ToString();
				        layerText = floorLayer.ToString();
				        directionText = direction;
				        break;
				    case "Objects":
				        tileNameText = tileName;
				        spawnChanceText = spawnChance.ToString();
				        importantText = important.ToString();
				        ownedByIDText = ownedByID.ToString();
				        extraVarText = extraVar.ToString();
						// If one of the string fields is null, ToString throws. The empty catch
						// lets the method carry on, and the text fields not yet assigned stay
						// empty.
						try
						{
							extraVarStringText = extraVarString.ToString();
							extraVarString2Text = extraVarString2.ToString();
							extraVarString3Text = extraVarString3.ToString();
						}
						catch
						{

						}
						oneOfEachSceneText = oneOfEachScene;
				        directionText = direction;
				        break;
				    case "Agents":
				        tileNameText = tileName;
				        spawnChanceText = spawnChance.ToString();
				        spawnChance2Text = spawnChance2.ToString();
				        spawnChance3Text = spawnChance3.ToString();
				        importantText = important.ToString();
				        ownerIDText = ownerID.ToString();
				        extraVarText = extraVar.ToString();
				        // Same handling as the Objects case, over four string fields instead of
				        // three.
				        try
				        {
				            extraVarStringText = extraVarString.ToString();
				            extraVarString2Text = extraVarString2.ToString();
				            extraVarString3Text = extraVarString3.ToString();
				            extraVarString4Text = extraVarString4.ToString();
				        }
				        catch
				        {

				        }
				        defaultGoalText = defaultGoal;
				        protectsPropertyText = protectsProperty.ToString();
				        patrolNumText = patrolNum.ToString();
				        directionText = direction;
				        break;
				    case "Lights":
				        tileNameText = tileName;
				        spawnChanceText = spawnChance.ToString();
				        lightSizeText = lightSize.ToString();
				        // A light that stores size 0 is shown as size 2, the panel's default size.
				        if (lightSizeText == "0")
				        {
				            lightSizeText = "2";
				        }
				        lightSizeMedXText = lightSizeMedX.ToString();
				        lightSizeMedYText = lightSizeMedY.ToString();
				        onlyFullText = onlyFull.ToString();
				        onlyMedText = onlyMed.ToString();
				        break;
				    case "PatrolPoints":
				        tileNameText = tileName;
				        spawnChanceText = spawnChance.ToString();
				        patrolNumText = patrolNum.ToString();
				        pointNumText = pointNum.ToString();
				        break;
				    case "Items":
				        tileNameText = tileName;
				        spawnChanceText = spawnChance.ToString();
				        ownedByIDText = ownedByID.ToString();
				        objectCountText = objectCount.ToString();
				        break;
				    case "Level":
				        tileNameText = tileName;
				        rotationText = rotation.ToString();
				        directionXText = directionX.ToString();
				        directionYText = directionY.ToString();
				        specificQuestText = specificQuest;
				        break;
				}
			}
			else
			{
				// Every later tile is compared with the first tile, not with the previous one, and
				// a field it disagrees on is blanked. A blank is never restored, so the field ends
				// up showing a value only when all tiles share it. Example: spawn chances 100, 100
				// and 50 leave spawnChanceText at "".
				if (levelEditorTile.tileName != tileName)
				{
					tileNameText = "";
				}
				if (levelEditorTile.spawnChance != spawnChance)
				{
					spawnChanceText = "";
				}
				if (levelEditorTile.spawnChance2 != spawnChance2)
				{
					spawnChance2Text = "";
				}
				if (levelEditorTile.spawnChance3 != spawnChance3)
				{
					spawnChance3Text = "";
				}
				if (levelEditorTile.important != important)
				{
					importantText = "";
				}
				if (levelEditorTile.ownedByID != ownedByID)
				{
					ownedByIDText = "";
				}
				if (levelEditorTile.ownerID != ownerID)
				{
					ownerIDText = "";
				}
				if (levelEditorTile.extraVar != extraVar)
				{
					extraVarText = "";
				}
				// String != compares the text by value, so two tiles holding equal strings keep
				// the field filled.
				if (levelEditorTile.extraVarString != extraVarString)
				{
					extraVarStringText = "";
				}
				if (levelEditorTile.extraVarString2 != extraVarString2)
				{
					extraVarString2Text = "";
				}
				if (levelEditorTile.extraVarString3 != extraVarString3)
				{
					extraVarString3Text = "";
				}
				if (levelEditorTile.extraVarString4 != extraVarString4)
				{
					extraVarString4Text = "";
				}
				if (levelEditorTile.multipleInChunk != multipleInChunk)
				{
					multipleInChunkText = "";
				}
				if (levelEditorTile.prison != prison)
				{
					prisonText = "";
				}
				if (levelEditorTile.floorLayer != floorLayer)
				{
					layerText = "";
				}
				if (levelEditorTile.protectsProperty != protectsProperty)
				{
					protectsPropertyText = "";
				}
				if (levelEditorTile.patrolNum != patrolNum)
				{
					patrolNumText = "";
				}
				if (levelEditorTile.pointNum != pointNum)
				{
					pointNumText = "";
				}
				if (levelEditorTile.objectCount != objectCount)
				{
					objectCountText = "";
				}
				if (levelEditorTile.oneOfEachScene != oneOfEachScene)
				{
					oneOfEachSceneText = "";
				}
				if (levelEditorTile.direction != direction)
				{
					directionText = "";
				}
				if (levelEditorTile.defaultGoal != defaultGoal)
				{
					defaultGoalText = "";
				}
				if (levelEditorTile.lightSize != lightSize)
				{
					lightSizeText = "";
				}
				if (levelEditorTile.lightSizeMedX != lightSizeMedX)
				{
					lightSizeMedXText = "";
				}
				if (levelEditorTile.lightSizeMedY != lightSizeMedY)
				{
					lightSizeMedYText = "";
				}
				if (levelEditorTile.onlyFull != onlyFull)
				{
					onlyFullText = "";
				}
				if (levelEditorTile.onlyMed != onlyMed)
				{
					onlyMedText = "";
				}
				if (levelEditorTile.rotation != rotation)
				{
					rotationText = "";
				}
				if (levelEditorTile.directionX != directionX)
				{
					directionXText = "";
				}
				if (levelEditorTile.directionY != directionY)
				{
					directionYText = "";
				}
				if (levelEditorTile.specificQuest != specificQuest)
				{
					specificQuestText = "";
				}
			}
        }

		// Writes the agreed texts into the current panel's input fields, then refreshes the labels
		// and checkboxes that depend on them.
		switch (currentInterface)
		{
			case "Walls":
				tileNameWall.text = tileNameText;
				// The label shows the display name found for the tile name in the "Object"
				// category; SetNameText falls back to the raw name in some cases.
				SetNameText(tileNameWall, tileNameText, "Object");
				spawnChanceWall.text = spawnChanceText;
				ownedByIDWall.text = ownedByIDText;
				extraVarWall.text = extraVarText;
				// Sets the toggle from "1" or "0". An empty text, meaning the selection is mixed,
				// shows the "CheckedBox2" overlay instead.
				SetCheckbox(extraVarWall, extraVarText);
				multipleInChunkWall.text = multipleInChunkText;
				break;
			case "Floors":
				tileNameFloor.text = tileNameText;
				SetNameText(tileNameFloor, tileNameText, "Object");
				spawnChanceFloor.text = spawnChanceText;
				ownedByIDFloor.text = ownedByIDText;
				extraVarFloor.text = extraVarText;
				multipleInChunkFloor.text = multipleInChunkText;
				prisonFloor.text = prisonText;
				layerFloor.text = layerText;
				directionFloor.text = directionText;
				SetNameText(directionFloor, directionText, "Interface");
				// The direction selector is shown only when every selected floor is a
				// ConveyorBelt. For other floors it is hidden, though its text and label were
				// still set.
				if (tileNameText == "ConveyorBelt")
				{
					directionFloor.gameObject.SetActive(true);

					SetNameText(directionFloor, directionText, "Interface");
				}
				else
				{
					directionFloor.gameObject.SetActive(false);
				}
				break;
			case "Objects":
				tileNameObject.text = tileNameText;
				SetNameText(tileNameObject, tileNameText, "Object");
				spawnChanceObject.text = spawnChanceText;
				importantObject.text = importantText;
				SetCheckbox(importantObject, importantText);
				ownedByIDObject.text = ownedByIDText;
				extraVarObject.text = extraVarText;

				// Which extra-variable controls appear depends on the object's name. Door,
				// FlameGrate, LaserEmitter and Elevator use the numeric extraVar, labelled through
				// SetNameText's table. ChestBasic and Safe use three item strings, and Sign uses
				// the first string as its text. If the selected objects have different names,
				// tileNameText is "" and the last branch hides all four controls.
				if (tileNameText == "Door" || tileNameText == "FlameGrate" || tileNameText == "LaserEmitter" || tileNameText == "Elevator")
				{
					extraVarObject.gameObject.SetActive(true);

					SetNameText(extraVarObject, extraVarText, "Interface");
					extraVarStringObject.gameObject.SetActive(false);
					extraVarString2Object.gameObject.SetActive(false);
					extraVarString3Object.gameObject.SetActive(false);
				}
				else if (tileNameText == "ChestBasic" || tileNameText == "Safe")
				{
					extraVarObject.gameObject.SetActive(false);
					extraVarStringObject.gameObject.SetActive(true);
					extraVarString2Object.gameObject.SetActive(true);
					extraVarString3Object.gameObject.SetActive(true);
					SetNameText(extraVarStringObject, extraVarStringText, "Item");
					SetNameText(extraVarString2Object, extraVarString2Text, "Item");
					SetNameText(extraVarString3Object, extraVarString3Text, "Item");
				}
				else if (tileNameText == "Sign")
				{
					extraVarObject.gameObject.SetActive(false);
					extraVarStringObject.gameObject.SetActive(true);
					// The field receives the first tile's raw string, while curLongDescriptionText
					// receives the agreed text, which is "" when the signs differ.
					extraVarStringObject.text = extraVarString;
					curLongDescriptionText = extraVarStringText;
					// The label only says whether there is text, showing the "HasText" name, and
					// never shows the text itself.
					if (extraVarStringText == "")
					{
						extraVarStringObject.transform.Find("NameText").GetComponent<Text>().text = "";
					}
					else
					{
						extraVarStringObject.transform.Find("NameText").GetComponent<Text>().text = gc.nameDB.GetName("HasText", "Interface");
					}
					extraVarString2Object.gameObject.SetActive(false);
					extraVarString3Object.gameObject.SetActive(false);
				}
				else
				{
					extraVarObject.gameObject.SetActive(false);
					extraVarStringObject.gameObject.SetActive(false);
					extraVarString2Object.gameObject.SetActive(false);
					extraVarString3Object.gameObject.SetActive(false);
				}
				oneOfEachSceneObject.text = oneOfEachSceneText;
				directionObject.text = directionText;
				SetNameText(directionObject, directionText, "Interface");
				break;
			case "Agents":
				tileNameAgent.text = tileNameText;
				SetNameText(tileNameAgent, tileNameText, "Agent");
				spawnChanceAgent.text = spawnChanceText;
				spawnChance2Agent.text = spawnChance2Text;
				spawnChance3Agent.text = spawnChance3Text;
				importantAgent.text = importantText;
				SetCheckbox(importantAgent, importantText);
				ownerIDAgent.text = ownerIDText;
				extraVarAgent.text = extraVarText;

				// The four string fields receive the first tile's raw values, while the labels
				// below are built from the agreed texts, which are blank when the agents differ.
				extraVarStringAgent.text = extraVarString;
				extraVarString2Agent.text = extraVarString2;
				extraVarString3Agent.text = extraVarString3;
				extraVarString4Agent.text = extraVarString4;
				SetNameText(extraVarStringAgent, extraVarStringText, "Item");
				SetNameText(extraVarString2Agent, extraVarString2Text, "Item");
				SetNameText(extraVarString3Agent, extraVarString3Text, "Item");
				// Any exception raised while finding the "NameText" label is caught, which leaves
				// that label unchanged.
				try
				{
					curLongDescriptionText = extraVarString4Text;
					if (extraVarString4Text == "")
					{
						extraVarString4Agent.transform.Find("NameText").GetComponent<Text>().text = "";
					}
					else
					{
						extraVarString4Agent.transform.Find("NameText").GetComponent<Text>().text = gc.nameDB.GetName("HasText", "Interface");
					}
				}
				catch
				{

				}
				defaultGoalAgent.text = defaultGoalText;

				// When the goal is empty or "None", SetNameText shows the "GameChooses" name
				// instead.
				SetNameText(defaultGoalAgent, defaultGoalText, "Interface");
				protectsPropertyAgent.text = protectsPropertyText;
				// SetNameText turns the numeric protects-property value 0, 1 or 2 into a named
				// choice and shows a blank label for anything else.
				SetNameText(protectsPropertyAgent, protectsPropertyText, "Interface");
				patrolNumAgent.text = patrolNumText;
				directionAgent.text = directionText;
				SetNameText(directionAgent, directionText, "Interface");
				break;
			case "Lights":
				tileNameLight.text = tileNameText;
				SetNameText(tileNameLight, tileNameText, "Object");
				spawnChanceLight.text = spawnChanceText;
				lightSizeLight.text = lightSizeText;
				lightSizeMedXLight.text = lightSizeMedXText;
				lightSizeMedYLight.text = lightSizeMedYText;
				onlyFullLight.text = onlyFullText;
				SetCheckbox(onlyFullLight, onlyFullText);
				onlyMedLight.text = onlyMedText;
				SetCheckbox(onlyMedLight, onlyMedText);
				break;
			case "PatrolPoints":
				tileNamePatrolPoint.text = tileNameText;
				spawnChancePatrolPoint.text = spawnChanceText;
				patrolNumPatrolPoint.text = patrolNumText;
				pointNumPatrolPoint.text = pointNumText;
				break;
			case "Items":
				tileNameItem.text = tileNameText;
				SetNameText(tileNameItem, tileNameText, "Item");
				spawnChanceItem.text = spawnChanceText;
				ownedByIDItem.text = ownedByIDText;
				objectCountItem.text = objectCountText;
				break;
			// Looks up the selected tile's name among the level's chunks. The loop does not break,
			// so the last match wins. With an empty selection chunkRef stays null.
			case "Level":
				{
					ChunkData chunkRef = null;
					for (int i = 0; i < chunkDataLevelList.Count; i++)
					{
						if (selectedTiles.Count > 0 && chunkDataLevelList[i].chunkName == selectedTiles[0].tileName)
						{
							chunkRef = chunkDataLevelList[i];
						}
					}

					// With no matching chunk, the panel shows the tile's own values: its display
					// name, its rotation and flip checkboxes, and its quest.
					if (chunkRef == null)
					{
						tileNameChunkSelect.text = "";
						specificQuestChunk.text = "None";
						SetNameText(specificQuestChunk, "None", "Interface");
						string saveName = "";
						if (tileNameText != "" && tileNameText != null)
						{
							saveName = gc.nameDB.GetName(tileNameText, "Object");
						}
						// A name lookup whose result contains "E_" is replaced by the raw tile
						// name, the same rule SetNameText applies at its end.
						if (saveName.Contains("E_") == true)
						{
							saveName = tileNameText;
						}
						SetNameText(tileNameChunkSelect, saveName, "Interface");
						tileNameChunk.text = tileNameText;
						SetNameText(tileNameChunk, tileNameText, "Interface");
						rotationChunk.text = rotationText;
						SetCheckbox(rotationChunk, rotationText);
						directionXChunk.text = directionXText;
						SetCheckbox(directionXChunk, directionXText);
						directionYChunk.text = directionYText;
						SetCheckbox(directionYChunk, directionYText);
						// An empty quest is shown as "None" in both the field and its label.
						if (specificQuest == "")
						{
							specificQuestText = "None";
						}
						specificQuestChunk.text = specificQuestText;
						SetNameText(specificQuestChunk, specificQuestText, "Interface");
					}
					else
					{
						// The chunk was found in the level list. Next the code checks whether it
						// is also one of the chunks in chunkLoadBasic's two lists.
						bool found = false;
						for (int i = 0; i < chunkLoadBasic.chunkListBasic.Count; i++)
						{
							if (chunkLoadBasic.chunkListBasic[i].chunkName == chunkRef.chunkName)
							{
								found = true;
								break;
							}
						}
						if (found == false)
						{
							for (int i = 0; i < chunkLoadBasic.chunkListBasic2.Count; i++)
							{
								if (chunkLoadBasic.chunkListBasic2[i].chunkName == chunkRef.chunkName)
								{
									found = true;
									break;
								}
							}
						}

						// When the chunk is in neither list, its name goes into the label
						// unchanged, because SetNameText passes names through for this field.
						if (found == false)
						{
							SetNameText(tileNameChunkSelect, chunkRef.chunkName, "Interface");
						}
						else
						{
							// Builds the label as "<description name>_<size>_<n>", where n counts
							// the chunks with the same description and shape in the combined list
							// up to and including this chunk. For example, the third such chunk
							// with shape 0 gets "<description name>_1x1_3". If no chunk in the
							// combined list has a matching name, n is the total count of similar
							// chunks.
							int similarCount = 0;

							// Holds chunkListBasic followed by chunkListBasic2. This order decides
							// the position count n, so changing it renumbers the labels.
							List<ChunkData> chunkDataCombined = new List<ChunkData>();
							for (int i = 0; i < chunkLoadBasic.chunkListBasic.Count; i++)
							{
								chunkDataCombined.Add(chunkLoadBasic.chunkListBasic[i]);
							}
							for (int i = 0; i < chunkLoadBasic.chunkListBasic2.Count; i++)
							{
								chunkDataCombined.Add(chunkLoadBasic.chunkListBasic2[i]);
							}
							for (int i = 0; i < chunkDataCombined.Count; i++)
							{
								if (chunkDataCombined[i].description == chunkRef.description && chunkDataCombined[i].shape == chunkRef.shape)
								{
									similarCount++;
									if (chunkDataCombined[i].chunkName == chunkRef.chunkName)
									{
										break;
									}
								}
							}
							string tempName = gc.nameDB.GetName(chunkRef.description, "Object") + "_";
							// Shape 5 is labelled 1x2 and shape 6 is labelled 2x2. Any other
							// positive shape is labelled 1x1 followed by its "ChunkType" name in
							// brackets, and shape 0 or below is labelled plain 1x1.
							if (chunkRef.shape != 5 && chunkRef.shape != 6)
							{
								if (chunkRef.shape > 0)
								{
									tempName += "1x1 (" + gc.nameDB.GetName("ChunkType" + (int)chunkRef.shape, "Interface") + ")_";
								}
								else
								{
									tempName += "1x1" + "_";
								}
							}
							else if (chunkRef.shape == 5)
							{
								tempName += "1x2" + "_";
							}
							else if (chunkRef.shape == 6)
							{
								tempName += "2x2" + "_";
							}

							tempName += similarCount.ToString();

							// Shapes 10 and 11 discard the built name and show the LevelStart or
							// LevelEnd name instead.
							if (chunkRef.shape == 10)
							{
								tempName = gc.nameDB.GetName("LevelStart", "Interface");
							}
							else if (chunkRef.shape == 11)
							{
								tempName = gc.nameDB.GetName("LevelEnd", "Interface");
							}

							// The field keeps the real chunk name while the label shows the built
							// name, so GetTileName on the Level panel still returns the chunk
							// name.
							tileNameChunkSelect.text = selectedTiles[0].tileName;
							SetNameText(tileNameChunkSelect, tempName, "Interface");
						}

						// The quest is taken from the first selected tile only and is shown as
						// "None" when empty.
						specificQuestChunk.text = selectedTiles[0].specificQuest;
						string tempQuestName = selectedTiles[0].specificQuest;
						if (tempQuestName == "")
						{
							tempQuestName = "None";
						}
						SetNameText(specificQuestChunk, tempQuestName, "Interface");
					}
				}
				break;
		}
	}

   
    /// <summary>
    /// Handles a checkbox change on one of the panels by writing "1" or "0" into the input field
    /// the checkbox belongs to. It returns at once while autoToggling is set, so changes made by
    /// SetCheckbox are ignored. checkboxType must be one of the names listed; for any other name
    /// checkedField stays null and the Find call below throws.
    /// </summary>
    public void CheckedCheckbox(string checkboxType)
    {
        if (autoToggling == true)
        {
            return;
        }
        InputField checkedField = null;
        switch (checkboxType)
        {
            case "ExtraVarWall":
                checkedField = extraVarWall;
                break;
            case "ImportantAgent":
                checkedField = importantAgent;
                break;
            case "ImportantObject":
                checkedField = importantObject;
                break;
            case "OnlyMedLight":
                checkedField = onlyMedLight;
                break;
            case "OnlyFullLight":
                checkedField = onlyFullLight;
                break;
            case "Rotation":
                checkedField = rotationChunk;
                break;
            case "DirectionX":
                checkedField = directionXChunk;
                break;
            case "DirectionY":
                checkedField = directionYChunk;
                break;
        }
        // The toggle is the "Checkbox" child of the field's transform; the same path is used in
        // SetCheckbox.
        Toggle checkMark = checkedField.transform.Find("Checkbox").GetComponent<Toggle>();

        if (checkMark.isOn == true)
        {
            checkedField.text = "1";
        }
        else
        {
            checkedField.text = "0";
        }
        // Once the user picks a state the value is no longer mixed, so the overlay that
        // SetCheckbox shows for mixed selections is hidden.
        checkMark.transform.Find("CheckedBox2").gameObject.SetActive(false);
        // In level mode the chunk preview is redrawn so that the rotation and direction flags take
        // effect at once.
        if (levelMode == true)
        {
            FillChunkPreviewWindow(loadedChunkData, true);
        }

    }


    /// <summary>
    /// Sets the field's checkbox from its text: "1" turns it on and anything else turns it off.
    /// autoToggling is raised around the change so that CheckedCheckbox, if it runs meanwhile, does
    /// not write back into the field. An empty text, meaning the selection is mixed, also shows the
    /// "CheckedBox2" overlay.
    /// </summary>
    public void SetCheckbox(InputField originalField, string tileNameText)
    {
        Toggle checkMark = originalField.transform.Find("Checkbox").GetComponent<Toggle>();

        autoToggling = true;
        if (tileNameText == "1")
        {
            checkMark.isOn = true;
        }
        else
        {
            checkMark.isOn = false;
        }
        autoToggling = false;

        if (tileNameText == "")
        {
            checkMark.transform.Find("CheckedBox2").gameObject.SetActive(true);
        }
        else
        {
            checkMark.transform.Find("CheckedBox2").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Fills the "NameText" label of originalField. It first looks tileNameText up in the name
    /// database under textType, then replaces that result with a field-specific name chosen by the
    /// field's GameObject name. Any result that contains "E_" falls back to the raw text.
    /// </summary>
    public void SetNameText(InputField originalField, string tileNameText, string textType)
    {
        string tempName = gc.nameDB.GetName(tileNameText, textType);

        // Protects-property values 0, 1 and 2 map to the NoButton, Hateful and Annoyed names. Any
        // other value, including "" for a mixed selection, gives a blank label.
        if (originalField.name == "ProtectsPropertyAgent")
        {
            switch (tileNameText)
            {
                case "0":
                    tempName = gc.nameDB.GetName("NoButton", "Interface");
                    break;
                case "1":
                    tempName = gc.nameDB.GetName("Hateful", "Interface");
                    break;
                case "2":
                    tempName = gc.nameDB.GetName("Annoyed", "Interface");
                    break;
                default:
                    tempName = "";
                    break;
            }
        }
        else if (originalField.name == "DirectionAgent" || originalField.name == "DirectionObject" || originalField.name == "DirectionFloor")
        {
            // N, S, E and W map to compass names, and any other value shows the "None" name. The
            // "None" name is blanked when more than one tile is selected, but shared compass
            // directions still show for several tiles.
            switch (tileNameText)
            {
                case "N":
                    tempName = gc.nameDB.GetName("North", "Interface");
                    break;
                case "S":
                    tempName = gc.nameDB.GetName("South", "Interface");
                    break;
                case "E":
                    tempName = gc.nameDB.GetName("East", "Interface");
                    break;
                case "W":
                    tempName = gc.nameDB.GetName("West", "Interface");
                    break;
                case "None":
                    tempName = gc.nameDB.GetName("None", "Interface");
                    if (selectedTiles.Count > 1)
                    {
                        tempName = "";
                    }
                    break;
                default:
                    tempName = gc.nameDB.GetName("None", "Interface");
                    if (selectedTiles.Count > 1)
                    {
                        tempName = "";
                    }
                    break;
            }
        }
        else if (originalField.name == "TileNameChunk" || originalField.name == "TileNameChunkSelect")
        {
            // Chunk names are shown exactly as given, with no database lookup.
            tempName = tileNameText;
        }
        else if (originalField.name == "ChunkSpecialType")
        {
            // Uses the same "ChunkType" key prefix that UpdateInterface uses when it builds chunk
            // labels.
            tempName = gc.nameDB.GetName("ChunkType" + tileNameText, "Interface");
        }
        else if (originalField.name == "DefaultGoalAgent")
        {
            // Any other goal keeps the general "Interface" lookup made above.
            if (tileNameText == "None" || tileNameText == "")
            {
                tempName = gc.nameDB.GetName("GameChooses", "Interface");
            }
        }
        else if (originalField.name == "ExtraVarObject")
        {
            // The meaning of extraVar depends on the object's name, read from tileNameObject. A
            // value missing from an object's table shows "-"; for example, a Door with value 6
            // shows "-". Objects other than these four keep the general lookup.
            switch (tileNameObject.text)
            {
                case "Door":
                    switch (tileNameText)
                    {
                        case "0":
                            tempName = gc.nameDB.GetName("Normal", "Interface");
                            break;
                        case "1":
                            tempName = gc.nameDB.GetName("LockedMaterialRandom", "Interface");
                            break;
                        case "8":
                            tempName = gc.nameDB.GetName("LockedNormal", "Interface");
                            break;
                        case "7":
                            tempName = gc.nameDB.GetName("LockedSteel", "Interface");
                            break;
                        case "2":
                            tempName = gc.nameDB.GetName("DoorNoEntry", "Interface");
                            break;
                        case "3":
                            tempName = gc.nameDB.GetName("LockDetonatorNoRandom", "Interface");
                            break;
                        case "4":
                            tempName = gc.nameDB.GetName("DetonatorRandom", "Interface");
                            break;
                        case "5":
                            tempName = gc.nameDB.GetName("LockDetonator", "Interface");
                            break;
                        case "9":
                            tempName = gc.nameDB.GetName("Arena", "Interface");
                            break;
                        case "10":
                            tempName = gc.nameDB.GetName("PanicRoom", "Interface");
                            break;
                        default:
                            tempName = "-";
                            break;
                    }
                    break;
                case "FlameGrate":
                    switch (tileNameText)
                    {
                        case "0":
                            tempName = gc.nameDB.GetName("Intermittent", "Interface");
                            break;
                        case "1":
                            tempName = gc.nameDB.GetName("Constant", "Interface");
                            break;
                        default:
                            tempName = "-";
                            break;
                    }
                    break;
                case "LaserEmitter":
                    switch (tileNameText)
                    {
                        case "0":
                            tempName = gc.nameDB.GetName("Normal", "Interface");
                            break;
                        case "1":
                            tempName = gc.nameDB.GetName("WeaponDetector", "Interface");
                            break;
                        case "2":
                            tempName = gc.nameDB.GetName("Explosive", "Interface");
                            break;
                        case "3":
                            tempName = gc.nameDB.GetName("Alarm", "Interface");
                            break;
                        default:
                            tempName = "-";
                            break;
                    }
                    break;
                case "Elevator":
                    switch (tileNameText)
                    {
                        case "0":
                            tempName = gc.nameDB.GetName("LevelStart", "Interface");
                            break;
                        case "1":
                            tempName = gc.nameDB.GetName("LevelEnd", "Interface");
                            break;
                        default:
                            tempName = "-";
                            break;
                    }
                    break;
            }
        }
        // A lookup result containing "E_" is swapped for the raw text, so the label shows the
        // value itself rather than that result.
        if (tempName.Contains("E_"))
        {
            tempName = tileNameText;
        }
        originalField.transform.Find("NameText").GetComponent<Text>().text = tempName;
    }

    /// <summary>
    /// Copies the chunk name field's text into chunkName unchanged, including an empty text.
    /// </summary>
    public void SetChunkName()
    {
        chunkName = chunkNameField.text;
    }
    /// <summary>
    /// Copies the level title field's text into levelTitle.
    /// </summary>
    public void SetLevelTitle()
    {
        levelTitle = levelTitleField.text;
    }

    /// <summary>
    /// Copies the chunk description field's text into chunkDescription.
    /// </summary>
    public void SetChunkDescription()
    {
        chunkDescription = chunkDescriptionField.text;
    }

    /// <summary>
    /// Returns the text of the current panel's tile-name field, or "" for an unknown panel. On the
    /// Level panel this is the chunk selector, whose text holds the real chunk name rather than the
    /// label.
    /// </summary>
    public string GetTileName()
    {
        string tileNameText = "";
        switch (currentInterface)
        {
            case "Walls":
                tileNameText = tileNameWall.text;
                break;
            case "Floors":
                tileNameText = tileNameFloor.text;
                break;
            case "Objects":
                tileNameText = tileNameObject.text;
                break;
            case "Agents":
                tileNameText = tileNameAgent.text;
                break;
            case "Lights":
                tileNameText = tileNameLight.text;
                break;
            case "PatrolPoints":
                tileNameText = tileNamePatrolPoint.text;
                break;
            case "Items":
                tileNameText = tileNameItem.text;
                break;
            case "Level":
                tileNameText = tileNameChunkSelect.text;
                break;
        }

        return tileNameText;
    }

    /// <summary>
    /// Applies the panel's tile name to every selected tile and redraws each tile's image. An empty
    /// name leaves the names unchanged but still refreshes the images.
    /// </summary>
    public void SetTileName()
    {
        string tileNameText = "";
        string setTileName = "";

        tileNameText = GetTileName();
        setTileName = tileNameText;
        LevelEditorTile lastSelectedTile = null;

        foreach (LevelEditorTile levelEditorTile in selectedTiles)
        {
            if (tileNameText != "")
            {
                levelEditorTile.tileName = setTileName;
            }
            SetTileImage(levelEditorTile);
            lastSelectedTile = levelEditorTile;
        }

        // The tilemap is rebuilt once, through the last selected tile, and only when the editor is
        // neither in level mode nor using a square. An empty selection skips the rebuild.
        if (lastSelectedTile != null && levelMode == false && usingSquare == false)
        {
            lastSelectedTile.tileMap.Build();
        }
    }

    /// <summary>
    /// Reads the spawn chance from the current panel, clamps it to 0 to 100 and stores it on every
    /// selected tile. For example, "150" stores 100 and rewrites the field to "100", and "-5"
    /// stores 0. An empty field, as after a mixed selection, changes nothing. On the Level panel or
    /// an unknown panel the text stays "", so originalField is never used while null.
    /// </summary>
    public void SetSpawnChance()
    {
        int spawnChanceAmount = 0;
        string spawnChanceText = "";
        InputField originalField = null;

        switch (currentInterface)
        {
            case "Walls":
                originalField = spawnChanceWall;
                spawnChanceText = spawnChanceWall.text;
                break;
            case "Floors":
                originalField = spawnChanceFloor;
                spawnChanceText = spawnChanceFloor.text;
                break;
            case "Objects":
                originalField = spawnChanceObject;
                spawnChanceText = spawnChanceObject.text;
                break;
            case "Agents":
                originalField = spawnChanceAgent;
                spawnChanceText = spawnChanceAgent.text;
                break;
            case "Lights":
                originalField = spawnChanceLight;
                spawnChanceText = spawnChanceLight.text;
                break;
            case "PatrolPoints":
                originalField = spawnChancePatrolPoint;
                spawnChanceText = spawnChancePatrolPoint.text;
                break;
            case "Items":
                originalField = spawnChanceItem;
                spawnChanceText = spawnChanceItem.text;
                break;
            default:
                break;
        }

        if (spawnChanceText != "")
        {
            // Text that does not parse as an integer is caught, which leaves the amount at 0. That
            // 0 is then stored on every selected tile while the field keeps the text as typed.
            try
            {
                spawnChanceAmount = int.Parse(spawnChanceText);
            }
            catch
            {

            }
            if (spawnChanceAmount < 0)
            {
                spawnChanceAmount = 0;
                originalField.text = "0";
            }
            else if (spawnChanceAmount > 100)
            {
                spawnChanceAmount = 100;
                originalField.text = "100";
            }

            foreach (LevelEditorTile levelEditorTile in selectedTiles)
            {
                levelEditorTile.spawnChance = spawnChanceAmount;
            }
        }
    }

    /// <summary>
    /// Same rules as SetSpawnChance, but it reads only the Agents panel's second spawn chance; on
    /// any other panel the text stays "" and nothing changes.
    /// </summary>
    public void SetSpawnChance2()
    {
        int spawnChanceAmount = 0;
        string spawnChanceText = "";

        switch (currentInterface)
        {
            case "Agents":
                spawnChanceText = spawnChance2Agent.text;
                break;
        }

        // Clamping rewrites spawnChance2Agent directly, since this is the only field the method
        // reads.
        if (spawnChanceText != "")
        {
            try
            {
                spawnChanceAmount = int.Parse(spawnChanceText);
            }
            catch
            {

            }
            if (spawnChanceAmount < 0)
            {
                spawnChanceAmount = 0;
                spawnChance2Agent.text = "0";
            }
            else if (spawnChanceAmount > 100)
            {
                spawnChanceAmount = 100;
                spawnChance2Agent.text = "100";
            }

            foreach (LevelEditorTile levelEditorTile in selectedTiles)
            {
                levelEditorTile.spawnChance2 = spawnChanceAmount;
            }
        }
    }

    /// <summary>
    /// Same rules as SetSpawnChance2, applied to the Agents panel's third spawn chance.
    /// </summary>
    public void SetSpawnChance3()
    {
        int spawnChanceAmount = 0;
        string spawnChanceText = "";

        switch (currentInterface)
        {
            case "Agents":
                spawnChanceText = spawnChance3Agent.text;
                break;
        }

        if (spawnChanceText != "")
        {
            try
            {
                spawnChanceAmount = int.Parse(spawnChanceText);
            }
            catch
            {

            }
            if (spawnChanceAmount < 0)
            {
                spawnChanceAmount = 0;
                spawnChance3Agent.text = "0";
            }
            else if (spawnChanceAmount > 100)
            {
                spawnChanceAmount = 100;
                spawnChance3Agent.text = "100";
            }

            foreach (LevelEditorTile levelEditorTile in selectedTiles)
            {
                levelEditorTile.spawnChance3 = spawnChanceAmount;
            }
        }
    }

    /// <summary>
    /// Reads the owner ID from the current panel and stores it on every selected tile. Agents and
    /// the remaining panels are not handled, so their text stays "" and nothing changes. Text that
    /// does not parse leaves the amount at 0 before clamping.
    /// </summary>
    public void SetOwnedByID()
    {
        int ownedByIDAmount = 0;
        string ownedByIDText = "";
        InputField originalField = null;

        switch (currentInterface)
        {
            case "Walls":
                originalField = ownedByIDWall;
                ownedByIDText = ownedByIDWall.text;
                break;
            case "Floors":
                originalField = ownedByIDFloor;
                ownedByIDText = ownedByIDFloor.text;
                break;
            case "Objects":
                originalField = ownedByIDObject;
                ownedByIDText = ownedByIDObject.text;
                break;
            case "Items":
                originalField = ownedByIDItem;
                ownedByIDText = ownedByIDItem.text;
                break;
            default:
                break;
        }

        if (ownedByIDText != "")
        {
            try
            {
                ownedByIDAmount = int.Parse(ownedByIDText);
            }
            catch
            {

            }
            // Floors are clamped to a minimum of 1 and other panels to a minimum of 0, with no
            // upper limit. For example, a floor entry of "0" stores 1 and rewrites the field to
            // "1".
            if (currentInterface == "Floors")
            {
                if (ownedByIDAmount < 1)
                {
                    ownedByIDAmount = 1;
                    originalField.text = "1";
                }
            }
            else
            {
                if (ownedByIDAmount < 0)
                {
                    ownedByIDAmount = 0;
                    originalField.text = "0";
                }
            }

            foreach (LevelEditorTile levelEditorTile in selectedTiles)
            {
                levelEditorTile.ownedByID = ownedByIDAmount;
            }
        }
    }
}
