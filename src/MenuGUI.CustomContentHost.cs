/*
 * Manages the custom content and multiplayer parts of the main menu. It opens and closes the
 * campaign, chunk pack, multiplayer and host panels, builds the chunk pack browser from folders on
 * disk, and loads saved campaign and chunk pack files. The folder scans use a base data folder:
 * the persistent data path, or a Documents subfolder on some desktop builds. Entries found in a
 * downloads folder get a "_xxD" suffix, which the browser strips while setting the row's
 * downloadsDir flag, and the load methods take a matching fromDownloads flag. Each open method
 * points instructionText and curSelected at the panel it shows, and each close method clears hover
 * flags on that panel's buttons and usually moves curSelected back to the button that leads there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityEngine.Video;

public partial class MenuGUI : MonoBehaviour
{
       /// <summary>
       /// Hides the campaign panel and empties campaignHelpers. When gameStartMenuContent exists,
       /// it moves selection to the LoadCampaignButton and the instruction text of the custom
       /// content panel.
       /// </summary>
       public void CloseCampaignMenu()
       {
              
              if (campaignMenu != null)
              {
                     campaignMenu.SetActive(value: false);
                     // Only direct children of campaignMenuContent are visited. Unity's bool cast
                     // of a component is false when it is missing, so children without a
                     // MenuButtonHelper are skipped.
                     foreach (Transform item in campaignMenuContent.transform)
                     {
                            if ((bool)item.GetComponent<MenuButtonHelper>())
                            {
                                   item.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                            }
                     }
              }
              // campaignHelpers is cleared even when campaignMenu is null, so the helper list
              // never outlives a close call.
              campaignHelpers.Clear();
              if (gameStartMenuContent != null)
              {
                     curSelected = customContentMenuContent.transform.Find("LoadCampaignButton").GetComponent<Selectable>();
                     instructionText = customContentMenu.transform.Find("InstructionText").GetComponent<Text>();
              }
       }

       /// <summary>
       /// Rebuilds the chunk pack browser every time it opens. It destroys old rows, creates one
       /// row per folder entry, sizes the scroll content, lays out the buttons for single or
       /// multiplayer use, and picks an initial selection.
       /// </summary>
       public void OpenChunkPackMenu()
       {
              
              chunkPackMenu.SetActive(value: true);
              instructionText = chunkPackMenu.transform.Find("InstructionText").GetComponent<Text>();
              instructionText.text = "";
              // This call is unguarded, so curSelected must be non-null and carry a
              // MenuButtonHelper. Its hover flag is cleared before curSelected is replaced further
              // down.
              curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
              chunkPackHelpers.Clear();
              // matchesGo is destroyed and emptied here, then refilled with the new chunk pack
              // rows, so whatever objects it held before this call are gone afterwards.
              for (int i = 0; i < matchesGo.Count; i++)
              {
                     UnityEngine.Object.Destroy(matchesGo[i]);
              }
              matchesGo.Clear();
              RectTransform browserContentRect = chunkPackBrowserContent.GetComponent<RectTransform>();
              // Base data folder: the persistent data path by default, or Documents plus
              // gc.dataFolder when usingMyDocuments is set and the build is not Mac, Linux or UWP.
              // The same rule is repeated in the load and scan methods below.
              string dataPath = Application.persistentDataPath;
              if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
              {
                     dataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
              }
              // The list holds names from ChunkPacks first, then names from ChunkPackDownloads
              // with "_xxD" appended.
              List<string> fullChunkPackFileList = gc.menuGUI.GetFullChunkPackFileList();
              for (int j = 0; j < fullChunkPackFileList.Count; j++)
              {
                     GameObject chunkPackListing = UnityEngine.Object.Instantiate(chunkPackListingPrefab, Vector3.zero, Quaternion.Euler(0f, 0f, 0f), chunkPackBrowserContent.transform);
                     chunkPackListing.GetComponent<RectTransform>().localScale = Vector3.one;
                     chunkPackListing.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1f);
                     chunkPackListing.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1f);
                     // Rows are placed 60 units apart, going down from matchListingYOffset. With
                     // an offset of 0, row 0 sits at y 0 and row 2 at y -120. All rows share x -20
                     // and use top-centre anchors.
                     chunkPackListing.GetComponent<RectTransform>().localPosition = new Vector2(-20f, (float)(j * -60 + matchListingYOffset));
                     chunkPackListing.name = "ChunkPackListing" + j;
                     chunkPackListing.GetComponent<MenuButtonHelper>().isChunkPack = true;
                     // The download marker is removed from the list entry before it is shown. For
                     // example, "Forest_xxD" displays as "Forest" with downloadsDir true. Replace
                     // removes every occurrence of the marker, wherever it appears in the name.
                     if (fullChunkPackFileList[j].Contains("_xxD"))
                     {
                            fullChunkPackFileList[j] = fullChunkPackFileList[j].Replace("_xxD", "");
                            chunkPackListing.GetComponent<MenuButtonHelper>().downloadsDir = true;
                     }
                     else
                     {
                            chunkPackListing.GetComponent<MenuButtonHelper>().downloadsDir = false;
                     }
                     chunkPackListing.transform.Find("ChunkPackName").GetComponent<Text>().text = fullChunkPackFileList[j];
                     matchesGo.Add(chunkPackListing);
                     chunkPackHelpers.Add(chunkPackListing.GetComponent<MenuButtonHelper>());
                     // The content height grows with each row to (count × 60) + 10, so three rows
                     // give 190. With no rows, the height is left as it was.
                     browserContentRect.sizeDelta = new Vector2(browserContentRect.rect.width, (j + 1) * 60 + 10);
              }
              // When opened from multiplayer, the start button is hidden and the remaining two
              // buttons are centred at y 25 and -25. Otherwise the start button shows and the
              // other two sit at 0 and -50.
              if (customContentFromMultiplayer)
              {
                     chunkPackMenuContent.transform.Find("StartChunkPackGame").gameObject.SetActive(value: false);
                     chunkPackMenuContent.transform.Find("ChunkPackModeButton").localPosition = new Vector2(0f, 25f);
                     chunkPackMenuContent.transform.Find("GoBackChunkPackMenu").localPosition = new Vector2(0f, -25f);
              }
              else
              {
                     chunkPackMenuContent.transform.Find("StartChunkPackGame").gameObject.SetActive(value: true);
                     chunkPackMenuContent.transform.Find("ChunkPackModeButton").localPosition = new Vector2(0f, 0f);
                     chunkPackMenuContent.transform.Find("GoBackChunkPackMenu").localPosition = new Vector2(0f, -50f);
              }
              // On UWP and GDK builds the instruction line names only the ChunkPacks folder. Other
              // builds name both ChunkPacks and ChunkPackDownloads.
              if (gc.usingUWP || gc.usingUWPFake || gc.usingGDK)
              {
                     chunkPackMenu.transform.Find("ChunkPackMenuInstructions").GetComponent<Text>().text = gc.nameDB.GetName("ChunkPackMenuInstructions", "Interface") + " " + dataPath + "/ChunkPacks/";
              }
              else
              {
                     chunkPackMenu.transform.Find("ChunkPackMenuInstructions").GetComponent<Text>().text = gc.nameDB.GetName("ChunkPackMenuInstructions", "Interface") + " " + dataPath + "/ChunkPacks/ + " + dataPath + "/ChunkPackDownloads/";
              }
              // If there are rows, the first row is selected and the message is cleared. An empty
              // list shows the NoChunkPacks text and selects the back button instead.
              if (fullChunkPackFileList.Count > 0)
              {
                     chunkPackBrowser.transform.Find("ChunkPackBrowserMessage").GetComponent<Text>().text = "";
                     curSelected = chunkPackHelpers[0].GetComponent<Selectable>();
              }
              else
              {
                     chunkPackBrowser.transform.Find("ChunkPackBrowserMessage").GetComponent<Text>().text = gc.nameDB.GetName("NoChunkPacks", "Interface");
                     curSelected = chunkPackMenuContent.transform.Find("GoBackChunkPackMenu").GetComponent<Selectable>();
              }
              SetChunkPackModeText();
              // Runs as a coroutine, so its work can finish after this method has returned.
              StartCoroutine(SetChunkPackListingScrolling(doYield: true));
              // The List constructor makes a new list from the session's packs. Adding or removing
              // entries in selectedChunkPacksReal therefore does not change
              // gc.sessionDataBig.multChunkPackData itself.
              if (customContentFromMultiplayer && gc.sessionDataBig.multChunkPackData != null)
              {
                     selectedChunkPacksReal = new List<ChunkPackData>(gc.sessionDataBig.multChunkPackData);
              }
       }

       /// <summary>
       /// Hides the chunk pack panel and resets all selection state: helpers, both selected lists,
       /// and chunkPackMode.
       /// </summary>
       public void CloseChunkPackMenu()
       {
              
              if (chunkPackMenu != null)
              {
                     chunkPackMenu.SetActive(value: false);
                     foreach (Transform item in chunkPackMenuContent.transform)
                     {
                            if ((bool)item.GetComponent<MenuButtonHelper>())
                            {
                                   item.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                            }
                     }
              }
              chunkPackHelpers.Clear();
              selectedChunkPacks.Clear();
              selectedChunkPacksReal.Clear();
              chunkPackMode = false;
              if (gameStartMenuContent != null)
              {
                     curSelected = customContentMenuContent.transform.Find("LoadChunkPackButton").GetComponent<Selectable>();
                     instructionText = customContentMenu.transform.Find("InstructionText").GetComponent<Text>();
              }
              // When reached from multiplayer with at least one pack already in the session,
              // closing this panel also closes the custom content menu, so the user lands one
              // level further back.
              if (customContentFromMultiplayer && gc.sessionDataBig.multChunkPackData != null && gc.sessionDataBig.multChunkPackData.Count > 0)
              {
                     CloseCustomContentMenu();
              }
       }

       /// <summary>
       /// Reads one campaign from base/Campaigns or base/CampaignDownloads. For the name "Alpha"
       /// outside downloads, the path is base + "/Campaigns//Alpha/Alpha.dat", since directoryName
       /// already ends in a slash before another is added.
       /// </summary>
       public CampaignData LoadFileCampaign(string fileName, bool fromDownloads)
       {
              
              string directoryName = "/Campaigns/";
              if (fromDownloads)
              {
                     directoryName = "/CampaignDownloads/";
              }
              string text = Application.persistentDataPath;
              if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
              {
                     text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
              }
              Directory.Exists(text + directoryName + "/" + fileName + "/");
              System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
              // The binder is set before Deserialize so that LevelEditor.SaveDataBinder controls
              // how type names stored in the file are resolved.
              binaryFormatter.Binder = new LevelEditor.SaveDataBinder();
              // FileMode.Open throws if the .dat file is absent, and that exception reaches the
              // caller. Callers normally pass names taken from GetFullCampaignFileList, which only
              // lists folders that contain this file.
              FileStream fileStream = File.Open(text + directoryName + "/" + fileName + "/" + fileName + ".dat", FileMode.Open);
              // The cast throws InvalidCastException if the file's root object is not a
              // CampaignData.
              CampaignData result = (CampaignData)binaryFormatter.Deserialize(fileStream);
              fileStream.Close();
              return result;
       }

       /// <summary>
       /// Same path layout and steps as LoadFileCampaign, but using ChunkPacks or
       /// ChunkPackDownloads and casting the result to ChunkPackData.
       /// </summary>
       public ChunkPackData LoadFileChunkPack(string fileName, bool fromDownloads)
       {
              
              string directoryName = "/ChunkPacks/";
              if (fromDownloads)
              {
                     directoryName = "/ChunkPackDownloads/";
              }
              string dataPath = Application.persistentDataPath;
              if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
              {
                     dataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
              }
              Directory.Exists(dataPath + directoryName + "/" + fileName + "/");
              System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
              binaryFormatter.Binder = new LevelEditor.SaveDataBinder();
              FileStream fileStream = File.Open(dataPath + directoryName + "/" + fileName + "/" + fileName + ".dat", FileMode.Open);
              ChunkPackData result = (ChunkPackData)binaryFormatter.Deserialize(fileStream);
              fileStream.Close();
              return result;
       }

       /// <summary>
       /// Creates both campaign folders if they are missing, then lists the valid campaign names. A
       /// valid campaign is a subfolder whose name does not contain "Backup" and which holds a .dat
       /// file with the same name. For example, Campaigns/Alpha/Alpha.dat gives "Alpha",
       /// CampaignDownloads/Beta/Beta.dat gives "Beta_xxD", and Campaigns/AlphaBackup is skipped.
       /// </summary>
       public List<string> GetFullCampaignFileList()
       {
              
              string text = Application.persistentDataPath;
              if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
              {
                     text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
              }
              if (!Directory.Exists(text + "/Campaigns/"))
              {
                     Directory.CreateDirectory(text + "/Campaigns/");
              }
              if (!Directory.Exists(text + "/CampaignDownloads/"))
              {
                     Directory.CreateDirectory(text + "/CampaignDownloads/");
              }
              DirectoryInfo[] directories = new DirectoryInfo(text + "/Campaigns/").GetDirectories();
              int num = directories.Length;
              List<string> list = new List<string>();
              for (int i = 0; i < num; i++)
              {
                     string directoryname = directories[i].Name.ToString();
                     // The "Backup" test is a case-sensitive substring match, so any folder name
                     // containing it is excluded wherever it appears.
                     if (!directoryname.Contains("Backup") && Directory.Exists(text + "/Campaigns/" + directoryname) && File.Exists(text + "/Campaigns/" + directoryname + "/" + directoryname + ".dat"))
                     {
                            try
                            {
                                   list.Add(directoryname);
                            }
                            catch
                            {
                                   Debug.LogError("Couldn't load campaign data!");
                            }
                     }
              }
              // Second pass over the downloads folder. These names get the "_xxD" marker, so
              // callers can tell them apart and must strip it before use as a folder name.
              directories = new DirectoryInfo(text + "/CampaignDownloads/").GetDirectories();
              num = directories.Length;
              for (int j = 0; j < num; j++)
              {
                     string directoryname2 = directories[j].Name.ToString();
                     if (!directoryname2.Contains("Backup") && Directory.Exists(text + "/CampaignDownloads/" + directoryname2) && File.Exists(text + "/CampaignDownloads/" + directoryname2 + "/" + directoryname2 + ".dat"))
                     {
                            try
                            {
                                   list.Add(directoryname2 + "_xxD");
                            }
                            catch
                            {
                                   Debug.LogError("Couldn't load campaign data!");
                            }
                     }
              }
              return list;
       }

       /// <summary>
       /// Chunk pack counterpart of GetFullCampaignFileList, with the same rules and order: local
       /// names first, then download names marked "_xxD". OpenChunkPackMenu builds its rows from
       /// this list.
       /// </summary>
       public List<string> GetFullChunkPackFileList()
       {
              
              string text = Application.persistentDataPath;
              if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
              {
                     text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
              }
              if (!Directory.Exists(text + "/ChunkPacks/"))
              {
                     Directory.CreateDirectory(text + "/ChunkPacks/");
              }
              if (!Directory.Exists(text + "/ChunkPackDownloads/"))
              {
                     Directory.CreateDirectory(text + "/ChunkPackDownloads/");
              }
              DirectoryInfo[] directories = new DirectoryInfo(text + "/ChunkPacks/").GetDirectories();
              int num = directories.Length;
              List<string> list = new List<string>();
              for (int i = 0; i < num; i++)
              {
                     string directoryname = directories[i].Name.ToString();
                     if (!directoryname.Contains("Backup") && Directory.Exists(text + "/ChunkPacks/" + directoryname) && File.Exists(text + "/ChunkPacks/" + directoryname + "/" + directoryname + ".dat"))
                     {
                            try
                            {
                                   list.Add(directoryname);
                            }
                            catch
                            {
                                   Debug.LogError("Couldn't load chunk pack data!");
                            }
                     }
              }
              directories = new DirectoryInfo(text + "/ChunkPackDownloads/").GetDirectories();
              num = directories.Length;
              for (int j = 0; j < num; j++)
              {
                     string directoryname2 = directories[j].Name.ToString();
                     if (!directoryname2.Contains("Backup") && Directory.Exists(text + "/ChunkPackDownloads/" + directoryname2) && File.Exists(text + "/ChunkPackDownloads/" + directoryname2 + "/" + directoryname2 + ".dat"))
                     {
                            try
                            {
                                   list.Add(directoryname2 + "_xxD");
                            }
                            catch
                            {
                                   Debug.LogError("Couldn't load chunk pack data!");
                            }
                     }
              }
              return list;
       }

       /// <summary>
       /// Updates the multiplayer custom content label and button text from session data, and does
       /// nothing on console builds. A campaign takes precedence over chunk packs. When either is
       /// set, the button reads RemoveCustomContent. Otherwise the label is cleared and the button
       /// gets its default text.
       /// </summary>
       public void SetMultCustomContentText()
       {
              
              if (gc.consoleVersion)
              {
                     return;
              }
              if (gc.sessionDataBig.multCampaignData != null)
              {
                     transform.Find("MultCustomContentText").GetComponent<Text>().text = gc.nameDB.GetName("MultCustomCampaign", "Interface") + ":\n" + gc.sessionDataBig.multCampaignData.campaignName;
                     multiplayerMenuContent.transform.Find("MultCustomContentMenuButton").GetComponent<MenuButtonHelper>().myText.text = gc.nameDB.GetName("RemoveCustomContent", "Interface");
              }
              else if (gc.sessionDataBig.multChunkPackData != null)
              {
                     // A non-null but empty pack list is handled the same as no list.
                     if (gc.sessionDataBig.multChunkPackData.Count > 0)
                     {
                            string text = gc.nameDB.GetName("MultChunkPack", "Interface") + ":\n";
                            // Pack names are listed one per line after the heading. For packs "A"
                            // and "B", the label is heading + ":\nA\nB".
                            for (int i = 0; i < gc.sessionDataBig.multChunkPackData.Count; i++)
                            {
                                   if (i != 0)
                                   {
                                          text += "\n";
                                   }
                                   text += gc.sessionDataBig.multChunkPackData[i].chunkPackName;
                            }
                            transform.Find("MultCustomContentText").GetComponent<Text>().text = text;
                            multiplayerMenuContent.transform.Find("MultCustomContentMenuButton").GetComponent<MenuButtonHelper>().myText.text = gc.nameDB.GetName("RemoveCustomContent", "Interface");
                     }
                     else
                     {
                            transform.Find("MultCustomContentText").GetComponent<Text>().text = "";
                            multiplayerMenuContent.transform.Find("MultCustomContentMenuButton").GetComponent<MenuButtonHelper>().myText.text = gc.nameDB.GetName("MultCustomContentMenuButton", "Interface");
                     }
              }
              else
              {
                     transform.Find("MultCustomContentText").GetComponent<Text>().text = "";
                     multiplayerMenuContent.transform.Find("MultCustomContentMenuButton").GetComponent<MenuButtonHelper>().myText.text = gc.nameDB.GetName("MultCustomContentMenuButton", "Interface");
              }
       }

       /// <summary>
       /// Shows the multiplayer panel, clears its instructions, moves selection to the host button
       /// and refreshes the custom content label. curSelected must be non-null with a
       /// MenuButtonHelper, because its hover flag is cleared without a check.
       /// </summary>
       public void OpenMultiplayerMenu()
       {
              
              multiplayerMenu.SetActive(value: true);
              instructionText = multiplayerMenu.transform.Find("InstructionText").GetComponent<Text>();
              instructionText.text = "";
              curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
              curSelected = multiplayerMenuContent.transform.Find("MultiplayerHostButton").GetComponent<Selectable>();
              SetMultCustomContentText();
       }

       /// <summary>
       /// Hides the multiplayer panel and clears the custom content label even when multiplayerMenu
       /// is null. Selection returns to MultiplayerMenuButton only if gameStartMenuContent exists.
       /// </summary>
       public void CloseMultiplayerMenu()
       {
              
              if (multiplayerMenu != null)
              {
                     multiplayerMenu.SetActive(value: false);
                     foreach (Transform item in multiplayerMenuContent.transform)
                     {
                            if ((bool)item.GetComponent<MenuButtonHelper>())
                            {
                                   item.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                            }
                     }
              }
              if (gameStartMenuContent != null)
              {
                     curSelected = gameStartMenuContent.transform.Find("MultiplayerMenuButton").GetComponent<Selectable>();
              }
              transform.Find("MultCustomContentText").GetComponent<Text>().text = "";
       }

       private IEnumerator FindExternalIP()
       {
              
              yield return null;
       }

       private IEnumerator FindFakePing()
       {
              
              yield return null;
       }

       /// <summary>
       /// Opens the host setup panel and fills its fields from session data in order: game title,
       /// player name, password, player limit and level choice. It then tries to fill an empty
       /// player name from the platform account.
       /// </summary>
       public void OpenMultiplayerHost()
       {
              
              // The external IP lookup starts only when the stored value is empty, null or the
              // "UNASSIGNED_SYSTEM_ADDRESS" text.
              if (gc.sessionDataBig.externalIP == "" || gc.sessionDataBig.externalIP == null || gc.sessionDataBig.externalIP == "UNASSIGNED_SYSTEM_ADDRESS")
              {
                     StartCoroutine(FindExternalIP());
              }
              // The panel is activated before the fields are looked up. GameObject.Find only
              // returns active objects, so these named fields must be active in the scene at that
              // point.
              multiplayerHost.SetActive(value: true);
              instructionText = multiplayerHost.transform.Find("InstructionText").GetComponent<Text>();
              instructionText.text = "";
              if (gc.sessionDataBig.multGameTitle == "" || gc.sessionDataBig.multGameTitle == null)
              {
                     GameObject.Find("HostNameField").GetComponent<InputField>().text = "";
              }
              else
              {
                     GameObject.Find("HostNameField").GetComponent<InputField>().text = gc.sessionDataBig.multGameTitle;
              }
              GameObject.Find("HostNameField").transform.Find("Placeholder").GetComponent<Text>()
                     .text = gc.nameDB.GetName("HostNamePlaceholder", "Interface");
              // The saved player name is restored only on builds that use none of Steam, UWP or
              // GDK. On those platforms a non-empty session name leaves the field's current text
              // unchanged, while an empty session name still clears the field.
              if (gc.sessionDataBig.multPlayerName == "" || gc.sessionDataBig.multPlayerName == null)
              {
                     GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text = "";
              }
              else if (!gc.sessionDataBig.usingSteam && !gc.usingUWP && !gc.usingUWPFake && !gc.usingGDK)
              {
                     GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text = gc.sessionDataBig.multPlayerName;
              }
              GameObject.Find("HostPlayerNameField").transform.Find("Placeholder").GetComponent<Text>()
                     .text = gc.nameDB.GetName("HostPlayerNamePlaceholder", "Interface");
              if (gc.sessionDataBig.multPassword == "" || gc.sessionDataBig.multPassword == null)
              {
                     GameObject.Find("HostPasswordField").GetComponent<InputField>().text = "";
              }
              else
              {
                     GameObject.Find("HostPasswordField").GetComponent<InputField>().text = gc.sessionDataBig.multPassword;
              }
              GameObject.Find("HostPasswordField").transform.Find("Placeholder").GetComponent<Text>()
                     .text = gc.nameDB.GetName("HostPasswordPlaceholder", "Interface");
              // An empty title gets a random default. Random.Range with int arguments excludes the
              // upper bound, so the number runs from 0 to 999, as in "Game 42".
              if (GameObject.Find("HostNameField").GetComponent<InputField>().text == "")
              {
                     GameObject.Find("HostNameField").GetComponent<InputField>().text = "Game " + UnityEngine.Random.Range(0, 1000);
              }
              // A stored limit of 0 means none has been set, so the panel falls back to 4 players.
              if (gc.sessionDataBig.multPlayerLimit != 0)
              {
                     playerLimitSetting = gc.sessionDataBig.multPlayerLimit;
              }
              else
              {
                     playerLimitSetting = 4;
              }
              SetPlayerLimitText();
              curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
              curSelected = multiplayerHostContent.transform.Find("HostNameButton").GetComponent<Selectable>();
              // canResumeSavedMultGame decides whether the level choice starts as a new game or as
              // resuming the saved game. SetLevelTextHost then displays that choice.
              if (!canResumeSavedMultGame)
              {
                     levelSettingHost = "NewGame";
              }
              else
              {
                     levelSettingHost = "ResumeSavedGame";
              }
              SetLevelTextHost();
              SetMultCustomContentText();
              // The account lookup runs only while the name field is still empty. Console builds
              // use the console user name when the user can play online. UWP and GDK builds, and
              // Steam sessions, use the steamGog persona when logged on. A failed lookup plays the
              // "CantDo" sound and opens a notification.
              if (GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text == "")
              {
                     if (gc.consoleVersion)
                     {
                            if (gc.consoleFunctions.CanPlayOnline())
                            {
                                   GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text = gc.consoleFunctions.GetUserName();
                            }
                            else
                            {
                                   gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
                                   // If none of the Xbox, PS4 or Switch flags is set,
                                   // notificationType keeps its previous value when the
                                   // notification opens.
                                   if (gc.xboxVersion)
                                   {
                                          notificationType = "NotLoggedIntoXbox";
                                   }
                                   else if (gc.ps4Version)
                                   {
                                          notificationType = "NotLoggedIntoPS4";
                                   }
                                   else if (gc.switchVersion)
                                   {
                                          notificationType = "NotLoggedIntoSwitch";
                                   }
                                   OpenNotification();
                            }
                            // The name field is locked on console builds and in Steam sessions,
                            // whether or not the lookup worked. The UWP and GDK branch leaves the
                            // field editable.
                            GameObject.Find("HostPlayerNameField").GetComponent<InputField>().interactable = false;
                     }
                     else if (gc.usingUWP || gc.usingUWPFake || gc.usingGDK)
                     {
                            if (gc.steamGog.LoggedOn())
                            {
                                   GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text = gc.steamGog.GetPersonaName();
                            }
                            else
                            {
                                   gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
                                   notificationType = "NotLoggedIntoUWP";
                                   OpenNotification();
                            }
                     }
                     else if (gc.sessionDataBig.usingSteam)
                     {
                            if (gc.steamGog.LoggedOn())
                            {
                                   GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text = gc.steamGog.GetPersonaName();
                            }
                            else
                            {
                                   gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
                                   if (gc.usingGog)
                                   {
                                          notificationType = "NotLoggedIntoGog";
                                   }
                                   else
                                   {
                                          notificationType = "NotLoggedIntoSteam";
                                   }
                                   OpenNotification();
                            }
                            GameObject.Find("HostPlayerNameField").GetComponent<InputField>().interactable = false;
                     }
              }
       }

       /// <summary>
       /// Hides the host panel, clears hover flags on its buttons and returns selection to the host
       /// button on the multiplayer panel. There is no null check on multiplayerHost, so it must
       /// exist.
       /// </summary>
       public void CloseMultiplayerHost()
       {
              
              multiplayerHost.SetActive(value: false);
              foreach (Transform item in multiplayerHostContent.transform)
              {
                     if ((bool)item.GetComponent<MenuButtonHelper>())
                     {
                            item.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                     }
              }
              curSelected = multiplayerMenuContent.transform.Find("MultiplayerHostButton").GetComponent<Selectable>();
       }

       /// <summary>
       /// Applies the text in the specific-search field. On builds that use none of UWP, GDK or
       /// UNet matchmaking, it becomes a lobby string filter keyed "hostName" or "name", depending
       /// on multFilterSpecificIsHost. Otherwise the text is only stored in
       /// multFilterSpecificTitle.
       /// </summary>
       public void AddMultFilterSpecific()
       {
              
              string text = multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").GetComponent<InputField>()
                     .text;
              if (!gc.usingUWP && !gc.usingGDK && !gc.usingUNetMatchmaking)
              {
                     if (multFilterSpecificIsHost)
                     {
                            gc.steamGog.AddRequestLobbyListStringFilter("hostName", text);
                     }
                     else
                     {
                            gc.steamGog.AddRequestLobbyListStringFilter("name", text);
                     }
              }
              else
              {
                     multFilterSpecificTitle = text;
              }
       }

       /// <summary>
       /// Switches the specific search between host name and game name, empties the search field
       /// and updates its placeholder to match.
       /// </summary>
       public void PressedIncreaseMultFilterSpecific()
       {
              
              gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
              // flag records whether the field held any text before it is cleared below.
              bool flag = false;
              if (multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text != "")
              {
                     flag = true;
              }
              multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text = "";
              if (!multFilterSpecificIsHost)
              {
                     multFilterSpecificIsHost = true;
                     multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").Find("Placeholder").GetComponent<Text>()
                            .text = gc.nameDB.GetName("HostNameHeading", "Interface");
              }
              else
              {
                     multFilterSpecificIsHost = false;
                     multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").Find("Placeholder").GetComponent<Text>()
                            .text = gc.nameDB.GetName("GameNameHeading", "Interface");
              }
              // The field has already been emptied when AddMultFilterSpecific reads it. Switching
              // the mode with "Bob" typed therefore applies an empty filter under the new key,
              // then refreshes the match list. An empty field skips both steps.
              if (flag)
              {
                     AddMultFilterSpecific();
                     RefreshMatches();
              }
       }
}
