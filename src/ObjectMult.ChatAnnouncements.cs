/*
 * Turns server-sent announcement codes into colour-tagged chat lines about this object's agent. It
 * also carries out on each client the side effects that some codes bring: challenge and seed
 * changes, the elevator target floor, the PvP flag, quitting to the main menu, and entries in the
 * pause list for the level-end countdown. RpcSendChatAnnouncement branches on its first string. It
 * looks up localized text through gc.nameDB, with the category chosen by the case and often by the
 * int argument. It then hands the line to gc.chatLog.AddChatlogText along with a scroll flag,
 * which is read from the chat scroll bar before anything is added. ShowChatMessage and
 * ShowChatMessagePersonal use the same scroll check for typed chat. DoPauseLevelEndCountdowns
 * undoes, five seconds later, the pause entries that the Twitch-vote waiting cases add to the one
 * list kept on the local player's ObjectMult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Rewired;
using UnityEngine.UI;
using Crosstales.BWF;

public partial class ObjectMult : ObjectMultPlayfield
{
	//Multiplayer Chatlog
	[ClientRpc] //Sent From Server, Received on All Clients
	public void RpcSendChatAnnouncement(string myMessage, string myMessage2, string myMessage3, int myMessage4) // Third input is for if we need an extra message. (like name of an item that was picked up, or name of item that killed player), last one is used to find out what type the third one is.
    {
        // Returns before touching the chat log if its scroll bar references are not set yet. The
        // announcement then only reaches the debug log, and every side effect in the switch below
        // is skipped with it, including challenge changes, elevator levels and quitting to the
        // menu.
        if(gc.chatLog.scrollBar == null || gc.chatLog.scrollBarGo == null)
        {
			Debug.Log("Too Early to send Chat Message " + myMessage);
            return;
        }
		//Check if Chatlog is scrolled away from its resting position, if it is, don't tell the text to automatically scroll to the bottom
		bool readyToScroll = true;
		// A value of 0 counts as the resting position. The check runs before the switch, so the
		// decision reflects the log as it was before this line is added.
		if (gc.chatLog.scrollBar.value != 0 && gc.chatLog.scrollBarGo.activeSelf == true)
		{
			readyToScroll = false;
		}
		//Get Player Chatlog Color For Unique Name
		string nameColor = GetChatPlayerColor(agent.playerColor);
		// In these cases the player being named is not this object's agent, so myMessage3 carries
		// that player's colour index as decimal text. int.Parse throws FormatException on anything
		// that is not a whole number, which ends the handler before any text is shown.
		if(myMessage == "LeftGame" || myMessage == "KickedPlayer2" || myMessage == "BannedPlayer2")
        {
			nameColor = GetChatPlayerColor(int.Parse(myMessage3));
		}
		else if(myMessage == "RevivedAgent")
        {
			nameColor = GetChatPlayerColor(int.Parse(myMessage3));
		}

		// aMessage stays empty only when KickedPlayer or BannedPlayer concern the local player,
		// and that empty string is still passed to AddChatlogText at the end.
		string aMessage = "";
		// Only the Died and KnockedOut cases use toAdd, and each of them assigns it on every
		// branch before reading it.
		string toAdd;
		switch (myMessage)
		{
			// In the Agent variants, myMessage2 is an agent name key looked up in the "Agent"
			// category and myMessage3 is the cause. myMessage4 picks the cause's category: 0 gives
			// Interface, 1 gives Item, and any other value gives Object, so both 2 and -1 end up
			// in Object.
			case "DiedAgent":
				if (myMessage4 == 0) // Agent name
				{
					toAdd = gc.nameDB.GetName(myMessage3, "Interface");
				}
				else if(myMessage4 == 1) // Item name
                {
					toAdd = gc.nameDB.GetName(myMessage3, "Item");
                }
                else // Object name
                {
					toAdd = gc.nameDB.GetName(myMessage3, "Object");
				}
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_DiedAgent", "Interface") + "</color><color=white> " + gc.nameDB.GetName(myMessage2, "Agent") + "</color><color=yellow> " + gc.nameDB.GetName("MultMsg_DiedAgent2", "Interface") +" </color><color=white>" + toAdd + "</color>";
				// The announcement sound plays only when the announcing agent is not the local
				// player, so players do not get a sound for their own events; the same test recurs
				// in most cases below.
				if(agent != gc.playerAgent)
                {
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			// The Player variants insert myMessage2 as it is instead of looking it up, so it must
			// already be displayable text.
			case "DiedPlayer":
				if (myMessage4 == 0) // Agent name
				{
					toAdd = gc.nameDB.GetName(myMessage3, "Interface");
				}
				else if (myMessage4 == 1) // Item name
				{
					toAdd = gc.nameDB.GetName(myMessage3, "Item");
				}
				else // Object name
				{
					toAdd = gc.nameDB.GetName(myMessage3, "Object");
				}
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_DiedPlayer", "Interface") + "</color><color=white> " + myMessage2 + "</color><color=yellow> " + gc.nameDB.GetName("MultMsg_DiedPlayer2", "Interface") + " </color><color=white>" + toAdd + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			// The Other and Self variants name no victim; here the cause key comes from myMessage2
			// instead of myMessage3, and myMessage4 still picks its category.
			case "DiedOther":
				if (myMessage4 == 0) // Agent name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Interface");
				}
				else if (myMessage4 == 1) // Item name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Item");
				}
				else // Object name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Object");
				}
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_DiedOther", "Interface") + "</color><color=white> " + toAdd + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "DiedSelf":
				if (myMessage4 == 0) // Agent name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Interface");
				}
				else if (myMessage4 == 1) // Item name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Item");
				}
				else // Object name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Object");
				}
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_DiedSelf", "Interface") + "</color><color=white> " + toAdd + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			// The knocked-out cases mirror the four died cases above, with the same argument
			// layout and only different text keys.
			case "KnockedOutAgent":
				if (myMessage4 == 0) // Agent name
				{
					toAdd = gc.nameDB.GetName(myMessage3, "Interface");
				}
				else if(myMessage4 == 1) // Item name
                {
					toAdd = gc.nameDB.GetName(myMessage3, "Item");
				}
				else // Object name
				{
					toAdd = gc.nameDB.GetName(myMessage3, "Object");
				}
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_KnockedOutAgent", "Interface") + "</color><color=white> " + gc.nameDB.GetName(myMessage2, "Agent") + "</color><color=yellow> " + gc.nameDB.GetName("MultMsg_KnockedOutAgent2", "Interface") + " </color><color=white>" + toAdd + "</color>";
				if(agent != gc.playerAgent)
                {
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "KnockedOutPlayer":
				if (myMessage4 == 0) // Agent name
				{
					toAdd = gc.nameDB.GetName(myMessage3, "Interface");
				}
				else if (myMessage4 == 1) // Item name
				{
					toAdd = gc.nameDB.GetName(myMessage3, "Item");
				}
				else // Object name
				{
					toAdd = gc.nameDB.GetName(myMessage3, "Object");
				}
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_KnockedOutPlayer", "Interface") + "</color><color=white> " + myMessage2 + "</color><color=yellow> " + gc.nameDB.GetName("MultMsg_KnockedOutPlayer2", "Interface") + " </color><color=white>" + toAdd + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "KnockedOutOther":
				if (myMessage4 == 0) // Agent name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Interface");
				}
				else if (myMessage4 == 1) // Item name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Item");
				}
				else // Object name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Object");
				}
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_KnockedOutOther", "Interface") + "</color><color=white> " + toAdd + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "KnockedOutSelf":
				if (myMessage4 == 0) // Agent name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Interface");
				}
				else if (myMessage4 == 1) // Item name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Item");
				}
				else // Object name
				{
					toAdd = gc.nameDB.GetName(myMessage2, "Object");
				}
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_KnockedOutSelf", "Interface") + "</color><color=white> " + toAdd + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			// Suicided shows no player name and plays no sound.
			case "Suicided":
				aMessage = "<color=yellow>* " + gc.nameDB.GetName("MultMsg_Suicided", "Interface") + "</color>";
				break;
			// The order is reversed here: myMessage2 comes first, coloured by the index parsed
			// from myMessage3 above, and this agent's ID follows in white.
			case "RevivedAgent":
				aMessage = "<color=" + nameColor + ">" + myMessage2 + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_RevivedAgent", "Interface") + "</color><color=white> " + agent.playerUniqueID + "</color>";
				if(agent != gc.playerAgent)
                {
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			// No sound is played for accepted quests.
			case "AcceptedQuest":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_AcceptedQuest", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(myMessage2, "Interface") + "\"</color>";
				break;
			case "CompletedQuest":
				// The shared-reward wording is used only when multiplayerMode is on and the reward
				// key is exactly "Nugget"; otherwise the standard wording is used. In both
				// branches myMessage4 is a count that is appended only above 1, so 3 adds " (3)"
				// and 1 adds nothing.
				if(gc.multiplayerMode == true && myMessage3 == "Nugget")
                {
					aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_CompletedQuest", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(myMessage2, "Interface") + "\"</color><color=yellow> " + gc.nameDB.GetName("MultMsg_CompletedQuest2Everyone", "Interface") +" </color><color=white>" + gc.nameDB.GetName(myMessage3, "Item") + "</color>";
					if (myMessage4 > 1)
					{
						aMessage += " (" + myMessage4 + ")";
					}
				}
				else
                {
					aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_CompletedQuest", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(myMessage2, "Interface") + "\"</color><color=yellow> " + gc.nameDB.GetName("MultMsg_CompletedQuest2", "Interface") + " </color><color=white>" + gc.nameDB.GetName(myMessage3, "Item") + "</color>";
					if (myMessage4 > 1)
					{
						aMessage += " (" + myMessage4 + ")";
					}
				}
				break;
			// FailedQuest shows no player name, and myMessage3 is looked up as Interface text
			// here, not as an Item.
			case "FailedQuest":
				aMessage = "<color=yellow>" + gc.nameDB.GetName("MultMsg_FailedQuest", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(myMessage2, "Interface") + "\" - " + gc.nameDB.GetName(myMessage3, "Interface") + "</color>";
				break;
			case "CompletedBigQuest":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_CompletedBigQuest", "Interface") + "</color>";
				break;
			case "FailedBigQuest":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_FailedBigQuest", "Interface") + "</color>";
				break;
			case "AllQuestsComplete":
				aMessage = "<color=yellow>* " + gc.nameDB.GetName("MultMsg_AllQuestsComplete", "Interface") + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			// In JoinedGame and JoinedLevel, myMessage2 is the displayed name, coloured with this
			// agent's colour rather than a parsed index.
			case "JoinedGame":
				aMessage = "<color=" + nameColor + ">" + myMessage2 + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_JoinedGame", "Interface") + "</color>";
				if(agent != gc.playerAgent)
                {
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "JoinedLevel":
				aMessage = "<color=" + nameColor + ">" + myMessage2 + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_JoinedLevel", "Interface") + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			// Unlike most cases, LeftGame plays the sound on every client. If the parsed colour
			// index matches the local player's, this client treats itself as the one who left and
			// returns to the main menu.
			case "LeftGame":
				aMessage = "<color=" + nameColor + ">" + myMessage2 + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_LeftGame", "Interface") + "</color>";
				gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				if (gc.playerAgent.playerColor == int.Parse(myMessage3))
				{
					Debug.Log("Disconnected, but not really?");
                    // The quit is skipped while gc.loadLevel.restartingGame is set, so a restart
                    // in progress is not turned into a disconnect.
                    if (!gc.loadLevel.restartingGame)
                    {
						gc.loadLevel.QuitToMainMenu("Disconnected"); //Your Connection was Lost, but everyone else is fine. That's all I (The server) know. Exiting Game.
					}
				}
				break;
			case "SelectedCharacter":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_SelectedCharacter", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(myMessage2, "Agent") + "\"</color>";
				// The test runs on the whole assembled line, so "E_" anywhere in it also triggers
				// the rebuild, even inside the player ID. The rebuilt line shows myMessage2 as it
				// is.
				if(aMessage.Contains("E_") == true) // Make Sure it doesn't use the E_ Name for your character
                {
					aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_SelectedCharacter", "Interface") + "</color><color=white> \"" + myMessage2 + "\"</color>";
				}
				if (agent != gc.playerAgent)
                {
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "SelectedCharacterCustom":
				// Custom characters are shown by their raw name, with no lookup.
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_SelectedCharacter", "Interface") + "</color><color=white> \"" + myMessage2 + "\"</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "DeselectedCharacter":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_DeselectedCharacter", "Interface") + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
                // Only the server resets exceededPoints on the agent's custom character data, when
                // that data exists, and then starts ExceedCheckLate.
                if (gc.serverPlayer)
                {
					if(agent.customCharacterData != null)
					{
						agent.customCharacterData.exceededPoints = false;
					}
					StartCoroutine(ExceedCheckLate());
				}
				break;
			case "WantsToGo":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_WantsToGo", "Interface") + "</color>";
				// An empty myMessage2 gives the bare line. Otherwise the label key is myMessage2
				// plus "Name", so "Floor3" is looked up as "Floor3Name".
				if (myMessage2 != "")
				{
					aMessage += " (" + gc.nameDB.GetName(myMessage2 + "Name", "Interface") + ")";
					if (gc.serverPlayer)
					{
						// The server maps the chosen floor to elevatorLevel, and the QuickGame
						// challenge shortens the mapping. Floor1 gives 1 either way, Floor2 gives
						// 3 or else 4, Floor3 gives 5 or else 7, Floor4 gives 7 or else 10, and
						// Floor5 gives 9 or else 13. Any other value leaves elevatorLevel
						// unchanged.
						bool quickGame = gc.challenges.Contains("QuickGame");
                        switch (myMessage2)
                        {   //ALSO CHANGE IN ELEVATOR SCRIPT
							case "Floor1":
								gc.sessionDataBig.elevatorLevel = 1;
								break;
							case "Floor2":
                                if (quickGame)
                                {
									gc.sessionDataBig.elevatorLevel = 3;
								}
								else
                                {
									gc.sessionDataBig.elevatorLevel = 4;
								}
								break;
							case "Floor3":
								if (quickGame)
								{
									gc.sessionDataBig.elevatorLevel = 5;
								}
								else
                                {
									gc.sessionDataBig.elevatorLevel = 7;
								}
								break;
							case "Floor4":
								if (quickGame)
								{
									gc.sessionDataBig.elevatorLevel = 7;
								}
								else
								{
									gc.sessionDataBig.elevatorLevel = 10;
								}
								break;
							case "Floor5":
								if (quickGame)
								{
									gc.sessionDataBig.elevatorLevel = 9;
								}
								else
                                {
									gc.sessionDataBig.elevatorLevel = 13;
								}
								break;
						}
					}
				}
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "NeedsMoreTime":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_NeedsMoreTime", "Interface") + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "FinishedLevel":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_FinishedLevel", "Interface") + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "LevelUp":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_LevelUp", "Interface") + "</color><color=white> " + myMessage2 + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "ReadyForNextLevel":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_ReadyForNextLevel", "Interface") + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			case "ChoseTrait":
				// The trait name is looked up in the "StatusEffect" category.
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_ChoseTrait", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName(myMessage2, "StatusEffect") + "\" </color><color=yellow>" + gc.nameDB.GetName("MultMsg_ChoseTrait2", "Interface") + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				// Five seconds later this agent is dropped from the pause list it may have joined
				// in WaitingForTwitchVoteTraits.
				StartCoroutine(DoPauseLevelEndCountdowns());
				break;
			case "KickedPlayer":
				// When the kicked agent is the local player, this client quits with "Kicked" and
				// adds no text of its own; other clients show the line.
				if(agent == gc.playerAgent)
                {
					gc.loadLevel.QuitToMainMenu("Kicked"); //You Were kicked
				}
				else
                {
					aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_KickedPlayer", "Interface") + "</color>";
					if (agent != gc.playerAgent)
					{
						gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
					}
				}
				break;
			case "KickedPlayer2":
				// KickedPlayer2 and BannedPlayer2 follow the LeftGame layout: myMessage2 is the
				// name and myMessage3 is the colour index. A match with the local player's colour
				// quits with "Disconnected" unless a restart is under way.
				aMessage = "<color=" + nameColor + ">" + myMessage2 + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_KickedPlayer", "Interface") + "</color>";
				gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				if (gc.playerAgent.playerColor == int.Parse(myMessage3))
				{
                    if (!gc.loadLevel.restartingGame)
                    {
						gc.loadLevel.QuitToMainMenu("Disconnected"); //Your Connection was Lost, but everyone else is fine. That's all I (The server) know. Exiting Game.
					}
				}
				break;
			case "BannedPlayer":
				// This follows the same split as KickedPlayer, but the local player quits with
				// "Banned".
				if (agent == gc.playerAgent)
				{
					gc.loadLevel.QuitToMainMenu("Banned"); //You Were Banned
				}
				else
				{
					aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_BannedPlayer", "Interface") + "</color>";
					if (agent != gc.playerAgent)
					{
						gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
					}
				}
				break;
			case "BannedPlayer2":
				aMessage = "<color=" + nameColor + ">" + myMessage2 + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_BannedPlayer", "Interface") + "</color>";
				gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				if (gc.playerAgent.playerColor == int.Parse(myMessage3))
				{
                    if (!gc.loadLevel.restartingGame)
                    {
						gc.loadLevel.QuitToMainMenu("Disconnected"); //Your Connection was Lost, but everyone else is fine. That's all I (The server) know. Exiting Game.
					}
				}
				break;
			case "ChangedPVPMode":
				// The mode is shown by looking up myMessage2 as Interface text.
				aMessage = "<color=yellow>* " + gc.nameDB.GetName("MultMsg_ChangedPVPMode", "Interface") + ": " + gc.nameDB.GetName(myMessage2, "Interface") + "</color>";
				// Only clients apply the flag, and the server keeps its own value. Exactly "Off"
				// sets pvp to false, and any other string sets it to true.
				if(gc.serverPlayer == false)
                {
					if(myMessage2 == "Off")
                    {
						gc.pvp = false;
					}
                    else
                    {
						gc.pvp = true;
					}
                }
				break;
			case "AddedChallenge":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_AddedChallenge", "Interface") + "</color><color=white> \"" + gc.unlocks.GetChallengeName(myMessage2) + "\"</color>";
				// The line is always shown, but the lists change only if the challenge is missing,
				// so a repeated announcement does not add it twice. challenges and
				// originalChallenges are always updated together and then stored back on
				// sessionDataBig.
				if (gc.challenges.Contains(myMessage2) == false)
				{
					gc.challenges.Add(myMessage2);
					gc.originalChallenges.Add(myMessage2);
					gc.sessionDataBig.challenges = gc.challenges;
					gc.sessionDataBig.originalChallenges = gc.originalChallenges;
					gc.SetDailyRunText();
					gc.mainGUI.scrollingMenuScript.UpdateOtherVisibleMenus("Challenges");

                    if (myMessage2 == "SuperSpecialCharacters")
                    {
                        if (!gc.serverPlayer)
                        {
							//Also update available characters for if player is not the server.
							try
							{
                                gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
                            } catch
                            {

                            }
						}
					}
				}
				break;
			case "RemovedChallenge":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_RemovedChallenge", "Interface") + "</color><color=white> \"" + gc.unlocks.GetChallengeName(myMessage2) + "\"</color>";
				// Nothing changes if the challenge is not present, but the line is still shown.
				if (gc.challenges.Contains(myMessage2))
				{
					gc.challenges.Remove(myMessage2);
					gc.originalChallenges.Remove(myMessage2);
					gc.sessionDataBig.challenges = gc.challenges;
					gc.sessionDataBig.originalChallenges = gc.originalChallenges;
					gc.SetDailyRunText();
					gc.mainGUI.scrollingMenuScript.UpdateOtherVisibleMenus("Challenges");
					if (myMessage2 == "SuperSpecialCharacters")
					{
						if (!gc.serverPlayer)
						{
							//Also update available characters for if player is not the server.
							try
							{
								gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
							}
							catch
							{

							}
						}
					}
				}
				break;
			case "ClearedAllChallenges":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_ClearedAllChallenges", "Interface") + "</color>";
				// Both lists are emptied without checking what they held.
				gc.challenges.Clear();
				gc.originalChallenges.Clear();
				gc.sessionDataBig.challenges = gc.challenges;
				gc.sessionDataBig.originalChallenges = gc.originalChallenges;
				gc.SetDailyRunText();
				gc.mainGUI.scrollingMenuScript.UpdateOtherVisibleMenus("Challenges");

				// Clients refresh the super-special characters here on every clear, not only for
				// SuperSpecialCharacters, since that challenge may have been among those cleared.
				if (!gc.serverPlayer)
				{
					//Also update available characters for if player is not the server.
					try
					{
						gc.mainGUI.characterSelectScript.RefreshSuperSpecials();
					}
					catch
					{

					}
				}
				break;
			case "LoadedNewChallenges":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_LoadedNewChallenges", "Interface") + "</color>";
				break;
			case "AddedSeed":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_AddedSeed", "Interface") + ": </color><color=white>" + myMessage2 + "</color>";
				// Every client stores myMessage2 as the session seed, and RemovedSeed resets it to
				// "".
				gc.sessionDataBig.userSetSeed = myMessage2;
				gc.SetDailyRunText();
				break;
			case "RemovedSeed":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_RemovedSeed", "Interface") + "</color>";
				gc.sessionDataBig.userSetSeed = "";
				gc.SetDailyRunText();
				break;
			case "WaitingForTwitchVoteDisasters":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_WaitingForTwitchVoteDisasters", "Interface") + "</color>";
				// No sound is played here. The agent is added to the list on the local player's
				// ObjectMult, not this instance's, and stays there until ChoseDisaster or
				// ChoseTrait removes it.
				gc.playerAgent.objectMult.pauseEndLevelCountdowns.Add(agent);
				break;
			case "WaitingForTwitchVoteTraits":
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_WaitingForTwitchVoteTraits", "Interface") + "</color>";
				gc.playerAgent.objectMult.pauseEndLevelCountdowns.Add(agent);
				break;
			case "ChoseDisaster":
				// The disaster key is built as "LevelFeeling" + myMessage2 + "_Name", so "X" is
				// looked up as "LevelFeelingXName" with an underscore before Name.
				aMessage = "<color=" + nameColor + ">" + agent.playerUniqueID + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_ChoseDisaster", "Interface") + "</color><color=white> \"" + gc.nameDB.GetName("LevelFeeling" + myMessage2 + "_Name", "Interface") + "\" </color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				StartCoroutine(DoPauseLevelEndCountdowns());
				break;
			case "WonGame":
				// WonGame uses myMessage2 as the displayed name.
				aMessage = "<color=" + nameColor + ">" + myMessage2 + " </color><color=yellow>" + gc.nameDB.GetName("MultMsg_WonGame", "Interface") + "</color>";
				if (agent != gc.playerAgent)
				{
					gc.audioHandler.PlayMust(gc.playerAgent, "ChatAnnouncement");
				}
				break;
			default:
				// Any other code becomes the key "MultMsg_" plus the code, with no sound and a
				// trailing space after the closing tag.
				aMessage = "<color=yellow>" + gc.nameDB.GetName("MultMsg_" + myMessage, "Interface") + "</color> ";
				break;
		}
		//Show Chat Message
		Debug.Log(aMessage);
		// readyToScroll was read before this line was added, so a player who is scrolled up stays
		// where they are.
		gc.chatLog.AddChatlogText(aMessage, readyToScroll);
	}

	//Support Function
	IEnumerator DoPauseLevelEndCountdowns()
	{
		// WaitForSeconds counts scaled game time. The coroutine runs on this ObjectMult, so it
		// ends early and leaves the entry in place if this object is disabled or destroyed first.
		// The removal targets the one list on gc.playerAgent.objectMult, which is where the Twitch
		// cases added the agent.
		yield return new WaitForSeconds(5f);
		gc.playerAgent.objectMult.pauseEndLevelCountdowns.Remove(agent);
	}

	/// <summary>
	/// Unlike RpcSendChatAnnouncement, this does not check scrollBar or scrollBarGo first, so both
	/// must already be set when it is called.
	/// </summary>
	public void ShowChatMessage(string myMessage)
	{
		bool readyToScroll = true;
		if (gc.chatLog.scrollBar.value != 0 && gc.chatLog.scrollBarGo.activeSelf == true)
		{
			readyToScroll = false;
		}
		string nameColor = GetChatPlayerColor(agent.playerColor);
		// Only other players' text is filtered, and only while the session's profanity filter is
		// on; the local player's own text is shown unchanged. The filtered text is used both in
		// the log and in the speech bubble.
		if (agent.localPlayer == false)
		{
			if (gc.sessionDataBig.profanityFilter)
			{
				myMessage = BWFManager.ReplaceAll(myMessage, gc.bwfMask, gc.bwfSources);
			}
		}
		// The chat sound plays for every message, the local player's own included.
		gc.audioHandler.PlayMust(gc.playerAgent, "ChatMessage");
		//Show Chat Message
		string lineToSay = "<color=" + nameColor + ">" + agent.playerUniqueID + "</color> " + myMessage;
		gc.chatLog.AddChatlogText(lineToSay, readyToScroll);
		// The chat log line is added either way, but the agent only speaks the text while the
		// ending is not enabled and its oma reports it ready to enter the level.
		if(gc.ending.enabled == false && agent.oma.notReadyToEnterLevel == false)
        {
			agent.Say(myMessage);
		}
    }
	public void ShowChatMessagePersonal(string myMessage)
	{
		// Adds the text as given, with no name, colour or profanity filtering, but it still plays
		// the chat sound and respects the scroll position.
		bool readyToScroll = true;
		if (gc.chatLog.scrollBar.value != 0 && gc.chatLog.scrollBarGo.activeSelf == true)
		{
			readyToScroll = false;
		}
		gc.audioHandler.PlayMust(gc.playerAgent, "ChatMessage");
		//Show Chat Message
		string lineToSay = myMessage;
		gc.chatLog.AddChatlogText(lineToSay, readyToScroll);
	}
}
