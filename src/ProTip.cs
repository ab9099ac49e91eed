/*
 * Runs a loading-screen overlay that shows floor-generation text, a load percentage and a randomly
 * picked tip while levels change. Awake picks which tip list in session data to draw from.
 * SetActualText builds the screen before leaving a level and saves its strings in sessionDataBig,
 * and SetProTipLevelStart, started from Start, rebuilds the display from those saved strings.
 * IncreaseLoadAmount advances the percentage, and in multiplayer a client shows an animated
 * waiting message instead. The saved generatingFloorText and proTipText are the state shared
 * between these steps, and ClearProTip blanks them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ProTip : MonoBehaviour
{
	/// <summary>
	/// Caches child components by a fixed hierarchy: child 0 holds the animator, its first child
	/// holds the main Text, and named children hold the escape hints. proTips ends up referencing a
	/// list stored in session data, so tips removed later stay consumed across levels. Early tips
	/// are used until finishedEarlyProTips is set, except in debug mode.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		this.tr = base.transform;
		this.animator = this.tr.GetChild(0).GetComponent<Animator>();
		this.myText = this.tr.GetChild(0).transform.GetChild(0).GetComponent<Text>();
		this.proTips = this.gc.sessionDataBig.proTips;
		this.protipEscText = this.tr.GetChild(0).Find("ProTipEscText").GetComponent<Text>();
		this.protipEscTextJ = this.tr.GetChild(0).Find("ProTipEscTextJ").GetComponent<Text>();
		this.protipEscImage = this.tr.GetChild(0).Find("ProTipEscImage").GetComponent<Image>();
		if (!this.gc.sessionDataBig.finishedEarlyProTips && !this.gc.debugMode)
		{
			this.proTips = this.gc.sessionDataBig.earlyProTips;
		}
		else
		{
			this.proTips = this.gc.sessionDataBig.proTips;
		}
		// Whichever list was null, the replacement is stored as earlyProTips; SetupProtips fills
		// it later.
		if (this.proTips == null)
		{
			this.gc.sessionDataBig.earlyProTips = new List<string>();
			this.proTips = this.gc.sessionDataBig.earlyProTips;
		}
	}

	private void Start()
	{
		base.StartCoroutine(this.SetProTipLevelStart());
	}

	/// <summary>
	/// With fan translations on and an empty tip list, this waits until NameDB reports the
	/// translations loaded, plus one more frame, so SetupProtips looks names up afterwards. It then
	/// either hides the overlay or restores the saved floor text.
	/// </summary>
	public IEnumerator SetProTipLevelStart()
	{
		if (this.gc.sessionDataBig.fanTranslationsOn && this.proTips.Count == 0)
		{
			while (!NameDB.gotFanTranslations)
			{
				yield return null;
			}
			yield return null;
		}
		this.protipOnScreen = true;
		this.SetupProtips();
		// The overlay stays hidden when no floor text was saved or the game hasn't started, unless
		// debug or level-editing flags are set. Console builds with a language set and an empty
		// (not null) floor text show the Loading label instead.
		if ((this.gc.sessionDataBig.generatingFloorText == "" || this.gc.sessionDataBig.generatingFloorText == null || !this.gc.sessionDataBig.startedGame) && !this.gc.debugMode && !this.gc.levelEditing && !this.gc.wasLevelEditing)
		{
			if (this.gc.sessionDataBig.gameLanguage != "" && this.gc.sessionDataBig.gameLanguage != null && this.gc.sessionDataBig.generatingFloorText == "" && this.gc.consoleVersion)
			{
				this.myText.text = this.gc.nameDB.GetName("Loading", "Interface");
			}
			else
			{
				base.gameObject.SetActive(false);
			}
		}
		else
		{
			base.gameObject.SetActive(true);
			this.myText.text = this.gc.sessionDataBig.generatingFloorText;
			// Counting starts at 1 of 8 and IncreaseLoadAmount bumps it to 2 at once, so a host
			// sees (int)(2/8*100) = 25 percent, while a client goes to the waiting animation.
			if ((this.gc.multiplayerMode && this.gc.levelType != "HomeBase") || (this.gc.sessionDataBig.proTipText != "" && this.gc.sessionDataBig.proTipText != null))
			{
				this.loadTotal = 8f;
				this.loadAmount = 1f;
				this.IncreaseLoadAmount();
			}
			else
			{
				// Reached only when no tip is saved, so this adds two line breaks after the floor
				// text.
				Text text = this.myText;
				text.text = string.Concat(new string[]
				{
					text.text,
					"\n\n",
					this.gc.sessionDataBig.proTipText
				});
			}
		}
		if (this.gc.multiplayerMode)
		{
			this.SetupEscText();
		}
		yield break;
	}

	/// <summary>
	/// Fills an empty list with the keys Protip_Early_1 to Protip_Early_999, or Protip_1 to
	/// Protip_999. It keeps only keys whose Dialogue lookup does not contain "E_", and drops a few
	/// listed keys on console builds. If the early pass adds nothing, the regular pass fills the
	/// same list.
	/// </summary>
	public void SetupProtips()
	{
		if (this.proTips.Count == 0 && !this.gc.sessionDataBig.finishedEarlyProTips && !this.gc.debugMode)
		{
			for (int i = 1; i < 1000; i++)
			{
				string tipName = "Protip_Early_" + i;
				if (!this.gc.nameDB.GetName(tipName, "Dialogue").Contains("E_") && (!this.gc.consoleVersion || tipName != "Protip_Early_4"))
				{
					this.proTips.Add(tipName);
				}
			}
		}
		if (this.proTips.Count == 0)
		{
			for (int j = 1; j < 1000; j++)
			{
				string tipName2 = "Protip_" + j;
				if (!this.gc.nameDB.GetName(tipName2, "Dialogue").Contains("E_") && (!this.gc.consoleVersion || (tipName2 != "Protip_4" && tipName2 != "Protip_31")))
				{
					this.proTips.Add(tipName2);
				}
			}
		}
	}

	/// <summary>
	/// Hides the overlay and escape hints and blanks both saved strings, so the next
	/// SetProTipLevelStart keeps the overlay hidden outside debug and editing modes.
	/// </summary>
	public void ClearProTip()
	{
		base.gameObject.SetActive(false);
		this.gc.sessionDataBig.proTipText = "";
		this.protipEscText.gameObject.SetActive(false);
		this.protipEscTextJ.gameObject.SetActive(false);
		this.protipEscImage.gameObject.SetActive(false);
		this.protipOnScreen = false;
		this.gc.sessionDataBig.generatingFloorText = "";
		this.gc.sessionDataBig.proTipText = "";
	}

	/// <summary>
	/// Stores the hint text in session data for SetupEscText. Keyboard players get the Esc and Menu
	/// interface names joined by a dash; other controllers get only the Menu name.
	/// </summary>
	public void SetProTipEscText()
	{
		if (this.gc.sessionDataBig.player1Controller == "Keyboard")
		{
			this.gc.sessionDataBig.proTipEscText = this.gc.nameDB.GetName("Esc", "Interface") + " - " + this.gc.nameDB.GetName("Menu", "Interface");
			return;
		}
		this.gc.sessionDataBig.proTipEscText = this.gc.nameDB.GetName("Menu", "Interface");
	}

	/// <summary>
	/// Shows the keyboard hint, or for other controllers the alternate text plus the back-button
	/// sprite. In debug mode that image stays hidden.
	/// </summary>
	public void SetupEscText()
	{
		if (this.gc.sessionDataBig.player1Controller == "Keyboard")
		{
			this.protipEscText.text = this.gc.sessionDataBig.proTipEscText;
			this.protipEscText.gameObject.SetActive(true);
			return;
		}
		this.protipEscTextJ.text = this.gc.sessionDataBig.proTipEscText;
		this.protipEscTextJ.gameObject.SetActive(true);
		if (!this.gc.debugMode)
		{
			this.protipEscImage.sprite = this.gc.playerControl.buttonBack;
			this.protipEscImage.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Each call stops any running waiting animation, adds one step and rebuilds the text from the
	/// saved floor text. For example, loadTotal 8 and loadAmount 3 after the increment give
	/// (int)(3/8*100) = 37 percent.
	/// </summary>
	public void IncreaseLoadAmount()
	{
		if (this.waitingForHostCoroutine != null)
		{
			base.StopCoroutine(this.waitingForHostCoroutine);
		}
		// Returns without counting unless this is multiplayer outside HomeBase, a tip is saved, or
		// level editing is active.
		if ((!this.gc.multiplayerMode || !(this.gc.levelType != "HomeBase")) && ((this.gc.sessionDataBig.proTipText == "" || this.gc.sessionDataBig.proTipText == null) && !this.gc.levelEditing && !this.gc.wasLevelEditing))
		{
			return;
		}
		this.loadAmount += 1f;
		this.myText.text = this.gc.sessionDataBig.generatingFloorText;
		if (this.gc.sessionDataBig.gameLanguage == "schinese" || this.gc.sessionDataBig.gameLanguage == "koreana" || this.gc.sessionDataBig.specialCharacterSizeFitting)
		{
			Text text = this.myText;
			text.text += "\n";
		}
		if (this.gc.levelEditing || this.gc.wasLevelEditing)
		{
			this.myText.text = "";
		}
		// An unset total defaults to 8 steps, so the percentage never divides by zero.
		if (this.loadTotal == 0f)
		{
			this.loadTotal = 8f;
		}
		// A ninth step of 8 gives 112 percent; going past 100 counts as a lost connection and
		// quits to the main menu, unless loadLevel is still waiting for rebuilt objects.
		if ((int)(this.loadAmount / this.loadTotal * 100f) > 100 && !this.gc.loadLevel.waitingForCompletedRebuildChangedObjectsOverTime)
		{
			this.gc.loadLevel.QuitToMainMenu("Disconnected");
			return;
		}
		// For a multiplayer client, or when startingClient is set, the first two steps show the
		// waiting animation instead of a percentage. startingClient selects the initial variant
		// and is cleared after one use.
		if (this.loadAmount <= 2f && (!this.gc.serverPlayer || this.startingClient) && this.gc.multiplayerMode)
		{
			if (this.startingClient)
			{
				this.waitingForHostCoroutine = base.StartCoroutine(this.WaitingForHost(true));
				this.startingClient = false;
				return;
			}
			this.waitingForHostCoroutine = base.StartCoroutine(this.WaitingForHost(false));
			return;
		}
		// SetActualText sets noPercentage for the plain home-base message, which suppresses both
		// the percentage and the tip lines.
		if (!this.noPercentage)
		{
			if (this.gc.loadLevel.waitingForCompletedRebuildChangedObjectsOverTime)
			{
				Text text2 = this.myText;
				text2.text = text2.text + "\n" + this.gc.nameDB.GetName("WaitingForHost", "Interface");
			}
			else if (this.gc.levelEditing || this.gc.wasLevelEditing)
			{
				// In level editing the text was blanked above, so only the number and the percent
				// sign show.
				Text text3 = this.myText;
				text3.text += (int)(this.loadAmount / this.loadTotal * 100f);
				text3.text += "%";
			}
			else
			{
				Text text4 = this.myText;
				text4.text = string.Concat(new object[]
				{
					text4.text,
					"\n",
					(int)(this.loadAmount / this.loadTotal * 100f),
					"%"
				});
			}
			if (this.gc.sessionDataBig.proTipText != "" && this.gc.sessionDataBig.proTipText != null)
			{
				Text text5 = this.myText;
				text5.text = text5.text + "\n\n" + this.gc.sessionDataBig.proTipText;
			}
		}
	}

	/// <summary>
	/// Loops until stopped through waitingForHostCoroutine, redrawing every half second with one,
	/// two, then three dots before cycling back. The initial variant shows only the waiting text
	/// and saves Loading as the floor text for later redraws. The other variant shows the floor
	/// text, the floor-generation waiting text and the tip.
	/// </summary>
	private IEnumerator WaitingForHost(bool isInitial)
	{
		int numDots = 1;
		for (;;)
		{
			if (isInitial)
			{
				this.myText.text = "";
				Text text = this.myText;
				text.text = text.text + "\n" + this.gc.nameDB.GetName("WaitingForHost", "Interface");
			}
			else
			{
				this.myText.text = this.gc.sessionDataBig.generatingFloorText;
				if (this.gc.sessionDataBig.gameLanguage == "schinese" || this.gc.sessionDataBig.gameLanguage == "koreana" || this.gc.sessionDataBig.specialCharacterSizeFitting)
				{
					Text text2 = this.myText;
					text2.text += "\n";
				}
				Text text3 = this.myText;
				text3.text = text3.text + "\n" + this.gc.nameDB.GetName("WaitingForHostGenerateFloor", "Interface");
			}
			for (int i = 0; i < numDots; i++)
			{
				this.myText.text += ".";
			}
			if (isInitial)
			{
				this.gc.sessionDataBig.generatingFloorText = this.gc.nameDB.GetName("Loading", "Interface");
			}
			else if (this.gc.sessionDataBig.proTipText != "" && this.gc.sessionDataBig.proTipText != null)
			{
				Text text4 = this.myText;
				text4.text = text4.text + "\n\n" + this.gc.sessionDataBig.proTipText;
			}
			int num = numDots;
			numDots = num + 1;
			if (numDots == 4)
			{
				numDots = 1;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Fills the overlay, unloads unused assets and waits one frame before leaving. In single
	/// player it calls ChangeLevel when scene changes are off and objects are awake; otherwise it
	/// loads MainGame asynchronously, first hiding the dialogue, intro text and logo if a scene
	/// change is forced. In multiplayer the host waits for clients to exit and a client sends an
	/// exit command.
	/// </summary>
	public IEnumerator SetProTipLevelEnd()
	{
		Debug.Log("SetProTipLevelEnd");
		this.SetActualText();
		Resources.UnloadUnusedAssets();
		yield return null;
		if (!this.gc.multiplayerMode)
		{
			if (this.gc.noSceneChanges && this.gc.awakenedObjects && !this.gc.mustDoSceneChange)
			{
				this.gc.levelTransition.ChangeLevel();
			}
			else
			{
				if (this.gc.mustDoSceneChange)
				{
					this.gc.dialogueBox.gameObject.SetActive(false);
					this.gc.mainGUI.transform.Find("IntroText").gameObject.SetActive(false);
					this.gc.mainGUI.transform.Find("AnimatedLogo").gameObject.SetActive(false);
				}
				SceneManager.LoadSceneAsync("MainGame");
			}
		}
		else
		{
			Debug.Log("Multiplayer Scene Change");
			if (this.gc.serverPlayer)
			{
				this.gc.sessionDataBig.multiplayerMode = true;
				this.gc.networkManagerB.WaitForClientsToExitLevel();
			}
			else
			{
				this.gc.sessionDataBig.multiplayerMode = true;
				this.gc.playerAgent.objectMult.CallCmdExitLevel();
			}
		}
		yield break;
	}

	/// <summary>
	/// Chooses the heading and the tip for the next level and writes them with a "0%" line where
	/// percentages apply. Both are saved in session data so the next SetProTipLevelStart can
	/// rebuild the screen. Any exception blanks the text and logs an error.
	/// </summary>
	public void SetActualText()
	{
		try
		{
			base.gameObject.SetActive(true);
			this.protipOnScreen = true;
			this.noPercentage = false;
			string text;
			string proTipText;
			// Home base, attract, tutorial, quitting and not-yet-started cases show no tip; only
			// the final branch picks one.
			if (this.gc.sessionDataBig.nextLevelType == "HomeBase")
			{
				if (this.gc.demoMode)
				{
					text = "Get Psyched!";
				}
				else if (this.gc.loadLevel.switchLevelMessage == "CoopMode")
				{
					text = this.gc.nameDB.GetName("GeneratingHomeCoop", "Interface") + "\n" + this.gc.nameDB.GetName("Loading", "Interface");
				}
				else if (this.gc.loadLevel.switchLevelMessage == "NoCoop")
				{
					text = this.gc.nameDB.GetName("GeneratingHomeNoCoop", "Interface") + "\n" + this.gc.nameDB.GetName("Loading", "Interface");
				}
				else if (this.gc.loadLevel.switchLevelMessage == "SwitchedToKeyboard")
				{
					text = this.gc.nameDB.GetName("GeneratingHomeKeyboard", "Interface") + "\n" + this.gc.nameDB.GetName("Loading", "Interface");
				}
				else if (this.gc.loadLevel.switchLevelMessage == "SwitchedToGamepad")
				{
					text = this.gc.nameDB.GetName("GeneratingHomeGamepad", "Interface") + "\n" + this.gc.nameDB.GetName("Loading", "Interface");
				}
				else if (this.gc.levelType == "Tutorial")
				{
					text = this.gc.nameDB.GetName("Loading", "Interface");
				}
				else
				{
					text = this.gc.nameDB.GetName("GeneratingHome", "Interface");
					this.noPercentage = true;
				}
				proTipText = "";
			}
			else if (this.gc.sessionDataBig.nextLevelType == "Attract")
			{
				text = "Get Psyched!";
				proTipText = "";
			}
			else if (this.gc.sessionDataBig.nextLevelType == "Tutorial")
			{
				text = this.gc.nameDB.GetName("Loading", "Interface");
				proTipText = "";
			}
			else if (this.gc.loadLevel.quittingToMainMenu)
			{
				text = this.gc.nameDB.GetName("Loading", "Interface");
				proTipText = "";
			}
			else if (!this.gc.sessionDataBig.startedGame && !this.gc.debugMode)
			{
				text = "";
				proTipText = "";
			}
			else
			{
				// SetupProtips only adds to an empty list, so this refills the tips once they run
				// out.
				if (this.gc.noSceneChanges)
				{
					this.SetupProtips();
				}
				// The int overload excludes the maximum, so index falls in 0 to Count-1. With an
				// empty list it is 0 and the lookup throws, which the catch turns into a blank tip
				// and a cleared list.
				int index = UnityEngine.Random.Range(0, this.proTips.Count);
				this.gc.findFloorName();
				text = this.gc.nameDB.GetName("GeneratingFloor", "Interface");
				string name = this.gc.nameDB.GetName("Protip", "Interface");
				if (this.gc.floorNameNum != "0")
				{
					text = text + " " + this.gc.floorNameNum;
				}
				if (this.gc.debugMode)
				{
					proTipText = " ";
				}
				else
				{
					try
					{
						proTipText = name + ": " + this.gc.nameDB.GetName(this.proTips[index], "Dialogue");
					}
					catch
					{
						proTipText = " ";
						this.proTips.Clear();
					}
				}
				// Removing the shown tip means each appears at most once per filling. The empty
				// catch absorbs the out-of-range case of an empty list.
				try
				{
					this.proTips.Remove(this.proTips[index]);
				}
				catch
				{
				}
				// Using up the last early tip marks early tips finished, so the next Awake picks
				// the regular list.
				if (this.proTips.Count == 0 && !this.gc.sessionDataBig.finishedEarlyProTips && !this.gc.demoMode && !this.gc.debugMode)
				{
					this.gc.sessionDataBig.finishedEarlyProTips = true;
				}
			}
			this.myText.text = text;
			// For a regular floor outside the editor, the text becomes the heading, "\n0%",
			// "\n\n", then the tip.
			if (this.gc.sessionDataBig.nextLevelType != "HomeBase" && this.gc.sessionDataBig.nextLevelType != "Tutorial" && !this.gc.loadLevel.quittingToMainMenu)
			{
				if (this.gc.sessionDataBig.gameLanguage == "schinese" || this.gc.sessionDataBig.gameLanguage == "koreana" || this.gc.sessionDataBig.specialCharacterSizeFitting)
				{
					Text text2 = this.myText;
					text2.text += "\n";
				}
				if (!this.gc.levelEditing && !this.gc.wasLevelEditing)
				{
					Text text3 = this.myText;
					text3.text += "\n0%";
				}
				else
				{
					Text text4 = this.myText;
					text4.text += "0%";
				}
			}
			if (!this.noPercentage && !this.gc.levelEditing && !this.gc.wasLevelEditing)
			{
				Text text5 = this.myText;
				text5.text += "\n\n";
			}
			Text text6 = this.myText;
			text6.text += proTipText;
			this.gc.sessionDataBig.generatingFloorText = text;
			this.gc.sessionDataBig.proTipText = proTipText;
			base.GetComponent<Canvas>().sortingOrder = 9;
			if (this.gc.multiplayerMode)
			{
				this.SetupEscText();
			}
		}
		catch
		{
			this.myText.text = "";
			Debug.LogError("SetActualText Error");
		}
	}

	/// <summary>
	/// Waits four frames. Then the host disconnects everyone, and every player returns to the main
	/// menu with a reason chosen by LAN game type, host or joining client.
	/// </summary>
	private IEnumerator QuitLate()
	{
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		if (this.gc.serverPlayer)
		{
			this.gc.networkManagerB.DisconnectEveryone();
		}
		if (this.gc.sessionDataBig.multGameType == "LAN")
		{
			this.gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultLAN");
		}
		else if (this.gc.serverPlayer)
		{
			this.gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultHost");
		}
		else
		{
			this.gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultJoin");
		}
		yield break;
	}

	/// <summary>
	/// A positive textTimer counts down and hides the overlay when it reaches zero. While the
	/// loading screen shows in multiplayer, Escape or the StatsJ button starts QuitLate, and
	/// exceptions from the input lookups are ignored.
	/// </summary>
	private void Update()
	{
		if (this.textTimer > 0f)
		{
			this.textTimer -= Time.deltaTime;
			if (this.textTimer <= 0f)
			{
				base.gameObject.SetActive(false);
			}
		}
		if (this.protipOnScreen && this.gc.multiplayerMode)
		{
			try
			{
				if (Input.GetKeyDown(KeyCode.Escape) || this.gc.playerControl.rewiredPlayer[0].GetButtonDown("StatsJ"))
				{
					base.StartCoroutine(this.QuitLate());
				}
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Remaining tip keys; after Awake this references a session-data list.
	/// </summary>
	public List<string> proTips = new List<string>();

	public List<string> earlyProTips = new List<string>();

	private GameController gc;

	private Transform tr;

	public Text myText;

	public float textTimer;

	public Animator animator;

	public bool messageOnScreen;

	public Text protipEscText;

	public Text protipEscTextJ;

	public Image protipEscImage;

	public bool protipOnScreen;

	/// <summary>
	/// loadTotal and loadAmount count steps; the shown percentage is loadAmount/loadTotal*100,
	/// truncated.
	/// </summary>
	public float loadTotal;

	public float loadAmount;

	public bool startingClient;

	public bool noPercentage;

	/// <summary>
	/// Kept so IncreaseLoadAmount can stop the previous animation before counting or starting a new
	/// one.
	/// </summary>
	private Coroutine waitingForHostCoroutine;
}
