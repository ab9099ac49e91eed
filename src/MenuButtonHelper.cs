/*
 * Drives one menu button. It labels the button through the game's name database, colours its Image
 * each frame for mouse hover and gamepad selection, and forwards presses to menu actions such as
 * joining a lobby or loading a campaign or chunk pack. Awake caches components and registers the
 * helper in the GameController's menuButtonHelpersList. Start then resolves the player agent,
 * waiting in a coroutine if the real one is not present yet, and requests the label, which itself
 * waits until nameDB has finished setting up. As a lobby row, the helper also sorts against other
 * rows by the column named in menuGUI.multFilter, reading Steam/Galaxy or console lobby data.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

public class MenuButtonHelper : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IComparable<MenuButtonHelper>
{
	/// <summary>
	/// Runs before OnEnable and Start, which both rely on gc being set here. The button needs a
	/// child named "Text" with a Text component: without it Find returns null and the GetComponent
	/// call throws.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		this.selectable = base.GetComponent<Selectable>();
		this.button = base.GetComponent<Button>();
		this.image = base.GetComponent<Image>();
		this.myText = base.transform.Find("Text").GetComponent<Text>();
		this.myRect = base.GetComponent<RectTransform>();
		this.myTextRect = this.myText.GetComponent<RectTransform>();
		// Buttons under these two parents are flagged so that LateUpdate leaves them alone
		// whenever character creation is not open.
		if (base.transform.parent != null && (base.transform.parent.name == "CharacterCreation" || base.transform.parent.name == "LoadSelection"))
		{
			this.isCharacterCreation = true;
		}
		// Registering in the GameController's shared list lets any code holding the GameController
		// reach every live helper.
		this.gc.menuButtonHelpersList.Add(this);
		this.mouseEnteredSlot = false;
	}

	private void Start()
	{
		// mainGUI is filled from gc only when the component does not already have one, so a
		// reference set on the component wins.
		if (this.mainGUI == null)
		{
			this.mainGUI = this.gc.mainGUI;
		}
		this.agent = this.gc.playerAgent;
		// If no player agent exists yet, the coroutine fills agent later. OnEnable and LateUpdate
		// also re-read gc.playerAgent, so agent can still change after this point.
		if (this.agent == null)
		{
			base.StartCoroutine(this.GetAgentInitial());
		}
		this.SetupText();
	}

	/// <summary>
	/// Polls once per frame until gc.playerAgent exists and is no longer the object named
	/// "TempPlayerAgent", then caches it. Both checks are needed because that temporary agent is
	/// itself non-null.
	/// </summary>
	private IEnumerator GetAgentInitial()
	{
		while (this.gc.playerAgent == null)
		{
			yield return null;
		}
		while (this.gc.playerAgent.name == "TempPlayerAgent")
		{
			yield return null;
		}
		this.agent = this.gc.playerAgent;
		yield break;
	}

	/// <summary>
	/// Unity calls this after Awake and again on every re-enable, so the cached agent follows
	/// gc.playerAgent whenever the button reappears. It may store null.
	/// </summary>
	private void OnEnable()
	{
		this.agent = this.gc.playerAgent;
	}

	/// <summary>
	/// The sort key comes from menuGUI.multFilter at call time, so the filter must be set before a
	/// list of rows is sorted. Console builds read lobby data by myMatchConsoleID, and other builds
	/// read it by myMatchSteam through steamGog. An unrecognised filter makes every pair equal (0).
	/// For example, with the filter "HostName" this row's "hostName" value is compared against the
	/// other row's value, with this row first, so rows come out ascending.
	/// </summary>
	public int CompareTo(MenuButtonHelper otherMenuButtonHelper)
	{
		if (this.gc.menuGUI.multFilter == "PasswordProtected")
		{
			if (this.gc.consoleVersion)
			{
				return this.gc.consoleFunctions.GetLobbyData(this.myMatchConsoleID, "password").CompareTo(this.gc.consoleFunctions.GetLobbyData(otherMenuButtonHelper.myMatchConsoleID, "password"));
			}
			return this.gc.steamGog.GetLobbyData(this.myMatchSteam, "password").CompareTo(this.gc.steamGog.GetLobbyData(otherMenuButtonHelper.myMatchSteam, "password"));
		}
		else if (this.gc.menuGUI.multFilter == "Friends")
		{
			// Friend counts are read from console lobby IDs on console builds only, and lobbies
			// with more friends sort first. Other builds leave every pair equal.
			if (!this.gc.consoleVersion)
			{
				return 0;
			}
			return this.gc.consoleFunctions.LobbyHasFriends(otherMenuButtonHelper.myMatchConsoleID).CompareTo(this.gc.consoleFunctions.LobbyHasFriends(this.myMatchConsoleID));
		}
		else if (this.gc.menuGUI.multFilter == "NumPlayers")
		{
			if (this.gc.consoleVersion)
			{
				return this.gc.consoleFunctions.GetLobbyData(this.myMatchConsoleID, "curPlayers").CompareTo(this.gc.consoleFunctions.GetLobbyData(otherMenuButtonHelper.myMatchConsoleID, "curPlayers"));
			}
			return this.gc.steamGog.GetLobbyData(this.myMatchSteam, "curPlayers").CompareTo(this.gc.steamGog.GetLobbyData(otherMenuButtonHelper.myMatchSteam, "curPlayers"));
		}
		else if (this.gc.menuGUI.multFilter == "GameName")
		{
			if (this.gc.consoleVersion)
			{
				return this.gc.consoleFunctions.GetLobbyData(this.myMatchConsoleID, "name").CompareTo(this.gc.consoleFunctions.GetLobbyData(otherMenuButtonHelper.myMatchConsoleID, "name"));
			}
			return this.gc.steamGog.GetLobbyData(this.myMatchSteam, "name").CompareTo(this.gc.steamGog.GetLobbyData(otherMenuButtonHelper.myMatchSteam, "name"));
		}
		else if (this.gc.menuGUI.multFilter == "HostName")
		{
			if (this.gc.consoleVersion)
			{
				return this.gc.consoleFunctions.GetLobbyData(this.myMatchConsoleID, "hostName").CompareTo(this.gc.consoleFunctions.GetLobbyData(otherMenuButtonHelper.myMatchConsoleID, "hostName"));
			}
			return this.gc.steamGog.GetLobbyData(this.myMatchSteam, "hostName").CompareTo(this.gc.steamGog.GetLobbyData(otherMenuButtonHelper.myMatchSteam, "hostName"));
		}
		else if (this.gc.menuGUI.multFilter == "LevelName")
		{
			if (this.gc.consoleVersion)
			{
				return this.gc.consoleFunctions.GetLobbyData(this.myMatchConsoleID, "levelName").CompareTo(this.gc.consoleFunctions.GetLobbyData(otherMenuButtonHelper.myMatchConsoleID, "levelName"));
			}
			return this.gc.steamGog.GetLobbyData(this.myMatchSteam, "levelName").CompareTo(this.gc.steamGog.GetLobbyData(otherMenuButtonHelper.myMatchSteam, "levelName"));
		}
		else if (this.gc.menuGUI.multFilter == "Mutators")
		{
			// Only the first mutator slot, "mutator1", takes part in the Mutators ordering.
			if (this.gc.consoleVersion)
			{
				return this.gc.consoleFunctions.GetLobbyData(this.myMatchConsoleID, "mutator1").CompareTo(this.gc.consoleFunctions.GetLobbyData(otherMenuButtonHelper.myMatchConsoleID, "mutator1"));
			}
			return this.gc.steamGog.GetLobbyData(this.myMatchSteam, "mutator1").CompareTo(this.gc.steamGog.GetLobbyData(otherMenuButtonHelper.myMatchSteam, "mutator1"));
		}
		else if (this.gc.menuGUI.multFilter == "VersionNum")
		{
			if (this.gc.consoleVersion)
			{
				return this.gc.consoleFunctions.GetLobbyData(this.myMatchConsoleID, "version").CompareTo(this.gc.consoleFunctions.GetLobbyData(otherMenuButtonHelper.myMatchConsoleID, "version"));
			}
			// On Galaxy without UWP, GDK or UNet matchmaking, the VersionNum column orders rows by
			// steamGog.GetPingWith for each lobby rather than by the "version" value.
			if (this.gc.usingGalaxy && !this.gc.usingUWP && !this.gc.usingGDK && !this.gc.usingUNetMatchmaking)
			{
				return this.gc.steamGog.GetPingWith(this.myMatchSteam).CompareTo(this.gc.steamGog.GetPingWith(otherMenuButtonHelper.myMatchSteam));
			}
			return this.gc.steamGog.GetLobbyData(this.myMatchSteam, "version").CompareTo(this.gc.steamGog.GetLobbyData(otherMenuButtonHelper.myMatchSteam, "version"));
		}
		else
		{
			return 0;
		}
	}

	public void FindMatchPing()
	{
		// Starts only when an IP address is set. The coroutine handle is kept in
		// FindPingCoroutine.
		if (this.myMatchIpAddress != "" && this.myMatchIpAddress != null)
		{
			this.FindPingCoroutine = base.StartCoroutine(this.FindMatchPing2());
		}
	}

	/// <summary>
	/// Creates a Unity Ping for the stored address and yields once per frame until it reports
	/// isDone.
	/// </summary>
	private IEnumerator FindMatchPing2()
	{
		Ping myPing = new Ping(this.myMatchIpAddress);
		while (!myPing.isDone)
		{
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Only a button named "ItemButton1" does anything here; it passes slot 1 to the inventory
	/// interface. LateUpdate calls this when a gamepad user presses Interact on the selected
	/// button.
	/// </summary>
	public void PushButton()
	{
		string name = base.name;
		if (name == "ItemButton1")
		{
			this.mainGUI.invInterface.PressedItemButton(1);
		}
	}

	/// <summary>
	/// Chooses one of three join paths, in order: console first, then Steam/Galaxy when usingSteam
	/// is set and UNet matchmaking is off, otherwise UNet with the match snapshot, lobby ID and
	/// host ID. Every path gets the password, and all but the console path also get
	/// myCustomContent.
	/// </summary>
	public void PressedJoinMatch()
	{
		if (this.gc.consoleVersion)
		{
			// The version string passed on comes from the row's "VersionNum" child label, so that
			// child must exist with a Text component.
			this.gc.menuGUI.PressedJoinMatchConsole(this.myMatchConsoleID, this.myMatchPassword, base.transform.Find("VersionNum").GetComponent<Text>().text);
			return;
		}
		if (this.gc.sessionDataBig.usingSteam && !this.gc.usingUNetMatchmaking)
		{
			if (this.gc.usingGalaxy)
			{
				// Galaxy rows take the version from the lobby's "version" data rather than from
				// the VersionNum label.
				this.gc.menuGUI.PressedJoinMatchSteam(this.myMatchSteam, this.myMatchPassword, this.gc.steamGog.GetLobbyData(this.myMatchSteam, "version"), this.myCustomContent);
				return;
			}
			this.gc.menuGUI.PressedJoinMatchSteam(this.myMatchSteam, this.myMatchPassword, base.transform.Find("VersionNum").GetComponent<Text>().text, this.myCustomContent);
			return;
		}
		else
		{
			this.gc.menuGUI.PressedJoinMatchUnet(this.myMatch, this.myMatchPassword, base.transform.Find("VersionNum").GetComponent<Text>().text, this.myCustomContent, this.myLobbyID, this.myHostID);
			return;
		}
	}

	public void PressedLoadCampaign()
	{
		// The campaign is identified by the text of the "CampaignName" child label together with
		// this button's downloadsDir flag. The loaded CampaignData is handed straight to
		// PressedLoadCampaignReal.
		CampaignData campaignData = this.gc.menuGUI.LoadFileCampaign(base.transform.Find("CampaignName").GetComponent<Text>().text, this.downloadsDir);
		this.gc.menuGUI.PressedLoadCampaignReal(campaignData);
	}

	public void PressedLoadChunkPack()
	{
		// Same flow as the campaign loader, keyed by the "ChunkPackName" child label.
		ChunkPackData chunkPackData = this.gc.menuGUI.LoadFileChunkPack(base.transform.Find("ChunkPackName").GetComponent<Text>().text, this.downloadsDir);
		this.gc.menuGUI.PressedLoadChunkPackReal(chunkPackData);
	}

	public void ChangeLanguage()
	{
		// Re-running SetupText relabels the button after a language change, because SetupText3
		// looks the label up in nameDB again.
		this.SetupText();
	}

	public void SetupText()
	{
		// If nameDB is not ready, the work is deferred to a coroutine; otherwise the label is set
		// at once.
		if (!this.gc.nameDB.setupNameDB)
		{
			// The coroutine is started on the GameController rather than on this button, so it can
			// start, and keep running, even while this button's GameObject is inactive.
			this.gc.StartCoroutine(this.SetupText2());
		}
		else
		{
			this.SetupText3();
		}
	}

	/// <summary>
	/// Waits one frame at a time until nameDB reports setupNameDB, then labels the button.
	/// </summary>
	public IEnumerator SetupText2()
	{
		while (!this.gc.nameDB.setupNameDB)
		{
			yield return null;
		}
		this.SetupText3();
		yield break;
	}

	/// <summary>
	/// Picks the label from the GameObject's name and the game state, writing to the cached child
	/// label myText. Checks run top to bottom and the first match returns, so their order settles
	/// overlaps. For instance, "StartNewGame" during the Tutorial level shows SkipTutorial even off
	/// the title screen, because that test comes before the EndGameButton one.
	/// </summary>
	public void SetupText3()
	{
		// In demo mode only the names tested below are touched; any other button keeps whatever
		// text it already has. GiveFeedback and Quit are hidden by deactivating their GameObject.
		// These demo labels are fixed English strings, not nameDB lookups.
		if (this.gc.demoMode)
		{
			if (base.name.Contains("Done"))
			{
				this.myText.text = this.gc.nameDB.GetName("Done", "Interface");
				return;
			}
			if (base.name == "StartNewGame")
			{
				this.myText.text = "Resume Game";
				return;
			}
			if (base.name == "SettingsButton")
			{
				this.myText.text = "Player Leave Game";
				return;
			}
			if (base.name == "ReadThisButton")
			{
				this.myText.text = "Restart Game";
				return;
			}
			if (base.name == "GiveFeedback")
			{
				base.gameObject.SetActive(false);
				return;
			}
			if (base.name == "Quit")
			{
				base.gameObject.SetActive(false);
				return;
			}
		}
		else
		{
			// "Done", "GoBack" and "ResetDefaults" are matched anywhere in the name, so every
			// button whose name includes one of them shares that label.
			if (base.name.Contains("Done"))
			{
				this.myText.text = this.gc.nameDB.GetName("Done", "Interface");
				return;
			}
			if (base.name.Contains("GoBack"))
			{
				this.myText.text = this.gc.nameDB.GetName("GoBack", "Interface");
				return;
			}
			if (base.name.Contains("ResetDefaults"))
			{
				this.myText.text = this.gc.nameDB.GetName("ResetDefaults", "Interface");
				return;
			}
			// These two checks read gc.playerAgent directly, so a player agent must exist by now.
			// A controller type other than Keyboard or Gamepad falls through to the generic lookup
			// of the button's own name.
			if (base.name == "ControlBindingsButton" && this.gc.playerAgent.controllerType == "Keyboard")
			{
				this.myText.text = this.gc.nameDB.GetName("ControlSetup2Button", "Interface");
				return;
			}
			if (base.name == "ControlBindingsButton" && this.gc.playerAgent.controllerType == "Gamepad")
			{
				this.myText.text = this.gc.nameDB.GetName("ControlSetup3Button", "Interface");
				return;
			}
			if (base.name == "ResumeGame" && this.gc.menuGUI.titleScreen)
			{
				this.myText.text = this.gc.nameDB.GetName("ResumeSavedGame", "Interface");
				return;
			}
			if (base.name == "StartNewGame" && this.gc.levelType == "Tutorial")
			{
				this.myText.text = this.gc.nameDB.GetName("SkipTutorial", "Interface");
				return;
			}
			if (base.name == "StartNewGame" && this.gc.cinematic && this.gc.cinematics.currentCinematic == "Ending")
			{
				this.myText.text = this.gc.nameDB.GetName("SkipEnding", "Interface");
				return;
			}
			if (base.name == "StartNewGame" && !this.gc.menuGUI.titleScreen)
			{
				this.myText.text = this.gc.nameDB.GetName("EndGameButton", "Interface");
				return;
			}
			if (base.name == "SettingsButton" && !this.gc.menuGUI.titleScreen)
			{
				this.myText.text = this.gc.nameDB.GetName("QuitToMainMenuButton", "Interface");
				return;
			}
			// Worked case for "ReadThisButton": off the title screen it shows SettingsButton, and
			// on the title screen in the full version it shows GameCredits. On the title screen in
			// the free version no test matches, so it reaches the final lookup of its own name,
			// "ReadThisButton".
			if (base.name == "ReadThisButton" && !this.gc.menuGUI.titleScreen)
			{
				this.myText.text = this.gc.nameDB.GetName("SettingsButton", "Interface");
				return;
			}
			if (base.name == "ReadThisButton" && !this.gc.freeVersion)
			{
				this.myText.text = this.gc.nameDB.GetName("GameCredits", "Interface");
				return;
			}
			// On Xbox the feedback slot shows the signed-in console user name. With no name, it
			// shows ChangeUser on the title screen and is left blank elsewhere.
			if (base.name == "GiveFeedback" && this.gc.xboxVersion)
			{
				string userName = this.gc.consoleFunctions.GetUserName();
				if (userName != "")
				{
					this.myText.text = userName;
					return;
				}
				if (this.gc.menuGUI.titleScreen)
				{
					this.myText.text = this.gc.nameDB.GetName("ChangeUser", "Interface");
					return;
				}
				this.myText.text = "";
				return;
			}
			else if (base.name == "MultCustomContentMenuButton")
			{
				// Without level editor access, the " (Soon)" suffix is appended to the label's
				// current text rather than to a fresh lookup.
				if (!this.gc.allowLevelEditor)
				{
					Text text = this.myText;
					text.text = string.Concat(new string[]
					{
						text.text,
						" (",
						this.gc.nameDB.GetName("Soon", "Interface"),
						")"
					});
					return;
				}
				// When multiplayer campaign or chunk-pack data is already chosen, the button
				// offers to remove it instead.
				if (this.gc.sessionDataBig.multCampaignData != null || this.gc.sessionDataBig.multChunkPackData != null)
				{
					this.myText.text = this.gc.nameDB.GetName("RemoveCustomContent", "Interface");
					return;
				}
				this.myText.text = this.gc.nameDB.GetName("MultCustomContentMenuButton", "Interface");
				return;
			}
			else
			{
				// Free-version builds tag these three entries (HomeBase, Multiplayer, DailyRun)
				// with a "SteamOnly" suffix in parentheses.
				if (base.name == "HomeBaseButton" && this.gc.freeVersion)
				{
					this.myText.text = this.gc.nameDB.GetName("HomeBaseButton", "Interface") + " (" + this.gc.nameDB.GetName("SteamOnly", "Interface") + ")";
					return;
				}
				if (base.name == "MultiplayerMenuButton" && this.gc.freeVersion)
				{
					this.myText.text = this.gc.nameDB.GetName("MultiplayerMenuButton", "Interface") + " (" + this.gc.nameDB.GetName("SteamOnly", "Interface") + ")";
					return;
				}
				// Both level buttons share the single "Level" label.
				if (base.name == "LevelHostButton" || base.name == "LevelLANButton")
				{
					this.myText.text = this.gc.nameDB.GetName("Level", "Interface");
					return;
				}
				if (base.name == "DailyRunButton" && this.gc.freeVersion)
				{
					this.myText.text = this.gc.nameDB.GetName("DailyRunButton", "Interface") + " (" + this.gc.nameDB.GetName("SteamOnly", "Interface") + ")";
					return;
				}
				if (base.name == "DailyRunLeaderboardsButton")
				{
					this.myText.text = this.gc.nameDB.GetName("Leaderboards", "Interface") + " (" + this.gc.nameDB.GetName("ComingSoon", "Interface") + ")";
					return;
				}
				if (base.name == "StartDailyRunButton")
				{
					this.myText.text = this.gc.nameDB.GetName("StartNewGame", "Interface");
					return;
				}
				else if (base.name == "CameraSpeedG1Button")
				{
					// On PS4 or Switch, each "G" camera-speed and vibration button looks up the
					// matching "B" key instead; for example, CameraSpeedG2Button reads
					// CameraSpeedB2Button. Elsewhere each looks up its own name.
					if (this.gc.ps4Version || this.gc.switchVersion)
					{
						this.myText.text = this.gc.nameDB.GetName("CameraSpeedB1Button", "Interface");
						return;
					}
					this.myText.text = this.gc.nameDB.GetName(base.name, "Interface");
					return;
				}
				else if (base.name == "CameraSpeedG2Button")
				{
					if (this.gc.ps4Version || this.gc.switchVersion)
					{
						this.myText.text = this.gc.nameDB.GetName("CameraSpeedB2Button", "Interface");
						return;
					}
					this.myText.text = this.gc.nameDB.GetName(base.name, "Interface");
					return;
				}
				else if (base.name == "CameraSpeedG3Button")
				{
					if (this.gc.ps4Version || this.gc.switchVersion)
					{
						this.myText.text = this.gc.nameDB.GetName("CameraSpeedB3Button", "Interface");
						return;
					}
					this.myText.text = this.gc.nameDB.GetName(base.name, "Interface");
					return;
				}
				else if (base.name == "CameraSpeedG4Button")
				{
					if (this.gc.ps4Version || this.gc.switchVersion)
					{
						this.myText.text = this.gc.nameDB.GetName("CameraSpeedB4Button", "Interface");
						return;
					}
					this.myText.text = this.gc.nameDB.GetName(base.name, "Interface");
					return;
				}
				else if (base.name == "VibrationG1Button")
				{
					if (this.gc.ps4Version || this.gc.switchVersion)
					{
						this.myText.text = this.gc.nameDB.GetName("VibrationB1Button", "Interface");
						return;
					}
					this.myText.text = this.gc.nameDB.GetName(base.name, "Interface");
					return;
				}
				else if (base.name == "VibrationG2Button")
				{
					if (this.gc.ps4Version || this.gc.switchVersion)
					{
						this.myText.text = this.gc.nameDB.GetName("VibrationB2Button", "Interface");
						return;
					}
					this.myText.text = this.gc.nameDB.GetName(base.name, "Interface");
					return;
				}
				else if (base.name == "VibrationG3Button")
				{
					if (this.gc.ps4Version || this.gc.switchVersion)
					{
						this.myText.text = this.gc.nameDB.GetName("VibrationB3Button", "Interface");
						return;
					}
					this.myText.text = this.gc.nameDB.GetName(base.name, "Interface");
					return;
				}
				else if (base.name == "VibrationG4Button")
				{
					if (this.gc.ps4Version || this.gc.switchVersion)
					{
						this.myText.text = this.gc.nameDB.GetName("VibrationB4Button", "Interface");
						return;
					}
					this.myText.text = this.gc.nameDB.GetName(base.name, "Interface");
					return;
				}
				else if (base.name == "CustomContentMenuButton")
				{
					// Unlike the multiplayer variant, this looks up its own name first and only
					// then adds the " (Soon)" suffix when the level editor is off.
					this.myText.text = this.gc.nameDB.GetName(base.name, "Interface");
					if (!this.gc.allowLevelEditor)
					{
						Text text2 = this.myText;
						text2.text = string.Concat(new string[]
						{
							text2.text,
							" (",
							this.gc.nameDB.GetName("Soon", "Interface"),
							")"
						});
						return;
					}
				}
				else
				{
					// Language buttons use fixed native-language names, so they read the same
					// whichever language is active.
					if (base.name == "EnglishButton")
					{
						this.myText.text = "English";
						return;
					}
					if (base.name == "ChineseButton")
					{
						this.myText.text = "中文";
						return;
					}
					if (base.name == "GermanButton")
					{
						this.myText.text = "Deutsch";
						return;
					}
					if (base.name == "SpanishButton")
					{
						this.myText.text = "Español";
						return;
					}
					if (base.name == "BrazilianButton")
					{
						this.myText.text = "Português (Brasil)";
						return;
					}
					if (base.name == "RussianButton")
					{
						this.myText.text = "русский";
						return;
					}
					if (base.name == "FrenchButton")
					{
						this.myText.text = "français";
						return;
					}
					if (base.name == "KoreanButton")
					{
						this.myText.text = "한국어";
						return;
					}
					if (base.name == "ResumeHostMatchButton")
					{
						this.myText.text = this.gc.nameDB.GetName("ResumeGame", "Interface");
						return;
					}
					if (base.name == "ResumeLANHostButton")
					{
						this.myText.text = this.gc.nameDB.GetName("ResumeGame", "Interface");
						return;
					}
					if (base.name == "FacialHair")
					{
						this.myText.text = this.gc.nameDB.GetName("FacialHairType", "Interface");
						return;
					}
					if (base.name == "StartingHeadPiece")
					{
						this.myText.text = this.gc.nameDB.GetName("Accessory", "Interface");
						return;
					}
					// Default case: the GameObject's name is itself the nameDB key in the
					// "Interface" group.
					this.myText.text = this.gc.nameDB.GetName(base.name, "Interface");
					return;
				}
			}
		}
	}

	public void OnPointerEnter(PointerEventData data)
	{
		// The hover sound is skipped while OpenMenu or CloseMenu has just started playing for the
		// player agent, so the sounds do not overlap. The highlight is applied either way.
		if (!this.gc.audioHandler.JustStartedPlaying(this.gc.playerAgent, "OpenMenu") && !this.gc.audioHandler.JustStartedPlaying(this.gc.playerAgent, "CloseMenu"))
		{
			this.gc.audioHandler.Play(this.gc.playerAgent, "MenuMove");
		}
		this.EnteredSlot();
	}

	public void OnPointerExit(PointerEventData data)
	{
		this.ExitSlot();
	}

	/// <summary>
	/// Sets the highlight colour at once and marks the slot as hovered. isRed takes precedence over
	/// isChunkPack, and a chunk pack already in selectedChunkPacks gets a variant with higher RGB
	/// values. The alpha for non-red buttons comes from menuGUI.selectionBoxBrightness cast to
	/// byte. LateUpdate also calls this for gamepad selection.
	/// </summary>
	public void EnteredSlot()
	{
		if (this.isRed)
		{
			this.image.color = new Color32(197, 0, 94, byte.MaxValue);
		}
		else if (this.isChunkPack)
		{
			if (this.gc.menuGUI.selectedChunkPacks.Contains(base.transform.Find("ChunkPackName").GetComponent<Text>().text))
			{
				this.image.color = new Color32(80, 76, 224, (byte)this.gc.menuGUI.selectionBoxBrightness);
			}
			else
			{
				this.image.color = new Color32(60, 56, 204, (byte)this.gc.menuGUI.selectionBoxBrightness);
			}
		}
		else
		{
			this.image.color = new Color32(60, 56, 204, (byte)this.gc.menuGUI.selectionBoxBrightness);
		}
		this.mouseEnteredSlot = true;
	}

	/// <summary>
	/// Only clears the flag; the next LateUpdate restores the idle colour.
	/// </summary>
	public void ExitSlot()
	{
		this.mouseEnteredSlot = false;
	}

	/// <summary>
	/// Passes the GameObject name to MousedOverInstructionText on the agent's menu GUI, and does
	/// nothing until agent is known.
	/// </summary>
	public void TriggerInstructions()
	{
		if (this.agent != null)
		{
			this.agent.mainGUI.menuGUI.MousedOverInstructionText(base.name);
		}
	}

	/// <summary>
	/// Recomputes the button's colour every frame, after all Update calls. Gamepad-style handling
	/// applies when menuGUI has a current selection and either the agent uses a gamepad or flag is
	/// set. In that mode the selected button is highlighted and can be pushed, while other buttons
	/// fall back to hover or idle colours. Otherwise colours follow mouseEnteredSlot alone.
	/// </summary>
	private void LateUpdate()
	{
		// flag is set while character creation is open and the character creation script's agent
		// uses a gamepad. It forces gamepad-style handling even when this button's agent does not
		// use one.
		bool flag = false;
		if (this.gc.mainGUI.openedCharacterCreation)
		{
			if (this.gc.mainGUI.characterSelectScript.agent != null && this.gc.mainGUI.characterCreationScript.agent.controllerType == "Gamepad")
			{
				flag = true;
			}
		}
		else if (this.isCharacterCreation)
		{
			// Character-creation and load-selection buttons stop here while creation is closed,
			// keeping their current colour.
			return;
		}
		if (this.agent != null)
		{
			if (this.gc.menuGUI.curSelected != null && (this.agent.controllerType == "Gamepad" || flag))
			{
				if (this.gc.menuGUI.curSelected == this.selectable)
				{
					if (this.isRed)
					{
						this.image.color = new Color32(197, 0, 94, byte.MaxValue);
					}
					else if (this.isChunkPack)
					{
						if (this.gc.menuGUI.selectedChunkPacks.Contains(base.transform.Find("ChunkPackName").GetComponent<Text>().text))
						{
							this.image.color = new Color32(80, 76, 224, (byte)this.gc.menuGUI.selectionBoxBrightness);
						}
						else
						{
							this.image.color = new Color32(60, 56, 204, (byte)this.gc.menuGUI.selectionBoxBrightness);
						}
					}
					else
					{
						this.image.color = new Color32(60, 56, 204, (byte)this.gc.menuGUI.selectionBoxBrightness);
					}
					// In this branch the agent uses a gamepad or flag is set. With flag set and a
					// keyboard agent, EnteredSlot is skipped, so the selection does not set
					// mouseEnteredSlot.
					if (this.agent.controllerType != "Keyboard")
					{
						this.EnteredSlot();
					}
					// Interact is ignored while the quest sheet canvas is enabled. Otherwise the
					// selected button acts, and the frame's work ends there.
					if (this.gc.playerControl.pressButtonDown("Interact", this.agent) && !GameController.gameController.playerAgent.mainGUI.questSheetScript.canvasEnabled)
					{
						this.PushButton();
						return;
					}
				}
				else if (this.mouseEnteredSlot)
				{
					if (this.isRed)
					{
						this.image.color = new Color32(197, 0, 94, byte.MaxValue);
						return;
					}
					if (this.isChunkPack)
					{
						if (this.gc.menuGUI.selectedChunkPacks.Contains(base.transform.Find("ChunkPackName").GetComponent<Text>().text))
						{
							this.image.color = new Color32(80, 76, 224, (byte)this.gc.menuGUI.selectionBoxBrightness);
							return;
						}
						this.image.color = new Color32(60, 56, 204, (byte)this.gc.menuGUI.selectionBoxBrightness);
						return;
					}
					else
					{
						this.image.color = new Color32(60, 56, 204, (byte)this.gc.menuGUI.selectionBoxBrightness);
						return;
					}
				}
				else if (!this.mouseEnteredSlot)
				{
					// Idle colours: isRed buttons get an opaque variant with lower values than
					// their highlight, chunk packs already selected keep a fixed alpha of 170, and
					// everything else gets alpha 0, which makes the Image fully transparent.
					if (this.isRed)
					{
						this.image.color = new Color32(135, 0, 64, byte.MaxValue);
						return;
					}
					if (this.isChunkPack)
					{
						if (this.gc.menuGUI.selectedChunkPacks.Contains(base.transform.Find("ChunkPackName").GetComponent<Text>().text))
						{
							this.image.color = new Color32(60, 56, 204, 170);
							return;
						}
						this.image.color = new Color32(1, 0, 30, 0);
						return;
					}
					else
					{
						this.image.color = new Color32(1, 0, 30, 0);
					}
				}
			}
			else if (this.mouseEnteredSlot)
			{
				if (this.isRed)
				{
					this.image.color = new Color32(197, 0, 94, byte.MaxValue);
					return;
				}
				if (this.isChunkPack)
				{
					if (this.gc.menuGUI.selectedChunkPacks.Contains(base.transform.Find("ChunkPackName").GetComponent<Text>().text))
					{
						this.image.color = new Color32(80, 76, 224, (byte)this.gc.menuGUI.selectionBoxBrightness);
						return;
					}
					this.image.color = new Color32(60, 56, 204, (byte)this.gc.menuGUI.selectionBoxBrightness);
					return;
				}
				else
				{
					this.image.color = new Color32(60, 56, 204, (byte)this.gc.menuGUI.selectionBoxBrightness);
					return;
				}
			}
			else if (!this.mouseEnteredSlot)
			{
				if (this.isRed)
				{
					this.image.color = new Color32(135, 0, 64, byte.MaxValue);
					return;
				}
				if (this.isChunkPack)
				{
					if (this.gc.menuGUI.selectedChunkPacks.Contains(base.transform.Find("ChunkPackName").GetComponent<Text>().text))
					{
						this.image.color = new Color32(60, 56, 204, 170);
						return;
					}
					this.image.color = new Color32(1, 0, 30, 0);
					return;
				}
				else
				{
					this.image.color = new Color32(1, 0, 30, 0);
				}
			}
		}
		else
		{
			// With no agent yet, this frame only retries the lookup and leaves the colour
			// untouched.
			this.agent = this.gc.playerAgent;
		}
	}

	/// <summary>
	/// Set from GameController.gameController in Awake; most methods reach shared menu state
	/// through it.
	/// </summary>
	public GameController gc;

	/// <summary>
	/// Compared with menuGUI.curSelected to tell whether this button holds the gamepad selection.
	/// </summary>
	public Selectable selectable;

	public Button button;

	/// <summary>
	/// May be assigned on the component; Start fills it from gc only when it is null.
	/// </summary>
	public MainGUI mainGUI;

	public WorldSpaceGUI worldSpaceGUI;

	/// <summary>
	/// The player agent whose controllerType decides gamepad handling. It may stay null until
	/// gc.playerAgent exists.
	/// </summary>
	public Agent agent;

	/// <summary>
	/// The Image whose colour EnteredSlot and LateUpdate set.
	/// </summary>
	public Image image;

	public Text myText;

	public RectTransform buttonEdgesRect;

	public RectTransform myRect;

	public RectTransform myTextRect;

	/// <summary>
	/// Static, so this value and the three that follow are shared by every MenuButtonHelper rather
	/// than held per button.
	/// </summary>
	public static float biggestSize;

	public static bool revertBiggestSize;

	public static float biggestSize2;

	public static bool revertBiggestSize2;

	public bool isItemButton;

	public bool justOpened;

	/// <summary>
	/// True after EnteredSlot and false after Awake or ExitSlot. LateUpdate uses it to keep hover
	/// colours.
	/// </summary>
	public bool mouseEnteredSlot;

	/// <summary>
	/// Used only by the UNet join path.
	/// </summary>
	public MatchInfoSnapshot myMatch;

	/// <summary>
	/// The Steam/Galaxy lobby ID, used for lobby data, ping and joining on non-console builds.
	/// </summary>
	public ulong myMatchSteam;

	/// <summary>
	/// The console lobby ID, used instead of myMatchSteam when gc.consoleVersion is set.
	/// </summary>
	public int myMatchConsoleID;

	public string myMatchPassword;

	public string myMatchVersionNum;

	public string myLobbyID;

	public ulong myHostID;

	/// <summary>
	/// FindMatchPing starts only when this is neither null nor empty.
	/// </summary>
	public string myMatchIpAddress;

	public string myMatchPort;

	/// <summary>
	/// Passed to the Steam and UNet join calls.
	/// </summary>
	public string myCustomContent;

	/// <summary>
	/// Selects the isRed colour set, which takes precedence over isChunkPack.
	/// </summary>
	public bool isRed;

	public ScrollingMenu scrollingMenu;

	public int scrollingButtonNum;

	public string scrollingButtonType;

	public Unlock scrollingButtonUnlock;

	public bool scrollingHighlighted;

	public InvItem scrollingButtonItem;

	public Trait scrollingButtonTrait;

	public string scrollingButtonAgentName;

	public string scrollingButtonConfigName;

	public string scrollingButtonLevelFeeling;

	/// <summary>
	/// Set in Awake from the parent's name.
	/// </summary>
	public bool isCharacterCreation;

	/// <summary>
	/// Chunk-pack rows look up their "ChunkPackName" child label in menuGUI.selectedChunkPacks to
	/// choose colours, so that child must exist.
	/// </summary>
	public bool isChunkPack;

	/// <summary>
	/// Passed along with the campaign or chunk-pack name when loading from this button.
	/// </summary>
	public bool downloadsDir;

	public CampaignData campaignData;

	public ChunkPackData chunkPackData;

	/// <summary>
	/// Holds the handle returned when FindMatchPing starts its coroutine.
	/// </summary>
	private Coroutine FindPingCoroutine;
}
