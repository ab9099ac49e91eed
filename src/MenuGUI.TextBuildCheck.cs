/*
 * Localises the menu screens and credits, checks remote files for new builds and devlogs, and sets
 * the main-menu control hints. Menu and credit text comes from `gc.nameDB` lookups in the
 * "Interface" category. Fonts and credit layout are picked from `gc.sessionDataBig.gameLanguage`
 * and its fitting flag. Version and devlog results are cached in `gc.sessionDataBig` as sentinel
 * values, so a later `Start` redraws from the cache instead of fetching again. `DisplayNewBuild`
 * and `DisplayLatestDevlog` share `latestDevlogButton` through `checkedNewBuild`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Starts the coroutine on `gc` rather than on this component, so the coroutine's lifetime
	/// follows `gc`'s `MonoBehaviour`.
	/// </summary>
	public void SetupMenuText()
	{
		this.gc.StartCoroutine(this.SetTextLate());
	}

	public void SetupMenuText2()
	{
		// Demo mode skips every menu title and first-run prompt below, but the settings titles
		// after this block are still set.
		if (!this.gc.demoMode)
		{
			this.gameStartMenu.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("GameStartMenu", "Interface") + " -";
			this.dailyRunScreen.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("DailyRun", "Interface") + " -";
			this.creditsMenu.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("CreditsMenu", "Interface") + " -";
			this.customContentMenu.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("CustomContentMenu", "Interface") + " -";
			this.campaignMenu.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("CampaignMenu", "Interface") + " -";
			this.chunkPackMenu.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("ChunkPackMenu", "Interface") + " -";
			this.multiplayerMenu.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("MultiplayerMenu", "Interface") + " -";
			this.multiplayerHost.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("MultiplayerHost", "Interface") + " -";
			this.multiplayerJoin.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("MultiplayerJoin", "Interface") + " -";
			this.multiplayerLAN.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("MultiplayerLAN", "Interface") + " -";
			this.multiplayerSettings.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("MultiplayerSettings", "Interface") + " -";
			this.firstSaveNotification.transform.Find("Text1").GetComponent<Text>().text = this.gc.nameDB.GetName("FirstSaveNotification", "Interface");
			this.firstControllerSelect.transform.Find("Text1").GetComponent<Text>().text = this.gc.nameDB.GetName("FirstControllerSelect", "Interface");
			this.firstLanguageSelect.transform.Find("Text1").GetComponent<Text>().text = this.gc.nameDB.GetName("FirstLanguageSelect", "Interface");
			this.soundtrackButton.transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("GetSoundtrack", "Interface");
			this.pressInteractConsole.transform.Find("PressInteractConsoleText").GetComponent<Text>().text = this.gc.nameDB.GetName("StatsInstr1", "Interface");
			this.controlSetup.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("ControlSetup", "Interface") + " -";
		}
		this.settings.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("Settings", "Interface") + " -";
		this.settingsGraphics.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("Graphics", "Interface") + " -";
		this.settingsAudio.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("Audio", "Interface") + " -";
		this.settingsGameplay.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("Gameplay", "Interface") + " -";
		this.settingsLanguages.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("Languages", "Interface") + " -";
		this.settingsTwitch.transform.Find("TitleText").GetComponent<Text>().text = "- " + this.gc.nameDB.GetName("Twitch", "Interface") + " -";
		// Any language other than "english" or an empty string gets `russianFont` on the five
		// credit titles; the next block may override it.
		if (this.gc.sessionDataBig.gameLanguage != "english" && this.gc.sessionDataBig.gameLanguage != "")
		{
			this.creditsTitle2.GetComponent<Text>().font = this.gc.russianFont;
			this.creditsTitle3.GetComponent<Text>().font = this.gc.russianFont;
			this.creditsTitle4.GetComponent<Text>().font = this.gc.russianFont;
			this.creditsTitle5.GetComponent<Text>().font = this.gc.russianFont;
			this.creditsTitle6.GetComponent<Text>().font = this.gc.russianFont;
		}
		// Runs after the block above, so its font assignment wins; for "schinese", `russianFont`
		// is set first and then replaced by `aansaFont`. This branch also fills the credits text
		// even in demo mode.
		if (this.gc.sessionDataBig.gameLanguage == "schinese" || this.gc.sessionDataBig.gameLanguage == "koreana" || this.gc.sessionDataBig.specialCharacterSizeFitting)
		{
			this.creditsTitle2.GetComponent<Text>().font = this.gc.aansaFont;
			this.creditsTitle3.GetComponent<Text>().font = this.gc.aansaFont;
			this.creditsTitle4.GetComponent<Text>().font = this.gc.aansaFont;
			this.creditsTitle5.GetComponent<Text>().font = this.gc.aansaFont;
			this.creditsTitle6.GetComponent<Text>().font = this.gc.aansaFont;
			// Each title reuses `creditsTitle2`'s x and is stacked 120 units apart: -40, -160,
			// -280, -400. `creditsTitle6` keeps its position.
			this.creditsTitle2.transform.localPosition = new Vector2(this.creditsTitle2.transform.localPosition.x, -40f);
			this.creditsTitle3.transform.localPosition = new Vector2(this.creditsTitle2.transform.localPosition.x, -160f);
			this.creditsTitle4.transform.localPosition = new Vector2(this.creditsTitle2.transform.localPosition.x, -280f);
			this.creditsTitle5.transform.localPosition = new Vector2(this.creditsTitle2.transform.localPosition.x, -400f);
			if (this.gc.chineseVersion)
			{
				if (this.gc.consoleVersion)
				{
					// In this branch a blank line ("\n\n") separates each heading from the name,
					// unlike the single newline used for other languages.
					this.creditsTitle2.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>\n\nAlex Morgan";
					this.creditsTitle3.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>\n\nSam Rivers";
					this.creditsTitle4.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>\n\nJamie Cole";
					this.creditsTitle5.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>\n\nPortWorks Studio";
					this.creditsTitle6.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("PublishedBy", "Interface") + "</color>";
				}
				else
				{
					this.creditsTitle2.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>\n\nAlex Morgan";
					this.creditsTitle3.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>\n\nSam Rivers";
					this.creditsTitle4.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>\n\nJamie Cole";
					this.creditsTitle5.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>\n\nPortWorks Studio";
					this.creditsTitle6.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("PublishedBy", "Interface") + "</color>";
				}
			}
			else if (this.gc.consoleVersion)
			{
				this.creditsTitle2.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>\n\nAlex Morgan\n<color=orange>@alexdev</color>";
				this.creditsTitle3.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>\n\nSam Rivers\n<color=orange>audio-studio.example</color>";
				this.creditsTitle4.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>\n\nJamie Cole\n<color=orange>@jamiepixelart</color>";
				this.creditsTitle5.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>\n\nPortWorks Studio";
				this.creditsTitle6.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("PublishedBy", "Interface") + "</color>";
			}
			else
			{
				this.creditsTitle2.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>\n\nAlex Morgan\n<color=orange>@alexdev</color>";
				this.creditsTitle3.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>\n\nSam Rivers\n<color=orange>audio-studio.example</color>";
				this.creditsTitle4.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>\n\nJamie Cole\n<color=orange>@jamiepixelart</color>";
				this.creditsTitle5.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>\n\nPortWorks Studio";
				this.creditsTitle6.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("PublishedBy", "Interface") + "</color>";
			}
		}
		else if (!this.gc.demoMode)
		{
			// Only non-demo builds using the default font path reach this; in demo mode without
			// special fitting, the credit titles keep their existing text.
			this.creditsTitle2.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>\nAlex Morgan\n<color=orange>@alexdev</color>";
			this.creditsTitle3.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>\nSam Rivers\n<color=orange>audio-studio.example</color>";
			this.creditsTitle4.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>\nJamie Cole\n<color=orange>@jamiepixelart</color>";
			this.creditsTitle5.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>\nPortWorks Studio";
			this.creditsTitle6.GetComponent<Text>().text = "<color=yellow>" + this.gc.nameDB.GetName("PublishedBy", "Interface") + "</color>";
		}
	}

	/// <summary>
	/// Applies the same text twice, once immediately and again one frame later, so anything that
	/// changes these labels in between is overwritten.
	/// </summary>
	private IEnumerator SetTextLate()
	{
		this.SetupMenuText2();
		yield return null;
		this.SetupMenuText2();
		yield break;
	}

	/// <summary>
	/// `checkedNewBuildBeta` is a session cache: "" means not yet checked, "xx" means checked with
	/// no newer dev build, and any other value is the fetched build text.
	/// </summary>
	private void Start()
	{
		// The fetch only runs when nothing is cached. Otherwise the else-if chain redraws the
		// cached result: "xx" shows the no-new message, anything else non-empty shows that build.
		if (!this.gc.demoMode && this.gc.freeVersion && this.gc.sessionDataBig.checkedNewBuildBeta == "" && !this.gc.consoleVersion)
		{
			base.StartCoroutine(this.GetNewBuildBeta());
		}
		else if (this.gc.sessionDataBig.checkedNewBuildBeta == "xx")
		{
			this.DisplayNoNewBuildBeta();
		}
		else if (this.gc.sessionDataBig.checkedNewBuildBeta != "")
		{
			this.DisplayNewBuildBeta();
		}
		// `latestDevlog` follows the same pattern: fetch once when empty, then reuse the stored
		// text on later calls.
		if (!this.gc.demoMode && !this.gc.freeVersion && this.gc.sessionDataBig.latestDevlog == "" && !this.gc.consoleVersion && !this.gc.usingUWP && !this.gc.usingUWPFake && !this.gc.usingGDK)
		{
			base.StartCoroutine(this.GetLatestDevlog());
		}
		else if (this.gc.sessionDataBig.latestDevlog != "")
		{
			this.DisplayLatestDevlog();
		}
		// In the free version, `DisplayNoNewBuild` blanks the stable-version CTA text.
		if (this.gc.freeVersion)
		{
			this.DisplayNoNewBuild();
		}
		if (this.gc.sessionDataBig.usingSteam && !this.gc.usingUWP && !this.gc.usingGDK)
		{
			// The Steam gamepad text-input dismissal callback is kept in a field and routed to
			// `OnGamepadTextInputDismissed`. It is only registered when Steam is in use outside
			// UWP and GDK builds.
			this.gamepadTextInputDismissed = Steamworks.Callback<Steamworks.GamepadTextInputDismissed_t>.Create(new Steamworks.Callback<Steamworks.GamepadTextInputDismissed_t>.DispatchDelegate(OnGamepadTextInputDismissed));
		}
	}

	/// <summary>
	/// Waits one frame before `PressedStartGame(1)`, so it runs after the current frame's setup.
	/// </summary>
	private IEnumerator StartDemoInitial()
	{
		yield return null;
		this.PressedStartGame(1);
		yield break;
	}

	/// <summary>
	/// Compares the stable build text with `gc.version` and stores the outcome in
	/// `checkedNewBuild`: 1 means up to date, 2 means newer. On error, `checkedNewBuild` is left
	/// unchanged.
	/// </summary>
	private IEnumerator GetNewBuild()
	{
		Text ctaText = this.websiteCTA.transform.Find("CTAtext").GetComponent<Text>();
		ctaText.text = "Checking for new versions...";
		WWW www = new WWW("http://updates.example/currentBuild.html");
		new WWW("http://updates.example/currentBuildBeta.html");
		// Yielding the `WWW` suspends the coroutine until the request finishes or fails.
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
			ctaText.text = "Error retrieving version info";
		}
		else if (!this.gc.betaBranch && www.text == this.gc.version)
		{
			this.DisplayNoNewBuild();
			this.gc.sessionDataBig.checkedNewBuild = 1;
		}
		else if (this.gc.betaBranch && this.gc.version.Contains(www.text))
		{
			this.DisplayNoNewBuild();
			this.gc.sessionDataBig.checkedNewBuild = 1;
		}
		else
		{
			this.DisplayNewBuild();
			this.gc.sessionDataBig.checkedNewBuild = 2;
		}
		yield break;
	}

	/// <summary>
	/// Only the beta branch can treat the fetched text as current, and only on an exact match. On
	/// any other branch, every successful response is cached and shown as a dev build.
	/// </summary>
	private IEnumerator GetNewBuildBeta()
	{
		Text ctaText = this.websiteCTABeta.transform.Find("CTAtext").GetComponent<Text>();
		ctaText.text = "Checking for new dev builds...";
		WWW www = new WWW("http://updates.example/currentBuildBeta.html");
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
			ctaText.text = "Error retrieving dev build info";
		}
		else if (this.gc.betaBranch && www.text == this.gc.version)
		{
			this.DisplayNoNewBuildBeta();
			this.gc.sessionDataBig.checkedNewBuildBeta = "xx";
		}
		else
		{
			// Caches before displaying, because `DisplayNewBuildBeta` reads the text back from
			// `checkedNewBuildBeta`.
			this.gc.sessionDataBig.checkedNewBuildBeta = www.text;
			this.DisplayNewBuildBeta();
		}
		yield break;
	}

	/// <summary>
	/// Free builds clear the text, stable builds say up to date, and beta builds say no newer
	/// stable version, since their own build is not stable.
	/// </summary>
	public void DisplayNoNewBuild()
	{
		if (this.gc.freeVersion)
		{
			this.websiteCTA.transform.Find("CTAtext").GetComponent<Text>().text = "";
			return;
		}
		if (!this.gc.betaBranch)
		{
			this.websiteCTA.transform.Find("CTAtext").GetComponent<Text>().text = "Your version is up-to-date";
			return;
		}
		this.websiteCTA.transform.Find("CTAtext").GetComponent<Text>().text = "No new stable versions available";
	}

	public void DisplayNewBuild()
	{
		if (!this.gc.betaBranch)
		{
			this.websiteCTA.transform.Find("CTAtext").GetComponent<Text>().text = "New version available!";
		}
		else
		{
			this.websiteCTA.transform.Find("CTAtext").GetComponent<Text>().text = "New stable version available!";
		}
		// Shows the download button and hides the devlog button, so that button is used only when
		// no new stable build was found.
		this.websiteCTA.transform.Find("DownloadButton").gameObject.SetActive(true);
		this.latestDevlogButton.gameObject.SetActive(false);
	}

	public void DisplayNoNewBuildBeta()
	{
		this.websiteCTABeta.transform.Find("CTAtext").GetComponent<Text>().text = "No new dev builds available";
	}

	public void DisplayNewBuildBeta()
	{
		// Expects `checkedNewBuildBeta` to hold the fetched build text, not "" or "xx".
		this.websiteCTABeta.transform.Find("CTAtext").GetComponent<Text>().text = "Current Dev Build:\n" + this.gc.sessionDataBig.checkedNewBuildBeta;
		this.websiteCTABeta.transform.Find("DownloadBetaButton").gameObject.SetActive(true);
	}

	/// <summary>
	/// A response without any '*' is ignored, and `latestDevlog` stays empty, so the next `Start`
	/// fetches again.
	/// </summary>
	private IEnumerator GetLatestDevlog()
	{
		WWW www = new WWW("http://updates.example/currentDevlog.html");
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
		}
		else if (www.text.Contains("*"))
		{
			string text = "";
			string text2 = www.text;
			// Strips every asterisk and keeps all other characters; for example, "*v12*" becomes
			// "v12".
			foreach (char c in text2)
			{
				if (c != '*')
				{
					text += c;
				}
			}
			this.gc.sessionDataBig.latestDevlog = text;
			this.DisplayLatestDevlog();
		}
		yield break;
	}

	public void DisplayLatestDevlog()
	{
		// `checkedNewBuild` 2 means `DisplayNewBuild` already hid this button for the download
		// prompt, so it is not shown again here.
		if (this.gc.sessionDataBig.checkedNewBuild != 2)
		{
			this.latestDevlogButton.gameObject.SetActive(true);
			this.latestDevlogButton.transform.Find("Text").GetComponent<Text>().text = "Devlog Updated " + this.gc.sessionDataBig.latestDevlog;
		}
	}

	/// <summary>
	/// Both button sprites are assigned first, because the keyboard path hides the images and the
	/// controller path shows them.
	/// </summary>
	public void SetInstructionText()
	{
		this.mainInstructionTextImage1.sprite = this.gc.playerControl.buttonA;
		this.mainInstructionTextImage2.sprite = this.gc.playerControl.buttonB;
		// Keyboard players get two text lines and no button images. The `mainInstructionText`
		// container is hidden as well.
		if (this.gc.playerAgent.controllerType == "Keyboard")
		{
			this.mainInstructionText1.text = this.gc.nameDB.GetName("MainMenuInstr1", "Interface");
			this.mainInstructionText2.text = this.gc.nameDB.GetName("MainMenuInstr2", "Interface");
			this.mainInstructionText3.text = "";
			this.mainInstructionTextImage1.gameObject.SetActive(false);
			this.mainInstructionTextImage2.gameObject.SetActive(false);
			this.mainInstructionTextImage3.gameObject.SetActive(false);
			this.mainInstructionText.gameObject.SetActive(false);
			return;
		}
		this.mainInstructionText.gameObject.SetActive(true);
		this.mainInstructionText1.text = this.gc.nameDB.GetName("MainMenuInstr3", "Interface");
		this.mainInstructionText2.text = this.gc.nameDB.GetName("MainMenuInstr4", "Interface");
		this.mainInstructionText3.text = this.gc.nameDB.GetName("MainMenuInstr5", "Interface");
		Vector3 localPosition = this.mainInstructionText1.rectTransform.localPosition;
		Vector3 localPosition2 = this.mainInstructionText2.rectTransform.localPosition;
		Vector3 localPosition3 = this.mainInstructionText3.rectTransform.localPosition;
		// Each line keeps its y and z and moves to x = -100, leaving room for the button images to
		// its left.
		this.mainInstructionText1.rectTransform.localPosition = new Vector3(-100f, localPosition.y, localPosition.z);
		this.mainInstructionText2.rectTransform.localPosition = new Vector3(-100f, localPosition2.y, localPosition2.z);
		this.mainInstructionText3.rectTransform.localPosition = new Vector3(-100f, localPosition3.y, localPosition3.z);
		this.mainInstructionTextImage1.gameObject.SetActive(true);
		this.mainInstructionTextImage2.gameObject.SetActive(true);
		// The third line has its text assigned, but its `Text` component and image are disabled,
		// so only the first two lines render.
		this.mainInstructionText3.enabled = false;
		this.mainInstructionTextImage3.enabled = false;
	}
}
