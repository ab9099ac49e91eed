/*
 * Holds an in-memory table of agent names, one row per agent with nine trimmed text columns.
 * AgentNameDB fills Rows through AddRowGeneric in the order the input arrives. It answers lookups
 * by turning a rowIds value, or its name, into a plain list index. Lookups are only correct when
 * Rows was filled in the same order as the rowIds members. A lookup that fails is logged to the
 * Unity console and returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Serializable so Unity and binary serialization can store the row's public string fields.
	/// </summary>
	[Serializable]
	public class AgentNameDBRow : IGoogle2uRow
	{
		public string	_English;	
		public string	_Translation;	
		public string	_Spanish;	
		public string	_Chinese;	
		public string	_German;	
		public string	_Brazilian;	
		public string	_French;	
		public string	_Russian;	
		public string	_Korean;		

		/// <summary>
		/// The first parameter is not stored; each of the other nine is trimmed, so a null argument
		/// throws a NullReferenceException from Trim.
		/// </summary>
		public AgentNameDBRow( string	__STRING_ID, 
						string	__English, 
						string	__Translation, 
						string	__Spanish, 
						string	__Chinese, 
						string	__German, 
						string	__Brazilian, 
						string	__French, 
						string	__Russian, 
						string	__Korean )
		{
			_English	= __English.Trim();
			_Translation	= __Translation.Trim();
			_Spanish	= __Spanish.Trim();
			_Chinese	= __Chinese.Trim();
			_German	= __German.Trim();
			_Brazilian	= __Brazilian.Trim();
			_French	= __French.Trim();
			_Russian	= __Russian.Trim();
			_Korean	= __Korean.Trim();
		}	

		/// <summary>
		/// Matches the nine fields and the valid indexes 0 to 8 of GetStringDataByIndex.
		/// </summary>
		public int Length { get { return 9; }}

		public string this[int i] {
			get { return GetStringDataByIndex(i); }
		}

		/// <summary>
		/// Maps a column position to its field in declaration order, so index 2 returns _Spanish;
		/// any index outside 0 to 8 falls through the switch and returns an empty string.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string s = String.Empty;
			switch (index)
			{
				case 0: s = _English.ToString(); break;
				case 1: s = _Translation.ToString(); break;
				case 2: s = _Spanish.ToString(); break;
				case 3: s = _Chinese.ToString(); break;
				case 4: s = _German.ToString(); break;
				case 5: s = _Brazilian.ToString(); break;
				case 6: s = _French.ToString(); break;
				case 7: s = _Russian.ToString(); break;
				case 8: s = _Korean.ToString(); break;
			}
			return s;
		}

		/// <summary>
		/// The column name must match the field name exactly, including the leading underscore and
		/// case: "_German" works but "German" returns an empty string.
		/// </summary>
		public string GetStringData(string colID)
		{
			string s = String.Empty;
			switch (colID)
			{
				case "_English": s = _English.ToString(); break;
				case "_Translation": s = _Translation.ToString(); break;
				case "_Spanish": s = _Spanish.ToString(); break;
				case "_Chinese": s = _Chinese.ToString(); break;
				case "_German": s = _German.ToString(); break;
				case "_Brazilian": s = _Brazilian.ToString(); break;
				case "_French": s = _French.ToString(); break;
				case "_Russian": s = _Russian.ToString(); break;
				case "_Korean": s = _Korean.ToString(); break;
			}
			return s;
		}

		/// <summary>
		/// Produces one "{name : value} " pair per column in field order, with a trailing space.
		/// </summary>
		public override string ToString ()
		{
			return string.Empty
			+ "{_English : " + _English.ToString() + "} "
			+ "{_Translation : " + _Translation.ToString() + "} "
			+ "{_Spanish : " + _Spanish.ToString() + "} "
			+ "{_Chinese : " + _Chinese.ToString() + "} "
			+ "{_German : " + _German.ToString() + "} "
			+ "{_Brazilian : " + _Brazilian.ToString() + "} "
			+ "{_French : " + _French.ToString() + "} "
			+ "{_Russian : " + _Russian.ToString() + "} "
			+ "{_Korean : " + _Korean.ToString() + "} ";
		}
	}

	public class AgentNameDB : Google2uComponentBase, IGoogle2uDB
	{
		/// <summary>
		/// Each member's position (Playerr = 0, Actor = 1, and so on up to 117 for testagent) is
		/// used directly as an index into Rows.
		/// </summary>
		public enum rowIds
		{
			Playerr,
			Actor,
			Alien,
			Artist,
			Assassin,
			Athlete,
			Bartender,
			Bouncer,
			Businessman,
			Cannibal,
			Caveman,
			Celebrity,
			Comedian,
			Cop,
			Cop2,
			Cowboy,
			Cultist,
			Doctor,
			DrugDealer,
			Farmer,
			Firefighter,
			Gangbanger,
			GangbangerB,
			Genie,
			Ghost,
			Gorilla,
			Guard,
			Hacker,
			Hobo,
			Hologram,
			Janitor,
			Judge,
			Lawyer,
			Magician,
			Mobster,
			Mortician,
			Musician,
			Necromancer,
			OfficeDrone,
			Pirate,
			Politician,
			Priest,
			Reporter,
			ResistanceLeader,
			Robot,
			Scientist,
			ShapeShifter,
			Shopkeeper,
			Slave,
			FormerSlave,
			SecretAgent,
			Slavemaster,
			Soldier,
			Spy,
			Thief,
			Vampire,
			Vigilante,
			Werewolf,
			WerewolfB,
			Worker,
			Wrestler,
			Zombie,
			Mafia,
			UpperCruster,
			Slave_Chinese,
			FormerSlave_Chinese,
			Slavemaster_Chinese,
			Cop_Chinese,
			Cop2_Chinese,
			Cannibal_Chinese,
			Zombie_Chinese,
			Gangbanger_Chinese,
			GangbangerB_Chinese,
			DrugDealer_Chinese,
			Clerk,
			CopBot,
			Nature,
			Self,
			ButlerBot,
			Mayor,
			Guard2,
			Dealer,
			Gangbanger_N,
			GangbangerB_N,
			RobotPlayer,
			CopBot_Chinese,
			Courier,
			MechEmpty,
			MechFilled,
			MechPilot,
			Demolitionist,
			BlueCollars,
			BusinessOwners,
			Creatures,
			Entertainers,
			Fighters,
			GangbangerType,
			GuardType,
			SlumsAgent,
			ParkAgent,
			ParkHomeAgent,
			UptownHomeAgent,
			CaveAgent,
			DowntownAgent,
			UptownAgent,
			HideoutAgent,
			HideoutAgentIndustrial,
			Hooligans,
			HooligansNoGangbangers,
			LawWorkers,
			LabSpecimens,
			WhiteCollars,
			Kidnapped,
			ArenaBattler,
			PlayerChooses,
			None,
			WallSpawnSometimes,
			testagent		}

		/// <summary>
		/// Lists the same names in the same order as rowIds; reordering one without the other
		/// breaks that match.
		/// </summary>
		public string[] rowNames = new string[] {
		 "Playerr",
		 "Actor",
		 "Alien",
		 "Artist",
		 "Assassin",
		 "Athlete",
		 "Bartender",
		 "Bouncer",
		 "Businessman",
		 "Cannibal",
		 "Caveman",
		 "Celebrity",
		 "Comedian",
		 "Cop",
		 "Cop2",
		 "Cowboy",
		 "Cultist",
		 "Doctor",
		 "DrugDealer",
		 "Farmer",
		 "Firefighter",
		 "Gangbanger",
		 "GangbangerB",
		 "Genie",
		 "Ghost",
		 "Gorilla",
		 "Guard",
		 "Hacker",
		 "Hobo",
		 "Hologram",
		 "Janitor",
		 "Judge",
		 "Lawyer",
		 "Magician",
		 "Mobster",
		 "Mortician",
		 "Musician",
		 "Necromancer",
		 "OfficeDrone",
		 "Pirate",
		 "Politician",
		 "Priest",
		 "Reporter",
		 "ResistanceLeader",
		 "Robot",
		 "Scientist",
		 "ShapeShifter",
		 "Shopkeeper",
		 "Slave",
		 "FormerSlave",
		 "SecretAgent",
		 "Slavemaster",
		 "Soldier",
		 "Spy",
		 "Thief",
		 "Vampire",
		 "Vigilante",
		 "Werewolf",
		 "WerewolfB",
		 "Worker",
		 "Wrestler",
		 "Zombie",
		 "Mafia",
		 "UpperCruster",
		 "Slave_Chinese",
		 "FormerSlave_Chinese",
		 "Slavemaster_Chinese",
		 "Cop_Chinese",
		 "Cop2_Chinese",
		 "Cannibal_Chinese",
		 "Zombie_Chinese",
		 "Gangbanger_Chinese",
		 "GangbangerB_Chinese",
		 "DrugDealer_Chinese",
		 "Clerk",
		 "CopBot",
		 "Nature",
		 "Self",
		 "ButlerBot",
		 "Mayor",
		 "Guard2",
		 "Dealer",
		 "Gangbanger_N",
		 "GangbangerB_N",
		 "RobotPlayer",
		 "CopBot_Chinese",
		 "Courier",
		 "MechEmpty",
		 "MechFilled",
		 "MechPilot",
		 "Demolitionist",
		 "BlueCollars",
		 "BusinessOwners",
		 "Creatures",
		 "Entertainers",
		 "Fighters",
		 "GangbangerType",
		 "GuardType",
		 "SlumsAgent",
		 "ParkAgent",
		 "ParkHomeAgent",
		 "UptownHomeAgent",
		 "CaveAgent",
		 "DowntownAgent",
		 "UptownAgent",
		 "HideoutAgent",
		 "HideoutAgentIndustrial",
		 "Hooligans",
		 "HooligansNoGangbangers",
		 "LawWorkers",
		 "LabSpecimens",
		 "WhiteCollars",
		 "Kidnapped",
		 "ArenaBattler",
		 "PlayerChooses",
		 "None",
		 "WallSpawnSometimes",
		 "testagent"

		};

		/// <summary>
		/// input[0] is the row's string id and input[1] to input[9] are the nine columns, so input
		/// needs at least ten entries or the List indexer throws. Each call appends, so the n-th
		/// added row is found under the n-th rowIds member.
		/// </summary>
		public override void AddRowGeneric( List<String> input )
		{
			this.Rows.Add(new AgentNameDBRow(
				input[0], 
				input[1], 
				input[2], 
				input[3], 
				input[4], 
				input[5], 
				input[6], 
				input[7], 
				input[8], 
				input[9] 
			));	
		}

		public override void Clear()
		{
			this.Rows.Clear();
		}

		public List<AgentNameDBRow> Rows = new List<AgentNameDBRow>();	

		/// <summary>
		/// Enum.Parse is case-sensitive, so "Cop" gives 13 and returns Rows[13], while "cop" is
		/// rejected. Besides an unknown name, the catch also handles a null string and an index
		/// past Rows.Count, because those exceptions derive from ArgumentException; all three are
		/// logged with the same "not a member" message.
		/// </summary>
		public IGoogle2uRow GetGenRow (string in_RowString)
		{
			IGoogle2uRow GIR = null;
			try
			{
				GIR = Rows[((int)Enum.Parse(typeof(rowIds),in_RowString))];
			}
			catch (ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return GIR;
		}

		/// <summary>
		/// The enum is cast straight to an index, so Alien reads Rows[2]. If fewer rows have been
		/// added, the out-of-range error is logged and null is returned.
		/// </summary>
		public IGoogle2uRow GetGenRow (rowIds in_RowID)
		{
			IGoogle2uRow GIR = null;
			try
			{
				GIR = Rows[(int)in_RowID];
			}
			catch (System.ArgumentOutOfRangeException err)
			{
				Debug.LogError(in_RowID + " not found: " + err.Message);
			}
			return GIR;
		}

		/// <summary>
		/// Same lookup as GetGenRow(rowIds), but typed as the concrete row, so callers can read
		/// fields like _French without casting.
		/// </summary>
		public AgentNameDBRow GetRow (rowIds in_RowID)
		{
			AgentNameDBRow ANDBR = null;
			try
			{
				ANDBR = Rows[(int)in_RowID];
			}
			catch (System.ArgumentOutOfRangeException err)
			{
				Debug.LogError(in_RowID + " not found: " + err.Message);
			}
			return ANDBR;
		}

		/// <summary>
		/// Typed counterpart of GetGenRow(string), with the same case-sensitive parsing and the
		/// same logging and null result on failure.
		/// </summary>
		public AgentNameDBRow GetRow (string in_RowString)
		{
			AgentNameDBRow ANDBR = null;
			try
			{
				ANDBR = Rows[((int)Enum.Parse(typeof(rowIds),in_RowString))];
			}
			catch (ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return ANDBR;
		}
		
	}	
}
