public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Stores one chunk's floor tiles in the streaming cache. The four arrays are parallel and read
	/// by the same index, so yArray, destroyedArray and floorTypeArray must be at least as long as
	/// xArray or the loop throws IndexOutOfRangeException. Lists already in the cache entry are
	/// replaced, not merged.
	/// </summary>
	public void LoadChunkWorldDataFloor(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] destroyedArray, floorMaterialType[] floorTypeArray)
	{
		// The key is "x,y", so chunk (3,-2) gives "3,-2". Every world-data dictionary and the
		// unmodified record use this same key, which keeps a chunk's floor, object, agent, item
		// and light data lined up.
		string key = chunkPosX.ToString() + "," + chunkPosY.ToString();
		WorldDataFloor worldDataFloor = new WorldDataFloor();
		// An existing cache entry is reused. Otherwise the new empty entry is registered first and
		// filled below, so the dictionary always holds the instance that receives the lists.
		if (gc.saveLoadStreaming.allWorldDataFloor.ContainsKey(key))
		{
			worldDataFloor = gc.saveLoadStreaming.allWorldDataFloor[key];
		}
		else
		{
			gc.saveLoadStreaming.allWorldDataFloor[key] = worldDataFloor;
		}
		// Every loader also makes sure an unmodified record exists, and it overwrites that
		// record's chunkID even when the record was already there.
		WorldDataUnmodified worldDataUnmodified = new WorldDataUnmodified();
		if (gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(key))
		{
			worldDataUnmodified = gc.saveLoadStreaming.allWorldDataUnmodified[key];
		}
		else
		{
			gc.saveLoadStreaming.allWorldDataUnmodified[key] = worldDataUnmodified;
		}
		worldDataUnmodified.chunkID = chunkID;
		// New lists are built rather than cleared, so anything still holding the old lists keeps
		// its old contents.
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> list2 = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<bool> list3 = new System.Collections.Generic.List<bool>();
		System.Collections.Generic.List<floorMaterialType> list4 = new System.Collections.Generic.List<floorMaterialType>();
		for (int i = 0; i < xArray.Length; i++)
		{
			list.Add(xArray[i]);
			list2.Add(yArray[i]);
			list3.Add(destroyedArray[i]);
			list4.Add(floorTypeArray[i]);
		}
		worldDataFloor.xList = list;
		worldDataFloor.yList = list2;
		worldDataFloor.destroyedList = list3;
		worldDataFloor.floorTypeList = list4;
	}

	/// <summary>
	/// Same pattern as the floor loader, but positions are floats and each object carries a damage
	/// total. Empty arrays leave the entry with empty lists.
	/// </summary>
	public void LoadChunkWorldDataObject(int chunkPosX, int chunkPosY, int chunkID, float[] xArray, float[] yArray, bool[] destroyedArray, int[] damageTotalArray)
	{
		string key = chunkPosX.ToString() + "," + chunkPosY.ToString();
		WorldDataObject worldDataObject = new WorldDataObject();
		if (gc.saveLoadStreaming.allWorldDataObject.ContainsKey(key))
		{
			worldDataObject = gc.saveLoadStreaming.allWorldDataObject[key];
		}
		else
		{
			gc.saveLoadStreaming.allWorldDataObject[key] = worldDataObject;
		}
		WorldDataUnmodified worldDataUnmodified = new WorldDataUnmodified();
		if (gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(key))
		{
			worldDataUnmodified = gc.saveLoadStreaming.allWorldDataUnmodified[key];
		}
		else
		{
			gc.saveLoadStreaming.allWorldDataUnmodified[key] = worldDataUnmodified;
		}
		worldDataUnmodified.chunkID = chunkID;
		System.Collections.Generic.List<float> list = new System.Collections.Generic.List<float>();
		System.Collections.Generic.List<float> list2 = new System.Collections.Generic.List<float>();
		System.Collections.Generic.List<bool> list3 = new System.Collections.Generic.List<bool>();
		System.Collections.Generic.List<int> list4 = new System.Collections.Generic.List<int>();
		for (int i = 0; i < xArray.Length; i++)
		{
			list.Add(xArray[i]);
			list2.Add(yArray[i]);
			list3.Add(destroyedArray[i]);
			list4.Add(damageTotalArray[i]);
		}
		worldDataObject.xList = list;
		worldDataObject.yList = list2;
		worldDataObject.destroyedList = list3;
		worldDataObject.damageTotalList = list4;
	}

	public void LoadChunkWorldDataAgent(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] deadArray)
	{
		// Skipped on the server player, so only other peers fill their cache here.
		if (!gc.serverPlayer)
		{
			string key = chunkPosX.ToString() + "," + chunkPosY.ToString();
			WorldDataAgent worldDataAgent = new WorldDataAgent();
			if (gc.saveLoadStreaming.allWorldDataAgent.ContainsKey(key))
			{
				worldDataAgent = gc.saveLoadStreaming.allWorldDataAgent[key];
			}
			else
			{
				gc.saveLoadStreaming.allWorldDataAgent[key] = worldDataAgent;
			}
			WorldDataUnmodified worldDataUnmodified = new WorldDataUnmodified();
			if (gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(key))
			{
				worldDataUnmodified = gc.saveLoadStreaming.allWorldDataUnmodified[key];
			}
			else
			{
				gc.saveLoadStreaming.allWorldDataUnmodified[key] = worldDataUnmodified;
			}
			worldDataUnmodified.chunkID = chunkID;
			System.Collections.Generic.List<float> list = new System.Collections.Generic.List<float>();
			System.Collections.Generic.List<float> list2 = new System.Collections.Generic.List<float>();
			System.Collections.Generic.List<bool> list3 = new System.Collections.Generic.List<bool>();
			for (int i = 0; i < xArray.Length; i++)
			{
				// Grid positions arrive as ints and are widened to float, because WorldDataAgent
				// keeps float lists.
				list.Add((float)xArray[i]);
				list2.Add((float)yArray[i]);
				list3.Add(deadArray[i]);
			}
			worldDataAgent.xList = list;
			worldDataAgent.yList = list2;
			worldDataAgent.deadList = list3;
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcStreamingLoadChunkWorldDataItem(int chunkPosX, int chunkPosY, int chunkID, float[] xArray, float[] yArray, string[] itemNameArray)
	{
		// The host skips this RPC, so only remote clients write item data into their cache.
		if (!gc.serverPlayer)
		{
			string key = chunkPosX.ToString() + "," + chunkPosY.ToString();
			WorldDataItem worldDataItem = new WorldDataItem();
			if (gc.saveLoadStreaming.allWorldDataItem.ContainsKey(key))
			{
				worldDataItem = gc.saveLoadStreaming.allWorldDataItem[key];
			}
			else
			{
				gc.saveLoadStreaming.allWorldDataItem[key] = worldDataItem;
			}
			WorldDataUnmodified worldDataUnmodified = new WorldDataUnmodified();
			if (gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(key))
			{
				worldDataUnmodified = gc.saveLoadStreaming.allWorldDataUnmodified[key];
			}
			else
			{
				gc.saveLoadStreaming.allWorldDataUnmodified[key] = worldDataUnmodified;
			}
			worldDataUnmodified.chunkID = chunkID;
			System.Collections.Generic.List<float> list = new System.Collections.Generic.List<float>();
			System.Collections.Generic.List<float> list2 = new System.Collections.Generic.List<float>();
			System.Collections.Generic.List<string> list3 = new System.Collections.Generic.List<string>();
			for (int i = 0; i < xArray.Length; i++)
			{
				list.Add(xArray[i]);
				list2.Add(yArray[i]);
				list3.Add(itemNameArray[i]);
			}
			worldDataItem.xList = list;
			worldDataItem.yList = list2;
			worldDataItem.itemNameList = list3;
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcStreamingLoadChunkWorldDataLight(int chunkPosX, int chunkPosY, int chunkID, int[] xArray, int[] yArray, bool[] destroyedArray)
	{
		// The host skips this RPC, so only remote clients write light data into their cache.
		if (!gc.serverPlayer)
		{
			string key = chunkPosX.ToString() + "," + chunkPosY.ToString();
			WorldDataLight worldDataLight = new WorldDataLight();
			if (gc.saveLoadStreaming.allWorldDataLight.ContainsKey(key))
			{
				worldDataLight = gc.saveLoadStreaming.allWorldDataLight[key];
			}
			else
			{
				gc.saveLoadStreaming.allWorldDataLight[key] = worldDataLight;
			}
			WorldDataUnmodified worldDataUnmodified = new WorldDataUnmodified();
			if (gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(key))
			{
				worldDataUnmodified = gc.saveLoadStreaming.allWorldDataUnmodified[key];
			}
			else
			{
				gc.saveLoadStreaming.allWorldDataUnmodified[key] = worldDataUnmodified;
			}
			worldDataUnmodified.chunkID = chunkID;
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
			System.Collections.Generic.List<int> list2 = new System.Collections.Generic.List<int>();
			System.Collections.Generic.List<bool> list3 = new System.Collections.Generic.List<bool>();
			for (int i = 0; i < xArray.Length; i++)
			{
				list.Add(xArray[i]);
				list2.Add(yArray[i]);
				list3.Add(destroyedArray[i]);
			}
			worldDataLight.xList = list;
			worldDataLight.yList = list2;
			worldDataLight.destroyedList = list3;
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcStreamingLoadChunkWorldDataUnmodified(int chunkPosX, int chunkPosY, int chunkID)
	{
		if (!gc.serverPlayer)
		{
			string key = chunkPosX.ToString() + "," + chunkPosY.ToString();
			// A record is created only when missing. Unlike the data loaders, this leaves an
			// existing record's chunkID unchanged.
			if (!gc.saveLoadStreaming.allWorldDataUnmodified.ContainsKey(key))
			{
				WorldDataUnmodified worldDataUnmodified = new WorldDataUnmodified();
				worldDataUnmodified.chunkID = chunkID;
				gc.saveLoadStreaming.allWorldDataUnmodified[key] = worldDataUnmodified;
			}
		}
	}

	[UnityEngine.Networking.Command]
	public void CmdStreamingLoadChunkWorldData(int chunkPosX, int chunkPosY)
	{
		// Runs on the server. It turns the grid position into a chunk ID and hands both to
		// StreamingLoadChunkWorldData.
		int chunkID = gc.streamingWorldController.GetChunkID(chunkPosX, chunkPosY);
		StreamingLoadChunkWorldData(chunkPosX, chunkPosY, chunkID);
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcStreamingLoadedChunk(int chunkID, UnityEngine.Vector2 chunkWorldPos)
	{
		if (!gc.serverPlayer)
		{
			// The Contains checks keep both lists free of duplicates when the same load notice
			// arrives twice.
			if (!gc.streamingWorldController.clientLoadedChunkIDs.Contains(chunkID))
			{
				gc.streamingWorldController.clientLoadedChunkIDs.Add(chunkID);
			}
			if (!gc.streamingWorldController.clientLoadedChunkPositions.Contains(chunkWorldPos))
			{
				gc.streamingWorldController.clientLoadedChunkPositions.Add(chunkWorldPos);
			}
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcStreamingDestroyedChunk(int chunkID, UnityEngine.Vector2 chunkWorldPos)
	{
		if (!gc.serverPlayer)
		{
			// List.Remove deletes only the first match and does nothing if the item is absent, so
			// a notice for an unknown chunk changes nothing.
			gc.streamingWorldController.clientLoadedChunkIDs.Remove(chunkID);
			gc.streamingWorldController.clientLoadedChunkPositions.Remove(chunkWorldPos);
		}
	}

	public void ModifyStreamingObjectRealBool(ObjectReal myObject, int valueCode)
	{
		// Only the server relays the value. valueCode picks the field, and only 0 (functional) is
		// read, so any other code sends false.
		if (gc.serverPlayer)
		{
			bool newVal = false;
			if (valueCode == 0)
			{
				newVal = myObject.functional;
			}
			CallRpcModifyStreamingObjectRealBool(myObject.streamingChunkObjectID, valueCode, newVal);
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcModifyStreamingObjectRealBool(int streamingChunkObjectID, int valueCode, bool newVal)
	{
		if (gc.serverPlayer)
		{
			return;
		}
		// Clients find the object by a linear search on streamingChunkObjectID. The flag stays
		// false when nothing matches, so the null objectReal is never used.
		bool flag = false;
		ObjectReal objectReal = null;
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].streamingChunkObjectID == streamingChunkObjectID)
			{
				flag = true;
				objectReal = gc.objectRealList[i];
				break;
			}
		}
		// Only valueCode 0 is applied. Other codes are ignored even when the object is found.
		if (flag && valueCode == 0)
		{
			objectReal.functional = newVal;
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcCantPressGameplayButtons(bool cantPress, string myType)
	{
		// Only the local player's instance reacts. The player slot is isPlayer - 1, so isPlayer 1
		// maps to slot 0.
		if (agent.localPlayer)
		{
			// Blocking hides the main GUI, the world-space GUI and the inventory target, then
			// registers a lock under myType. Unblocking passes 0 for the same type and leaves the
			// GUI as it is.
			if (cantPress)
			{
				agent.mainGUI.HideEverything();
				agent.worldSpaceGUI.HideEverything();
				agent.mainGUI.invInterface.HideTarget();
				gc.playerControl.SetCantPressGameplayButtons(myType, 1, agent.isPlayer - 1);
			}
			else
			{
				gc.playerControl.SetCantPressGameplayButtons(myType, 0, agent.isPlayer - 1);
			}
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcClearPlayerData(int playerColor)
	{
		// Has no serverPlayer check, so it runs on the host and on every client.
		gc.sessionData.ClearNormalData(playerColor);
	}

	public void SetBool(byte boolType, bool setting)
	{
		// Codes: 0 lunge charging, 1 charge charging, 2 tripped, 3 fell in hole, 4 knocked out.
		// Any other code does nothing. CmdSetBool calls this on the server and RpcSetBool on
		// remote clients.
		switch (boolType)
		{
		case 0:
			chargingSpecialLunge = setting;
			break;
		case 1:
			chargingSpecialCharge = setting;
			break;
		case 2:
			agent.tripped = setting;
			// Clearing the trip on the local player releases the "Trip" button lock for its slot.
			// Setting the trip adds no lock here.
			if (!agent.tripped && agent.localPlayer)
			{
				gc.playerControl.SetCantPressGameplayButtons("Trip", 0, agent.isPlayer - 1);
			}
			break;
		case 3:
			agent.fellInHole = setting;
			// Leaving a hole turns the player identifier (players only), the shadow and the light
			// back on. Entering a hole hides nothing in this method.
			if (!agent.fellInHole)
			{
				if (agent.isPlayer > 0 && agent.playerIdentifier != null)
				{
					agent.playerIdentifier.SetActive(true);
				}
				agent.agentHitboxScript.shadowGO.SetActive(true);
				if (agent.lightReal != null)
				{
					agent.lightReal.gameObject.SetActive(true);
				}
			}
			break;
		case 4:
			agent.knockedOut = setting;
			break;
		}
	}

	[UnityEngine.Networking.Command]
	public void CmdOpenQuestSheet()
	{
		// Server-side count of clients that currently show the quest sheet. Each open is expected
		// to be matched by a close.
		gc.mainGUI.questSheetScript.clientsShowingQuestSheet++;
	}

	[UnityEngine.Networking.Command]
	public void CmdCloseQuestSheet()
	{
		// Keeps the count from going below zero when a close arrives with no matching open.
		if (gc.mainGUI.questSheetScript.clientsShowingQuestSheet > 0)
		{
			gc.mainGUI.questSheetScript.clientsShowingQuestSheet--;
		}
	}

	[UnityEngine.Networking.Command]
	public void CmdSetBool(byte boolType, bool setting)
	{
		// Applies the flag on the server only. Unlike CmdSetString, this command does not call the
		// matching RPC.
		SetBool(boolType, setting);
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcSetBool(byte boolType, bool setting)
	{
		// Skips the host and the owning local player, so the value is not applied again where it
		// was already set.
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			SetBool(boolType, setting);
		}
	}

	public void SetString(byte stringType, string setting)
	{
		// Codes: 0 skin colour, 1 hair colour, 2 hair type, 3 facial hair type, 4 body colour, 5
		// body type, 6 legs colour, 7 eyes type, 8 eyes colour, 9 starting head piece, 10 real
		// name. Each case stores a code on oma, writes back the name mapped from that code, then
		// marks the sprite dirty and refreshes the hitbox and animation. Unknown codes do nothing.
		switch (stringType)
		{
		case 0:
			// The setting goes from string to int and back, so the hitbox gets the name as oma
			// maps it, not the raw input.
			oma.skinColor = oma.convertColorToInt(setting);
			agent.agentHitboxScript.skinColorName = oma.convertIntToColor(oma.skinColor);
			// Only custom characters keep skin and hair data in customCharacterData. Cases 4 to 9
			// write customCharacterData without this check.
			if (agent.agentName == "Custom")
			{
				agent.customCharacterData.skinColorName = oma.convertIntToColor(oma.skinColor);
			}
			agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.skinColor), "Skin");
			agent.objectSprite.agentColorDirty = true;
			agent.agentHitboxScript.MustRefresh();
			agent.agentHitboxScript.UpdateAnim();
			break;
		case 1:
			oma.hairColor = oma.convertColorToInt(setting);
			agent.agentHitboxScript.hairColorName = agent.oma.convertIntToColor(oma.hairColor);
			if (agent.agentName == "Custom")
			{
				agent.customCharacterData.hairColorName = agent.oma.convertIntToColor(oma.hairColor);
			}
			// Facial hair follows the hair colour. The name is copied, and hairColor is copied
			// after GetColorFromString has set it.
			agent.agentHitboxScript.facialHairColorName = agent.oma.convertIntToColor(oma.hairColor);
			agent.agentHitboxScript.GetColorFromString(agent.oma.convertIntToColor(oma.hairColor), "Hair");
			agent.agentHitboxScript.facialHairColor = agent.agentHitboxScript.hairColor;
			agent.objectSprite.agentColorDirty = true;
			agent.agentHitboxScript.MustRefresh();
			agent.agentHitboxScript.UpdateAnim();
			break;
		case 2:
			oma.hairType = oma.convertHairTypeToInt(setting);
			agent.agentHitboxScript.hairType = oma.convertIntToHairType(oma.hairType);
			if (agent.agentName == "Custom")
			{
				agent.customCharacterData.hairType = oma.convertIntToHairType(oma.hairType);
			}
			// Refreshes head setup before the redraw, then rechecks whether hair is hidden under a
			// head piece.
			agent.agentHitboxScript.SetUsesNewHead();
			agent.agentHitboxScript.MustRefresh();
			agent.objectSprite.spriteRendererDirty = true;
			agent.agentHitboxScript.SetCantShowHairUnderHeadPiece();
			agent.agentHitboxScript.UpdateAnim();
			break;
		case 3:
			oma.facialHairType = oma.convertFacialHairTypeToInt(setting);
			agent.agentHitboxScript.facialHairType = oma.convertIntToFacialHairType(oma.facialHairType);
			if (agent.agentName == "Custom")
			{
				agent.customCharacterData.facialHair = oma.convertIntToFacialHairType(oma.facialHairType);
			}
			agent.objectSprite.spriteRendererDirty = true;
			agent.agentHitboxScript.MustRefresh();
			agent.agentHitboxScript.UpdateAnim();
			// Compares against the int code for "None". Both facial hair renderers are switched
			// together.
			if (oma.facialHairType == oma.convertFacialHairTypeToInt("None"))
			{
				agent.agentHitboxScript.facialHair.gameObject.SetActive(false);
				agent.agentHitboxScript.facialHairWB.gameObject.SetActive(false);
			}
			else
			{
				agent.agentHitboxScript.facialHair.gameObject.SetActive(true);
				agent.agentHitboxScript.facialHairWB.gameObject.SetActive(true);
			}
			break;
		case 4:
			oma.bodyColor = oma.convertColorToInt(setting);
			agent.customCharacterData.bodyColorName = oma.convertIntToColor(oma.bodyColor);
			agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.bodyColor), "Body");
			agent.objectSprite.agentColorDirty = true;
			agent.agentHitboxScript.MustRefresh();
			agent.agentHitboxScript.UpdateAnim();
			break;
		case 5:
			// Writes through the NetworkbodyType setter with the raw string, then reads the stored
			// value back from oma.bodyType.
			oma.NetworkbodyType = setting;
			agent.customCharacterData.bodyType = oma.bodyType;
			agent.agentHitboxScript.SetupBodyStrings();
			agent.objectSprite.spriteRendererDirty = true;
			agent.agentHitboxScript.MustRefresh();
			agent.agentHitboxScript.UpdateAnim();
			break;
		case 6:
			oma.legsColor = oma.convertColorToInt(setting);
			agent.customCharacterData.legsColorName = oma.convertIntToColor(oma.legsColor);
			agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.legsColor), "Legs");
			agent.objectSprite.agentColorDirty = true;
			agent.agentHitboxScript.MustRefresh();
			agent.agentHitboxScript.UpdateAnim();
			break;
		case 7:
			oma.eyesType = oma.convertEyesTypeToInt(setting);
			agent.customCharacterData.eyesType = oma.convertIntToEyesType(oma.eyesType);
			agent.agentHitboxScript.SetupBodyStrings();
			agent.objectSprite.spriteRendererDirty = true;
			agent.agentHitboxScript.MustRefresh();
			agent.agentHitboxScript.UpdateAnim();
			break;
		case 8:
			oma.eyesColor = oma.convertColorToInt(setting);
			agent.customCharacterData.eyesColorName = oma.convertIntToColor(oma.eyesColor);
			agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.eyesColor), "Eyes");
			agent.objectSprite.agentColorDirty = true;
			agent.agentHitboxScript.MustRefresh();
			agent.agentHitboxScript.UpdateAnim();
			break;
		case 9:
			agent.oma.startingHeadPiece = agent.oma.convertArmorHeadToInt(setting);
			agent.customCharacterData.startingHeadPiece = oma.convertIntToArmorHead(oma.startingHeadPiece);
			// Adds the head piece to the inventory every time this case runs.
			agent.inventory.AddStartingHeadPiece(oma.convertIntToArmorHead(oma.startingHeadPiece));
			agent.objectSprite.spriteRendererDirty = true;
			agent.agentHitboxScript.MustRefresh();
			agent.agentHitboxScript.UpdateAnim();
			break;
		case 10:
			oma.NetworkrealName = setting;
			agent.customCharacterData.characterName = oma.realName;
			agent.agentRealName = oma.realName;
			// Non-player, non-dummy agents copy the full custom data of the first player agent
			// whose character name matches. Player agents instead copy their own ability, quest,
			// stats and traits into customCharacterData.
			if (agent.isPlayer == 0 && !agent.isDummy)
			{
				for (int i = 0; i < gc.playerAgentList.Count; i++)
				{
					if (gc.playerAgentList[i].customCharacterData.characterName == agent.customCharacterData.characterName)
					{
						SetCustomAgentData(gc.playerAgentList[i]);
						break;
					}
				}
			}
			else if (agent.isPlayer != 0 && !agent.isDummy)
			{
				if (agent.inventory.equippedSpecialAbility != null)
				{
					agent.customCharacterData.specialAbility = agent.inventory.equippedSpecialAbility.invItemName;
				}
				agent.customCharacterData.bigQuest = agent.bigQuest;
				agent.customCharacterData.strength = agent.strengthStatMod;
				agent.customCharacterData.endurance = agent.enduranceStatMod;
				agent.customCharacterData.accuracy = agent.accuracyStatMod;
				agent.customCharacterData.speed = agent.speedStatMod;
				foreach (Trait trait in agent.statusEffects.TraitList)
				{
					// The Contains check prevents duplicate trait names when this runs more than
					// once.
					if (!agent.customCharacterData.traits.Contains(trait.traitName))
					{
						agent.customCharacterData.traits.Add(trait.traitName);
					}
				}
			}
			break;
		}
	}

	public void SetCustomAgentData(Agent otherAgent)
	{
		// Assigns the other agent's customCharacterData object itself, so later changes through
		// either agent show up in both. Stats, ability and traits are then applied from it.
		agent.customCharacterData = otherAgent.customCharacterData;
		agent.agentRealName = agent.customCharacterData.characterName;
		agent.SetStrength(agent.customCharacterData.strength);
		agent.SetEndurance(agent.customCharacterData.endurance);
		agent.SetAccuracy(agent.customCharacterData.accuracy);
		agent.SetSpeed(agent.customCharacterData.speed);
		// Both null and empty mean no special ability.
		if (agent.customCharacterData.specialAbility != "" && agent.customCharacterData.specialAbility != null)
		{
			agent.statusEffects.GiveSpecialAbility(agent.customCharacterData.specialAbility);
		}
		foreach (string trait in agent.customCharacterData.traits)
		{
			agent.statusEffects.AddTrait(trait);
		}
	}

	[UnityEngine.Networking.Command]
	public void CmdSetString(byte stringType, string setting)
	{
		// Applies on the server, then broadcasts. RpcSetString skips the host and the owner, so
		// each peer applies the change only once.
		SetString(stringType, setting);
		CallRpcSetString(stringType, setting);
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcSetString(byte stringType, string setting)
	{
		if (!gc.serverPlayer && !agent.localPlayer)
		{
			SetString(stringType, setting);
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcDisconnectNotify(string playerUniqueID)
	{
		// Logs on any peer whose player has this ID, the host included. Only a non-host client
		// replies.
		if (gc.playerAgent.playerUniqueID == playerUniqueID)
		{
			UnityEngine.Debug.Log("RpcDisconnectNotify Called: " + playerUniqueID);
		}
		if (gc.playerAgent.playerUniqueID == playerUniqueID && !gc.serverPlayer)
		{
			UnityEngine.Debug.Log("Disconnect Notification: " + playerUniqueID);
			// Replies only when the quit reason is empty or "Disconnect", so a deliberate quit is
			// not undone by the reconnect reply.
			if (gc.sessionDataBig.quitToMainMenuReason == "" || gc.sessionDataBig.quitToMainMenuReason == "Disconnect")
			{
				UnityEngine.Debug.Log("Sending back Reconnect notification");
				CallCmdDontDisconnectMe(playerUniqueID);
			}
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcDisconnectNotify2(string playerUniqueID)
	{
		// Same handshake as RpcDisconnectNotify, with its own log text so the two triggers can be
		// told apart.
		if (gc.playerAgent.playerUniqueID == playerUniqueID)
		{
			UnityEngine.Debug.Log("RpcDisconnectNotify2 Called: " + playerUniqueID);
		}
		if (gc.playerAgent.playerUniqueID == playerUniqueID && !gc.serverPlayer)
		{
			UnityEngine.Debug.Log("Disconnect Notification 2: " + playerUniqueID);
			if (gc.sessionDataBig.quitToMainMenuReason == "" || gc.sessionDataBig.quitToMainMenuReason == "Disconnect")
			{
				UnityEngine.Debug.Log("Sending back Reconnect notification (2)");
				CallCmdDontDisconnectMe(playerUniqueID);
			}
		}
	}

	[UnityEngine.Networking.Command]
	public void CmdDontDisconnectMe(string playerUniqueID)
	{
		UnityEngine.Debug.Log("Received DontDisconnect: " + playerUniqueID);
		// Added only while the ID is still disconnecting and not yet listed, so late or repeated
		// replies change nothing.
		if (gc.networkManagerB.disconnectingIDs.Contains(playerUniqueID) && !gc.networkManagerB.dontDisconnectIDs.Contains(playerUniqueID))
		{
			gc.networkManagerB.dontDisconnectIDs.Add(playerUniqueID);
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcSuccessfulReconnect(string playerUniqueID, int methodUsed)
	{
		if (gc.playerAgent.playerUniqueID == playerUniqueID)
		{
			UnityEngine.Debug.Log("RpcSuccessfulReconnect Called: " + playerUniqueID + " - " + methodUsed);
		}
		if (gc.playerAgent.playerUniqueID == playerUniqueID && !gc.serverPlayer)
		{
			// The chat log is opened unless its scroll bar is visible and scrolled away from 0.
			bool open = true;
			if (gc.chatLog.scrollBar.value != 0f && gc.chatLog.scrollBarGo.activeSelf)
			{
				open = false;
			}
			// The return value is discarded.
			GetChatPlayerColor(agent.playerColor);
			string message = "<color=red>Code #" + methodUsed + ": If you see this message, does your game get 'weird' in any way?  Let Jordan know in the feedback form.</color> ";
			gc.audioHandler.PlayMust(gc.playerAgent, "ChatMessage");
			gc.chatLog.AddChatlogText(message, open);
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcServerQuit()
	{
		// The host ignores this. Every other peer returns to the main menu with reason
		// "ServerQuit".
		if (!gc.serverPlayer)
		{
			gc.loadLevel.QuitToMainMenu("ServerQuit");
		}
	}

	public void CheckTimeSinceLastPing()
	{
		UnityEngine.Debug.Log("CheckTimeSinceLastPing " + agent + " - " + agent.playerColor + " - " + agent.playerUniqueID);
		// The watchdog slot is playerColor - 1, so colour 2 uses index 1. playerColor must be at
		// least 1. The timer is reset before the coroutine starts, so a stale value can't end it
		// at once.
		gc.networkManagerB.timeSinceLastPing[agent.playerColor - 1] = 0f;
		StartCoroutine(CheckTimeSinceLastPing2());
	}

	private System.Collections.IEnumerator CheckTimeSinceLastPing2()
	{
		int i = agent.playerColor - 1;
		// The timer advances only while the level is loaded and no exit, restart or level switch
		// is under way. The loop ends when the timer reaches timeLimitForPing or goes negative.
		while (gc.networkManagerB.timeSinceLastPing[i] < timeLimitForPing && gc.networkManagerB.timeSinceLastPing[i] >= 0f)
		{
			if (gc.loadComplete && !gc.networkManagerB.waitingForClientsToExitLevel && !gc.loadLevel.restartingGame && !gc.loadLevel.switchingLevel)
			{
				// CmdPingServer resets this to 0 on each ping. With pings every 5 seconds and a
				// limit of 20, about four pings must be missed in a row before a disconnect.
				gc.networkManagerB.timeSinceLastPing[i] += UnityEngine.Time.deltaTime;
			}
			yield return null;
		}
		// A timer that reached the limit leads to a disconnect. A negative timer means the watch
		// was stopped, and it is written back as -1.
		if (gc.networkManagerB.timeSinceLastPing[i] >= 0f)
		{
			// agentList[i] may not exist, so the catch logs the same line without it.
			try
			{
				UnityEngine.Debug.Log(agent.ToString() + " - " + i + " - " + agent.playerUniqueID + " - " + agent.isPlayer + " - " + agent.playerColor + " - " + agent.localPlayer + " - " + gc.networkManagerB.agentList[i] + " - Too long since last ping, disconnecting");
			}
			catch
			{
				UnityEngine.Debug.Log(agent.ToString() + " - " + i + " - " + agent.playerUniqueID + " - " + agent.isPlayer + " - " + agent.playerColor + " - " + agent.localPlayer + " -  - Too long since last ping, disconnecting");
			}
			// clientQuitting is set only for a remote agent that is not this peer's player, not
			// named "Playerr", not player 1 and not local.
			if (agent != gc.playerAgent && agent.name != "Playerr" && agent.isPlayer != 1 && !agent.localPlayer)
			{
				agent.clientQuitting = true;
			}
			// Disconnects every slot in agentListSolid that holds this agent.
			for (int j = 0; j < gc.networkManagerB.agentListSolid.Count; j++)
			{
				if (agent == gc.networkManagerB.agentListSolid[j])
				{
					gc.networkManagerB.DisconnectReal(j);
				}
			}
		}
		else
		{
			gc.networkManagerB.timeSinceLastPing[i] = -1f;
		}
	}

	[UnityEngine.Networking.Command]
	public void CmdPingServer()
	{
		// Colour 0 has no slot, so only the limit is updated.
		if (agent.playerColor != 0)
		{
			gc.networkManagerB.timeSinceLastPing[agent.playerColor - 1] = 0f;
		}
		// The limit becomes 20 after the first ping, whatever value it started with.
		timeLimitForPing = 20;
	}

	public void PingServerRegularly()
	{
		StartCoroutine(PingServerRegularly2());
	}

	private System.Collections.IEnumerator PingServerRegularly2()
	{
		float myPingTime = 0f;
		// Runs until the coroutine is stopped or the object is destroyed. Every 5 seconds of frame
		// time it pings through the local player agent's ObjectMult, whichever instance started
		// it.
		while (true)
		{
			myPingTime += UnityEngine.Time.deltaTime;
			if (myPingTime >= 5f)
			{
				gc.playerAgent.objectMult.CallCmdPingServer();
				// Resetting to 0 drops the overshoot, so 5.02 seconds becomes 0.
				myPingTime = 0f;
			}
			yield return null;
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcStartEndingCinematic()
	{
		if (!gc.serverPlayer)
		{
			// The ending component is enabled before the cinematic starts, and only on non-host
			// peers.
			gc.ending.enabled = true;
			gc.ending.StartCinematics(agent);
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcStartEndingCinematic2()
	{
		if (!gc.serverPlayer)
		{
			gc.ending.enabled = true;
			// The same setup as RpcStartEndingCinematic, but it starts the second cinematic.
			gc.ending.StartCinematics2(agent);
		}
	}

	[UnityEngine.Networking.Command]
	public void CmdSetMayorTurnover(string myTurnover)
	{
		// Runs on the server with the string the client sent.
		gc.ending.SetMayorTurnover(myTurnover);
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcDoOnStartHost()
	{
		UnityEngine.Debug.Log("RpcDoOnStartHost " + gc.serverPlayer + " - " + agent.localPlayer);
		// The host skips this, so only remote clients run the delayed start.
		if (!gc.serverPlayer)
		{
			StartCoroutine(DoOnStartHost2());
		}
	}

	private System.Collections.IEnumerator DoOnStartHost2()
	{
		// Waits until agentName is set, then one more frame. The recycle setup runs only if the
		// agent has not started yet.
		while (agent.agentName == "" || agent.agentName == null)
		{
			yield return null;
		}
		UnityEngine.Debug.Log("DoOnStartHost2 " + gc.serverPlayer + " - " + agent.localPlayer);
		yield return null;
		if (!agent.didStartReal)
		{
			agent.RecycleAwake();
			agent.RecycleStart();
		}
	}

	[UnityEngine.Networking.ClientRpc]
	public void RpcDoOnStartClient(UnityEngine.Vector3 spawnPosition)
	{
		UnityEngine.Debug.Log("RpcDoOnStartClient " + agent + " - " + gc.serverPlayer + " - " + agent.localPlayer + " - " + agent.agentName);
		if (!gc.serverPlayer)
		{
			StartCoroutine(DoOnStartClient2(spawnPosition));
		}
	}

	private System.Collections.IEnumerator DoOnStartClient2(UnityEngine.Vector3 spawnPosition)
	{
		// Waits for agentName, just as DoOnStartHost2 does.
		while (agent.agentName == "" || agent.agentName == null)
		{
			yield return null;
		}
		UnityEngine.Debug.Log("DoOnStartClient2 " + agent + " - " + agent.agentName + " - " + gc.serverPlayer + " - " + agent.localPlayer);
		yield return null;
		// Sets the position before RecycleAwake, and for the local player runs OnStartLocalPlayer
		// between RecycleAwake and RecycleStart.
		if (!agent.didStartReal)
		{
			agent.transform.position = spawnPosition;
			agent.RecycleAwake();
			if (agent.localPlayer)
			{
				agent.objectMultAgent.OnStartLocalPlayer();
			}
			agent.RecycleStart();
		}
	}

	public void SetRelPlayer(int myPlayerNum, int myRel)
	{
		// Only player numbers 2 to 4 are stored, and each sets its own flag. Any other number is
		// ignored.
		if (myPlayerNum == 2)
		{
			oma.relPlayer2 = myRel;
			didSetRelPlayer2 = true;
		}
		if (myPlayerNum == 3)
		{
			oma.relPlayer3 = myRel;
			didSetRelPlayer3 = true;
		}
		if (myPlayerNum == 4)
		{
			oma.relPlayer4 = myRel;
			didSetRelPlayer4 = true;
		}
	}
}
