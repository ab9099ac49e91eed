/*
 * Resets a fixed set of values on the object referenced by oma to zero, false, an empty string or
 * Vector2.zero. Some go through Network-prefixed members and the rest are written straight to
 * fields. The serialization and client-start overrides only pass through to ObjectMult and add no
 * data of their own.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ObjectMultExtra : ObjectMult
{
	public void RevertAllVars()
	{
		this.oma.NetworkrandomSeedLetter = "";
		this.oma.NetworkrandomSeedNum = 0;
		this.oma.clientDifficulty = 0;
		this.oma.curLevel = 0;
		this.oma.curLevelEndless = 0;
		this.oma.levelFeeling = 0;
		this.oma.levelType = 0;
		this.oma.hasTracks = false;
		this.oma.quickGame = false;
		this.oma.NetworkserverVersion = "";
		this.oma.pvp = false;
		this.oma.serverInitiallyFull = false;
		this.oma.notReadyToEnterLevel = false;
		this.oma.finishedLevel = false;
		this.oma.NetworkmultPos = Vector2.zero;
		this.oma.hidden = false;
		this.oma.sittingDir = 0;
		this.oma.didAsk = false;
		this.oma.clockTime = 0;
		this.oma.relPlayer2 = 0;
		this.oma.relPlayer3 = 0;
		this.oma.relPlayer4 = 0;
		this.oma.bodyColor = 0;
		this.oma.NetworkbodyType = "";
		this.oma.legsColor = 0;
		this.oma.eyesType = 0;
		this.oma.eyesColor = 0;
		this.oma.startingHeadPiece = 0;
		this.oma.NetworkrealName = "";
		this.oma.effectsOnSpawn = false;
	}

	private void UNetVersion()
	{
	}

	/// <summary>
	/// Writes nothing beyond ObjectMult's data, so the stream that OnDeserialize reads keeps
	/// exactly the base class layout.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		return base.OnSerialize(writer, forceAll);
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}

	public override void PreStartClient()
	{
		base.PreStartClient();
	}
}
