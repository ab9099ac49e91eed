/*
 * Client-side senders for UNet commands on the ObjectMult component. Each public CallCmd method
 * follows one pattern: log and stop when no network client is running, call the matching Cmd
 * method directly when this process is also the server, and otherwise serialize a header, the
 * command id, this object's netId and the arguments into a fresh NetworkWriter and pass it to
 * SendCommandInternal on channel 0. The server reads the fields back in the same order to rebuild
 * the call, so argument order here and in the server-side reader must match. The kCmd constants
 * select which command the server dispatches to and are shared with that reader.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public partial class ObjectMult : ObjectMultPlayfield
{
	/// <summary>
	/// Sends a command with no arguments, so the message carries only the two header shorts, the
	/// command id and this object's netId.
	/// </summary>
	public void CallCmdHideGun()
	{
		// NetworkClient.active is false on a process running only as a server, which has no client
		// connection to send through, so the call is logged and dropped rather than run.
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdHideGun called on server.");
			return;
		}
		// On a host the server lives in the same process, so the command runs immediately with no
		// serialization; a remote client has to go through the network path below.
		if (base.isServer)
		{
			this.CmdHideGun();
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		// Zero placeholder for the message size. UNet's send path fills it in once the body is
		// written, so it has to be the first field.
		networkWriter.Write((short)0);
		// 5 is UNet's command message type, which tells the receiving side to treat the rest as a
		// command for a networked object.
		networkWriter.Write((short)5);
		// The command id picks which Cmd method the server invokes. It is written packed, so small
		// ids take fewer bytes.
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdHideGun);
		// The server uses this netId to find its own copy of this object. GetComponent runs on
		// every call rather than being cached.
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// Channel 0 is the first configured channel. UNet's base send refuses with a warning when
		// this object is neither the local player nor owned by this client.
		base.SendCommandInternal(networkWriter, 0, "CmdHideGun");
	}

	/// <summary>
	/// Same pattern as CallCmdHideGun plus one int. The int is cast to uint for packed encoding, so
	/// a small value like 3 costs one byte, and the server's cast back to int restores a negative
	/// value.
	/// </summary>
	public void CallCmdSetStrength(int strengthNum)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetStrength called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetStrength(strengthNum);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetStrength);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// Packed encoding uses one byte for values up to 240 and two for 241 to 2287. For example,
		// 250 takes two bytes.
		networkWriter.WritePackedUInt32((uint)strengthNum);
		base.SendCommandInternal(networkWriter, 0, "CmdSetStrength");
	}

	/// <summary>
	/// Sends the same single int as CallCmdSetStrength, but under its own command id, so the server
	/// dispatches it to CmdSetStrengthBackup instead.
	/// </summary>
	public void CallCmdSetStrengthBackup(int strengthNum)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetStrengthBackup called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetStrengthBackup(strengthNum);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		// Only this id differs from the non-backup sender; the payload layout is identical.
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetStrengthBackup);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)strengthNum);
		base.SendCommandInternal(networkWriter, 0, "CmdSetStrengthBackup");
	}

	/// <summary>
	/// Same layout as the strength senders: header, command id, netId, then one packed int.
	/// </summary>
	public void CallCmdSetAccuracy(int accuracyNum)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetAccuracy called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetAccuracy(accuracyNum);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetAccuracy);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)accuracyNum);
		base.SendCommandInternal(networkWriter, 0, "CmdSetAccuracy");
	}

	/// <summary>
	/// Backup twin of CallCmdSetAccuracy. It has the same payload and a separate command id.
	/// </summary>
	public void CallCmdSetAccuracyBackup(int accuracyNum)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetAccuracyBackup called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetAccuracyBackup(accuracyNum);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetAccuracyBackup);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)accuracyNum);
		base.SendCommandInternal(networkWriter, 0, "CmdSetAccuracyBackup");
	}

	/// <summary>
	/// Same single-int layout, under the endurance command id.
	/// </summary>
	public void CallCmdSetEndurance(int enduranceNum)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetEndurance called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetEndurance(enduranceNum);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetEndurance);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)enduranceNum);
		base.SendCommandInternal(networkWriter, 0, "CmdSetEndurance");
	}

	/// <summary>
	/// Backup twin of CallCmdSetEndurance, differing only in the command id written below.
	/// </summary>
	public void CallCmdSetEnduranceBackup(int enduranceNum)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetEnduranceBackup called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetEnduranceBackup(enduranceNum);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetEnduranceBackup);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)enduranceNum);
		base.SendCommandInternal(networkWriter, 0, "CmdSetEnduranceBackup");
	}

	/// <summary>
	/// Same single-int layout, under the speed command id.
	/// </summary>
	public void CallCmdSetSpeed(int speedNum)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetSpeed called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetSpeed(speedNum);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetSpeed);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)speedNum);
		base.SendCommandInternal(networkWriter, 0, "CmdSetSpeed");
	}

	/// <summary>
	/// Backup twin of CallCmdSetSpeed. The payload is identical and the command id is separate.
	/// </summary>
	public void CallCmdSetSpeedBackup(int speedNum)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetSpeedBackup called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetSpeedBackup(speedNum);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetSpeedBackup);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)speedNum);
		base.SendCommandInternal(networkWriter, 0, "CmdSetSpeedBackup");
	}

	/// <summary>
	/// Writes four fields after the netId in parameter order: health, damager name, final health,
	/// then the extra byte. The server must read them back in exactly this order.
	/// </summary>
	public void CallCmdChangeHealth(int healthNum, string damagerObjectName, int finalHealthNum, byte extraVar)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdChangeHealth called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdChangeHealth(healthNum, damagerObjectName, finalHealthNum, extraVar);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdChangeHealth);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)healthNum);
		// The string goes out length-prefixed, so the reader knows where it ends before reading
		// finalHealthNum.
		networkWriter.Write(damagerObjectName);
		networkWriter.WritePackedUInt32((uint)finalHealthNum);
		// The byte is widened to uint before packing, so 0 to 240 take one byte and 241 to 255
		// take two.
		networkWriter.WritePackedUInt32((uint)extraVar);
		base.SendCommandInternal(networkWriter, 0, "CmdChangeHealth");
	}

	/// <summary>
	/// agentID travels as data after this object's own netId. The message is sent through this
	/// object's identity while carrying another object's id, followed by the remaining fields in
	/// parameter order.
	/// </summary>
	public void CallCmdChangeHealthNPC(NetworkInstanceId agentID, int healthNum, string damagerObjectName, int finalHealthNum, byte extraVar, NetworkInstanceId justHitByID, string deathMethod)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdChangeHealthNPC called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdChangeHealthNPC(agentID, healthNum, damagerObjectName, finalHealthNum, extraVar, justHitByID, deathMethod);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdChangeHealthNPC);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// An id written here is a separate value from the netId above. The receiver has to read
		// both, in this order.
		networkWriter.Write(agentID);
		networkWriter.WritePackedUInt32((uint)healthNum);
		networkWriter.Write(damagerObjectName);
		networkWriter.WritePackedUInt32((uint)finalHealthNum);
		networkWriter.WritePackedUInt32((uint)extraVar);
		// justHitByID and deathMethod come last. A new field has to be added at the same position
		// here and in the reader.
		networkWriter.Write(justHitByID);
		networkWriter.Write(deathMethod);
		base.SendCommandInternal(networkWriter, 0, "CmdChangeHealthNPC");
	}

	/// <summary>
	/// Sends a float, which the writer stores as four raw bytes rather than packed, so fractional
	/// values such as 0.75 arrive unchanged.
	/// </summary>
	public void CallCmdChangePlayerHealthBar(float myHealth)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdChangePlayerHealthBar called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdChangePlayerHealthBar(myHealth);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdChangePlayerHealthBar);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// Unlike the int senders, no cast is applied here; the float overload of Write is chosen.
		networkWriter.Write(myHealth);
		base.SendCommandInternal(networkWriter, 0, "CmdChangePlayerHealthBar");
	}

	/// <summary>
	/// Same single packed-int layout as the stat setters, under the health-max command id.
	/// </summary>
	public void CallCmdChangeHealthMax(int healthMax)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdChangeHealthMax called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdChangeHealthMax(healthMax);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdChangeHealthMax);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)healthMax);
		base.SendCommandInternal(networkWriter, 0, "CmdChangeHealthMax");
	}

	/// <summary>
	/// objectID identifies the target object by id, and damageVal follows as a packed int.
	/// </summary>
	public void CallCmdDamageObject(NetworkInstanceId objectID, int damageVal)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdDamageObject called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdDamageObject(objectID, damageVal);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdDamageObject);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// The target id is written before the damage value, matching the parameter order.
		networkWriter.Write(objectID);
		networkWriter.WritePackedUInt32((uint)damageVal);
		base.SendCommandInternal(networkWriter, 0, "CmdDamageObject");
	}

	/// <summary>
	/// Carries two ids before the damage value: the acting agent, then the target object, both
	/// after this object's netId.
	/// </summary>
	public void CallCmdDamageObjectNPC(NetworkInstanceId agentID, NetworkInstanceId objectID, int damageVal)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdDamageObjectNPC called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdDamageObjectNPC(agentID, objectID, damageVal);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdDamageObjectNPC);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(agentID);
		networkWriter.Write(objectID);
		networkWriter.WritePackedUInt32((uint)damageVal);
		base.SendCommandInternal(networkWriter, 0, "CmdDamageObjectNPC");
	}

	/// <summary>
	/// The target is given by a position instead of an id. A Vector2 is written as two floats,
	/// eight bytes, ahead of the packed damage.
	/// </summary>
	public void CallCmdDamageSimpleObject(Vector2 objectPos, int damageVal)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdDamageSimpleObject called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdDamageSimpleObject(objectPos, damageVal);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdDamageSimpleObject);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(objectPos);
		networkWriter.WritePackedUInt32((uint)damageVal);
		base.SendCommandInternal(networkWriter, 0, "CmdDamageSimpleObject");
	}

	/// <summary>
	/// Sends one string. The writer length-prefixes it, so a name of any length goes through as a
	/// single field.
	/// </summary>
	public void CallCmdAddSpecialAbility(string abilityName)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAddSpecialAbility called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdAddSpecialAbility(abilityName);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAddSpecialAbility);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(abilityName);
		base.SendCommandInternal(networkWriter, 0, "CmdAddSpecialAbility");
	}

	/// <summary>
	/// Same single-string layout, under the add-trait command id.
	/// </summary>
	public void CallCmdAddTrait(string traitName)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAddTrait called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdAddTrait(traitName);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAddTrait);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(traitName);
		base.SendCommandInternal(networkWriter, 0, "CmdAddTrait");
	}

	/// <summary>
	/// Mirror of CallCmdAddTrait, differing only in the command id, so the server picks the removal
	/// handler.
	/// </summary>
	public void CallCmdRemoveTrait(string traitName)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRemoveTrait called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdRemoveTrait(traitName);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRemoveTrait);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(traitName);
		base.SendCommandInternal(networkWriter, 0, "CmdRemoveTrait");
	}

	/// <summary>
	/// Sends an agent id as an argument on top of this object's own netId, so the two may refer to
	/// different objects.
	/// </summary>
	public void CallCmdRetrieveTraits(NetworkInstanceId myAgentID)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRetrieveTraits called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdRetrieveTraits(myAgentID);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRetrieveTraits);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(myAgentID);
		base.SendCommandInternal(networkWriter, 0, "CmdRetrieveTraits");
	}

	/// <summary>
	/// Five arguments follow the netId in parameter order: name, causing agent id, two bools and a
	/// packed time.
	/// </summary>
	public void CallCmdAddStatusEffect(string statusEffectName, NetworkInstanceId causingAgentID, bool showText, bool dontPrevent, int specificTime)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAddStatusEffect called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdAddStatusEffect(statusEffectName, causingAgentID, showText, dontPrevent, specificTime);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAddStatusEffect);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(statusEffectName);
		networkWriter.Write(causingAgentID);
		// Each bool is written as a single byte.
		networkWriter.Write(showText);
		networkWriter.Write(dontPrevent);
		networkWriter.WritePackedUInt32((uint)specificTime);
		base.SendCommandInternal(networkWriter, 0, "CmdAddStatusEffect");
	}

	/// <summary>
	/// The defaults apply only on the calling side and are written into the message as concrete
	/// values. With specificTime -1, the cast gives 4294967295, which packs into five bytes and
	/// reads back as -1.
	/// </summary>
	public void CallCmdAddStatusEffectNPC(NetworkInstanceId agentID, string statusEffectName, NetworkInstanceId causingAgentID, bool showText = true, bool dontPrevent = false, int specificTime = -1)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdAddStatusEffectNPC called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdAddStatusEffectNPC(agentID, statusEffectName, causingAgentID, showText, dontPrevent, specificTime);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAddStatusEffectNPC);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// The target agent id comes first here, which shifts every later field by one compared
		// with CallCmdAddStatusEffect.
		networkWriter.Write(agentID);
		networkWriter.Write(statusEffectName);
		networkWriter.Write(causingAgentID);
		networkWriter.Write(showText);
		networkWriter.Write(dontPrevent);
		networkWriter.WritePackedUInt32((uint)specificTime);
		base.SendCommandInternal(networkWriter, 0, "CmdAddStatusEffectNPC");
	}

	/// <summary>
	/// Sends a name and a bool; the bool takes one byte after the length-prefixed string.
	/// </summary>
	public void CallCmdRemoveStatusEffect(string statusEffectName, bool showText)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdRemoveStatusEffect called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdRemoveStatusEffect(statusEffectName, showText);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdRemoveStatusEffect);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(statusEffectName);
		networkWriter.Write(showText);
		base.SendCommandInternal(networkWriter, 0, "CmdRemoveStatusEffect");
	}

	/// <summary>
	/// Argument-free command; only the header, command id and netId are sent.
	/// </summary>
	public void CallCmdBecomeSuperSpecial()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdBecomeSuperSpecial called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdBecomeSuperSpecial();
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBecomeSuperSpecial);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		base.SendCommandInternal(networkWriter, 0, "CmdBecomeSuperSpecial");
	}

	/// <summary>
	/// Sends one bool. This is a separate command from CmdBecomeSuperSpecial, with its own id.
	/// </summary>
	public void CallCmdSetSuperSpecial(bool isSuperSpecial)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetSuperSpecial called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetSuperSpecial(isSuperSpecial);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetSuperSpecial);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(isSuperSpecial);
		base.SendCommandInternal(networkWriter, 0, "CmdSetSuperSpecial");
	}

	/// <summary>
	/// Argument-free command paired with CallCmdExitBox. Each has its own command id.
	/// </summary>
	public void CallCmdEnterBox()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdEnterBox called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdEnterBox();
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdEnterBox);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		base.SendCommandInternal(networkWriter, 0, "CmdEnterBox");
	}

	/// <summary>
	/// Argument-free counterpart of CallCmdEnterBox.
	/// </summary>
	public void CallCmdExitBox()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdExitBox called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdExitBox();
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdExitBox);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		base.SendCommandInternal(networkWriter, 0, "CmdExitBox");
	}

	/// <summary>
	/// Two Vector3s of three floats each, then two one-byte bools, make 26 bytes of arguments after
	/// the netId.
	/// </summary>
	public void CallCmdTeleport(Vector3 pos, Vector3 oldPos, bool bringOthers, bool enteringBuilding)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdTeleport called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdTeleport(pos, oldPos, bringOthers, enteringBuilding);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdTeleport);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		// The new position is written before the old one, and the reader must take them in that
		// order.
		networkWriter.Write(pos);
		networkWriter.Write(oldPos);
		networkWriter.Write(bringOthers);
		networkWriter.Write(enteringBuilding);
		base.SendCommandInternal(networkWriter, 0, "CmdTeleport");
	}

	/// <summary>
	/// Sends one Vector3 as three floats, twelve bytes.
	/// </summary>
	public void CallCmdTeleportEffects(Vector3 pos)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdTeleportEffects called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdTeleportEffects(pos);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdTeleportEffects);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(pos);
		base.SendCommandInternal(networkWriter, 0, "CmdTeleportEffects");
	}

	/// <summary>
	/// Same single-Vector3 layout as CallCmdTeleportEffects, under its own command id.
	/// </summary>
	public void CallCmdTeleportReturnEffects(Vector3 pos)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdTeleportReturnEffects called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdTeleportReturnEffects(pos);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdTeleportReturnEffects);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(pos);
		base.SendCommandInternal(networkWriter, 0, "CmdTeleportReturnEffects");
	}

	/// <summary>
	/// Sends one packed int under the gib command id, so small values cost one byte.
	/// </summary>
	public void CallCmdGib(int gibType)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdGib called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdGib(gibType);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdGib);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)gibType);
		base.SendCommandInternal(networkWriter, 0, "CmdGib");
	}

	/// <summary>
	/// Argument-free. The disappear variants are told apart on the server only by their command
	/// ids.
	/// </summary>
	public void CallCmdDisappearEndOfLevel()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdDisappearEndOfLevel called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdDisappearEndOfLevel();
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdDisappearEndOfLevel);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		base.SendCommandInternal(networkWriter, 0, "CmdDisappearEndOfLevel");
	}

	/// <summary>
	/// Argument-free disappear variant with its own command id.
	/// </summary>
	public void CallCmdDisappear()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdDisappear called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdDisappear();
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdDisappear);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		base.SendCommandInternal(networkWriter, 0, "CmdDisappear");
	}

	/// <summary>
	/// Another argument-free variant. Its command id alone selects a different server handler.
	/// </summary>
	public void CallCmdDisappearNoDead()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdDisappearNoDead called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdDisappearNoDead();
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdDisappearNoDead);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		base.SendCommandInternal(networkWriter, 0, "CmdDisappearNoDead");
	}

	/// <summary>
	/// Argument-free variant. Its command id is the only payload beyond the netId.
	/// </summary>
	public void CallCmdMechDisappear()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdMechDisappear called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdMechDisappear();
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMechDisappear);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		base.SendCommandInternal(networkWriter, 0, "CmdMechDisappear");
	}

	/// <summary>
	/// Three one-byte bools in parameter order, knockedOut, arrested, resurrect. Swapping any two
	/// would silently swap their meaning on the server.
	/// </summary>
	public void CallCmdSetupDeath(bool knockedOut, bool arrested, bool resurrect)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetupDeath called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetupDeath(knockedOut, arrested, resurrect);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetupDeath);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(knockedOut);
		networkWriter.Write(arrested);
		networkWriter.Write(resurrect);
		base.SendCommandInternal(networkWriter, 0, "CmdSetupDeath");
	}

	/// <summary>
	/// Adds an agent id ahead of the same three bools as CallCmdSetupDeath, so the layout is that
	/// of CallCmdSetupDeath with one id in front.
	/// </summary>
	public void CallCmdSetupDeathNPC(NetworkInstanceId myAgentID, bool knockedOut, bool arrested, bool resurrect)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdSetupDeathNPC called on server.");
			return;
		}
		if (base.isServer)
		{
			this.CmdSetupDeathNPC(myAgentID, knockedOut, arrested, resurrect);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSetupDeathNPC);
		networkWriter.Write(base.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(myAgentID);
		networkWriter.Write(knockedOut);
		networkWriter.Write(arrested);
		networkWriter.Write(resurrect);
		base.SendCommandInternal(networkWriter, 0, "CmdSetupDeathNPC");
	}
}
