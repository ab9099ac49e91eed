using UnityEngine;
using UnityEngine.Networking;

[NetworkSettings(channel=1)]
public class ObjectMultUnreliable : NetworkBehaviour {
	GameController gc;
	PlayfieldObject playfieldObject;
	Agent agent;
	ObjectReal objectReal;
	Item item;
	public ObjectMultPlayfield objectMultPlayfield;

	[SyncVar]
	public Vector2 multPos;

	public bool stopSendingPos;

	[SerializeField] float _posLerpRate = 15;//Larger number is faster
	[SerializeField] float _rotLerpRate = 15;
	[SerializeField] float _posThreshold = 0.05f;//Larger number will cause the agents to jitter, but will also result in less packets sent

	[SyncVar] private Vector2 _lastPosition;

	public float sendInterval;

	void Awake(){
		//Get GameObject References
		gc = GameController.gameController;
		playfieldObject = GetComponent<PlayfieldObject>();
		agent = GetComponent<Agent>();
		objectReal = GetComponent<ObjectReal>();
		item = GetComponent<Item>();
		objectMultPlayfield = GetComponent<ObjectMultPlayfield>();

		// This allows at most 16 sends a second. It takes effect through GetNetworkSendInterval,
		// not the attribute.
		sendInterval = 1f/16;
	}

	void Update(){
		//Update the Agent's position for clients who aren't in control of the agent to apply the latest packet they've received until the next packet arrives

		if(!gc.multiplayerMode || objectMultPlayfield.usingNetworkTransform || objectMultPlayfield.usingNetworkTransformMod || (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0)  )  ){
			return; //We don't use or effect this for single player, or usingNetworkTransform, or usingNetworkTransformMod, or if we're running the local or server agent
		}

		// Skipped while knockback or another lerp moves the object, so the two don't fight over
		// the position.
		if(objectMultPlayfield.justGotKnockedBackTimer <= 0 && objectMultPlayfield.lerpingPosition == false){//Don't lerp knockback position, real time it
			InterpolatePosition();
		}
	}

	//All clients send their position, but only the local players position is sent to everyone else

	void FixedUpdate(){
		//Send the Agent's updated position to everyone

		//Any clients who aren't in control can't send moves to everyone else
		if(
			!gc.multiplayerMode || 
			objectMultPlayfield.usingNetworkTransform || 
			objectMultPlayfield.usingNetworkTransformMod || 
			((agent.isPlayer != 0 && !agent.localPlayer) || (!gc.serverPlayer && agent.isPlayer == 0) ) 
		){
			return; //We don't use or effect this for single player, or usingNetworkTransform, or usingNetworkTransformMod, or if we're not running a local agent, or if we're not the server for a non-player agent
		}

		if(IsPositionChanged()){
			CmdSendPosition(transform.position); //Send the position, this method will send it only to the server. The syncVar will then send it to each client
			// Stored locally too, so the next check measures from the value just sent rather than
			// waiting for the SyncVar to return.
			_lastPosition = transform.position;
		}
	}

	void InterpolatePosition(){
		// At 60 fps the factor is 1/60 * 15 = 0.25, covering a quarter of the gap each frame. Lerp
		// clamps at 1 when deltaTime is at least 1/15, snapping.
		transform.position = Vector3.Lerp(transform.position, _lastPosition, Time.deltaTime * _posLerpRate);
	}

	[Command(channel=1)] void CmdSendPosition(Vector3 pos){
		// This runs on the server, where setting the SyncVar pushes it to every client.
		_lastPosition = pos;
	}

	bool IsPositionChanged(){
		return (Vector3.Distance(transform.position, _lastPosition) > _posThreshold);
	}

    public override float GetNetworkSendInterval() {
        return sendInterval;
    }
}
