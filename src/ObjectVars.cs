/*
 * Builds a name-keyed table of placement settings (ObjectVar) once in Awake, then, for each object
 * being placed, works out how far to shift it and how to size its collider. SetInitialPos is the
 * main entry point: it turns the chunk-relative position into the chunk's flipped and rotated
 * frame, checks for neighbouring spawners of the same type and for wall tiles through
 * ColliderExist, ColliderExistPos and WallColliderExist, and returns a shift vector. It also
 * leaves its collider offset and size in the public fields curColliderOffset and curColliderSize,
 * so a caller must read those after each call and before the next one. Every lookup goes through
 * the GameController reference cached in Awake, and objectVarDic is only filled once Awake has
 * run.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectVars : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake from GameController.gameController; WallColliderExist reaches tile data
	/// through it, and ColliderExist and ColliderExistPos reach the spawner lists through it, so
	/// all three depend on it being set when Awake ran.
	/// </summary>
	private GameController gc;
	/// <summary>
	/// Side output of SetInitialPos, reset to zero at the start of every call and only given a
	/// value for Counter and Shelf; read it before the next call overwrites it.
	/// </summary>
	public Vector2 curColliderOffset;
	/// <summary>
	/// Side output of SetInitialPos, reset to zero on every call; set for Bars, BarbedWire, Counter
	/// and Shelf, and left at zero for every other object.
	/// </summary>
	public Vector2 curColliderSize;
	/// <summary>
	/// Keyed by exact object name. It starts empty and is filled only in Awake, so a lookup made
	/// before Awake (such as the one at the end of SetInitialPos) finds no key and throws.
	/// </summary>
	public Dictionary<string, ObjectVar> objectVarDic = new Dictionary<string, ObjectVar>();

	/// <summary>
	/// Registers every known object name with its settings. Each block makes a new ObjectVar, adds
	/// it under its key and then sets that instance's fields, so any field a block leaves unset
	/// keeps the ObjectVar default. Dictionary.Add throws on a duplicate key, so a name added twice
	/// makes Awake fail partway through the table.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		// curObject is reused as the handle for whichever entry is being filled; each block
		// reassigns it to a fresh instance before calling Add.
		ObjectVar curObject = new ObjectVar();
		objectVarDic.Add("AirConditioner", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("AlarmButton", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("Altar", curObject);
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("AmbientObject", curObject);
		curObject.initialSpawns = 5;

		// The wall-machine pattern: fourDirection, shiftTowardWalls, faceAwayFromWalls,
		// shiftAmountN 0.36, shiftAmountEW 0.2 and moveUpSlightly. ATMMachine, AugmentationBooth,
		// CloneMachine, LoadoutMachine and PawnShopMachine use the same set with 2 spawns;
		// Refrigerator, PoliceBox and Television use it with 10.
		curObject = new ObjectVar();
		objectVarDic.Add("AmmoDispenser", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 2;
		curObject.moveUpSlightly = true;

		// Variant entry. It only sets originalName to the base key and initialSpawns, so flags
		// such as moveUpSlightly stay at their defaults. A SetInitialPos call with this exact key
		// therefore gets no 0.08 lift, while the base key does.
		curObject = new ObjectVar();
		objectVarDic.Add("AmmoDispenserB", curObject);
		curObject.originalName = "AmmoDispenser";
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("ArcadeGame", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 10;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("ArcadeGameB", curObject);
		curObject.originalName = "ArcadeGame";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("ATMMachine", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 2;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("ATMMachineB", curObject);
		curObject.originalName = "ATMMachine";
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("AugmentationBooth", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 2;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("AugmentationBoothB", curObject);
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("Barbecue", curObject);
		curObject.initialSpawns = 5;

		// BarbedWire and Bars are the only names that ColliderExistPos looks up in dedicated
		// position lists; SetInitialPos uses those lists to detect neighbours above and below.
		curObject = new ObjectVar();
		objectVarDic.Add("BarbedWire", curObject);
		curObject.initialSpawns = 30;
		curObject.simpleObject = true;

		curObject = new ObjectVar();
		objectVarDic.Add("BarbedWireB", curObject);
		curObject.originalName = "BarbedWire";
		curObject.initialSpawns = 30;

		curObject = new ObjectVar();
		objectVarDic.Add("Bars", curObject);
		curObject.initialSpawns = 30;
		curObject.simpleObject = true;

		curObject = new ObjectVar();
		objectVarDic.Add("BarsB", curObject);
		curObject.originalName = "Bars";
		curObject.initialSpawns = 30;

		curObject = new ObjectVar();
		objectVarDic.Add("BarStool", curObject);
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Bathtub", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 5;
		curObject.moveUpSlightly = true;

		// Bed sets faceAwayFromWallsFlipEW and beneathPlayer rather than faceAwayFromWalls, so it
		// is the only entry with this combination.
		curObject = new ObjectVar();
		objectVarDic.Add("Bed", curObject);
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWallsFlipEW = true;
		curObject.beneathPlayer = true;
		curObject.initialSpawns = 5;

		// No fields set after Add, so every Bench setting is the ObjectVar default; the same holds
		// for FakeObject, Fountain, OverHoleProtector, Statue and the helper entries.
		curObject = new ObjectVar();
		objectVarDic.Add("Bench", curObject);

		curObject = new ObjectVar();
		objectVarDic.Add("Billboard", curObject);
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("Boulder", curObject);
		curObject.initialSpawns = 5;
		curObject.simpleObject = true;

		curObject = new ObjectVar();
		objectVarDic.Add("BoulderSmall", curObject);
		curObject.initialSpawns = 5;
		curObject.simpleObject = true;

		curObject = new ObjectVar();
		objectVarDic.Add("BridgeObject", curObject);
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("Bush", curObject);
		curObject.initialSpawns = 10;
		curObject.simpleObject = true;

		curObject = new ObjectVar();
		objectVarDic.Add("Campfire", curObject);
		curObject.onFloor = true;

		// Same shift amounts, spawn count and lift as the wall-machine pattern above, but
		// fourDirection is not set.
		curObject = new ObjectVar();
		objectVarDic.Add("CapsuleMachine", curObject);
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 2;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("Chair", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("ChairB", curObject);
		curObject.originalName = "Chair";
		curObject.initialSpawns = 10;


		curObject = new ObjectVar();
		objectVarDic.Add("Chair2", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Chair2B", curObject);
		curObject.originalName = "Chair2";
		curObject.initialSpawns = 10;


		curObject = new ObjectVar();
		objectVarDic.Add("ChestBasic", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("CloneMachine", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 2;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("CloneMachineB", curObject);
		curObject.originalName = "CloneMachine";
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("Computer", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 5;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("ComputerB", curObject);
		curObject.originalName = "Computer";
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("CornerCombatHelper", curObject);
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("CornStalk", curObject);
		curObject.simpleObject = true;

		curObject = new ObjectVar();
		// Base Counter entry. CounterB to CounterE only carry originalName and initialSpawns. The
		// "Counter" case in SetInitialPos compares objectName exactly, so only this key gets the
		// neighbour-based collider sizing.
		objectVarDic.Add("Counter", curObject);
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("CounterB", curObject);
		curObject.originalName = "Counter";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("CounterC", curObject);
		curObject.originalName = "Counter";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("CounterD", curObject);
		curObject.originalName = "Counter";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("CounterE", curObject);
		curObject.originalName = "Counter";
		curObject.initialSpawns = 10;


		curObject = new ObjectVar();
		objectVarDic.Add("Crate", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("Crusher", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("CrusherB", curObject);
		curObject.originalName = "Crusher";
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("DartTrap", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.onFloor = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("Desk", curObject);
		curObject.fourDirection = true;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("DeskB", curObject);
		curObject.originalName = "Desk";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		// Base Door entry with variants DoorB to DoorH. SetInitialPos only shifts an object whose
		// name is exactly "Door", so a variant key falls through the switch with no shift.
		objectVarDic.Add("Door", curObject);
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("DoorB", curObject);
		curObject.originalName = "Door";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("DoorC", curObject);
		curObject.originalName = "Door";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("DoorD", curObject);
		curObject.originalName = "Door";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("DoorE", curObject);
		curObject.originalName = "Door";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("DoorF", curObject);
		curObject.originalName = "Door";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("DoorG", curObject);
		curObject.originalName = "Door";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("DoorH", curObject);
		curObject.originalName = "Door";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("DoorHelper", curObject);

		curObject = new ObjectVar();
		objectVarDic.Add("DoorHelper2", curObject);

		curObject = new ObjectVar();
		objectVarDic.Add("Elevator", curObject);
		curObject.initialSpawns = 2;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("EventTriggerFloor", curObject);
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("ExitPoint", curObject);
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("ExplodingBarrel", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("FakeObject", curObject);


		curObject = new ObjectVar();
		objectVarDic.Add("Fan", curObject);
		curObject.shiftTowardWalls = true;

		curObject = new ObjectVar();
		objectVarDic.Add("FanMoving", curObject);
		curObject.shiftTowardWalls = true;

		curObject = new ObjectVar();
		objectVarDic.Add("FireballSpitter", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;

		curObject = new ObjectVar();
		objectVarDic.Add("FireHydrant", curObject);
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("Fireplace", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("FireSpewer", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		// FireSpewer uses 0.2 for both shiftAmountN and shiftAmountEW, unlike the 0.36 / 0.2 pair
		// on most wall-facing entries.
		curObject.shiftAmountN = 0.2f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("FireSpewerB", curObject);
		curObject.originalName = "FireSpewer";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("FlameGrate", curObject);
		curObject.onFloor = true;
		curObject.initialSpawns = 20;

		curObject = new ObjectVar();
		objectVarDic.Add("FlamingBarrel", curObject);
		curObject.initialSpawns = 20;

		curObject = new ObjectVar();
		objectVarDic.Add("Fountain", curObject);

		curObject = new ObjectVar();
		objectVarDic.Add("GasVent", curObject);
		curObject.onFloor = true;
		curObject.initialSpawns = 20;

		curObject = new ObjectVar();
		objectVarDic.Add("Generator", curObject);
		curObject.initialSpawns = 5;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("Generator2", curObject);
		curObject.initialSpawns = 5;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("Gravestone", curObject);
		curObject.initialSpawns = 20;

		curObject = new ObjectVar();
		// Jukebox and Safe set only shiftAmountN, so their shiftAmountEW keeps its default.
		objectVarDic.Add("Jukebox", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.initialSpawns = 2;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("JukeboxB", curObject);
		curObject.originalName = "Jukebox";
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("KillerPlant", curObject);
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Lamp", curObject);
		curObject.initialSpawns = 20;

		curObject = new ObjectVar();
		objectVarDic.Add("Laser", curObject);
		curObject.onFloor = true;
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("LaserEmitter", curObject);
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("LightObject", curObject);
		curObject.initialSpawns = 10;
		curObject.simpleObject = true;

		curObject = new ObjectVar();
		objectVarDic.Add("LoadoutMachine", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 2;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("LoadoutMachineB", curObject);
		curObject.originalName = "LoadoutMachine";
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("LockdownWall", curObject);
		curObject.simpleObject = true;

		curObject = new ObjectVar();
		objectVarDic.Add("LockdownWallB", curObject);
		curObject.originalName = "LockdownWall";

		curObject = new ObjectVar();
		objectVarDic.Add("Manhole", curObject);
		curObject.onFloor = true;
		curObject.initialSpawns = 10;
		curObject.simpleObject = true;

		curObject = new ObjectVar();
		objectVarDic.Add("Mine", curObject);
		curObject.onFloor = true;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("MineCart", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		// MovieScreen and Shelf are the only entries that also set shiftAmountS, and both use
		// larger N and EW amounts than the usual 0.36 / 0.2.
		objectVarDic.Add("MovieScreen", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.68f;
		curObject.shiftAmountS = 0.12f;
		curObject.shiftAmountEW = 0.4f;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("MovieScreenB", curObject);
		curObject.originalName = "MovieScreen";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("OverHoleProtector", curObject);

		curObject = new ObjectVar();
		objectVarDic.Add("PawnShopMachine", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 2;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("PawnShopMachineB", curObject);
		curObject.originalName = "PawnShopMachine";
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("Pipe", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;

		curObject = new ObjectVar();
		objectVarDic.Add("PipeB", curObject);
		curObject.originalName = "Pipe";

		curObject = new ObjectVar();
		objectVarDic.Add("Plant", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Podium", curObject);
		curObject.initialSpawns = 1;

		curObject = new ObjectVar();
		objectVarDic.Add("PoliceBox", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 10;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("PoolTable", curObject);
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("PowerBox", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 10;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("Refrigerator", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 10;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("RefrigeratorB", curObject);
		curObject.originalName = "Refrigerator";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Safe", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("SafeB", curObject);
		curObject.originalName = "Safe";
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("SatelliteDish", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("SawBlade", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("SawBladeB", curObject);
		curObject.originalName = "SawBlade";
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("SecurityBot", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;

		curObject = new ObjectVar();
		objectVarDic.Add("SecurityCam", curObject);
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		// Shelf sets shiftTowardWallsExclusive in place of shiftTowardWalls. Its collider in
		// SetInitialPos depends on dir and on Shelf neighbours along y.
		objectVarDic.Add("Shelf", curObject);
		curObject.shiftTowardWallsExclusive = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.48f;
		curObject.shiftAmountS = 0.12f;
		curObject.shiftAmountEW = 0.32f;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("ShelfB", curObject);
		curObject.originalName = "Shelf";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("ShelfC", curObject);
		curObject.originalName = "Shelf";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("ShelfD", curObject);
		curObject.originalName = "Shelf";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("ShelfE", curObject);
		curObject.originalName = "Shelf";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Sign", curObject);
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("SlimeBarrel", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		// SlimePuddle is the only entry that sets onShadowLayer, and it pairs it with onFloor.
		objectVarDic.Add("SlimePuddle", curObject);
		curObject.onFloor = true;
		curObject.onShadowLayer = true;
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("SlotMachine", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 10;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("SlotMachineB", curObject);
		curObject.originalName = "SlotMachine";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Speaker", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 5;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("SpeakerB", curObject);
		curObject.originalName = "Speaker";
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("StartingPoint", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("Statue", curObject);

		curObject = new ObjectVar();
		objectVarDic.Add("Stove", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.4f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("StoveB", curObject);
		curObject.originalName = "Stove";
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("SwitchBasic", curObject);
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("SwitchFloor", curObject);
		curObject.onFloor = true;
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("Table", curObject);
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("TableBig", curObject);
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Television", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 10;
		curObject.moveUpSlightly = true;

		curObject = new ObjectVar();
		objectVarDic.Add("TelevisionB", curObject);
		curObject.originalName = "Television";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Toilet", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("ToiletB", curObject);
		curObject.originalName = "Toilet";
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Train", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("Transmogrifier", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;

		curObject = new ObjectVar();
		objectVarDic.Add("TrapDoor", curObject);
		curObject.onFloor = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("TrashCan", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 10;

		curObject = new ObjectVar();
		objectVarDic.Add("Tree", curObject);
		curObject.initialSpawns = 20;

		curObject = new ObjectVar();
		objectVarDic.Add("Tube", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("TubeB", curObject);
		curObject.originalName = "Tube";
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("Turntables", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("TurntablesB", curObject);
		curObject.originalName = "Turntables";
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("Turret", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 10;

		// Unlocker has shift amounts and fourDirection but neither shiftTowardWalls nor
		// faceAwayFromWalls.
		curObject = new ObjectVar();
		objectVarDic.Add("Unlocker", curObject);
		curObject.fourDirection = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;

		curObject = new ObjectVar();
		objectVarDic.Add("VendorCart", curObject);
		curObject.fourDirection = true;
		curObject.shiftTowardWalls = true;
		curObject.faceAwayFromWalls = true;
		curObject.shiftAmountN = 0.36f;
		curObject.shiftAmountEW = 0.2f;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("WasteBasket", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 2;

		curObject = new ObjectVar();
		objectVarDic.Add("WaterPump", curObject);
		curObject.shiftTowardWalls = true;
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		objectVarDic.Add("Well", curObject);
		curObject.initialSpawns = 5;

		curObject = new ObjectVar();
		// Base Window entry with variants WindowB to WindowD. As with Door, only the exact name
		// "Window" matches its case in SetInitialPos.
		objectVarDic.Add("Window", curObject);
		curObject.initialSpawns = 15;

		curObject = new ObjectVar();
		objectVarDic.Add("WindowB", curObject);
		curObject.originalName = "Window";
		curObject.initialSpawns = 15;

		curObject = new ObjectVar();
		objectVarDic.Add("WindowC", curObject);
		curObject.originalName = "Window";
		curObject.initialSpawns = 15;

		curObject = new ObjectVar();
		objectVarDic.Add("WindowD", curObject);
		curObject.originalName = "Window";
		curObject.initialSpawns = 15;

		curObject = new ObjectVar();
		objectVarDic.Add("WindowHelper", curObject);
	}

	/// <summary>
	/// Returns Vector2.zero in every case. When the spawner is named Counter, it first walks the
	/// chunk's spawnerList and gathers every spawner also named Counter into a local list.
	/// </summary>
	public Vector2 SetPosSizeEarly(SpawnerBasic mySpawner, Chunk startingChunkReal)
	{
		// The name test is exact, so a spawner named with a variant such as CounterB skips the
		// scan.
		if (mySpawner.spawnerName == "Counter")
		{
			List<SpawnerBasic> curCounters = new List<SpawnerBasic>();
			for (int i = 0; i < startingChunkReal.spawnerList.Count; i++)
			{
				SpawnerBasic curSpawnerBasic = startingChunkReal.spawnerList[i];
				if (curSpawnerBasic.spawnerName == "Counter")
				{
					curCounters.Add(curSpawnerBasic);
				}
			}
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Takes a world position and reports whether the tile there has a wall. Callers probe one
	/// neighbour at a time by offsetting originalPosReal by 0.64 on one axis.
	/// </summary>
	public bool WallColliderExist(float newPosX, float newPosY)
	{
		TileData tileData = gc.tileInfo.GetTileData(new Vector2(newPosX, newPosY));
		// A tile counts as a wall whenever wallMaterialOriginal is anything other than
		// wallMaterialType.None.
		if (tileData.wallMaterialOriginal != wallMaterialType.None)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Linear scan of the streaming controller's spawnerListOther. Positions come from
	/// spawnerListOtherPositions at the same index, so the two lists must stay aligned entry for
	/// entry and the position list must be at least as long. The cost grows with the number of
	/// spawners, and SetInitialPos may call this up to several times per Counter.
	/// </summary>
	public bool ColliderExist(float newPosX, float newPosY, string colliderType)
	{
		for (int i = 0; i < gc.streamingWorldController.spawnerListOther.Count; i++)
		{
			SpawnerBasic curSpawnerBasic = gc.streamingWorldController.spawnerListOther[i];
			Vector2 curPosition = gc.streamingWorldController.spawnerListOtherPositions[i];
			// Unity's Vector2 == compares within a small tolerance rather than exactly. Both the
			// position and the spawner name must match: a Counter position matches only a spawner
			// named exactly "Counter".
			if (new Vector2(newPosX, newPosY) == curPosition && curSpawnerBasic.spawnerName == colliderType)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Looks up only Bars or BarbedWire positions. Any other colliderType leaves the list empty, so
	/// the loop never runs and the result is false.
	/// </summary>
	public bool ColliderExistPos(float newPosX, float newPosY, string colliderType)
	{
		List<Vector2> curSpawnerBasicPositions = new List<Vector2>();
		// The controller's list itself is used here, not a copy, and it is only read. Lists are
		// chosen by exact name, so BarsB gets the empty list.
		if (colliderType == "Bars")
		{
			curSpawnerBasicPositions = gc.streamingWorldController.barsList;
		}
		else if (colliderType == "BarbedWire")
		{
			curSpawnerBasicPositions = gc.streamingWorldController.barbedWireList;
		}

		for (int i = 0; i < curSpawnerBasicPositions.Count; i++)
		{
			Vector2 curPosition = curSpawnerBasicPositions[i];
			// Unlike ColliderExist, this compares the components with exact float equality, so a
			// position only matches if it was stored with exactly these values.
			if (curPosition.x == newPosX && curPosition.y == newPosY)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Computes the position shift for objectName and, as a side effect, the collider offset and
	/// size in curColliderOffset and curColliderSize. Neighbour checks against other spawners use
	/// originalPos after it is flipped and rotated into the chunk's orientation, while wall checks
	/// use originalPosReal unchanged. An objectName with no case returns only the moveUpSlightly
	/// lift, if any.
	/// </summary>
	public Vector2 SetInitialPos(Vector2 originalPosReal, Vector2 originalPos, string objectName, string dir, int chunkDirX, int chunkDirY, int chunkRotate)
	{
		Vector2 shiftLocation = Vector2.zero;
		// These reset steps stop a previous call's collider values from leaking into an object
		// that has no case below.
		curColliderOffset = Vector2.zero;
		curColliderSize = Vector2.zero;
		// Only the value 1 triggers a flip or rotation; any other value leaves that axis
		// unchanged.
		if (chunkDirX == 1)
		{
			originalPos = new Vector2(-originalPos.x, originalPos.y);
		}
		if (chunkDirY == 1)
		{
			originalPos = new Vector2(originalPos.x, -originalPos.y);
		}
		// The flips run before the rotation, so the order matters. Example: (64, 0) with chunkDirX
		// 1 becomes (-64, 0), and rotating then maps (x, y) to (-y, x), which gives (0, -64).
		if (chunkRotate == 1)
		{
			originalPos = new Vector2(-originalPos.y, originalPos.x);
		}
		switch (objectName)
		{
			case "Bars":
				// Bars neighbours are looked for one unit away in y in barsList. If one exists, or
				// if a wall sits 0.64 above or below in world space, the bars get a 0.24 upward
				// shift and a 0.24 × 0.64 collider, with the offset left at zero. Otherwise both
				// stay at zero.
				if (ColliderExistPos(originalPos.x, originalPos.y + 1, objectName) || ColliderExistPos(originalPos.x, originalPos.y - 1, objectName))
				{
					shiftLocation = new Vector2(0, 0.24f);
					curColliderSize = new Vector2(0.24f, 0.64f);
				}
				else if (WallColliderExist(originalPosReal.x, originalPosReal.y + 0.64f) || WallColliderExist(originalPosReal.x, originalPosReal.y - 0.64f))
				{
					shiftLocation = new Vector2(0, 0.24f);
					curColliderSize = new Vector2(0.24f, 0.64f);
				}
				break;
			case "BarbedWire":
				// Same rule as Bars, but the neighbours are looked up in barbedWireList.
				if (ColliderExistPos(originalPos.x, originalPos.y + 1, objectName) || ColliderExistPos(originalPos.x, originalPos.y - 1, objectName))
				{
					shiftLocation = new Vector2(0, 0.24f);
					curColliderSize = new Vector2(0.24f, 0.64f);
				}
				else if (WallColliderExist(originalPosReal.x, originalPosReal.y + 0.64f) || WallColliderExist(originalPosReal.x, originalPosReal.y - 0.64f))
				{
					shiftLocation = new Vector2(0, 0.24f);
					curColliderSize = new Vector2(0.24f, 0.64f);
				}
				break;
			case "Counter":
				// The branch order decides the shape. An isolated counter, or one with neighbours
				// at both +x and -x, gets the flat 0.64 × 0.12 collider. Both y neighbours give
				// 0.36 × 0.64. Corners come next, then single neighbours. A counter with
				// neighbours at +x, -x and +y matches the +x/-x branch first, so it stays flat.
				if (!ColliderExist(originalPos.x + 64, originalPos.y, objectName) && !ColliderExist(originalPos.x - 64, originalPos.y, objectName)
					&& !ColliderExist(originalPos.x, originalPos.y + 64, objectName) && !ColliderExist(originalPos.x, originalPos.y - 64, objectName))
				{
					curColliderOffset = new Vector2(0, 0.02f);
					curColliderSize = new Vector2(0.64f, 0.12f);
				}
				else if (ColliderExist(originalPos.x + 64, originalPos.y, objectName) && ColliderExist(originalPos.x - 64, originalPos.y, objectName))
				{
					curColliderOffset = new Vector2(0, 0.02f);
					curColliderSize = new Vector2(0.64f, 0.12f);
				}
				else if (ColliderExist(originalPos.x, originalPos.y + 64, objectName) && ColliderExist(originalPos.x, originalPos.y - 64, objectName))
				{
					curColliderOffset = new Vector2(0, 0f);
					curColliderSize = new Vector2(0.36f, 0.64f);
				}
				else if (ColliderExist(originalPos.x + 64, originalPos.y, objectName) && ColliderExist(originalPos.x, originalPos.y - 64, objectName))
				{
					curColliderOffset = new Vector2(0, -0.1f);
					curColliderSize = new Vector2(0.36f, 0.36f);
				}
				else if (ColliderExist(originalPos.x - 64, originalPos.y, objectName) && ColliderExist(originalPos.x, originalPos.y - 64, objectName))
				{
					curColliderOffset = new Vector2(0, -0.1f);
					curColliderSize = new Vector2(0.36f, 0.36f);
				}
				else if (ColliderExist(originalPos.x + 64, originalPos.y, objectName) && ColliderExist(originalPos.x, originalPos.y + 64, objectName))
				{
					curColliderOffset = new Vector2(0, 0.12f);
					curColliderSize = new Vector2(0.36f, 0.32f);
				}
				else if (ColliderExist(originalPos.x - 64, originalPos.y, objectName) && ColliderExist(originalPos.x, originalPos.y + 64, objectName))
				{
					curColliderOffset = new Vector2(0, 0.12f);
					curColliderSize = new Vector2(0.36f, 0.32f);
				}
				else if (ColliderExist(originalPos.x + 64, originalPos.y, objectName))
				{
					curColliderOffset = new Vector2(0, 0.02f);
					curColliderSize = new Vector2(0.64f, 0.12f);
					if (WallColliderExist(originalPosReal.x - 0.64f, originalPosReal.y))
					{
						shiftLocation = new Vector2(-0.06f, 0f);
					}
				}
				else if (ColliderExist(originalPos.x - 64, originalPos.y, objectName))
				{
					curColliderOffset = new Vector2(0, 0.02f);
					curColliderSize = new Vector2(0.64f, 0.12f);
					if (WallColliderExist(originalPosReal.x + 0.64f, originalPosReal.y))
					{
						shiftLocation = new Vector2(0.06f, 0);
					}
				}
				else if (ColliderExist(originalPos.x, originalPos.y + 64, objectName))
				{
					curColliderOffset = new Vector2(0, 0.12f);
					curColliderSize = new Vector2(0.36f, 0.32f);
					// A single +y neighbour with a wall below swaps the short collider for the
					// full-height 0.36 × 0.64 one, with no offset and no shift.
					if (WallColliderExist(originalPosReal.x, originalPosReal.y - 0.64f))
					{
						curColliderOffset = new Vector2(0, 0f);
						curColliderSize = new Vector2(0.36f, 0.64f);
					}
				}
				else if (ColliderExist(originalPos.x, originalPos.y - 64, objectName))
				{
					curColliderOffset = new Vector2(0, -0.1f);
					curColliderSize = new Vector2(0.36f, 0.36f);
					// A single -y neighbour with a wall above shifts the counter up 0.06 and uses
					// the full-height collider. Without the wall it keeps the 0.36 × 0.36 collider
					// lowered by 0.1.
					if (WallColliderExist(originalPosReal.x, originalPosReal.y + 0.64f))
					{
						shiftLocation = new Vector2(0f, 0.06f);
						curColliderOffset = new Vector2(0, 0f);
						curColliderSize = new Vector2(0.36f, 0.64f);
					}
				}
				break;
			case "Door":
				// N and S leave the shift at zero. Every other dir value, including null, falls to
				// the else and shifts up 0.28.
				if (dir == "N" || dir == "S")
				{
				}
				else
				{
					shiftLocation = new Vector2(0, 0.28f);
				}
				break;
			case "Window":
				if (dir == "N" || dir == "S")
				{
				}
				else
				{
					shiftLocation = new Vector2(0, 0.28f);
				}
				break;
			case "LockdownWall":
				// LockdownWall is always shifted up 0.24, whatever dir and its neighbours are; the
				// exact key LockdownWallB has no case.
				shiftLocation = new Vector2(0, 0.24f);
				break;
			case "Shelf":
				// For E or W, the collider height depends on Shelf neighbours at ±64 y: both gives
				// 0.64, only +y gives 0.4 raised 0.12, only -y gives 0.38 lowered 0.13, and none
				// gives 0.16 raised 0.04. Any other dir gets a 0.56 × 0.64 collider with no
				// offset.
				if (dir == "E" || dir == "W")
				{
					if (ColliderExist(originalPos.x, originalPos.y + 64, objectName) && ColliderExist(originalPos.x, originalPos.y - 64, objectName))
					{
						curColliderOffset = new Vector2(0, 0);
						curColliderSize = new Vector2(0.24f, 0.64f);
					}
					else if (ColliderExist(originalPos.x, originalPos.y + 64, objectName))
					{
						curColliderOffset = new Vector2(0, 0.12f);
						curColliderSize = new Vector2(0.24f, 0.4f);
					}
					else if (ColliderExist(originalPos.x, originalPos.y - 64, objectName))
					{
						curColliderOffset = new Vector2(0, -0.13f);
						curColliderSize = new Vector2(0.24f, 0.38f);
					}
					else
					{
						curColliderOffset = new Vector2(0, 0.04f);
						curColliderSize = new Vector2(0.24f, 0.16f);
					}
				}
				else
				{
					curColliderOffset = new Vector2(0, 0);
					curColliderSize = new Vector2(0.56f, 0.64f);
				}
				break;
		}
		// Indexing the dictionary throws if objectName was not registered in Awake, so every name
		// passed here must be a key. Example: Television has no case, so the shift starts at zero
		// and becomes (0, 0.08). Door facing E gives (0, 0.28) because Door does not set
		// moveUpSlightly.
		if (objectVarDic[objectName].moveUpSlightly)
		{
			shiftLocation = new Vector2(shiftLocation.x, shiftLocation.y + 0.08f);
		}

		return shiftLocation;
	}
}
