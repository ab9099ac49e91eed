/*
 * Resets a second group of values on the object referenced by oma, separate from the group
 * ObjectMultExtra clears; its network overrides only pass through to the base class.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ObjectMultExtraVars : ObjectMultExtra
{
	/// <summary>
	/// Hides rather than overrides the base RevertAllVars, so it runs only through a reference
	/// typed as ObjectMultExtraVars or a subclass, and it does not clear the base list. levelTheme
	/// alone resets to -1 instead of zero.
	/// </summary>
	public void RevertAllVars()
	{
		this.oma.NetworkgameCode = "";
		this.oma.levelTheme = -1;
		this.oma.NetworkbigQuestObjectCount = 0;
		this.oma.bigQuestObjectCountTotal = 0;
		this.oma.NetworkbigQuestTarget1 = "";
		this.oma.NetworkbigQuestTarget2 = "";
		this.oma.continues = 0;
		this.oma.NetworkoriginalName = "";
		this.oma.hasMayorBadge = false;
		this.oma.secretWerewolf = false;
		this.oma.assassinTarget = false;
		this.oma.assassinTargetExtra = false;
		this.oma.offeredOfficeDrone = false;
		this.oma.cantDoMoreTasks = false;
		this.oma.endingCrowdAgent = 0;
		this.oma.mayorTurnover = 0;
		this.oma.defaultGoalCode = 0;
		this.oma.superSpecialAbility = false;
		this.oma.equippedSpecialAbility = 0;
		this.oma.diminutive = false;
		this.oma.previousDiminutive = false;
		this.oma.shirtless = false;
		this.oma.previousShirtless = false;
		this.oma.pantsless = false;
		this.oma.previousPantsless = false;
	}

	private void UNetVersion()
	{
	}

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
