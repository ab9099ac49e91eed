/*
 * Keeps one persistent instance of the shared art assets and turns position-ordered lists of
 * prefabs and sprites into string-keyed lookup tables. RealAwake registers the first instance in
 * the static gameResources field, keeps it across scene loads, and destroys the GameObject of any
 * later copy. SetupDics runs its body once per instance. It reads GameController.gameController
 * for its chineseVersion flag and pairs fixed names with fixed list positions, so every list must
 * already hold its assets in exactly the order the code expects. The cursor, GUI, button, minimap
 * and indicator lists get no table here and stay plain lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Nothing in this class adds to any list, so the lists must already hold their assets when
/// SetupDics runs. Unity does not serialize Dictionary fields, so the dictionaries start empty on
/// every load until SetupDics fills them.
/// </summary>
public class GameResources : MonoBehaviour
{
    /// <summary>
    /// Stays null until some instance runs RealAwake, and then points at that first instance. Being
    /// static, it outlives scene loads along with the object kept by DontDestroyOnLoad.
    /// </summary>
    public static GameResources gameResources;
    /// <summary>
    /// Reference to the GameController singleton. It is assigned in both RealAwake and SetupDics,
    /// and SetupDics reads its chineseVersion flag to choose between alternative sprites under
    /// unchanged keys.
    /// </summary>
    public GameController gc;

    /// <summary>
    /// SetupDics reads positions 0 through 9, so this list needs at least 10 prefabs in that order.
    /// </summary>
    public List<GameObject> wallPrefabList = new List<GameObject>();
    /// <summary>
    /// Keys are Wall plus a material name, optionally followed by Front. For example, WallSteel and
    /// WallSteelFront map to positions 6 and 7.
    /// </summary>
    public Dictionary<string, GameObject> wallPrefabDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// SetupDics reads positions 0 through 158, so this list needs at least 159 prefabs.
    /// </summary>
    public List<GameObject> objectPrefabList = new List<GameObject>();
    /// <summary>
    /// Many keys match objectDic keys, but the two lists are ordered independently and some names
    /// exist in only one table. A prefab position therefore never tells you the sprite position.
    /// </summary>
    public Dictionary<string, GameObject> objectPrefabDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// Holds Texture2D rather than Sprite. Like the five sprite lists that follow, it gets no
    /// dictionary, and SetupDics never reads it.
    /// </summary>
    public List<Texture2D> mouseCursors = new List<Texture2D>();

    /// <summary>
    /// These five sprite lists have no name table here, so any use of them goes by position.
    /// </summary>
    public List<Sprite> gamepadCursors = new List<Sprite>();
    public List<Sprite> gui = new List<Sprite>();
    public List<Sprite> gamepadButtons = new List<Sprite>();
    public List<Sprite> minimapImages = new List<Sprite>();
    public List<Sprite> stateIndicators = new List<Sprite>();
    /// <summary>
    /// Needs at least 7 sprites. Its order differs from wallPrefabList: here Normal is first, while
    /// WallNormal is prefab position 4.
    /// </summary>
    public List<Sprite> wallList = new List<Sprite>();
    /// <summary>
    /// Keys are bare material names such as Steel, without the Wall prefix or Front suffix used in
    /// wallPrefabDic.
    /// </summary>
    public Dictionary<string, Sprite> wallDic = new Dictionary<string, Sprite>();

    /// <summary>
    /// Needs at least 49 sprites, positions 0 through 48.
    /// </summary>
    public List<Sprite> floorList = new List<Sprite>();
    /// <summary>
    /// Lookups use the default string comparer, so keys are case-sensitive and must match exactly.
    /// </summary>
    public Dictionary<string, Sprite> floorDic = new Dictionary<string, Sprite>();

    /// <summary>
    /// Needs at least 242 sprites, positions 0 through 241.
    /// </summary>
    public List<Sprite> itemList = new List<Sprite>();
    public Dictionary<string, Sprite> itemDic = new Dictionary<string, Sprite>();
    /// <summary>
    /// Needs at least 103 sprites, positions 0 through 102.
    /// </summary>
    public List<Sprite> objectList = new List<Sprite>();
    public Dictionary<string, Sprite> objectDic = new Dictionary<string, Sprite>();
    /// <summary>
    /// Needs at least 110 sprites. Positions 74 to 79 are read only when chineseVersion is true,
    /// but they must still be present because numbering continues at 80.
    /// </summary>
    public List<Sprite> bodyList = new List<Sprite>();
    public Dictionary<string, Sprite> bodyDic = new Dictionary<string, Sprite>();
    /// <summary>
    /// Needs at least 44 sprites. Its order does not line up with bodyList.
    /// </summary>
    public List<Sprite> bodyGList = new List<Sprite>();
    /// <summary>
    /// Keys carry a G_ prefix and exist only in S form; there are no SE keys in this table.
    /// </summary>
    public Dictionary<string, Sprite> bodyGDic = new Dictionary<string, Sprite>();

    /// <summary>
    /// Needs at least 100 sprites, positions 0 through 99.
    /// </summary>
    public List<Sprite> hairList = new List<Sprite>();
    public Dictionary<string, Sprite> hairDic = new Dictionary<string, Sprite>();
    /// <summary>
    /// Needs at least 10 sprites, including the entries mapped to NoneS and NoneSE.
    /// </summary>
    public List<Sprite> facialHairList = new List<Sprite>();
    public Dictionary<string, Sprite> facialHairDic = new Dictionary<string, Sprite>();
    /// <summary>
    /// Needs at least 12 sprites.
    /// </summary>
    public List<Sprite> eyesList = new List<Sprite>();
    public Dictionary<string, Sprite> eyesDic = new Dictionary<string, Sprite>();
    /// <summary>
    /// Needs at least 36 sprites. Positions 26 to 29 are read only when chineseVersion is true.
    /// </summary>
    public List<Sprite> headPiecesList = new List<Sprite>();
    public Dictionary<string, Sprite> headPiecesDic = new Dictionary<string, Sprite>();
    /// <summary>
    /// Needs at least 4 sprites.
    /// </summary>
    public List<Sprite> headList = new List<Sprite>();
    public Dictionary<string, Sprite> headDic = new Dictionary<string, Sprite>();

    /// <summary>
    /// Instance field guarding SetupDics. A separate GameResources object starts with its own false
    /// flag and would build its own tables.
    /// </summary>
    public bool loadedDics;

    /// <summary>
    /// RealAwake is not one of Unity's message names, so Unity never calls it on its own; it has to
    /// be invoked explicitly, and gameResources stays null until then. Destroying a duplicate's
    /// GameObject also removes every other component on that object.
    /// </summary>
    public void RealAwake()
    {
        // Fetched before the duplicate check, so even an instance that is about to be destroyed
        // gets gc set.
        gc = GameController.gameController;
        // On the first run gameResources is null, so the else branch registers this instance.
        // Calling again on the registered instance also lands in the else branch and only
        // reassigns the same values.
        if (gameResources != this && gameResources != null)
        {
            // Unity defers the actual destruction until after the current update loop. The
            // duplicate therefore still exists for the rest of this frame, and the method returns
            // normally.
            Destroy(this.gameObject);
        }
        else
        {
            gameResources = this;
            // DontDestroyOnLoad only works on root GameObjects, so this component must sit on a
            // root object for the instance to survive scene loads.
            DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// Builds all thirteen name tables by pairing literal keys with fixed list positions. Renaming
    /// a key changes what callers must pass. Inserting an asset anywhere but the end of a list
    /// shifts every later mapping. A list that is too short makes its indexer throw
    /// ArgumentOutOfRangeException, and a repeated key makes Dictionary.Add throw
    /// ArgumentException; either one stops the method partway.
    /// </summary>
    public void SetupDics()
    {
        // Second and later calls on the same instance return at once and leave the existing tables
        // untouched.
        if (loadedDics)
        {
            return;
        }

        // Re-read at call time, so gc reflects the current controller even when RealAwake never
        // ran on this instance. GameController.gameController must be non-null by the time the
        // body-table section reads chineseVersion.
        gc = GameController.gameController;

        // The flag is raised before any Add. If an exception interrupts the work, later calls
        // still return early, and the tables keep only the entries added before the throw.
        loadedDics = true;

        // WallPrefabDic
        wallPrefabDic.Add("WallBorder", wallPrefabList[0]);
        // Together with WallBorder at position 0, the ten wall prefab keys come in pairs: each
        // even position is a material and the next odd position is its Front variant, for example
        // WallGlass at 2 and WallGlassFront at 3.
        wallPrefabDic.Add("WallBorderFront", wallPrefabList[1]);
        wallPrefabDic.Add("WallGlass", wallPrefabList[2]);
        wallPrefabDic.Add("WallGlassFront", wallPrefabList[3]);
        wallPrefabDic.Add("WallNormal", wallPrefabList[4]);
        wallPrefabDic.Add("WallNormalFront", wallPrefabList[5]);
        wallPrefabDic.Add("WallSteel", wallPrefabList[6]);
        wallPrefabDic.Add("WallSteelFront", wallPrefabList[7]);
        wallPrefabDic.Add("WallWood", wallPrefabList[8]);
        wallPrefabDic.Add("WallWoodFront", wallPrefabList[9]);

        // ObjectPrefabDic
        objectPrefabDic.Add("AirConditioner", objectPrefabList[0]);
        // Together with AirConditioner at position 0, positions run in roughly alphabetical key
        // order up to WindowBulletproof at 97. Inserting a new prefab in alphabetical place would
        // shift every position after it.
        objectPrefabDic.Add("AlarmButton", objectPrefabList[1]);
        objectPrefabDic.Add("Altar", objectPrefabList[2]);
        objectPrefabDic.Add("AmmoDispenser", objectPrefabList[3]);
        objectPrefabDic.Add("ArcadeGame", objectPrefabList[4]);
        // Ash has a prefab but no key in objectDic.
        objectPrefabDic.Add("Ash", objectPrefabList[5]);
        objectPrefabDic.Add("AugmentationBooth", objectPrefabList[6]);
        // Barbecue is prefab position 7 but objectDic position 5, because Ash and
        // AugmentationBooth come before it here but not in objectList. This is one example of why
        // the two lists cannot share indices.
        objectPrefabDic.Add("Barbecue", objectPrefabList[7]);
        objectPrefabDic.Add("BarbedWire", objectPrefabList[8]);
        objectPrefabDic.Add("Bars", objectPrefabList[9]);
        objectPrefabDic.Add("BarStool", objectPrefabList[10]);
        objectPrefabDic.Add("Bathtub", objectPrefabList[11]);
        objectPrefabDic.Add("Bed", objectPrefabList[12]);
        objectPrefabDic.Add("Bench", objectPrefabList[13]);
        objectPrefabDic.Add("Billboard", objectPrefabList[14]);
        objectPrefabDic.Add("Boulder", objectPrefabList[15]);
        objectPrefabDic.Add("BoulderSmall", objectPrefabList[16]);
        objectPrefabDic.Add("Bush", objectPrefabList[17]);
        objectPrefabDic.Add("Campfire", objectPrefabList[18]);
        objectPrefabDic.Add("CapsuleMachine", objectPrefabList[19]);
        objectPrefabDic.Add("Chair", objectPrefabList[20]);
        objectPrefabDic.Add("Chair2", objectPrefabList[21]);
        objectPrefabDic.Add("ChallengeSetter", objectPrefabList[22]);
        objectPrefabDic.Add("ChestBasic", objectPrefabList[23]);
        objectPrefabDic.Add("CloneMachine", objectPrefabList[24]);
        objectPrefabDic.Add("Computer", objectPrefabList[25]);
        // CornerCombatHelper has a prefab key but no sprite key in objectDic.
        objectPrefabDic.Add("CornerCombatHelper", objectPrefabList[26]);
        objectPrefabDic.Add("CornStalk", objectPrefabList[27]);
        objectPrefabDic.Add("Counter", objectPrefabList[28]);
        objectPrefabDic.Add("Crate", objectPrefabList[29]);
        objectPrefabDic.Add("Crusher", objectPrefabList[30]);
        objectPrefabDic.Add("DartTrap", objectPrefabList[31]);
        // Door is prefab position 32 but sprite position 28 in objectDic, another offset between
        // the two independently ordered lists.
        objectPrefabDic.Add("Door", objectPrefabList[32]);
        objectPrefabDic.Add("Elevator", objectPrefabList[33]);
        objectPrefabDic.Add("ExitPoint", objectPrefabList[34]);
        objectPrefabDic.Add("ExplodingBarrel", objectPrefabList[35]);
        objectPrefabDic.Add("Fan", objectPrefabList[36]);
        objectPrefabDic.Add("FanMoving", objectPrefabList[37]);
        objectPrefabDic.Add("FireballSpitter", objectPrefabList[38]);
        objectPrefabDic.Add("FireHydrant", objectPrefabList[39]);
        objectPrefabDic.Add("Fireplace", objectPrefabList[40]);
        objectPrefabDic.Add("FireSpewer", objectPrefabList[41]);
        objectPrefabDic.Add("FlameGrate", objectPrefabList[42]);
        objectPrefabDic.Add("FlamingBarrel", objectPrefabList[43]);
        objectPrefabDic.Add("FloorPenalty", objectPrefabList[44]);
        objectPrefabDic.Add("FreeItemMachine", objectPrefabList[45]);
        objectPrefabDic.Add("GasVent", objectPrefabList[46]);
        objectPrefabDic.Add("Generator", objectPrefabList[47]);
        objectPrefabDic.Add("Generator2", objectPrefabList[48]);
        objectPrefabDic.Add("Gravestone", objectPrefabList[49]);
        objectPrefabDic.Add("Jukebox", objectPrefabList[50]);
        objectPrefabDic.Add("KillerPlant", objectPrefabList[51]);
        objectPrefabDic.Add("Lamp", objectPrefabList[52]);
        objectPrefabDic.Add("Laser", objectPrefabList[53]);
        objectPrefabDic.Add("LaserEmitter", objectPrefabList[54]);
        // This table spells the key LockedDoor, while objectDic has DoorLocked and no LockedDoor.
        // A key that works in one table makes the indexer throw KeyNotFoundException in the other.
        objectPrefabDic.Add("LockedDoor", objectPrefabList[55]);
        objectPrefabDic.Add("Manhole", objectPrefabList[56]);
        objectPrefabDic.Add("Mine", objectPrefabList[57]);
        objectPrefabDic.Add("MineCart", objectPrefabList[58]);
        objectPrefabDic.Add("PawnShopMachine", objectPrefabList[59]);
        objectPrefabDic.Add("Pipe", objectPrefabList[60]);
        objectPrefabDic.Add("Plant", objectPrefabList[61]);
        objectPrefabDic.Add("PoliceBox", objectPrefabList[62]);
        objectPrefabDic.Add("PoolTable", objectPrefabList[63]);
        objectPrefabDic.Add("PowerBox", objectPrefabList[64]);
        objectPrefabDic.Add("Refrigerator", objectPrefabList[65]);
        objectPrefabDic.Add("Safe", objectPrefabList[66]);
        objectPrefabDic.Add("SatelliteDish", objectPrefabList[67]);
        objectPrefabDic.Add("SawBlade", objectPrefabList[68]);
        objectPrefabDic.Add("SecurityCam", objectPrefabList[69]);
        objectPrefabDic.Add("Shelf", objectPrefabList[70]);
        objectPrefabDic.Add("Sign", objectPrefabList[71]);
        objectPrefabDic.Add("SlimeBarrel", objectPrefabList[72]);
        objectPrefabDic.Add("SlimePuddle", objectPrefabList[73]);
        objectPrefabDic.Add("SlotMachine", objectPrefabList[74]);
        objectPrefabDic.Add("Speaker", objectPrefabList[75]);
        // StartingPoint and ExitPoint have prefab keys but no sprite keys in objectDic.
        objectPrefabDic.Add("StartingPoint", objectPrefabList[76]);
        objectPrefabDic.Add("Stove", objectPrefabList[77]);
        objectPrefabDic.Add("SwitchBasic", objectPrefabList[78]);
        objectPrefabDic.Add("SwitchFloor", objectPrefabList[79]);
        objectPrefabDic.Add("Table", objectPrefabList[80]);
        objectPrefabDic.Add("TableBig", objectPrefabList[81]);
        objectPrefabDic.Add("Television", objectPrefabList[82]);
        objectPrefabDic.Add("Toilet", objectPrefabList[83]);
        objectPrefabDic.Add("Train", objectPrefabList[84]);
        objectPrefabDic.Add("Transmogrifier", objectPrefabList[85]);
        objectPrefabDic.Add("TrapDoor", objectPrefabList[86]);
        objectPrefabDic.Add("TrashCan", objectPrefabList[87]);
        objectPrefabDic.Add("Tree", objectPrefabList[88]);
        objectPrefabDic.Add("Tube", objectPrefabList[89]);
        objectPrefabDic.Add("Turntables", objectPrefabList[90]);
        objectPrefabDic.Add("Turret", objectPrefabList[91]);
        objectPrefabDic.Add("Unlocker", objectPrefabList[92]);
        objectPrefabDic.Add("WasteBasket", objectPrefabList[93]);
        objectPrefabDic.Add("WaterPump", objectPrefabList[94]);
        objectPrefabDic.Add("Well", objectPrefabList[95]);
        objectPrefabDic.Add("Window", objectPrefabList[96]);
        objectPrefabDic.Add("WindowBulletproof", objectPrefabList[97]);

        // From BridgeObject at 98, keys no longer follow alphabetical order. Positions 98 to 111
        // continue the list in appended groups.
        objectPrefabDic.Add("BridgeObject", objectPrefabList[98]);
        objectPrefabDic.Add("EventTriggerFloor", objectPrefabList[99]);
        objectPrefabDic.Add("MovieScreen", objectPrefabList[100]);
        objectPrefabDic.Add("LoadoutMachine", objectPrefabList[101]);
        objectPrefabDic.Add("VendorCart", objectPrefabList[102]);
        objectPrefabDic.Add("Fountain", objectPrefabList[103]);
        objectPrefabDic.Add("Statue", objectPrefabList[104]);
        objectPrefabDic.Add("LockdownWall", objectPrefabList[105]);
        objectPrefabDic.Add("ATMMachine", objectPrefabList[106]);
        objectPrefabDic.Add("SecurityBot", objectPrefabList[107]);

        // Desk and Podium take positions 108 and 109, while objectDic has them at 97 and 98.
        objectPrefabDic.Add("Desk", objectPrefabList[108]);
        objectPrefabDic.Add("Podium", objectPrefabList[109]);

        // AmbientObject and LightObject, at 110 and 111, have no counterpart in objectDic.
        objectPrefabDic.Add("AmbientObject", objectPrefabList[110]);
        objectPrefabDic.Add("LightObject", objectPrefabList[111]);

        // Letter-suffixed keys map to separate prefabs starting at 112. Each is its own entry, so
        // looking up Counter never yields CounterB, and callers must pass the full suffixed name.
        objectPrefabDic.Add("BarsB", objectPrefabList[112]);
        objectPrefabDic.Add("BarbedWireB", objectPrefabList[113]);
        objectPrefabDic.Add("CounterB", objectPrefabList[114]);
        objectPrefabDic.Add("CounterC", objectPrefabList[115]);
        objectPrefabDic.Add("CounterD", objectPrefabList[116]);
        objectPrefabDic.Add("CounterE", objectPrefabList[117]);
        objectPrefabDic.Add("ShelfB", objectPrefabList[118]);
        objectPrefabDic.Add("ShelfC", objectPrefabList[119]);
        objectPrefabDic.Add("ShelfD", objectPrefabList[120]);
        objectPrefabDic.Add("ShelfE", objectPrefabList[121]);

        // A second run of B variants fills positions 122 to 147, in roughly alphabetical order of
        // the base name.
        objectPrefabDic.Add("ATMMachineB", objectPrefabList[122]);
        objectPrefabDic.Add("AmmoDispenserB", objectPrefabList[123]);
        objectPrefabDic.Add("ArcadeGameB", objectPrefabList[124]);
        objectPrefabDic.Add("AugmentationBoothB", objectPrefabList[125]);
        objectPrefabDic.Add("ChairB", objectPrefabList[126]);
        objectPrefabDic.Add("Chair2B", objectPrefabList[127]);
        objectPrefabDic.Add("CloneMachineB", objectPrefabList[128]);
        objectPrefabDic.Add("ComputerB", objectPrefabList[129]);
        objectPrefabDic.Add("CrusherB", objectPrefabList[130]);
        objectPrefabDic.Add("DeskB", objectPrefabList[131]);
        objectPrefabDic.Add("FireSpewerB", objectPrefabList[132]);
        objectPrefabDic.Add("JukeboxB", objectPrefabList[133]);
        objectPrefabDic.Add("LoadoutMachineB", objectPrefabList[134]);
        objectPrefabDic.Add("MovieScreenB", objectPrefabList[135]);
        objectPrefabDic.Add("PawnShopMachineB", objectPrefabList[136]);
        objectPrefabDic.Add("PipeB", objectPrefabList[137]);
        objectPrefabDic.Add("RefrigeratorB", objectPrefabList[138]);
        objectPrefabDic.Add("SafeB", objectPrefabList[139]);
        objectPrefabDic.Add("SawBladeB", objectPrefabList[140]);
        objectPrefabDic.Add("SlotMachineB", objectPrefabList[141]);
        objectPrefabDic.Add("SpeakerB", objectPrefabList[142]);
        objectPrefabDic.Add("StoveB", objectPrefabList[143]);
        objectPrefabDic.Add("TelevisionB", objectPrefabList[144]);
        objectPrefabDic.Add("ToiletB", objectPrefabList[145]);
        objectPrefabDic.Add("TubeB", objectPrefabList[146]);
        objectPrefabDic.Add("TurntablesB", objectPrefabList[147]);

        // The doors run from DoorB to DoorH at 149 to 155, and the windows from WindowB to WindowD
        // at 156 to 158. Position 158 is the highest read from objectPrefabList.
        objectPrefabDic.Add("LockdownWallB", objectPrefabList[148]);
        objectPrefabDic.Add("DoorB", objectPrefabList[149]);
        objectPrefabDic.Add("DoorC", objectPrefabList[150]);
        objectPrefabDic.Add("DoorD", objectPrefabList[151]);
        objectPrefabDic.Add("DoorE", objectPrefabList[152]);
        objectPrefabDic.Add("DoorF", objectPrefabList[153]);
        objectPrefabDic.Add("DoorG", objectPrefabList[154]);
        objectPrefabDic.Add("DoorH", objectPrefabList[155]);
        objectPrefabDic.Add("WindowB", objectPrefabList[156]);
        objectPrefabDic.Add("WindowC", objectPrefabList[157]);
        objectPrefabDic.Add("WindowD", objectPrefabList[158]);

        // Wall Dic
        wallDic.Add("Normal", wallList[0]);
        // Together with Normal at position 0, the seven wall sprites use bare material names. Cave
        // and Hedge have sprites here but no prefab key in wallPrefabDic.
        wallDic.Add("Border", wallList[1]);
        wallDic.Add("Wood", wallList[2]);
        wallDic.Add("Steel", wallList[3]);
        wallDic.Add("Cave", wallList[4]);
        wallDic.Add("Hedge", wallList[5]);
        wallDic.Add("Glass", wallList[6]);

        // Floor Dic
        floorDic.Add("Bathhouse", floorList[0]);
        // Together with Bathhouse at position 0, positions 0 to 44 follow alphabetical order. The
        // key Normal at 33 does not clash with the Normal key in wallDic because each dictionary
        // is separate.
        floorDic.Add("BathroomTile", floorList[1]);
        floorDic.Add("BlueRug", floorList[2]);
        floorDic.Add("BrickIndoor", floorList[3]);
        floorDic.Add("Canal", floorList[4]);
        floorDic.Add("CasinoFloor", floorList[5]);
        floorDic.Add("CaveFloor", floorList[6]);
        floorDic.Add("Checkerboard", floorList[7]);
        floorDic.Add("Checkerboard2", floorList[8]);
        floorDic.Add("CityParkFloor", floorList[9]);
        floorDic.Add("CleanTiles", floorList[10]);
        floorDic.Add("CleanTilesRaised", floorList[11]);
        floorDic.Add("ConveyorBelt", floorList[12]);
        floorDic.Add("DanceFloor", floorList[13]);
        floorDic.Add("DanceFloorRaised", floorList[14]);
        floorDic.Add("DarkBlueRug", floorList[15]);
        floorDic.Add("DirtFloor", floorList[16]);
        floorDic.Add("DirtyTiles", floorList[17]);
        floorDic.Add("DrugDenFloor", floorList[18]);
        floorDic.Add("ElectronicPlates", floorList[19]);
        floorDic.Add("Facility", floorList[20]);
        floorDic.Add("FactoryFloor", floorList[21]);
        floorDic.Add("GreenRug", floorList[22]);
        floorDic.Add("Gym", floorList[23]);
        floorDic.Add("HideoutFloor", floorList[24]);
        // Hole, Water and similar names are plain keys like any other; this table only maps them
        // to sprites.
        floorDic.Add("Hole", floorList[25]);
        floorDic.Add("HospitalFloor", floorList[26]);
        floorDic.Add("Ice", floorList[27]);
        floorDic.Add("IceRink", floorList[28]);
        floorDic.Add("Mall", floorList[29]);
        floorDic.Add("MetalFloor", floorList[30]);
        floorDic.Add("MetalPlates", floorList[31]);
        floorDic.Add("Muted", floorList[32]);
        floorDic.Add("Normal", floorList[33]);
        floorDic.Add("OfficeFloor", floorList[34]);
        floorDic.Add("Pool", floorList[35]);
        floorDic.Add("Posh", floorList[36]);
        floorDic.Add("PrisonFloor", floorList[37]);
        floorDic.Add("PurpleRug", floorList[38]);
        floorDic.Add("RedRug", floorList[39]);
        floorDic.Add("SmallTiles", floorList[40]);
        floorDic.Add("SolidPlates", floorList[41]);
        floorDic.Add("Water", floorList[42]);
        floorDic.Add("WoodClean", floorList[43]);
        floorDic.Add("WoodSlats", floorList[44]);

        // These four floors are appended after the alphabetical run and end at position 48, which
        // is why floorList needs 49 sprites.
        floorDic.Add("FlamePit", floorList[45]);
        floorDic.Add("ArmoryFloor", floorList[46]);
        floorDic.Add("PoliceStationFloor", floorList[47]);
        floorDic.Add("BankFloor", floorList[48]);

        // Item Dic
        itemDic.Add("AccuracyMod", itemList[0]);
        // Together with AccuracyMod at position 0, items run alphabetically up to ZombieSpit at
        // 200. Case-insensitive ordering puts BFG after Beer.
        itemDic.Add("AmmoProcessor", itemList[1]);
        itemDic.Add("AmmoStealer", itemList[2]);
        itemDic.Add("ArmorDurabilityDoubler", itemList[3]);
        itemDic.Add("AugmentationCanister", itemList[4]);
        itemDic.Add("Axe", itemList[5]);
        itemDic.Add("BaconCheeseburger", itemList[6]);
        itemDic.Add("Banana", itemList[7]);
        itemDic.Add("BananaPeel", itemList[8]);
        itemDic.Add("BaseballBat", itemList[9]);
        itemDic.Add("BearTrap", itemList[10]);
        itemDic.Add("BearTrapPark", itemList[11]);
        itemDic.Add("Beer", itemList[12]);
        itemDic.Add("BFG", itemList[13]);
        itemDic.Add("BigBomb", itemList[14]);
        itemDic.Add("Bite", itemList[15]);
        itemDic.Add("Blindenizer", itemList[16]);
        itemDic.Add("Blueprints", itemList[17]);
        itemDic.Add("BodyVanisher", itemList[18]);
        itemDic.Add("Boombox", itemList[19]);
        itemDic.Add("BraceletStrength", itemList[20]);
        itemDic.Add("Briefcase", itemList[21]);
        itemDic.Add("BulletproofVest", itemList[22]);
        itemDic.Add("Cannibalize", itemList[23]);
        itemDic.Add("CardboardBox", itemList[24]);
        itemDic.Add("Chainsaw", itemList[25]);
        itemDic.Add("Charge", itemList[26]);
        itemDic.Add("ChloroformHankie", itemList[27]);
        itemDic.Add("ChloroformHankieMelee", itemList[28]);
        itemDic.Add("CigaretteLighter", itemList[29]);
        itemDic.Add("Cigarettes", itemList[30]);
        itemDic.Add("CircuitBoard", itemList[31]);
        itemDic.Add("Cocaine", itemList[32]);
        itemDic.Add("Cocktail", itemList[33]);
        itemDic.Add("CodPiece", itemList[34]);
        itemDic.Add("Cologne", itemList[35]);
        itemDic.Add("CreateACharacter", itemList[36]);
        itemDic.Add("CritterUpper", itemList[37]);
        itemDic.Add("Crowbar", itemList[38]);
        itemDic.Add("CubeOfLampey", itemList[39]);
        itemDic.Add("CyanidePill", itemList[40]);
        itemDic.Add("Depossessor", itemList[41]);
        itemDic.Add("DoorDetonator", itemList[42]);
        itemDic.Add("DoorDetonatorEW", itemList[43]);
        itemDic.Add("DrinkMixer", itemList[44]);
        itemDic.Add("ElectroPill", itemList[45]);
        itemDic.Add("Enslave", itemList[46]);
        itemDic.Add("Evidence", itemList[47]);
        itemDic.Add("FireExtinguisher", itemList[48]);
        itemDic.Add("FireproofSuit", itemList[49]);
        itemDic.Add("FirstAidKit", itemList[50]);
        itemDic.Add("FirstAidKit2", itemList[51]);
        itemDic.Add("Fist", itemList[52]);
        itemDic.Add("FiveLeafClover", itemList[53]);
        itemDic.Add("Flamethrower", itemList[54]);
        itemDic.Add("Flask", itemList[55]);
        itemDic.Add("FoodProcessor", itemList[56]);
        itemDic.Add("ForceField", itemList[57]);
        itemDic.Add("FourLeafClover", itemList[58]);
        itemDic.Add("FreeItemVoucher", itemList[59]);
        itemDic.Add("FreezeRay", itemList[60]);
        itemDic.Add("FriendPhone", itemList[61]);
        itemDic.Add("Fud", itemList[62]);
        itemDic.Add("GasMask", itemList[63]);
        itemDic.Add("GhostBlaster", itemList[64]);
        itemDic.Add("Giantizer", itemList[65]);
        // Numbered keys such as Giblet1 to Giblet5 and GibletGhost1 to GibletGhost5 are distinct
        // literal strings at consecutive positions. A caller composing one from a number must
        // reproduce these exact spellings, including the absence of GibletIce3 and later.
        itemDic.Add("Giblet1", itemList[66]);
        itemDic.Add("Giblet2", itemList[67]);
        itemDic.Add("Giblet3", itemList[68]);
        itemDic.Add("Giblet4", itemList[69]);
        itemDic.Add("Giblet5", itemList[70]);
        itemDic.Add("GibletGhost1", itemList[71]);
        itemDic.Add("GibletGhost2", itemList[72]);
        itemDic.Add("GibletGhost3", itemList[73]);
        itemDic.Add("GibletGhost4", itemList[74]);
        itemDic.Add("GibletGhost5", itemList[75]);
        itemDic.Add("GibletIce1", itemList[76]);
        itemDic.Add("GibletIce2", itemList[77]);
        itemDic.Add("GrapplingHook", itemList[78]);
        itemDic.Add("Grenade", itemList[79]);
        itemDic.Add("GrenadeDizzy", itemList[80]);
        itemDic.Add("GrenadeEMP", itemList[81]);
        itemDic.Add("GrenadeKnocker", itemList[82]);
        itemDic.Add("HackingTool", itemList[83]);
        itemDic.Add("HamSandwich", itemList[84]);
        itemDic.Add("HandBasic", itemList[85]);
        itemDic.Add("Handcuffs", itemList[86]);
        itemDic.Add("HandcuffsMelee", itemList[87]);
        itemDic.Add("HardDrive", itemList[88]);
        itemDic.Add("HardHat", itemList[89]);
        itemDic.Add("Haterator", itemList[90]);
        itemDic.Add("HearingBlocker", itemList[91]);
        itemDic.Add("HiringVoucher", itemList[92]);
        itemDic.Add("HologramItem", itemList[93]);
        itemDic.Add("Hypnotizer", itemList[94]);
        itemDic.Add("Hypnotizer2", itemList[95]);
        itemDic.Add("IdentifyWand", itemList[96]);
        itemDic.Add("IncriminatingPhoto", itemList[97]);
        itemDic.Add("InvisibleLimitedItem", itemList[98]);
        itemDic.Add("ItemTeleporter", itemList[99]);
        itemDic.Add("Joke", itemList[100]);
        itemDic.Add("Key", itemList[101]);
        itemDic.Add("KeyCard", itemList[102]);
        itemDic.Add("KillerThrower", itemList[103]);
        itemDic.Add("KillProfiter", itemList[104]);
        itemDic.Add("KillProfiterAmmo", itemList[105]);
        itemDic.Add("KillProfiterHealth", itemList[106]);
        itemDic.Add("Knife", itemList[107]);
        itemDic.Add("LandMine", itemList[108]);
        itemDic.Add("Laptop", itemList[109]);
        itemDic.Add("LeafBlower", itemList[110]);
        itemDic.Add("Lockpick", itemList[111]);
        itemDic.Add("Lunge", itemList[112]);
        itemDic.Add("MacguffinMuffin", itemList[113]);
        itemDic.Add("MachineGun", itemList[114]);
        itemDic.Add("MagicLamp", itemList[115]);
        itemDic.Add("MeleeDurabilityDoubler", itemList[116]);
        itemDic.Add("MiniFridge", itemList[117]);
        // Money, MoneyA, MoneyB and MoneyC are four separate sprites at 118 to 121, followed by
        // MoneySign at 122.
        itemDic.Add("Money", itemList[118]);
        itemDic.Add("MoneyA", itemList[119]);
        itemDic.Add("MoneyB", itemList[120]);
        itemDic.Add("MoneyC", itemList[121]);
        itemDic.Add("MoneySign", itemList[122]);
        itemDic.Add("MoodRing", itemList[123]);
        itemDic.Add("Necronomicon", itemList[124]);
        itemDic.Add("Note", itemList[125]);
        itemDic.Add("Nugget", itemList[126]);
        itemDic.Add("OilContainer", itemList[127]);
        itemDic.Add("ParalyzerTrap", itemList[128]);
        itemDic.Add("Pistol", itemList[129]);
        itemDic.Add("PlasmaSword", itemList[130]);
        itemDic.Add("PoliceBaton", itemList[131]);
        itemDic.Add("PortableSellOMatic", itemList[132]);
        itemDic.Add("Possess", itemList[133]);
        itemDic.Add("PropertyDeed", itemList[134]);
        itemDic.Add("QuickEscapeTeleporter", itemList[135]);
        itemDic.Add("Rag", itemList[136]);
        itemDic.Add("RagePoison", itemList[137]);
        itemDic.Add("RemoteControl", itemList[138]);
        itemDic.Add("ResurrectionShampoo", itemList[139]);
        itemDic.Add("Rock", itemList[140]);
        itemDic.Add("Rocket", itemList[141]);
        itemDic.Add("RocketLauncher", itemList[142]);
        itemDic.Add("RocketLauncherInf", itemList[143]);
        itemDic.Add("SafeBuster", itemList[144]);
        itemDic.Add("SafeCombination", itemList[145]);
        itemDic.Add("SafeCrackingTool", itemList[146]);
        itemDic.Add("Shotgun", itemList[147]);
        itemDic.Add("Shovel", itemList[148]);
        itemDic.Add("Shrinker", itemList[149]);
        itemDic.Add("ShrinkRay", itemList[150]);
        itemDic.Add("Shuriken", itemList[151]);
        itemDic.Add("SignedBaseball", itemList[152]);
        itemDic.Add("Silencer", itemList[153]);
        itemDic.Add("SixLeafClover", itemList[154]);
        itemDic.Add("SkeletonKey", itemList[155]);
        itemDic.Add("Slash", itemList[156]);
        itemDic.Add("SlaveHelmet", itemList[157]);
        itemDic.Add("SlaveHelmetRemote", itemList[158]);
        itemDic.Add("SlaveHelmetRemover", itemList[159]);
        itemDic.Add("Sledgehammer", itemList[160]);
        itemDic.Add("SniperRifle", itemList[161]);
        itemDic.Add("SoldierHelmet", itemList[162]);
        itemDic.Add("StealingGlove", itemList[163]);
        itemDic.Add("StealingGloveMelee", itemList[164]);
        itemDic.Add("Steroids", itemList[165]);
        itemDic.Add("Sword", itemList[166]);
        itemDic.Add("Syringe", itemList[167]);
        itemDic.Add("SyringeBlack", itemList[168]);
        itemDic.Add("SyringeBlue", itemList[169]);
        itemDic.Add("SyringeBrown", itemList[170]);
        itemDic.Add("SyringeCyan", itemList[171]);
        itemDic.Add("SyringeGreen", itemList[172]);
        itemDic.Add("SyringeGrey", itemList[173]);
        itemDic.Add("SyringeOrange", itemList[174]);
        itemDic.Add("SyringePink", itemList[175]);
        itemDic.Add("SyringePurple", itemList[176]);
        itemDic.Add("SyringeRed", itemList[177]);
        itemDic.Add("SyringeWhite", itemList[178]);
        itemDic.Add("SyringeYellow", itemList[179]);
        itemDic.Add("Taser", itemList[180]);
        itemDic.Add("Teleporter", itemList[181]);
        itemDic.Add("TimeBomb", itemList[182]);
        itemDic.Add("Tooth", itemList[183]);
        itemDic.Add("Toss", itemList[184]);
        itemDic.Add("TranquilizerGun", itemList[185]);
        itemDic.Add("Translator", itemList[186]);
        itemDic.Add("TripMine", itemList[187]);
        itemDic.Add("TutorialAbility", itemList[188]);
        itemDic.Add("TwitchMystery", itemList[189]);
        itemDic.Add("VoodooDoll", itemList[190]);
        itemDic.Add("WallBypasser", itemList[191]);
        itemDic.Add("WarpZoner", itemList[192]);
        itemDic.Add("WaterPistol", itemList[193]);
        itemDic.Add("WerewolfLunge", itemList[194]);
        itemDic.Add("WerewolfTransform", itemList[195]);
        itemDic.Add("Whiskey", itemList[196]);
        itemDic.Add("Will", itemList[197]);
        itemDic.Add("WindowCutter", itemList[198]);
        itemDic.Add("Wrench", itemList[199]);
        itemDic.Add("ZombieSpit", itemList[200]);
        // From FireHelmet at 201, entries no longer follow alphabetical order. New items here are
        // appended at the next free position.
        itemDic.Add("FireHelmet", itemList[201]);
        itemDic.Add("Duster", itemList[202]);
        itemDic.Add("MayorHat", itemList[203]);
        itemDic.Add("MayorBadge", itemList[204]);
        itemDic.Add("ResearchGun", itemList[205]);
        itemDic.Add("HotFud", itemList[206]);
        itemDic.Add("MayorEvidence", itemList[207]);
        itemDic.Add("WaterCannon", itemList[208]);
        itemDic.Add("WaterCannonMelee", itemList[209]);
        itemDic.Add("MolotovCocktail", itemList[210]);

        // This appended group runs from Arm at 211 to WalkieTalkie at 218.
        itemDic.Add("Arm", itemList[211]);
        itemDic.Add("MonkeyBarrel", itemList[212]);
        itemDic.Add("AmmoCapacityMod", itemList[213]);
        itemDic.Add("RateOfFireMod", itemList[214]);
        itemDic.Add("BodySwapper", itemList[215]);
        itemDic.Add("ExplosiveStimulator", itemList[216]);
        itemDic.Add("Fireworks", itemList[217]);
        itemDic.Add("WalkieTalkie", itemList[218]);

        // This appended group runs from MemoryEraser at 219 to BodyguardTether at 228.
        itemDic.Add("MemoryEraser", itemList[219]);
        itemDic.Add("GrenadeWarp", itemList[220]);
        itemDic.Add("BloodBag", itemList[221]);
        itemDic.Add("RubberBulletsMod", itemList[222]);
        itemDic.Add("Antidote", itemList[223]);
        itemDic.Add("BooUrn", itemList[224]);
        itemDic.Add("Revolver", itemList[225]);
        itemDic.Add("PowerSap", itemList[226]);
        itemDic.Add("Stomp", itemList[227]);
        itemDic.Add("BodyguardTether", itemList[228]);

        // This appended group runs from BloodTransfusionKit at 229 to MechTransformItem at 241,
        // the highest position read from itemList.
        itemDic.Add("BloodTransfusionKit", itemList[229]);
        itemDic.Add("CourierPackage", itemList[230]);
        itemDic.Add("DeliveryApp", itemList[231]);
        itemDic.Add("CourierPackageBroken", itemList[232]);
        itemDic.Add("MindControl", itemList[233]);
        itemDic.Add("MechTransform", itemList[234]);
        itemDic.Add("BombTrigger", itemList[235]);
        itemDic.Add("BombMaker", itemList[236]);
        itemDic.Add("RemoteBomb", itemList[237]);
        itemDic.Add("LaserGun", itemList[238]);
        itemDic.Add("MechTransformIndicator", itemList[239]);
        itemDic.Add("LaserGunMelee", itemList[240]);
        itemDic.Add("MechTransformItem", itemList[241]);

        // Object Dictionary
        objectDic.Add("AirConditioner", objectList[0]);
        // Together with AirConditioner at position 0, sprite positions follow their own
        // alphabetical run, separate from objectPrefabList's. For example, Bars is sprite 7 but
        // prefab 9.
        objectDic.Add("AlarmButton", objectList[1]);
        objectDic.Add("Altar", objectList[2]);
        objectDic.Add("AmmoDispenser", objectList[3]);
        objectDic.Add("ArcadeGame", objectList[4]);
        objectDic.Add("Barbecue", objectList[5]);
        objectDic.Add("BarbedWire", objectList[6]);
        objectDic.Add("Bars", objectList[7]);
        objectDic.Add("BarStool", objectList[8]);
        objectDic.Add("Bathtub", objectList[9]);
        objectDic.Add("Bed", objectList[10]);
        objectDic.Add("Bench", objectList[11]);
        objectDic.Add("Billboard", objectList[12]);
        objectDic.Add("Boulder", objectList[13]);
        objectDic.Add("BoulderSmall", objectList[14]);
        // BoulderSmall2 exists only in this table; objectPrefabDic has no such key.
        objectDic.Add("BoulderSmall2", objectList[15]);
        objectDic.Add("Bush", objectList[16]);
        objectDic.Add("Campfire", objectList[17]);
        objectDic.Add("CapsuleMachine", objectList[18]);
        objectDic.Add("Chair", objectList[19]);
        objectDic.Add("Chair2", objectList[20]);
        objectDic.Add("ChestBasic", objectList[21]);
        objectDic.Add("CloneMachine", objectList[22]);
        objectDic.Add("Computer", objectList[23]);
        objectDic.Add("CornStalk", objectList[24]);
        objectDic.Add("Counter", objectList[25]);
        objectDic.Add("Crate", objectList[26]);
        objectDic.Add("Crusher", objectList[27]);
        objectDic.Add("Door", objectList[28]);
        // DoorLocked and DoorNoEntry are sprite-only keys at 29 and 30, which shifts every later
        // sprite further from its prefab position.
        objectDic.Add("DoorLocked", objectList[29]);
        objectDic.Add("DoorNoEntry", objectList[30]);
        objectDic.Add("Elevator", objectList[31]);
        objectDic.Add("ExplodingBarrel", objectList[32]);
        objectDic.Add("FireballSpitter", objectList[33]);
        objectDic.Add("FireHydrant", objectList[34]);
        objectDic.Add("Fireplace", objectList[35]);
        objectDic.Add("FireSpewer", objectList[36]);
        objectDic.Add("FlameGrate", objectList[37]);
        objectDic.Add("FlamingBarrel", objectList[38]);
        objectDic.Add("FreeItemMachine", objectList[39]);
        objectDic.Add("GasVent", objectList[40]);
        objectDic.Add("Generator", objectList[41]);
        objectDic.Add("Generator2", objectList[42]);
        objectDic.Add("Gravestone", objectList[43]);
        objectDic.Add("Jukebox", objectList[44]);
        objectDic.Add("KillerPlant", objectList[45]);
        objectDic.Add("Lamp", objectList[46]);
        objectDic.Add("Laser", objectList[47]);
        objectDic.Add("LaserEmitter", objectList[48]);
        objectDic.Add("Manhole", objectList[49]);
        // MetalDetector has a sprite here but no prefab key.
        objectDic.Add("MetalDetector", objectList[50]);
        objectDic.Add("Mine", objectList[51]);
        objectDic.Add("MineCart", objectList[52]);
        objectDic.Add("PawnShopMachine", objectList[53]);
        objectDic.Add("Pipe", objectList[54]);
        objectDic.Add("Plant", objectList[55]);
        objectDic.Add("PoliceBox", objectList[56]);
        objectDic.Add("PoolTable", objectList[57]);
        objectDic.Add("PowerBox", objectList[58]);
        objectDic.Add("Refrigerator", objectList[59]);
        objectDic.Add("Safe", objectList[60]);
        objectDic.Add("SatelliteDish", objectList[61]);
        objectDic.Add("SawBlade", objectList[62]);
        objectDic.Add("SecurityCam", objectList[63]);
        objectDic.Add("Shelf", objectList[64]);
        objectDic.Add("Sign", objectList[65]);
        objectDic.Add("SlimeBarrel", objectList[66]);
        objectDic.Add("SlimePuddle", objectList[67]);
        objectDic.Add("SlotMachine", objectList[68]);
        objectDic.Add("Speaker", objectList[69]);
        objectDic.Add("Stove", objectList[70]);
        objectDic.Add("SwitchBasic", objectList[71]);
        objectDic.Add("SwitchFloor", objectList[72]);
        objectDic.Add("Table", objectList[73]);
        objectDic.Add("TableBig", objectList[74]);
        objectDic.Add("Television", objectList[75]);
        objectDic.Add("Toilet", objectList[76]);
        objectDic.Add("Train", objectList[77]);
        objectDic.Add("TrapDoor", objectList[78]);
        objectDic.Add("TrashCan", objectList[79]);
        objectDic.Add("Tree", objectList[80]);
        objectDic.Add("Tube", objectList[81]);
        objectDic.Add("Turntables", objectList[82]);
        objectDic.Add("Turret", objectList[83]);
        objectDic.Add("WasteBasket", objectList[84]);
        objectDic.Add("Well", objectList[85]);
        objectDic.Add("Window", objectList[86]);
        // WaterPump sits at 87, after Window at 86, even though it sorts before it alphabetically.
        // Its prefab order is the other way round: WaterPump 94, Window 96.
        objectDic.Add("WaterPump", objectList[87]);

        objectDic.Add("LoadoutMachine", objectList[88]);
        objectDic.Add("VendorCart", objectList[89]);
        objectDic.Add("Fountain", objectList[90]);
        objectDic.Add("Statue", objectList[91]);
        objectDic.Add("LockdownWall", objectList[92]);
        objectDic.Add("ATMMachine", objectList[93]);
        objectDic.Add("SecurityBot", objectList[94]);
        // DeportationCenter, and ConfiscationCenter after it, have sprite keys but no prefab keys.
        objectDic.Add("DeportationCenter", objectList[95]);

        objectDic.Add("ConfiscationCenter", objectList[96]);
        objectDic.Add("Desk", objectList[97]);
        objectDic.Add("Podium", objectList[98]);
        // SwitchBasic2 is a sprite-only key at 99, separate from SwitchBasic at 71.
        objectDic.Add("SwitchBasic2", objectList[99]);

        // AugmentationBooth, MovieScreen and EventTriggerFloor are appended at 100 to 102, while
        // their prefabs sit at 6, 100 and 99. Position 102 is the highest read, so objectList
        // needs 103 sprites.
        objectDic.Add("AugmentationBooth", objectList[100]);
        objectDic.Add("MovieScreen", objectList[101]);
        objectDic.Add("EventTriggerFloor", objectList[102]);

        // Body Dic
        bodyDic.Add("AssassinS", bodyList[0]);
        // Together with AssassinS at position 0, positions 0 to 33 hold S keys and 34 to 67 hold
        // SE keys in the same order. Each SE sprite therefore sits 34 places after its S partner,
        // for example DoctorS at 8 and DoctorSE at 42.
        bodyDic.Add("AthleteS", bodyList[1]);
        bodyDic.Add("BartenderS", bodyList[2]);
        bodyDic.Add("BouncerS", bodyList[3]);
        bodyDic.Add("BusinessmanS", bodyList[4]);
        bodyDic.Add("CannibalS", bodyList[5]);
        bodyDic.Add("ComedianS", bodyList[6]);

        // This is the first read of gc in SetupDics, after the wall, prefab, floor, item and
        // object-sprite tables are already filled. When chineseVersion is true, CopS takes
        // position 74 instead of 7. The key stays the same, so callers see the switch only in the
        // sprite returned.
        if (gc.chineseVersion)
        {
            bodyDic.Add("CopS", bodyList[74]);
        }
        else
        {
            bodyDic.Add("CopS", bodyList[7]);
        }
        bodyDic.Add("DoctorS", bodyList[8]);
        bodyDic.Add("DrugDealerS", bodyList[9]);
        bodyDic.Add("GangbangerS", bodyList[10]);
        bodyDic.Add("GangbangerBS", bodyList[11]);
        bodyDic.Add("GenericS", bodyList[12]);
        bodyDic.Add("GorillaS", bodyList[13]);
        bodyDic.Add("GuardS", bodyList[14]);
        bodyDic.Add("HackerS", bodyList[15]);
        bodyDic.Add("HoboS", bodyList[16]);
        bodyDic.Add("HologramS", bodyList[17]);
        bodyDic.Add("OfficeDroneS", bodyList[18]);
        bodyDic.Add("ResistanceLeaderS", bodyList[19]);
        bodyDic.Add("RobotS", bodyList[20]);
        bodyDic.Add("ScientistS", bodyList[21]);
        bodyDic.Add("ShapeShifterS", bodyList[22]);
        bodyDic.Add("ShopkeeperS", bodyList[23]);
        bodyDic.Add("SlaveS", bodyList[24]);
        bodyDic.Add("SlavemasterS", bodyList[25]);
        bodyDic.Add("SoldierS", bodyList[26]);

        // ThiefS follows the same switch, taking 78 instead of 27.
        if (gc.chineseVersion)
        {
            bodyDic.Add("ThiefS", bodyList[78]);
        }
        else
        {
            bodyDic.Add("ThiefS", bodyList[27]);
        }

        bodyDic.Add("VampireS", bodyList[28]);
        bodyDic.Add("WerewolfS", bodyList[29]);
        bodyDic.Add("WerewolfBS", bodyList[30]);
        bodyDic.Add("WorkerS", bodyList[31]);
        bodyDic.Add("WrestlerS", bodyList[32]);
        bodyDic.Add("ZombieS", bodyList[33]);
        bodyDic.Add("AssassinSE", bodyList[34]);
        bodyDic.Add("AthleteSE", bodyList[35]);
        bodyDic.Add("BartenderSE", bodyList[36]);
        bodyDic.Add("BouncerSE", bodyList[37]);
        bodyDic.Add("BusinessmanSE", bodyList[38]);
        bodyDic.Add("CannibalSE", bodyList[39]);
        bodyDic.Add("ComedianSE", bodyList[40]);

        // In the default branch, CopSE at 41 keeps the 34-place spacing from CopS at 7. The
        // alternate CopSE at 75 instead sits right after the alternate CopS at 74.
        if (gc.chineseVersion)
        {
            bodyDic.Add("CopSE", bodyList[75]);
        }
        else
        {
            bodyDic.Add("CopSE", bodyList[41]);
        }

        bodyDic.Add("DoctorSE", bodyList[42]);
        bodyDic.Add("DrugDealerSE", bodyList[43]);
        bodyDic.Add("GangbangerSE", bodyList[44]);
        bodyDic.Add("GangbangerBSE", bodyList[45]);
        bodyDic.Add("GenericSE", bodyList[46]);
        bodyDic.Add("GorillaSE", bodyList[47]);
        bodyDic.Add("GuardSE", bodyList[48]);
        bodyDic.Add("HackerSE", bodyList[49]);
        bodyDic.Add("HoboSE", bodyList[50]);
        bodyDic.Add("HologramSE", bodyList[51]);
        bodyDic.Add("OfficeDroneSE", bodyList[52]);
        bodyDic.Add("ResistanceLeaderSE", bodyList[53]);
        bodyDic.Add("RobotSE", bodyList[54]);
        bodyDic.Add("ScientistSE", bodyList[55]);
        bodyDic.Add("ShapeShifterSE", bodyList[56]);
        bodyDic.Add("ShopkeeperSE", bodyList[57]);
        bodyDic.Add("SlaveSE", bodyList[58]);
        bodyDic.Add("SlavemasterSE", bodyList[59]);
        bodyDic.Add("SoldierSE", bodyList[60]);

        // ThiefSE switches between 61, which is 27 plus 34, and 79, which follows the alternate
        // ThiefS at 78.
        if (gc.chineseVersion)
        {
            bodyDic.Add("ThiefSE", bodyList[79]);
        }
        else
        {
            bodyDic.Add("ThiefSE", bodyList[61]);
        }

        bodyDic.Add("VampireSE", bodyList[62]);
        bodyDic.Add("WerewolfSE", bodyList[63]);
        bodyDic.Add("WerewolfBSE", bodyList[64]);
        bodyDic.Add("WorkerSE", bodyList[65]);
        bodyDic.Add("WrestlerSE", bodyList[66]);
        bodyDic.Add("ZombieSE", bodyList[67]);

        // From MafiaS at 68 onward, each new body adds its S and SE keys at consecutive positions
        // instead of 34 apart.
        bodyDic.Add("MafiaS", bodyList[68]);
        bodyDic.Add("MafiaSE", bodyList[69]);

        // Positions 74 to 79 form the alternate pairs: Cop at 74 and 75, Cop2 at 76 and 77, Thief
        // at 78 and 79. In the default branch they are never read. When chineseVersion is true,
        // positions 7, 27, 41, 61, 70 and 71 are never read instead.
        if (gc.chineseVersion)
        {
            bodyDic.Add("Cop2S", bodyList[76]);
            bodyDic.Add("Cop2SE", bodyList[77]);
        }
        else
        {
            bodyDic.Add("Cop2S", bodyList[70]);
            bodyDic.Add("Cop2SE", bodyList[71]);
        }

        // UpperCruster takes 72 and 73, just before the alternate block.
        bodyDic.Add("UpperCrusterS", bodyList[72]);
        bodyDic.Add("UpperCrusterSE", bodyList[73]);

        // Numbering resumes at 80 right after the alternate block, so those six positions must
        // stay in bodyList even when chineseVersion is false.
        bodyDic.Add("MusicianS", bodyList[80]);
        bodyDic.Add("MusicianSE", bodyList[81]);

        bodyDic.Add("ClerkS", bodyList[82]);
        bodyDic.Add("ClerkSE", bodyList[83]);

        bodyDic.Add("ButlerBotS", bodyList[84]);
        bodyDic.Add("ButlerBotSE", bodyList[85]);

        bodyDic.Add("CopBotS", bodyList[86]);
        bodyDic.Add("CopBotSE", bodyList[87]);

        bodyDic.Add("AlienS", bodyList[88]);
        bodyDic.Add("AlienSE", bodyList[89]);

        bodyDic.Add("CultistS", bodyList[90]);
        bodyDic.Add("CultistSE", bodyList[91]);

        bodyDic.Add("FirefighterS", bodyList[92]);
        bodyDic.Add("FirefighterSE", bodyList[93]);

        bodyDic.Add("MayorS", bodyList[94]);
        bodyDic.Add("MayorSE", bodyList[95]);

        bodyDic.Add("Guard2S", bodyList[96]);
        bodyDic.Add("Guard2SE", bodyList[97]);

        bodyDic.Add("GhostS", bodyList[98]);
        bodyDic.Add("GhostSE", bodyList[99]);

        bodyDic.Add("RobotPlayerS", bodyList[100]);
        bodyDic.Add("RobotPlayerSE", bodyList[101]);

        bodyDic.Add("CourierS", bodyList[102]);
        bodyDic.Add("CourierSE", bodyList[103]);

        bodyDic.Add("MechPilotS", bodyList[104]);
        bodyDic.Add("MechPilotSE", bodyList[105]);
        bodyDic.Add("MechS", bodyList[106]);
        bodyDic.Add("MechSE", bodyList[107]);

        // MechEmptyS and MechEmptySE reuse positions 106 and 107, so they return the same Sprite
        // objects as MechS and MechSE. The next distinct positions are 108 and 109.
        bodyDic.Add("MechEmptyS", bodyList[106]);
        bodyDic.Add("MechEmptySE", bodyList[107]);
        // DemolitionistSE at 109 is the highest position read, which is why bodyList needs 110
        // sprites.
        bodyDic.Add("DemolitionistS", bodyList[108]);
        bodyDic.Add("DemolitionistSE", bodyList[109]);

        // This table has no chineseVersion switch: G_CopS, G_Cop2S and G_ThiefS always use
        // positions 7, 30 and 24. Hologram, ShapeShifter, the plain Werewolf, Zombie, Alien,
        // Ghost, Guard2 and GangbangerB have no G_ key, so positions drift from bodyList, for
        // example G_MafiaS at 29 against MafiaS at 68.
        bodyGDic.Add("G_AssassinS", bodyGList[0]);
        bodyGDic.Add("G_AthleteS", bodyGList[1]);
        bodyGDic.Add("G_BartenderS", bodyGList[2]);
        bodyGDic.Add("G_BouncerS", bodyGList[3]);
        bodyGDic.Add("G_BusinessmanS", bodyGList[4]);
        bodyGDic.Add("G_CannibalS", bodyGList[5]);
        bodyGDic.Add("G_ComedianS", bodyGList[6]);
        bodyGDic.Add("G_CopS", bodyGList[7]);
        bodyGDic.Add("G_DoctorS", bodyGList[8]);
        bodyGDic.Add("G_DrugDealerS", bodyGList[9]);
        bodyGDic.Add("G_GangbangerS", bodyGList[10]);
        bodyGDic.Add("G_GenericS", bodyGList[11]);
        bodyGDic.Add("G_GorillaS", bodyGList[12]);
        bodyGDic.Add("G_GuardS", bodyGList[13]);
        bodyGDic.Add("G_HackerS", bodyGList[14]);
        bodyGDic.Add("G_HoboS", bodyGList[15]);
        bodyGDic.Add("G_OfficeDroneS", bodyGList[16]);
        bodyGDic.Add("G_ResistanceLeaderS", bodyGList[17]);
        bodyGDic.Add("G_RobotS", bodyGList[18]);
        bodyGDic.Add("G_ScientistS", bodyGList[19]);
        bodyGDic.Add("G_ShopkeeperS", bodyGList[20]);
        bodyGDic.Add("G_SlaveS", bodyGList[21]);
        bodyGDic.Add("G_SlavemasterS", bodyGList[22]);
        bodyGDic.Add("G_SoldierS", bodyGList[23]);
        bodyGDic.Add("G_ThiefS", bodyGList[24]);
        bodyGDic.Add("G_VampireS", bodyGList[25]);
        bodyGDic.Add("G_WerewolfBS", bodyGList[26]);
        bodyGDic.Add("G_WorkerS", bodyGList[27]);
        bodyGDic.Add("G_WrestlerS", bodyGList[28]);
        bodyGDic.Add("G_MafiaS", bodyGList[29]);
        bodyGDic.Add("G_Cop2S", bodyGList[30]);
        bodyGDic.Add("G_UpperCrusterS", bodyGList[31]);
        bodyGDic.Add("G_MusicianS", bodyGList[32]);
        bodyGDic.Add("G_ClerkS", bodyGList[33]);
        bodyGDic.Add("G_ButlerBotS", bodyGList[34]);
        bodyGDic.Add("G_CopBotS", bodyGList[35]);
        bodyGDic.Add("G_CultistS", bodyGList[36]);
        bodyGDic.Add("G_FirefighterS", bodyGList[37]);
        bodyGDic.Add("G_MayorS", bodyGList[38]);
        bodyGDic.Add("G_RobotPlayerS", bodyGList[39]);
        bodyGDic.Add("G_CourierS", bodyGList[40]);
        bodyGDic.Add("G_MechPilotS", bodyGList[41]);
        bodyGDic.Add("G_MechS", bodyGList[42]);
        // G_MechEmptyS reuses position 42, so it shares G_MechS's sprite.
        bodyGDic.Add("G_MechEmptyS", bodyGList[42]);
        // G_DemolitionistS at 43 is the highest position read, which is why bodyGList needs 44
        // sprites.
        bodyGDic.Add("G_DemolitionistS", bodyGList[43]);

        //Hair Dic
        hairDic.Add("AfroS", hairList[0]);
        // Together with AfroS at position 0, positions 0 to 45 hold S keys and 46 to 90 hold SE
        // keys. Each _U key is a separate entry placed right after its base key.
        hairDic.Add("AfroS_U", hairList[1]);
        hairDic.Add("AssassinMaskS", hairList[2]);
        hairDic.Add("BaldS", hairList[3]);
        hairDic.Add("BaldingS", hairList[4]);
        hairDic.Add("BangsLongS", hairList[5]);
        hairDic.Add("BangsLongS_U", hairList[6]);
        hairDic.Add("BangsMediumS", hairList[7]);
        hairDic.Add("BangsMediumS_U", hairList[8]);
        hairDic.Add("CurtainsS", hairList[9]);
        hairDic.Add("CutoffS", hairList[10]);
        hairDic.Add("CutoffS_U", hairList[11]);
        hairDic.Add("FlatLongS", hairList[12]);
        hairDic.Add("FlatLongS_U", hairList[13]);
        hairDic.Add("GorillaHeadS", hairList[14]);
        hairDic.Add("HoboBeardS", hairList[15]);
        // HologramHeadS has no SE partner in this table. The S-to-SE offset is 46 for keys before
        // it and 45 for keys after it: AfroS 0 and AfroSE 46, GorillaHeadS 14 and GorillaHeadSE
        // 60, but HoodieS 17 and HoodieSE 62.
        hairDic.Add("HologramHeadS", hairList[16]);
        hairDic.Add("HoodieS", hairList[17]);
        hairDic.Add("LeiaS", hairList[18]);
        hairDic.Add("LeiaS_U", hairList[19]);
        hairDic.Add("MessyLongS", hairList[20]);
        hairDic.Add("MessyLongS_U", hairList[21]);
        hairDic.Add("MilitaryS", hairList[22]);
        hairDic.Add("MohawkS", hairList[23]);
        hairDic.Add("MohawkS_U", hairList[24]);
        hairDic.Add("NormalS", hairList[25]);
        hairDic.Add("NormalHighS", hairList[26]);
        hairDic.Add("PompadourS", hairList[27]);
        hairDic.Add("PompadourS_U", hairList[28]);
        hairDic.Add("PonytailS", hairList[29]);
        hairDic.Add("PonytailS_U", hairList[30]);
        hairDic.Add("PuffyLongS", hairList[31]);
        hairDic.Add("PuffyLongS_U", hairList[32]);
        hairDic.Add("PuffyShortS", hairList[33]);
        hairDic.Add("PuffyShortS_U", hairList[34]);
        hairDic.Add("RobotHeadS", hairList[35]);
        hairDic.Add("SidewinderS", hairList[36]);
        hairDic.Add("SlavemasterMaskS", hairList[37]);
        hairDic.Add("SpikyS", hairList[38]);
        hairDic.Add("SpikyS_U", hairList[39]);
        hairDic.Add("SpikyShortS", hairList[40]);
        hairDic.Add("SpikyShortS_U", hairList[41]);
        hairDic.Add("SuaveS", hairList[42]);
        hairDic.Add("WaveS", hairList[43]);
        hairDic.Add("WaveS_U", hairList[44]);
        hairDic.Add("WerewolfHeadS", hairList[45]);

        hairDic.Add("AfroSE", hairList[46]);
        hairDic.Add("AfroSE_U", hairList[47]);
        hairDic.Add("AssassinMaskSE", hairList[48]);
        hairDic.Add("BaldSE", hairList[49]);
        hairDic.Add("BaldingSE", hairList[50]);
        hairDic.Add("BangsLongSE", hairList[51]);
        hairDic.Add("BangsLongSE_U", hairList[52]);
        hairDic.Add("BangsMediumSE", hairList[53]);
        hairDic.Add("BangsMediumSE_U", hairList[54]);
        hairDic.Add("CurtainsSE", hairList[55]);
        hairDic.Add("CutoffSE", hairList[56]);
        hairDic.Add("CutoffSE_U", hairList[57]);
        hairDic.Add("FlatLongSE", hairList[58]);
        hairDic.Add("FlatLongSE_U", hairList[59]);
        hairDic.Add("GorillaHeadSE", hairList[60]);
        hairDic.Add("HoboBeardSE", hairList[61]);
        hairDic.Add("HoodieSE", hairList[62]);
        hairDic.Add("LeiaSE", hairList[63]);
        hairDic.Add("LeiaSE_U", hairList[64]);
        hairDic.Add("MessyLongSE", hairList[65]);
        hairDic.Add("MessyLongSE_U", hairList[66]);
        hairDic.Add("MilitarySE", hairList[67]);
        hairDic.Add("MohawkSE", hairList[68]);
        hairDic.Add("MohawkSE_U", hairList[69]);
        hairDic.Add("NormalSE", hairList[70]);
        hairDic.Add("NormalHighSE", hairList[71]);
        hairDic.Add("PompadourSE", hairList[72]);
        hairDic.Add("PompadourSE_U", hairList[73]);
        hairDic.Add("PonytailSE", hairList[74]);
        hairDic.Add("PonytailSE_U", hairList[75]);
        hairDic.Add("PuffyLongSE", hairList[76]);
        hairDic.Add("PuffyLongSE_U", hairList[77]);
        hairDic.Add("PuffyShortSE", hairList[78]);
        hairDic.Add("PuffyShortSE_U", hairList[79]);
        hairDic.Add("RobotHeadSE", hairList[80]);
        hairDic.Add("SidewinderSE", hairList[81]);
        hairDic.Add("SlavemasterMaskSE", hairList[82]);
        hairDic.Add("SpikySE", hairList[83]);
        hairDic.Add("SpikySE_U", hairList[84]);
        hairDic.Add("SpikyShortSE", hairList[85]);
        hairDic.Add("SpikyShortSE_U", hairList[86]);
        hairDic.Add("SuaveSE", hairList[87]);
        hairDic.Add("WaveSE", hairList[88]);
        hairDic.Add("WaveSE_U", hairList[89]);
        hairDic.Add("WerewolfHeadSE", hairList[90]);

        // Heads added after the main runs come as S and SE pairs at consecutive positions 91 to
        // 96.
        hairDic.Add("ButlerBotHeadS", hairList[91]);
        hairDic.Add("ButlerBotHeadSE", hairList[92]);
        hairDic.Add("CopBotHeadS", hairList[93]);
        hairDic.Add("CopBotHeadSE", hairList[94]);
        hairDic.Add("AlienHeadS", hairList[95]);
        hairDic.Add("AlienHeadSE", hairList[96]);

        // SlavemasterMaskSpecialS at 97 stands alone, with no SE key.
        hairDic.Add("SlavemasterMaskSpecialS", hairList[97]);

        // RobotPlayerHead takes 98 and 99. Position 99 is the highest read, which is why hairList
        // needs 100 sprites.
        hairDic.Add("RobotPlayerHeadS", hairList[98]);
        hairDic.Add("RobotPlayerHeadSE", hairList[99]);

        // Facial Hair Dic
        facialHairDic.Add("BeardS", facialHairList[0]);
        // Together with BeardS at position 0, four S keys are followed by their SE forms four
        // places later, for example MustacheS at 1 and MustacheSE at 5.
        facialHairDic.Add("MustacheS", facialHairList[1]);
        facialHairDic.Add("MustacheCircusS", facialHairList[2]);
        facialHairDic.Add("MustacheRedneckS", facialHairList[3]);
        facialHairDic.Add("BeardSE", facialHairList[4]);
        facialHairDic.Add("MustacheSE", facialHairList[5]);
        facialHairDic.Add("MustacheCircusSE", facialHairList[6]);
        facialHairDic.Add("MustacheRedneckSE", facialHairList[7]);
        // NoneS and NoneSE are real entries at 8 and 9, so even the None choice resolves to an
        // actual sprite from the list.
        facialHairDic.Add("NoneS", facialHairList[8]);
        facialHairDic.Add("NoneSE", facialHairList[9]);

        // Eyes Dic
        eyesDic.Add("EyesCannibalS", eyesList[0]);
        // Together with EyesCannibalS at position 0, five S keys are followed by their SE forms
        // five places later, for example EyesS at 2 and EyesSE at 7.
        eyesDic.Add("EyesDeadS", eyesList[1]);
        eyesDic.Add("EyesS", eyesList[2]);
        eyesDic.Add("EyesWideS", eyesList[3]);
        eyesDic.Add("EyesZombieS", eyesList[4]);
        eyesDic.Add("EyesCannibalSE", eyesList[5]);
        eyesDic.Add("EyesDeadSE", eyesList[6]);
        eyesDic.Add("EyesSE", eyesList[7]);
        eyesDic.Add("EyesWideSE", eyesList[8]);
        eyesDic.Add("EyesZombieSE", eyesList[9]);
        // EyesNarrow is appended as a consecutive pair at 10 and 11 instead of following the
        // five-place spacing.
        eyesDic.Add("EyesNarrowS", eyesList[10]);
        eyesDic.Add("EyesNarrowSE", eyesList[11]);

        // HeadPieces Dic
        if (gc.chineseVersion)
        {
            // When chineseVersion is true, CopHatS takes 26 instead of 0. Positions 0 to 10 hold S
            // keys and 11 to 21 hold SE keys, eleven places apart, for example HatBlueS at 5 and
            // HatBlueSE at 16.
            headPiecesDic.Add("CopHatS", headPiecesList[26]);
        }
        else
        {
            headPiecesDic.Add("CopHatS", headPiecesList[0]);
        }

        headPiecesDic.Add("DoctorHeadLampS", headPiecesList[1]);
        headPiecesDic.Add("GasMaskS", headPiecesList[2]);
        headPiecesDic.Add("HackerGlassesS", headPiecesList[3]);
        headPiecesDic.Add("HardHatS", headPiecesList[4]);
        headPiecesDic.Add("HatBlueS", headPiecesList[5]);
        headPiecesDic.Add("HatRedS", headPiecesList[6]);
        headPiecesDic.Add("SlaveHelmetS", headPiecesList[7]);
        headPiecesDic.Add("SoldierHelmetS", headPiecesList[8]);
        headPiecesDic.Add("SunglassesS", headPiecesList[9]);
        headPiecesDic.Add("ThiefHatS", headPiecesList[10]);

        if (gc.chineseVersion)
        {
            // CopHatSE switches between 11, which is 0 plus 11, and the alternate 27, which
            // follows the alternate CopHatS at 26.
            headPiecesDic.Add("CopHatSE", headPiecesList[27]);
        }
        else
        {
            headPiecesDic.Add("CopHatSE", headPiecesList[11]);
        }

        headPiecesDic.Add("DoctorHeadLampSE", headPiecesList[12]);
        headPiecesDic.Add("GasMaskSE", headPiecesList[13]);
        headPiecesDic.Add("HackerGlassesSE", headPiecesList[14]);
        headPiecesDic.Add("HardHatSE", headPiecesList[15]);
        headPiecesDic.Add("HatBlueSE", headPiecesList[16]);
        headPiecesDic.Add("HatRedSE", headPiecesList[17]);
        headPiecesDic.Add("SlaveHelmetSE", headPiecesList[18]);
        headPiecesDic.Add("SoldierHelmetSE", headPiecesList[19]);
        headPiecesDic.Add("SunglassesSE", headPiecesList[20]);
        headPiecesDic.Add("ThiefHatSE", headPiecesList[21]);

        // Fedora is appended as a consecutive pair at 22 and 23.
        headPiecesDic.Add("FedoraS", headPiecesList[22]);
        headPiecesDic.Add("FedoraSE", headPiecesList[23]);

        if (gc.chineseVersion)
        {
            // Positions 26 to 29 hold the alternate cop hats, with CopHat at 26 and 27 and Cop2Hat
            // at 28 and 29. They are read only when chineseVersion is true; positions 0, 11, 24
            // and 25 are read only otherwise.
            headPiecesDic.Add("Cop2HatS", headPiecesList[28]);
            headPiecesDic.Add("Cop2HatSE", headPiecesList[29]);
        }
        else
        {
            headPiecesDic.Add("Cop2HatS", headPiecesList[24]);
            headPiecesDic.Add("Cop2HatSE", headPiecesList[25]);
        }

        // Numbering resumes at 30 after the alternate block, so those four positions must stay in
        // the list in both modes.
        headPiecesDic.Add("HeadphonesS", headPiecesList[30]);
        headPiecesDic.Add("HeadphonesSE", headPiecesList[31]);

        headPiecesDic.Add("FireHelmetS", headPiecesList[32]);
        headPiecesDic.Add("FireHelmetSE", headPiecesList[33]);

        // MayorHatSE at 35 is the highest position read, which is why headPiecesList needs 36
        // sprites.
        headPiecesDic.Add("MayorHatS", headPiecesList[34]);
        headPiecesDic.Add("MayorHatSE", headPiecesList[35]);

        // Head Dic
        headDic.Add("Head", headList[0]);
        // Together with Head at position 0, the plain keys Head and HeadCannibal occupy 0 and 1
        // and their SE forms occupy 2 and 3. Unlike the other tables, the first form here carries
        // no S suffix.
        headDic.Add("HeadCannibal", headList[1]);
        headDic.Add("HeadSE", headList[2]);
        headDic.Add("HeadCannibalSE", headList[3]);
    }
}
