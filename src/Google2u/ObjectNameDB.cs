/*
 * Holds a table of rows keyed by a fixed list of names, and looks rows up by name or by enum
 * value. Rows arrive one at a time through AddRowGeneric, which appends each one to Rows, so a
 * row's position in the list is the key it answers to. Clear empties the list before a reload.
 * Each member of rowIds has an explicit value equal to the list index it selects, and the string
 * lookups turn a name into that value with Enum.Parse. All four lookups catch the index or parse
 * failure, log it through Unity's Debug.LogError and return null rather than throwing, so callers
 * must check for null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
/// <summary>
/// As a Google2uComponentBase subclass it receives rows through the AddRowGeneric and Clear
/// overrides. The lookups below return either the interface type IGoogle2uRow or the concrete
/// ObjectNameDBRow.
/// </summary>
public class ObjectNameDB : Google2uComponentBase, IGoogle2uDB
{
	/// <summary>
	/// Row keys as strings, listed in the same order as the members of rowIds, so index 0 is
	/// "AmmoDispenser" and the last entry, "testobject", pairs with rowIds.testobject = 351.
	/// </summary>
	public string[] rowNames = 
	{
		"AmmoDispenser", 	"AirConditioner", 	"Altar", 	"Anvil", 	"ArcadeGame", 	"Ash", 	"Barbecue", 	"BarbedWire", 	"Bars", 
		"BarStool", 	"Bathtub", 	"Bed", 	"Beehive", 	"Billboard", 	"Boulder", 	"BulletinBoard", 	"Bush", 	"Cactus", 	"Campfire", 	"CapsuleMachine", 
		"Chair", 	"Chair2", 	"ChessSet", 	"ChestBasic", 	"CloneMachine", 	"Column", 	"Computer", 	"ConveyorBelt", 	"Crate", 	"Crusher", 	"DartTrap", 
		"Door", 	"DoorHard", 	"DoorLocked", 	"DoorHardLocked", 	"DoorNoEntry", 	"DoorArmed", 	"Dresser", 	"Easel", 	"ElectronicsPanel", 	"Elevator", 
		"ElevatorLevelSkip", 	"ExitPoint", 	"ExplodingBarrel", 	"Fan", 	"FileCabinet", 	"FireHydrant", 	"Fireplace", 	"FireSpewer", 	"FishTank", 
		"FlameGrate", 	"FlamingBarrel", 	"Fountain", 	"GasVent", 	"Generator", 	"GrandfatherClock", 	"Gravestone", 	"HotTub", 	"Incinerator", 
		"IndoorLamp", 	"Jukebox", 	"Lamp", 	"Laser", 	"LaserEmitter", 	"Mattress", 	"MeatGrinder", 	"Mine", 	"Piano", 	"PinballTable", 
		"Pipe", 	"Plant", 	"PoolTable", 	"Puddle", 	"RecordPlayer", 	"Refrigerator", 	"Safe", 	"SatelliteDish", 	"Sculpture", 	"Server", 	"Shelf", 
		"Sign", 	"SecurityCam", 	"SlotMachine", 	"Speaker", 	"StartingPoint", 	"Statue", 	"Stove", 	"SwitchBasic", 	"SwitchFloor", 	"Table", 	"TableBig", 
		"Television", 	"Toilet", 	"ToolDrawers", 	"Transmogrifier", 	"TrapDoor", 	"TrashCan", 	"Tree", 	"Turntables", 	"Turret", 	"WaterFountain", 
		"Well", 	"Window", 	"PawnShopMachine", 	"AugmentationBooth", 	"ChallengeSetter", 	"WasteBasket", 	"WineBarrel", 	"WoodBurningStove", 
		"Workbench", 	"BoulderSmall", 	"Generator2", 	"FireballSpitter", 	"SlimeBarrel", 	"SlimePuddle", 	"MineCart", 	"SawBlade", 	"Tube", 	"KillerPlant", 
		"Bench", 	"WaterPump", 	"Train", 	"PoliceBox", 	"PowerBox", 	"PlasticSurgeryMachine", 	"AlarmButton", 	"VendorCart", 	"Manhole", 	"ATMMachine", 
		"Dumpster", 	"Fire", 	"PoliceBox_Chinese", 	"LoadoutMachine", 	"Desk", 	"Podium", 	"Turret2", 	"Apartments", 	"Alley", 	"Arcade", 	"Arena", 	"Armory", 
		"Bank", 	"Bar", 	"Bathroom", 	"Bridge", 	"ButcherShop", 	"Casino", 	"Cave", 	"Church", 	"CityHall", 	"ConstructionSite", 	"Courthouse", 	"Crypt", 
		"Cult", 	"Docks", 	"DrugDen", 	"Factory", 	"Farm", 	"FireStation", 	"Fortress", 	"GarbagePlant", 	"Graveyard", 	"GovernmentBuilding", 	"Gym", 
		"Hideout", 	"Hospital", 	"House", 	"Lab", 	"Library", 	"Mall", 	"Marketplace", 	"MilitaryBase", 	"Motel", 	"MovieTheater", 	"Museum", 	"NightClub", 
		"OfficeBuilding", 	"PoliceStation", 	"Pool", 	"PowerPlant", 	"Prison", 	"ResistanceBase", 	"Restaurant", 	"Shack", 	"Shop", 	"SlaveShop", 	"Stadium", 
		"Tunnel", 	"TVStation", 	"Warehouse", 	"Zoo", 	"Empty", 	"MilitaryOutpost", 	"Greenhouse", 	"Cabin", 	"HedgeMaze", 	"Hotel", 	"DanceClub", 	"IceRink", 
		"CityPark", 	"GunShop", 	"TrainStation", 	"MusicHall", 	"JewelryStore", 	"ChokePoint", 	"HouseUptown", 	"PrivateClub", 	"Bathhouse", 	"Mansion", 
		"GatedCommunity", 	"DeportationCenter", 	"ConfiscationCenter", 	"PoliceOutpost", 	"TargetRange", 	"MayorOffice", 	"GuardPost", 	"DrugDen_Chinese", 
		"PoliceStation_Chinese", 	"Prison_Chinese", 	"Hole", 	"WallsNormal", 	"WallsWeak", 	"WallsStrong", 	"WallsHideout", 	"Border", 	"Glass", 	"Hedge", 
		"Steel", 	"Wood", 	"Rug", 	"Disposal", 	"SpawnerFloor", 	"Normal", 	"MetalFloor", 	"PurpleRug", 	"BlueRug", 	"DarkBlueRug", 	"GreenRug", 	"RedRug", 	"BathroomTile", 	"Checkerboard", 	"Checkerboard2", 	"OfficeFloor", 	"CasinoFloor", 	"HideoutFloor", 	"BankFloor", 	"HospitalFloor", 	"ArmoryFloor", 	"PoliceStationFloor", 	"FactoryFloor", 	"DrugDenFloor", 	"PrisonFloor", 	"CaveFloor", 	"DirtFloor", 	"DanceFloor", 	"Posh", 	"WoodClean", 	"WoodSlats", 	"Canal", 	"CityParkFloor", 	"CleanTiles", 
		"DirtyTiles", 	"DanceFloorRaised", 	"CleanTilesRaised", 	"SmallTiles", 	"ElectronicPlates", 	"SolidPlates", 	"Facility", 	"MetalPlates", 	"Muted", 	"FlamePit", 	"Water", 	"Ice", 	"ArenaFloor", 	"BrickIndoor", 
		"ClearFloor", 	"ClearFloor2", 	"ChestGood", 	"ImportantObject", 	"ImportantObjectNoChests", 	"VendingMachine", 	"EventTriggerFloor", 	"MovieScreen", 	"ExplodingSlimeBarrel", 
		"Grate", 	"Lake", 	"LockdownWall", 	"OilSpill", 	"Tracks", 	"Tracks1", 	"Tracks2", 	"Tracks3", 	"Tracks4", 	"Tracks5", 	"Tracks6", 	"Tracks7", 	"Tracks8", 
		"Tracks9", 	"Empty11", 	"Empty12", 	"Empty22", 	"Empty55", 	"Empty51", 	"Randomized11", 	"Randomized12", 	"Randomized22", 	"Randomized55", "Randomized51", 
		"Generic", 	"MayorHouse", 	"PodiumPark", 	"Pit", 	"BarLight", 	"BarMoodLight", 	"DanceFloorLight", 	"CasinoLight", 	"ShadyInteriorLight", 	"ShadyInteriorLightLevel3", 
		"HomeLightVaried", 	"PrisonLight", 	"ArenaLight", 	"PoliceStationLight", 	"CaveLight", 	"MilitaryOutpostLight", 	"DefaultLight", 	"RedLight", 	"WhiteLight", 	"PinkLight", 
		"PinkWhiteLight", 	"BlueLight", 	"PurpleLight", 	"CyanLight", 	"GreenLight", 	"CyanGreenLight", 	"LabLight", 	"HomeLight", 	"KitchenLight", 	"OfficeLight", 	"HospitalLight", 	"BankLight", 	"GraveyardLight", 	"FarmLight", 	"PoolLight", 	"ZooLight", 	"PrivateClubLight", 	"LightBlueLight", 	"FireStationLight", "ArenaRingLight", 	"LakeLight", 	"MallLight", 	"TVStationLight", 	"testobject"
		};
	
	/// <summary>
	/// Explicit values run from 0 to 351, so casting a member to int gives the index into Rows; for
	/// example (int)rowIds.Door is 31 and selects Rows[31]. A member only reaches its intended row
	/// if rows were added in this same order.
	/// </summary>
	public enum rowIds
	{
		AmmoDispenser=0, 		AirConditioner=1, 		Altar=2, 		Anvil=3, 		ArcadeGame=4, 		Ash=5, 		Barbecue=6, 		BarbedWire=7, 		Bars=8, 
		BarStool=9, 		Bathtub=10, 		Bed=11, 		Beehive=12, 		Billboard=13, 		Boulder=14, 		BulletinBoard=15, 		Bush=16, 		Cactus=17, 		Campfire=18, 		CapsuleMachine=19, 
		Chair=20, 		Chair2=21, 		ChessSet=22, 		ChestBasic=23, 		CloneMachine=24, 		Column=25, 		Computer=26, 		ConveyorBelt=27, 		Crate=28, 		Crusher=29, 		DartTrap=30, 
		Door=31, 		DoorHard=32, 		DoorLocked=33, 		DoorHardLocked=34, 		DoorNoEntry=35, 		DoorArmed=36, 		Dresser=37, 		Easel=38, 		ElectronicsPanel=39, 		Elevator=40, 
		ElevatorLevelSkip=41, 		ExitPoint=42, 		ExplodingBarrel=43, 		Fan=44, 		FileCabinet=45, 		FireHydrant=46, 		Fireplace=47, 		FireSpewer=48, 		FishTank=49, 
		FlameGrate=50, 		FlamingBarrel=51, 		Fountain=52, 		GasVent=53, 		Generator=54, 		GrandfatherClock=55, 		Gravestone=56, 		HotTub=57, 		Incinerator=58, 
		IndoorLamp=59, 		Jukebox=60, 		Lamp=61, 		Laser=62, 		LaserEmitter=63, 		Mattress=64, 		MeatGrinder=65, 		Mine=66, 		Piano=67, 		PinballTable=68, 
		Pipe=69, 		Plant=70, 		PoolTable=71, 		Puddle=72, 		RecordPlayer=73, 		Refrigerator=74, 		Safe=75, 		SatelliteDish=76, 		Sculpture=77, 		Server=78, 		Shelf=79, 
		Sign=80, 		SecurityCam=81, 		SlotMachine=82, 		Speaker=83, 		StartingPoint=84, 		Statue=85, 		Stove=86, 		SwitchBasic=87, 		SwitchFloor=88, 		Table=89, 		TableBig=90, 
		Television=91, 		Toilet=92, 		ToolDrawers=93, 		Transmogrifier=94, 		TrapDoor=95, 		TrashCan=96, 		Tree=97, 		Turntables=98, 		Turret=99, 		WaterFountain=100, 
		Well=101, 		Window=102, 		PawnShopMachine=103, 		AugmentationBooth=104, 		ChallengeSetter=105, 		WasteBasket=106, 		WineBarrel=107, 		WoodBurningStove=108, 
		Workbench=109, 		BoulderSmall=110, 		Generator2=111, 		FireballSpitter=112, 		SlimeBarrel=113, 		SlimePuddle=114, 		MineCart=115, 		SawBlade=116, 		Tube=117, 		KillerPlant=118, 
		Bench=119, 		WaterPump=120, 		Train=121, 		PoliceBox=122, 		PowerBox=123, 		PlasticSurgeryMachine=124, 		AlarmButton=125, 		VendorCart=126, 		Manhole=127, 		ATMMachine=128, 
		Dumpster=129, 		Fire=130, 		PoliceBox_Chinese=131, 		LoadoutMachine=132, 		Desk=133, 		Podium=134, 		Turret2=135, 		Apartments=136, 		Alley=137, 		Arcade=138, 		Arena=139, 		Armory=140, 
		Bank=141, 		Bar=142, 		Bathroom=143, 		Bridge=144, 		ButcherShop=145, 		Casino=146, 		Cave=147, 		Church=148, 		CityHall=149, 		ConstructionSite=150, 		Courthouse=151, 		Crypt=152, 
		Cult=153, 		Docks=154, 		DrugDen=155, 		Factory=156, 		Farm=157, 		FireStation=158, 		Fortress=159, 		GarbagePlant=160, 		Graveyard=161, 		GovernmentBuilding=162, 		Gym=163, 
		Hideout=164, 		Hospital=165, 		House=166, 		Lab=167, 		Library=168, 		Mall=169, 		Marketplace=170, 		MilitaryBase=171, 		Motel=172, 		MovieTheater=173, 		Museum=174, 		NightClub=175, 
		OfficeBuilding=176, 		PoliceStation=177, 		Pool=178, 		PowerPlant=179, 		Prison=180, 		ResistanceBase=181, 		Restaurant=182, 		Shack=183, 		Shop=184, 		SlaveShop=185, 		Stadium=186, 
		Tunnel=187, 		TVStation=188, 		Warehouse=189, 		Zoo=190, 		Empty=191, 		MilitaryOutpost=192, 		Greenhouse=193, 		Cabin=194, 		HedgeMaze=195, 		Hotel=196, 		DanceClub=197, 		IceRink=198, 
		CityPark=199, 		GunShop=200, 		TrainStation=201, 		MusicHall=202, 		JewelryStore=203, 		ChokePoint=204, 		HouseUptown=205, 		PrivateClub=206, 		Bathhouse=207, 		Mansion=208, 
		GatedCommunity=209, 		DeportationCenter=210, 		ConfiscationCenter=211, 		PoliceOutpost=212, 		TargetRange=213, 		MayorOffice=214, 		GuardPost=215, 		DrugDen_Chinese=216, 
		PoliceStation_Chinese=217, 		Prison_Chinese=218, 		Hole=219, 		WallsNormal=220, 		WallsWeak=221, 		WallsStrong=222, 		WallsHideout=223, 		Border=224, 		Glass=225, 		Hedge=226, 
		Steel=227, 		Wood=228, 		Rug=229, 		Disposal=230, 		SpawnerFloor=231, 		Normal=232, 		MetalFloor=233, 		PurpleRug=234, 		BlueRug=235, 		DarkBlueRug=236, 		GreenRug=237, 		RedRug=238, 		BathroomTile=239, 		Checkerboard=240, 		Checkerboard2=241, 		OfficeFloor=242, 		CasinoFloor=243, 		HideoutFloor=244, 		BankFloor=245, 		HospitalFloor=246, 		ArmoryFloor=247, 		PoliceStationFloor=248, 		FactoryFloor=249, 		DrugDenFloor=250, 		PrisonFloor=251, 		CaveFloor=252, 		DirtFloor=253, 		DanceFloor=254, 		Posh=255, 		WoodClean=256, 		WoodSlats=257, 		Canal=258, 		CityParkFloor=259, 		CleanTiles=260, 
		DirtyTiles=261, 		DanceFloorRaised=262, 		CleanTilesRaised=263, 		SmallTiles=264, 		ElectronicPlates=265, 		SolidPlates=266, 		Facility=267, 		MetalPlates=268, 		Muted=269, 		FlamePit=270, 		Water=271, 		Ice=272, 		ArenaFloor=273, 		BrickIndoor=274, 
		ClearFloor=275, 		ClearFloor2=276, 		ChestGood=277, 		ImportantObject=278, 		ImportantObjectNoChests=279, 		VendingMachine=280, 		EventTriggerFloor=281, 		MovieScreen=282, 		ExplodingSlimeBarrel=283, 
		Grate=284, 		Lake=285, 		LockdownWall=286, 		OilSpill=287, 		Tracks=288, 		Tracks1=289, 		Tracks2=290, 		Tracks3=291, 		Tracks4=292, 		Tracks5=293, 		Tracks6=294, 		Tracks7=295, 		Tracks8=296, 
		Tracks9=297, 		Empty11=298, 		Empty12=299, 		Empty22=300, 		Empty55=301, 		Empty51=302, 		Randomized11=303, 		Randomized12=304, 		Randomized22=305,		Randomized55=306,		Randomized51=307, 
		Generic=308, 		MayorHouse=309, 		PodiumPark=310, 		Pit=311, 		BarLight=312, 		BarMoodLight=313, 		DanceFloorLight=314, 		CasinoLight=315, 		ShadyInteriorLight=316, 		ShadyInteriorLightLevel3=317, 
		HomeLightVaried=318, 		PrisonLight=319, 		ArenaLight=320, 		PoliceStationLight=321, 		CaveLight=322, 		MilitaryOutpostLight=323, 		DefaultLight=324, 		RedLight=325, 		WhiteLight=326, 		PinkLight=327, 
		PinkWhiteLight=328, 		BlueLight=329, 		PurpleLight=330, 		CyanLight=331, 		GreenLight=332, 		CyanGreenLight=333, 		LabLight=334, 		HomeLight=335, 		KitchenLight=336, 		OfficeLight=337, 		HospitalLight=338, 		BankLight=339, 		GraveyardLight=340, 
		FarmLight=341, 		PoolLight=342, 		ZooLight=343, 		PrivateClubLight=344, 		LightBlueLight=345, 		FireStationLight=346, 		ArenaRingLight=347,	LakeLight=348, 		MallLight=349, 		TVStationLight=350, 		testobject=351
	}
	
	
	/// <summary>
	/// Filled by AddRowGeneric and emptied by Clear. A row's index here is the rowIds value used to
	/// fetch it, so rows must be added in rowIds order for the lookups to return the intended row.
	/// </summary>
	public List<ObjectNameDBRow> Rows = new List<ObjectNameDBRow>();
	

	
	public override void AddRowGeneric (List<string> input)
	{
		// Reads exactly the first ten entries of input and ignores any extra ones. A list with
		// fewer than ten entries makes the List indexer throw ArgumentOutOfRangeException, which
		// is not caught here. The new row goes to the end of Rows, so the call order sets its key.
		Rows.Add (new ObjectNameDBRow (input [0], input [1], input [2], input [3], input [4], input [5], input [6], input [7], input [8], input [9]));
	}
	/// <summary>
	/// Empties Rows so the next series of AddRowGeneric calls starts again at index 0.
	/// </summary>
	public override void Clear ()
	{
		Rows.Clear ();
	}
	
	/// <summary>
	/// Returns the row as the IGoogle2uRow interface; GetRow(string) does the same lookup with the
	/// concrete type.
	/// </summary>
	public IGoogle2uRow GetGenRow (string in_RowString)
	{
		IGoogle2uRow _Return = null;
		try
		{
			// Enum.Parse is case-sensitive here and also accepts a numeric string, so "Altar" and
			// "2" both resolve to 2 and return Rows[2]. A numeric string outside the enum, such as
			// "999", still parses, and the list index then fails.
			_Return = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
		catch (ArgumentException)
		{
			// ArgumentNullException from a null name and ArgumentOutOfRangeException from an index
			// past the end of Rows both derive from ArgumentException, so they are caught here too
			// and write this same message. For example, "Altar" with only two rows loaded logs
			// "Altar is not a member of the rowIds enumeration."
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
		// Null when the lookup failed.
		return _Return;
	}
	/// <summary>
	/// Same lookup as GetRow(rowIds), but typed as the interface.
	/// </summary>
	public IGoogle2uRow GetGenRow (rowIds in_RowID)
	{
		IGoogle2uRow _Return = null;
		try
		{
			// An int value outside 0..Rows.Count-1 makes the List indexer throw
			// ArgumentOutOfRangeException. This covers a cast such as (rowIds)(-1), and also a
			// valid member whose row has not been added yet.
			_Return = Rows[(int)in_RowID];
		}
		catch (ArgumentOutOfRangeException _e)
		{
			// Logs the member name, or its number when the value has no name, together with the
			// exception text, then falls through to return null.
			Debug.LogError(in_RowID + " not found: " + _e.Message);
		}
		
		return _Return;
	}

	/// <summary>
	/// Typed lookup by enum value; a caller reading fields from the result must check for null
	/// first.
	/// </summary>
	public ObjectNameDBRow GetRow (rowIds in_RowID)
	{
		ObjectNameDBRow _Return = null;
		try
		{
			// For example, GetRow(rowIds.Ash) returns Rows[5]; with fewer than six rows loaded the
			// indexer throws and the exception is caught below.
			_Return = Rows[(int)in_RowID];
		}
		catch (ArgumentOutOfRangeException _e)
		{
			Debug.LogError(in_RowID + " not found: " + _e.Message);
		}
		
		return _Return;
	}
	/// <summary>
	/// Typed counterpart of GetGenRow(string), with the same parsing rules and the same null result
	/// on failure.
	/// </summary>
	public ObjectNameDBRow GetRow (string in_RowString)
	{
		ObjectNameDBRow _Return = null;
		try
		{
			_Return = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		}
		catch (ArgumentException)
		{
			// Unlike the rowIds overload, this catch also covers ArgumentOutOfRangeException, so a
			// known name with no loaded row logs this message rather than the exception text.
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
		return _Return;
	}

}
} // namespace Google2u
