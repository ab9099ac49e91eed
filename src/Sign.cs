/*
 * A readable sign whose text depends on where it was placed and on the current level. SetVars
 * decides whether the sign appears on this level, the server's Start picks a signLocation category
 * and shares custom text through networked fields, and Interact builds the message shown in a
 * big-image popup. Signs in user-created chunks always appear and show their own extraVarString.
 */
using UnityEngine;

public class Sign : ObjectReal
{
	public bool isUserCreated;

	/// <summary>
	/// Kept in the shared ora.objectInt1 slot. Interact reads 0 as level-dependent text, 1 as the
	/// elevator sign and 2 as the investment sign.
	/// </summary>
	public int signLocation
	{
		get
		{
			return ora.objectInt1;
		}
		set
		{
			ora.objectInt1 = value;
		}
	}

	/// <summary>
	/// Reads objectString1 but writes through NetworkobjectString1, and clients read this value in
	/// Interact.
	/// </summary>
	public string signTextOnline
	{
		get
		{
			return ora.objectString1;
		}
		set
		{
			ora.NetworkobjectString1 = value;
		}
	}

	public void SetVars()
	{
		damageThreshold = 15;
		dontSpawn = true;
		// dontSpawn stays true unless the level number and theme form one of the listed pairs, and
		// theme 5 always spawns. QuickGame uses levels 3, 5, 7 and 9 where the normal list uses 4,
		// 7, 10 and 13. Example: level 4 with theme 1 spawns normally but not under QuickGame.
		if (gc.challenges.Contains("QuickGame"))
		{
			if ((gc.sessionDataBig.curLevelEndless == 1 && gc.levelTheme == 0) || (gc.sessionDataBig.curLevelEndless == 2 && gc.levelTheme == 0) || (gc.sessionDataBig.curLevelEndless == 3 && gc.levelTheme == 1) || (gc.sessionDataBig.curLevelEndless == 5 && gc.levelTheme == 2) || (gc.sessionDataBig.curLevelEndless == 7 && gc.levelTheme == 3) || (gc.sessionDataBig.curLevelEndless == 9 && gc.levelTheme == 4) || gc.levelTheme == 5)
			{
				dontSpawn = false;
			}
		}
		else if ((gc.sessionDataBig.curLevelEndless == 1 && gc.levelTheme == 0) || (gc.sessionDataBig.curLevelEndless == 2 && gc.levelTheme == 0) || (gc.sessionDataBig.curLevelEndless == 4 && gc.levelTheme == 1) || (gc.sessionDataBig.curLevelEndless == 7 && gc.levelTheme == 2) || (gc.sessionDataBig.curLevelEndless == 10 && gc.levelTheme == 3) || (gc.sessionDataBig.curLevelEndless == 13 && gc.levelTheme == 4) || gc.levelTheme == 5)
		{
			dontSpawn = false;
		}
		isUserCreated = false;
		// A sign in a user-created chunk appears whatever the level check decided.
		if (startingChunkReal != null && startingChunkReal.userCreated)
		{
			dontSpawn = false;
			isUserCreated = true;
		}
		pickUppable = true;
		customShadow = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		signLocation = 0;
		signTextOnline = "";
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	protected override void Start()
	{
		base.Start();
		if (startingChunkReal != null && startingChunkReal.userCreated)
		{
			isUserCreated = true;
		}
		if (gc.serverPlayer)
		{
			// Only the server sets signLocation. An office sign that is not user-made gets 2,
			// chunk shapes 10 and 11 give 0 and 1, and any other sign keeps its current value.
			if (startingChunkRealDescription == "OfficeBuilding" && !isUserCreated)
			{
				signLocation = 2;
			}
			else if (startingChunkReal != null && startingChunkReal.shape == 10)
			{
				signLocation = 0;
			}
			else if (startingChunkReal != null && startingChunkReal.shape == 11)
			{
				signLocation = 1;
			}
			// Copies the custom text into the networked string, which clients read in Interact.
			if (isUserCreated && extraVarString != "")
			{
				signTextOnline = extraVarString;
			}
			// Signs in shape-11 chunks are scheduled for removal on every level except level 1.
			if (gc.sessionDataBig.curLevelEndless != 1 && startingChunkReal != null && startingChunkReal.shape == 11)
			{
				StartCoroutine(RemoveAtStartOfLevel());
			}
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		string text = "";
		bool flag = gc.challenges.Contains("QuickGame");
		// Text is chosen in this order: the local custom text, then on clients the networked text,
		// then the fixed text for signLocation. A signLocation 0 sign on a level not listed ends
		// up with an empty string.
		if (isUserCreated && extraVarString != "")
		{
			text = extraVarString;
		}
		else if (!gc.serverPlayer && signTextOnline != "")
		{
			text = signTextOnline;
		}
		else if (signLocation == 0)
		{
			if (gc.levelTheme == 5)
			{
				text = gc.nameDB.GetName("Sign_MayorOffice1", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_MayorOffice2", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_MayorOffice3", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_MayorOffice4", "Dialogue");
			}
			else if (gc.sessionDataBig.curLevelEndless == 1)
			{
				text = gc.nameDB.GetName("Sign_StartGame", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_StartGame2", "Dialogue");
			}
			else if (gc.sessionDataBig.curLevelEndless == 2)
			{
				text = gc.nameDB.GetName("Sign_CopRules", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules2", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules3", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules4", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules5", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules6", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules7", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules9", "Dialogue");
			}
			else if ((!flag && gc.sessionDataBig.curLevelEndless == 4) || (flag && gc.sessionDataBig.curLevelEndless == 3))
			{
				text = gc.nameDB.GetName("Sign_Industrial", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Industrial2", "Dialogue");
			}
			else if ((!flag && gc.sessionDataBig.curLevelEndless == 7) || (flag && gc.sessionDataBig.curLevelEndless == 5))
			{
				text = gc.nameDB.GetName("Sign_Park", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Park2", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Park3", "Dialogue");
			}
			else if ((!flag && gc.sessionDataBig.curLevelEndless == 10) || (flag && gc.sessionDataBig.curLevelEndless == 7))
			{
				text = gc.nameDB.GetName("Sign_Downtown", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Downtown2", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Downtown3", "Dialogue");
			}
			else if ((!flag && gc.sessionDataBig.curLevelEndless == 13) || (flag && gc.sessionDataBig.curLevelEndless == 9))
			{
				text = gc.nameDB.GetName("Sign_Uptown", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Uptown2", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Uptown3", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Uptown4", "Dialogue");
			}
		}
		else if (signLocation == 1)
		{
			text = gc.nameDB.GetName("Sign_FirstElevator", "Dialogue");
		}
		else if (signLocation == 2)
		{
			text = gc.nameDB.GetName("Sign_InvestMoney", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_InvestMoney2", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_InvestMoney3", "Dialogue");
		}
		ShowBigImage(text, "", null);
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// One hit of at least 15 (damageThreshold) destroys the sign.
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
