/*
 * A thin forwarder: every method passes its arguments unchanged to gc.networkManagerUWP and
 * returns that method's result, so all networking behavior lives there. The public lists and
 * fields hold shared session data such as connections, agents, character choices, ping times and
 * saved match settings. Nothing in this class reads or changes them beyond their initial values.
 */
using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.Networking;
using System.Collections.Generic;

public class NetworkManagerB : MonoBehaviour {
	GameController gc;
	/// <summary>
	/// gc is set here rather than on first use, so no forwarding call may run before Awake, or gc
	/// is null.
	/// </summary>
	void Awake () {
		gc = GameController.gameController;
	}

	public bool matchCreated;
	public bool usingNATTraversal;

	/// <summary>
	/// These lists start empty; whatever code fills them decides their meaning and any link between
	/// their entries.
	/// </summary>
	public List<NetworkConnection> networkConnectionList = new List<NetworkConnection>();
	public List<short> playerControllerIDList = new List<short>();
	public List<Agent> agentList = new List<Agent>();
	public List<Agent> agentListSolid = new List<Agent>();
	public List<bool> colorsAvailable = new List<bool>();
	public List<string> nextCharacter = new List<string>();
	public List<string> currentCharacter = new List<string>();
	public List<bool> nextCharacterSuperSpecial = new List<bool>();
	public List<float> timeSinceLastPing = new List<float>();
	public List<bool> verifiedList = new List<bool>();
	public List<ulong> muteList = new List<ulong>();
	public List<string> disconnectingIDs = new List<string>();
	public List<string> dontDisconnectIDs = new List<string>();

	/// <summary>
	/// CreateMatch and CreateMatchSteam receive their settings as arguments and do not write these
	/// fields.
	/// </summary>
	public string savedMatchName;
	public string savedHostPlayerName;
	public string savedMatchPassword;
	public int savedMatchSize;
	public ulong myLobby;
	public void StopHostingExtra () {
		gc.networkManagerUWP.StopHostingExtra ();
	}
	public void StopClientingExtra () {
		gc.networkManagerUWP.StopClientingExtra ();
	}
	public void DestroyNetworkManager (bool managerIsHost) {
		gc.networkManagerUWP.DestroyNetworkManager (managerIsHost);
	}
	public int FindNumPlayers () {
		return gc.networkManagerUWP.FindNumPlayers ();
	}
	public void StartHost () {
		gc.networkManagerUWP.StartHost ();
	}
	public void StartClient () {
		gc.networkManagerUWP.StartClient ();
	}
	public void StopHost () {
		gc.networkManagerUWP.StopHost ();
	}
	public void StopClient () {
		gc.networkManagerUWP.StopClient ();
	}
	public void JoinMatch (MatchInfoSnapshot match, string xID) {
		gc.networkManagerUWP.JoinMatch (match, xID);
	}
	/// <summary>
	/// Takes a ulong match handle, where JoinMatch takes a MatchInfoSnapshot; both pass xID
	/// through.
	/// </summary>
	public void JoinMatchSteam (ulong matchSteam, string xID) {
		gc.networkManagerUWP.JoinMatchSteam (matchSteam, xID);
	}

	public void SetMatchHost (string newHost, int port, bool https) {
		gc.networkManagerUWP.SetMatchHost (newHost, port, https);
	}
	public bool IsClientConnected () {
		return gc.networkManagerUWP.IsClientConnected ();
	}
	public void ListMatches () {
		gc.networkManagerUWP.ListMatches ();
	}
	public void CreateMatch (string matchName, string hostName, int matchSize, string matchPassword) {
		gc.networkManagerUWP.CreateMatch (matchName, hostName, matchSize, matchPassword);
	}
	public void CreateMatchSteam (string matchName, string hostPlayerName, int matchSize, string matchPassword) {
		gc.networkManagerUWP.CreateMatchSteam (matchName, hostPlayerName, matchSize, matchPassword);
	}
	/// <summary>
	/// The int i is passed through as is; this method does no range check.
	/// </summary>
	public void DisconnectReal (int i) {
		gc.networkManagerUWP.DisconnectReal (i);
	}
	public void DisconnectEveryone () {    
		gc.networkManagerUWP.DisconnectEveryone ();
	}
	/// <summary>
	/// Plain flags with no logic here; the forwarding methods in this class do not touch them.
	/// </summary>
	public bool checkedFacilitator;
	public bool canAddPlayer;
	public bool waitingForClientsToExitLevel;
	public void WaitForClientsToExitLevel () {
		gc.networkManagerUWP.WaitForClientsToExitLevel ();
	}
	public void StartNewLevel () {
		gc.networkManagerUWP.StartNewLevel ();

	}
	public void AddPlayersNewLevel () {
	   gc.networkManagerUWP.AddPlayersNewLevel ();
	}
	/// <summary>
	/// Defaults to false and is not set anywhere in this class.
	/// </summary>
	public bool clientVerified;
}
