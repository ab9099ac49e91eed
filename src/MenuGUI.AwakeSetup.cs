/*
 * Runs once per menu to look up, by child name, the menu's panels, each panel's ScrollView/Content
 * object and individual buttons, and cache them in fields. It then hides, shows, moves or resizes
 * those objects according to flags read from GameController.gameController. Those flags include
 * demoMode, freeVersion, betaBranch, chineseVersion, consoleVersion, xboxVersion, switchVersion
 * and the UWP/GDK flags. In demo mode most lookups are skipped, and later blocks that touch those
 * fields carry their own !demoMode guard. The layout passes walk Transform children in sibling
 * order, so shifting a button "after" a named one depends on the scene hierarchy's order. Saved
 * session values for controllers, lighting, font and volume are also copied into fields before
 * SetupMenuText is called.
 */
using System.Threading;
using Rewired;
using Rewired.UI;
using Rewired.UI.ControlMapper;
using ThreadPriority = System.Threading.ThreadPriority;
using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Builds the menu's cached references and platform-specific layout. It is a plain method, so
	/// whatever calls it decides the timing. A missing child name makes Transform.Find return null,
	/// so the chained .gameObject or GetComponent throws, except inside the one try block below.
	/// </summary>
	public void RealAwake()
	{
		// The awoken flag makes repeat calls no-ops. It is set before any lookup, so if a lookup
		// throws partway through, a later call will not retry the rest.
		if (this.awoken)
		{
			return;
		}
		this.awoken = true;
		this.gc = GameController.gameController;
		// The demo coroutine is started on the controller object rather than on this menu, so it
		// belongs to the controller's lifetime, not to whether this menu object stays active.
		if (this.titleScreen && this.gc.demoMode)
		{
			this.gc.StartCoroutine(this.StartDemoInitial());
		}
		this.forNow = false;
		this.startNewGame = base.transform.Find("StartNewGame").gameObject;
		this.readThis = base.transform.Find("ReadThis").gameObject;
		this.feedbackInfo = base.transform.Find("FeedbackInfo").gameObject;
		this.settings = base.transform.Find("Settings").gameObject;
		// Panels share the layout Panel/ScrollView/Content. The panel and its Content are cached
		// separately because the layout passes below move buttons inside Content.
		this.settingsContent = this.settings.transform.Find("ScrollView").transform.Find("Content").gameObject;
		this.selectionBoxBrightnessStart = 215f;
		// These panels and buttons are looked up only outside demo mode. Any later code that reads
		// them must be guarded by !demoMode too, or it will hit unassigned fields.
		if (!this.gc.demoMode)
		{
			this.gameStartMenu = base.transform.Find("GameStartMenu").gameObject;
			this.gameStartMenuContent = this.gameStartMenu.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.dailyRunScreen = base.transform.Find("DailyRunScreen").gameObject;
			this.dailyRunScreenContent = this.dailyRunScreen.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.creditsMenu = base.transform.Find("CreditsMenu").gameObject;
			this.creditsMenuContent = this.creditsMenu.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.customContentMenu = base.transform.Find("CustomContentMenu").gameObject;
			this.customContentMenuContent = this.customContentMenu.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.campaignMenu = base.transform.Find("CampaignMenu").gameObject;
			this.campaignMenuContent = this.campaignMenu.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.chunkPackMenu = base.transform.Find("ChunkPackMenu").gameObject;
			this.chunkPackMenuContent = this.chunkPackMenu.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.multiplayerMenu = base.transform.Find("MultiplayerMenu").gameObject;
			this.multiplayerMenuContent = this.multiplayerMenu.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.multiplayerHost = base.transform.Find("MultiplayerHost").gameObject;
			this.multiplayerHostContent = this.multiplayerHost.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.multiplayerJoin = base.transform.Find("MultiplayerJoin").gameObject;
			this.multiplayerJoinContent = this.multiplayerJoin.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.multiplayerLAN = base.transform.Find("MultiplayerLAN").gameObject;
			this.multiplayerLANContent = this.multiplayerLAN.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.multiplayerSettings = base.transform.Find("MultiplayerSettings").gameObject;
			this.multiplayerSettingsContent = this.multiplayerSettings.transform.Find("ScrollView").transform.Find("Content").gameObject;
			// The game browser sits inside the join panel's Content, not directly under the menu.
			// That is why it is found from multiplayerJoinContent, which must be assigned first.
			this.gameBrowser = this.multiplayerJoinContent.transform.Find("GameBrowser").gameObject;
			this.gameBrowserContent = this.gameBrowser.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.gameBrowserMessage = this.gameBrowser.transform.Find("GameBrowserMessage").GetComponent<Text>();
			// The campaign and chunk-pack browsers are likewise nested inside their menu's
			// Content, so their parent Content fields have to be resolved on the lines just above.
			this.campaignBrowser = this.campaignMenuContent.transform.Find("CampaignBrowser").gameObject;
			this.campaignBrowserContent = this.campaignBrowser.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.chunkPackBrowser = this.chunkPackMenuContent.transform.Find("ChunkPackBrowser").gameObject;
			this.chunkPackBrowserContent = this.chunkPackBrowser.transform.Find("ScrollView").transform.Find("Content").gameObject;
			this.multBetaNotification = base.transform.Find("MultBetaNotification").gameObject;
			this.passwordEntry = base.transform.Find("PasswordEntry").gameObject;
			this.connecting = base.transform.Find("Connecting").gameObject;
			this.firstLanguageSelect = base.transform.Find("FirstLanguageSelect").gameObject;
			// The MailingList component lives on a child of the MailingList object. Its parent
			// object is what gets hidden further down.
			this.mailingList = base.transform.Find("MailingList").transform.Find("MailChimpBlob").GetComponent<MailingList>();
			this.twitchSignIn = base.transform.Find("TwitchSignIn").gameObject;
			this.firstGraphicsSelect = base.transform.Find("FirstGraphicsSelect").gameObject;
			this.firstUserSelect = base.transform.Find("FirstUserSelect").gameObject;
			this.nuggetSlot = base.transform.Find("NuggetSlot").gameObject;
			this.mutatorList = base.transform.Find("MutatorList").GetComponent<Text>();
			// Both scroll helpers are searched for under the controller's menuGUI transform, not
			// under this object's own transform.
			this.scrollHelperS = this.gc.menuGUI.transform.Find("ScrollHelperS").transform;
			this.scrollHelperN = this.gc.menuGUI.transform.Find("ScrollHelperN").transform;
			this.logoMenu = base.transform.Find("GameLogo").GetComponent<LogoMenu>();
			// The logo animation is marked finished up front when animations are turned off, or
			// when the session already recorded that it was played. This keeps it from replaying.
			if (!this.gc.logoAnimationOn || this.gc.sessionDataBig.playedLogoMenuAnimation)
			{
				this.logoMenu.finishedAnimation = true;
			}
			this.firstSaveNotification = base.transform.Find("FirstSaveNotification").gameObject;
			this.firstControllerSelectConsole = base.transform.Find("FirstControllerSelectConsole").gameObject;
		}
		// Settings sub-panels, dialogs, control setup and character/game-type panels are looked up
		// in every mode, demo included.
		this.settingsGraphics = base.transform.Find("SettingsGraphics").gameObject;
		this.settingsGraphicsContent = this.settingsGraphics.transform.Find("ScrollView").transform.Find("Content").gameObject;
		this.settingsAudio = base.transform.Find("SettingsAudio").gameObject;
		this.settingsAudioContent = this.settingsAudio.transform.Find("ScrollView").transform.Find("Content").gameObject;
		this.settingsGameplay = base.transform.Find("SettingsGameplay").gameObject;
		this.settingsGameplayContent = this.settingsGameplay.transform.Find("ScrollView").transform.Find("Content").gameObject;
		this.settingsLanguages = base.transform.Find("SettingsLanguages").gameObject;
		this.settingsLanguagesContent = this.settingsLanguages.transform.Find("ScrollView").transform.Find("Content").gameObject;
		this.settingsTwitch = base.transform.Find("SettingsTwitch").gameObject;
		this.settingsTwitchContent = this.settingsTwitch.transform.Find("ScrollView").transform.Find("Content").gameObject;
		this.yesNoScreen = base.transform.Find("YesNoScreen").gameObject;
		this.notification = base.transform.Find("Notification").gameObject;
		this.firstControllerSelect = base.transform.Find("FirstControllerSelect").gameObject;
		this.controlSetup = base.transform.Find("ControlSetup").gameObject;
		this.controlSetupContent = this.controlSetup.transform.Find("ScrollView").transform.Find("Content").gameObject;
		this.controlSetupOld = base.transform.Find("ControlSetup-Old").gameObject;
		// The screen blocker is a child of the ControlSetup-Old panel, so it is found there rather
		// than at the menu root.
		this.screenBlocker = this.controlSetupOld.transform.Find("ScreenBlocker").gameObject;
		this.characterSelect = base.transform.Find("CharacterSelect").gameObject;
		this.gameTypeSelect = base.transform.Find("GameTypeSelect").gameObject;
		this.blackScreen = base.transform.Find("BlackScreen").gameObject;
		this.blackScreenCanvasGroup = this.blackScreen.GetComponent<CanvasGroup>();
		this.feedbackFormGo = base.transform.Find("Feedback").gameObject;
		// Feedback is looked up twice: once for its GameObject, used to show or hide it, and once
		// for its FeedbackForm component.
		this.feedbackForm = base.transform.Find("Feedback").GetComponent<FeedbackForm>();
		if (!this.gc.demoMode)
		{
			// Outside demo mode the whole mailing-list object (the parent of the cached component)
			// is hidden.
			this.mailingList.transform.parent.gameObject.SetActive(false);
			this.websiteCTA = base.transform.Find("Website CTA").gameObject;
			this.websiteCTABeta = base.transform.Find("Website CTA Beta").gameObject;
			this.devlogCTA = base.transform.Find("Devlog CTA").gameObject;
			this.soundtrackButton = base.transform.Find("GetSoundtrack").gameObject;
			this.creditsTitle = base.transform.Find("CreditsTitle").gameObject;
			this.creditsTitle2 = base.transform.Find("Credits").transform.Find("CreditsTitle2").gameObject;
			this.creditsTitle3 = base.transform.Find("Credits").transform.Find("CreditsTitle3").gameObject;
			this.creditsTitle4 = base.transform.Find("Credits").transform.Find("CreditsTitle4").gameObject;
			this.creditsTitle5 = base.transform.Find("Credits").transform.Find("CreditsTitle5").gameObject;
			this.creditsTitle6 = base.transform.Find("Credits").transform.Find("CreditsTitle6").gameObject;
			this.copyrightText = base.transform.Find("CopyrightText").gameObject;
			this.veltaToLogo = base.transform.Find("veltaToLogo").gameObject;
			this.followButtons = base.transform.Find("FollowButtons").gameObject;
			this.steamButton = this.followButtons.transform.Find("SteamButton").gameObject;
			this.pressInteractConsole = base.transform.Find("PressInteractConsole").gameObject;
			this.pressInteractConsoleText = this.pressInteractConsole.transform.Find("PressInteractConsoleText").GetComponent<Text>();
			this.pressInteractConsoleImage = this.pressInteractConsole.transform.Find("PressInteractConsoleImage").GetComponent<Image>();
			// The interact prompt's icon is taken from the controller's playerControl.buttonA
			// sprite, so it matches whatever sprite that field holds at this moment.
			this.pressInteractConsoleImage.sprite = this.gc.playerControl.buttonA;
			// The follow-button column sits at y = -32 in the free version and y = -99 otherwise;
			// its x is kept.
			if (this.gc.freeVersion)
			{
				this.followButtons.transform.localPosition = new Vector2(this.followButtons.transform.localPosition.x, -32f);
			}
			else
			{
				this.followButtons.transform.localPosition = new Vector2(this.followButtons.transform.localPosition.x, -99f);
			}
			// Each language button's label is its first child. Labels get the plain, expanded or
			// Russian font from the controller so each language name renders in a font that has
			// its glyphs.
			this.settingsLanguagesContent.transform.Find("EnglishButton").GetChild(0).GetComponent<Text>().font = this.gc.munroFont;
			this.settingsLanguagesContent.transform.Find("GermanButton").GetChild(0).GetComponent<Text>().font = this.gc.munroExpandedFont;
			this.settingsLanguagesContent.transform.Find("SpanishButton").GetChild(0).GetComponent<Text>().font = this.gc.munroExpandedFont;
			this.settingsLanguagesContent.transform.Find("BrazilianButton").GetChild(0).GetComponent<Text>().font = this.gc.munroExpandedFont;
			this.settingsLanguagesContent.transform.Find("RussianButton").GetChild(0).GetComponent<Text>().font = this.gc.russianFont;
			this.settingsLanguagesContent.transform.Find("FrenchButton").GetChild(0).GetComponent<Text>().font = this.gc.munroExpandedFont;
			this.settingsLanguagesContent.transform.Find("ChineseButton").GetChild(0).GetComponent<Text>().font = this.gc.munroFont;
			this.settingsLanguagesContent.transform.Find("KoreanButton").GetChild(0).GetComponent<Text>().font = this.gc.munroFont;
		}
		if (!this.gc.freeVersion && !this.gc.demoMode)
		{
			this.websiteCTA.SetActive(false);
			this.websiteCTABeta.SetActive(false);
			this.steamButton.SetActive(false);
			this.creditsTitle.SetActive(false);
			this.creditsTitle2.SetActive(true);
			this.creditsTitle3.SetActive(true);
			this.creditsTitle4.SetActive(true);
			this.creditsTitle5.SetActive(true);
			this.creditsTitle6.SetActive(true);
			// This y of -157 is the devlog position that remains if the try block below fails
			// before it can apply its own x.
			this.devlogCTA.transform.localPosition = new Vector2(this.devlogCTA.transform.localPosition.x, -157f);
			this.soundtrackButton.SetActive(false);
			this.soundtrackButton.transform.localPosition = new Vector2(657f, -200f);
			this.copyrightText.transform.localPosition = new Vector2(928f, this.copyrightText.transform.localPosition.y);
			this.veltaToLogo.transform.localPosition = new Vector2(634f, -362f);
			// If LatestDevlogButton is missing, Find returns null and .gameObject throws. The
			// empty catch then swallows it, leaving devlogCTA at the position above and nothing
			// reparented.
			try
			{
				this.latestDevlogButton = this.devlogCTA.transform.Find("LatestDevlogButton").gameObject;
				this.devlogCTA.transform.localPosition = new Vector2(-1312f, -157f);
				// Reparenting moves the latest-devlog button into the follow-button column. The
				// console block later relies on finding it there under FollowButtons.
				this.latestDevlogButton.transform.SetParent(this.followButtons.transform);
			}
			catch
			{
			}
			// The nugget slot and mutator list are shown only for an in-game menu, meaning not the
			// title screen, and never while level editing is or was active.
			if (!this.titleScreen && !this.gc.levelEditing && !this.gc.wasLevelEditing)
			{
				this.nuggetSlot.SetActive(true);
				this.mutatorList.gameObject.SetActive(true);
			}
		}
		else if (!this.gc.demoMode)
		{
			this.soundtrackButton.transform.localPosition = new Vector2(this.soundtrackButton.transform.localPosition.x, -500f);
			this.creditsTitle2.SetActive(false);
			this.creditsTitle3.SetActive(false);
			this.creditsTitle4.SetActive(false);
			this.creditsTitle5.SetActive(false);
			this.creditsTitle6.SetActive(false);
			if (!this.gc.betaBranch)
			{
				this.websiteCTABeta.SetActive(false);
			}
			this.creditsTitle.SetActive(false);
			this.creditsTitle2.SetActive(true);
			this.creditsTitle3.SetActive(true);
			this.creditsTitle4.SetActive(true);
			this.creditsTitle5.SetActive(true);
			this.creditsTitle6.SetActive(true);
			this.soundtrackButton.SetActive(false);
			this.copyrightText.transform.localPosition = new Vector2(928f, this.copyrightText.transform.localPosition.y);
			this.veltaToLogo.transform.localPosition = new Vector2(634f, -362f);
		}
		// On UWP or GDK builds the Forums button is hidden. The remaining links are restacked 20
		// units apart (-6, -26, -46, -66), and the DLC banner is placed above them at 54.
		if ((this.gc.usingUWP || this.gc.usingUWPFake || this.gc.usingGDK) && !this.gc.demoMode)
		{
			this.followButtons.transform.Find("Forums").gameObject.SetActive(false);
			this.followButtons.transform.Find("TwitterButton").transform.localPosition = new Vector2(0.1087799f, -6f);
			this.followButtons.transform.Find("WikiButton").transform.localPosition = new Vector2(0.1087799f, -26f);
			this.followButtons.transform.Find("Discord").transform.localPosition = new Vector2(0.1087799f, -46f);
			this.followButtons.transform.Find("Troubleshooting").transform.localPosition = new Vector2(0.1087799f, -66f);
			this.followButtons.transform.Find("DLCBannerButton").transform.localPosition = new Vector2(0.1087799f, 54f);
		}
		this.resumeGame = base.transform.Find("ResumeGame").gameObject;
		this.mainInstructionText = base.transform.Find("InstructionText").transform;
		this.mainInstructionText1 = this.mainInstructionText.Find("InstructionText1").GetComponent<Text>();
		this.mainInstructionText2 = this.mainInstructionText.Find("InstructionText2").GetComponent<Text>();
		this.mainInstructionText3 = this.mainInstructionText.Find("InstructionText3").GetComponent<Text>();
		this.mainInstructionTextImage1 = this.mainInstructionText.Find("InstructionTextImage1").GetComponent<Image>();
		this.mainInstructionTextImage2 = this.mainInstructionText.Find("InstructionTextImage2").GetComponent<Image>();
		this.mainInstructionTextImage3 = this.mainInstructionText.Find("InstructionTextImage3").GetComponent<Image>();
		// Each saved string is copied only when it is not empty. An empty saved value leaves the
		// field at whatever it already held; a null would pass the check and be copied.
		if (this.gc.sessionDataBig.player1Controller != "")
		{
			this.player1Controller = this.gc.sessionDataBig.player1Controller;
		}
		if (this.gc.sessionDataBig.player2Controller != "")
		{
			this.player2Controller = this.gc.sessionDataBig.player2Controller;
		}
		if (this.gc.sessionDataBig.lightingType != "")
		{
			this.lightingType = this.gc.sessionDataBig.lightingType;
		}
		if (this.gc.sessionDataBig.fontSelection != "")
		{
			this.fontSelection = this.gc.sessionDataBig.fontSelection;
		}
		// In debug mode the saved music and SFX volumes are ignored, and the fields keep their
		// current values.
		if (!this.gc.debugMode)
		{
			this.musicVol = this.gc.sessionDataBig.musicVolume;
			this.SFXVol = this.gc.sessionDataBig.SFXVolume;
		}
		// GameObject.Find searches the whole scene and only returns active objects. Both control
		// mappers must therefore exist and be active when this runs, or GetComponent throws on
		// null.
		this.controlMapper = GameObject.Find("ControlMapper").GetComponent<ControlMapper>();
		this.controlMapper2 = GameObject.Find("ControlMapper2").GetComponent<ControlMapper>();
		this.controlMapperCanvas = this.controlMapper.transform.Find("Canvas").transform;
		this.controlMapper2Canvas = this.controlMapper2.transform.Find("Canvas").transform;
		// SetupMenuText runs only after every lookup above, so any cached field it uses is already
		// assigned at this point.
		this.SetupMenuText();
		// Default character choices for player one and player two, set fresh on each first run.
		this.newCharacter = "Hobo";
		this.newCharacter2 = "Soldier";
		// Chinese builds hide the feedback and follow-button groups. On non-console builds they
		// also close the gap left in the main button column and shrink its background panel.
		if (this.gc.chineseVersion)
		{
			base.transform.Find("GiveFeedback").gameObject.SetActive(false);
			base.transform.Find("FollowButtons").gameObject.SetActive(false);
			if (!this.gc.consoleVersion)
			{
				if (this.titleScreen)
				{
					// Every root child with a MenuButtonHelper moves down 35. Quit is then moved
					// up 70 on top of whatever it got from the loop, so if it carries a
					// MenuButtonHelper its net change is +35.
					foreach (Transform child in base.transform)
					{
						if (child.GetComponent<MenuButtonHelper>())
						{
							child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y - 35f);
						}
					}
					base.transform.Find("Quit").transform.localPosition = new Vector2(base.transform.Find("Quit").transform.localPosition.x, base.transform.Find("Quit").transform.localPosition.y + 70f);
					// The panel image and its edge frame are resized together, with the frame kept
					// 10 units larger in each dimension: 500x355 inside 510x365.
					base.transform.Find("MainButtons").Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 355f);
					base.transform.Find("MainButtons").Find("PanelEdges").GetComponent<RectTransform>().sizeDelta = new Vector2(510f, 365f);
				}
				else
				{
					// The non-title branch applies exactly the same shifts and sizes as the
					// title-screen branch.
					foreach (Transform child in base.transform)
					{
						if (child.GetComponent<MenuButtonHelper>())
						{
							child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y - 35f);
						}
					}
					base.transform.Find("Quit").transform.localPosition = new Vector2(base.transform.Find("Quit").transform.localPosition.x, base.transform.Find("Quit").transform.localPosition.y + 70f);
					base.transform.Find("MainButtons").Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 355f);
					base.transform.Find("MainButtons").Find("PanelEdges").GetComponent<RectTransform>().sizeDelta = new Vector2(510f, 365f);
				}
			}
			// The Twitch and Languages buttons are hidden for every Chinese build. The non-console
			// block below repeats the hide before shifting the layout.
			this.settingsContent.transform.Find("TwitchButton").gameObject.SetActive(false);
			this.settingsContent.transform.Find("LanguagesButton").gameObject.SetActive(false);
			if (!this.gc.consoleVersion)
			{
				this.settingsContent.transform.Find("TwitchButton").gameObject.SetActive(false);
				this.settingsContent.transform.Find("LanguagesButton").gameObject.SetActive(false);
				// Done moves up 160, the space of the two hidden 80-unit rows. The loop then moves
				// every helper button down 80, so Done's net change is +80 if it carries a
				// MenuButtonHelper.
				this.settingsContent.transform.Find("DoneButtonSettings").transform.localPosition = new Vector2(this.settingsContent.transform.Find("DoneButtonSettings").transform.localPosition.x, this.settingsContent.transform.Find("DoneButtonSettings").transform.localPosition.y + 160f);
				foreach (Transform child in this.settingsContent.transform)
				{
					if (child.GetComponent<MenuButtonHelper>())
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y - 80f);
					}
				}
			}
			this.settingsGameplayContent.transform.Find("BloodButton").gameObject.SetActive(false);
			if (!this.gc.consoleVersion)
			{
				// The flag is set before the helper check, so the first of AlienFXButton or
				// ProfanityFilterButton that is met also moves. From there to the end of the list,
				// every helper button moves up 80 to fill the hidden Blood row.
				bool afterFilterButtons = false;
				foreach (Transform child in this.settingsGameplayContent.transform)
				{
					if (child.name == "AlienFXButton" || child.name == "ProfanityFilterButton")
					{
						afterFilterButtons = true;
					}
					if (child.GetComponent<MenuButtonHelper>() && afterFilterButtons)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 80f);
					}
				}
			}
		}
		// Console builds hide the web and social links, the Quit button, and the feedback button
		// except when xboxVersion is set. FollowButtons is found by name here instead of through
		// the cached field, which is not assigned in demo mode.
		if (this.gc.consoleVersion)
		{
			base.transform.Find("FollowButtons").transform.Find("SteamButton").gameObject.SetActive(false);
			base.transform.Find("FollowButtons").transform.Find("WebsiteButton").gameObject.SetActive(false);
			base.transform.Find("FollowButtons").transform.Find("Forums").gameObject.SetActive(false);
			base.transform.Find("FollowButtons").transform.Find("TwitterButton").gameObject.SetActive(false);
			base.transform.Find("FollowButtons").transform.Find("WikiButton").gameObject.SetActive(false);
			base.transform.Find("FollowButtons").transform.Find("Discord").gameObject.SetActive(false);
			base.transform.Find("FollowButtons").transform.Find("FacebookButton").gameObject.SetActive(false);
			base.transform.Find("FollowButtons").transform.Find("DevlogButton").gameObject.SetActive(false);
			base.transform.Find("FollowButtons").transform.Find("Troubleshooting").gameObject.SetActive(false);
			// LatestDevlogButton is looked up under FollowButtons, which is where the non-free
			// branch reparents it. If it is not there, Find returns null and this line throws.
			base.transform.Find("FollowButtons").transform.Find("LatestDevlogButton").gameObject.SetActive(false);
			if (!this.gc.xboxVersion)
			{
				base.transform.Find("GiveFeedback").gameObject.SetActive(false);
			}
			base.transform.Find("Quit").gameObject.SetActive(false);
			// With xboxVersion the helper buttons move down 35 and the panel is 425 tall. Other
			// consoles move them down 70 and use a panel 70 units shorter, at 355. The frame stays
			// 10 larger in both cases.
			if (this.gc.xboxVersion)
			{
				foreach (Transform child in base.transform)
				{
					if (child.GetComponent<MenuButtonHelper>())
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y - 35f);
					}
				}
				base.transform.Find("MainButtons").Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 425f);
				base.transform.Find("MainButtons").Find("PanelEdges").GetComponent<RectTransform>().sizeDelta = new Vector2(510f, 435f);
			}
			else
			{
				foreach (Transform child in base.transform)
				{
					if (child.GetComponent<MenuButtonHelper>())
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y - 70f);
					}
				}
				base.transform.Find("MainButtons").Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 355f);
				base.transform.Find("MainButtons").Find("PanelEdges").GetComponent<RectTransform>().sizeDelta = new Vector2(510f, 365f);
			}
			// Graphics and Twitch are hidden in console settings. The survivors are lifted, then
			// the loop pushes every helper button down.
			this.settingsContent.transform.Find("GraphicsButton").gameObject.SetActive(false);
			this.settingsContent.transform.Find("TwitchButton").gameObject.SetActive(false);
			// Example for a non-Chinese build, counting the loop's -80: Audio nets 0, Languages
			// nets +80, Done nets +80. On a Chinese build Done gets +240 and then -120, a net of
			// +120.
			this.settingsContent.transform.Find("AudioButton").transform.localPosition = new Vector2(this.settingsContent.transform.Find("AudioButton").transform.localPosition.x, this.settingsContent.transform.Find("AudioButton").transform.localPosition.y + 80f);
			this.settingsContent.transform.Find("LanguagesButton").transform.localPosition = new Vector2(this.settingsContent.transform.Find("LanguagesButton").transform.localPosition.x, this.settingsContent.transform.Find("LanguagesButton").transform.localPosition.y + 160f);
			if (this.gc.chineseVersion)
			{
				this.settingsContent.transform.Find("DoneButtonSettings").transform.localPosition = new Vector2(this.settingsContent.transform.Find("DoneButtonSettings").transform.localPosition.x, this.settingsContent.transform.Find("DoneButtonSettings").transform.localPosition.y + 240f);
			}
			else
			{
				this.settingsContent.transform.Find("DoneButtonSettings").transform.localPosition = new Vector2(this.settingsContent.transform.Find("DoneButtonSettings").transform.localPosition.x, this.settingsContent.transform.Find("DoneButtonSettings").transform.localPosition.y + 160f);
			}
			foreach (Transform child in this.settingsContent.transform)
			{
				if (child.GetComponent<MenuButtonHelper>())
				{
					if (this.gc.chineseVersion)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y - 120f);
					}
					else
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y - 80f);
					}
				}
			}
			// AlienFX and ProfanityFilter are hidden on consoles. switchVersion also hides the
			// change-save-slot and delete-save-data buttons.
			this.settingsGameplayContent.transform.Find("AlienFXButton").gameObject.SetActive(false);
			this.settingsGameplayContent.transform.Find("ProfanityFilterButton").gameObject.SetActive(false);
			if (this.gc.switchVersion)
			{
				this.settingsGameplayContent.transform.Find("ChangeSaveSlotButton").gameObject.SetActive(false);
				this.settingsGameplayContent.transform.Find("DeleteSaveDataButton").gameObject.SetActive(false);
			}
			// Both flags latch on once their named button has been passed in sibling order, and
			// the second shift stacks on the first. Example: on a non-Chinese switchVersion build,
			// a button after ResetDefaultsButtonGameplay moves up 160 + 240 = 400, while one
			// between FontSelectionButton and it moves up 160.
			bool afterFontSelection = false;
			bool afterResetDefaults = false;
			foreach (Transform child in this.settingsGameplayContent.transform)
			{
				if (child.name == "FontSelectionButton")
				{
					afterFontSelection = true;
				}
				if (child.GetComponent<MenuButtonHelper>() && afterFontSelection)
				{
					if (this.gc.chineseVersion)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 240f);
					}
					else
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 160f);
					}
				}
				if (this.gc.switchVersion)
				{
					if (child.name == "ResetDefaultsButtonGameplay")
					{
						afterResetDefaults = true;
					}
					if (child.GetComponent<MenuButtonHelper>() && afterResetDefaults)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 240f);
					}
				}
			}
			// The console multiplayer menu drops LAN and custom content. Host and Join move down
			// 80 and Back moves up 80 to close the gap.
			if (!this.gc.demoMode)
			{
				this.multiplayerMenuContent.transform.Find("MultiplayerLANButton").gameObject.SetActive(false);
				this.multiplayerMenuContent.transform.Find("MultCustomContentMenuButton").gameObject.SetActive(false);
				Transform movedButton = this.multiplayerMenuContent.transform.Find("MultiplayerHostButton").transform;
				movedButton.localPosition = new Vector2(movedButton.localPosition.x, movedButton.localPosition.y - 80f);
				movedButton = this.multiplayerMenuContent.transform.Find("MultiplayerJoinButton").transform;
				movedButton.localPosition = new Vector2(movedButton.localPosition.x, movedButton.localPosition.y - 80f);
				movedButton = this.multiplayerMenuContent.transform.Find("GoBackButtonMultiplayerMenu").transform;
				movedButton.localPosition = new Vector2(movedButton.localPosition.x, movedButton.localPosition.y + 80f);
			}
			// These control-setup rows are hidden on consoles. The loop below still visits them,
			// because iterating a Transform includes inactive children, and their names still
			// advance rowGroup.
			this.controlSetupContent.transform.Find("ControllerTypeButton").gameObject.SetActive(false);
			this.controlSetupContent.transform.Find("ControlSetup2Button").gameObject.SetActive(false);
			this.controlSetupContent.transform.Find("TrackpadModeButton").gameObject.SetActive(false);
			this.controlSetupContent.transform.Find("CameraSpeedKeyboardButton").gameObject.SetActive(false);
			this.controlSetupContent.transform.Find("ButtonImagesG1Button").gameObject.SetActive(false);
			this.controlSetupContent.transform.Find("ButtonImagesG2Button").gameObject.SetActive(false);
			this.controlSetupContent.transform.Find("ButtonImagesG3Button").gameObject.SetActive(false);
			this.controlSetupContent.transform.Find("ButtonImagesG4Button").gameObject.SetActive(false);
			// rowGroup latches to a higher group each time a named row is passed, and each group
			// moves 80 more than the one before it, from +160 for group 0 to +640 for group 6.
			// Example: a button at or after CameraSpeedG2Button but before CameraSpeedG3Button is
			// in group 3 and moves up 400.
			int rowGroup = 0;
			foreach (Transform child in this.controlSetupContent.transform)
			{
				if (child.GetComponent<MenuButtonHelper>())
				{
					if (child.name == "ControlSetup3Button")
					{
						rowGroup = 0;
					}
					else if (child.name == "TrackpadModeButton")
					{
						rowGroup = 1;
					}
					else if (child.name == "CameraSpeedG1Button")
					{
						rowGroup = 2;
					}
					else if (child.name == "CameraSpeedG2Button")
					{
						rowGroup = 3;
					}
					else if (child.name == "CameraSpeedG3Button")
					{
						rowGroup = 4;
					}
					else if (child.name == "CameraSpeedG4Button")
					{
						rowGroup = 5;
					}
					else if (child.name == "ResetDefaultsButtonControlSetup")
					{
						rowGroup = 6;
					}
					if (rowGroup == 0)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 160f);
					}
					else if (rowGroup == 1)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 240f);
					}
					else if (rowGroup == 2)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 320f);
					}
					else if (rowGroup == 3)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 400f);
					}
					else if (rowGroup == 4)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 480f);
					}
					else if (rowGroup == 5)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 560f);
					}
					else if (rowGroup == 6)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 640f);
					}
				}
			}
			// Fan-translation options are hidden on consoles, and Done on the languages panel
			// moves up one 80-unit row into their space.
			this.settingsLanguagesContent.transform.Find("FanTranslationsOnButton").gameObject.SetActive(false);
			this.settingsLanguagesContent.transform.Find("FanTranslationsInstructions").gameObject.SetActive(false);
			this.settingsLanguagesContent.transform.Find("DoneButtonLanguages").transform.localPosition = new Vector2(this.settingsLanguagesContent.transform.Find("DoneButtonLanguages").transform.localPosition.x, this.settingsLanguagesContent.transform.Find("DoneButtonLanguages").transform.localPosition.y + 80f);
			this.settingsAudioContent.transform.Find("SoundWhenUnfocusedButton").gameObject.SetActive(false);
		}
		else if (!this.gc.demoMode)
		{
			this.gameStartMenuContent.transform.Find("CustomContentMenuButton").gameObject.SetActive(true);
			this.gameStartMenuContent.transform.Find("QuickStartButton").transform.localPosition = new Vector3(0f, 280f, -100f);
			this.gameStartMenuContent.transform.Find("HomeBaseButton").transform.localPosition = new Vector3(0f, 200f, -100f);
			this.gameStartMenuContent.transform.Find("MultiplayerMenuButton").transform.localPosition = new Vector3(0f, 120f, -100f);
			this.gameStartMenuContent.transform.Find("DailyRunButton").transform.localPosition = new Vector3(0f, 40f, -100f);
			this.gameStartMenuContent.transform.Find("CustomContentMenuButton").transform.localPosition = new Vector3(0f, -40f, -100f);
			this.gameStartMenuContent.transform.Find("GoBackButtonGameStartMenu").transform.localPosition = new Vector3(0f, -120f, -100f);
			// Only the first gamepad's button-image row is kept on non-console builds. Rows 2 to 4
			// are hidden, and the loop below regroups what follows.
			this.controlSetupContent.transform.Find("ButtonImagesG2Button").gameObject.SetActive(false);
			this.controlSetupContent.transform.Find("ButtonImagesG3Button").gameObject.SetActive(false);
			this.controlSetupContent.transform.Find("ButtonImagesG4Button").gameObject.SetActive(false);
			// Each group gets 80 × group, then 160 is subtracted whenever the group is above 0.
			// Example: CameraSpeedKeyboardButton's group 1 nets -80, group 2 nets 0, group 3 nets
			// +80 and group 5, from ResetDefaultsButtonControlSetup onward, nets +240. Group 0 is
			// left in place.
			int rowGroup = 0;
			foreach (Transform child in this.controlSetupContent.transform)
			{
				if (child.GetComponent<MenuButtonHelper>())
				{
					if (child.name == "CameraSpeedKeyboardButton")
					{
						rowGroup = 1;
					}
					else if (child.name == "CameraSpeedG2Button")
					{
						rowGroup = 2;
					}
					else if (child.name == "CameraSpeedG3Button")
					{
						rowGroup = 3;
					}
					else if (child.name == "CameraSpeedG4Button")
					{
						rowGroup = 4;
					}
					else if (child.name == "ResetDefaultsButtonControlSetup")
					{
						rowGroup = 5;
					}
					if (rowGroup == 0)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y);
					}
					else if (rowGroup == 1)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 80f);
					}
					else if (rowGroup == 2)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 160f);
					}
					else if (rowGroup == 3)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 240f);
					}
					else if (rowGroup == 4)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 320f);
					}
					else if (rowGroup == 5)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 400f);
					}
					else if (rowGroup == 6)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y + 480f);
					}
					if (rowGroup > 0)
					{
						child.localPosition = new Vector2(child.localPosition.x, child.localPosition.y - 160f);
					}
				}
			}
			// ButtonImagesG1Button gets +320 on top of any shift the loop already gave it.
			Transform buttonImagesG1 = this.controlSetupContent.transform.Find("ButtonImagesG1Button").transform;
			buttonImagesG1.localPosition = new Vector2(buttonImagesG1.localPosition.x, buttonImagesG1.localPosition.y + 320f);
			Transform musicVolumeButton = this.settingsAudioContent.transform.Find("MusicVolumeButton").transform;
			Transform sfxVolumeButton = this.settingsAudioContent.transform.Find("SFXVolumeButton").transform;
			Transform soundWhenUnfocusedButton = this.settingsAudioContent.transform.Find("SoundWhenUnfocusedButton").transform;
			Transform resetDefaultsButton = this.settingsAudioContent.transform.Find("ResetDefaultsButtonAudio").transform;
			Transform doneButton = this.settingsAudioContent.transform.Find("DoneButtonAudio").transform;
			// Music and SFX move up 40. Each following audio button is then placed exactly 80
			// below the one before it, so this order matters: SFX must be moved before the next
			// row reads its y. Example: if SFX ends at y = 0, the next three land at -80, -160 and
			// -240.
			musicVolumeButton.localPosition = new Vector3(musicVolumeButton.localPosition.x, musicVolumeButton.localPosition.y + 40f, musicVolumeButton.localPosition.z);
			sfxVolumeButton.localPosition = new Vector3(sfxVolumeButton.localPosition.x, sfxVolumeButton.localPosition.y + 40f, sfxVolumeButton.localPosition.z);
			soundWhenUnfocusedButton.localPosition = new Vector3(soundWhenUnfocusedButton.localPosition.x, sfxVolumeButton.localPosition.y - 80f, soundWhenUnfocusedButton.localPosition.z);
			resetDefaultsButton.localPosition = new Vector3(resetDefaultsButton.localPosition.x, soundWhenUnfocusedButton.localPosition.y - 80f, resetDefaultsButton.localPosition.z);
			doneButton.localPosition = new Vector3(doneButton.localPosition.x, resetDefaultsButton.localPosition.y - 80f, doneButton.localPosition.z);
		}
		// Chinese builds swap the menu's logo sprite for the Chinese logo object. They also set
		// the main GUI's AnimatedLogo image to the logoChinese sprite held by that object's
		// AnimatedLogo component.
		if (this.gc.chineseVersion)
		{
			base.transform.Find("GameLogo").transform.Find("LogoSprite").gameObject.SetActive(false);
			base.transform.Find("GameLogo").transform.Find("LogoChinese").gameObject.SetActive(true);
			this.gc.mainGUI.transform.Find("AnimatedLogo").GetComponent<Image>().sprite = this.gc.mainGUI.transform.Find("AnimatedLogo").GetComponent<AnimatedLogo>().logoChinese;
		}
	}
}
