/*
 * Builds and runs the multiplayer join screen, which lists open online games for the player to
 * pick from. OpenMultiplayerJoin reads the saved filter and region, lays out the panel for the
 * current platform, localizes the browser headings and then calls RefreshMatches. RefreshMatches
 * points matchmaking at a regional host, destroys the old rows and asks networkManagerB for a new
 * list. Each listing path (UNet snapshot, Steam lobby, console lobby) extracts its fields and
 * passes them to the shared ListIndividualMatch, which places the row and records it in matchesGo
 * and matchHelpers. RefreshMatches clears those two lists so row indexes start again at zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Opens the join panel and sets up its filter, region, layout, headings and player name for
    /// the active platform, then starts a refresh of the game list.
    /// </summary>
    public void OpenMultiplayerJoin()
	{
		multiplayerJoin.SetActive(true);

        instructionText = multiplayerJoin.transform.Find("InstructionText").GetComponent<Text>();
        instructionText.text = "";

        // The free version has no filter, so its filter button is hidden and only the region label
        // is set.
        if (gc.freeVersion)
		{
			SetRegionText();
			multiplayerJoinContent.transform.Find("FilterButton").gameObject.SetActive(false);
		}
		else
		{
            // Galaxy without UWP, GDK or UNet matchmaking only needs the filter, so region setup
            // is skipped. Any exception from SetFilterText is discarded so the panel still opens.
            if (gc.usingGalaxy && !gc.usingUWP && !gc.usingGDK && !gc.usingUNetMatchmaking)
            {
                multFilter = gc.sessionDataBig.multFilter;
                try
                {
                    SetFilterText();
                }
                catch
                {

                }
            }
            else
            {
                multFilter = gc.sessionDataBig.multFilter;
                try
                {
                    SetFilterText();
                }
                catch
                {

                }

                // On UWP, GDK and UNet matchmaking, the saved regions "Far", "Close" and
                // "Worldwide" are treated as "ClosestRegion". The other regions are kept.
                matchRegion = gc.sessionDataBig.regionSetting;
                if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
                {
                    if (matchRegion == "Far" || matchRegion == "Close" || matchRegion == "Worldwide")
                    {
                        matchRegion = "ClosestRegion";
                    }
                }
                // A missing region gets a per-platform default, and that default is written back
                // to sessionDataBig so later opens find it.
                if (matchRegion == "" || matchRegion == null)
                {
                    if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
                    {
                        matchRegion = "ClosestRegion";
                        gc.sessionDataBig.regionSetting = "ClosestRegion";
                    }
                    else
                    {
                        matchRegion = "Far";
                        gc.sessionDataBig.regionSetting = "Far";
                    }
                }
                SetRegionText();
            }
		}

		multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").transform.Find("Placeholder").GetComponent<Text>().text = gc.nameDB.GetName("ClientPlayerNamePlaceholder", "Interface");
        // Clears the hover flag on the control selected before, because curSelected is about to
        // move to a control in this panel.
        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        if (gc.freeVersion)
        {
            curSelected = multiplayerJoinContent.transform.Find("ClientPlayerNameButton").GetComponent<Selectable>();
        }
        else if (gc.switchVersion || forNow)
		{
			curSelected = multiplayerJoinContent.transform.Find("FilterButton").GetComponent<Selectable>();
			multiplayerJoinContent.transform.Find("RegionButton").gameObject.SetActive(false);

			RectTransform ownSize = multiplayerJoinContent.transform.Find("FilterButton").GetComponent<RectTransform>();
			ownSize.localPosition = new Vector3(ownSize.localPosition.x, 200, ownSize.localPosition.z);
			ownSize = multiplayerJoinContent.transform.Find("RefreshGamesButton").GetComponent<RectTransform>();
			ownSize.localPosition = new Vector3(ownSize.localPosition.x, 120, ownSize.localPosition.z);
		}
        else if (gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
		{
			// UWP, GDK and UNet matchmaking show a game-name search field instead of the level and
			// mutator columns. The four controls become 900x60 and are stacked 60 units apart,
			// from y=260 down to y=80.
			curSelected = multiplayerJoinContent.transform.Find("RegionButton").GetComponent<Selectable>();
			multiplayerJoinContent.transform.Find("MultFilterSpecific").gameObject.SetActive(true);
			multFilterSpecificIsHost = false;
			// Clears the search text, and hides the field's two extra buttons, before
			// AddMultFilterSpecific runs.
			multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text = "";
			multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").Find("Placeholder").GetComponent<Text>().text = gc.nameDB.GetName("GameNameHeading", "Interface");
			multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").Find("Button").gameObject.SetActive(false);
			multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").Find("Button2").gameObject.SetActive(false);
			AddMultFilterSpecific();

			multiplayerJoinContent.transform.Find("RegionButton").GetComponent<RectTransform>().sizeDelta = new Vector2(900, 60);
			multiplayerJoinContent.transform.Find("MultFilterSpecific").GetComponent<RectTransform>().sizeDelta = new Vector2(900, 60);
			multiplayerJoinContent.transform.Find("FilterButton").GetComponent<RectTransform>().sizeDelta = new Vector2(900, 60);
			multiplayerJoinContent.transform.Find("RefreshGamesButton").GetComponent<RectTransform>().sizeDelta = new Vector2(900, 60);

			multiplayerJoinContent.transform.Find("RegionButton").transform.localPosition = new Vector3(0, 260, 0);
			multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.localPosition = new Vector3(0, 200, 0);
			multiplayerJoinContent.transform.Find("FilterButton").transform.localPosition = new Vector3(0, 140, 0);
			multiplayerJoinContent.transform.Find("RefreshGamesButton").transform.localPosition = new Vector3(0, 80, 0);

			// These heading positions match the column positions that ListIndividualMatchUnet
			// gives each row, so headings and rows stay aligned.
			Transform gameBrowserHeadings = gameBrowser.transform.Find("GameBrowserHeadings").transform;
            gameBrowserHeadings.Find("LevelNameHeading").gameObject.SetActive(false);
            gameBrowserHeadings.Find("MutatorsHeading").gameObject.SetActive(false);
            gameBrowserHeadings.Find("NumPlayersHeading").transform.localPosition = new Vector3(-360, 0, 0);
            gameBrowserHeadings.Find("GameNameHeading").transform.localPosition = new Vector3(-80, 0, 0);
            gameBrowserHeadings.Find("HostNameHeading").transform.localPosition = new Vector3(260, 0, 0);
		}
		else if (gc.usingGalaxy)
		{
            curSelected = multiplayerJoinContent.transform.Find("FilterButton").GetComponent<Selectable>();
            multFilterSpecificIsHost = false;
            multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text = "";
            multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.Find("ClientPlayerNameField").Find("Placeholder").GetComponent<Text>().text = gc.nameDB.GetName("GameNameHeading", "Interface");

            // Swaps the positions of the filter button and the game-name search field, so the
            // search field sits where the filter was.
            Vector3 filterPos = multiplayerJoinContent.transform.Find("FilterButton").transform.localPosition;
            multiplayerJoinContent.transform.Find("FilterButton").transform.localPosition = multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.localPosition;
            multiplayerJoinContent.transform.Find("MultFilterSpecific").transform.localPosition = filterPos;

            AddMultFilterSpecific();
            multiplayerJoinContent.transform.Find("RegionButton").gameObject.SetActive(false);
            multiplayerJoinContent.transform.Find("MultFilterSpecific").gameObject.SetActive(true);
        }
		else
		{
			curSelected = multiplayerJoinContent.transform.Find("RegionButton").GetComponent<Selectable>();
		}

        Transform gameBrowserHeadings2 = gameBrowser.transform.Find("GameBrowserHeadings").transform;
        gameBrowserHeadings2.Find("PasswordProtectedHeading").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PasswordProtectedHeading", "Interface");
		gameBrowserHeadings2.Find("NumPlayersHeading").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("NumPlayersHeading", "Interface");
        gameBrowserHeadings2.Find("GameNameHeading").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("GameNameHeading", "Interface");
        gameBrowserHeadings2.Find("HostNameHeading").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("HostNameHeading", "Interface");
        gameBrowserHeadings2.Find("LevelNameHeading").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("LevelNameHeading", "Interface");
        gameBrowserHeadings2.Find("MutatorsHeading").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Mutators", "Interface");
		// Galaxy without UNet shows ping in the version column, which matches
		// ListIndividualMatchSteam putting ping into that column.
		if (gc.usingGalaxy && !gc.usingUNetMatchmaking)
		{
			gameBrowserHeadings2.Find("VersionNumHeading").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PingNumHeading", "Interface");
		}
		else
		{
			gameBrowserHeadings2.Find("VersionNumHeading").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("VersionNumHeading", "Interface");
		}
		// Heading sizes are set one frame later, in the coroutine, after these texts have been
		// assigned.
		StartCoroutine(SetGameBrowserHeadingsSize(gameBrowserHeadings2));

		RefreshMatches();
        SetMultCustomContentText();

		// Only an empty name field is filled. On Steam, UWP and GDK the platform persona name is
		// used, or a not-logged-in notification is shown.
		if (multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text == "")
		{
			if (gc.sessionDataBig.usingSteam || gc.usingUWP || gc.usingUWPFake || gc.usingGDK)
			{
                if (gc.usingUWP || gc.usingUWPFake || gc.usingGDK)
                {
                    if (gc.steamGog.LoggedOn())
                    {
                        multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text = gc.steamGog.GetPersonaName();
                    }
                    else
				    {
					    gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
					    notificationType = "NotLoggedIntoUWP";
					    OpenNotification();
				    }
                }
                else
                {
                    if (gc.steamGog.LoggedOn())
                    {
                        multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text = gc.steamGog.GetPersonaName();
                    }
                    else
                    {
                        gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
                        // The same not-logged-in path serves both Steam and GOG, so usingGog picks
                        // which notification text appears.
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
				}
				// The field is made read-only on these platforms even when the login failed and
				// the name stayed empty.
				multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().interactable = false;
			}
		}
	}

    /// <summary>
    /// Waits one frame, then sets each heading's width from the width of its child Text: half of
    /// the text width plus 20, keeping the current height. A text 200 wide gives a heading 120
    /// wide.
    /// </summary>
    IEnumerator SetGameBrowserHeadingsSize(Transform gameBrowserHeadings)
    {
        yield return null;

		RectTransform ownSize = gameBrowserHeadings.Find("PasswordProtectedHeading").GetComponent<RectTransform>();
		ownSize.sizeDelta = new Vector2(ownSize.transform.Find("Text").GetComponent<RectTransform>().sizeDelta.x * 0.5f + 20, ownSize.sizeDelta.y);

		ownSize = gameBrowserHeadings.Find("NumPlayersHeading").GetComponent<RectTransform>();
		ownSize.sizeDelta = new Vector2(ownSize.transform.Find("Text").GetComponent<RectTransform>().sizeDelta.x * 0.5f + 20, ownSize.sizeDelta.y);

		ownSize = gameBrowserHeadings.Find("GameNameHeading").GetComponent<RectTransform>();
		ownSize.sizeDelta = new Vector2(ownSize.transform.Find("Text").GetComponent<RectTransform>().sizeDelta.x * 0.5f + 20, ownSize.sizeDelta.y);

		ownSize = gameBrowserHeadings.Find("HostNameHeading").GetComponent<RectTransform>();
		ownSize.sizeDelta = new Vector2(ownSize.transform.Find("Text").GetComponent<RectTransform>().sizeDelta.x * 0.5f + 20, ownSize.sizeDelta.y);

		ownSize = gameBrowserHeadings.Find("LevelNameHeading").GetComponent<RectTransform>();
		ownSize.sizeDelta = new Vector2(ownSize.transform.Find("Text").GetComponent<RectTransform>().sizeDelta.x * 0.5f + 20, ownSize.sizeDelta.y);

		ownSize = gameBrowserHeadings.Find("MutatorsHeading").GetComponent<RectTransform>();
		ownSize.sizeDelta = new Vector2(ownSize.transform.Find("Text").GetComponent<RectTransform>().sizeDelta.x * 0.5f + 20, ownSize.sizeDelta.y);

		ownSize = gameBrowserHeadings.Find("VersionNumHeading").GetComponent<RectTransform>();
		ownSize.sizeDelta = new Vector2(ownSize.transform.Find("Text").GetComponent<RectTransform>().sizeDelta.x * 0.5f + 20, ownSize.sizeDelta.y);
    }

	/// <summary>
	/// Chooses the matchmaking host from matchRegion when the game is not using Steam, or is using
	/// UNet matchmaking, and is not a console build. It then shows the searching message, destroys
	/// every existing row and asks networkManagerB for a new list.
	/// </summary>
	public void RefreshMatches()
    {
		if (!gc.sessionDataBig.usingSteam || gc.usingUNetMatchmaking)
		{
			if (!gc.consoleVersion)
			{
				string matchHost = "";
				// Only "ClosestRegion", "US", "EU" and "AP" map to a host. Any other region, such
				// as "Far", leaves matchHost empty.
				switch (matchRegion)
				{
					case "ClosestRegion": matchHost = "mm.unet.unity3d.com"; break;
					case "US": matchHost = "us1-mm.unet.unity3d.com"; break;
					case "EU": matchHost = "eu1-mm.unet.unity3d.com"; break;
					case "AP": matchHost = "ap1-mm.unet.unity3d.com"; break;
				}
				Debug.Log("REGION: " + matchRegion + " - " + matchHost);
				// Any host not in the four known ones falls back to the closest-region host, so
				// the empty string from an unmatched region never reaches SetMatchHost.
				if (matchHost != "mm.unet.unity3d.com" && matchHost != "us1-mm.unet.unity3d.com"
					&& matchHost != "eu1-mm.unet.unity3d.com" && matchHost != "ap1-mm.unet.unity3d.com")
				{
					matchHost = "mm.unet.unity3d.com";
				}
				gc.networkManagerUWP.SetMatchHost(matchHost, gc.networkManagerUWP.matchPort, true);
			}
		}

        gameBrowserMessage.text = gc.nameDB.GetName("SearchingForGames", "Interface");

		// Rows are destroyed before both lists are cleared. This keeps matchesGo and matchHelpers
		// index-aligned with the new rows, which are numbered again from zero.
		for (int obj = 0; obj < matchesGo.Count; obj++)
		{
			Destroy(matchesGo[obj]);
		}
		matchesGo.Clear();
		matchHelpers.Clear();

		gc.networkManagerB.ListMatches();
    }

	/// <summary>
	/// Builds one row per UNet snapshot, using the list index as the row index. A null or empty
	/// list only shows the no-games message.
	/// </summary>
	public void ListMatches(List<MatchInfoSnapshot> matches)
    {
		Debug.Log("Listing Matches...");

		RectTransform contentRectTransform = gameBrowserContent.GetComponent<RectTransform>();
        if (matches == null || matches.Count == 0)
        {
            gameBrowserMessage.text = gc.nameDB.GetName("NoGamesFound", "Interface");
        }
		else
		{
			gameBrowserMessage.text = "";
			
			for (int i = 0; i < matches.Count; i++)
			{
				ListIndividualMatchUnet(matches[i], i);
			}
			// Waits a frame so the new rows exist, then sets the browser scrollbar to 1. Errors
			// from starting the coroutine are logged, not thrown.
			try { StartCoroutine(SetGameListingScrolling(true)); }
			catch { Debug.LogError("Error doing list scrolling"); }
		}
	}
	/// <summary>
	/// Handles a Steam lobby result the same way: a null or empty list shows the no-games message,
	/// and otherwise the message is cleared and the scrollbar is reset.
	/// </summary>
	public void ListMatchesSteam(List<ulong> matchesSteam)
	{
		Debug.Log("Listing Matches (Steam)...");

		RectTransform contentRectTransform = gameBrowserContent.GetComponent<RectTransform>();
        if (matchesSteam == null || matchesSteam.Count == 0)
		{
            gameBrowserMessage.text = gc.nameDB.GetName("NoGamesFound", "Interface");
		}
		else
		{
			gameBrowserMessage.text = "";

			for (int i = 0; i < matchesSteam.Count; i++)
			{

            }
			try { StartCoroutine(SetGameListingScrolling(true)); }
			catch { Debug.LogError("Error doing list scrolling"); }
		}
	}
	/// <summary>
	/// Decodes a UNet match whose name field packs its data as '^'-separated fields. The order is:
	/// game name, host name, lobby ID, version, password, host ID, level, mutators 1 to 3, custom
	/// content.
	/// </summary>
	public void ListIndividualMatchUnet(MatchInfoSnapshot myMatch, int i)
	{
		GameObject gameListingInstance = Instantiate(gameListingPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0));
		MenuButtonHelper m = gameListingInstance.GetComponent<MenuButtonHelper>();
		m.myMatch = myMatch;

		gameListingInstance.transform.Find("LevelName").gameObject.SetActive(false);
		gameListingInstance.transform.Find("MutatorName").gameObject.SetActive(false);
		gameListingInstance.transform.Find("NumPlayers").transform.localPosition = new Vector3(-360, 0, 0);
		gameListingInstance.transform.Find("GameName").transform.localPosition = new Vector3(-80, 0, 0);
		gameListingInstance.transform.Find("HostName").transform.localPosition = new Vector3(260, 0, 0);
		gameListingInstance.transform.Find("GameName").GetComponent<RectTransform>().sizeDelta = new Vector2(600, 80);

		string myGameName = "";
		string myHostName = "";
		string myHostID = "";
		string myLobbyID = "";
		string myMatchPassword = "";
		// Player counts come from the snapshot itself, not from the packed name, so they are
		// always shown.
		string myCurrentSize = myMatch.currentSize.ToString();
		string myMaxSize = myMatch.maxSize.ToString();
		string myLevelName = "";
		string myMutators = "";
		string myVersionNum = "";
		string myCustomContent = "";
		try
		{
			// If the name has too few fields, the catch below stops parsing at the first missing
			// index. Fields already read are kept and the rest keep their defaults. For "A^B^C^1"
			// on a public match: game A, host B, lobby C, version 1. Reading index 5 throws, so
			// the host ID stays "" and the level and mutators stay "".
			string[] allNames = myMatch.name.Split(new char[] { '^' });

			myGameName = allNames[0];
			myHostName = allNames[1];
			myLobbyID = allNames[2];
			myVersionNum = allNames[3];
			// The password field is read only for private matches, so a public match always lists
			// an empty password and shows as unprotected.
			if (myMatch.isPrivate)
			{
				myMatchPassword = allNames[4];
			}
			myHostID = allNames[5];
			myLevelName = allNames[6];
			// Level "0" is shown as the localized home name and an empty level as "-".
			if (myLevelName == "0")
			{
				myLevelName = gc.nameDB.GetName("Home", "Interface");
			}
			else if (myLevelName == "")
			{
				myLevelName = "-";
			}
			// Shows at most two mutator names joined by ", ", with "..." appended if a third is
			// present. With mutators X, Y and Z the result is "X-name, Y-name...".
			myMutators = "-";
			if (allNames[7] != "")
			{
				myMutators = gc.unlocks.GetChallengeName(allNames[7]);
				if (allNames[8] != "")
				{
					myMutators += ", " + gc.unlocks.GetChallengeName(allNames[8]);
					if (allNames[9] != "")
					{
						myMutators += "...";
					}
				}
			}
			// Appended to an empty string, so the result is just field 10 when that field exists.
			myCustomContent += allNames[10];
		}
		catch
		{

		}

        ListIndividualMatch(gameListingInstance, i, "", myGameName, myHostName, myHostID,
			myMatchPassword, myCurrentSize, myMaxSize, myLevelName, myMutators, myVersionNum, myCustomContent, myLobbyID);

		try { StartCoroutine(SetGameListingScrolling(true)); }
		catch { Debug.LogError("Error doing list scrolling"); }
	}
	/// <summary>
	/// Builds a row from a Steam lobby ID by reading named lobby data keys through steamGog. It
	/// passes an empty host ID, so the row's myHostID becomes 0.
	/// </summary>
	public void ListIndividualMatchSteam(ulong myMatch, int i)
	{
		GameObject gameListingInstance = Instantiate(gameListingPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0));
		MenuButtonHelper m = gameListingInstance.GetComponent<MenuButtonHelper>();
		m.myMatchSteam = myMatch;

		string myPort = gc.steamGog.GetLobbyData(myMatch, "port");
		string myGameName = gc.steamGog.GetLobbyData(myMatch, "name");
		string myHostName = gc.steamGog.GetLobbyData(myMatch, "hostName");
		string myMatchPassword = gc.steamGog.GetLobbyData(myMatch, "password");
		string myCurrentSize = gc.steamGog.GetLobbyData(myMatch, "curPlayers");
		string myMaxSize = gc.steamGog.GetLobbyData(myMatch, "maxPlayers");
		string myLevelName = gc.steamGog.GetLobbyData(myMatch, "levelName");
		string myCustomContent = gc.steamGog.GetLobbyData(myMatch, "customContent");
		// Only "0" is replaced by the home name here. An empty level name is passed through
		// unchanged, unlike the UNet path.
		if (myLevelName == "0")
		{
			myLevelName = gc.nameDB.GetName("Home", "Interface");
		}
		string myMutators = "-";
		if (gc.steamGog.GetLobbyData(myMatch, "mutator1") != "")
		{
			myMutators = gc.unlocks.GetChallengeName(gc.steamGog.GetLobbyData(myMatch, "mutator1"));;
			if (gc.steamGog.GetLobbyData(myMatch, "mutator2") != "")
			{;
				myMutators += ", " + gc.unlocks.GetChallengeName(gc.steamGog.GetLobbyData(myMatch, "mutator2"));
				if (gc.steamGog.GetLobbyData(myMatch, "mutator3") != "")
				{;
					myMutators += "...";
				}
			}
		}
		string myVersionNum = "";
		// Galaxy without UNet matchmaking puts the lobby ping into the version field. The ping is
		// therefore also stored as myMatchVersionNum on the row.
		if (gc.usingGalaxy && !gc.usingUNetMatchmaking)
		{
			myVersionNum = gc.steamGog.GetPingWith(myMatch).ToString();
		}
		else
		{
			myVersionNum = gc.steamGog.GetLobbyData(myMatch, "version");
		}

		ListIndividualMatch(gameListingInstance, i, myPort, myGameName, myHostName, "",
			myMatchPassword, myCurrentSize, myMaxSize, myLevelName, myMutators, myVersionNum, myCustomContent);

		try { StartCoroutine(SetGameListingScrolling(true)); }
		catch { Debug.LogError("Error doing list scrolling"); }
	}
	/// <summary>
	/// Builds a row from a console lobby ID through consoleFunctions, using the same keys as the
	/// Steam path. There is no custom-content key, and an empty string is passed instead.
	/// </summary>
	public void ListIndividualMatchConsole(int myMatchID, int i)
	{
		GameObject gameListingInstance = Instantiate(gameListingPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0));
		MenuButtonHelper m = gameListingInstance.GetComponent<MenuButtonHelper>();
		m.myMatchConsoleID = myMatchID;

		string myPort = gc.consoleFunctions.GetLobbyData(myMatchID, "port");
		string myGameName = gc.consoleFunctions.GetLobbyData(myMatchID, "name");
		string myHostName = gc.consoleFunctions.GetLobbyData(myMatchID, "hostName");
		string myMatchPassword = gc.consoleFunctions.GetLobbyData(myMatchID, "password");
		string myCurrentSize = gc.consoleFunctions.GetLobbyData(myMatchID, "curPlayers");
		string myMaxSize = gc.consoleFunctions.GetLobbyData(myMatchID, "maxPlayers");
		string myLevelName = gc.consoleFunctions.GetLobbyData(myMatchID, "levelName");
		if (myLevelName == "0")
		{
			myLevelName = gc.nameDB.GetName("Home", "Interface");
		}
		string myMutators = "-";
		if (gc.consoleFunctions.GetLobbyData(myMatchID, "mutator1") != "")
		{
			myMutators = gc.unlocks.GetChallengeName(gc.consoleFunctions.GetLobbyData(myMatchID, "mutator1"));;
			if (gc.consoleFunctions.GetLobbyData(myMatchID, "mutator2") != "")
			{;
				myMutators += ", " + gc.unlocks.GetChallengeName(gc.consoleFunctions.GetLobbyData(myMatchID, "mutator2"));
				if (gc.consoleFunctions.GetLobbyData(myMatchID, "mutator3") != "")
				{;
					myMutators += "...";
				}
			}
		}
		string myVersionNum = gc.consoleFunctions.GetLobbyData(myMatchID, "version");

		ListIndividualMatch(gameListingInstance, i, myPort, myGameName, myHostName, "",
			myMatchPassword, myCurrentSize, myMaxSize, myLevelName, myMutators, myVersionNum, "");

		try { StartCoroutine(SetGameListingScrolling(true)); }
		catch { Debug.LogError("Error doing list scrolling"); }
	}

	/// <summary>
	/// Overload without a lobby ID. It forwards everything with an empty lobby ID, for the Steam
	/// and console paths.
	/// </summary>
	public void ListIndividualMatch(GameObject gameListingInstance, int i, string myPort, string myGameName, string myHostName, string myHostID, string myPassword, string myCurrentSize, 
		string myMaxSize, string myLevelName, string myMutators, string myVersionNum, string myCustomContent)
	{
        ListIndividualMatch(gameListingInstance, i, myPort, myGameName, myHostName, myHostID, myPassword, myCurrentSize, myMaxSize,
            myLevelName, myMutators, myVersionNum, myCustomContent, "");
	}

    /// <summary>
    /// Parents the row under the browser content, places it by index, fills its texts and stores
    /// the match data on its MenuButtonHelper for use when it is selected.
    /// </summary>
    public void ListIndividualMatch(GameObject gameListingInstance, int i, string myPort, string myGameName, string myHostName, string myHostID, string myPassword, string myCurrentSize, 
		string myMaxSize, string myLevelName, string myMutators, string myVersionNum, string myCustomContent, string myLobbyID)
    {
        RectTransform contentRectTransform = gameBrowserContent.GetComponent<RectTransform>();
        gameListingInstance.transform.SetParent(gameBrowserContent.transform);
        RectTransform listingOwnRectTransform = gameListingInstance.GetComponent<RectTransform>();
        // Scale is forced to one after reparenting. Both anchors go to the top centre, so the y
        // position counts down from the top of the content.
        listingOwnRectTransform.localScale = Vector3.one;
        // Rows are 60 units apart, shifted by matchListingYOffset. Row 2 sits at y = -120 +
        // matchListingYOffset.
        listingOwnRectTransform.localPosition = new Vector2(-20, i * -60 + matchListingYOffset);
		listingOwnRectTransform.anchorMax = new Vector2(0.5f, 1f);
		listingOwnRectTransform.anchorMin = new Vector2(0.5f, 1f);
        gameListingInstance.name = "GameListing" + i;

		matchesGo.Add(gameListingInstance);
		matchHelpers.Add(gameListingInstance.GetComponent<MenuButtonHelper>());

		// The content grows with each row added: after row i it is (i + 1) * 60 + 10 tall, so row
		// 2 gives 190. This keeps the last row inside the scroll area.
		contentRectTransform.sizeDelta = new Vector2(contentRectTransform.rect.width, (i + 1) * 60 + 10);
		
		Text passwordProtectedText = gameListingInstance.transform.Find("PasswordProtected").GetComponent<Text>();
		Text numPlayersText = gameListingInstance.transform.Find("NumPlayers").GetComponent<Text>();
		Text gameNameText = gameListingInstance.transform.Find("GameName").GetComponent<Text>();
		Text hostNameText = gameListingInstance.transform.Find("HostName").GetComponent<Text>();
		Text levelNameText = gameListingInstance.transform.Find("LevelName").GetComponent<Text>();
		Text mutatorsText = gameListingInstance.transform.Find("MutatorName").GetComponent<Text>();
		Text versionNumText = gameListingInstance.transform.Find("VersionNum").GetComponent<Text>();

		// Any non-empty password marks the game as protected with the localized yes text.
		if (myPassword != "")
		{
			passwordProtectedText.text = gc.nameDB.GetName("YesButton", "Interface");
		}
		else
		{
			passwordProtectedText.text = gc.nameDB.GetName("NoButton", "Interface");
        }
		
		numPlayersText.text = myCurrentSize + "/" + myMaxSize;
		// Non-console builds pass game and host names through the Crosstales BWF word filter with
		// the configured mask and sources. Console builds show them unchanged.
		if (gc.consoleVersion)
		{
			gameNameText.text = myGameName;
			hostNameText.text = myHostName;
		}
		else
		{
			gameNameText.text = Crosstales.BWF.BWFManager.ReplaceAll(myGameName, gc.bwfMask, gc.bwfSources);
			hostNameText.text = Crosstales.BWF.BWFManager.ReplaceAll(myHostName, gc.bwfMask, gc.bwfSources);
        }
		levelNameText.text = myLevelName;
		mutatorsText.text = myMutators;
		versionNumText.text = myVersionNum;

		gameListingInstance.GetComponent<MenuButtonHelper>().myMatchPassword = myPassword;
		gameListingInstance.GetComponent<MenuButtonHelper>().myMatchVersionNum = myVersionNum;
		gameListingInstance.GetComponent<MenuButtonHelper>().myMatchPort = myPort;
		gameListingInstance.GetComponent<MenuButtonHelper>().myCustomContent = myCustomContent;
        gameListingInstance.GetComponent<MenuButtonHelper>().myLobbyID = myLobbyID;
        // A non-empty host ID is parsed as a ulong. A null or empty one stores 0.
        if (myHostID != "" && myHostID != null)
		{
			gameListingInstance.GetComponent<MenuButtonHelper>().myHostID = ulong.Parse(myHostID);
		}
		else
		{
			gameListingInstance.GetComponent<MenuButtonHelper>().myHostID = 0;
		}
		// On these platforms the filter is applied again after each row is added, so the visible
		// list follows the current filter as it grows.
		if (gc.sessionDataBig.usingSteam || gc.consoleVersion || gc.usingUWP || gc.usingGDK || gc.usingUNetMatchmaking)
		{
			FilterMatches();
		}
	}

    /// <summary>
    /// Shows a generic failure message; failReason is not displayed.
    /// </summary>
    public void ListMatchesFailed(string failReason)
    {
        gameBrowserMessage.text = gc.nameDB.GetName("ListMatchesFailed", "Interface");
    }

    /// <summary>
    /// When doYield is true, waits one frame before reading the game browser scrollbar, then sets
    /// it to 1. The other two coroutines do the same for the campaign and chunk pack browsers.
    /// </summary>
    IEnumerator SetGameListingScrolling(bool doYield)
    {
        if (doYield)
        {
            yield return null;
        }
        curScrollBar = gameBrowser.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        curScrollBar.value = 1;
    }
    IEnumerator SetCampaignListingScrolling(bool doYield)
    {
        if (doYield)
        {
            yield return null;
        }
        curScrollBar = campaignBrowser.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        curScrollBar.value = 1;
    }
    IEnumerator SetChunkPackListingScrolling(bool doYield)
    {
        if (doYield)
        {
            yield return null;
        }
        curScrollBar = chunkPackBrowser.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        curScrollBar.value = 1;
    }

    /// <summary>
    /// Resets the filter reverse state and prevMultFilter, hides the panel and clears hover flags
    /// on its options. Then it moves the selection back to the join button in the multiplayer menu.
    /// </summary>
    public void CloseMultiplayerJoin()
	{
        justFilteredReverse = false;
        prevMultFilter = "None";
        if (multiplayerJoin != null)
		{
			multiplayerJoin.SetActive(false);
			// Only children that carry a MenuButtonHelper have a hover flag to clear, so other
			// children are skipped.
			foreach (Transform option in multiplayerJoinContent.transform)
			{
				if (option.GetComponent<MenuButtonHelper>())
				{
					option.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
				}
			}
		}
        if (multiplayerMenuContent != null)
        {
            curSelected = multiplayerMenuContent.transform.Find("MultiplayerJoinButton").GetComponent<Selectable>();
        }
    }
}
