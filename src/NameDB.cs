/*
 * Turns string keys into display text for eight categories: agents, items, objects, status
 * effects, interface, dialogue, descriptions and unlocks. RealAwake picks the language from
 * session data. When fan translations or translation files are enabled, it starts GetTranslations
 * once per run, and its GetCSV coroutines fill eight static dictionaries from CSV files. GetName
 * then reads those dictionaries when fan translations are on, or otherwise the row tables on
 * GameController through the GetRow helpers, falling back to English for empty cells. Lookup
 * failures are caught inside GetName and come back as strings starting with "E_".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Instance state is only gc and language. The fan dictionaries and the load flag are static, so
/// every instance shares them and they outlive any one object.
/// </summary>
public class NameDB : MonoBehaviour {
	/// <summary>
	/// Set in RealAwake from GameController.gameController; GetName and every GetRow helper
	/// dereference it.
	/// </summary>
	public GameController gc;
	/// <summary>
	/// Language code that GetName switches on. A value other than the eight handled codes makes
	/// every non-fan lookup fall back to the English column.
	/// </summary>
	public string language;
	void Awake () {
	}
	/// <summary>
	/// Must run before GetName, because it sets gc and language. Awake is empty, so nothing is set
	/// up until a caller invokes this.
	/// </summary>
	public void RealAwake () {
		gc = GameController.gameController;
		// Null and empty both count as unset and give "english".
		if (gc.sessionDataBig.gameLanguage != "" && gc.sessionDataBig.gameLanguage != null) {
			language = gc.sessionDataBig.gameLanguage;
		} else {
			language = "english";
		}
		// Files are loaded if either setting is on, but the dictionaries are only read when
		// fanTranslationsOn is true.
		if (gc.sessionDataBig.fanTranslationsOn || gc.translationFiles) {
			// The static flag makes this a one-time load per run, even across instances or
			// repeated RealAwake calls.
			if (!gotFanTranslations) {
				GetTranslations ();
			}
		}
		if (gc.sessionDataBig.fanTranslationsOn) {
			// Reads through the fan dictionary, so this only yields "True" when the interface CSV
			// has already been parsed and holds the key. A missing key comes back as
			// "E_SpecialCharacterSizeFitting", which matches no accepted spelling and leaves the
			// flag as it was.
			string special = gc.nameDB.GetName ("SpecialCharacterSizeFitting", "Interface");
			// Only these three spellings count. The flags are only set to true in this branch,
			// never back to false.
			if (special == "True" || special == "true" || special == "TRUE") {
				gc.sessionDataBig.specialCharacterSizeFitting = true;
			}
			string polish = gc.nameDB.GetName ("PolishCharacters", "Interface");
			if (polish == "True" || polish == "true" || polish == "TRUE") {
				gc.sessionDataBig.usePolishCharacters = true;
			}
		} else {
			// Turning fan translations off clears both flags, so settings from a fan CSV do not
			// carry over outside that mode.
			gc.sessionDataBig.specialCharacterSizeFitting = false;
			gc.sessionDataBig.usePolishCharacters = false;
		}
	}
	
	void Start () {
	}
	/// <summary>
	/// Static, so it stays set across instances; nothing shown here resets it.
	/// </summary>
	public static bool gotFanTranslations;
	/// <summary>
	/// Starts one coroutine per category. Each loads independently, so they can finish in any
	/// order.
	/// </summary>
	public void GetTranslations () {
		StartCoroutine (GetCSV ("SOR Names - AgentNameDB"));
		StartCoroutine (GetCSV ("SOR Names - ItemNameDB"));
		StartCoroutine (GetCSV ("SOR Names - ObjectNameDB"));
		StartCoroutine (GetCSV ("SOR Names - StatusEffectNameDB"));
		StartCoroutine (GetCSV ("SOR Names - InterfaceNameDB"));
		StartCoroutine (GetCSV ("SOR Names - DialogueNameDB"));
		StartCoroutine (GetCSV ("SOR Names - DescriptionNameDB"));
		StartCoroutine (GetCSV ("SOR Names - UnlockNameDB"));
		// Set as soon as the coroutines start, not when they finish. Until each file arrives, its
		// dictionary may be empty or hold earlier content, and fan-mode GetName returns "E_"
		// strings for missing keys.
		gotFanTranslations = true;
	}
	/// <summary>
	/// Matches a comma only if the rest of the line after it holds an even number of quote
	/// characters, meaning the comma sits outside a quoted field. Example: Key,"a, b", splits into
	/// Key, "a, b" with its quotes kept, and an empty third value.
	/// </summary>
	private static string SPLIT_RE = @",(?=(?:[^""]*""[^""]*"")*(?![^""]*""))";
	/// <summary>
	/// Two-character endings are tried first, so a "\r\n" pair counts as one break instead of two
	/// breaks with an empty line between them.
	/// </summary>
	private static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";
	private static char[] TRIM_CHARS = { '\"' };
	/// <summary>
	/// Each fan dictionary is filled by GetCSV from the file name that maps to it in its switch,
	/// keyed by the first CSV column.
	/// </summary>
	public static Dictionary<string, string> fanAgent = new Dictionary<string, string>();
	public static Dictionary<string, string> fanItem = new Dictionary<string, string>();
	public static Dictionary<string, string> fanObject = new Dictionary<string, string>();
	public static Dictionary<string, string> fanStatusEffect = new Dictionary<string, string>();
	public static Dictionary<string, string> fanInterface = new Dictionary<string, string>();
	public static Dictionary<string, string> fanDialogue = new Dictionary<string, string>();
	public static Dictionary<string, string> fanDescription = new Dictionary<string, string>();
	public static Dictionary<string, string> fanUnlock = new Dictionary<string, string>();
	public bool setupNameDB;
	/// <summary>
	/// Reads one CSV from the Localization folder under Application.dataPath and refills the
	/// dictionary chosen by the file name. The first row is a header. Each later row gives key =
	/// first column, and value = third column if non-empty, else second column.
	/// </summary>
	IEnumerator GetCSV (string csvFileName) {
		string myText = "";
		// Builds a file URL so WWW can read a local file; the coroutine pauses at the yield until
		// the read ends.
		WWW www = new WWW ("file://" + Application.dataPath + "/Localization/" + csvFileName + ".csv");
		yield return www;
		// On a load error myText stays empty. Splitting "" gives a single empty line, which the
		// loop skips, so the target dictionary ends up cleared.
		if (www.error == null || www.error == "") {
			myText = www.text;
		} else {
			Debug.Log ("Couldn't find file " + csvFileName + ".csv");
		}
		Dictionary<string, string> myFanDictionary = null;
		// File names must match these cases exactly; an unmatched name leaves the dictionary null
		// and nothing is parsed.
		switch (csvFileName) {
			case "SOR Names - AgentNameDB":
				myFanDictionary = fanAgent;
				break;
			case "SOR Names - ItemNameDB":
				myFanDictionary = fanItem;
				break;
			case "SOR Names - ObjectNameDB":
				myFanDictionary = fanObject;
				break;
			case "SOR Names - StatusEffectNameDB":
				myFanDictionary = fanStatusEffect;
				break;
			case "SOR Names - InterfaceNameDB":
				myFanDictionary = fanInterface;
				break;
			case "SOR Names - DialogueNameDB":
				myFanDictionary = fanDialogue;
				break;
			case "SOR Names - DescriptionNameDB":
				myFanDictionary = fanDescription;
				break;
			case "SOR Names - UnlockNameDB":
				myFanDictionary = fanUnlock;
				break;
		}
		if (myFanDictionary != null) {
			// Clearing happens only after the file has arrived, so earlier contents stay readable
			// while it loads.
			myFanDictionary.Clear ();
			string[] lines = Regex.Split (myText, LINE_SPLIT_RE);
			// Starts at 1 to skip the header row.
			for (int i = 1; i < lines.Length; i++) {
				string[] values = Regex.Split (lines [i], SPLIT_RE);
				// Blank lines and rows with an empty key are skipped.
				if (values.Length > 0 && values [0] != "") {
					// Rows need at least three comma-separated values here. An empty third value
					// means the second column is used.
					if (values [2] == "") {
						// Strips one surrounding quote at each end, then turns doubled quotes back
						// into single ones. Example: "say ""hi""" becomes say "hi".
						string dataString = Regex.Replace (values [1], @"^""|""$", "");
						dataString = dataString.Replace ("\"\"", "\"");
						// Dictionary.Add throws on a repeated key, which ends this coroutine and
						// leaves the rest of the file unread.
						myFanDictionary.Add (values [0], dataString);
					} else {
						string dataString2 = Regex.Replace (values [2], @"^""|""$", "");
						dataString2 = dataString2.Replace ("\"\"", "\"");
						myFanDictionary.Add (values [0], dataString2);
					}
				}
			}	
		}
	}
	/// <summary>
	/// Each GetRow helper parses the key as a name in its rowIds enum and uses that number as the
	/// index into the matching Rows table, so it relies on each enum value equalling that row's
	/// position. An unknown key makes Enum.Parse throw, which GetName catches.
	/// </summary>
	public Google2u.AgentNameDBRow GetRowAgent(string in_RowString) {
		return gc.AgentNames.Rows [(int)Enum.Parse (typeof(Google2u.AgentNameDB.rowIds), in_RowString)];
	}
	public Google2u.ItemNameDBRow GetRowItem(string in_RowString) {
		return gc.ItemNames.Rows [(int)Enum.Parse (typeof(Google2u.ItemNameDB.rowIds), in_RowString)];
	}
	public Google2u.ObjectNameDBRow GetRowObject(string in_RowString) {
		return gc.ObjectNames.Rows [(int)Enum.Parse (typeof(Google2u.ObjectNameDB.rowIds), in_RowString)];
	}
	public Google2u.StatusEffectNameDBRow GetRowStatusEffect(string in_RowString) {
		return gc.StatusEffectNames.Rows [(int)Enum.Parse (typeof(Google2u.StatusEffectNameDB.rowIds), in_RowString)];
	}
	public Google2u.InterfaceNameDBRow GetRowInterface(string in_RowString) {
		return gc.InterfaceNames.Rows [(int)Enum.Parse (typeof(Google2u.InterfaceNameDB.rowIds), in_RowString)];
	}
	public Google2u.DialogueNameDBRow GetRowDialogue(string in_RowString) {
		return gc.DialogueNames.Rows [(int)Enum.Parse (typeof(Google2u.DialogueNameDB.rowIds), in_RowString)];
	}
	public Google2u.DescriptionNameDBRow GetRowDescription(string in_RowString) {
		return gc.DescriptionNames.Rows [(int)Enum.Parse (typeof(Google2u.DescriptionNameDB.rowIds), in_RowString)];
	}
	public Google2u.UnlockNameDBRow GetRowUnlock(string in_RowString) {
		return gc.UnlockNames.Rows [(int)Enum.Parse (typeof(Google2u.UnlockNameDB.rowIds), in_RowString)];
	}
	/// <summary>
	/// Every category follows the same shape. In fan mode the dictionary indexer is used, and a
	/// missing key throws into the catch. Otherwise the active language's column is read, and an
	/// empty cell falls back to the English column. English returns its cell directly, even when it
	/// is empty. An unknown type gives "E_" plus the key.
	/// </summary>
	public string GetName (string myName, string type) {
		string toReturn;
		switch (type) {
		case "Agent":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					// A missing key raises KeyNotFoundException here, which the catch below turns
					// into an "E_" string.
					toReturn = fanAgent [myName];
				} else {
					string matchingName = "";
					switch (language) {
					case "english":
						toReturn = GetRowAgent (myName)._English;
						return toReturn;
					// With gc.chineseVersion set, some keys are first swapped for a "_Chinese"
					// variant row. Example: GetName("Cop", "Agent") in schinese looks up row
					// Cop_Chinese and returns its _Chinese cell, or its _English cell if that is
					// empty.
					case "schinese":
						if (gc.chineseVersion) {
							myName = ChineseOnlyAgent (myName);
						}
						matchingName = GetRowAgent (myName)._Chinese;
						break;
					case "german":
						matchingName = GetRowAgent (myName)._German;
						break;
					case "spanish":
						matchingName = GetRowAgent (myName)._Spanish;
						break;
					case "brazilian":
						matchingName = GetRowAgent (myName)._Brazilian;
						break;
					case "russian":
						matchingName = GetRowAgent (myName)._Russian;
						break;
					case "french":
						matchingName = GetRowAgent (myName)._French;
						break;
					case "koreana":
						// The language code "koreana" reads the _Korean column.
						matchingName = GetRowAgent (myName)._Korean;
						break;
					}
					// Also covers a language that matched no case, since matchingName starts
					// empty.
					if (matchingName == "") {
						matchingName = GetRowAgent (myName)._English;
					}
					toReturn = matchingName;
				}
			} catch {
				// Because myName may have been remapped above, the error text can carry the
				// suffix, e.g. "E_Cop_Chinese".
				return "E_" + myName;
			}
			break;
		case "Item":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					toReturn = fanItem [myName];
				} else {
					string matchingName = "";
					switch (language) {
					case "english":
						toReturn = GetRowItem (myName)._English;
						return toReturn;
					case "schinese":
						if (gc.chineseVersion) {
							myName = ChineseOnlyItem (myName);
						}
						matchingName = GetRowItem (myName)._Chinese;
						break;
					case "german":
						matchingName = GetRowItem (myName)._German;
						break;
					case "spanish":
						matchingName = GetRowItem (myName)._Spanish;
						break;
					case "brazilian":
						matchingName = GetRowItem (myName)._Brazilian;
						break;
					case "russian":
						matchingName = GetRowItem (myName)._Russian;
						break;
					case "french":
						matchingName = GetRowItem (myName)._French;
						break;
					case "koreana":
						matchingName = GetRowItem (myName)._Korean;
						break;
					}
					if (matchingName == "") {
						matchingName = GetRowItem (myName)._English;
					}
					toReturn = matchingName;
				}
			} catch {
				return "E_" + myName;
			}
			break;
		case "Object":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					toReturn = fanObject [myName];
				} else {
					string matchingName = "";
					switch (language) {
					case "english":
						toReturn = GetRowObject (myName)._English;
						return toReturn;
					case "schinese":
						if (gc.chineseVersion) {
							myName = ChineseOnlyObject (myName);
						}
						matchingName = GetRowObject (myName)._Chinese;
						break;
					case "german":
						matchingName = GetRowObject (myName)._German;
						break;
					case "spanish":
						matchingName = GetRowObject (myName)._Spanish;
						break;
					case "brazilian":
						matchingName = GetRowObject (myName)._Brazilian;
						break;
					case "russian":
						matchingName = GetRowObject (myName)._Russian;
						break;
					case "french":
						matchingName = GetRowObject (myName)._French;
						break;
					case "koreana":
						matchingName = GetRowObject (myName)._Korean;
						break;
					}
					if (matchingName == "") {
						matchingName = GetRowObject (myName)._English;
					}
					toReturn = matchingName;
				}
			} catch {
				return "E_" + myName;
			}
			break;
		case "StatusEffect":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					toReturn = fanStatusEffect [myName];
				} else {
					string matchingName = "";
					switch (language) {
					case "english":
						toReturn = GetRowStatusEffect (myName)._English;
						return toReturn;
					case "schinese":
						if (gc.chineseVersion) {
							myName = ChineseOnlyStatusEffect (myName);
						}
						matchingName = GetRowStatusEffect (myName)._Chinese;
						break;
					case "german":
						matchingName = GetRowStatusEffect (myName)._German;
						break;
					case "spanish":
						matchingName = GetRowStatusEffect (myName)._Spanish;
						break;
					case "brazilian":
						matchingName = GetRowStatusEffect (myName)._Brazilian;
						break;
					case "russian":
						matchingName = GetRowStatusEffect (myName)._Russian;
						break;
					case "french":
						matchingName = GetRowStatusEffect (myName)._French;
						break;
					case "koreana":
						matchingName = GetRowStatusEffect (myName)._Korean;
						break;
					}
					if (matchingName == "") {
						matchingName = GetRowStatusEffect (myName)._English;
					}
					toReturn = matchingName;
				}
			} catch {
				return "E_" + myName;
			}
			break;
		case "Interface":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					toReturn = fanInterface [myName];
				} else {
					string matchingName = "";
					switch (language) {
					case "english":
						toReturn = GetRowInterface (myName)._English;
						return toReturn;
					case "schinese":
						if (gc.chineseVersion) {
							myName = ChineseOnlyInterface (myName);
						}
						matchingName = GetRowInterface (myName)._Chinese;
						break;
					case "german":
						matchingName = GetRowInterface (myName)._German;
						break;
					case "spanish":
						matchingName = GetRowInterface (myName)._Spanish;
						break;
					case "brazilian":
						matchingName = GetRowInterface (myName)._Brazilian;
						break;
					case "russian":
						matchingName = GetRowInterface (myName)._Russian;
						break;
					case "french":
						matchingName = GetRowInterface (myName)._French;
						break;
					case "koreana":
						matchingName = GetRowInterface (myName)._Korean;
						break;
					}
					if (matchingName == "") {
						matchingName = GetRowInterface (myName)._English;
					}
					toReturn = matchingName;
				}
			} catch {
				return "E_" + myName;
			}
			break;
		// Unlike the other categories, Dialogue has no chineseVersion remap, and its failures
		// return the fixed text "E_NoDialog" instead of the key.
		case "Dialogue":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					toReturn = fanDialogue [myName];
				} else {
					string matchingName = "";
					switch (language) {
					case "english":
						toReturn = GetRowDialogue (myName)._English;
						return toReturn;
					case "schinese":
						matchingName = GetRowDialogue (myName)._Chinese;
						break;
					case "german":
						matchingName = GetRowDialogue (myName)._German;
						break;
					case "spanish":
						matchingName = GetRowDialogue (myName)._Spanish;
						break;
					case "brazilian":
						matchingName = GetRowDialogue (myName)._Brazilian;
						break;
					case "russian":
						matchingName = GetRowDialogue (myName)._Russian;
						break;
					case "french":
						matchingName = GetRowDialogue (myName)._French;
						break;
					case "koreana":
						matchingName = GetRowDialogue (myName)._Korean;
						break;
					}
					if (matchingName == "") {
						matchingName = GetRowDialogue (myName)._English;
					}				
					toReturn = matchingName;
				}
			} catch {
				return "E_NoDialog";
			}
			break;
			case "Description":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					toReturn = fanDescription [myName];
				} else {
					string matchingName = "";
					switch (language) {
					case "english":
						toReturn = GetRowDescription (myName)._English;
						return toReturn;
					case "schinese":
						if (gc.chineseVersion) {
							myName = ChineseOnlyDescription (myName);
						}
						matchingName = GetRowDescription (myName)._Chinese;
						break;
					case "german":
						matchingName = GetRowDescription (myName)._German;
						break;
					case "spanish":
						matchingName = GetRowDescription (myName)._Spanish;
						break;
					case "brazilian":
						matchingName = GetRowDescription (myName)._Brazilian;
						break;
					case "russian":
						matchingName = GetRowDescription (myName)._Russian;
						break;
					case "french":
						matchingName = GetRowDescription (myName)._French;
						break;
					case "koreana":
						matchingName = GetRowDescription (myName)._Korean;
						break;
					}
					if (matchingName == "") {
						matchingName = GetRowDescription (myName)._English;
					}				
					toReturn = matchingName;
				}
			} catch {
				return "E_" + myName;
			}
			break;
			// Unlock also skips the chineseVersion remap, but fails with "E_" plus the key like
			// the others.
			case "Unlock":
			try {
				if (gc.sessionDataBig.fanTranslationsOn) {
					toReturn = fanUnlock [myName];
				} else {
					string matchingName = "";
					switch (language) {
					case "english":
						toReturn = GetRowUnlock (myName)._English;
						return toReturn;
					case "schinese":
						matchingName = GetRowUnlock (myName)._Chinese;
						break;
					case "german":
						matchingName = GetRowUnlock (myName)._German;
						break;
					case "spanish":
						matchingName = GetRowUnlock (myName)._Spanish;
						break;
					case "brazilian":
						matchingName = GetRowUnlock (myName)._Brazilian;
						break;
					case "russian":
						matchingName = GetRowUnlock (myName)._Russian;
						break;
					case "french":
						matchingName = GetRowUnlock (myName)._French;
						break;
					case "koreana":
						matchingName = GetRowUnlock (myName)._Korean;
						break;
					}
					if (matchingName == "") {
						matchingName = GetRowUnlock (myName)._English;
					}				
					toReturn = matchingName;
				}
			} catch {
				return "E_" + myName;
			}
			break;
		default:
			return "E_" + myName;
		}	
		return toReturn;
	}
	/// <summary>
	/// Each ChineseOnly helper appends "_Chinese" to keys on its fixed list and returns other keys
	/// unchanged. The suffixed name must exist in the matching rowIds enum, or the lookup fails and
	/// GetName returns an "E_" string.
	/// </summary>
	public string ChineseOnlyAgent (string myName) {
		if (myName == "Slave" || myName == "FormerSlave" || myName == "Slavemaster" || myName == "Cop" || myName == "Cop2" || myName == "Cannibal" || myName == "Zombie" || myName == "Gangbanger" || myName == "GangbangerB" || myName == "DrugDealer") {
			return myName + "_Chinese";
		}
		return myName;
	}
	public string ChineseOnlyObject (string myName) {
		if (myName == "PoliceBox" || myName == "DrugDen" || myName == "PoliceStation" || myName == "Prison") {
			return myName + "_Chinese";
		}
		return myName;
	}
	public string ChineseOnlyItem (string myName) {
		if (myName == "PoliceBaton" || myName == "SlaveHelmet" || myName == "SlaveHelmetRemote" || myName == "Cocaine" || myName == "Cigarettes" || myName == "Syringe" || myName == "Steroids" || myName == "CigaretteLighter" || myName == "Cannibalize" || myName == "Enslave" || myName == "ZombieSpit") {
			return myName + "_Chinese";
		}
		return myName;
	}
	public string ChineseOnlyStatusEffect (string myName) {
		if (myName == "FleshFeast" || myName == "FleshFeast2" || myName == "Zombify" || myName == "Bloodlust" || myName == "Bloodlust2" || myName == "Addict" || myName == "Withdrawal" || myName == "Nicotine" || myName == "AboveTheLaw" || myName == "CannibalizeRestoresHealth") {
			return myName + "_Chinese";
		}
		return myName;
	}
	public string ChineseOnlyInterface (string myName) {
		if (myName == "LevelFeelingZombies_Name") {
			return myName + "_Chinese";
		}
		return myName;
	}
	/// <summary>
	/// This list mixes agent, item, status effect and interface keys, because descriptions for all
	/// of them are looked up in the one description table.
	/// </summary>
	public string ChineseOnlyDescription (string myName) {
		if (myName == "Slavemaster" || myName == "Cop" || myName == "Cannibal" || myName == "Zombie" || myName == "Gangbanger" || myName == "GangbangerB" || myName == "Businessman" || myName == "PoliceBaton" || myName == "Cocaine" || myName == "Steroids" || myName == "IdentifyWand" || myName == "Cannibalize" || myName == "Enslave" || myName == "ZombieSpit" || myName == "Zombify" || myName == "Addict" || myName == "Withdrawal" || myName == "Nicotine" || myName == "AboveTheLaw" || myName == "SlaveHelmet" || myName == "SlaveHelmetRemote" || myName == "LevelFeelingZombies1" || myName == "LevelFeelingZombies2" || myName == "FeelingGood" || myName == "CanBorrowMoney" || myName == "Handcuffs" || myName == "TheLaw") {
			return myName + "_Chinese";
		}
		return myName;
	}

}
