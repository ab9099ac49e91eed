using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Channel 2 matches GetNetworkChannel below. The attribute's 0.1 second interval allows at most
/// ten sends a second.
/// </summary>
[NetworkSettings(channel = 2, sendInterval = .1f)]
public class ObjectMultReliableFragmented : NetworkBehaviour {
	GameController gc;
	PlayfieldObject playfieldObject;
	Agent agent;
	ObjectReal objectReal;
	Item item;

	void Awake() {
		//Get GameObject References
		gc = GameController.gameController;
		playfieldObject = GetComponent<PlayfieldObject>();
		agent = GetComponent<Agent>();
		objectReal = GetComponent<ObjectReal>();
		item = GetComponent<Item>();
	}

	void UNetVersion() {}  //Don't change, Fixes network hooks between versions

	//Network Channel 1
	//Currently this is unreliable unordered channel, and uses that channel to compare positions.

	//Network Channel 2
	//This is a reliable fragmented channel meant to send much larger packets of information using less frequent network data.
	//This is currently not used for anything, but kept available for possible future system changes.

	// Returns which network data channel to use, required by the base class
	public override int GetNetworkChannel() {
		// This must stay equal to the channel set in the NetworkSettings attribute.
		return 2;
	}

	// Serialize is called whenever a new packet is due to be sent from the server
	public override bool OnSerialize(NetworkWriter writer, bool forceAll) {
		// Returning false tells UNet nothing changed, so no packet goes out and OnDeserialize gets
		// nothing to read.
		bool newPacket = false;

		return newPacket;
	}

	// This is called by the client whenever a new packet arrives from the server
	// NOTE: Called any time there is NEW incoming data, with no regard as to WHEN past packets were sent from the server.  (Delivery order is not assured)
	public override void OnDeserialize(NetworkReader reader, bool initialState) {
	}
	
	//Only called when multiplayer client is first loading.   Not called by serverhost
	public override void PreStartClient() {
		//This is reserved for property assignment dependant on information contained within other networking behaviors for the same object.
	}
}
