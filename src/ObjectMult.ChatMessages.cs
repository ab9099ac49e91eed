/*
 * Handles the chat box and a set of networked game-state messages for a player's object. Text
 * starting with a slash is a local command that only writes into the chat log. Other text and
 * emotes are shown at once on the sender, then passed host-to-clients directly or
 * client-to-server-to-clients, and the Rpc receivers skip the host and the sender so nobody sees a
 * line twice. Kick and ban resolve a target agent and disconnect it through its index in
 * networkManagerB.agentListSolid, while the rest carries host decisions (challenges,
 * relationships, gang and cop-bot flags) to clients and client ownership checks to the server as
 * small ints and network ids. steamFriendList is shared state: a bare "/invite" fills it and a
 * later "/invite N" reads it.
 */
using Steamworks;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Rewired;
using UnityEngine.SceneManagement;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Builds a reply string from the command and writes it to the local chat log; nothing here is
    /// sent to other players. The switch matches whole messages only, while the prefix checks after
    /// it run on every message, so "/kick 2" from the host reaches both KickPlayerNum and
    /// KickPlayer. When no branch sets helpText it stays empty and no line is added.
    /// </summary>
    public void ShowChatCommand(string myMessage)
    {
        // colorStr is only used by the /me branch below, to tint the sender's ID.
        string colorStr = GetChatPlayerColor(agent.playerColor);
        string helpText = "";
        switch (myMessage)
        {
            case "Welcome":
                // Picks a platform-specific welcome text, checking the console flags before the
                // desktop store flags. A console build with none of the three console flags set
                // leaves helpText empty, so no welcome line appears.
                if (gc.consoleVersion)
                {
                    if (gc.switchVersion)
                    {
                        helpText = gc.nameDB.GetName("Chat_Welcome_Switch", "Interface");
                    }
                    else if (gc.xboxVersion)
                    {
                        helpText = string.Concat(gc.nameDB.GetName("Chat_Welcome_Xbox", "Interface"));
                    }
                    else if (gc.ps4Version)
                    {
                        helpText = string.Concat(gc.nameDB.GetName("Chat_Welcome_PS4", "Interface"));
                    }
                }
                else if (gc.usingUWP || gc.usingGDK || gc.usingUWPFake)
                {
                    helpText = gc.nameDB.GetName("Chat_Welcome_UWP", "Interface");
                }
                else
                {
                    helpText = gc.nameDB.GetName("Chat_Welcome", "Interface");
                }
                break;
            case "/help":
                // Each help entry is its own localized string, placed on its own line.
                helpText = gc.nameDB.GetName("Chat_HelpKick", "Interface") + "\n" + gc.nameDB.GetName("Chat_HelpBan", "Interface") + "\n" + gc.nameDB.GetName("Chat_HelpMe", "Interface") + "\n" + gc.nameDB.GetName("Chat_HelpWho", "Interface") + "\n" + gc.nameDB.GetName("Chat_HelpInvite", "Interface");
                break;
            case "/ping":
                // Shows the local player's clientPing value as plain text.
                helpText = gc.playerAgent.clientPing.ToString();
                break;
            case "/who":
                // Lists every player, including the local one, one per line in their chat color.
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    string playerColStr = GetChatPlayerColor(gc.playerAgentList[i].playerColor);
                    if (i > 0)
                    {
                        helpText += "\n";
                    }
                    helpText += "<color=" + playerColStr + ">" + gc.playerAgentList[i].playerUniqueID + "</color>";
                    // The real name is appended in brackets only when it is not null, not empty
                    // and not "E_".
                    if (gc.playerAgentList[i].agentRealName != "E_" && gc.playerAgentList[i].agentRealName != "" && gc.playerAgentList[i].agentRealName != null)
                    {
                        helpText = helpText + " (" + gc.playerAgentList[i].agentRealName + ")";
                    }
                }
                break;
            case "/invite":
                // Invites need a Steam internet session outside the UWP and GDK builds and an
                // initialized steamGog; otherwise "/invite" prints nothing.
                if (gc.sessionDataBig.usingSteam && gc.sessionDataBig.multGameType == "Internet" && !gc.usingUWP && !gc.usingUWPFake && !gc.usingGDK && gc.steamGog.Initialized())
                {
                    if (gc.usingGalaxy)
                    {
                        // With usingGog the overlay dialog handles the invite; with usingGalaxy
                        // but not usingGog, a numbered text list is built instead.
                        if (gc.usingGog)
                        {
                            gc.steamGog.ShowOverlayInviteDialog();
                        }
                        else
                        {
                            // steamFriendList is rebuilt on each bare "/invite" and kept
                            // afterwards, because a later "/invite N" indexes into it. Only
                            // friends whose persona state is not offline are added.
                            steamFriendList.Clear();
                            for (int i = 0; i < SteamFriends.GetFriendCount(EFriendFlags.k_EFriendFlagAll); i++)
                            {
                                CSteamID steamID = SteamFriends.GetFriendByIndex(i, EFriendFlags.k_EFriendFlagAll);
                                if (SteamFriends.GetFriendPersonaState(steamID) != EPersonaState.k_EPersonaStateOffline)
                                {
                                    steamFriendList.Add(steamID);
                                }
                            }
                            for (int j = 0; j < steamFriendList.Count; j++)
                            {
                                string friendName = SteamFriends.GetFriendPersonaName(steamFriendList[j]);
                                // Numbering starts at 1, so the second listed friend shows as "2.
                                // name" and "/invite 2" maps back to index 1.
                                helpText = helpText + (j + 1) + ". " + friendName + " ";
                            }
                            helpText = helpText + "\n* " + gc.nameDB.GetName("WhichPlayerInvite", "Interface");
                        }
                    }
                    else
                    {
                        // Without usingGalaxy the Steam overlay's lobby invite page is opened and
                        // no chat text is produced.
                        SteamFriends.ActivateGameOverlay("LobbyInvite");
                    }
                }
                break;
            case "/kick":
                // Only the host gets the kick list; on a client "/kick" adds nothing.
                if (gc.serverPlayer)
                {
                    helpText += gc.nameDB.GetName("WhichPlayerKick", "Interface");
                    bool kickFound = false;
                    for (int l = 0; l < gc.playerAgentList.Count; l++)
                    {
                        // The local player is left out of the list. kickFound stays false when no
                        // other player is present.
                        if (gc.playerAgentList[l] != agent.gc.playerAgent)
                        {
                            kickFound = true;
                            string kickColorStr = GetChatPlayerColor(gc.playerAgentList[l].playerColor);
                            // A newline goes before every listed entry whose index is above 0,
                            // with indices counted over all players, including the skipped local
                            // one.
                            if (l > 0)
                            {
                                helpText += "\n";
                            }
                            // Each entry shows the player's playerColor number, which is the
                            // number "/kick N" matches in KickPlayerNum.
                            helpText = helpText + "<color=" + kickColorStr + ">" + gc.playerAgentList[l].playerColor + ". " + gc.playerAgentList[l].playerUniqueID + "</color>";
                            if (gc.playerAgentList[l].agentRealName != "E_" && gc.playerAgentList[l].agentRealName != "" && gc.playerAgentList[l].agentRealName != null)
                            {
                                helpText = helpText + " (" + gc.playerAgentList[l].agentRealName + ")";
                            }
                        }
                    }
                    if (!kickFound)
                    {
                        helpText = helpText + "\n" + gc.nameDB.GetName("NoPlayersToKick", "Interface");
                    }
                }
                break;
            // A numbered kick picks the other player whose playerColor equals the number. Only 1
            // to 4 are matched as whole commands.
            case "/kick 1":
                KickPlayerNum(1, false);
                break;
            case "/kick 2":
                KickPlayerNum(2, false);
                break;
            case "/kick 3":
                KickPlayerNum(3, false);
                break;
            case "/kick 4":
                KickPlayerNum(4, false);
                break;
            case "/ban":
                // Same listing as "/kick" but with the ban texts; the number shown is what "/ban
                // N" expects.
                if (gc.serverPlayer)
                {
                    helpText += gc.nameDB.GetName("WhichPlayerBan", "Interface");
                    bool banFound = false;
                    for (int n = 0; n < gc.playerAgentList.Count; n++)
                    {
                        if (gc.playerAgentList[n] != agent.gc.playerAgent)
                        {
                            banFound = true;
                            string banColorStr = GetChatPlayerColor(gc.playerAgentList[n].playerColor);
                            if (n > 0)
                            {
                                helpText += "\n";
                            }
                            helpText = helpText + "<color=" + banColorStr + ">" + gc.playerAgentList[n].playerColor + ". " + gc.playerAgentList[n].playerUniqueID + "</color>";
                            if (gc.playerAgentList[n].agentRealName != "E_" && gc.playerAgentList[n].agentRealName != "" && gc.playerAgentList[n].agentRealName != null)
                            {
                                helpText = helpText + " (" + gc.playerAgentList[n].agentRealName + ")";
                            }
                        }
                    }
                    if (!banFound)
                    {
                        helpText = helpText + "\n" + gc.nameDB.GetName("NoPlayersToBan", "Interface");
                    }
                }
                break;
            // Numbered bans go through the same path as kicks with isBanned true, so the target is
            // also recorded in the ban lists.
            case "/ban 1":
                KickPlayerNum(1, true);
                break;
            case "/ban 2":
                KickPlayerNum(2, true);
                break;
            case "/ban 3":
                KickPlayerNum(3, true);
                break;
            case "/ban 4":
                KickPlayerNum(4, true);
                break;
        }
        // Contains finds "/me " anywhere, but Substring(4) always drops the first four characters.
        // For example, "/me waves" becomes "waves", shown in yellow after the sender's ID and
        // replacing any earlier helpText.
        if (myMessage.Contains("/me "))
        {
            string emoteText = myMessage.Substring(4);
            helpText = "<color=" + colorStr + ">" + agent.playerUniqueID + " </color><color=yellow>" + emoteText + "</color>";
        }
        else if (myMessage.Contains("/kick ") && gc.serverPlayer)
        {
            KickPlayer(myMessage, false);
        }
        else if (myMessage.Contains("/ban ") && gc.serverPlayer)
        {
            KickPlayer(myMessage, true);
        }
        else if (myMessage.Contains("/invite ") && gc.usingGalaxy && !gc.usingGog && !gc.usingUWP && !gc.usingUWPFake && !gc.usingGDK)
        {
            bool inviteSent = false;
            // Names are tried first, over all friends including offline ones, as a
            // case-insensitive substring of the whole message. The first match wins and ends the
            // loop.
            for (int friendIndex = 0; friendIndex < SteamFriends.GetFriendCount(EFriendFlags.k_EFriendFlagAll); friendIndex++)
            {
                string inviteName = SteamFriends.GetFriendPersonaName(SteamFriends.GetFriendByIndex(friendIndex, EFriendFlags.k_EFriendFlagAll));
                if (myMessage.ToLower().Contains(inviteName.ToLower()))
                {
                    CSteamID steamID = SteamFriends.GetFriendByIndex(friendIndex, EFriendFlags.k_EFriendFlagAll);
                    // The connect string sent with the invite is "lobby_" followed by the current
                    // lobby ID.
                    string connectStr = "lobby_" + gc.networkManagerB.myLobby.ToString();
                    SteamFriends.InviteUserToGame(steamID, connectStr);
                    inviteSent = true;
                    Debug.Log("Invite: " + inviteName + " - " + connectStr);
                    helpText = "<color=yellow>" + gc.nameDB.GetName("Invited", "Interface") + " " + inviteName + "</color>";
                    break;
                }
            }
            if (!inviteSent)
            {
                // Falls back to a number. "/invite 3" splits into "/invite" and "3", giving index
                // 2 in steamFriendList. A missing or non-numeric part throws, is caught, and
                // leaves inviteSent false.
                try
                {
                    string[] strArray = myMessage.Split(new string[] { " " }, 2, StringSplitOptions.RemoveEmptyEntries);
                    int index = int.Parse(strArray[1]) - 1;
                    CSteamID cSteamID = CSteamID.Nil;
                    // An index outside steamFriendList, including any index used before a bare
                    // "/invite" has filled it, throws here and leaves cSteamID as Nil.
                    try
                    {
                        cSteamID = steamFriendList[index];
                    }
                    catch
                    {
                    }
                    if (cSteamID != CSteamID.Nil)
                    {
                        string connectStr2 = "lobby_" + gc.networkManagerB.myLobby.ToString();
                        SteamFriends.InviteUserToGame(cSteamID, connectStr2);
                        string invitedName = SteamFriends.GetFriendPersonaName(cSteamID);
                        inviteSent = true;
                        Debug.Log("Invite: " + invitedName + " - " + connectStr2 + " - " + cSteamID);
                        helpText = "<color=yellow>" + gc.nameDB.GetName("Invited", "Interface") + " " + invitedName + "</color>";
                    }
                }
                catch
                {
                }
            }
            // Every failure above ends in one localized "not sent" line rather than an error.
            if (!inviteSent)
            {
                helpText = "<color=yellow>" + gc.nameDB.GetName("InviteNotSent", "Interface") + "</color>";
            }
        }
        if (helpText != "")
        {
            // pushChat becomes false when the chat scroll bar is shown and its value is not 0, and
            // AddChatlogText receives that flag.
            bool pushChat = true;
            if (gc.chatLog.scrollBar.value != 0f && gc.chatLog.scrollBarGo.activeSelf)
            {
                pushChat = false;
            }
            // The command sound plays for the local player whenever a reply line is added.
            gc.audioHandler.PlayMust(gc.playerAgent, "ChatCommand");
            gc.chatLog.AddChatlogText(helpText, pushChat);
        }
    }

    /// <summary>
    /// Entry point for text typed by the local player. Callers must pass a non-empty string,
    /// because reading element 0 of an empty char array throws.
    /// </summary>
    public void SendChatMessage(string myMessage)
    {
        if (gc.usingGDK)
        {
            Debug.Log("SendChatMessage: " + myMessage + " - " + agent + " - " + gc.serverPlayer);
        }
        // Slash text is handled only as a local command and is never broadcast, even when it
        // matches no command.
        if (myMessage.ToCharArray()[0] == '/')
        {
            ShowChatCommand(myMessage);
        }
        else
        {
            // Angle brackets are stripped before display and sending, so player text cannot form
            // rich-text tags like the <color=...> markup the chat log uses.
            myMessage = myMessage.Replace("<", "");
            myMessage = myMessage.Replace(">", "");
            // The sender sees its own line at once. The Rpc receivers skip the local player so the
            // line does not appear twice.
            ShowChatMessage(myMessage);
            if (gc.multiplayerMode)
            {
                // The host broadcasts directly, while a client asks the server, which shows the
                // line and then broadcasts. Both calls go through gc.playerAgent.objectMult, the
                // sender's own object.
                if (gc.serverPlayer)
                {
                    gc.playerAgent.objectMult.CallRpcSendChatMessage(myMessage);
                }
                else
                {
                    gc.playerAgent.objectMult.CallCmdSendChatMessage(myMessage);
                }
            }
        }
    }

    /// <summary>
    /// Runs on the server for a client's message. On GDK builds, display waits on privilege and
    /// mute checks in GdkShowChatMessage. The relay to clients is sent right away either way, so
    /// each receiver does its own filtering.
    /// </summary>
    [Command]
    public void CmdSendChatMessage(string myMessage)
    {
        if (gc.usingGDK)
        {
            Debug.Log("CmdSendChatMessage: " + myMessage + " - " + agent + gc.serverPlayer);
        }
        if (gc.usingGDK)
        {
            StartCoroutine(GdkShowChatMessage(myMessage, false));
        }
        else
        {
            ShowChatMessage(myMessage);
        }
        CallRpcSendChatMessage(myMessage);
    }

    /// <summary>
    /// Runs on every client. The host showed the line on sending or in the Cmd, and the sender
    /// showed it in SendChatMessage, so both are skipped.
    /// </summary>
    [ClientRpc]
    public void RpcSendChatMessage(string myMessage)
    {
        if (gc.usingGDK)
        {
            Debug.Log("RpcSendChatMessage: " + myMessage + " - " + agent + gc.serverPlayer);
        }
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            if (gc.usingGDK)
            {
                StartCoroutine(GdkShowChatMessage(myMessage, false));
            }
            else
            {
                ShowChatMessage(myMessage);
            }
        }
    }

    /// <summary>
    /// Emotes travel as a nameDB key rather than text, and each machine resolves the key through
    /// its own gc.nameDB before showing it.
    /// </summary>
    public void SendChatMessageEmote(string myMessage)
    {
        if (gc.usingGDK)
        {
            Debug.Log("SendChatMessageEmote: " + myMessage + " - " + agent + " - " + gc.serverPlayer);
        }
        ShowChatMessage(gc.nameDB.GetName(myMessage, "Interface"));
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                gc.playerAgent.objectMult.CallRpcSendChatMessageEmote(myMessage);
            }
            else
            {
                gc.playerAgent.objectMult.CallCmdSendChatMessageEmote(myMessage);
            }
        }
    }

    /// <summary>
    /// Server side of an emote. The true flag makes GdkShowChatMessage resolve the key before
    /// showing it.
    /// </summary>
    [Command]
    public void CmdSendChatMessageEmote(string myMessage)
    {
        if (gc.usingGDK)
        {
            Debug.Log("CmdSendChatMessageEmote: " + myMessage + " - " + agent + " - " + gc.serverPlayer);
        }
        if (gc.usingGDK)
        {
            StartCoroutine(GdkShowChatMessage(myMessage, true));
        }
        else
        {
            ShowChatMessage(gc.nameDB.GetName(myMessage, "Interface"));
        }
        CallRpcSendChatMessageEmote(myMessage);
    }

    /// <summary>
    /// Same skip rule as RpcSendChatMessage: the host and the sender have already shown the emote.
    /// </summary>
    [ClientRpc]
    public void RpcSendChatMessageEmote(string myMessage)
    {
        if (gc.usingGDK)
        {
            Debug.Log("RpcSendChatMessageEmote: " + myMessage + " - " + agent + " - " + gc.serverPlayer);
        }
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            if (gc.usingGDK)
            {
                StartCoroutine(GdkShowChatMessage(myMessage, true));
            }
            else
            {
                ShowChatMessage(gc.nameDB.GetName(myMessage, "Interface"));
            }
        }
    }

    /// <summary>
    /// Coroutine that shows a line on GDK builds only after its checks pass. When a check fails,
    /// the message is dropped with no notice. Any non-zero gettingMuteList is waited out frame by
    /// frame before the list is read.
    /// </summary>
    private IEnumerator GdkShowChatMessage(string myMessage, bool emote)
    {
        Debug.Log("GdkShowChatMessage: " + myMessage + " - " + agent + " - " + gc.serverPlayer + " - " + gc.gdkFunctions.gettingCommunicationsPrivilege);
        while (gc.gdkFunctions.gettingMuteList != 0)
        {
            yield return null;
        }

        // Only senders marked gdkPlayer need a communications privilege check. Waiting first keeps
        // checks from overlapping, since each result lands in the shared
        // hasCommunicationsPrivilege field.
        if (agent.gdkPlayer)
        {
            while (gc.gdkFunctions.gettingCommunicationsPrivilege)
            {
                yield return null;
            }

            // Starts the check for the sender's steamID; the loop that follows waits for the
            // result.
            gc.gdkFunctions.CheckCommunicationsPrivilege(agent.steamID);

            Debug.Log("GdkShowChatMessage2: " + myMessage + " - " + agent + " - " + gc.serverPlayer + " - " + gc.gdkFunctions.gettingCommunicationsPrivilege);

            while (gc.gdkFunctions.gettingCommunicationsPrivilege)
            {
                yield return null;
            }

            if (!gc.gdkFunctions.hasCommunicationsPrivilege)
            {
                yield break;
            }

            Debug.Log("hasCommunicationsPrivilege: " + myMessage + " - " + agent + " - " + gc.serverPlayer + " - " + gc.gdkFunctions.gettingCommunicationsPrivilege);
        }

        // A sender already on the cached mute list is dropped without refreshing the list.
        if (gc.networkManagerB.muteList.Contains(agent.steamID))
        {
            yield break;
        }
        while (gc.gdkFunctions.gettingMuteList != 0)
        {
            yield return null;
        }

        // The mute list is fetched again and tested a second time, so a mute missing from the
        // cached list still suppresses the message.
        gc.gdkFunctions.GetMuteList();
        while (gc.gdkFunctions.gettingMuteList != 0)
        {
            yield return null;
        }

        if (!gc.networkManagerB.muteList.Contains(agent.steamID))
        {
            // For emotes the key is resolved through nameDB here, the same as on the non-GDK path.
            if (emote)
            {
                ShowChatMessage(gc.nameDB.GetName(myMessage, "Interface"));
            }
            else
            {
                ShowChatMessage(myMessage);
            }
        }
    }

    /// <summary>
    /// Finds the target whose playerUniqueID appears anywhere in the message, ignoring case. The
    /// loop has no break, so when several IDs match, the one latest in gc.playerAgentList wins. For
    /// example, with "Sam" listed before "Samuel", "/kick samuel" matches both and picks "Samuel".
    /// </summary>
    public void KickPlayer(string myMessage, bool isBanned)
    {
        Agent kickedAgent = null;
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            if (myMessage.ToLower().Contains(gc.playerAgentList[i].playerUniqueID.ToLower()))
            {
                kickedAgent = gc.playerAgentList[i];
            }
        }
        // The local player is never kicked. The flags set below mark the target before its
        // connection is closed.
        if (kickedAgent != null && kickedAgent != gc.playerAgent)
        {
            kickedAgent.clientQuitting = true;
            if (isBanned)
            {
                // agentListSolid and networkConnectionList are read with the same index, so the
                // address comes from the slot that matches the agent. If reading it throws, the
                // search goes on; after a successful read it stops.
                for (int j = 0; j < gc.networkManagerB.agentListSolid.Count; j++)
                {
                    if (gc.networkManagerB.agentListSolid[j] == kickedAgent)
                    {
                        try
                        {
                            if (!gc.sessionDataBig.banList.Contains(gc.networkManagerB.networkConnectionList[j].address))
                            {
                                gc.sessionDataBig.banList.Add(gc.networkManagerB.networkConnectionList[j].address);
                            }
                        }
                        catch
                        {
                            continue;
                        }
                        break;
                    }
                }
                // Besides the address, the unique ID goes into banList and the steamID into
                // banList2, each only once.
                if (!gc.sessionDataBig.banList.Contains(kickedAgent.playerUniqueID))
                {
                    gc.sessionDataBig.banList.Add(kickedAgent.playerUniqueID);
                }
                if (!gc.sessionDataBig.banList2.Contains(kickedAgent.steamID))
                {
                    gc.sessionDataBig.banList2.Add(kickedAgent.steamID);
                }
                kickedAgent.clientBeingBanned = true;
            }
            else
            {
                kickedAgent.clientBeingKicked = true;
            }
            // DisconnectReal takes the agent's index in agentListSolid, not in gc.playerAgentList.
            // If the agent is not in agentListSolid, nothing is disconnected.
            for (int k = 0; k < gc.networkManagerB.agentListSolid.Count; k++)
            {
                if (gc.networkManagerB.agentListSolid[k] == kickedAgent)
                {
                    gc.networkManagerB.DisconnectReal(k);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Chooses the first other player whose playerColor equals myNum, the number shown in the /kick
    /// and /ban lists. For example, "/ban 3" targets the player with playerColor 3, and when nobody
    /// matches nothing happens.
    /// </summary>
    public void KickPlayerNum(int myNum, bool isBanned)
    {
        Agent otherAgent = null;
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            Agent playerAgent = gc.playerAgentList[i];
            if (playerAgent != agent.gc.playerAgent && playerAgent.playerColor == myNum)
            {
                otherAgent = playerAgent;
                break;
            }
        }
        if (otherAgent != null && otherAgent != gc.playerAgent)
        {
            otherAgent.clientQuitting = true;
            // Only the unique ID and steamID are recorded for a ban here; no connection address is
            // added.
            if (isBanned)
            {
                if (!gc.sessionDataBig.banList.Contains(otherAgent.playerUniqueID))
                {
                    gc.sessionDataBig.banList.Add(otherAgent.playerUniqueID);
                }
                if (!gc.sessionDataBig.banList2.Contains(otherAgent.steamID))
                {
                    gc.sessionDataBig.banList2.Add(otherAgent.steamID);
                }
                otherAgent.clientBeingBanned = true;
            }
            else
            {
                otherAgent.clientBeingKicked = true;
            }
            for (int k = 0; k < gc.networkManagerB.agentListSolid.Count; k++)
            {
                if (gc.networkManagerB.agentListSolid[k] == otherAgent)
                {
                    gc.networkManagerB.DisconnectReal(k);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Host side: copies gc.challenges into an array so the Rpc can send the whole list in one
    /// call.
    /// </summary>
    public void LoadedMutators()
    {
        string[] challengesArray = new string[gc.challenges.Count];
        for (int i = 0; i < gc.challenges.Count; i++)
        {
            challengesArray[i] = gc.challenges[i];
        }
        CallRpcLoadedMutators(challengesArray);
    }

    /// <summary>
    /// Clients replace both challenge lists with the host's. The host skips this so its own lists
    /// are not cleared.
    /// </summary>
    [ClientRpc]
    public void RpcLoadedMutators(string[] challengesArray)
    {
        if (!gc.serverPlayer)
        {
            gc.challenges.Clear();
            gc.originalChallenges.Clear();
            for (int i = 0; i < challengesArray.Length; i++)
            {
                gc.challenges.Add(challengesArray[i]);
                gc.originalChallenges.Add(challengesArray[i]);
            }
            gc.sessionDataBig.challenges = gc.challenges;
            gc.sessionDataBig.originalChallenges = gc.originalChallenges;
            gc.SetDailyRunText();
            gc.mainGUI.scrollingMenuScript.UpdateOtherVisibleMenus("Challenges");
            // An exception from RefreshSuperSpecials is swallowed, so the challenge sync above
            // still stands.
            try
            {
                gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Same as the three-argument form with mustSendToClient false, so an unchanged relationship is
    /// not sent again.
    /// </summary>
    public void SetRel(Agent otherAgent, string newRel)
    {
        SetRel(otherAgent, newRel, false);
    }

    public void SetRel(Agent otherAgent, string newRel, bool mustSendToClient)
    {
        // The guard has four parts. First, this is a multiplayer host and the agent is not a
        // dummy. Second, the level is loaded, or both agents are players (playerColor not 0), or
        // either has an employer. Third, either agent is a player, has an employer or a
        // mindControlAgent, or is an object agent while the level was not recently started.
        // Fourth, the relationship differs from the current one, unless mustSendToClient forces
        // it.
        if (gc.multiplayerMode && gc.serverPlayer && !agent.isDummy && (gc.loadComplete || (agent.playerColor != 0 && otherAgent.playerColor != 0) || agent.employer != null || otherAgent.employer != null) && (agent.playerColor != 0 || otherAgent.playerColor != 0 || agent.employer != null || otherAgent.employer != null || agent.mindControlAgent != null || otherAgent.mindControlAgent != null || ((agent.objectAgent || otherAgent.objectAgent) && !gc.loadLevel.recentlyStartedLevel)) && (newRel != agent.relationships.GetRel(otherAgent) || mustSendToClient))
        {
            int relNum = 0;
            // Relationships travel as ints 0 to 6, decoded by GetRelFromInt. A string outside this
            // list leaves relNum at 0, which clients read as "Aligned".
            switch (newRel)
            {
                case "Aligned":
                    relNum = 0;
                    break;
                case "Loyal":
                    relNum = 1;
                    break;
                case "Friendly":
                    relNum = 2;
                    break;
                case "Submissive":
                    relNum = 3;
                    break;
                case "Neutral":
                    relNum = 4;
                    break;
                case "Annoyed":
                    relNum = 5;
                    break;
                case "Hateful":
                    relNum = 6;
                    break;
            }
            // When the other agent's playerColor is above 1, SetRelPlayer is also called with that
            // color and relNum.
            if (otherAgent.playerColor > 1)
            {
                agent.objectMult.SetRelPlayer(otherAgent.playerColor, relNum);
            }
            // The target is sent by objectNetID together with justHitByAgent3, which clients apply
            // while setting the relationship.
            CallRpcSetRel(otherAgent.objectNetID, relNum, agent.justHitByAgent3);
        }
    }

    /// <summary>
    /// Inverse of the mapping in SetRel. Any value outside 0 to 6 becomes "Neutral".
    /// </summary>
    public string GetRelFromInt(int relType)
    {
        switch (relType)
        {
            case 0:
                return "Aligned";
            case 1:
                return "Loyal";
            case 2:
                return "Friendly";
            case 3:
                return "Submissive";
            case 4:
                return "Neutral";
            case 5:
                return "Annoyed";
            case 6:
                return "Hateful";
            default:
                return "Neutral";
        }
    }

    /// <summary>
    /// Clients only. The target agent may not exist on this client yet, so the change is applied
    /// through a coroutine that waits for it.
    /// </summary>
    [ClientRpc]
    public void RpcSetRel(NetworkInstanceId otherAgentID, int relType, bool justHitByAgent3)
    {
        if (!gc.serverPlayer)
        {
            string newRel = GetRelFromInt(relType);
            StartCoroutine(SetRelWhenAgentSpawned(otherAgentID, newRel, justHitByAgent3));
        }
    }

    /// <summary>
    /// Polls for the target object once per frame for up to 5 seconds of summed frame time, and at
    /// least one frame passes before the first check. If the object never appears, the change is
    /// dropped.
    /// </summary>
    private IEnumerator SetRelWhenAgentSpawned(NetworkInstanceId otherAgentID, string newRel, bool justHitByAgent3)
    {
        float timeWaited = 0f;
        GameObject otherAgentGo;
        while (true)
        {
            otherAgentGo = ClientScene.FindLocalObject(otherAgentID);
            timeWaited += Time.deltaTime;
            yield return null;
            if (otherAgentGo != null || timeWaited >= 5f)
            {
                break;
            }
        }
        if (otherAgentGo != null)
        {
            Agent otherAgent = otherAgentGo.GetComponent<Agent>();
            // Once the object is found, waits with no time limit until both agents report
            // didStartReal.
            if (!agent.didStartReal || !otherAgent.didStartReal)
            {
                while (!agent.didStartReal || !otherAgent.didStartReal)
                {
                    yield return null;
                }
            }
            // justHitByAgent3 is set around the SetRel call so that call can read it. Afterwards
            // it is reset to false, whatever its earlier value was.
            if (justHitByAgent3)
            {
                agent.justHitByAgent3 = true;
            }
            agent.relationships.SetRel(otherAgent, newRel, true);
            agent.justHitByAgent3 = false;
        }
    }

    /// <summary>
    /// Logs the check and forwards it to the server, which runs gc.OwnCheckPosition for this agent.
    /// </summary>
    public void OwnCheckPosition(Vector2 myPosition, int strikes)
    {
        Debug.Log("CmdOwnCheckPosition: " + myPosition + " - " + strikes);
        CallCmdOwnCheckPosition(myPosition, strikes);
    }

    [Command]
    public void CmdOwnCheckPosition(Vector2 myPosition, int strikes)
    {
        gc.OwnCheckPosition(agent, myPosition, strikes);
    }

    /// <summary>
    /// Client side of an ownership check. The type string becomes an int 0 to 7, with any other
    /// string giving 0, the empty type. The fire becomes its fireNetID, or -1 when there is none.
    /// </summary>
    public void OwnCheck(GameObject affectedGameObject, string ownCheckType, int strikes, Fire fire)
    {
        int ownCheckNum = 0;
        switch (ownCheckType)
        {
            case "":
                ownCheckNum = 0;
                break;
            case "AgentBody":
                ownCheckNum = 1;
                break;
            case "Door":
                ownCheckNum = 2;
                break;
            case "Fire":
                ownCheckNum = 3;
                break;
            case "Explosion":
                ownCheckNum = 4;
                break;
            case "Security":
                ownCheckNum = 5;
                break;
            case "Agent":
                ownCheckNum = 6;
                break;
            case "Operating":
                ownCheckNum = 7;
                break;
        }
        int fireID = -1;
        if (fire != null)
        {
            fireID = fire.fireNetID;
        }
        Debug.Log("CmdOwnCheck: " + affectedGameObject + " - " + ownCheckType + " - " + strikes + " - " + fireID);
        NetworkInstanceId myNetID = NetworkInstanceId.Invalid;
        // Sprite tags resolve to their playFieldObject's net ID; the other tagged objects use
        // their own component's objectNetID.
        if (affectedGameObject.CompareTag("ObjectRealSprite"))
        {
            myNetID = affectedGameObject.GetComponent<ObjectSprite>().playFieldObject.objectNetID;
        }
        else if (affectedGameObject.CompareTag("ObjectReal"))
        {
            myNetID = affectedGameObject.GetComponent<ObjectReal>().objectNetID;
        }
        else if (affectedGameObject.CompareTag("Item"))
        {
            myNetID = affectedGameObject.GetComponent<Item>().objectNetID;
        }
        else
        {
            // Walls are sent by position and found on the server with tileInfo.IsOverlapping, and
            // this method returns without sending the general command.
            if (affectedGameObject.CompareTag("Wall"))
            {
                CallCmdOwnCheckWall(affectedGameObject.transform.position, ownCheckNum, strikes, fireID);
                return;
            }
            if (affectedGameObject.CompareTag("AgentSprite"))
            {
                myNetID = affectedGameObject.GetComponent<ObjectSprite>().playFieldObject.objectNetID;
            }
            else if (affectedGameObject.CompareTag("Agent"))
            {
                myNetID = affectedGameObject.GetComponent<Agent>().objectNetID;
            }
        }

        // An object with none of these tags is sent as NetworkInstanceId.Invalid.
        CallCmdOwnCheck(myNetID, ownCheckNum, strikes, fireID);
    }

    /// <summary>
    /// Server side: turns the net ID back into an object and hands it to CmdOwnCheck2.
    /// </summary>
    [Command]
    public void CmdOwnCheck(NetworkInstanceId affectedGameObjectID, int ownCheckNum, int strikes, int fireID)
    {
        GameObject go = NetworkServer.FindLocalObject(affectedGameObjectID);
        CmdOwnCheck2(go, ownCheckNum, strikes, fireID);
    }

    [Command]
    public void CmdOwnCheckWall(Vector2 wallPos, int ownCheckNum, int strikes, int fireID)
    {
        GameObject go = gc.tileInfo.IsOverlapping(wallPos, "Wall");
        CmdOwnCheck2(go, ownCheckNum, strikes, fireID);
    }

    /// <summary>
    /// Server-side step shared by both commands; despite its name it is a plain method. A fireID of
    /// -1, or one not found in gc.firesList, gives a null fire.
    /// </summary>
    public void CmdOwnCheck2(GameObject affectedGameObject, int ownCheckNum, int strikes, int fireID)
    {
        Fire fire = null;
        if (fireID != -1)
        {
            for (int i = 0; i < gc.firesList.Count; i++)
            {
                if (gc.firesList[i].fireNetID == fireID)
                {
                    fire = gc.firesList[i];
                    break;
                }
            }
        }
        string ownCheckType = "";
        // Reverses the encoding in OwnCheck; an unknown number gives the empty type.
        switch (ownCheckNum)
        {
            case 0:
                break;
            case 1:
                ownCheckType = "AgentBody";
                break;
            case 2:
                ownCheckType = "Door";
                break;
            case 3:
                ownCheckType = "Fire";
                break;
            case 4:
                ownCheckType = "Explosion";
                break;
            case 5:
                ownCheckType = "Security";
                break;
            case 6:
                ownCheckType = "Agent";
                break;
            case 7:
                ownCheckType = "Operating";
                break;
        }
        // Nothing happens when the object was not found.
        if (affectedGameObject != null)
        {
            gc.OwnCheck(agent, affectedGameObject, ownCheckType, strikes, fire);
        }
    }

    /// <summary>
    /// The coroutine is started on this component, with the slave agent and this agent as its
    /// arguments.
    /// </summary>
    [Command]
    public void CmdOwnCheckSlaveOwners(NetworkInstanceId slaveID)
    {
        GameObject slaveGo = NetworkServer.FindLocalObject(slaveID);
        if (slaveGo != null)
        {
            Agent slaveAgent = slaveGo.GetComponent<Agent>();
            StartCoroutine(slaveAgent.agentInteractions.OwnCheckSlaveOwners(slaveAgent, agent));
        }
    }

    [Command]
    public void CmdFollowerAlert(NetworkInstanceId otherAgentID)
    {
        GameObject otherAgentGo = NetworkServer.FindLocalObject(otherAgentID);
        if (otherAgentGo != null)
        {
            Agent otherAgent = otherAgentGo.GetComponent<Agent>();
            agent.relationships.FollowerAlert(otherAgent);
        }
    }

    [Command]
    public void CmdMindControl(NetworkInstanceId otherAgentID)
    {
        GameObject otherAgentGo = NetworkServer.FindLocalObject(otherAgentID);
        if (otherAgentGo != null)
        {
            otherAgentGo.GetComponent<Agent>().relationships.MindControl(agent);
        }
    }

    [Command]
    public void CmdStopMindControl(NetworkInstanceId otherAgentID)
    {
        GameObject otherAgentGo = NetworkServer.FindLocalObject(otherAgentID);
        if (otherAgentGo != null)
        {
            otherAgentGo.GetComponent<Agent>().relationships.StopMindControl();
        }
    }

    /// <summary>
    /// Clients call StopMindControlLight rather than StopMindControl; the host skips this call.
    /// </summary>
    [ClientRpc]
    public void RpcStopMindControl(NetworkInstanceId otherAgentID)
    {
        if (!gc.serverPlayer)
        {
            GameObject otherAgentGo = ClientScene.FindLocalObject(otherAgentID);
            if (otherAgentGo != null)
            {
                otherAgentGo.GetComponent<Agent>().relationships.StopMindControlLight();
            }
        }
    }

    [Command]
    public void CmdStopAgentsUnderMindControl()
    {
        agent.relationships.StopAgentsUnderMindControl();
    }

    /// <summary>
    /// Sends this agent's gang. Clients set it on this agent and copy it into every player's
    /// gangMugging.
    /// </summary>
    public void SetGangMugging()
    {
        if (gc.multiplayerMode)
        {
            CallRpcSetGangMugging(agent.gang);
        }
    }

    [ClientRpc]
    public void RpcSetGangMugging(int myGang)
    {
        if (!gc.serverPlayer)
        {
            agent.gang = myGang;
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                gc.playerAgentList[i].gangMugging = myGang;
            }
        }
    }

    public void SetGangMuggingOff()
    {
        if (gc.multiplayerMode)
        {
            CallRpcSetGangMuggingOff();
        }
    }

    /// <summary>
    /// On clients, clears gangMugging to 0 on every player.
    /// </summary>
    [ClientRpc]
    public void RpcSetGangMuggingOff()
    {
        if (!gc.serverPlayer)
        {
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                gc.playerAgentList[i].gangMugging = 0;
            }
        }
    }

    public void SetCopBotAccosting()
    {
        if (gc.multiplayerMode)
        {
            CallRpcSetCopBotAccosting();
        }
    }

    /// <summary>
    /// On clients, every player's copBotAccosting is set to this agent's agentID.
    /// </summary>
    [ClientRpc]
    public void RpcSetCopBotAccosting()
    {
        if (!gc.serverPlayer)
        {
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                gc.playerAgentList[i].copBotAccosting = agent.agentID;
            }
        }
    }

    /// <summary>
    /// Sends the off message only in multiplayer mode.
    /// </summary>
    public void SetCopBotAccostingOff()
    {
        if (gc.multiplayerMode)
        {
            CallRpcSetCopBotAccostingOff();
        }
    }
}
