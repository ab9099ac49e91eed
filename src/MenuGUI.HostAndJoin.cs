/*
 * Runs the multiplayer part of the menu: hosting, joining through matchmaking, Steam, console or
 * LAN, and the failure and cancel paths. Hosting ends in BeginHostMatch2. It resets session state
 * unless a game is being restored, applies campaign or chunk-pack content and maps the chosen
 * starting floor to level counters. It then activates the network manager object, and one frame
 * later a coroutine lets players be added. Joining checks the player name, game version and custom
 * content, may ask for a password, and then calls the network manager's join; polling coroutines
 * wait for the connection before BeginJoinMatch2 resets state as a client. The pressed handlers
 * store myCurrentMatch, myCurrentMatchSteam, myCurrentLobbyID and myCurrentPassword, which
 * PressedJoinMatch2 and the JoinMatchFailed retry read later, so those handlers must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Leaves the menu and prepares the session as host, with floor generation left to the network
	/// side once its manager object is active.
	/// </summary>
	public void BeginHostMatch2()
	{
		onMenu = false;
		onMenuReal = false;
		titleScreen = false;
		gc.multiplayerMode = true;
		gc.sessionDataBig.multiplayerMode = true;
		gc.pathStreaming.SetAstarGraphs(false);
		gc.proTip.gameObject.SetActive(true);
		// The starting-floor setting is read from levelSettingHost for Internet games and from
		// levelSettingLAN for LAN games; the same pairing is used in the floor mapping below.
		if ((levelSettingHost == "HomeBase" && gc.sessionDataBig.multGameType == "Internet") || (levelSettingLAN == "HomeBase" && gc.sessionDataBig.multGameType == "LAN"))
		{
			gc.proTip.noPercentage = true;
		}
		gc.proTip.myText.text = gc.nameDB.GetName("StartingGame", "Interface");
		gc.sessionDataBig.generatingFloorText = gc.proTip.myText.text;
		// The loading indicator starts at 1 of a total of 8 before the first increment.
		gc.proTip.loadTotal = 8f;
		gc.proTip.loadAmount = 1f;
		Debug.Log("25%");
		gc.proTip.IncreaseLoadAmount();
		gc.proTip.SetupEscText();
		resumeGame.GetComponent<Button>().interactable = true;
		// Keeps the text's RGB and forces alpha to 1 so the resume button text shows fully opaque.
		Color color = resumeGame.transform.Find("Text").GetComponent<Text>().color;
		resumeGame.transform.Find("Text").GetComponent<Text>().color = new Color(color.r, color.g, color.b, 1f);
		resumeGame.SetActive(true);
		// The three restoringGame checks keep session data, level counters and character choices
		// when a saved game is being restored; otherwise all are wiped and the save is
		// invalidated.
		if (!gc.sessionDataBig.restoringGame)
		{
			gc.sessionData.ClearData();
			gc.sessionData.ClearNPCData();
			gc.sessionData.gotData = false;
			gc.sessionData.usedChunks.Clear();
		}
		if (!gc.sessionDataBig.restoringGame)
		{
			gc.sessionDataBig.curLevel = 1;
			Debug.Log("CURLEVEL_1: " + gc.sessionDataBig.curLevel);
			gc.sessionDataBig.curLevelEndless = 1;
			gc.sessionDataBig.curLevelActual = 1;
			gc.saveGame.Invalidate(true);
		}
		if (!gc.sessionDataBig.restoringGame)
		{
			gc.sessionDataBig.newCharacter = "";
			gc.sessionDataBig.newCharacter2 = "";
			gc.sessionDataBig.customData1 = null;
			gc.sessionDataBig.customData2 = null;
			gc.sessionDataBig.customData3 = null;
			gc.sessionDataBig.customData4 = null;
		}
		// These per-slot lists are reset even when restoring: no queued characters, no special
		// flags, every colour free.
		for (int i = 0; i < gc.networkManagerB.nextCharacter.Count; i++)
		{
			gc.networkManagerB.nextCharacter[i] = "";
		}
		for (int j = 0; j < gc.networkManagerB.nextCharacterSuperSpecial.Count; j++)
		{
			gc.networkManagerB.nextCharacterSuperSpecial[j] = false;
		}
		for (int k = 0; k < gc.networkManagerB.colorsAvailable.Count; k++)
		{
			gc.networkManagerB.colorsAvailable[k] = true;
		}
		// flag records whether the campaign fixes the character; it is written to
		// usingCustomCampaignCharacters after the chunk-pack step.
		bool flag = false;
		if (gc.sessionDataBig.multCampaignData != null)
		{
			gc.customLevel = true;
			gc.customCampaign = true;
			gc.loadLevel.customCampaign = gc.sessionDataBig.multCampaignData;
			// Custom character data takes precedence over a named character; "None", "", null or
			// "PlayerChooses" leave the choice to the players. Slot 0 of nextCharacter is the
			// host's slot.
			if (gc.sessionDataBig.multCampaignData.customCharacterData != null)
			{
				if (!gc.sessionDataBig.restoringGame)
				{
					gc.sessionDataBig.newCharacter = "Custom";
					gc.networkManagerB.nextCharacter[0] = "Custom";
					gc.sessionDataBig.customData1 = gc.sessionDataBig.multCampaignData.customCharacterData;
				}
				flag = true;
			}
			else if (gc.sessionDataBig.multCampaignData.character == "None" || gc.sessionDataBig.multCampaignData.character == "" || gc.sessionDataBig.multCampaignData.character == null || gc.sessionDataBig.multCampaignData.character == "PlayerChooses")
			{
				if (!gc.sessionDataBig.restoringGame)
				{
					gc.sessionDataBig.newCharacter = "";
					gc.networkManagerB.nextCharacter[0] = "";
				}
				flag = false;
			}
			else
			{
				if (!gc.sessionDataBig.restoringGame)
				{
					gc.sessionDataBig.newCharacter = gc.sessionDataBig.multCampaignData.character;
					gc.networkManagerB.nextCharacter[0] = gc.sessionDataBig.multCampaignData.character;
				}
				flag = true;
			}
			// Any exception while adding or loading chunk packs, including a null pack list, is
			// swallowed, so the campaign still starts and flag is still applied.
			try
			{
				if (gc.sessionDataBig.multCampaignData.chunkPackToCampaignList.Count > 0)
				{
					gc.sessionDataBig.useCustomLevelChunks = true;
					if (gc.sessionDataBig.multCampaignData.useOnlyChunkPacks)
					{
						gc.sessionDataBig.useOnlyChunkPackChunks = true;
					}
					for (int l = 0; l < gc.sessionDataBig.multCampaignData.chunkPackToCampaignList.Count; l++)
					{
						gc.loadLevel.chunkPacks.Add(gc.sessionDataBig.multCampaignData.chunkPackToCampaignList[l]);
					}
					gc.loadLevel.LoadChunkListBasic();
				}
			}
			catch
			{
			}
			gc.usingCustomCampaignCharacters = flag;
			// Campaign and chunk-pack data exclude each other: whichever branch runs clears the
			// other field.
			gc.sessionDataBig.multChunkPackData = null;
		}
		else if (gc.sessionDataBig.multChunkPackData != null)
		{
			gc.sessionDataBig.useCustomLevelChunks = true;
			// chunkPackModeMult decides whether only pack chunks are used or pack chunks are mixed
			// with the rest.
			if (chunkPackModeMult)
			{
				gc.sessionDataBig.useOnlyChunkPackChunks = true;
			}
			for (int m = 0; m < gc.sessionDataBig.multChunkPackData.Count; m++)
			{
				gc.loadLevel.chunkPacks.Add(gc.sessionDataBig.multChunkPackData[m]);
			}
			gc.loadLevel.LoadChunkListBasic();
			gc.sessionDataBig.multCampaignData = null;
		}
		else
		{
			gc.sessionDataBig.multCampaignData = null;
			gc.sessionDataBig.multChunkPackData = null;
		}
		gc.sessionDataBig.startedGame = true;
		gc.SetControllersAndLighting();
		// Floors map to curLevel 3n−2: for example, Floor4 gives 3·4−2 = 10. Floors 2 to 5 also
		// set curLevelActual to 1 and mark an elevator arrival. HomeBase uses level 0, and any
		// other setting keeps the values set earlier.
		if ((levelSettingHost == "HomeBase" && gc.sessionDataBig.multGameType == "Internet") || (levelSettingLAN == "HomeBase" && gc.sessionDataBig.multGameType == "LAN"))
		{
			gc.levelType = "HomeBase";
			gc.sessionDataBig.curLevel = 0;
			Debug.Log("CURLEVEL_2: " + gc.sessionDataBig.curLevel);
			gc.sessionDataBig.curLevelActual = 0;
		}
		else if ((levelSettingHost == "Floor2" && gc.sessionDataBig.multGameType == "Internet") || (levelSettingLAN == "Floor2" && gc.sessionDataBig.multGameType == "LAN"))
		{
			gc.sessionDataBig.curLevel = 4;
			Debug.Log("CURLEVEL_2: " + gc.sessionDataBig.curLevel);
			gc.sessionDataBig.curLevelEndless = 4;
			gc.sessionDataBig.curLevelActual = 1;
			gc.sessionDataBig.comingFromElevator = true;
		}
		else if ((levelSettingHost == "Floor3" && gc.sessionDataBig.multGameType == "Internet") || (levelSettingLAN == "Floor3" && gc.sessionDataBig.multGameType == "LAN"))
		{
			gc.sessionDataBig.curLevel = 7;
			Debug.Log("CURLEVEL_15: " + gc.sessionDataBig.curLevel);
			gc.sessionDataBig.curLevelEndless = 7;
			gc.sessionDataBig.curLevelActual = 1;
			gc.sessionDataBig.comingFromElevator = true;
		}
		else if ((levelSettingHost == "Floor4" && gc.sessionDataBig.multGameType == "Internet") || (levelSettingLAN == "Floor4" && gc.sessionDataBig.multGameType == "LAN"))
		{
			gc.sessionDataBig.curLevel = 10;
			Debug.Log("CURLEVEL_16: " + gc.sessionDataBig.curLevel);
			gc.sessionDataBig.curLevelEndless = 10;
			gc.sessionDataBig.curLevelActual = 1;
			gc.sessionDataBig.comingFromElevator = true;
		}
		else if ((levelSettingHost == "Floor5" && gc.sessionDataBig.multGameType == "Internet") || (levelSettingLAN == "Floor5" && gc.sessionDataBig.multGameType == "LAN"))
		{
			gc.sessionDataBig.curLevel = 13;
			Debug.Log("CURLEVEL_17: " + gc.sessionDataBig.curLevel);
			gc.sessionDataBig.curLevelEndless = 13;
			gc.sessionDataBig.curLevelActual = 1;
			gc.sessionDataBig.comingFromElevator = true;
		}
		gc.sessionDataBig.coopMode = coopMode;
		gc.sessionDataBig.fourPlayerMode = fourPlayerMode;
		Debug.Log("STARTING MATCH ");
		// Activating this object is what starts the host's networking.
		gc.networkManagerUWP.gameObject.SetActive(true);
		gc.sessionDataBig.startedFirstGame = true;
		transform.Find("SettingsButton").GetComponent<MenuButtonHelper>().SetupText();
		transform.Find("ReadThisButton").GetComponent<MenuButtonHelper>().SetupText();
		// The nugget slot and mutator list are shown only in the full, non-demo build.
		if (!gc.freeVersion && !gc.demoMode)
		{
			nuggetSlot.SetActive(true);
			mutatorList.gameObject.SetActive(true);
		}
		gc.SetVersionText();
		// Started on gc, so the coroutine belongs to that MonoBehaviour rather than to this menu
		// object.
		gc.StartCoroutine(BeginHostMatch3());
	}

	/// <summary>
	/// Waits exactly one frame after setup before players may be added.
	/// </summary>
	private IEnumerator BeginHostMatch3()
	{
		yield return null;
		gc.networkManagerB.canAddPlayer = true;
	}

	/// <summary>
	/// Undoes multiplayerMode, closes the connecting overlay and tells the player that hosting
	/// failed.
	/// </summary>
	public void CreateMatchFailed(string failReason)
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
		CloseConnecting();
		gc.multiplayerMode = false;
		notificationType = "CreateMatchFailed";
		OpenNotification();
	}

	/// <summary>
	/// Under GDK the join first goes through an asynchronous privilege check for the host; other
	/// platforms go straight to PressedJoinMatchUnet3, so myHostID matters only on the GDK path.
	/// </summary>
	public void PressedJoinMatchUnet(MatchInfoSnapshot myMatch, string myMatchPassword, string myMatchVersion, string myCustomContent, string myLobbyID, ulong myHostID)
	{
		if (gc.usingGDK)
		{
			StartCoroutine(PressedJoinMatchUnet2(myMatch, myMatchPassword, myMatchVersion, myCustomContent, myLobbyID, myHostID));
		}
		else
		{
			PressedJoinMatchUnet3(myMatch, myMatchPassword, myMatchVersion, myCustomContent, myLobbyID);
		}
	}

	/// <summary>
	/// The privilege flag is set true before the check so that the check's result replaces it. The
	/// coroutine then yields each frame until gettingMultiplayerPrivilege returns to 0, and both
	/// privilege flags must be true to proceed.
	/// </summary>
	private IEnumerator PressedJoinMatchUnet2(MatchInfoSnapshot myMatch, string myMatchPassword, string myMatchVersion, string myCustomContent, string myLobbyID, ulong myHostID)
	{
		gc.gdkFunctions.hasMultiplayerPrivilege = true;
		yield return null;
		Debug.LogError("CHECK HOST ID: " + myHostID);
		gc.gdkFunctions.CheckMultiplayerPrivilege(myHostID);
		while (gc.gdkFunctions.gettingMultiplayerPrivilege != 0)
		{
			yield return null;
		}
		if (!gc.gdkFunctions.hasMultiplayerPrivilege || !gc.gdkFunctions.hasMultiplayerPrivilegeMajorNelson)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "JoinXboxLiveMultiplayerBlocked";
			OpenNotification();
		}
		else
		{
			PressedJoinMatchUnet3(myMatch, myMatchPassword, myMatchVersion, myCustomContent, myLobbyID);
		}
	}

	public void PressedJoinMatchUnet3(MatchInfoSnapshot myMatch, string myMatchPassword, string myMatchVersion, string myCustomContent, string myLobbyID)
	{
		_ = multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text;
		myCurrentMatch = myMatch;
		myCurrentLobbyID = myLobbyID;
		// Public matches drop any password, so PressedJoinMatch treats them as unprotected.
		if (!myMatch.isPrivate)
		{
			myMatchPassword = "";
		}
		previousCurSelected = curSelected;
		PressedJoinMatch(myMatchPassword, myMatchVersion, myCustomContent);
	}

	/// <summary>
	/// Steam joins identify the match by its numeric ID and store no lobby ID.
	/// </summary>
	public void PressedJoinMatchSteam(ulong myMatch, string myMatchPassword, string myMatchVersion, string myCustomContent)
	{
		_ = multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text;
		myCurrentMatchSteam = myMatch;
		previousCurSelected = curSelected;
		PressedJoinMatch(myMatchPassword, myMatchVersion, myCustomContent);
	}

	/// <summary>
	/// Console joins pass no custom content, so the content check in PressedJoinMatch is skipped.
	/// </summary>
	public void PressedJoinMatchConsole(int myMatch, string myMatchPassword, string myMatchVersion)
	{
		_ = multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text;
		myCurrentMatchConsole = myMatch;
		previousCurSelected = curSelected;
		PressedJoinMatch(myMatchPassword, myMatchVersion, "");
	}

	public void PressedJoinMatch(string myMatchPassword, string myMatchVersion, string myCustomContent)
	{
		string text = multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>()
			.text;
		myCurrentPassword = myMatchPassword;
		// The name rules apply only when Steam, console and UNet matchmaking are all off: at most
		// 20 characters, not empty, and none of ^ | : #. The first rule that fails shows its
		// notice and stops the join.
		if (!gc.sessionDataBig.usingSteam && !gc.consoleVersion && !gc.usingUNetMatchmaking)
		{
			if (text.Length > 20)
			{
				gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
				notificationType = "PlayerNameTooLong";
				OpenNotification();
				return;
			}
			if (text.Length == 0)
			{
				gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
				notificationType = "PlayerNameBlank";
				OpenNotification();
				return;
			}
			if (text.Contains("^") || text.Contains("|") || text.Contains(":") || text.Contains("#"))
			{
				gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
				notificationType = "NamesCantContainChar";
				OpenNotification();
				return;
			}
		}
		// The versions must match exactly as strings; on a mismatch the host's version is shown in
		// the notice.
		if (gc.version != myMatchVersion)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "DifferentVersions";
			OpenNotification(myMatchVersion);
			return;
		}
		// Custom content is split on ^, or on # under UNet matchmaking, into type, name and
		// version; missing fields stay "" because the index errors are swallowed. For example,
		// "Cmp^MyCamp^3" gives Cmp, MyCamp and 3. Nothing is checked when the name field is empty.
		if (myCustomContent != "" && myCustomContent != null)
		{
			string text3 = "";
			string text4 = "";
			string text5 = "";
			string[] array = myCustomContent.Split('^');
			if (gc.usingUNetMatchmaking)
			{
				array = myCustomContent.Split('#');
			}
			text3 = array[0];
			try
			{
				text4 = array[1];
			}
			catch
			{
			}
			try
			{
				text5 = array[2];
			}
			catch
			{
			}
			if (text4 != "")
			{
				if (text3 == "Cmp")
				{
					// The host's campaign must match a local campaign file name once "_xxD" is
					// removed from it.
					List<string> fullCampaignFileList = gc.menuGUI.GetFullCampaignFileList();
					bool flag = false;
					for (int i = 0; i < fullCampaignFileList.Count; i++)
					{
						if (fullCampaignFileList[i].Contains("_xxD"))
						{
							fullCampaignFileList[i] = fullCampaignFileList[i].Replace("_xxD", "");
						}
						if (text4 == fullCampaignFileList[i])
						{
							flag = true;
							break;
						}
					}
					if (!flag)
					{
						gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
						notificationType = "DifferentCustomContent";
						OpenNotification(text4 + " v" + text5);
						return;
					}
				}
				else if (text3 == "Cpk")
				{
					List<string> list = new List<string>();
					List<string> list2 = new List<string>();
					// Field 1 "Y" turns on pack-only chunks; this is written to the session before
					// the packs are checked, and stays set even if the join stops below.
					if (array[1] == "Y")
					{
						gc.sessionDataBig.useOnlyChunkPackChunks = true;
					}
					else
					{
						gc.sessionDataBig.useOnlyChunkPackChunks = false;
					}
					try
					{
						// From index 2, pairs of fields are read as name and version. For
						// "Cpk^N^A^1^B" the pair at index 2 gives A with version 1. B is added,
						// but the missing version throws and B is removed. The read at index 6
						// then throws, and the outer catch ends the loop with A as the only pack.
						for (int j = 2; j < 999; j += 2)
						{
							list.Add(array[j]);
							try
							{
								list2.Add(array[j + 1]);
							}
							catch
							{
								list.Remove(list[list.Count - 1]);
							}
						}
					}
					catch
					{
					}
					List<string> fullChunkPackFileList = gc.menuGUI.GetFullChunkPackFileList();
					bool flag2 = true;
					string text7 = "";
					string text8 = "";
					// Each needed pack is looked up in the local list with "_xxD" removed; the
					// first one not found stops the search and is reported with its version.
					for (int k = 0; k < list.Count; k++)
					{
						bool flag3 = false;
						for (int l = 0; l < fullChunkPackFileList.Count; l++)
						{
							if (fullChunkPackFileList[l].Contains("_xxD"))
							{
								fullChunkPackFileList[l] = fullChunkPackFileList[l].Replace("_xxD", "");
							}
							if (list[k] == fullChunkPackFileList[l])
							{
								flag3 = true;
								break;
							}
						}
						if (!flag3)
						{
							flag2 = false;
							text7 = list[k];
							text8 = list2[k];
							break;
						}
					}
					if (!flag2)
					{
						gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
						notificationType = "DifferentCustomContent";
						OpenNotification(text7 + " v" + text8);
						return;
					}
				}
			}
		}
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		// On console and on Steam, UWP or GDK builds, the typed name is replaced by the platform
		// user name.
		if (gc.consoleVersion)
		{
			text = gc.consoleFunctions.GetUserName();
		}
		else if (gc.sessionDataBig.usingSteam || gc.usingUWP || gc.usingUWPFake || gc.usingGDK)
		{
			text = gc.steamGog.GetPersonaName();
		}
		gc.sessionDataBig.multPlayerName = text;
		gc.sessionDataBig.multGameType = "Internet";
		// A non-empty password opens the entry dialog and PressedSubmitPasswordButtonA continues
		// from there; otherwise the join proceeds at once with no password.
		if (myMatchPassword != "")
		{
			gc.sessionDataBig.passwordProtection = true;
			OpenPasswordEntry();
		}
		else
		{
			gc.sessionDataBig.passwordProtection = false;
			PressedJoinMatch2("");
		}
	}

	/// <summary>
	/// Off console, the typed password is passed on with no local comparison; on console it must
	/// equal the stored match password or the dialog closes with an error.
	/// </summary>
	public void PressedSubmitPasswordButtonA()
	{
		string text = GameObject.Find("PasswordEntryField").GetComponent<InputField>().text;
		myRealPassword = text;
		gc.sessionDataBig.quitToMainMenuReason = "";
		if (!gc.consoleVersion)
		{
			PressedJoinMatch2(text);
		}
		else if (text == myCurrentPassword)
		{
			PressedJoinMatch2(text);
		}
		else
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			ClosePasswordEntry();
			notificationType = "PasswordIncorrect";
			OpenNotification();
		}
	}

	public void PressedStartLANClientButton()
	{
		string text = GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text;
		string text2 = GameObject.Find("LANClientPortField").GetComponent<InputField>().text;
		string text3 = GameObject.Find("LANClientAddressField").GetComponent<InputField>().text;
		// LAN checks run in order: name length, blank name, blank port, blank address; the first
		// failure shows its notice and stops.
		if (text.Length > 20)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "PlayerNameTooLong";
			OpenNotification();
			return;
		}
		if (text.Length == 0)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "PlayerNameBlank";
			OpenNotification();
			return;
		}
		if (text2.Length == 0)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "PortBlank";
			OpenNotification();
			return;
		}
		if (text3.Length == 0)
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			notificationType = "IPAddressBlank";
			OpenNotification();
			return;
		}
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		gc.sessionDataBig.multPlayerName = text;
		gc.sessionDataBig.multGameType = "LAN";
		gc.sessionDataBig.passwordProtection = true;
		gc.networkManagerUWP.networkAddress = text3;
		gc.networkManagerUWP.networkPort = int.Parse(text2);
		gc.sessionDataBig.multLANPlayerName = text;
		gc.sessionDataBig.multIPAddress = text3;
		gc.sessionDataBig.multClientPort = text2;
		// Settings are saved after the LAN name, address and port have been written to the session
		// data.
		gc.saveLoad.SaveSettings();
		currentConnectingType = "Client";
		OpenConnecting();
		// Polling starts before StartClient, and its handle is kept so
		// PressedCancelConnectingButton can stop it.
		checkForLANConnectCoroutine = StartCoroutine(CheckForLANConnect());
		gc.networkManagerB.StartClient();
	}

	/// <summary>
	/// Yields every frame with no time limit; it ends only when the client connects or the
	/// coroutine is stopped.
	/// </summary>
	public IEnumerator CheckForLANConnect()
	{
		while (!gc.networkManagerB.IsClientConnected())
		{
			yield return null;
		}
		BeginLANJoinMatch();
	}

	/// <summary>
	/// After connecting, the time scale is restored. With NAT traversal it also waits for
	/// checkedFacilitator and then clears it, so a later connection waits again.
	/// </summary>
	public IEnumerator CheckForInternetConnect()
	{
		Debug.Log("WAITING FOR CLIENT CONNECT");
		while (!gc.networkManagerB.IsClientConnected())
		{
			yield return null;
		}
		gc.mainTimeScale = gc.selectedTimeScale;
		if (gc.networkManagerB.usingNATTraversal)
		{
			Debug.Log("WAITING FOR FACILITOR");
			while (!gc.networkManagerB.checkedFacilitator)
			{
				yield return null;
			}
			Debug.Log("STOP WAITING FOR FACILITATOR");
			gc.networkManagerB.checkedFacilitator = false;
		}
		BeginJoinMatch();
	}

	/// <summary>
	/// Only the NAT-traversal path starts connection polling here; otherwise the overlay just
	/// opens. Console builds make no join call in this method.
	/// </summary>
	public void PressedJoinMatch2(string myPassword)
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		ClosePasswordEntry();
		currentConnectingType = "Client";
		if (gc.networkManagerB.usingNATTraversal)
		{
			OpenConnecting();
			StartCoroutine(CheckForInternetConnect());
		}
		else
		{
			OpenConnecting();
		}
		if (!gc.consoleVersion)
		{
			if (gc.sessionDataBig.usingSteam && !gc.usingUNetMatchmaking)
			{
				gc.networkManagerB.JoinMatchSteam(myCurrentMatchSteam, myRealPassword);
			}
			else
			{
				// The non-Steam path parses the stored lobby ID as an unsigned number and replaces
				// a null password with "".
				gc.networkManagerB.myLobby = ulong.Parse(myCurrentLobbyID);
				if (myRealPassword == null)
				{
					myRealPassword = "";
				}
				gc.networkManagerB.JoinMatch(myCurrentMatch, myRealPassword);
			}
		}
	}

	/// <summary>
	/// Differs from BeginLANJoinMatch only in which join screen is closed before the shared client
	/// setup.
	/// </summary>
	public void BeginJoinMatch()
	{
		CloseConnecting();
		CloseMultiplayerJoin();
		CloseMultiplayerMenu();
		CloseGameStartMenu();
		CloseMainMenu();
		BeginJoinMatch2();
	}

	public void BeginLANJoinMatch()
	{
		CloseConnecting();
		CloseMultiplayerLAN();
		CloseMultiplayerMenu();
		CloseGameStartMenu();
		CloseMainMenu();
		BeginJoinMatch2();
	}

	/// <summary>
	/// Client counterpart of BeginHostMatch2. It enables A* graphs where the host disables them and
	/// always wipes session data. It starts at level 1 and drops any campaign or chunk-pack data.
	/// </summary>
	public void BeginJoinMatch2()
	{
		gc.audioHandler.MusicStop();
		onMenu = false;
		onMenuReal = false;
		titleScreen = false;
		gc.multiplayerMode = true;
		gc.sessionDataBig.multiplayerMode = true;
		gc.pathStreaming.SetAstarGraphs(true);
		gc.proTip.gameObject.SetActive(true);
		gc.proTip.myText.text = gc.nameDB.GetName("WaitingForHost", "Interface");
		gc.sessionDataBig.generatingFloorText = gc.proTip.myText.text;
		gc.proTip.loadTotal = 8f;
		gc.proTip.loadAmount = 1f;
		Debug.Log("25%");
		gc.proTip.startingClient = true;
		gc.proTip.IncreaseLoadAmount();
		gc.proTip.SetupEscText();
		resumeGame.GetComponent<Button>().interactable = true;
		Color color = resumeGame.transform.Find("Text").GetComponent<Text>().color;
		resumeGame.transform.Find("Text").GetComponent<Text>().color = new Color(color.r, color.g, color.b, 1f);
		resumeGame.SetActive(true);
		gc.sessionData.ClearData();
		gc.sessionData.ClearNPCData();
		gc.sessionData.gotData = false;
		gc.sessionData.usedChunks.Clear();
		gc.clientRestoringCharacter = false;
		// An onlineClientSaveValid of 2 restores the client's character; any other value creates a
		// fresh client save.
		if (onlineClientSaveValid == 2)
		{
			gc.clientRestoringCharacter = true;
		}
		else
		{
			gc.saveGame.CreateSavedGameClient();
		}
		gc.sessionDataBig.multCampaignData = null;
		gc.sessionDataBig.multChunkPackData = null;
		gc.sessionDataBig.curLevel = 1;
		Debug.Log("CURLEVEL_3: " + gc.sessionDataBig.curLevel);
		gc.sessionDataBig.curLevelEndless = 1;
		gc.sessionDataBig.curLevelActual = 1;
		gc.sessionDataBig.startedGame = true;
		gc.SetControllersAndLighting();
		gc.sessionDataBig.coopMode = coopMode;
		gc.sessionDataBig.fourPlayerMode = fourPlayerMode;
		gc.sessionDataBig.newCharacter = "";
		gc.sessionDataBig.newCharacter2 = "";
		gc.sessionDataBig.customData1 = null;
		gc.sessionDataBig.customData2 = null;
		gc.sessionDataBig.customData3 = null;
		gc.sessionDataBig.customData4 = null;
		for (int i = 0; i < gc.networkManagerB.nextCharacter.Count; i++)
		{
			gc.networkManagerB.nextCharacter[i] = "";
		}
		for (int j = 0; j < gc.networkManagerB.nextCharacterSuperSpecial.Count; j++)
		{
			gc.networkManagerB.nextCharacterSuperSpecial[j] = false;
		}
		for (int k = 0; k < gc.networkManagerB.colorsAvailable.Count; k++)
		{
			gc.networkManagerB.colorsAvailable[k] = true;
		}
		// myCurrentMatch is null on the Steam and console paths, so only the plain message is
		// logged there.
		if (myCurrentMatch == null)
		{
			Debug.Log("JOINING MATCH");
		}
		else
		{
			Debug.Log("JOINING MATCH " + myCurrentMatch.name);
		}
		gc.networkManagerUWP.gameObject.SetActive(true);
		gc.sessionDataBig.startedFirstGame = true;
		// Marks this instance as a client rather than the server.
		gc.serverPlayer = false;
		transform.Find("SettingsButton").GetComponent<MenuButtonHelper>().SetupText();
		transform.Find("ReadThisButton").GetComponent<MenuButtonHelper>().SetupText();
		if (!gc.freeVersion && !gc.demoMode)
		{
			nuggetSlot.SetActive(true);
			mutatorList.gameObject.SetActive(true);
		}
		gc.SetVersionText();
	}

	public void JoinMatchFailed(string failReason)
	{
		Debug.Log("JoinMatchFailed " + failReason);
		// tryAnotherRegion counts retries. Failures 1, 2 and 3 retry against three matchmaking
		// hosts in turn. The fourth failure, with the counter at 3, shows the notice and resets
		// the counter to 0. Console retries increase the counter but make no join call here.
		if (tryAnotherRegion < 3 && (gc.sessionDataBig.usingSteam || gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking || gc.consoleVersion))
		{
			tryAnotherRegion++;
			string text = "";
			if (tryAnotherRegion == 1)
			{
				text = "us1-mm.unet.unity3d.com";
			}
			else if (tryAnotherRegion == 2)
			{
				text = "eu1-mm.unet.unity3d.com";
			}
			else if (tryAnotherRegion == 3)
			{
				text = "ap1-mm.unet.unity3d.com";
			}
			Debug.Log("Retrying connect on " + text);
			// UWP and GDK builds also point the matchmaking host at the retry host before joining
			// again.
			if (gc.usingUWP || gc.usingGDK)
			{
				gc.networkManagerUWP.SetMatchHost(text, gc.networkManagerUWP.matchPort, true);
			}
			if (!gc.consoleVersion)
			{
				if (gc.usingUNetMatchmaking)
				{
					gc.networkManagerB.JoinMatch(myCurrentMatch, myRealPassword);
				}
				else
				{
					gc.networkManagerB.JoinMatchSteam(myCurrentMatchSteam, myRealPassword);
				}
			}
		}
		else
		{
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			CloseConnecting();
			notificationType = "JoinMatchFailed";
			// A reason containing "match is already full" is shown as a full-server notice instead
			// of the general failure.
			if (failReason.Contains("match is already full"))
			{
				notificationType = "ServerFull";
			}
			OpenNotification();
			tryAnotherRegion = 0;
		}
	}

	public void PressedCancelConnectingButton()
	{
		CloseConnecting();
		// currentConnectingType picks the teardown: a host stops hosting and its start check, and
		// a client stops the client and both connect polls. Each returns to the main menu with a
		// reason that names the mode.
		if (currentConnectingType == "Host")
		{
			gc.networkManagerB.StopHost();
			if (checkForHostStartedCoroutine != null)
			{
				StopCoroutine(checkForHostStartedCoroutine);
			}
			gc.multiplayerMode = false;
			startingGame = false;
			gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultHost");
		}
		else if (currentConnectingType == "Client")
		{
			gc.networkManagerB.StopClient();
			if (checkForLANConnectCoroutine != null)
			{
				StopCoroutine(checkForLANConnectCoroutine);
			}
			if (checkForInternetConnectCoroutine != null)
			{
				StopCoroutine(checkForInternetConnectCoroutine);
			}
			if (gc.sessionDataBig.multGameType == "LAN")
			{
				gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultLAN");
			}
			else
			{
				gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultJoin");
			}
		}
	}

	public void PressedRefreshMatches()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		RefreshMatches();
	}

	/// <summary>
	/// Builds using UNet-style matchmaking, or the free version, show fixed region codes; other
	/// builds show distance-based labels. A matchRegion value outside the matching set leaves the
	/// text unchanged.
	/// </summary>
	public void SetRegionText()
	{
		Text component = multiplayerJoinContent.transform.Find("RegionButton").transform.Find("Text2").GetComponent<Text>();
		if (gc.freeVersion || gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
		{
			switch (matchRegion)
			{
			case "ClosestRegion":
				component.text = gc.nameDB.GetName("ClosestRegion", "Interface");
				break;
			case "US":
				component.text = "US";
				break;
			case "EU":
				component.text = "EU";
				break;
			case "AP":
				component.text = "AP";
				break;
			}
		}
		else
		{
			switch (matchRegion)
			{
			case "Far":
				component.text = gc.nameDB.GetName("RegionFar", "Interface");
				break;
			case "Worldwide":
				component.text = gc.nameDB.GetName("RegionWorldwide", "Interface");
				break;
			case "Close":
				component.text = gc.nameDB.GetName("RegionClose", "Interface");
				break;
			}
		}
	}
}
