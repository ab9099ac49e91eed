/*
 * Loads, deletes and publishes saved custom characters, and runs the delete toggle, the workshop
 * submission dialog and gamepad navigation for the character creator. Each loader builds the same
 * relative path under a base folder, either the platform's persistent data path or a folder in My
 * Documents, and falls back to a backup file when reading fails. LoadCharacter picks the source by
 * platform and hands the result to LoadCharacter2, which copies the saved fields into the creator
 * and re-marks the trait, item, ability and big-quest lists. Publishing runs in steps:
 * OpenWorkshopSubmission shows the form, OpenWorkshopSubmitPrompt asks for confirmation,
 * SubmitWorkshopContent creates or reuses an item ID, and SubmitWorkshopContent2 and 3 fill and
 * send the update. While that runs, the submittingWorkshopContent flag keeps an overlay on screen.
 */
using Steamworks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public partial class CharacterCreation : MonoBehaviour
{
	/// <summary>
	/// Per-entry state for the load list (highlight, sprite, interactable) that PushedButton and
	/// LoadCharacter2 change, kept apart from the cell views that show it.
	/// </summary>
	public List<ButtonData> buttonsDataLoad = new List<ButtonData>();

	public List<ButtonData> buttonsDataTraits = new List<ButtonData>();

	public List<ButtonData> buttonsDataItems = new List<ButtonData>();

	public List<ButtonData> buttonsDataAbilities = new List<ButtonData>();

	public List<ButtonData> buttonsDataBigQuests = new List<ButtonData>();

	public List<GameObject> buttonCacheLoad = new List<GameObject>();

	public List<GameObject> buttonCacheTraits = new List<GameObject>();

	public List<GameObject> buttonCacheItems = new List<GameObject>();

	public List<GameObject> buttonCacheAbilities = new List<GameObject>();

	public List<GameObject> buttonCacheBigQuests = new List<GameObject>();

	public List<Unlock> listUnlocksTraits = new List<Unlock>();

	public List<Unlock> listUnlocksItems = new List<Unlock>();

	public List<Unlock> listUnlocksAbilities = new List<Unlock>();

	public List<Unlock> listUnlocksBigQuests = new List<Unlock>();

	/// <summary>
	/// Filled by LoadCharacter2 from the saved trait names, after replacement and content
	/// filtering; OpenWorkshopSubmission checks these for DLC content.
	/// </summary>
	public List<Unlock> traitsChosen = new List<Unlock>();

	/// <summary>
	/// Filled by LoadCharacter2 from the saved item names, with no duplicate check, unlike traits.
	/// </summary>
	public List<Unlock> itemsChosen = new List<Unlock>();

	public List<string> bodyTypes = new List<string>();

	public List<string> bodyColors = new List<string>();

	public List<string> hairTypes = new List<string>();

	public List<string> facialHairTypes = new List<string>();

	public List<string> hairColors = new List<string>();

	public List<string> skinColors = new List<string>();

	public List<string> legsColors = new List<string>();

	public List<string> eyesTypes = new List<string>();

	public List<string> eyesColors = new List<string>();

	public List<string> startingHeadPieces = new List<string>();

	public List<Unlock> smallTraitList = new List<Unlock>();

	public List<InvItem> smallRewardList = new List<InvItem>();

	public List<string> smallLevelFeelingList = new List<string>();

	private float MinDetailsScroll = 211f;

	private float DetailsScrollSpeed = 100f;

	private List<string> removeCustomCharacters = new List<string>();

	public void LoadCharacterLight2(int slotNum, bool secondTry, bool foundFile, object mySaveObject)
	{
		// The slot's character name is read from the slot list before gc is refreshed from
		// GameController on the next line.
		string text = this.gc.sessionDataBig.customCharacterSlots[slotNum];
		this.gc = GameController.gameController;
		string text2 = Application.persistentDataPath;
		// The My Documents folder is used only on non-console or fake-console builds that use it
		// and are not Mac, Linux or UWP; otherwise the base is Application.persistentDataPath.
		if ((!this.gc.consoleVersion || this.gc.fakeConsole) && this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
		{
			text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
		}
		// For a name "Bob" this gives "/CloudData/Characters/Bob/Bob.dat", a file inside the
		// character's own folder.
		string text3 = string.Concat(new string[]
		{
			"/CloudData/Characters/",
			text,
			"/",
			text,
			".dat"
		});
		if (secondTry)
		{
			// The backup path has no character folder; for "Bob" it is
			// "/BackupData/BackupBob2.dat".
			text3 = "/BackupData/Backup" + text + "2.dat";
		}
		SaveCharacterData saveCharacterData = null;
		// Marked as attempted before any reading, so the slot counts as tried even if loading
		// throws.
		this.gc.mainGUI.characterSelectScript.attemptedCharacterLoad[slotNum] = true;
		FileStream fileStream = null;
		if (foundFile)
		{
			try
			{
				// On real console or UWP builds, or whenever the caller passes an already loaded
				// object, that object is cast and no file is opened; a fake console always reads
				// from disk.
				if ((this.gc.consoleVersion || this.gc.usingUWP || mySaveObject != null) && !this.gc.fakeConsole)
				{
					saveCharacterData = (SaveCharacterData)mySaveObject;
				}
				else
				{
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					// The binder is passed to the formatter before Deserialize so SaveDataBinder
					// decides the types the file may map to.
					binaryFormatter.Binder = new LevelEditor.SaveDataBinder();
					fileStream = File.Open(text2 + text3, FileMode.Open);
					saveCharacterData = (SaveCharacterData)binaryFormatter.Deserialize(fileStream);
					fileStream.Close();
				}
			}
			catch
			{
				// A first failure on a desktop-style build logs, closes the stream if it opened,
				// copies the bad file aside through CopyToCorrupted under the name "<name>.dat",
				// then calls LoadCharacterLight with secondTry set.
				if (!secondTry && !this.gc.usingUWP && (!this.gc.consoleVersion || this.gc.fakeConsole))
				{
					Debug.LogError("Failed to Load Character Data for " + text + ", Trying Backup");
					try
					{
						// The stream may still be open because Deserialize threw before Close;
						// closing it lets CopyToCorrupted reach the file.
						if (fileStream != null)
						{
							fileStream.Close();
						}
					}
					catch
					{
					}
					this.gc.unlocks.CopyToCorrupted(text3, text + ".dat", "");
					this.LoadCharacterLight(slotNum, true);
				}
				else
				{
					// On the backup attempt, or on UWP and real consoles, the copy is made under
					// "<name>2.dat" and LoadCharacterLight is again called with secondTry set.
					Debug.LogError("Failed to Load Character Data for " + text + "!");
					try
					{
						if (fileStream != null)
						{
							fileStream.Close();
						}
					}
					catch
					{
					}
					this.gc.unlocks.CopyToCorrupted(text3, text + "2.dat", "");
					this.LoadCharacterLight(slotNum, true);
				}
			}
		}
		// Only a non-null result is stored in the slot details; a missing file or a failed read
		// leaves characterLoaded false for that slot.
		if (saveCharacterData != null)
		{
			this.gc.sessionDataBig.customCharacterSlotsDetails[slotNum] = saveCharacterData;
			this.gc.mainGUI.characterSelectScript.characterLoaded[slotNum] = true;
		}
		else
		{
			this.gc.mainGUI.characterSelectScript.characterLoaded[slotNum] = false;
		}
	}

	/// <summary>
	/// Chooses where character data comes from and leads to LoadCharacter2, either directly for
	/// files or through the platform loader named by the "LoadCharacter" tag.
	/// </summary>
	public void LoadCharacter(string characterName, bool secondTry)
	{
		this.gc = GameController.gameController;
		string path = Application.persistentDataPath;
		if ((!this.gc.consoleVersion || this.gc.fakeConsole) && this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
		{
			path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
		}
		string text = string.Concat(new string[]
		{
			"/CloudData/Characters/",
			characterName,
			"/",
			characterName,
			".dat"
		});
		if (secondTry)
		{
			text = "/BackupData/Backup" + characterName + "2.dat";
		}
		// Real consoles load asynchronously by the key "Ch_<name>"; loadedCharacter is cleared
		// here and set again by LoadCharacter2 once data arrives.
		if (this.gc.consoleVersion && !this.gc.fakeConsole)
		{
			this.loadedCharacter = false;
			this.gc.consoleFunctions.LoadData("Ch_" + characterName, "LoadCharacter", secondTry);
			return;
		}
		if (this.gc.usingUWP)
		{
			this.gc.uwpFunctions.LoadData("Ch_" + characterName, "LoadCharacter", secondTry, 0, "", "Ch_" + characterName);
			return;
		}
		if (this.gc.usingGDK)
		{
			this.gc.gdkFunctions.LoadData("Ch_" + characterName, "LoadCharacter", secondTry, 0, "", "Ch_" + characterName);
			return;
		}
		// On desktop, whether the file exists decides foundFile; with false, LoadCharacter2
		// changes nothing but loadedCharacter.
		if (File.Exists(path + text))
		{
			this.LoadCharacter2(characterName, secondTry, true, null);
			return;
		}
		this.LoadCharacter2(characterName, secondTry, false, null);
	}

	/// <summary>
	/// Waits five seconds of scaled game time, logging before and after, then passes the same
	/// arguments on to LoadCharacter2.
	/// </summary>
	private IEnumerator Testt(string characterName, bool secondTry, bool foundFile, object mySaveObject)
	{
		Debug.LogError("LOADING...");
		yield return new WaitForSeconds(5f);
		Debug.LogError("LOADED!");
		this.LoadCharacter2(characterName, secondTry, foundFile, mySaveObject);
		yield break;
	}

	/// <summary>
	/// Reads one saved character and copies it into the creator: appearance, attributes, workshop
	/// ID, traits, items, ability and big quest, then rebuilds the list highlights and the point
	/// tally.
	/// </summary>
	public void LoadCharacter2(string characterName, bool secondTry, bool foundFile, object mySaveObject)
	{
		this.gc = GameController.gameController;
		string path = Application.persistentDataPath;
		if ((!this.gc.consoleVersion || this.gc.fakeConsole) && this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
		{
			path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
		}
		string text = string.Concat(new string[]
		{
			"/CloudData/Characters/",
			characterName,
			"/",
			characterName,
			".dat"
		});
		if (secondTry)
		{
			text = "/BackupData/Backup" + characterName + "2.dat";
		}
		SaveCharacterData saveCharacterData = null;
		// Set before reading, so it is true even when nothing is found or the read fails.
		this.loadedCharacter = true;
		if (foundFile)
		{
			FileStream fileStream = null;
			try
			{
				if ((this.gc.consoleVersion || this.gc.usingUWP || mySaveObject != null) && !this.gc.fakeConsole)
				{
					saveCharacterData = (SaveCharacterData)mySaveObject;
				}
				else
				{
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					binaryFormatter.Binder = new LevelEditor.SaveDataBinder();
					fileStream = File.Open(path + text, FileMode.Open);
					saveCharacterData = (SaveCharacterData)binaryFormatter.Deserialize(fileStream);
					fileStream.Close();
				}
			}
			catch
			{
				// After a first desktop failure the bad file is set aside and LoadCharacter is
				// called with secondTry, which reads the backup path; a second failure or a UWP or
				// console failure shows the CantLoadCharacterData notice instead.
				if (!secondTry && !this.gc.usingUWP && (!this.gc.consoleVersion || this.gc.fakeConsole))
				{
					Debug.LogError("Failed to Load Character Data for " + characterName + ", Trying Backup");
					try
					{
						if (fileStream != null)
						{
							fileStream.Close();
						}
					}
					catch
					{
					}
					this.gc.unlocks.CopyToCorrupted(text, characterName + ".dat", "");
					this.LoadCharacter(characterName, true);
				}
				else
				{
					Debug.LogError("Failed to Load Character Data for " + characterName + "!");
					try
					{
						if (fileStream != null)
						{
							fileStream.Close();
						}
					}
					catch
					{
					}
					this.gc.unlocks.CopyToCorrupted(text, characterName + "2.dat", "");
					this.OpenNotification("CantLoadCharacterData");
				}
			}
		}
		// With no data every field, list and highlight below is left as it was before the call.
		if (saveCharacterData != null)
		{
			this.nameChosen = saveCharacterData.characterName;
			this.descriptionChosen = saveCharacterData.characterDescription;
			this.bodyType = saveCharacterData.bodyType;
			this.bodyColor = saveCharacterData.bodyColorName;
			this.hairType = saveCharacterData.hairType;
			this.hairColor = saveCharacterData.hairColorName;
			this.facialHair = saveCharacterData.facialHair;
			this.skinColor = saveCharacterData.skinColorName;
			this.legsColor = saveCharacterData.legsColorName;
			this.eyesType = saveCharacterData.eyesType;
			this.eyesColor = saveCharacterData.eyesColorName;
			this.startingHeadPiece = saveCharacterData.startingHeadPiece;
			this.endurance = saveCharacterData.endurance;
			this.strength = saveCharacterData.strength;
			this.accuracy = saveCharacterData.accuracy;
			this.speed = saveCharacterData.speed;
			// Any exception from reading publishedFileID leaves curPublishedFileID unchanged.
			try
			{
				this.curPublishedFileID = saveCharacterData.publishedFileID;
			}
			catch
			{
			}
			// Both lists are cleared before refilling, so earlier choices never survive a load.
			this.traitsChosen.Clear();
			this.itemsChosen.Clear();
			foreach (string unlockToFind in saveCharacterData.traits)
			{
				Unlock unlock = this.gc.unlocks.GetUnlock(unlockToFind, "Trait");
				if (unlock != null)
				{
					// A trait with a replacing name is stored as its replacement: the replacement
					// is added unless it is a removal, is already listed by unlockName, or the
					// saved trait is DLC content while dcContent is off.
					if (unlock.replacing != "" && unlock.replacing != null)
					{
						Unlock unlock2 = this.gc.unlocks.GetUnlock(unlock.replacing, "Trait");
						if (!unlock2.removal)
						{
							bool flag = true;
							for (int i = 0; i < this.traitsChosen.Count; i++)
							{
								if (this.traitsChosen[i].unlockName == unlock2.unlockName)
								{
									flag = false;
									break;
								}
							}
							if (flag)
							{
								// The DLC check uses the saved trait's own unlock, not the
								// replacement's.
								Unlock unlock3 = this.gc.unlocks.GetUnlock(unlockToFind, "Trait");
								if (unlock3 != null)
								{
									if (unlock3.dcUnlock && !this.gc.dcContent)
									{
										flag = false;
									}
								}
								else
								{
									flag = false;
								}
							}
							if (flag)
							{
								this.traitsChosen.Add(unlock2);
							}
						}
					}
					else if (!unlock.removal)
					{
						bool flag2 = true;
						for (int j = 0; j < this.traitsChosen.Count; j++)
						{
							if (this.traitsChosen[j].unlockName == unlock.unlockName)
							{
								flag2 = false;
								break;
							}
						}
						if (flag2)
						{
							Unlock unlock4 = this.gc.unlocks.GetUnlock(unlockToFind, "Trait");
							if (unlock4 != null)
							{
								if (unlock4.dcUnlock && !this.gc.dcContent)
								{
									flag2 = false;
								}
							}
						}
						if (flag2)
						{
							this.traitsChosen.Add(unlock);
						}
					}
				}
			}
			// An item is kept only when its unlock exists and is not DLC content on a game without
			// dcContent; saved duplicates are all added.
			foreach (string unlockToFind2 in saveCharacterData.items)
			{
				bool flag3 = true;
				if (flag3)
				{
					Unlock unlock5 = this.gc.unlocks.GetUnlock(unlockToFind2, "Item");
					if (unlock5 != null)
					{
						if (unlock5.dcUnlock && !this.gc.dcContent)
						{
							flag3 = false;
						}
					}
					else
					{
						flag3 = false;
					}
				}
				if (flag3)
				{
					this.itemsChosen.Add(this.gc.unlocks.GetUnlock(unlockToFind2, "Item"));
				}
			}
			bool flag4 = true;
			this.abilityChosen = "";
			// An ability that cannot be found or is unavailable DLC content leaves abilityChosen
			// empty, meaning no ability.
			Unlock unlock6 = this.gc.unlocks.GetUnlock(saveCharacterData.specialAbility, "Ability");
			if (unlock6 != null)
			{
				if (unlock6.dcUnlock && !this.gc.dcContent)
				{
					flag4 = false;
				}
			}
			else
			{
				flag4 = false;
			}
			if (flag4)
			{
				this.abilityChosen = saveCharacterData.specialAbility;
			}
			try
			{
				bool flag5 = true;
				this.bigQuestChosen = "";
				// Big quests are stored by bare name but looked up with "_BQ" appended, so "Hobo"
				// is found as "Hobo_BQ"; any exception leaves no quest chosen.
				Unlock unlock7 = this.gc.unlocks.GetUnlock(saveCharacterData.bigQuest + "_BQ", "BigQuest");
				if (unlock7 != null)
				{
					if (unlock7.dcUnlock && !this.gc.dcContent)
					{
						flag5 = false;
					}
				}
				else
				{
					flag5 = false;
				}
				if (flag5)
				{
					this.bigQuestChosen = saveCharacterData.bigQuest;
				}
			}
			catch
			{
			}
			// Empty or null eye fields, as a save without them would give, fall back to "Eyes" and
			// "White".
			if (this.eyesType == "" || this.eyesType == null)
			{
				this.eyesType = "Eyes";
			}
			if (this.eyesColor == "" || this.eyesColor == null)
			{
				this.eyesColor = "White";
			}
			this.characterNameField.text = this.nameChosen;
			this.descriptionField.text = this.descriptionChosen;
			// Attributes are stored one lower than shown, so a saved endurance of 0 displays as
			// "1".
			this.enduranceTextAmount.text = string.Concat(this.endurance + 1);
			this.speedTextAmount.text = string.Concat(this.speed + 1);
			this.strengthTextAmount.text = string.Concat(this.strength + 1);
			this.accuracyTextAmount.text = string.Concat(this.accuracy + 1);
			this.ShowSlotAgent();
			// Every entry in the four lists is first cleared and made interactable, so highlights
			// from a previous character cannot remain when the loaded choices are marked below.
			foreach (ButtonData buttonData in this.buttonsDataTraits)
			{
				buttonData.scrollingHighlighted = false;
				buttonData.scrollingHighlighted2 = false;
				if (buttonData.highlightedSprite == this.solidObjectButtonSelected)
				{
					buttonData.highlightedSprite = this.solidObjectButton;
				}
				buttonData.interactable = true;
			}
			foreach (ButtonData buttonData2 in this.buttonsDataItems)
			{
				buttonData2.scrollingHighlighted = false;
				buttonData2.scrollingHighlighted2 = false;
				if (buttonData2.highlightedSprite == this.solidObjectButtonSelected)
				{
					buttonData2.highlightedSprite = this.solidObjectButton;
				}
				buttonData2.interactable = true;
			}
			foreach (ButtonData buttonData3 in this.buttonsDataAbilities)
			{
				buttonData3.scrollingHighlighted = false;
				buttonData3.scrollingHighlighted2 = false;
				if (buttonData3.highlightedSprite == this.solidObjectButtonSelected)
				{
					buttonData3.highlightedSprite = this.solidObjectButton;
				}
				buttonData3.interactable = true;
			}
			foreach (ButtonData buttonData4 in this.buttonsDataBigQuests)
			{
				buttonData4.scrollingHighlighted = false;
				buttonData4.scrollingHighlighted2 = false;
				if (buttonData4.highlightedSprite == this.solidObjectButtonSelected)
				{
					buttonData4.highlightedSprite = this.solidObjectButton;
				}
				buttonData4.interactable = true;
			}
			// Traits and items are matched by unlockName against each entry's scrollingButtonType;
			// an entry may match at most once per chosen list but several entries may be marked.
			foreach (ButtonData buttonData5 in this.buttonsDataTraits)
			{
				foreach (Unlock unlock8 in this.traitsChosen)
				{
					if (unlock8.unlockName == buttonData5.scrollingButtonType)
					{
						buttonData5.scrollingHighlighted = true;
						buttonData5.highlightedSprite = this.solidObjectButtonSelected;
					}
				}
			}
			foreach (ButtonData buttonData6 in this.buttonsDataItems)
			{
				foreach (Unlock unlock9 in this.itemsChosen)
				{
					if (unlock9.unlockName == buttonData6.scrollingButtonType)
					{
						buttonData6.scrollingHighlighted = true;
						buttonData6.highlightedSprite = this.solidObjectButtonSelected;
					}
				}
			}
			// Ability and big quest are single choices, so only entries equal to the chosen name
			// are marked.
			foreach (ButtonData buttonData7 in this.buttonsDataAbilities)
			{
				if (this.abilityChosen == buttonData7.scrollingButtonType)
				{
					buttonData7.scrollingHighlighted = true;
					buttonData7.highlightedSprite = this.solidObjectButtonSelected;
				}
			}
			foreach (ButtonData buttonData8 in this.buttonsDataBigQuests)
			{
				if (this.bigQuestChosen == buttonData8.scrollingButtonType)
				{
					buttonData8.scrollingHighlighted = true;
					buttonData8.highlightedSprite = this.solidObjectButtonSelected;
				}
			}
			// Rebuilt last, after every list reflects the loaded choices.
			this.CreatePointTallyText();
		}
	}

	/// <summary>
	/// Removes the character named by curDeleting: UWP and GDK delete their stored record by the
	/// "Ch_&lt;name&gt;" key, and other builds delete files on disk.
	/// </summary>
	public void DeleteCharacterData()
	{
		string text = this.curDeleting;
		if (this.gc.usingUWP)
		{
			this.gc.uwpFunctions.DeleteIndividualDataUWP("Ch_" + this.curDeleting);
		}
		else if (this.gc.usingGDK)
		{
			this.gc.gdkFunctions.DeleteIndividualDataGDK("Ch_" + this.curDeleting, "playerSlot_1");
		}
		else
		{
			string text2 = Application.persistentDataPath;
			if ((!this.gc.consoleVersion || this.gc.fakeConsole) && this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
			{
				text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
			}
			// Each file in the character's folder is deleted first because Directory.Delete
			// without the recursive flag throws on a folder that still holds entries; subfolders
			// are not handled.
			string[] files = Directory.GetFiles(text2 + "/CloudData/Characters/" + text + "/");
			for (int i = 0; i < files.Length; i++)
			{
				File.Delete(files[i]);
			}
			Directory.Delete(text2 + "/CloudData/Characters/" + text + "/");
			// Also removes a "<name>.dat" file beside the folder; File.Delete does nothing when
			// that file does not exist.
			File.Delete(text2 + "/CloudData/Characters/" + text + ".dat");
		}
	}

	/// <summary>
	/// Flips delete mode with a menu sound; while it is on, pressing a load entry opens the delete
	/// prompt instead of loading.
	/// </summary>
	public void ToggleDeleteMode()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
		if (!this.deleteMode)
		{
			this.SetDeleteMode(true);
		}
		else
		{
			this.SetDeleteMode(false);
		}
	}

	public void SetDeleteMode(bool myMode)
	{
		// The flag and the button's isRed and colour are set together so the button always shows
		// the current mode.
		this.deleteMode = myMode;
		if (this.deleteMode)
		{
			this.deleteButton.isRed = true;
			this.deleteButton.image.color = new Color32(197, 0, 94, byte.MaxValue);
		}
		else
		{
			this.deleteButton.isRed = false;
			this.deleteButton.image.color = new Color32(60, 56, 204, byte.MaxValue);
		}
	}

	/// <summary>
	/// Opens the workshop form only when the platform is not GOG and the session uses Steam;
	/// otherwise it shows NotLoggedIntoSteam, and when CheckCanSave returns false nothing opens.
	/// </summary>
	public void OpenWorkshopSubmission()
	{
		if (!this.gc.usingGog && this.gc.sessionDataBig.usingSteam)
		{
			if (this.CheckCanSave())
			{
				this.submittedWorkshopContent = false;
				this.workshopSubmission.SetActive(true);
				this.workshopSubmission.transform.Find("WorkshopPublishAsNew").transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("WorkshopPublishAsNew", "Interface");
				this.workshopSubmission.transform.Find("WorkshopTosButton").transform.Find("TextInstructions").GetComponent<Text>().text = this.gc.nameDB.GetName("WorkshopTosAgreement", "Interface");
				this.workshopSubmission.transform.Find("WorkshopTosButton").transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("WorkshopTos", "Interface");
				this.workshopSubmission.transform.Find("WorkshopSubmitButton").transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("UISubmit", "Interface");
				this.workshopSubmission.transform.Find("WorkshopCancelButton").transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("Cancel", "Interface");
				this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
				Toggle component = this.workshopSubmission.transform.Find("WorkshopPublishAsNew").transform.Find("Checkbox").GetComponent<Toggle>();
				this.workshopSubmission.transform.Find("WorkshopContentName").GetComponent<InputField>().text = this.curPublishedFileName;
				string text = this.gc.nameDB.GetName("WorkshopContentImage", "Interface");
				string path = Application.persistentDataPath;
				if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
				{
					path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
				}
				// The folder shown to the user is the one SubmitWorkshopContent3 later uploads,
				// named after the text now in the name field.
				string text2 = path + "/CloudData/Characters/" + this.characterNameField.text + "/";
				this.workshopSubmission.transform.Find("WorkshopContentImage").transform.Find("Text").GetComponent<Text>().text = text + "\n" + text2;
				// With no published ID yet the character can only be published as new, so the
				// checkbox is forced on and locked.
				if (this.curPublishedFileID == PublishedFileId_t.Invalid)
				{
					component.isOn = true;
					component.interactable = false;
				}
				else
				{
					component.isOn = false;
					component.interactable = true;
				}
				// Each flag turns false when a chosen big quest, ability, trait or item is DLC
				// content or cannot be found; any false flag shows the DLC warning. This check
				// ignores whether dcContent is on.
				bool flag = true;
				if (this.bigQuestChosen != "" && this.bigQuestChosen != null)
				{
					Unlock unlock = this.gc.unlocks.GetUnlock(this.bigQuestChosen + "_BQ", "BigQuest");
					if (unlock != null)
					{
						if (unlock.dcUnlock)
						{
							flag = false;
						}
					}
					else
					{
						flag = false;
					}
				}
				bool flag2 = true;
				if (this.abilityChosen != "" && this.abilityChosen != null)
				{
					Unlock unlock2 = this.gc.unlocks.GetUnlock(this.abilityChosen, "Ability");
					if (unlock2 != null)
					{
						if (unlock2.dcUnlock)
						{
							flag2 = false;
						}
					}
					else
					{
						flag2 = false;
					}
				}
				bool flag3 = true;
				foreach (Unlock unlock3 in this.traitsChosen)
				{
					Unlock unlock4 = this.gc.unlocks.GetUnlock(unlock3.unlockName, "Trait");
					if (unlock4 != null)
					{
						if (unlock4.dcUnlock)
						{
							flag3 = false;
						}
					}
					else
					{
						flag3 = false;
					}
				}
				bool flag4 = true;
				foreach (Unlock unlock5 in this.itemsChosen)
				{
					Unlock unlock6 = this.gc.unlocks.GetUnlock(unlock5.unlockName, "Item");
					if (unlock6 != null)
					{
						if (unlock6.dcUnlock)
						{
							flag4 = false;
						}
					}
					else
					{
						flag4 = false;
					}
				}
				if (!flag2 || !flag || !flag3 || !flag4)
				{
					this.workshopSubmission.transform.Find("WorkshopWarning").gameObject.SetActive(true);
					this.workshopSubmission.transform.Find("WorkshopWarning").transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("WorkshopSubmitRequiresDLC", "Interface");
				}
				else
				{
					this.workshopSubmission.transform.Find("WorkshopWarning").gameObject.SetActive(false);
				}
			}
		}
		else
		{
			this.OpenNotification("NotLoggedIntoSteam");
		}
	}

	public void PressedCloseWorkshopSubmission()
	{
		this.CloseWorkshopSubmission();
	}

	public void CloseWorkshopSubmission()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
		this.workshopSubmission.SetActive(false);
	}

	public void PressSubmitWorkshopContent()
	{
		this.OpenWorkshopSubmitPrompt();
	}

	/// <summary>
	/// Builds the confirmation text, adding a second warning when an existing item would be
	/// replaced by a new one, then saves the current selections and moves focus to the prompt.
	/// </summary>
	public void OpenWorkshopSubmitPrompt()
	{
		// While CantPressButtons is in effect the prompt neither opens nor closes, so one press
		// cannot both open and close it.
		if (this.cantPressButtons)
		{
			return;
		}
		string name = this.gc.nameDB.GetName("AreYouSure", "Interface");
		name = name + "\n" + this.gc.nameDB.GetName("SubmitWorkshopContentWarning1", "Interface");
		if (this.curPublishedFileID != PublishedFileId_t.Invalid && this.workshopSubmission.transform.Find("WorkshopPublishAsNew").transform.Find("Checkbox").GetComponent<Toggle>().isOn)
		{
			name = name + "\n" + this.gc.nameDB.GetName("SubmitWorkshopContentWarning2", "Interface");
		}
		this.transform.Find("WorkshopSubmissionOverlay").transform.Find("WorkshopSubmissionOverlayText").GetComponent<Text>().text = this.gc.nameDB.GetName("SubmittingToWorkshop", "Interface");
		this.workshopSubmitPrompt.transform.Find("Text").GetComponent<Text>().text = name;
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
		this.workshopSubmitPrompt.gameObject.SetActive(true);
		// The previous space and selections are saved here and restored by
		// CloseWorkshopSubmitPrompt; the new space makes Update run gamepad navigation.
		this.previousSelectedSpace = this.selectedSpace;
		this.previousCurSelectedMainGUI = this.agent.mainGUI.curSelected;
		this.previousCurSelectedMenuGUI = this.gc.menuGUI.curSelected;
		this.selectedSpace = "WorkshopSubmitPrompt";
		if (this.agent.controllerType == "Gamepad")
		{
			this.agent.mainGUI.curSelected = null;
		}
		// Focus starts on the No button.
		this.gc.menuGUI.curSelected = this.workshopSubmitPrompt.Find("NoButton").GetComponent<UnityEngine.UI.Selectable>();
		base.StartCoroutine(this.CantPressButtons());
	}

	public void CloseWorkshopSubmitPrompt()
	{
		if (this.cantPressButtons)
		{
			return;
		}
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
		this.workshopSubmitPrompt.gameObject.SetActive(false);
		this.selectedSpace = this.previousSelectedSpace;
		if (this.agent.controllerType == "Gamepad")
		{
			this.agent.mainGUI.curSelected = this.previousCurSelectedMainGUI;
		}
		this.gc.menuGUI.curSelected = this.previousCurSelectedMenuGUI;
		// Clears mouseEnteredSlot on each MenuButtonHelper child so no button stays in its hovered
		// state when the prompt reopens.
		foreach (object obj in this.workshopSubmitPrompt.transform)
		{
			Transform transform = (Transform)obj;
			if (transform.GetComponent<MenuButtonHelper>())
			{
				transform.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		base.StartCoroutine(this.CantPressButtons());
	}

	public void PressSubmitWorkshopTosButton()
	{
		Application.OpenURL("http://steamcommunity.com/sharedfiles/workshoplegalagreement");
	}

	/// <summary>
	/// Publishes with the character's name as title; an empty name shows NeedWorkshopContentName
	/// and returns before the overlay appears.
	/// </summary>
	public void SubmitWorkshopContent()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
		this.workshopTitle = this.characterNameField.text;
		this.workshopDescription = this.workshopSubmission.transform.Find("WorkshopContentDescription").GetComponent<InputField>().text;
		bool isOn = this.workshopSubmission.transform.Find("WorkshopPublishAsNew").transform.Find("Checkbox").GetComponent<Toggle>().isOn;
		if (this.workshopTitle == "" || this.workshopTitle == null)
		{
			this.OpenNotification("NeedWorkshopContentName");
			return;
		}
		this.curPublishedFileName = this.workshopTitle;
		base.StartCoroutine(this.SubmitWorkshopContentWait());
		// A new item is created when there is no ID or "publish as new" is ticked; the single |
		// evaluates both operands but gives the same result as ||.
		if (this.curPublishedFileID == PublishedFileId_t.Invalid | isOn)
		{
			Debug.Log("CREATE NEW ITEM ID");
			this.gc.steamGog.CreateItem();
		}
		else
		{
			Debug.Log("HAS EXISTING ITEM ID");
			// Reusing an ID saves the character and registers its slot before the update starts,
			// so the uploaded folder holds the current data.
			this.gc.steamGog.myFileId = this.curPublishedFileID;
			this.SaveCharacter();
			this.agent.mainGUI.characterSelectScript.AddCustomCharacter(this.slotNumber);
			this.SubmitWorkshopContent2();
		}
		this.CloseWorkshopSubmitPrompt();
	}

	/// <summary>
	/// Shows the overlay and loops once per frame until submittingWorkshopContent is cleared, then
	/// hides it.
	/// </summary>
	private IEnumerator SubmitWorkshopContentWait()
	{
		this.submittingWorkshopContent = true;
		this.workshopSubmissionOverlay.SetActive(true);
		while (this.submittingWorkshopContent)
		{
			yield return null;
		}
		this.workshopSubmissionOverlay.SetActive(false);
		yield break;
	}

	public void SubmitWorkshopContent2()
	{
		this.gc.steamGog.StartItemUpdate();
	}

	/// <summary>
	/// Fills and sends the item update: title, first preview image in the character folder, the
	/// folder as content, and the "Character" tag.
	/// </summary>
	public void SubmitWorkshopContent3()
	{
		string path = Application.persistentDataPath;
		if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
		{
			path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
		}
		string text = path + "/CloudData/Characters/" + this.characterNameField.text + "/";
		// Creates the folder when missing so listing its files below cannot fail on a new
		// character.
		if (!Directory.Exists(path + "/CloudData/Characters/" + this.characterNameField.text + "/"))
		{
			Directory.CreateDirectory(path + "/CloudData/Characters/" + this.characterNameField.text + "/");
		}
		this.gc.steamGog.SetItemTitle(this.workshopTitle);
		FileInfo[] files = new DirectoryInfo(text).GetFiles();
		float num = (float)files.Length;
		for (int i = 0; i < num; i++)
		{
			string text2 = files[i].Name.ToString();
			string extension = files[i].Extension;
			// Extensions are compared in lower case, so "Face.PNG" counts; only the first matching
			// file becomes the preview and the loop stops.
			if (extension.ToLower() == ".png" || extension.ToLower() == ".jpg" || extension.ToLower() == ".gif")
			{
				Debug.Log("Set Preview Image: " + text + text2);
				this.gc.steamGog.SetItemPreview(text + text2);
				break;
			}
		}
		this.gc.steamGog.SetItemContent(text);
		this.gc.steamGog.SetItemTags("Character");
		this.gc.steamGog.SubmitItemUpdate();
	}

	/// <summary>
	/// On success notifies the user, unlocks CreateCustomCharacter early and opens the published
	/// item's page.
	/// </summary>
	public void FinishedWorkshopSubmit()
	{
		this.OpenNotification("WorkshopSucceed");
		this.gc.unlocks.DoUnlockEarly("CreateCustomCharacter", "Extra");
		this.gc.steamGog.OpenWorkshopItemPage();
	}

	public void WorkshopFail(string failReason)
	{
		// Marks the submission as failed and shows the given reason as a notification key.
		this.failedWorkshopContent = true;
		this.OpenNotification(failReason);
	}

	private void Update()
	{
		// Nothing runs while the creator's canvas is hidden.
		if (!this.canvas.enabled)
		{
			return;
		}
		// Gamepad navigation runs only in these menu and prompt spaces; the scrolling lists are
		// handled elsewhere.
		if (this.selectedSpace == "Appearance" || this.selectedSpace == "Attributes" || this.selectedSpace == "BasicDetails" || this.selectedSpace == "CancelPrompt" || this.selectedSpace == "DeletePrompt" || this.selectedSpace == "SavePrompt" || this.selectedSpace == "Notification" || this.selectedSpace == "ClearCharacterPrompt" || this.selectedSpace == "WorkshopSubmitPrompt")
		{
			this.gc.menuGUI.GamepadNavigation();
		}
	}
}
