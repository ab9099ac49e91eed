using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The character-select screen ("CharacterSelectMenu"). InvInterface builds its 6×8 grid of
/// InvSlots and puts a slot agent (the little figure) in each: slots 0–31 show the characters
/// (the "Agent" unlocks, in the order Unlocks adds them), slots 32–47 the sixteen custom
/// character slots of SessionDataBig. slotAgent 48–51 are the large previews of players 1–4,
/// animated by slotAgentAnimator. A player previews a character by moving onto its slot
/// (SetupSlotAgent with 48), accepts it (AcceptChoice: the player's agent becomes that
/// character), and the screen closes once every player has accepted. MainGUI opens and closes it.
/// </summary>
public class CharacterSelect : MonoBehaviour
{
	private GameController gc;

	public const int gridSlots = 48;
	public const int firstCustomSlot = 32;
	public const int customSlots = 16;

	// The agent whose controller drives the picker (player 1).
	public Agent agent;
	public Canvas canvas;
	public bool awoken;
	public bool allSlotsLoaded;
	public bool didSetupCharacters2;
	public bool justOpened;

	public GameObject acceptButton;
	public GameObject acceptBox1;
	public GameObject acceptBox2;
	public GameObject acceptBox3;
	public GameObject acceptBox4;
	public Transform player2Tr;
	public Transform player3Tr;
	public Transform player4Tr;
	public GameObject characterSelectSelectables1;

	public GameObject[] slotAgent = new GameObject[gridSlots + 4];
	public List<Animator> slotAgentAnimator = new List<Animator>();
	// The characters shown in the grid, in order.
	public List<string> slotAgentTypes = new List<string>();
	// Every built-in character name, which no custom character may take.
	public List<string> slotAgentTypesComplete = new List<string>();
	// The characters that the free version lets a player pick: the ones open from the start.
	public List<string> unlockedInFreeVersion = new List<string>();

	public bool[] choiceAccepted = new bool[4];
	public InvSlot[] selectedInvSlot = new InvSlot[4];
	// What each player's preview shows.
	public string[] previewType = new string[4];
	public bool[] attemptedCharacterLoad = new bool[customSlots];
	public bool[] characterLoaded = new bool[customSlots];

	private void Awake()
	{
		gc = GameController.gameController;
		if (canvas == null)
		{
			canvas = GetComponent<Canvas>();
		}
	}

	/// <summary>
	/// Makes the slot-agent table ready before InvInterface fills the grid.
	/// </summary>
	public void FakeStart()
	{
		if (gc == null)
		{
			gc = GameController.gameController;
		}
		if (slotAgent == null || slotAgent.Length < gridSlots + 4)
		{
			GameObject[] newSlotAgent = new GameObject[gridSlots + 4];
			if (slotAgent != null)
			{
				for (int i = 0; i < slotAgent.Length; i++)
				{
					newSlotAgent[i] = slotAgent[i];
				}
			}
			slotAgent = newSlotAgent;
		}
		// The four large previews (slotAgent 48–51) and their animators, one per player.
		for (int i = 0; i < 4; i++)
		{
			if (slotAgent[gridSlots + i] == null)
			{
				GameObject preview = new GameObject("SlotAgentPreview" + (i + 1));
				preview.transform.SetParent(transform);
				preview.SetActive(false);
				slotAgent[gridSlots + i] = preview;
			}
			Animator animator = slotAgent[gridSlots + i].GetComponent<Animator>();
			if (animator == null)
			{
				animator = slotAgent[gridSlots + i].AddComponent<Animator>();
			}
			if (slotAgentAnimator.Count <= i)
			{
				slotAgentAnimator.Add(animator);
			}
		}
	}

	/// <summary>
	/// Reads the character list and loads the saved custom characters; allSlotsLoaded is set when
	/// every filled custom slot has been tried.
	/// </summary>
	public void LoadCharacters()
	{
		if (gc == null)
		{
			gc = GameController.gameController;
		}
		FakeStart();
		ReadCharacters();
		awoken = true;
		StartCoroutine(LoadCustomCharacters());
	}

	private IEnumerator LoadCustomCharacters()
	{
		allSlotsLoaded = false;
		while (gc.mainGUI == null || gc.mainGUI.characterCreationScript == null)
		{
			yield return null;
		}
		List<string> customNames = gc.sessionDataBig.customCharacterSlots;
		for (int i = 0; i < customSlots && i < customNames.Count; i++)
		{
			attemptedCharacterLoad[i] = false;
			characterLoaded[i] = false;
			if (customNames[i] != "" && customNames[i] != null)
			{
				gc.mainGUI.characterCreationScript.LoadCharacterLight(i, false);
			}
		}
		// A load may finish later on platforms with asynchronous saves.
		bool waiting = true;
		while (waiting)
		{
			waiting = false;
			for (int i = 0; i < customSlots && i < customNames.Count; i++)
			{
				if (customNames[i] != "" && customNames[i] != null && !attemptedCharacterLoad[i])
				{
					waiting = true;
				}
			}
			if (waiting)
			{
				yield return null;
			}
		}
		allSlotsLoaded = true;
	}

	// The roster is the list of "Agent" unlocks.
	private void ReadCharacters()
	{
		List<Unlock> unlocks = gc.sessionDataBig.unlocks;
		if (unlocks == null)
		{
			return;
		}
		for (int i = 0; i < unlocks.Count; i++)
		{
			Unlock unlock = unlocks[i];
			if (unlock.unlockType != "Agent" || slotAgentTypes.Contains(unlock.unlockName))
			{
				continue;
			}
			// DLC characters join through AddDLCCharactersSeparate once the DLC is known.
			if (unlock.dcUnlock && !gc.dcContent)
			{
				continue;
			}
			slotAgentTypes.Add(unlock.unlockName);
			if (!slotAgentTypesComplete.Contains(unlock.unlockName))
			{
				slotAgentTypesComplete.Add(unlock.unlockName);
			}
			if (unlock.unlocked && !unlock.dcUnlock && !unlockedInFreeVersion.Contains(unlock.unlockName))
			{
				unlockedInFreeVersion.Add(unlock.unlockName);
			}
		}
	}

	/// <summary>
	/// Adds the DLC characters found after start-up and shows them in the grid.
	/// </summary>
	public void AddDLCCharactersSeparate()
	{
		List<Unlock> unlocks = gc.sessionDataBig.unlocks;
		for (int i = 0; i < unlocks.Count; i++)
		{
			Unlock unlock = unlocks[i];
			if (unlock.unlockType == "Agent" && unlock.dcUnlock && !slotAgentTypes.Contains(unlock.unlockName))
			{
				slotAgentTypes.Add(unlock.unlockName);
				if (!slotAgentTypesComplete.Contains(unlock.unlockName))
				{
					slotAgentTypesComplete.Add(unlock.unlockName);
				}
			}
		}
		if (didSetupCharacters2)
		{
			SetupCharacters2();
		}
	}

	/// <summary>
	/// First start-up of this player's picker: closed, nobody accepted.
	/// </summary>
	public void RealStart()
	{
		if (gc == null)
		{
			gc = GameController.gameController;
		}
		FakeStart();
		agent = gc.playerAgent;
		if (canvas != null)
		{
			canvas.enabled = false;
		}
		for (int i = 0; i < 4; i++)
		{
			choiceAccepted[i] = false;
			selectedInvSlot[i] = null;
			previewType[i] = "";
		}
		// Once the players (and their GUIs) are awake, MainGUI fills the grid when the randomness and the
		// custom slots have loaded.
		StartCoroutine(gc.mainGUI.SetupCharacters());
	}

	/// <summary>
	/// Second start-up, once the players exist: the accept marks are hidden.
	/// </summary>
	public void RealStartB()
	{
		for (int i = 0; i < 4; i++)
		{
			SetAcceptBox(i, false);
		}
		if (acceptButton != null)
		{
			acceptButton.SetActive(gc.playerAgent != null && gc.playerAgent.controllerType == "Keyboard");
		}
	}

	/// <summary>
	/// Puts each character into its grid slot and each custom character into its slot.
	/// </summary>
	public void SetupCharacters2()
	{
		FakeStart();
		if (slotAgentTypes.Count == 0)
		{
			ReadCharacters();
		}
		for (int i = 0; i < firstCustomSlot; i++)
		{
			string type = i < slotAgentTypes.Count ? slotAgentTypes[i] : "";
			SetupSlotAgent(i, type, null);
		}
		List<string> customNames = gc.sessionDataBig.customCharacterSlots;
		for (int i = 0; i < customSlots; i++)
		{
			string name = i < customNames.Count && customNames[i] != null ? customNames[i] : "";
			SetupSlotAgent(firstCustomSlot + i, name, null);
		}
		didSetupCharacters2 = true;
	}

	/// <summary>
	/// Shows agentType in a grid slot (0–47), or, for 48 and up, in the preview of
	/// myAgent's player, whose selection becomes the grid slot holding that character.
	/// </summary>
	public void SetupSlotAgent(int slotNum, string agentType, Agent myAgent)
	{
		if (agentType == null)
		{
			agentType = "";
		}
		if (slotNum >= gridSlots)
		{
			int playerIndex = myAgent != null && myAgent.isPlayer > 0 ? myAgent.isPlayer - 1 : 0;
			previewType[playerIndex] = agentType;
			selectedInvSlot[playerIndex] = FindSlot(agentType);
			// The player's gamepad moves on from the selected slot (MainGUI.GamepadNav).
			if (myAgent != null && selectedInvSlot[playerIndex] != null)
			{
				myAgent.mainGUI.curSelected = selectedInvSlot[playerIndex].GetComponent<Selectable>();
			}
			GameObject preview = slotAgent[gridSlots + playerIndex];
			if (preview != null)
			{
				preview.SetActive(agentType != "");
			}
			return;
		}
		GameObject figure = slotAgent[slotNum];
		if (figure == null)
		{
			return;
		}
		InvSlot slot = figure.transform.parent != null ? figure.transform.parent.GetComponent<InvSlot>() : null;
		if (slot != null)
		{
			slot.characterSelectType = agentType;
		}
		figure.SetActive(agentType != "");
	}

	private InvSlot FindSlot(string agentType)
	{
		if (agentType == "")
		{
			return null;
		}
		for (int i = 0; i < gridSlots; i++)
		{
			if (slotAgent[i] != null && slotAgent[i].transform.parent != null)
			{
				InvSlot slot = slotAgent[i].transform.parent.GetComponent<InvSlot>();
				if (slot != null && slot.characterSelectType == agentType)
				{
					return slot;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Each player starts on the character they played last, or on the first one.
	/// </summary>
	public void SelectInitialAgent()
	{
		Agent[] players = { gc.playerAgent, gc.playerAgent2, gc.playerAgent3, gc.playerAgent4 };
		string[] lastCharacters = { gc.sessionDataBig.newCharacter, gc.sessionDataBig.newCharacter2, gc.sessionDataBig.newCharacter3, gc.sessionDataBig.newCharacter4 };
		for (int i = 0; i < 4; i++)
		{
			if (players[i] == null || choiceAccepted[i])
			{
				continue;
			}
			string type = lastCharacters[i];
			if (type == null || type == "" || FindSlot(type) == null)
			{
				type = slotAgentTypes.Count > 0 ? slotAgentTypes[0] : "";
			}
			SetupSlotAgent(gridSlots, type, players[i]);
		}
	}

	/// <summary>
	/// Player 1 accepts the character on the selected slot.
	/// </summary>
	public void AcceptChoice()
	{
		AcceptChoice(0);
	}

	public void AcceptChoice(int playerIndex)
	{
		InvSlot slot = selectedInvSlot[playerIndex];
		if (slot == null || slot.characterSelectType == "" || slot.characterSelectType == null || choiceAccepted[playerIndex])
		{
			return;
		}
		Agent[] players = { gc.playerAgent, gc.playerAgent2, gc.playerAgent3, gc.playerAgent4 };
		Agent myAgent = players[playerIndex];
		string type = slot.characterSelectType;
		bool custom = slot.slotNumber >= firstCustomSlot;
		// A custom character plays as "Custom" with its saved data (SpawnerMain.TransformAgent takes
		// the player's customData, Agent.SetupAgentStats applies it).
		SaveCharacterData customData = null;
		if (custom)
		{
			customData = gc.sessionDataBig.customCharacterSlotsDetails[slot.slotNumber - firstCustomSlot];
			type = "Custom";
		}
		// Locked characters can't be taken: in the free version only the open ones, otherwise
		// only the unlocked ones.
		if (!custom && ((gc.freeVersion && !unlockedInFreeVersion.Contains(type)) || (!gc.freeVersion && !gc.unlocks.IsUnlocked(type, "Agent"))))
		{
			gc.audioHandler.Play(myAgent, "CantDo");
			return;
		}
		choiceAccepted[playerIndex] = true;
		SetAcceptBox(playerIndex, true);
		switch (playerIndex)
		{
			case 0:
				gc.sessionDataBig.newCharacter = type;
				gc.sessionDataBig.customData1 = customData;
				break;
			case 1:
				gc.sessionDataBig.newCharacter2 = type;
				gc.sessionDataBig.customData2 = customData;
				break;
			case 2:
				gc.sessionDataBig.newCharacter3 = type;
				gc.sessionDataBig.customData3 = customData;
				break;
			case 3:
				gc.sessionDataBig.newCharacter4 = type;
				gc.sessionDataBig.customData4 = customData;
				break;
		}
		// Online, the others learn the choice; the initial pick (MainGUI.InitialCharacterSelect, which
		// hid the player) then ends, as at HomeBase.
		if (myAgent != null && gc.multiplayerMode)
		{
			myAgent.objectMult.CharacterSelected(type);
			if (gc.mainGUI.doingInitialCharacterSelect)
			{
				gc.mainGUI.doingInitialCharacterSelect = false;
				myAgent.SetInvisible(false);
				myAgent.statusEffects.Reappear();
			}
		}
		gc.audioHandler.PlayMust(myAgent, "SelectItem");
		// The screen closes when every player in the game has accepted; at HomeBase the run then
		// leaves for its first floor.
		int numPlayers = gc.fourPlayerMode ? (gc.sessionDataBig.threePlayer ? 3 : 4) : (gc.coopMode ? 2 : 1);
		for (int i = 0; i < numPlayers; i++)
		{
			if (!choiceAccepted[i])
			{
				return;
			}
		}
		if (gc.levelType == "HomeBase")
		{
			gc.loadLevel.NextLevel();
			return;
		}
		// After a game over (PlayerControl opens the select on the death notice) the character starts a new run.
		if (gc.mainGUI.questNotification.gameIsOver)
		{
			gc.loadLevel.RestartGame(1);
			return;
		}
		gc.mainGUI.HideCharacterSelect();
		// With the select closed the HUD is back, where the character's special ability shows. At HomeBase
		// and after a game over the character is taken on at the run's first level (LoadLevel.SetupMore5).
		if (myAgent != null)
		{
			gc.spawnerMain.TransformAgent(myAgent, type);
			myAgent.agentHitboxScript.hasSetup = false;
			myAgent.agentHitboxScript.StartSetup2();
			myAgent.agentHitboxScript.prevDir = "";
		}
	}

	public void UnAcceptChoice(int playerIndex)
	{
		UnAcceptChoice(playerIndex, true, true);
	}

	public void UnAcceptChoice(int playerIndex, bool doAnnounce)
	{
		UnAcceptChoice(playerIndex, doAnnounce, true);
	}

	/// <summary>
	/// Withdraws a player's acceptance; doAnnounce plays the sound, resetSelection also clears
	/// the player's selected slot.
	/// </summary>
	public void UnAcceptChoice(int playerIndex, bool doAnnounce, bool resetSelection)
	{
		bool wasAccepted = choiceAccepted[playerIndex];
		choiceAccepted[playerIndex] = false;
		SetAcceptBox(playerIndex, false);
		if (resetSelection)
		{
			selectedInvSlot[playerIndex] = null;
		}
		if (wasAccepted && doAnnounce && gc.playerAgent != null)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		}
	}

	private void SetAcceptBox(int playerIndex, bool active)
	{
		GameObject[] boxes = { acceptBox1, acceptBox2, acceptBox3, acceptBox4 };
		if (boxes[playerIndex] != null)
		{
			boxes[playerIndex].SetActive(active);
		}
	}

	/// <summary>
	/// A character was just unlocked: its slot is redrawn.
	/// </summary>
	public void UnlockAgent(string agentName)
	{
		if (!slotAgentTypes.Contains(agentName))
		{
			slotAgentTypes.Add(agentName);
			if (!slotAgentTypesComplete.Contains(agentName))
			{
				slotAgentTypesComplete.Add(agentName);
			}
			if (didSetupCharacters2)
			{
				SetupCharacters2();
			}
		}
		RefreshSuperSpecials();
	}

	/// <summary>
	/// Redraws the grid slots (their marks for completed big quests and super specials).
	/// </summary>
	public void RefreshSuperSpecials()
	{
		if (gc.mainGUI != null && gc.mainGUI.invInterface != null)
		{
			gc.mainGUI.invInterface.slotsDirty = true;
		}
	}

	/// <summary>
	/// A custom character was saved into custom slot slotNumber (0–15).
	/// </summary>
	public void AddCustomCharacter(int slotNumber)
	{
		int customIndex = slotNumber >= firstCustomSlot ? slotNumber - firstCustomSlot : slotNumber;
		string name = gc.sessionDataBig.customCharacterSlots[customIndex];
		characterLoaded[customIndex] = true;
		attemptedCharacterLoad[customIndex] = true;
		SetupSlotAgent(firstCustomSlot + customIndex, name, null);
	}

	/// <summary>
	/// A custom character was deleted: its slot becomes empty.
	/// </summary>
	public void RemoveCustomCharacter(string charFolderName)
	{
		for (int i = 0; i < customSlots; i++)
		{
			GameObject figure = slotAgent[firstCustomSlot + i];
			if (figure == null || figure.transform.parent == null)
			{
				continue;
			}
			InvSlot slot = figure.transform.parent.GetComponent<InvSlot>();
			if (slot != null && slot.characterSelectType == charFolderName)
			{
				SetupSlotAgent(firstCustomSlot + i, "", null);
				characterLoaded[i] = false;
				for (int j = 0; j < 4; j++)
				{
					if (selectedInvSlot[j] == slot)
					{
						selectedInvSlot[j] = null;
					}
				}
			}
		}
	}
}
