/*
 * Builds and animates an agent's layered 2D sprite rig, and handles the contacts that rig makes
 * with other agents and items. Awake caches every part sprite, its H child and its whole-body (WB)
 * copy by child index and by name, and fills a static colour palette once. Start2 and StartSetup
 * wait on gc until randomness and stats or loading are ready; StartSetup2 then rolls or reads
 * skin, hair and facial hair through oma, builds eight-direction sprite name tables, and registers
 * parts with shared materials. UpdateAnim swaps directional sprites when facing changes or
 * mustRefresh is set, and switches between the four part animators and the whole-body animator,
 * whose sprites SetWBSprites dresses for each pose. Trigger callbacks turn overlaps into stomp,
 * shock, charge and box-exit effects and NPC bumping, the landing and water methods toggle depth
 * mask, shadow, layers and the sprite animator, and RevertAllVars clears per-agent state so setup
 * can run again.
 */
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a GameObject whose grandparent carries the Agent and whose children form a fixed rig: a
/// head group, the body, the arms, the legs and a whole-body copy, plus named melee, gun, shadow
/// and attachment nodes. Awake binds several parts by child index, so reordering children in the
/// prefab rebinds those fields to other sprites.
/// </summary>
public class AgentHitbox : MonoBehaviour
{
    public GameController gc;
    public GameObject go;
    public Agent agent;
    public ObjectSprite objectSprite;
    /// <summary>
    /// "None" works as a sentinel. With it, UpdateAnim sets the facial hair sprite once and then
    /// skips it, and chooseFacialHairType hides both the live and the whole-body facial hair.
    /// RevertAllVars restores this value.
    /// </summary>
    public string facialHairType = "None";
    /// <summary>
    /// The eight agentSprite* lists are parallel. SpawnMaterialsLate appends one entry per part to
    /// each of them in the same order, so index i in every list, and in offMaterials and
    /// lightUpMaterials, refers to the same body part. Adding a part to one list without the others
    /// breaks that alignment.
    /// </summary>
    public List<tk2dSprite> agentSpriteList = new List<tk2dSprite>();
    public List<Renderer> agentSpriteRendererList = new List<Renderer>();
    public List<GameObject> agentSpriteGoList = new List<GameObject>();

    /// <summary>
    /// Per-agent copies of spawnerMain's shared material lists. Entry i is the normal-shader
    /// material or the light-up copy for the part at index i of agentSpriteList, because the shared
    /// lists are built in the same part order.
    /// </summary>
    public List<Material> offMaterials = new List<Material>();
    public List<Material> lightUpMaterials = new List<Material>();
    public List<Transform> agentSpriteTrList = new List<Transform>();
    /// <summary>
    /// The H lists hold the child sprite with an H suffix under each part (HairH under hair, BodyH
    /// under body and so on), kept at the same index as the parent part in the lists without H.
    /// </summary>
    public List<tk2dSprite> agentSpriteListH = new List<tk2dSprite>();
    public List<Renderer> agentSpriteRendererListH = new List<Renderer>();
    public List<GameObject> agentSpriteGoListH = new List<GameObject>();
    public List<Transform> agentSpriteTrListH = new List<Transform>();

    /// <summary>
    /// curPlayerDir records the facing seen at the end of the last UpdateAnim and decides when
    /// objectSprite refreshes its renderer. prevDir is updated only while the agent is alive and
    /// decides when directional head, hair and body sprites are swapped. "None" never equals a
    /// compass value, so the first live UpdateAnim swaps every sprite.
    /// </summary>
    public string curPlayerDir;
    public string prevDir = "None";
    /// <summary>
    /// Each of these six tables holds eight sprite names, indexed 0 to 7 in the order N, NE, E, SE,
    /// S, SW, W, NW. SetupBodyStrings fills them and UpdateAnim reads them with the same index
    /// order, so the two direction switches must stay in step.
    /// </summary>
    public List<string> agentBodyStrings = new List<string>();
    public List<string> headStrings = new List<string>();
    public List<string> eyesStrings = new List<string>();
    public List<string> eyesDeadStrings = new List<string>();
    public List<string> eyesNarrowStrings = new List<string>();
    public List<string> eyesWideStrings = new List<string>();
    /// <summary>
    /// Live part sprites used while the agent is upright. Awake binds them from the child
    /// hierarchy, and UpdateAnim sets their sprite ids for each facing.
    /// </summary>
    public tk2dSprite hair;
    public tk2dSprite facialHair;
    public tk2dSprite headPiece;
    public tk2dSprite eyes;
    public tk2dSprite head;
    public tk2dSprite body;
    public tk2dSprite arm1;
    public tk2dSprite arm2;
    public tk2dSprite heldItem;
    public tk2dSprite heldItem2;
    public tk2dSprite leg1;
    public tk2dSprite leg2;
    public tk2dSprite footwear1;
    public tk2dSprite footwear2;
    public tk2dSprite meleeArm1;
    public tk2dSprite meleeArm2;
    public tk2dSprite meleeWeapon;
    public tk2dSprite gunArm1;
    public tk2dSprite gunArm2;
    public tk2dSprite gunWeapon;

    /// <summary>
    /// Transform caches, so UpdateAnim and SetWBSprites can read and write positions without
    /// repeated component lookups.
    /// </summary>
    public Transform wholeBodyContainer;
    public GameObject wholeBodyGo;
    public Transform hairTR;
    public Transform hairWBTR;
    public Transform headPieceTr;
    public Transform headPieceWBTr;
    public Transform heldItemTR;
    public Transform heldItem2TR;

    /// <summary>
    /// H sprites are the named children of each live part, bound in Awake and registered beside
    /// their parents in SpawnMaterialsLate.
    /// </summary>
    public tk2dSprite hairH;
    public tk2dSprite facialHairH;
    public tk2dSprite headPieceH;
    public tk2dSprite eyesH;
    public tk2dSprite headH;
    public tk2dSprite bodyH;
    public tk2dSprite arm1H;
    public tk2dSprite arm2H;
    public tk2dSprite heldItemH;
    public tk2dSprite heldItem2H;
    public tk2dSprite leg1H;
    public tk2dSprite leg2H;
    public tk2dSprite footwear1H;
    public tk2dSprite footwear2H;
    public tk2dSprite meleeArm1H;
    public tk2dSprite meleeArm2H;
    public tk2dSprite meleeWeaponH;
    public tk2dSprite gunArm1H;
    public tk2dSprite gunArm2H;
    public tk2dSprite gunWeaponH;
    /// <summary>
    /// WB sprites mirror the live parts inside the whole-body rig. SetWBSprites gives them one
    /// fixed pose direction while the agent is dead, asleep, sitting, tripped, dancing or falling.
    /// </summary>
    public tk2dSprite hairWB;
    public tk2dSprite facialHairWB;
    public tk2dSprite headPieceWB;
    public tk2dSprite eyesWB;
    public tk2dSprite headWB;
    public tk2dSprite bodyWB;
    public tk2dSprite arm1WB;
    public tk2dSprite arm2WB;
    public tk2dSprite leg1WB;
    public tk2dSprite leg2WB;
    public tk2dSprite footwear1WB;
    public tk2dSprite footwear2WB;
    public tk2dSprite heldItemWB;
    public tk2dSprite shadow;
    public tk2dSprite hairWBH;
    public tk2dSprite facialHairWBH;
    public tk2dSprite headPieceWBH;
    public tk2dSprite eyesWBH;
    public tk2dSprite headWBH;
    public tk2dSprite bodyWBH;
    public tk2dSprite arm1WBH;
    public tk2dSprite arm2WBH;
    public tk2dSprite leg1WBH;
    public tk2dSprite leg2WBH;
    public tk2dSprite footwear1WBH;
    public tk2dSprite footwear2WBH;
    public tk2dSprite heldItemWBH;
    public tk2dSprite attachmentImage;
    public GameObject eyesWBGO;
    public GameObject shadowGO;
    public Transform shadowTr;

    /// <summary>
    /// GetColorFromString writes skinColor, hairColor, legsColor, bodyColor and eyesColor.
    /// facialHairColor is only copied from hairColor in chooseHairColor, and footwearColor is only
    /// set in Awake.
    /// </summary>
    public Color32 skinColor;
    public Color32 hairColor;
    public Color32 facialHairColor;
    public Color32 bodyColor;
    public Color32 legsColor;
    public Color32 footwearColor;
    public Color32 eyesColor;

    /// <summary>
    /// Colour names chosen by the choose methods; SetupFeatures copies them into gc.sessionDataBig
    /// for local players.
    /// </summary>
    public string hairColorName;
    public string facialHairColorName;
    public string skinColorName;
    public string hairType;
    public string headPieceType;
    /// <summary>
    /// Set true by chooseFacialHairType when facial hair is allowed. SetupFeatures resets it to
    /// false before a fresh roll, and RevertAllVars clears it as well.
    /// </summary>
    public bool canHaveFacialHair;
    /// <summary>
    /// True when the current hairType is listed in the "CantShowUnderHeadPiece" table. Combined
    /// with a headpiece whose cantShowHair is set, the hair switches to its "_U" sprite.
    /// </summary>
    public bool cantShowHairUnderHeadPiece;
    /// <summary>
    /// Local y of the headpiece. 0.16 is the default and is never written to the transform;
    /// SetUsesNewHead raises it to 0.28 for three head types, and UpdateAnim then applies the
    /// raised value.
    /// </summary>
    public float headPiecePosY;
    /// <summary>
    /// True when hairType is in "NotHairStyles" but is neither "Hoodie" nor "AssassinMask". When
    /// set, headpieces marked behindHair get the same z placement as other headpieces.
    /// </summary>
    public bool notHairStyle2;
    /// <summary>
    /// When true, SetupFeatures keeps the existing skin, hair type and hair colour instead of
    /// rolling new ones. SetupFeatures forces it true for Custom agents, and false for local
    /// players under NewCharacterEveryLevel and for possessed zombies.
    /// </summary>
    public bool hasSetup;
    public Vector3 hairPos;
    public Vector3 facialHairPos;
    public Vector3 headPiecePos;
    public Vector3 eyesPos;
    public Vector3 headPos;
    public Vector3 bodyPos;
    public Vector3 arm1Pos;
    public Vector3 arm2Pos;
    public Vector3 heldItemPos;
    public Vector3 heldItem2Pos;
    public Vector3 leg1Pos;
    public Vector3 leg2Pos;
    /// <summary>
    /// heldItemWBRenderer copies heldItemRenderer's enabled state in SetWBSprites, so the
    /// whole-body pose shows a held item only when the live one is visible.
    /// </summary>
    public Renderer heldItemRenderer;
    public Renderer heldItem2Renderer;
    public Renderer heldItemWBRenderer;
    /// <summary>
    /// Animators on children 0 to 4. The first four drive the separate head, body, arms and legs,
    /// and the fifth drives the whole-body rig. UpdateAnim keeps only one of the two groups active
    /// at a time.
    /// </summary>
    public Animator headAnim;
    public Animator bodyAnim;
    public Animator armsAnim;
    public Animator legsAnim;
    public Animator wholeBodyAnim;
    /// <summary>
    /// Name of the last clip passed to PlayWholeBodyAnim. PlayWholeBodyAnim2 rechecks it two frames
    /// later, so a newer clip is not frozen.
    /// </summary>
    public string wholeBodyAnimType;
    public Transform armsTr;
    public Transform legsTr;

    /// <summary>
    /// Starts as "Normal", and ChangeHitBox only acts when the requested type differs. A first
    /// ChangeHitBox("Normal") therefore leaves the colliders as the prefab set them.
    /// </summary>
    private string hitBoxType = "Normal";
    /// <summary>
    /// Chosen skin name. It stays empty until chooseSkinColor runs, and chooseHairColor reads it to
    /// force black hair on "BlackSkin" and "LightBlackSkin".
    /// </summary>
    private string skinColorChoice = "";
    /// <summary>
    /// Item GameObjects this dead body has already knocked in HitAgent. An item in the list is
    /// skipped, and RevertAllVars clears the list.
    /// </summary>
    public List<GameObject> objectList = new List<GameObject>();
    /// <summary>
    /// While true, HitAgent never knocks items; RevertAllVars sets it back to true.
    /// </summary>
    public bool dontHitItems = true;
    /// <summary>
    /// Static guard, so the first Awake of any AgentHitbox fills the shared palette below and every
    /// later instance skips that work.
    /// </summary>
    public static bool setColors;
    /// <summary>
    /// Shared palette that GetColorFromString reads by name. Values are assigned in Awake, not at
    /// declaration, so they hold default values until the first instance wakes. initialColor and
    /// skinClear have no name in GetColorFromString's switch.
    /// </summary>
    public static Color32 white;
    public static Color32 black;
    public static Color32 grey;
    public static Color32 brown;
    public static Color32 blonde;
    public static Color32 orange;
    public static Color32 red;
    public static Color32 green;
    public static Color32 pink;
    public static Color32 blue;
    public static Color32 purple;
    public static Color32 yellow;
    public static Color initialColor;
    public static Color32 skinWhite;
    public static Color32 skinPink;
    public static Color32 skinPale;
    public static Color32 skinSuperPale;
    public static Color32 skinMixed;
    public static Color32 skinGold;
    public static Color32 skinLightBlack;
    public static Color32 skinBlack;
    public static Color32 skinGorilla;
    public static Color32 skinRobot;
    public static Color32 skinRobotPlayer;
    public static Color32 skinCopBot;
    public static Color32 skinButlerBot;
    public static Color32 skinWerewolf;
    public static Color32 skinMech;
    public static Color32 skinAlien;
    public static Color32 skinZombie1;
    public static Color32 skinZombie2;
    public static Color32 skinZombie3;
    public static Color32 skinZombie4;
    public static Color32 skinClear;
    /// <summary>
    /// Agents hit by ElectroTouch or by a charge in the last 0.5 seconds. TouchRecentlyHit adds and
    /// removes entries; while an agent is listed it still takes knockback but no fresh damage from
    /// those two effects.
    /// </summary>
    public List<Agent> touchRecentlyHitAgents;
    /// <summary>
    /// Both hashes are only reset to 0 in RevertAllVars.
    /// </summary>
    private int walkSpeedHash;
    private int dirHash;
    /// <summary>
    /// 0 means the separate part animators are active, 1 means the whole-body pose is showing, and
    /// 2 marks the call in which UpdateAnim switched back from 1. The end of UpdateAnim turns 2
    /// into 0, so 2 never survives a call.
    /// </summary>
    public int wholeBodyMode;
    /// <summary>
    /// Set by StartSetup2 before any feature work, so StartSetup and Start2 do not run setup twice.
    /// UpdateAnim does nothing until it is true.
    /// </summary>
    public bool didSetup;
    /// <summary>
    /// RandomSelection component taken from gc.scriptObject in Awake; every table-driven feature
    /// roll goes through it.
    /// </summary>
    private RandomSelection rnd;
    /// <summary>
    /// Forces UpdateAnim to redo directional sprites and the renderer refresh on its next call even
    /// when facing has not changed. UpdateAnim clears it at the end of the call.
    /// </summary>
    public bool mustRefresh;
    /// <summary>
    /// Each flag records that the matching sprite is already cleared, so UpdateAnim can skip
    /// repeating the same SetSprite call on later swaps.
    /// </summary>
    public bool headpieceClear;
    public bool hairClear;
    public bool eyesClear;
    public bool facialHairClear;
    /// <summary>
    /// Guards part registration in SpawnMaterialsLate, so the parallel lists are filled once per
    /// component. RevertAllVars does not clear it.
    /// </summary>
    public bool didSpawnMaterials;
    /// <summary>
    /// gotRollerSkating makes UpdateAnim read the roller-skate traits once, and rollerSkating keeps
    /// the result. Both are only reset by RevertAllVars, so a trait gained later is not seen until
    /// then.
    /// </summary>
    public bool gotRollerSkating;
    public bool rollerSkating;
    /// <summary>
    /// Caches references and builds the static palette. Every lookup assumes the prefab layout: a
    /// missing child or node name throws here and leaves every later field in this method unset.
    /// </summary>
    private void Awake()
    {
        gc = GameController.gameController;
        go = base.gameObject;
        // Runs for the first instance only; the flag is set before the values, and nothing in this
        // class sets it back.
        if (!AgentHitbox.setColors)
        {
            AgentHitbox.setColors = true;
            AgentHitbox.white = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
            AgentHitbox.black = new Color32(70, 70, 70, byte.MaxValue);
            AgentHitbox.grey = new Color32(120, 120, 120, byte.MaxValue);
            AgentHitbox.brown = new Color32(133, 65, 28, byte.MaxValue);
            AgentHitbox.blonde = new Color32(232, 226, 35, byte.MaxValue);
            AgentHitbox.orange = new Color32(199, 70, 0, byte.MaxValue);
            AgentHitbox.red = new Color32(133, 14, 14, byte.MaxValue);
            AgentHitbox.green = new Color32(0, 161, 14, byte.MaxValue);
            AgentHitbox.pink = new Color32(217, 60, 161, byte.MaxValue);
            AgentHitbox.blue = new Color32(60, 81, 217, byte.MaxValue);
            AgentHitbox.purple = new Color32(152, 0, 161, byte.MaxValue);
            // initialColor is a Color; the Color32 value converts implicitly.
            AgentHitbox.initialColor = new Color32(152, 0, 160, byte.MaxValue);
            AgentHitbox.yellow = (Color32)Color.yellow;
            AgentHitbox.skinPink = new Color32(byte.MaxValue, 166, 133, byte.MaxValue);
            AgentHitbox.skinPale = new Color32(249, 197, 158, byte.MaxValue);
            AgentHitbox.skinSuperPale = new Color32(byte.MaxValue, 225, 225, byte.MaxValue);
            AgentHitbox.skinWhite = new Color32(248, 179, 128, byte.MaxValue);
            AgentHitbox.skinGold = new Color32(221, 152, 89, byte.MaxValue);
            AgentHitbox.skinMixed = new Color32(199, 129, 75, byte.MaxValue);
            AgentHitbox.skinLightBlack = new Color32(156, 104, 26, byte.MaxValue);
            AgentHitbox.skinBlack = new Color32(128, 80, 7, byte.MaxValue);
            AgentHitbox.skinGorilla = new Color32(128, 128, 128, byte.MaxValue);
            AgentHitbox.skinRobot = new Color32(23, 76, 90, byte.MaxValue);
            AgentHitbox.skinRobotPlayer = new Color32(100, 150, 150, byte.MaxValue);
            AgentHitbox.skinCopBot = new Color32(64, 87, 111, byte.MaxValue);
            AgentHitbox.skinButlerBot = new Color32(64, 87, 111, byte.MaxValue);
            AgentHitbox.skinWerewolf = new Color32(128, 128, 128, byte.MaxValue);
            AgentHitbox.skinMech = new Color32(41, 108, 87, byte.MaxValue);
            AgentHitbox.skinAlien = new Color32(128, 128, 128, byte.MaxValue);
            AgentHitbox.skinZombie1 = new Color32(60, 195, 73, byte.MaxValue);
            AgentHitbox.skinZombie2 = new Color32(40, 159, 51, byte.MaxValue);
            AgentHitbox.skinZombie3 = new Color32(70, 129, 76, byte.MaxValue);
            AgentHitbox.skinZombie4 = new Color32(47, 96, 51, byte.MaxValue);
            AgentHitbox.skinClear = new Color32(0, 0, 0, 0);
        }
        // The Agent sits two transforms above this hitbox; transform.parent.transform is the same
        // object as transform.parent.
        this.agent = base.transform.parent.transform.parent.GetComponent<Agent>();
        // Must come after the palette block, because GetColorFromString reads the static white; it
        // gives eyesColor opaque white.
        this.GetColorFromString("White", "Eyes");
        // Fixed defaults for legs and footwear. GetColorFromString with "Legs" is the only other
        // writer of legsColor in this class.
        this.legsColor = new Color32(64, 64, 64, byte.MaxValue);
        this.footwearColor = new Color32(0, byte.MaxValue, 213, byte.MaxValue);
        // Child 0 is the head group, whose children 0 to 4 are hair, facial hair, headpiece, eyes
        // and head in that order. Child 1 is the body, child 2 holds both arms, child 3 both legs.
        // The whole-body rig repeats this order below.
        this.hair = base.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
        this.facialHair = base.transform.GetChild(0).transform.GetChild(1).GetComponent<tk2dSprite>();
        this.headPiece = base.transform.GetChild(0).transform.GetChild(2).GetComponent<tk2dSprite>();
        this.eyes = base.transform.GetChild(0).transform.GetChild(3).GetComponent<tk2dSprite>();
        this.head = base.transform.GetChild(0).transform.GetChild(4).GetComponent<tk2dSprite>();
        this.body = base.transform.GetChild(1).GetComponent<tk2dSprite>();
        this.arm1 = base.transform.GetChild(2).transform.GetChild(0).GetComponent<tk2dSprite>();
        this.arm2 = base.transform.GetChild(2).transform.GetChild(1).GetComponent<tk2dSprite>();
        // Each held item is the first child of its arm, so it follows the arm's animation.
        this.heldItem = this.arm1.transform.GetChild(0).GetComponent<tk2dSprite>();
        this.heldItem2 = this.arm2.transform.GetChild(0).GetComponent<tk2dSprite>();
        this.leg1 = base.transform.GetChild(3).transform.GetChild(0).GetComponent<tk2dSprite>();
        this.leg2 = base.transform.GetChild(3).transform.GetChild(1).GetComponent<tk2dSprite>();
        // From here many nodes are found by name. A renamed node makes Find return null and the
        // following GetComponent call throw.
        this.footwear1 = this.leg1.transform.Find("Footwear1").GetComponent<tk2dSprite>();
        this.footwear2 = this.leg2.transform.Find("Footwear2").GetComponent<tk2dSprite>();
        // The melee rig is nested two containers deep; its weapon sprite is the MeleeHitbox node
        // under the first melee arm.
        Transform transform = base.transform.Find("MeleeContainer").transform.Find("MeleeContainer2").transform.Find("Melee").transform;
        this.meleeArm1 = transform.Find("MeleeArm1").GetComponent<tk2dSprite>();
        this.meleeArm2 = transform.Find("MeleeArm2").GetComponent<tk2dSprite>();
        this.meleeWeapon = this.meleeArm1.transform.Find("MeleeHitbox").GetComponent<tk2dSprite>();
        // The gun rig follows the same nesting, with GunSprite as a sibling of the two gun arms.
        Transform transform2 = base.transform.Find("GunContainer").transform.Find("GunContainer2").transform.Find("Gun").transform;
        this.gunArm1 = transform2.Find("GunArm1").GetComponent<tk2dSprite>();
        this.gunArm2 = transform2.Find("GunArm2").GetComponent<tk2dSprite>();
        this.gunWeapon = transform2.Find("GunSprite").GetComponent<tk2dSprite>();
        // The shadow's GameObject, transform and sprite are cached separately, because the water
        // and landing code toggles the GameObject often.
        this.shadowGO = base.transform.Find("Shadow").gameObject;
        this.shadowTr = shadowGO.transform;
        this.shadow = shadowGO.GetComponent<tk2dSprite>();
        // Each H sprite is a named child of its part, for example "HairH" under hair, and is
        // registered next to that part in SpawnMaterialsLate.
        this.hairH = hair.transform.Find("HairH").GetComponent<tk2dSprite>();
        this.headH = this.head.transform.Find("HeadH").GetComponent<tk2dSprite>();
        this.facialHairH = facialHair.transform.Find("FacialHairH").GetComponent<tk2dSprite>();
        this.headPieceH = this.headPiece.transform.Find("HeadPieceH").GetComponent<tk2dSprite>();
        this.eyesH = this.eyes.transform.Find("EyesH").GetComponent<tk2dSprite>();
        this.bodyH = this.body.transform.Find("BodyH").GetComponent<tk2dSprite>();
        this.arm1H = this.arm1.transform.Find("Arm1H").GetComponent<tk2dSprite>();
        this.arm2H = this.arm2.transform.Find("Arm2H").GetComponent<tk2dSprite>();
        this.heldItemH = this.heldItem.transform.Find("HeldItemH").GetComponent<tk2dSprite>();
        this.heldItem2H = this.heldItem2.transform.Find("HeldItem2H").GetComponent<tk2dSprite>();
        this.leg1H = this.leg1.transform.Find("Leg1H").GetComponent<tk2dSprite>();
        this.leg2H = this.leg2.transform.Find("Leg2H").GetComponent<tk2dSprite>();
        this.footwear1H = this.footwear1.transform.Find("Footwear1H").GetComponent<tk2dSprite>();
        this.footwear2H = this.footwear2.transform.Find("Footwear2H").GetComponent<tk2dSprite>();
        this.meleeArm1H = this.meleeArm1.transform.Find("MeleeArm1H").GetComponent<tk2dSprite>();
        this.meleeArm2H = this.meleeArm2.transform.Find("MeleeArm2H").GetComponent<tk2dSprite>();
        this.meleeWeaponH = this.meleeWeapon.transform.Find("MeleeHitboxH").GetComponent<tk2dSprite>();
        this.gunArm1H = this.gunArm1.transform.Find("GunArm1H").GetComponent<tk2dSprite>();
        this.gunArm2H = this.gunArm2.transform.Find("GunArm2H").GetComponent<tk2dSprite>();
        this.gunWeaponH = this.gunWeapon.transform.Find("GunSpriteH").GetComponent<tk2dSprite>();
        // Skin, hair, facial hair and body colours start as opaque white until the choose methods
        // replace them.
        this.skinColor = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
        this.hairColor = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
        this.facialHairColor = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
        this.bodyColor = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
        this.objectSprite = base.GetComponent<ObjectSprite>();
        // Requires gc.scriptObject to carry a RandomSelection component.
        this.rnd = gc.scriptObject.GetComponent<RandomSelection>();
        // Animator indices follow the child layout above; child 4 is the whole-body rig.
        this.headAnim = base.transform.GetChild(0).GetComponent<Animator>();
        this.bodyAnim = base.transform.GetChild(1).GetComponent<Animator>();
        this.armsAnim = base.transform.GetChild(2).GetComponent<Animator>();
        this.legsAnim = base.transform.GetChild(3).GetComponent<Animator>();
        this.wholeBodyAnim = base.transform.GetChild(4).GetComponent<Animator>();
        // SetWBSprites rotates wholeBodyContainer to 270 degrees for arrests and 90 for other
        // lying poses. UpdateAnim toggles wholeBodyGo.
        this.wholeBodyContainer = base.transform.Find("WholeBody").transform.Find("WholeBodyContainer").transform;
        this.wholeBodyGo = base.transform.Find("WholeBody").gameObject;
        this.armsTr = this.armsAnim.transform;
        this.legsTr = this.legsAnim.transform;
        // transform3 is the first child of child 4 and repeats the live layout: child 0 is the
        // head group with hair, facial hair, headpiece, eyes and head, followed by body, arms and
        // legs.
        Transform transform3 = base.transform.GetChild(4).transform.GetChild(0).transform;
        this.hairWB = transform3.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
        this.facialHairWB = transform3.GetChild(0).transform.GetChild(1).GetComponent<tk2dSprite>();
        this.headPieceWB = transform3.GetChild(0).transform.GetChild(2).GetComponent<tk2dSprite>();
        this.eyesWB = transform3.GetChild(0).transform.GetChild(3).GetComponent<tk2dSprite>();
        this.headWB = transform3.GetChild(0).transform.GetChild(4).GetComponent<tk2dSprite>();
        this.bodyWB = transform3.GetChild(1).GetComponent<tk2dSprite>();
        this.arm1WB = transform3.GetChild(2).transform.GetChild(0).GetComponent<tk2dSprite>();
        this.arm2WB = transform3.GetChild(2).transform.GetChild(1).GetComponent<tk2dSprite>();
        this.leg1WB = transform3.GetChild(3).transform.GetChild(0).GetComponent<tk2dSprite>();
        this.leg2WB = transform3.GetChild(3).transform.GetChild(1).GetComponent<tk2dSprite>();
        this.footwear1WB = this.leg1WB.transform.Find("Footwear1").GetComponent<tk2dSprite>();
        this.footwear2WB = this.leg2WB.transform.Find("Footwear2").GetComponent<tk2dSprite>();
        // The whole-body rig has one held item, found by name under its first arm.
        this.heldItemWB = this.arm1WB.transform.Find("HeldItem").GetComponent<tk2dSprite>();
        this.hairWBH = hairWB.transform.Find("HairH").GetComponent<tk2dSprite>();
        this.facialHairWBH = facialHairWB.transform.Find("FacialHairH").GetComponent<tk2dSprite>();
        this.headPieceWBH = headPieceWB.transform.Find("HeadPieceH").GetComponent<tk2dSprite>();
        this.eyesWBH = eyesWB.transform.Find("EyesH").GetComponent<tk2dSprite>();
        this.headWBH = headWB.transform.Find("HeadH").GetComponent<tk2dSprite>();
        this.bodyWBH = bodyWB.transform.Find("BodyH").GetComponent<tk2dSprite>();
        this.arm1WBH = arm1WB.transform.Find("Arm1H").GetComponent<tk2dSprite>();
        this.arm2WBH = arm2WB.transform.Find("Arm2H").GetComponent<tk2dSprite>();
        this.leg1WBH = leg1WB.transform.Find("Leg1H").GetComponent<tk2dSprite>();
        this.leg2WBH = leg2WB.transform.Find("Leg2H").GetComponent<tk2dSprite>();
        this.footwear1WBH = footwear1WB.transform.Find("Footwear1H").GetComponent<tk2dSprite>();
        this.footwear2WBH = footwear2WB.transform.Find("Footwear2H").GetComponent<tk2dSprite>();
        this.heldItemWBH = heldItemWB.transform.Find("HeldItemH").GetComponent<tk2dSprite>();
        this.attachmentImage = base.transform.Find("AttachmentImage").GetComponent<tk2dSprite>();
        // Cached GameObject, so SetWBSprites can check activeSelf and toggle the whole-body eyes
        // cheaply.
        this.eyesWBGO = eyesWB.gameObject;
        this.heldItemRenderer = this.heldItem.GetComponent<Renderer>();
        this.heldItem2Renderer = this.heldItem2.GetComponent<Renderer>();
        this.heldItemWBRenderer = this.heldItemWB.GetComponent<Renderer>();
        // Hair and headpiece transforms on both rigs are cached because their z values are
        // compared every time a headpiece is placed.
        this.hairTR = this.hair.transform;
        this.hairWBTR = this.hairWB.transform;
        this.headPieceTr = this.headPiece.transform;
        this.headPieceWBTr = this.headPieceWB.transform;
        this.heldItemTR = this.heldItem.transform;
        this.heldItem2TR = this.heldItem2.transform;
        // Default headpiece height. SetUsesNewHead may raise it, and UpdateAnim only writes it to
        // the transform when it differs from this value.
        this.headPiecePosY = 0.16f;
    }
    /// <summary>
    /// Returns the hitbox to its pre-setup state so Start2 can run setup again: it reactivates
    /// objects, clears feature names and flags, and resets animator speeds and scales. Sprite
    /// lists, material lists and didSpawnMaterials are kept, so SpawnMaterialsLate does not
    /// register parts a second time.
    /// </summary>
    public void RevertAllVars()
    {
        // Reactivates this rig, which SpawnMaterialsLate turns off for object agents.
        go.SetActive(true);
        // Mouse boxes are only touched when not consoleVersion, the same rule as ChangeHitBox.
        if (!gc.consoleVersion)
        {
            agent.agentMouseBoxNormal.gameObject.SetActive(true);
            agent.agentMouseBoxDead.gameObject.SetActive(false);
        }
        this.shadowGO.SetActive(true);
        this.eyes.gameObject.SetActive(true);
        this.head.gameObject.SetActive(true);
        this.headPiece.gameObject.SetActive(true);
        this.shadow.GetComponent<MeshRenderer>().enabled = true;
        // An empty curPlayerDir and a prevDir of "None" never match a compass value, so the next
        // UpdateAnim after setup swaps every directional sprite and refreshes the renderer.
        this.curPlayerDir = "";
        this.hairType = "";
        this.facialHairType = "None";
        this.headPieceType = "";
        this.canHaveFacialHair = false;
        this.cantShowHairUnderHeadPiece = false;
        this.headPiecePosY = 0.16f;
        this.notHairStyle2 = false;
        this.hasSetup = false;
        // Clearing didSetup lets Start2 start StartSetup again, and makes UpdateAnim return early
        // until setup has finished.
        this.didSetup = false;
        this.hasSetup = false;
        this.prevDir = "None";
        this.walkSpeedHash = 0;
        this.dirHash = 0;
        this.wholeBodyMode = 0;
        this.didSetup = false;
        this.mustRefresh = false;
        this.headpieceClear = false;
        this.hairClear = false;
        this.eyesClear = false;
        this.facialHairClear = false;
        // ChangeHitBox only acts if hitBoxType is not already "Normal"; the mouse boxes were set
        // directly above for the case where it already is.
        ChangeHitBox("Normal");
        this.skinColorChoice = "";
        // The dead-body item list starts empty again, so items can be knocked anew.
        this.objectList.Clear();
        this.dontHitItems = true;
        // Removes any mirroring that UpdateAnim or SetWBSprites left on the whole-body rig and its
        // held item.
        this.wholeBodyAnim.transform.localScale = new Vector3(1f, 1f, 1f);
        this.heldItemWB.transform.localScale = new Vector3(1f, 1f, 1f);
        // Part animators may have been disabled by other code; they are re-enabled and reset to
        // normal speed here.
        this.headAnim.enabled = true;
        this.armsAnim.enabled = true;
        this.legsAnim.enabled = true;
        this.bodyColor = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
        this.armsAnim.speed = 1f;
        this.legsAnim.speed = 1f;
        this.headAnim.speed = 1f;
        this.bodyAnim.speed = 1f;
        // Clearing gotRollerSkating makes the next walking UpdateAnim read the roller-skate traits
        // again.
        this.gotRollerSkating = false;
        this.rollerSkating = false;
        // Footwear starts hidden on both rigs.
        this.footwear1.gameObject.SetActive(false);
        this.footwear2.gameObject.SetActive(false);
        this.footwear1WB.gameObject.SetActive(false);
        this.footwear2WB.gameObject.SetActive(false);

        // Ends any ElectroTouch or charge cooldown still pending, including entries whose
        // TouchRecentlyHit coroutine stopped when the GameObject was disabled.
        touchRecentlyHitAgents.Clear();
    }
    private void Start()
    {
        // Start delegates to Start2, which other code can call again after RevertAllVars.
        Start2();
    }
    public void Start2()
    {
        if (!gc.serverPlayer)
        {
            _ = gc.rnd.setupRandomness;
        }
        // Setup only starts when it has not run yet and the Agent's GameObject is active. The
        // coroutine runs on gc, so it keeps going even if this GameObject is disabled later.
        if (!this.didSetup && this.agent.go.activeSelf)
        {
            gc.StartCoroutine(this.StartSetup());
        }
    }
    /// <summary>
    /// Polls once per frame until gc.rnd has loaded its randomness, and either the agent's stats
    /// are set up or the level has finished loading.
    /// </summary>
    public IEnumerator StartSetup()
    {
        while (!gc.rnd.loadedRandomness || (!this.agent.setupStats && !gc.loadComplete))
        {
            yield return null;
        }
        // Checked again after waiting, because another path may have set didSetup meanwhile.
        if (!didSetup)
        {
            this.StartSetup2();
        }
        yield break;
    }
    /// <summary>
    /// Does setup in a fixed order: feature rolls (now or deferred), direction string tables, part
    /// registration and materials (one frame later while loading), whole-body sprites, and forced
    /// animation while loading.
    /// </summary>
    public void StartSetup2()
    {
        // An empty agentName or the "Playerr" placeholder means the agent is not identified yet.
        // Setup is skipped and didSetup stays false, so a later Start2 can retry. The placeholder
        // is accepted only in debugMode outside fourPlayerMode.
        if (agent.agentName == "" || (agent.agentName == "Playerr" && (!gc.debugMode || gc.fourPlayerMode)))
        {
            return;
        }
        // Set before any work, so a second StartSetup that was waiting in parallel does not run
        // this again.
        this.didSetup = true;
        // The tables are cleared first, so an early UpdateAnim cannot read entries from a previous
        // setup.
        this.agentBodyStrings.Clear();
        this.headStrings.Clear();
        this.eyesStrings.Clear();
        this.eyesDeadStrings.Clear();
        this.eyesNarrowStrings.Clear();
        this.eyesWideStrings.Clear();
        // Ordinary NPCs that are new to this level roll features now. DummyAgent, BackupAgent,
        // Playerr-named agents and NPCs from the previous level skip the roll, except non-local
        // agents in multiplayer, which also run SetupFeatures; the rest rebuild their string
        // tables once a real name appears.
        if (((Object)this.agent).name != "DummyAgent" && !base.name.Contains("BackupAgent") && !((Object)this.agent).name.Contains("Playerr") && this.agent.npcFromPreviousLevel == 0)
        {
            this.SetupFeatures();
        }
        else if (gc.multiplayerMode && !this.agent.localPlayer)
        {
            this.SetupFeatures();
        }
        else
        {
            gc.StartCoroutine(this.SetupStringsLate());
        }
        // Hidden agents lose their shadow renderer on clients; the server leaves its shadow
        // renderer on.
        if (!gc.serverPlayer && this.agent.oma.hidden)
        {
            this.shadow.GetComponent<MeshRenderer>().enabled = false;
        }
        // Runs on every path, including the deferred one, so the tables are filled before any
        // UpdateAnim sees didSetup true. SetupStringsLate rebuilds them once the name is final.
        this.SetupBodyStrings();
        // Part registration and material setup run as a coroutine on gc, which delays them one
        // frame while loading.
        gc.StartCoroutine(this.SpawnMaterialsLate());
        // Gives the whole-body sprites their first values from the current state, before any
        // whole-body clip is played.
        this.SetWBSprites();
        if (!gc.loadComplete)
        {
            // Forced animation is only needed while the level is still loading.
            gc.StartCoroutine(this.PreGameAnimSet());
        }
    }
    /// <summary>
    /// While loading, reapplies AlwaysAnimate every frame so the animators keep evaluating even
    /// when off-screen. Once loadComplete is true, it switches them to CullCompletely, which stops
    /// them while not visible. Any exception from the assignments is swallowed, so the loop keeps
    /// running.
    /// </summary>
    private IEnumerator PreGameAnimSet()
    {
        while (!gc.loadComplete)
        {
            try
            {
                this.headAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                this.armsAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                this.legsAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                this.legsAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                this.wholeBodyAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            }
            catch
            {
            }
            yield return null;
        }
        // Runs once, right after loading completes.
        try
        {
            this.headAnim.cullingMode = AnimatorCullingMode.CullCompletely;
            this.armsAnim.cullingMode = AnimatorCullingMode.CullCompletely;
            this.legsAnim.cullingMode = AnimatorCullingMode.CullCompletely;
            this.legsAnim.cullingMode = AnimatorCullingMode.CullCompletely;
            this.wholeBodyAnim.cullingMode = AnimatorCullingMode.CullCompletely;
        }
        catch
        {
        }
    }
    /// <summary>
    /// Registers 33 sprite parts (14 live, 12 whole-body plus the whole-body held item, and 6 melee
    /// and gun sprites) into the eight parallel lists. Only the first agent builds spawnerMain's
    /// shared off and light-up material lists, in the same order, and every agent then copies those
    /// shared lists, so material entry i matches sprite entry i.
    /// </summary>
    public IEnumerator SpawnMaterialsLate()
    {
        // A single yield, not a loop: while loading, registration moves back one frame but does
        // not wait for loading to finish.
        if (!gc.loadComplete)
        {
            yield return null;
        }
        // Only the first run per component registers parts; later runs go straight to copying
        // materials.
        if (!didSpawnMaterials)
        {
            this.agentSpriteList.Add(this.hair);
            this.agentSpriteListH.Add(this.hairH);
            this.agentSpriteGoList.Add(this.hair.gameObject);
            this.agentSpriteGoListH.Add(this.hairH.gameObject);
            this.agentSpriteTrList.Add(this.hair.transform);
            this.agentSpriteTrListH.Add(this.hairH.transform);
            this.agentSpriteRendererList.Add(this.hair.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.hairH.GetComponent<Renderer>());
            // material and item are reused by every block below; each block assigns them before
            // use.
            Material material;
            Material item;
            // spawnerMain.setAgentMaterials stays false until the first agent finishes
            // registration. That agent sets gc.normalShader on the shared source material itself,
            // records it as the off material, and adds an instantiated copy with gc.lightUpShader
            // as the light-up material.
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.hairsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            // Every part below follows the same pattern: one entry in each of the eight lists,
            // then, for the first agent only, one off and light-up pair, picked by part kind.
            this.agentSpriteList.Add(this.facialHair);
            this.agentSpriteListH.Add(this.facialHairH);
            this.agentSpriteGoList.Add(this.facialHair.gameObject);
            this.agentSpriteGoListH.Add(this.facialHairH.gameObject);
            this.agentSpriteTrList.Add(this.facialHair.transform);
            this.agentSpriteTrListH.Add(this.facialHairH.transform);
            this.agentSpriteRendererList.Add(this.facialHair.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.facialHairH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.facialHairsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            // Headpieces use headPiecesMaterial, facial hair facialHairsMaterial and hair
            // hairsMaterial; their whole-body copies further down use the same materials.
            this.agentSpriteList.Add(this.headPiece);
            this.agentSpriteListH.Add(this.headPieceH);
            this.agentSpriteGoList.Add(this.headPiece.gameObject);
            this.agentSpriteGoListH.Add(this.headPieceH.gameObject);
            this.agentSpriteTrList.Add(this.headPiece.transform);
            this.agentSpriteTrListH.Add(this.headPieceH.transform);
            this.agentSpriteRendererList.Add(this.headPiece.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.headPieceH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.headPiecesMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            // Eyes, head, arms, legs and footwear use agentsMaterial.
            this.agentSpriteList.Add(this.eyes);
            this.agentSpriteListH.Add(this.eyesH);
            this.agentSpriteGoList.Add(this.eyes.gameObject);
            this.agentSpriteGoListH.Add(this.eyesH.gameObject);
            this.agentSpriteTrList.Add(this.eyes.transform);
            this.agentSpriteTrListH.Add(this.eyesH.transform);
            this.agentSpriteRendererList.Add(this.eyes.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.eyesH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.head);
            this.agentSpriteListH.Add(this.headH);
            this.agentSpriteGoList.Add(this.head.gameObject);
            this.agentSpriteGoListH.Add(this.headH.gameObject);
            this.agentSpriteTrList.Add(this.head.transform);
            this.agentSpriteTrListH.Add(this.headH.transform);
            this.agentSpriteRendererList.Add(this.head.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.headH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            // Body sprites use bodiesMaterial on both rigs.
            this.agentSpriteList.Add(this.body);
            this.agentSpriteListH.Add(this.bodyH);
            this.agentSpriteGoList.Add(this.body.gameObject);
            this.agentSpriteGoListH.Add(this.bodyH.gameObject);
            this.agentSpriteTrList.Add(this.body.transform);
            this.agentSpriteTrListH.Add(this.bodyH.transform);
            this.agentSpriteRendererList.Add(this.body.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.bodyH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.bodiesMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.arm1);
            this.agentSpriteListH.Add(this.arm1H);
            this.agentSpriteGoList.Add(this.arm1.gameObject);
            this.agentSpriteGoListH.Add(this.arm1H.gameObject);
            this.agentSpriteTrList.Add(this.arm1.transform);
            this.agentSpriteTrListH.Add(this.arm1H.transform);
            this.agentSpriteRendererList.Add(this.arm1.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.arm1H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.arm2);
            this.agentSpriteListH.Add(this.arm2H);
            this.agentSpriteGoList.Add(this.arm2.gameObject);
            this.agentSpriteGoListH.Add(this.arm2H.gameObject);
            this.agentSpriteTrList.Add(this.arm2.transform);
            this.agentSpriteTrListH.Add(this.arm2H.transform);
            this.agentSpriteRendererList.Add(this.arm2.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.arm2H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            // Both held items use itemsMaterial, as do the melee and gun weapon sprites and the
            // whole-body held item.
            this.agentSpriteList.Add(this.heldItem);
            this.agentSpriteListH.Add(this.heldItemH);
            this.agentSpriteGoList.Add(this.heldItem.gameObject);
            this.agentSpriteGoListH.Add(this.heldItemH.gameObject);
            this.agentSpriteTrList.Add(this.heldItem.transform);
            this.agentSpriteTrListH.Add(this.heldItemH.transform);
            this.agentSpriteRendererList.Add(this.heldItem.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.heldItemH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.itemsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.heldItem2);
            this.agentSpriteListH.Add(this.heldItem2H);
            this.agentSpriteGoList.Add(this.heldItem2.gameObject);
            this.agentSpriteGoListH.Add(this.heldItem2H.gameObject);
            this.agentSpriteTrList.Add(this.heldItem2.transform);
            this.agentSpriteTrListH.Add(this.heldItem2H.transform);
            this.agentSpriteRendererList.Add(this.heldItem2.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.heldItem2H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.itemsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.leg1);
            this.agentSpriteListH.Add(this.leg1H);
            this.agentSpriteGoList.Add(this.leg1.gameObject);
            this.agentSpriteGoListH.Add(this.leg1H.gameObject);
            this.agentSpriteTrList.Add(this.leg1.transform);
            this.agentSpriteTrListH.Add(this.leg1H.transform);
            this.agentSpriteRendererList.Add(this.leg1.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.leg1H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.leg2);
            this.agentSpriteListH.Add(this.leg2H);
            this.agentSpriteGoList.Add(this.leg2.gameObject);
            this.agentSpriteGoListH.Add(this.leg2H.gameObject);
            this.agentSpriteTrList.Add(this.leg2.transform);
            this.agentSpriteTrListH.Add(this.leg2H.transform);
            this.agentSpriteRendererList.Add(this.leg2.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.leg2H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.footwear1);
            this.agentSpriteListH.Add(this.footwear1H);
            this.agentSpriteGoList.Add(this.footwear1.gameObject);
            this.agentSpriteGoListH.Add(this.footwear1H.gameObject);
            this.agentSpriteTrList.Add(this.footwear1.transform);
            this.agentSpriteTrListH.Add(this.footwear1H.transform);
            this.agentSpriteRendererList.Add(this.footwear1.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.footwear1H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.footwear2);
            this.agentSpriteListH.Add(this.footwear2H);
            this.agentSpriteGoList.Add(this.footwear2.gameObject);
            this.agentSpriteGoListH.Add(this.footwear2H.gameObject);
            this.agentSpriteTrList.Add(this.footwear2.transform);
            this.agentSpriteTrListH.Add(this.footwear2H.transform);
            this.agentSpriteRendererList.Add(this.footwear2.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.footwear2H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            // The whole-body copies are registered here, each with the same material kind as its
            // live counterpart.
            this.agentSpriteList.Add(this.hairWB);
            this.agentSpriteListH.Add(this.hairWBH);
            this.agentSpriteGoList.Add(this.hairWB.gameObject);
            this.agentSpriteGoListH.Add(this.hairWBH.gameObject);
            this.agentSpriteTrList.Add(this.hairWB.transform);
            this.agentSpriteTrListH.Add(this.hairWBH.transform);
            this.agentSpriteRendererList.Add(this.hairWB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.hairWBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.hairsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.facialHairWB);
            this.agentSpriteListH.Add(this.facialHairWBH);
            this.agentSpriteGoList.Add(this.facialHairWB.gameObject);
            this.agentSpriteGoListH.Add(this.facialHairWBH.gameObject);
            this.agentSpriteTrList.Add(this.facialHairWB.transform);
            this.agentSpriteTrListH.Add(this.facialHairWBH.transform);
            this.agentSpriteRendererList.Add(this.facialHairWB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.facialHairWBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.facialHairsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.headPieceWB);
            this.agentSpriteListH.Add(this.headPieceWBH);
            this.agentSpriteGoList.Add(this.headPieceWB.gameObject);
            this.agentSpriteGoListH.Add(this.headPieceWBH.gameObject);
            this.agentSpriteTrList.Add(this.headPieceWB.transform);
            this.agentSpriteTrListH.Add(this.headPieceWBH.transform);
            this.agentSpriteRendererList.Add(this.headPieceWB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.headPieceWBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.headPiecesMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.eyesWB);
            this.agentSpriteListH.Add(this.eyesWBH);
            this.agentSpriteGoList.Add(this.eyesWB.gameObject);
            this.agentSpriteGoListH.Add(this.eyesWBH.gameObject);
            this.agentSpriteTrList.Add(this.eyesWB.transform);
            this.agentSpriteTrListH.Add(this.eyesWBH.transform);
            this.agentSpriteRendererList.Add(this.eyesWB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.eyesWBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.headWB);
            this.agentSpriteListH.Add(this.headWBH);
            this.agentSpriteGoList.Add(this.headWB.gameObject);
            this.agentSpriteGoListH.Add(this.headWBH.gameObject);
            this.agentSpriteTrList.Add(this.headWB.transform);
            this.agentSpriteTrListH.Add(this.headWBH.transform);
            this.agentSpriteRendererList.Add(this.headWB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.headWBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.bodyWB);
            this.agentSpriteListH.Add(this.bodyWBH);
            this.agentSpriteGoList.Add(this.bodyWB.gameObject);
            this.agentSpriteGoListH.Add(this.bodyWBH.gameObject);
            this.agentSpriteTrList.Add(this.bodyWB.transform);
            this.agentSpriteTrListH.Add(this.bodyWBH.transform);
            this.agentSpriteRendererList.Add(this.bodyWB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.bodyWBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.bodiesMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.arm1WB);
            this.agentSpriteListH.Add(this.arm1WBH);
            this.agentSpriteGoList.Add(this.arm1WB.gameObject);
            this.agentSpriteGoListH.Add(this.arm1WBH.gameObject);
            this.agentSpriteTrList.Add(this.arm1WB.transform);
            this.agentSpriteTrListH.Add(this.arm1WBH.transform);
            this.agentSpriteRendererList.Add(this.arm1WB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.arm1WBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.arm2WB);
            this.agentSpriteListH.Add(this.arm2WBH);
            this.agentSpriteGoList.Add(this.arm2WB.gameObject);
            this.agentSpriteGoListH.Add(this.arm2WBH.gameObject);
            this.agentSpriteTrList.Add(this.arm2WB.transform);
            this.agentSpriteTrListH.Add(this.arm2WBH.transform);
            this.agentSpriteRendererList.Add(this.arm2WB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.arm2WBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.leg1WB);
            this.agentSpriteListH.Add(this.leg1WBH);
            this.agentSpriteGoList.Add(this.leg1WB.gameObject);
            this.agentSpriteGoListH.Add(this.leg1WBH.gameObject);
            this.agentSpriteTrList.Add(this.leg1WB.transform);
            this.agentSpriteTrListH.Add(this.leg1WBH.transform);
            this.agentSpriteRendererList.Add(this.leg1WB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.leg1WBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.leg2WB);
            this.agentSpriteListH.Add(this.leg2WBH);
            this.agentSpriteGoList.Add(this.leg2WB.gameObject);
            this.agentSpriteGoListH.Add(this.leg2WBH.gameObject);
            this.agentSpriteTrList.Add(this.leg2WB.transform);
            this.agentSpriteTrListH.Add(this.leg2WBH.transform);
            this.agentSpriteRendererList.Add(this.leg2WB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.leg2WBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.footwear1WB);
            this.agentSpriteListH.Add(this.footwear1WBH);
            this.agentSpriteGoList.Add(this.footwear1WB.gameObject);
            this.agentSpriteGoListH.Add(this.footwear1WBH.gameObject);
            this.agentSpriteTrList.Add(this.footwear1WB.transform);
            this.agentSpriteTrListH.Add(this.footwear1WBH.transform);
            this.agentSpriteRendererList.Add(this.footwear1WB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.footwear1WBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.footwear2WB);
            this.agentSpriteListH.Add(this.footwear2WBH);
            this.agentSpriteGoList.Add(this.footwear2WB.gameObject);
            this.agentSpriteGoListH.Add(this.footwear2WBH.gameObject);
            this.agentSpriteTrList.Add(this.footwear2WB.transform);
            this.agentSpriteTrListH.Add(this.footwear2WBH.transform);
            this.agentSpriteRendererList.Add(this.footwear2WB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.footwear2WBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            // Melee and gun arms use agentsMaterial; their weapon sprites follow with
            // itemsMaterial.
            this.agentSpriteList.Add(this.meleeArm1);
            this.agentSpriteListH.Add(this.meleeArm1H);
            this.agentSpriteGoList.Add(this.meleeArm1.gameObject);
            this.agentSpriteGoListH.Add(this.meleeArm1H.gameObject);
            this.agentSpriteTrList.Add(this.meleeArm1.transform);
            this.agentSpriteTrListH.Add(this.meleeArm1H.transform);
            this.agentSpriteRendererList.Add(this.meleeArm1.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.meleeArm1H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.meleeArm2);
            this.agentSpriteListH.Add(this.meleeArm2H);
            this.agentSpriteGoList.Add(this.meleeArm2.gameObject);
            this.agentSpriteGoListH.Add(this.meleeArm2H.gameObject);
            this.agentSpriteTrList.Add(this.meleeArm2.transform);
            this.agentSpriteTrListH.Add(this.meleeArm2H.transform);
            this.agentSpriteRendererList.Add(this.meleeArm2.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.meleeArm2H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.gunArm1);
            this.agentSpriteListH.Add(this.gunArm1H);
            this.agentSpriteGoList.Add(this.gunArm1.gameObject);
            this.agentSpriteGoListH.Add(this.gunArm1H.gameObject);
            this.agentSpriteTrList.Add(this.gunArm1.transform);
            this.agentSpriteTrListH.Add(this.gunArm1H.transform);
            this.agentSpriteRendererList.Add(this.gunArm1.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.gunArm1H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.gunArm2);
            this.agentSpriteListH.Add(this.gunArm2H);
            this.agentSpriteGoList.Add(this.gunArm2.gameObject);
            this.agentSpriteGoListH.Add(this.gunArm2H.gameObject);
            this.agentSpriteTrList.Add(this.gunArm2.transform);
            this.agentSpriteTrListH.Add(this.gunArm2H.transform);
            this.agentSpriteRendererList.Add(this.gunArm2.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.gunArm2H.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.agentsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.meleeWeapon);
            this.agentSpriteListH.Add(this.meleeWeaponH);
            this.agentSpriteGoList.Add(this.meleeWeapon.gameObject);
            this.agentSpriteGoListH.Add(this.meleeWeaponH.gameObject);
            this.agentSpriteTrList.Add(this.meleeWeapon.transform);
            this.agentSpriteTrListH.Add(this.meleeWeaponH.transform);
            this.agentSpriteRendererList.Add(this.meleeWeapon.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.meleeWeaponH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.itemsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            this.agentSpriteList.Add(this.gunWeapon);
            this.agentSpriteListH.Add(this.gunWeaponH);
            this.agentSpriteGoList.Add(this.gunWeapon.gameObject);
            this.agentSpriteGoListH.Add(this.gunWeaponH.gameObject);
            this.agentSpriteTrList.Add(this.gunWeapon.transform);
            this.agentSpriteTrListH.Add(this.gunWeaponH.transform);
            this.agentSpriteRendererList.Add(this.gunWeapon.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.gunWeaponH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.itemsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            // Registered last, so the whole-body held item has the final index in every list.
            this.agentSpriteList.Add(this.heldItemWB);
            this.agentSpriteListH.Add(this.heldItemWBH);
            this.agentSpriteGoList.Add(this.heldItemWB.gameObject);
            this.agentSpriteGoListH.Add(this.heldItemWBH.gameObject);
            this.agentSpriteTrList.Add(this.heldItemWB.transform);
            this.agentSpriteTrListH.Add(this.heldItemWBH.transform);
            this.agentSpriteRendererList.Add(this.heldItemWB.GetComponent<Renderer>());
            this.agentSpriteRendererListH.Add(this.heldItemWBH.GetComponent<Renderer>());
            if (!gc.spawnerMain.setAgentMaterials)
            {
                material = gc.spawnerMain.itemsMaterial;
                material.shader = gc.normalShader;
                gc.spawnerMain.offMaterials.Add(material);
                item = Instantiate(material);
                item.shader = gc.lightUpShader;
                gc.spawnerMain.lightUpMaterials.Add(item);
            }
            // Set only after all 33 parts are in, with no yield in between, so no other agent can
            // see a half-built set.
            this.didSpawnMaterials = true;
        }
        // Set by whichever agent gets here first; every later agent skips material creation and
        // reuses the shared lists.
        gc.spawnerMain.setAgentMaterials = true;
        // Appends the shared lists to this agent's lists, in shared order.
        for (int i = 0; i < gc.spawnerMain.offMaterials.Count; i++)
        {
            this.offMaterials.Add(gc.spawnerMain.offMaterials[i]);
        }
        for (int i = 0; i < gc.spawnerMain.lightUpMaterials.Count; i++)
        {
            this.lightUpMaterials.Add(gc.spawnerMain.lightUpMaterials[i]);
        }
        // The changes below happen one frame after registration.
        yield return null;
        // An objectAgent turns off this whole rig, its mouse box and its shadow.
        if (agent.objectAgent)
        {
            this.gameObject.SetActive(false);
            agent.agentMouseBoxTr.gameObject.SetActive(false);
            shadowGO.SetActive(false);
        }
        // Holograms keep body and limbs but lose eyes, head, headpiece and facial hair.
        if (agent.hologram)
        {
            this.eyes.gameObject.SetActive(false);
            this.head.gameObject.SetActive(false);
            this.headPiece.gameObject.SetActive(false);
            this.facialHair.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Waits one frame, rolls features, then flags agent.agentHitboxScript for a full sprite
    /// refresh on its next UpdateAnim.
    /// </summary>
    public IEnumerator SetupFeaturesLate()
    {
        yield return null;
        this.SetupFeatures();
        this.agent.agentHitboxScript.MustRefresh();
        yield break;
    }
    /// <summary>
    /// Waits for deferred player names. Every agent first waits until gc.playerAgent is no longer
    /// named "Playerr"; player 2, and players 3 and 4 in fourPlayerMode, also wait for their own
    /// name. It then rebuilds the string tables from the final name.
    /// </summary>
    public IEnumerator SetupStringsLate()
    {
        while (this.gc.playerAgent.agentName == "Playerr")
        {
            yield return null;
        }
        if (this.agent.isPlayer == 2)
        {
            while (this.agent.agentName == "Playerr")
            {
                yield return null;
            }
        }
        if (this.gc.fourPlayerMode)
        {
            if (this.agent.isPlayer == 3 || this.agent.isPlayer == 4)
            {
                while (this.agent.agentName == "Playerr")
                {
                    yield return null;
                }
            }
        }
        this.SetupBodyStrings();
        yield break;
    }
    /// <summary>
    /// Rebuilds the six directional tables, one entry per direction in the order N to NW, choosing
    /// the body prefix from the agent type. Example for a plain "Cop" at i = 3: body "CopSE", head
    /// "HeadSE", eyes "EyesSE", dead "EyesDeadSE", narrow "EyesNarrowSE", wide "EyesWideSE".
    /// </summary>
    public void SetupBodyStrings()
    {
        // Marks the rig for a full refresh, so UpdateAnim applies the new names even when facing
        // is unchanged.
        this.MustRefresh();
        string text = "";
        this.agentBodyStrings.Clear();
        this.eyesStrings.Clear();
        this.eyesDeadStrings.Clear();
        this.eyesNarrowStrings.Clear();
        this.eyesWideStrings.Clear();
        this.headStrings.Clear();
        // Each of the eight passes appends exactly one entry to every table, so each table holds
        // eight entries once the loop completes.
        for (int i = 0; i < 8; i++)
        {
            switch (i)
            {
                case 0:
                    text = "N";
                    break;
                case 1:
                    text = "NE";
                    break;
                case 2:
                    text = "E";
                    break;
                case 3:
                    text = "SE";
                    break;
                case 4:
                    text = "S";
                    break;
                case 5:
                    text = "SW";
                    break;
                case 6:
                    text = "W";
                    break;
                case 7:
                    text = "NW";
                    break;
            }
            // text2 picks the eye family: "Eyes" by default, a custom eyesType, "EyesZombie" or
            // "EyesCannibal".
            string text2 = "Eyes";
            // Custom characters, and agents that started as Custom outside the
            // NewCharacterEveryLevel challenge, take body and eyes from customCharacterData.
            if (this.agent.agentName == "Custom" || (this.agent.agentOriginalName == "Custom" && !this.gc.challenges.Contains("NewCharacterEveryLevel")))
            {
                // In HomeBase, a player's custom data comes from
                // gc.sessionDataBig.homeBaseCustomCharacter at the player's index. The slot is set
                // to null once taken, so it is handed over only once; data with an empty bodyType
                // is replaced if a slot is still waiting.
                if (!this.agent.isDummy && this.gc.levelType == "HomeBase" && this.agent.isPlayer != 0)
                {
                    if (this.agent.customCharacterData == null)
                    {
                        this.agent.customCharacterData = this.gc.sessionDataBig.homeBaseCustomCharacter[this.agent.isPlayer];
                        this.gc.sessionDataBig.homeBaseCustomCharacter[this.agent.isPlayer] = null;
                    }
                    else if (this.agent.customCharacterData.bodyType == "" || this.agent.customCharacterData.bodyType == null)
                    {
                        if (this.gc.sessionDataBig.homeBaseCustomCharacter[this.agent.isPlayer] != null)
                        {
                            this.agent.customCharacterData = this.gc.sessionDataBig.homeBaseCustomCharacter[this.agent.isPlayer];
                            this.gc.sessionDataBig.homeBaseCustomCharacter[this.agent.isPlayer] = null;
                        }
                    }
                }
                // The name in the custom data becomes agentRealName; it is rewritten on each of
                // the eight passes with the same value.
                this.agent.agentRealName = this.agent.customCharacterData.characterName;
                this.agentBodyStrings.Add(this.agent.customCharacterData.bodyType + text);
                text2 = this.agent.customCharacterData.eyesType;
            }
            else if (this.agent.agentName == "Zombie")
            {
                // A zombie without a usable original name (empty, null or a Playerr placeholder)
                // is treated as a plain "Zombie". Under NewCharacterEveryLevel, a player zombified
                // before loading completes also becomes a plain Zombie.
                if (this.agent.agentOriginalName == "" || this.agent.agentOriginalName == null || this.agent.agentOriginalName.Contains("Playerr"))
                {
                    this.agent.agentOriginalName = "Zombie";
                }
                else if (this.gc.challenges.Contains("NewCharacterEveryLevel") && this.agent.isPlayer != 0 && !this.gc.loadComplete)
                {
                    this.agent.agentOriginalName = "Zombie";
                }
                // Agents with defaultGoalCode 30 or defaultSwimming get the "ShapeShifter" body
                // and are made shirtless and pantsless. defaultSwimming is then set true, so later
                // checks take the same branch even if the goal code changes.
                if (this.agent.oma.defaultGoalCode == 30 || this.agent.oma.defaultSwimming)
                {
                    this.agentBodyStrings.Add("ShapeShifter" + text);
                    this.agent.agentHitboxScript.SetShirtless(true);
                    this.agent.agentHitboxScript.SetPantsless(true);
                    this.agent.oma.defaultSwimming = true;
                }
                else
                {
                    // A zombie keeps its original body while its eyes switch to the zombie family;
                    // for example agentOriginalName "Cop" at i = 0 gives "CopN".
                    this.agentBodyStrings.Add(this.agent.agentOriginalName + text);
                }
                text2 = "EyesZombie";
            }
            else if (this.agent.agentName == "MechFilled" || this.agent.agentName == "MechEmpty")
            {
                // Filled and empty mechs share the "Mech" body set.
                this.agentBodyStrings.Add("Mech" + text);
            }
            else if (this.agent.oma.defaultGoalCode == 30 || this.agent.oma.defaultSwimming)
            {
                this.agentBodyStrings.Add("ShapeShifter" + text);
                this.agent.agentHitboxScript.SetShirtless(true);
                this.agent.agentHitboxScript.SetPantsless(true);
                this.agent.oma.defaultSwimming = true;
            }
            else
            {
                // With gc.chineseVersion, "Cop", "Cop2" and "Thief" use separate bodies, for
                // example "Cop_ChineseSE".
                if (gc.chineseVersion)
                {
                    if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                    {
                        this.agentBodyStrings.Add(this.agent.agentName + "_Chinese" + text);
                    }
                    else
                    {
                        this.agentBodyStrings.Add(this.agent.agentName + text);
                    }
                }
                else
                {
                    this.agentBodyStrings.Add(this.agent.agentName + text);
                }

                // Only a Cannibal changes eye family in this branch; every other named agent keeps
                // "Eyes".
                if (this.agent.agentName == "Cannibal")
                {
                    text2 = "EyesCannibal";
                }
            }
            // Only the Cannibal family gets its own head set; every other agent uses "Head" plus
            // direction.
            if (text2 == "EyesCannibal")
            {
                this.headStrings.Add("HeadCannibal" + text);
            }
            else
            {
                this.headStrings.Add("Head" + text);
            }
            // The four eye tables follow one rule: the Cannibal and Zombie families use their
            // single sprite for normal, dead, narrow and wide eyes, while every other family uses
            // the shared "EyesDead", "EyesNarrow" and "EyesWide" sets. A custom eyesType therefore
            // only changes the normal-eyes entry.
            if (text2 == "EyesCannibal")
            {
                this.eyesStrings.Add("EyesCannibal" + text);
            }
            else if (text2 == "EyesZombie")
            {
                this.eyesStrings.Add("EyesZombie" + text);
            }
            else
            {
                this.eyesStrings.Add(text2 + text);
            }
            if (text2 == "EyesCannibal")
            {
                this.eyesDeadStrings.Add("EyesCannibal" + text);
            }
            else if (text2 == "EyesZombie")
            {
                this.eyesDeadStrings.Add("EyesZombie" + text);
            }
            else
            {
                this.eyesDeadStrings.Add("EyesDead" + text);
            }
            if (text2 == "EyesCannibal")
            {
                this.eyesNarrowStrings.Add("EyesCannibal" + text);
            }
            else if (text2 == "EyesZombie")
            {
                this.eyesNarrowStrings.Add("EyesZombie" + text);
            }
            else
            {
                this.eyesNarrowStrings.Add("EyesNarrow" + text);
            }
            if (text2 == "EyesCannibal")
            {
                this.eyesWideStrings.Add("EyesCannibal" + text);
            }
            else if (text2 == "EyesZombie")
            {
                this.eyesWideStrings.Add("EyesZombie" + text);
            }
            else
            {
                this.eyesWideStrings.Add("EyesWide" + text);
            }
        }
    }
    /// <summary>
    /// Picks a skin colour name, stores it in skinColorChoice and skinColorName, and returns the
    /// matching Color32. The server, a controlling client, the local player or DummyAgent decides
    /// and writes the value into oma as an int; any other peer decodes that int, so every peer
    /// shows the same skin.
    /// </summary>
    public Color32 chooseSkinColor(string agentName)
    {
        if ((this.gc.serverPlayer || this.gc.clientControlling || this.agent.localPlayer || ((Object)this.agent).name == "DummyAgent"))
        {
            // Gorilla skin goes to agents named "Gorilla", and to NPCs that are not "Zombie"
            // (isPlayer 0, not dummies, not "MechEmpty") on a "PlanetOfApes" level, or under the
            // "GorillaTown" challenge outside HomeBase when not inhuman. && binds tighter than ||,
            // so the "Gorilla" name test stands alone.
            if (agentName == "Gorilla" || (agentName != "Zombie" && ((this.gc.levelFeeling == "PlanetOfApes" && this.agent.isPlayer == 0 && !this.agent.isDummy && this.agent.agentName != "MechEmpty") || (this.gc.challenges.Contains("GorillaTown") && this.gc.levelType != "HomeBase" && this.agent.isPlayer == 0 && !this.agent.isDummy && !this.agent.inhuman && this.agent.agentName != "MechEmpty"))))
            {
                this.skinColorChoice = "GorillaSkin";
            }
            else if (agentName == "WerewolfB")
            {
                this.skinColorChoice = "WerewolfSkin";
            }
            else if (agentName == "MechFilled")
            {
                this.skinColorChoice = "MechSkin";
            }
            else if (agentName == "MechEmpty")
            {
                this.skinColorChoice = "MechSkin";
            }
            else if (agentName == "Robot")
            {
                this.skinColorChoice = "RobotSkin";
            }
            else if (agentName == "CopBot")
            {
                this.skinColorChoice = "CopBotSkin";
            }
            else if (agentName == "RobotPlayer")
            {
                this.skinColorChoice = "RobotPlayerSkin";
            }
            else if (agentName == "ButlerBot")
            {
                this.skinColorChoice = "ButlerBotSkin";
            }
            else if (agentName == "Alien")
            {
                this.skinColorChoice = "AlienSkin";
            }
            else if (agentName == "Vampire")
            {
                this.skinColorChoice = this.rnd.RandomSelect("VampireSkinColor", "SkinColors");
            }
            else if (agentName == "Zombie")
            {
                this.skinColorChoice = this.rnd.RandomSelect("ZombieSkinColor", "SkinColors");
            }
            else
            {
                this.skinColorChoice = this.rnd.RandomSelect("SkinColor", "SkinColors");
            }
            // oma carries the choice to other peers in integer form.
            this.agent.oma.skinColor = this.agent.oma.convertColorToInt(this.skinColorChoice);
        }
        else
        {
            // Peers without the right to choose decode the int the deciding side stored.
            this.skinColorChoice = this.agent.oma.convertIntToColor(this.agent.oma.skinColor);
        }
        // Unknown names fall through to opaque white in GetColorFromString.
        this.GetColorFromString(this.skinColorChoice, "Skin");
        this.skinColorName = this.skinColorChoice;
        return this.skinColor;
    }
    /// <summary>
    /// Maps a colour name to a palette entry and writes it to the field for bodyPart: "Skin",
    /// "Hair", "Legs", "Body" or "Eyes". A name missing from the switch gives opaque white, and any
    /// other bodyPart writes nothing. Example: ("Brown", "Hair") sets hairColor to the brown entry.
    /// </summary>
    public void GetColorFromString(string colorChoice, string bodyPart)
    {
        // Color.white converts to Color32 (255, 255, 255, 255), the fallback for unmatched names.
        Color32 color = Color.white;
        switch (colorChoice)
        {
            case "WhiteSkin":
                color = AgentHitbox.skinWhite;
                break;
            case "PinkSkin":
                color = AgentHitbox.skinPink;
                break;
            case "PaleSkin":
                color = AgentHitbox.skinPale;
                break;
            case "SuperPaleSkin":
                color = AgentHitbox.skinSuperPale;
                break;
            case "MixedSkin":
                color = AgentHitbox.skinMixed;
                break;
            case "GoldSkin":
                color = AgentHitbox.skinGold;
                break;
            case "LightBlackSkin":
                color = AgentHitbox.skinLightBlack;
                break;
            case "BlackSkin":
                color = AgentHitbox.skinBlack;
                break;
            case "GorillaSkin":
                color = AgentHitbox.skinGorilla;
                break;
            case "RobotSkin":
                color = AgentHitbox.skinRobot;
                break;
            case "RobotPlayerSkin":
                color = AgentHitbox.skinRobotPlayer;
                break;
            case "CopBotSkin":
                color = AgentHitbox.skinCopBot;
                break;
            case "ButlerBotSkin":
                color = AgentHitbox.skinButlerBot;
                break;
            case "AlienSkin":
                color = AgentHitbox.skinAlien;
                break;
            case "WerewolfSkin":
                color = AgentHitbox.skinWerewolf;
                break;
            case "MechSkin":
                color = AgentHitbox.skinMech;
                break;
            case "ZombieSkin1":
                color = AgentHitbox.skinZombie1;
                break;
            case "ZombieSkin2":
                color = AgentHitbox.skinZombie2;
                break;
            case "ZombieSkin3":
                color = AgentHitbox.skinZombie3;
                break;
            case "ZombieSkin4":
                color = AgentHitbox.skinZombie4;
                break;
            case "White":
                color = AgentHitbox.white;
                break;
            case "Black":
                color = AgentHitbox.black;
                break;
            case "Grey":
                color = AgentHitbox.grey;
                break;
            case "Brown":
                color = AgentHitbox.brown;
                break;
            case "Blonde":
                color = AgentHitbox.blonde;
                break;
            case "Orange":
                color = AgentHitbox.orange;
                break;
            case "Red":
                color = AgentHitbox.red;
                break;
            case "Green":
                color = AgentHitbox.green;
                break;
            case "Blue":
                color = AgentHitbox.blue;
                break;
            case "Purple":
                color = AgentHitbox.purple;
                break;
            case "Pink":
                color = AgentHitbox.pink;
                break;
            case "Yellow":
                color = AgentHitbox.yellow;
                break;
            default:
                break;
        }
        if (bodyPart == "Skin")
        {
            this.skinColor = color;
        }
        else if (bodyPart == "Hair")
        {
            this.hairColor = color;
        }
        else if (bodyPart == "Legs")
        {
            this.legsColor = color;
        }
        else if (bodyPart == "Body")
        {
            this.bodyColor = color;
        }
        else
        {
            // Any bodyPart other than the five above leaves every colour field unchanged.
            if (!(bodyPart == "Eyes"))
            {
                return;
            }
            this.eyesColor = color;
        }
    }
    /// <summary>
    /// Sets agent.usesNewHead for the special head hair types and for "MechEmpty", and clears it
    /// for everything else. For the three bot heads it raises headPiecePosY to 0.28; it never
    /// lowers that value, which RevertAllVars resets.
    /// </summary>
    public void SetUsesNewHead()
    {
        if (this.hairType == "GorillaHead" || this.hairType == "WerewolfHead" || this.hairType == "RobotHead" || this.hairType == "HologramHead" || this.hairType == "RobotPlayerHead" || this.hairType == "CopBotHead" || this.hairType == "ButlerBotHead" || this.hairType == "AlienHead" || this.agent.agentName == "MechEmpty")
        {
            if (this.hairType == "RobotPlayerHead" || this.hairType == "CopBotHead" || this.hairType == "ButlerBotHead")
            {
                this.headPiecePosY = 0.28f;
            }
            this.agent.usesNewHead = true;
        }
        else
        {
            this.agent.usesNewHead = false;
        }
    }
    /// <summary>
    /// The deciding side (same rule as chooseSkinColor) picks the hair type and writes its int into
    /// oma; other peers decode oma's value. Gorilla heads follow chooseSkinColor's level and
    /// challenge rules. Any exception, such as a missing list key, falls back to "NormalHigh".
    /// </summary>
    public string chooseHairType(string agentName)
    {
        try
        {
            if (this.gc.serverPlayer || this.gc.clientControlling || this.agent.localPlayer || ((Object)this.agent).name == "DummyAgent")
            {
                if ((this.gc.levelFeeling == "PlanetOfApes" && this.agent.isPlayer == 0 && !this.agent.isDummy && this.agent.agentName != "MechEmpty") || (this.gc.challenges.Contains("GorillaTown") && this.gc.levelType != "HomeBase" && this.agent.isPlayer == 0 && !this.agent.isDummy && !this.agent.inhuman && this.agent.agentName != "MechEmpty"))
                {
                    this.hairType = "GorillaHead";
                }
                else if (this.agent.agentName != "Custom" || !this.agent.localPlayer)
                {
                    // The key is the agent name plus "_HairType", for example "Cop_HairType" in
                    // the "HairTypes" list.
                    this.hairType = this.rnd.RandomSelect(agentName + "_HairType", "HairTypes");
                }
                this.agent.oma.hairType = this.agent.oma.convertHairTypeToInt(this.hairType);
            }
            else
            {
                this.hairType = this.agent.oma.convertIntToHairType(this.agent.oma.hairType);
            }
        }
        catch
        {
            this.hairType = "NormalHigh";
        }
        // Returns the stored value, so the result is the same as reading hairType afterwards.
        return this.hairType;
    }

    /// <summary>
    /// Decides whether the agent may have facial hair, then picks, decodes or hides it, and returns
    /// the resulting type. Call it after chooseHairType, because the allowed list is matched
    /// against hairType.
    /// </summary>
    public string chooseFacialHairType(string agentName)
    {
        foreach (RandomElement element in this.rnd.randomListTableStatic["CanHaveFacialHairStyles"].elementList)
        {
            // && binds tighter than ||, so this reads: hairType is on the list, or the agent is a
            // player outside the tutorial and daily run who is not transforming and not freshly
            // spawned in fourPlayerMode. The second part does not depend on the element, so for
            // such players the first list element already allows facial hair.
            if (element.rName == this.hairType || (this.agent.isPlayer > 0 && this.gc.levelType != "Tutorial" && !this.gc.sessionDataBig.dailyRun) && !this.agent.transforming && (!this.gc.fourPlayerMode || !this.agent.justSpawnedFourPlayer))
            {
                this.canHaveFacialHair = true;
                break;
            }
        }
        // These agent names never get facial hair, whatever the list says.
        if (this.agent.agentName == "RobotPlayer" || this.agent.agentName == "Gorilla" || this.agent.agentName == "Assassin" || this.agent.agentName == "Slavemaster" || this.agent.agentName == "MechEmpty")
        {
            this.canHaveFacialHair = false;
        }
        if (this.canHaveFacialHair)
        {
            // With hasSetup true, the current facialHairType is kept.
            if (!this.hasSetup)
            {
                // Werewolves get "Beard" without a roll.
                if (this.agent.agentName == "Werewolf")
                {
                    this.facialHairType = "Beard";
                }
                else
                {
                    try
                    {
                        // The deciding side rolls from "FacialHairStyles" and stores the int in
                        // oma; Custom agents and other peers decode oma's stored value instead.
                        if ((this.gc.serverPlayer || this.gc.clientControlling || this.agent.localPlayer || ((Object)this.agent).name == "DummyAgent") && this.agent.agentName != "Custom")
                        {
                            this.facialHairType = this.rnd.RandomSelect("FacialHairStyles", "HairTypes");
                            this.agent.oma.facialHairType = this.agent.oma.convertFacialHairTypeToInt(this.facialHairType);
                        }
                        else
                        {
                            this.facialHairType = this.agent.oma.convertIntToFacialHairType(this.agent.oma.facialHairType);
                        }
                    }
                    catch
                    {
                        // A failed roll or decode hides both facial hair sprites but leaves
                        // facialHairType as it was.
                        this.facialHair.gameObject.SetActive(false);
                        this.facialHairWB.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            this.facialHair.gameObject.SetActive(false);
            this.facialHairWB.gameObject.SetActive(false);
            this.facialHairType = "None";
        }
        // Visibility is finally set from the resulting type: "None", empty or null hides both
        // facial hair sprites, and anything else shows them.
        if (this.facialHairType == "None" || this.facialHairType == "" || this.facialHairType == null)
        {
            this.facialHair.gameObject.SetActive(false);
            this.facialHairWB.gameObject.SetActive(false);
        }
        else
        {
            this.facialHair.gameObject.SetActive(true);
            this.facialHairWB.gameObject.SetActive(true);
        }
        return this.facialHairType;
    }

    /// <summary>
    /// Picks the hair colour name, applies it to hairColor and facialHairColor, and returns
    /// hairColor. With returnChosenColor false, hair types in "NotHairStyles" are then tinted white
    /// while facial hair keeps the chosen colour. Call it after chooseSkinColor and chooseHairType,
    /// whose results it reads.
    /// </summary>
    public Color32 chooseHairColor(string agentName, bool returnChosenColor)
    {
        string text;
        if ((this.gc.serverPlayer || this.gc.clientControlling || this.agent.localPlayer || ((Object)this.agent).name == "DummyAgent"))
        {
            try
            {
                // The key is the agent name plus "_HairColor"; any exception falls back to
                // "Brown".
                text = this.rnd.RandomSelect(agentName + "_HairColor", "HairColors");
            }
            catch
            {
                text = "Brown";
            }
            // Dark skins force black hair unless grey was rolled. Example: skin "BlackSkin" with a
            // roll of "Blonde" gives "Black", while a roll of "Grey" stays "Grey".
            if (this.skinColorChoice == "BlackSkin" || this.skinColorChoice == "LightBlackSkin")
            {
                if (text != "Grey")
                {
                    text = "Black";
                }
            }
            // The chosen name goes into oma as an int before any white override, so peers decode
            // the rolled colour.
            this.agent.oma.hairColor = this.agent.oma.convertColorToInt(text);
        }
        else
        {
            text = this.agent.oma.convertIntToColor(this.agent.oma.hairColor);
        }
        // Facial hair copies the colour before the override below, so it keeps the rolled colour.
        this.GetColorFromString(text, "Hair");
        this.hairColorName = text;
        this.facialHairColor = this.hairColor;
        this.facialHairColorName = this.hairColorName;
        if (!returnChosenColor)
        {
            // Hair types listed in "NotHairStyles" are tinted white; only the server also writes
            // "White" into oma.hairColor.
            foreach (RandomElement element in this.rnd.randomListTableStatic["NotHairStyles"].elementList)
            {
                if (element.rName == this.hairType)
                {
                    this.hairColor = AgentHitbox.white;
                    this.hairColorName = "White";
                    if (!this.gc.serverPlayer)
                    {
                        break;
                    }
                    this.agent.oma.hairColor = this.agent.oma.convertColorToInt("White");
                    break;
                }
            }
        }
        return this.hairColor;
    }
    /// <summary>
    /// Runs the hair-table lookups as a coroutine on gc, so they wait for loaded randomness. If
    /// randomness is already loaded, the body never yields and finishes inside StartCoroutine, so
    /// the flags are set before SetupFeatures continues.
    /// </summary>
    public void SetCantShowHairUnderHeadPiece()
    {
        gc.StartCoroutine(this.SetCantShowHairUnderHeadPiece2());
    }
    private IEnumerator SetCantShowHairUnderHeadPiece2()
    {
        while (!this.gc.randomSelection.loadedRandomness)
        {
            yield return null;
        }
        try
        {
            // cantShowHairUnderHeadPiece is recomputed for the current hairType; notHairStyle2
            // below is only set true here and is cleared by RevertAllVars.
            this.cantShowHairUnderHeadPiece = false;
            foreach (RandomElement element in this.rnd.randomListTableStatic["CantShowUnderHeadPiece"].elementList)
            {
                if (element.rName == this.hairType)
                {
                    this.cantShowHairUnderHeadPiece = true;
                    break;
                }
            }
            foreach (RandomElement element in this.rnd.randomListTableStatic["NotHairStyles"].elementList)
            {
                if (element.rName == this.hairType)
                {
                    // "Hoodie" and "AssassinMask" are in "NotHairStyles" but do not set
                    // notHairStyle2.
                    if (element.rName != "Hoodie" && element.rName != "AssassinMask")
                    {
                        this.notHairStyle2 = true;
                        break;
                    }
                    break;
                }
            }
            yield break;
        }
        catch
        {
            // Logs the agent and its localPlayer flag; the flags keep whatever values were set
            // before the exception.
            UnityEngine.Debug.LogError("Error in SetCantShowHairUnderHeadPiece for " + this.agent + " - " + this.agent.localPlayer.ToString());
        }
    }
    /// <summary>
    /// Rolls or restores skin, hair type, facial hair and hair colour in that order, since each
    /// later choice reads an earlier one. It then records a local player's look in
    /// gc.sessionDataBig, turns the renderer off and sets usesNewHead. hasSetup decides whether
    /// existing values are kept.
    /// </summary>
    public void SetupFeatures()
    {
        // In a streaming world, NPC setup seeds UnityEngine.Random with the agent's
        // streamingChunkObjectID, so draws from UnityEngine.Random that follow repeat for the same
        // id.
        if (this.gc.streamingWorld && this.agent.isPlayer == 0)
            UnityEngine.Random.InitState(this.agent.streamingChunkObjectID);

        // Requests a full refresh on the next UpdateAnim, so new features show without a facing
        // change.
        MustRefresh();
        // Under NewCharacterEveryLevel, a local player gets a fresh roll.
        if (this.gc.challenges.Contains("NewCharacterEveryLevel") && this.agent.isPlayer != 0 && this.agent.localPlayer)
        {
            this.hasSetup = false;
        }
        // A possessed zombie rolls again, and a zombie without a usable original name becomes a
        // plain "Zombie", matching SetupBodyStrings.
        if (this.agent.zombified)
        {
            if (this.agent.wasPossessed)
            {
                this.hasSetup = false;
            }
            if (this.agent.agentOriginalName == "" || this.agent.agentOriginalName == null || this.agent.agentOriginalName.Contains("Playerr"))
            {
                this.agent.agentOriginalName = "Zombie";
            }
            else if (this.gc.challenges.Contains("NewCharacterEveryLevel") && this.agent.isPlayer != 0 && !this.gc.loadComplete)
            {
                this.agent.agentOriginalName = "Zombie";
            }
        }
        // flag is true for a Custom agent whose custom hairType is in "NotHairStyles".
        bool flag = false;
        if (this.agent.agentName == "Custom" && this.agent.customCharacterData != null)
        {
            foreach (RandomElement element in this.rnd.randomListTableStatic["NotHairStyles"].elementList)
            {
                if (element.rName == this.agent.customCharacterData.hairType)
                {
                    flag = true;
                    break;
                }
            }
        }
        // Custom agents always take the hasSetup path and keep the skin, hair type and colour they
        // already have.
        if (this.agent.agentName == "Custom")
        {
            this.hasSetup = true;
        }
        if (!this.hasSetup)
        {
            this.canHaveFacialHair = false;
            this.cantShowHairUnderHeadPiece = false;
            if (this.agent.agentName != "Custom" || this.agent.isPlayer == 0)
            {
                this.chooseSkinColor(this.agent.agentName);
            }
            if (!(this.agent.agentName == "Custom" && flag))
            {
                // Zombies that came from another character keep their previous hair. Plain
                // zombies, and players zombified during loading under NewCharacterEveryLevel, roll
                // again.
                if (!this.agent.zombified || this.agent.agentOriginalName == "Zombie")
                {
                    this.chooseHairType(this.agent.agentName);
                }
                else if (this.agent.zombified && this.gc.challenges.Contains("NewCharacterEveryLevel") && this.agent.isPlayer != 0 && !this.gc.loadComplete)
                {
                    this.chooseHairType(this.agent.agentName);
                }
            }
        }
        // Custom player characters always run the facial hair step; every other agent follows the
        // same zombie rule as hair.
        if ((this.agent.agentName == "Custom" || (this.agent.agentOriginalName == "Custom" && !this.gc.challenges.Contains("NewCharacterEveryLevel"))) && this.agent.isPlayer != 0)
        {
            this.chooseFacialHairType(this.agent.agentName);
        }
        else if (!this.agent.zombified || this.agent.agentOriginalName == "Zombie")
        {
            this.chooseFacialHairType(this.agent.agentName);
        }
        else if (this.agent.zombified && this.gc.challenges.Contains("NewCharacterEveryLevel") && this.agent.isPlayer != 0 && !this.gc.loadComplete)
        {
            this.chooseFacialHairType(this.agent.agentName);
        }
        // Runs after the hair type is final, because both flags are looked up by hairType.
        this.SetCantShowHairUnderHeadPiece();
        if (!this.hasSetup)
        {
            if (this.agent.agentName != "Custom" || (!flag && !(this.gc.levelType == "HomeBase")))
            {
                // Hair colour follows the same zombie rule, after skin so the dark-skin override
                // can apply.
                if (!this.agent.zombified || this.agent.agentOriginalName == "Zombie")
                {
                    this.chooseHairColor(this.agent.agentName, false);
                }
                else if (this.agent.zombified && this.gc.challenges.Contains("NewCharacterEveryLevel") && this.agent.isPlayer != 0 && !this.gc.loadComplete)
                {
                    this.chooseHairColor(this.agent.agentName, false);
                }
            }
        }
        // For a local player outside fourPlayerMode with a fresh roll, stores names and Color32
        // values in gc.sessionDataBig at the player's index.
        if (this.agent.isPlayer > 0 && !this.hasSetup && this.agent.localPlayer && !this.gc.fourPlayerMode)
        {
            this.gc.sessionDataBig.hairType[this.agent.isPlayer] = this.hairType;
            this.gc.sessionDataBig.hairColor[this.agent.isPlayer] = this.hairColorName;
            this.gc.sessionDataBig.facialHairColor[this.agent.isPlayer] = this.facialHairColorName;
            this.gc.sessionDataBig.facialHairType[this.agent.isPlayer] = this.facialHairType;
            this.gc.sessionDataBig.skinColor[this.agent.isPlayer] = this.skinColorName;
            this.gc.sessionDataBig.hairColor32[this.agent.isPlayer] = this.hairColor;
            this.gc.sessionDataBig.facialHairColor32[this.agent.isPlayer] = this.facialHairColor;
            this.gc.sessionDataBig.skinColor32[this.agent.isPlayer] = this.skinColor;
        }
        try
        {
            // Exceptions from SetRenderer are ignored, so setup still reaches SetUsesNewHead.
            this.objectSprite.SetRenderer("Off");
        }
        catch
        {
        }
        // Last, because it reads the final hairType.
        SetUsesNewHead();
    }
    /// <summary>
    /// Switches between the normal and dead colliders, and between the matching mouse boxes when
    /// not consoleVersion. It does nothing when the type is unchanged, so a second
    /// ChangeHitBox("Dead") in a row is a no-op. Any other string toggles nothing but is still
    /// stored.
    /// </summary>
    public void ChangeHitBox(string myHitboxType)
    {
        if (this.hitBoxType != myHitboxType)
        {
            if (myHitboxType == "Normal")
            {
                agent.agentColliderNormalGo.SetActive(true);
                agent.agentColliderDeadGo.SetActive(false);
                if (!this.gc.consoleVersion)
                {
                    agent.agentMouseBoxNormal.gameObject.SetActive(true);
                    agent.agentMouseBoxDead.gameObject.SetActive(false);
                }
            }
            else if (myHitboxType == "Dead")
            {
                agent.agentColliderNormalGo.SetActive(false);
                agent.agentColliderDeadGo.SetActive(true);
                if (!this.gc.consoleVersion)
                {
                    agent.agentMouseBoxNormal.gameObject.SetActive(false);
                    agent.agentMouseBoxDead.gameObject.SetActive(true);
                }
            }
            this.hitBoxType = myHitboxType;
        }
    }
    /// <summary>
    /// Starts the clip from its beginning on the whole-body animator (layer -1, time 0) and keeps
    /// it animating even off-screen. For "Dead", "Sleep" and "Sit", once the level has fully loaded
    /// and this GameObject is active, PlayWholeBodyAnim2 freezes the pose two frames later.
    /// </summary>
    public void PlayWholeBodyAnim(string animType)
    {
        this.wholeBodyAnim.enabled = true;
        this.wholeBodyAnim.Play(animType, -1, 0f);
        this.wholeBodyAnimType = animType;
        this.wholeBodyAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        if (animType == "Dead" || animType == "Sleep" || animType == "Sit")
        {
            // Unity cannot start a coroutine on an inactive GameObject, hence the activeSelf
            // check.
            if (gc.loadCompleteReally && this.go.activeSelf)
            {
                this.StartCoroutine(this.PlayWholeBodyAnim2());
            }
        }
    }
    /// <summary>
    /// Two frames give the clip time to apply its first pose; the animator is then disabled and
    /// culled, leaving the sprites in that pose. If another clip was started meanwhile, nothing is
    /// frozen.
    /// </summary>
    private IEnumerator PlayWholeBodyAnim2()
    {
        yield return null;
        yield return null;
        if (this.wholeBodyAnimType == "Dead" || this.wholeBodyAnimType == "Sleep" || this.wholeBodyAnimType == "Sit")
        {
            this.wholeBodyAnim.enabled = false;
            this.wholeBodyAnim.cullingMode = AnimatorCullingMode.CullCompletely;
        }
        yield break;
    }
    /// <summary>
    /// Only sets the flag; UpdateAnim does the refresh and clears it.
    /// </summary>
    public void MustRefresh()
    {
        this.mustRefresh = true;
    }
    /// <summary>
    /// While alive, swaps directional head, hair, headpiece, eyes and body sprites when facing
    /// changes or a refresh is due. Then picks one pose in priority order (dead, sleeping, sitting,
    /// tripped, dancing, fell in hole, under a box, walking, idle) and switches between the part
    /// animators and the whole-body rig. Finally applies freezing, stops interactions on entering
    /// certain poses, and refreshes the renderer on a facing change.
    /// </summary>
    public void UpdateAnim()
    {
        // Nothing is switched until StartSetup2 has run, and level editing skips animation
        // entirely.
        if (!this.didSetup || gc.levelEditing)
        {
            return;
        }
        if (!agent.dead)
        {
            // Sprites are only swapped on a facing change or a requested refresh, so an agent that
            // keeps its facing makes no SetSprite calls here.
            if (this.prevDir != this.agent.playerDir || mustRefresh)
            {
                this.prevDir = this.agent.playerDir;
                // With no facial hair, the sprite "None" plus direction is set once, and
                // facialHairClear skips it until a real type appears.
                if (this.facialHairType == "None")
                {
                    if (!this.facialHairClear)
                    {
                        this.facialHair.SetSprite(this.facialHair.GetSpriteIdByName(this.facialHairType + this.agent.playerDir));
                        this.facialHairClear = true;
                    }
                }
                else
                {
                    this.facialHair.SetSprite(this.facialHair.GetSpriteIdByName(this.facialHairType + this.agent.playerDir));
                    this.facialHairClear = false;
                }
                // hairChange records that a headpiece branch has already chosen the hair sprite.
                bool hairChange = false;
                try
                {
                    // An equipped head armour wins over the agent's default head armour. With
                    // neither, the headpiece is cleared once and the hair is drawn normally.
                    if (this.agent.inventory.equippedArmorHead == null)
                    {
                        if (this.agent.inventory.defaultArmorHead == null)
                        {
                            if (!this.headpieceClear)
                            {
                                this.headPiece.SetSprite("Clear");
                                this.headpieceClear = true;
                            }
                            this.hairClear = false;
                        }
                        else
                        {
                            this.headpieceClear = false;

                            // Default "CopHat" and "Cop2Hat" use "_Chinese" sprites under
                            // chineseVersion, for example "CopHat_ChineseS".
                            if (gc.chineseVersion)
                            {
                                if (this.agent.inventory.defaultArmorHead.invItemName == "CopHat" || this.agent.inventory.defaultArmorHead.invItemName == "Cop2Hat")
                                {
                                    this.headPiece.SetSprite(this.headPiece.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "_Chinese" + this.agent.playerDir));
                                }
                                else
                                {
                                    this.headPiece.SetSprite(this.headPiece.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + this.agent.playerDir));
                                }
                            }
                            else
                            {
                                this.headPiece.SetSprite(this.headPiece.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + this.agent.playerDir));
                            }
                            // The headpiece z is set relative to the hair: 1e-6 above the hair's z
                            // for behindHair headpieces when notHairStyle2 is false, and 2e-6
                            // below it otherwise, so the two never share a depth.
                            if (this.agent.inventory.defaultArmorHead.behindHair && !this.notHairStyle2)
                            {
                                this.headPieceTr.position = new Vector3(this.headPieceTr.position.x, this.headPieceTr.position.y, this.hairTR.position.z + 1E-06f);
                            }
                            else
                            {
                                this.headPieceTr.position = new Vector3(this.headPieceTr.position.x, this.headPieceTr.position.y, this.hairTR.position.z - 2E-06f);
                            }
                            // The default 0.16 is left to the prefab; only a raised value from
                            // SetUsesNewHead is written.
                            if (this.headPiecePosY != 0.16f)
                            {
                                this.headPieceTr.localPosition = new Vector3(this.headPieceTr.localPosition.x, this.headPiecePosY, this.headPieceTr.localPosition.z);
                            }
                            // cantShowHairAtAll clears the hair once. A headpiece with
                            // cantShowHair on a hair type from "CantShowUnderHeadPiece" switches
                            // the hair to its "_U" sprite, using the plain sprite when
                            // GetSpriteIdByName returns 0 for the "_U" name.
                            if (this.agent.inventory.defaultArmorHead.cantShowHairAtAll)
                            {
                                hairChange = true;
                                if (!this.hairClear)
                                {
                                    this.hair.SetSprite("Clear");
                                    this.hairClear = true;
                                }
                            }
                            else if (this.cantShowHairUnderHeadPiece && this.agent.inventory.defaultArmorHead.cantShowHair)
                            {
                                this.hairClear = false;
                                hairChange = true;
                                if (this.hair.GetSpriteIdByName(this.hairType + this.agent.playerDir + "_U") == 0)
                                {
                                    this.hair.SetSprite(this.hair.GetSpriteIdByName(this.hairType + this.agent.playerDir));
                                }
                                else
                                {
                                    this.hair.SetSprite(this.hair.GetSpriteIdByName(this.hairType + this.agent.playerDir + "_U"));
                                }
                            }
                        }
                    }
                    else if (this.headPiece.GetSpriteIdByName(this.agent.inventory.equippedArmorHead.invItemName + this.agent.playerDir) == 0)
                    {
                        if (!this.headpieceClear)
                        {
                            this.headPiece.SetSprite("Clear");
                            this.headpieceClear = true;
                        }
                    }
                    else
                    {
                        this.headpieceClear = false;
                        this.headPiece.SetSprite(this.headPiece.GetSpriteIdByName(this.agent.inventory.equippedArmorHead.invItemName + this.agent.playerDir));
                        // Same z rule as for default armour.
                        if (this.agent.inventory.equippedArmorHead.behindHair && !this.notHairStyle2)
                        {
                            this.headPieceTr.position = new Vector3(this.headPieceTr.position.x, this.headPieceTr.position.y, this.hairTR.position.z + 1E-06f);
                        }
                        else
                        {
                            this.headPieceTr.position = new Vector3(this.headPieceTr.position.x, this.headPieceTr.position.y, this.hairTR.position.z - 2E-06f);
                        }
                        if (this.headPiecePosY != 0.16f)
                        {
                            this.headPieceTr.localPosition = new Vector3(this.headPieceTr.localPosition.x, this.headPiecePosY, this.headPieceTr.localPosition.z);
                        }
                        // Same hair rules as for default armour; the "_U" sprite is used directly.
                        if (this.agent.inventory.equippedArmorHead.cantShowHairAtAll)
                        {
                            hairChange = true;
                            if (!this.hairClear)
                            {
                                this.hair.SetSprite("Clear");
                                this.hairClear = true;
                            }
                        }
                        else if (this.cantShowHairUnderHeadPiece && this.agent.inventory.equippedArmorHead.cantShowHair)
                        {
                            this.hairClear = false;
                            hairChange = true;
                            this.hair.SetSprite(this.hair.GetSpriteIdByName(this.hairType + this.agent.playerDir + "_U"));
                        }
                    }
                }
                catch
                {
                    // Any exception in the headpiece logic is logged, and the hair still gets its
                    // plain sprite below unless hairChange was already set.
                    UnityEngine.Debug.Log("CATCH?");
                }
                // When no headpiece chose the hair, the plain hairType plus direction sprite is
                // used, for example "NormalHighSE".
                if (!hairChange)
                {
                    this.hair.SetSprite(this.hair.GetSpriteIdByName(this.hairType + this.agent.playerDir));
                }
                // Converts facing to the 0 to 7 index of the tables built by SetupBodyStrings, N =
                // 0 through NW = 7; an unknown value stays 0.
                int num = 0;
                switch (this.agent.playerDir)
                {
                    case "N":
                        num = 0;
                        break;
                    case "NE":
                        num = 1;
                        break;
                    case "E":
                        num = 2;
                        break;
                    case "SE":
                        num = 3;
                        break;
                    case "S":
                        num = 4;
                        break;
                    case "SW":
                        num = 5;
                        break;
                    case "W":
                        num = 6;
                        break;
                    case "NW":
                        num = 7;
                        break;
                }
                try
                {
                    // Wide eyes while being bitten, about to combust or electrocuted; narrow eyes
                    // while biting or being arrested; normal eyes otherwise.
                    if (this.agent.objectMult.gettingBitByAgent != null || this.agent.aboutToCombust || this.agent.electrocuted)
                    {
                        this.eyes.SetSprite(this.eyes.GetSpriteIdByName(this.eyesWideStrings[num]));
                        this.eyesClear = false;
                    }
                    else if (this.agent.bitingAgent != null || this.agent.gettingArrestedByAgent != null)
                    {
                        this.eyes.SetSprite(this.eyes.GetSpriteIdByName(this.eyesNarrowStrings[num]));
                        this.eyesClear = false;
                    }
                    else
                    {
                        this.eyes.SetSprite(this.eyes.GetSpriteIdByName(this.eyesStrings[num]));
                        this.eyesClear = false;
                    }
                    // Facing away (N, NE or NW) hides the eyes. eyesClear was reset just above, so
                    // the clear is applied on every swap rather than skipped.
                    if (this.agent.playerDir == "NE" || this.agent.playerDir == "NW" || this.agent.playerDir == "N")
                    {
                        if (!this.eyesClear)
                        {
                            this.eyes.SetSprite(this.eyes.GetSpriteIdByName("Clear"));
                            this.eyesClear = true;
                        }
                    }
                    // Head and body use the same direction index as the eyes.
                    this.head.SetSprite(this.head.GetSpriteIdByName(this.headStrings[num]));
                    this.body.SetSprite(this.body.GetSpriteIdByName(this.agentBodyStrings[num]));
                    // In debugMode the Playerr placeholder is drawn with the "Generic" body.
                    if (this.gc.debugMode && this.agent.agentName.Contains("Playerr"))
                    {
                        this.body.SetSprite(this.body.GetSpriteIdByName("Generic" + this.agent.playerDir));
                    }
                    // An upright agent uses the normal hitbox after every swap.
                    this.ChangeHitBox("Normal");
                }
                catch
                {
                    // The direction index is logged to show which table entry failed.
                    UnityEngine.Debug.LogError("Error in EyesString, HeadStrings etc. " + num);
                }
            }
        }
        // num2 keeps the mode from before this call and is used near the end to detect a switch
        // into a whole-body pose.
        int num2 = this.wholeBodyMode;
        if (this.agent.dead)
        {
            // Re-entered on a fresh switch into the pose, on a refresh while onCameraOnce2 is
            // false, or while a whole-body pose already shows if the agent is dancing, tripped,
            // sitting or justDied, so death replaces those poses.
            if (this.wholeBodyMode != 1 || (this.mustRefresh && !this.agent.onCameraOnce2) || (this.wholeBodyMode == 1 && (this.agent.dancing || this.agent.Tripped() || this.agent.oma.sittingDir != 0 || this.agent.justDied)))
            {
                // Whole-body poses hide the four part animators and the body's H sprite, and show
                // the whole-body rig at its local origin.
                this.headAnim.gameObject.SetActive(false);
                this.bodyAnim.gameObject.SetActive(false);
                this.armsAnim.gameObject.SetActive(false);
                this.legsAnim.gameObject.SetActive(false);
                this.bodyH.gameObject.SetActive(false);
                // Agents that have disappeared keep the whole-body rig hidden.
                if (!this.agent.disappeared)
                {
                    this.wholeBodyGo.SetActive(true);
                    this.wholeBodyGo.transform.localPosition = Vector3.zero;
                }
                SetWBSprites();
                // Death clears dancing, tripping and sitting, so later calls do not re-enter those
                // poses.
                this.agent.dancing = false;
                this.agent.tripped = false;
                this.agent.trippedLocal = false;
                this.agent.oma.sittingDir = 0;
                // The rig is mirrored when agent.tr's z Euler angle is in [90, 270): 180 gives
                // scale x = -1, while 45 keeps 1.
                if (this.agent.tr.eulerAngles.z >= 90f && this.agent.tr.eulerAngles.z < 270f)
                {
                    this.wholeBodyAnim.transform.localScale = new Vector3(-1f, 1f, 1f);
                }
                else
                {
                    this.wholeBodyAnim.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                // A fall into a hole hides the player identifier in coopMode, fourPlayerMode and
                // multiplayerMode, and plays "Falling" at half speed with the gun hidden.
                if (this.agent.FellInHole())
                {
                    if (this.gc.coopMode || this.gc.fourPlayerMode || this.gc.multiplayerMode)
                    {
                        if (this.agent.isPlayer > 0 && this.agent.playerIdentifier != null)
                        {
                            this.agent.playerIdentifier.SetActive(false);
                        }
                    }
                    // Skipped only when the agent justDied while a whole-body pose was already
                    // showing.
                    if (!this.agent.justDied || this.wholeBodyMode != 1)
                    {
                        wholeBodyGo.SetActive(true);
                        wholeBodyGo.transform.localPosition = Vector3.zero;
                        this.wholeBodyAnim.speed = 0.5f;
                        if (this.agent.gun.visibleGun != null)
                        {
                            this.agent.gun.HideGun();
                        }
                        PlayWholeBodyAnim("Falling");
                    }
                }
                else
                {
                    // Arrested bodies play "ArrestedJump" when knocked out and "Arrested"
                    // otherwise; other deaths play "Dead". Both use the dead hitbox.
                    if (this.agent.arrested)
                    {
                        wholeBodyAnim.speed = 1f;
                        if (this.agent.KnockedOut())
                        {
                            PlayWholeBodyAnim("ArrestedJump");
                        }
                        else
                        {
                            PlayWholeBodyAnim("Arrested");
                        }
                        ChangeHitBox("Dead");
                    }
                    else
                    {
                        wholeBodyAnim.speed = 1f;
                        PlayWholeBodyAnim("Dead");
                        ChangeHitBox("Dead");
                    }
                }
            }
            // Set on every dead call, even when nothing above ran.
            wholeBodyMode = 1;
        }
        else if (this.agent.sleeping && this.agent.objectMult.gettingBitByAgent == null)
        {
            // Sleep enters only on a fresh switch or a refresh while onCameraOnce2 is false.
            if (this.wholeBodyMode != 1 || (this.mustRefresh && !this.agent.onCameraOnce2))
            {
                wholeBodyMode = 1;
                this.headAnim.gameObject.SetActive(false);
                this.bodyAnim.gameObject.SetActive(false);
                this.armsAnim.gameObject.SetActive(false);
                this.legsAnim.gameObject.SetActive(false);
                this.bodyH.gameObject.SetActive(false);
                wholeBodyGo.SetActive(true);
                wholeBodyGo.transform.localPosition = Vector3.zero;
                SetWBSprites();
                // Same mirroring rule as for death.
                if (this.agent.tr.eulerAngles.z >= 90f && this.agent.tr.eulerAngles.z < 270f)
                {
                    this.wholeBodyAnim.transform.localScale = new Vector3(-1f, 1f, 1f);
                }
                else
                {
                    this.wholeBodyAnim.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.wholeBodyAnim.speed = 1f;
                PlayWholeBodyAnim("Sleep");
                // Sleep uses the dead hitbox, as death does.
                ChangeHitBox("Dead");
            }
        }
        else if (this.agent.oma.sittingDir != 0 && this.agent.objectMult.gettingBitByAgent == null)
        {
            if (this.wholeBodyMode != 1 || (this.mustRefresh && !this.agent.onCameraOnce2))
            {
                this.wholeBodyMode = 1;
                this.headAnim.gameObject.SetActive(false);
                this.bodyAnim.gameObject.SetActive(false);
                this.armsAnim.gameObject.SetActive(false);
                this.legsAnim.gameObject.SetActive(false);
                this.bodyH.gameObject.SetActive(false);
                this.wholeBodyGo.SetActive(true);
                this.wholeBodyGo.transform.localPosition = Vector3.zero;
                this.SetWBSprites();
                this.wholeBodyAnim.speed = 1f;
                // sittingDir 1 to 4 maps to N, S, E, W, and any other value plays "Sit-S". Sitting
                // leaves the hitbox as it is.
                string text = "S";
                switch (this.agent.oma.sittingDir)
                {
                    case 1:
                        text = "N";
                        break;
                    case 2:
                        text = "S";
                        break;
                    case 3:
                        text = "E";
                        break;
                    case 4:
                        text = "W";
                        break;
                }
                this.PlayWholeBodyAnim("Sit-" + text);
            }
        }
        else if (this.agent.Tripped())
        {
            // Tripping also replaces a dance or a sit that is showing, and plays "BodyFly" with
            // the dead hitbox.
            if (this.wholeBodyMode != 1 || (this.mustRefresh && !this.agent.onCameraOnce2) || (this.wholeBodyMode == 1 && (this.agent.dancing || this.agent.oma.sittingDir != 0)))
            {
                this.wholeBodyMode = 1;
                this.headAnim.gameObject.SetActive(false);
                this.bodyAnim.gameObject.SetActive(false);
                this.armsAnim.gameObject.SetActive(false);
                this.legsAnim.gameObject.SetActive(false);
                this.bodyH.gameObject.SetActive(false);
                this.wholeBodyGo.SetActive(true);
                this.wholeBodyGo.transform.localPosition = Vector3.zero;
                this.SetWBSprites();
                if (this.agent.tr.eulerAngles.z >= 90f && this.agent.tr.eulerAngles.z < 270f)
                {
                    this.wholeBodyAnim.transform.localScale = new Vector3(-1f, 1f, 1f);
                }
                else
                {
                    this.wholeBodyAnim.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.wholeBodyAnim.speed = 1f;
                this.PlayWholeBodyAnim("BodyFly");
                this.ChangeHitBox("Dead");
            }
        }
        else if (this.agent.dancing && this.agent.objectMult.gettingBitByAgent == null)
        {
            // Dancing plays at half speed and restarts its setup if the agent trips while dancing.
            if (this.wholeBodyMode != 1 || (this.mustRefresh && !this.agent.onCameraOnce2) || (this.wholeBodyMode == 1 && this.agent.Tripped()))
            {
                this.wholeBodyMode = 1;
                this.headAnim.gameObject.SetActive(false);
                this.bodyAnim.gameObject.SetActive(false);
                this.armsAnim.gameObject.SetActive(false);
                this.legsAnim.gameObject.SetActive(false);
                this.bodyH.gameObject.SetActive(false);
                this.wholeBodyGo.SetActive(true);
                this.wholeBodyGo.transform.localPosition = Vector3.zero;
                this.SetWBSprites();
                this.wholeBodyAnim.speed = 0.5f;
                this.PlayWholeBodyAnim("Dance");
            }
        }
        else if (this.agent.FellInHole())
        {
            // A fall while alive uses the same half-speed "Falling" clip and hides the gun and the
            // player identifier.
            if (this.wholeBodyMode != 1 || (this.mustRefresh && !this.agent.onCameraOnce2))
            {
                this.wholeBodyMode = 1;
                this.headAnim.gameObject.SetActive(false);
                this.bodyAnim.gameObject.SetActive(false);
                this.armsAnim.gameObject.SetActive(false);
                this.legsAnim.gameObject.SetActive(false);
                this.bodyH.gameObject.SetActive(false);
                this.wholeBodyGo.SetActive(true);
                this.wholeBodyGo.SetActive(true);
                this.wholeBodyGo.transform.localPosition = Vector3.zero;
                this.SetWBSprites();
                this.wholeBodyAnim.speed = 0.5f;
                if (this.agent.gun.visibleGun != null)
                {
                    this.agent.gun.HideGun();
                }
                this.PlayWholeBodyAnim("Falling");
                if ((this.gc.coopMode || this.gc.fourPlayerMode || this.gc.multiplayerMode) && this.agent.isPlayer > 0 && this.agent.playerIdentifier != null)
                {
                    this.agent.playerIdentifier.SetActive(false);
                }
            }
        }
        else if (this.agent.underBox || this.agent.statusEffects.justTempExitedBox)
        {
            // Under a box, or just after leaving one, the part animators and the body's H sprite
            // are hidden while wholeBodyGo is left as it is.
            this.wholeBodyMode = 1;
            this.headAnim.gameObject.SetActive(false);
            this.bodyAnim.gameObject.SetActive(false);
            this.armsAnim.gameObject.SetActive(false);
            this.legsAnim.gameObject.SetActive(false);
            this.bodyH.gameObject.SetActive(false);
        }
        else if ((this.agent.walking || this.agent.chargingForward) && !this.agent.objectMult.chargingSpecialCharge && (!this.agent.tempDontMove || this.agent.isPlayer != 0))
        {
            // Leaving a whole-body pose re-enables the part animators and hides the rig. Mode 2
            // marks that switch for this call and is turned into 0 at the end.
            if (this.wholeBodyMode == 1)
            {
                this.wholeBodyMode = 2;
                this.headAnim.gameObject.SetActive(true);
                this.bodyAnim.gameObject.SetActive(true);
                this.armsAnim.gameObject.SetActive(true);
                this.legsAnim.gameObject.SetActive(true);
                this.bodyH.gameObject.SetActive(true);
                this.wholeBodyGo.SetActive(false);
            }
            this.legsAnim.SetBool("Walking", true);
            this.headAnim.SetBool("Walking", true);
            // The trait check runs once until RevertAllVars; later walking calls reuse
            // rollerSkating.
            if (!this.gotRollerSkating)
            {
                this.gotRollerSkating = true;
                if (this.agent.statusEffects.hasTrait("RollerSkates") || this.agent.statusEffects.hasTrait("RollerSkates2"))
                {
                    this.rollerSkating = true;
                }
                else
                {
                    this.rollerSkating = false;
                }
            }
            // Legs and head follow the walking speed; arms do too unless operating, which sets
            // them to 3.
            float num3 = this.GetWalkSpeedAnim();
            if (this.agent.isOperating)
            {
                this.armsAnim.SetBool("Operating", true);
                this.armsAnim.SetBool("Walking", false);
                this.armsAnim.speed = 3f;
            }
            else
            {
                this.armsAnim.SetBool("Operating", false);
                this.armsAnim.SetBool("Walking", true);
                this.armsAnim.speed = num3;
            }
            this.legsAnim.speed = num3;
            this.headAnim.speed = num3;
            // Walking direction for the animators steps clockwise from E: Dir goes 0, 1/7, 2/7 and
            // so on up to 1 for E, SE, S, SW, W, NW, N, NE, and Dir2 goes 1 to 8 in the same
            // order. An unknown facing gives 0 and 0. This order differs from the N-first table
            // index.
            float num5 = 0f;
            int num4 = 0;
            switch (this.agent.playerDir)
            {
                case "E":
                    num5 = 0f;
                    num4 = 1;
                    break;
                case "SE":
                    num5 = 0.14285f;
                    num4 = 2;
                    break;
                case "S":
                    num5 = 0.28571f;
                    num4 = 3;
                    break;
                case "SW":
                    num5 = 0.42857f;
                    num4 = 4;
                    break;
                case "W":
                    num5 = 0.57142f;
                    num4 = 5;
                    break;
                case "NW":
                    num5 = 0.71428f;
                    num4 = 6;
                    break;
                case "N":
                    num5 = 0.85714f;
                    num4 = 7;
                    break;
                case "NE":
                    num5 = 1f;
                    num4 = 8;
                    break;
                default:
                    break;
            }
            this.legsAnim.SetFloat("Dir", num5);
            this.armsAnim.SetInteger("Dir2", num4);
            // Walking always uses the normal hitbox.
            this.ChangeHitBox("Normal");
        }
        else
        {
            // Idle: coming back from a pose re-enables the parts the same way as walking.
            if (this.wholeBodyMode == 1)
            {
                this.wholeBodyMode = 2;
                this.headAnim.gameObject.SetActive(true);
                this.bodyAnim.gameObject.SetActive(true);
                this.armsAnim.gameObject.SetActive(true);
                this.legsAnim.gameObject.SetActive(true);
                this.bodyH.gameObject.SetActive(true);
                this.wholeBodyGo.SetActive(false);
            }
            // The walking bools are cleared only in mode 0, so on the switching call (mode 2) the
            // previous values stay for one more call.
            if (this.wholeBodyMode == 0)
            {
                this.legsAnim.SetBool("Walking", false);
                this.armsAnim.SetBool("Walking", false);
                this.headAnim.SetBool("Walking", false);
            }
            // A special charge animates the idle body as if walking, at speed 5.
            if (this.agent.objectMult.chargingSpecialCharge)
            {
                this.armsAnim.SetBool("Walking", true);
                this.armsAnim.speed = 5f;
                this.legsAnim.SetBool("Walking", true);
                this.legsAnim.speed = 5f;
                this.headAnim.SetBool("Walking", true);
                this.headAnim.speed = 5f;
            }
            else
            {
                if (this.agent.isOperating)
                {
                    this.armsAnim.SetBool("Operating", true);
                    this.armsAnim.speed = 3f;
                }
                else
                {
                    // The Operating bool is cleared only in mode 0, like the walking bools.
                    if (this.wholeBodyMode == 0)
                    {
                        this.armsAnim.SetBool("Operating", false);
                    }
                }
            }
            // While the talk text is showing, the head runs its walking cycle at 5 divided by
            // Time.timeScale, which keeps its real-time rate: timeScale 0.5 gives speed 10, which
            // plays like 5. With timeScale 0 it uses 5 to avoid dividing by zero.
            if (this.agent.talkText != null && this.agent.talkText.go.activeSelf)
            {
                this.headAnim.SetBool("Walking", true);
                if (Time.timeScale != 0f)
                {
                    this.headAnim.speed = 5f / Time.timeScale;
                }
                else
                {
                    this.headAnim.speed = 5f;
                }
            }
            // The same head motion applies while this agent is gc.dialogueBox.talkingAgent or is
            // biting someone.
            if (this.gc.dialogueBox.talkingAgent == this.agent || this.agent.bitingAgent != null)
            {
                this.headAnim.SetBool("Walking", true);
                if (Time.timeScale != 0f)
                {
                    this.headAnim.speed = 5f / Time.timeScale;
                }
                else
                {
                    this.headAnim.speed = 5f;
                }
            }
            // Same direction encoding as walking, but written only in mode 0.
            float num6 = 0f;
            int num4 = 0;
            switch (this.agent.playerDir)
            {
                case "E":
                    num6 = 0f;
                    num4 = 1;
                    break;
                case "SE":
                    num6 = 0.14285f;
                    num4 = 2;
                    break;
                case "S":
                    num6 = 0.28571f;
                    num4 = 3;
                    break;
                case "SW":
                    num6 = 0.42857f;
                    num4 = 4;
                    break;
                case "W":
                    num6 = 0.57142f;
                    num4 = 5;
                    break;
                case "NW":
                    num6 = 0.71428f;
                    num4 = 6;
                    break;
                case "N":
                    num6 = 0.85714f;
                    num4 = 7;
                    break;
                case "NE":
                    num6 = 1f;
                    num4 = 8;
                    break;
                default:
                    break;
            }
            if (this.wholeBodyMode == 0)
            {
                this.legsAnim.SetFloat("Dir", num6);
                this.armsAnim.SetInteger("Dir2", num4);
            }
            // Idle, including the switching call, uses the normal hitbox.
            this.ChangeHitBox("Normal");
        }
        // Frozen agents stop all four part animators. When not frozen, any speed left at 0 goes
        // back to 1, so a 0 set elsewhere is also undone on the next call.
        if (this.agent.frozen)
        {
            this.headAnim.speed = 0f;
            this.bodyAnim.speed = 0f;
            this.armsAnim.speed = 0f;
            this.legsAnim.speed = 0f;
        }
        else
        {
            if (this.armsAnim.speed == 0f)
            {
                this.armsAnim.speed = 1f;
            }
            if (this.legsAnim.speed == 0f)
            {
                this.legsAnim.speed = 1f;
            }
            if (this.headAnim.speed == 0f)
            {
                this.headAnim.speed = 1f;
            }
            if (this.bodyAnim.speed == 0f)
            {
                this.bodyAnim.speed = 1f;
            }
        }
        // If this call moved from mode 0 into a whole-body pose that is not sleeping, sitting or
        // dancing, any current interaction is stopped.
        if (num2 == 0 && this.wholeBodyMode == 1 && this.agent.interactingAgent != null && !this.agent.sleeping && this.agent.oma.sittingDir == 0 && !this.agent.dancing)
        {
            this.agent.StopInteraction();
        }
        // Mode 2 never lasts beyond one call.
        if (this.wholeBodyMode == 2)
        {
            this.wholeBodyMode = 0;
        }
        // A facing change or refresh marks objectSprite's renderer dirty and refreshes it, then
        // clears mustRefresh; this also happens for dead or posed agents.
        if (this.curPlayerDir != this.agent.playerDir || this.mustRefresh)
        {
            this.objectSprite.spriteRendererDirty = true;
            objectSprite.RefreshRenderer();
            this.mustRefresh = false;
        }
        // Updated on every call, unlike prevDir.
        this.curPlayerDir = this.agent.playerDir;
    }
    /// <summary>
    /// Dresses the whole-body rig for one fixed direction: "S" while dancing, the seat direction
    /// while sitting, "E" with the container at 270 degrees while arrested, and "SE" at 90 degrees
    /// for every other pose. Most WB ids are looked up in the live sprite's collection, so each
    /// live and WB pair must share a sprite collection. It then places the held item, sets eye
    /// visibility and lets head armour override the headpiece.
    /// </summary>
    public void SetWBSprites()
    {
        // Alive dancers face S. A dead dancer falls through to the arrested or lying branch.
        if (this.agent.dancing && !this.agent.dead)
        {
            // Hair uses the WB sprite's own collection; facial hair and headpiece ids come from
            // the live facialHair and headPiece collections.
            this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + "S"));
            this.facialHairWB.SetSprite(this.facialHair.GetSpriteIdByName(this.facialHairType + "S"));
            if (gc.chineseVersion)
            {
                if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                {
                    // headPieceType is the base name here; the armour block at the end of this
                    // method sets headPieceWB again whenever it does not throw.
                    this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + "_ChineseS"));
                }
                else
                {
                    this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + "S"));
                }
            }
            else
            {
                this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + "S"));
            }
            // The eye family follows SetupBodyStrings: a custom eyesType, "EyesCannibal" or
            // "EyesZombie", else "Eyes"; only the Cannibal family gets its own head sprite.
            string text = "Eyes";
            if (this.agent.agentName == "Custom")
            {
                if (this.agent.customCharacterData != null && this.agent.customCharacterData.eyesType != "" && this.agent.customCharacterData.eyesType != null)
                {
                    text = this.agent.customCharacterData.eyesType;
                }
            }
            else if (this.agent.agentName == "Cannibal")
            {
                text = "EyesCannibal";
            }
            else if (this.agent.agentName == "Zombie")
            {
                text = "EyesZombie";
            }
            if (text == "EyesCannibal")
            {
                this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesCannibalS"));
                this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadCannibalS"));
            }
            else if (text == "EyesZombie")
            {
                this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesZombieS"));
                this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadS"));
            }
            else
            {
                this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesS"));
                this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadS"));
            }
            // Custom bodies use customCharacterData.bodyType plus the pose direction.
            if (this.agent.agentName == "Custom")
            {
                this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.customCharacterData.bodyType + "S"));
            }
            else if (this.agent.agentName == "Zombie")
            {
                // Shapeshifter bodies always use "ShapeShifterS", whatever the pose direction, and
                // mark the agent shirtless, pantsless and defaultSwimming.
                if (this.agent.oma.defaultGoalCode == 30 || this.agent.oma.defaultSwimming)
                {
                    this.bodyWB.SetSprite(this.body.GetSpriteIdByName("ShapeShifterS"));
                    this.agent.agentHitboxScript.SetShirtless(true);
                    this.agent.agentHitboxScript.SetPantsless(true);
                    this.agent.oma.defaultSwimming = true;
                }
                else
                {
                    // Zombies keep their original body, for example agentOriginalName "Cop" gives
                    // "CopS".
                    this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentOriginalName + "S"));
                }
            }
            else
            {
                if (this.agent.oma.defaultGoalCode == 30 || this.agent.oma.defaultSwimming)
                {
                    this.bodyWB.SetSprite(this.body.GetSpriteIdByName("ShapeShifterS"));
                    this.agent.agentHitboxScript.SetShirtless(true);
                    this.agent.agentHitboxScript.SetPantsless(true);
                    this.agent.oma.defaultSwimming = true;
                }
                else
                {
                    if (gc.chineseVersion)
                    {
                        if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                        {
                            this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + "_ChineseS"));
                        }
                        else
                        {
                            this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + "S"));
                        }
                    }
                    else
                    {
                        this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + "S"));
                    }
                }
            }
            // Arms, legs and footwear copy the live sprites' current ids.
            this.arm1WB.SetSprite(this.arm1.spriteId);
            bool specialAbility = false;
            // A special ability with specialMeleeTexture replaces the second arm with invItemName
            // plus "Melee" from the WB arm's own collection, tinted white unless
            // rogueVisionInvisible.
            if (this.agent.inventory.equippedSpecialAbility != null && this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
            {
                this.arm2WB.SetSprite(this.arm2WB.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee"));
                if (!this.agent.rogueVisionInvisible)
                {
                    this.arm2WB.color = Color.white;
                }
                specialAbility = true;
            }
            if (!specialAbility)
            {
                this.arm2WB.SetSprite(this.arm2.spriteId);
            }
            this.leg1WB.SetSprite(this.leg1.spriteId);
            this.leg2WB.SetSprite(this.leg2.spriteId);
            this.footwear1WB.SetSprite(this.footwear1.spriteId);
            this.footwear2WB.SetSprite(this.footwear2.spriteId);
        }
        else
        {
            // Sitting agents face their seat: sittingDir 1 to 4 gives N, S, E, W, and anything
            // else S.
            if (this.agent.oma.sittingDir != 0 && !this.agent.dead)
            {
                string text2 = "S";
                switch (this.agent.oma.sittingDir)
                {
                    case 1:
                        text2 = "N";
                        break;
                    case 2:
                        text2 = "S";
                        break;
                    case 3:
                        text2 = "E";
                        break;
                    case 4:
                        text2 = "W";
                        break;
                }
                this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + text2));
                this.facialHairWB.SetSprite(this.facialHair.GetSpriteIdByName(this.facialHairType + text2));
                if (gc.chineseVersion)
                {
                    if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                    {
                        this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + "_Chinese" + text2));
                    }
                    else
                    {
                        this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + text2));
                    }
                }
                else
                {
                    this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + text2));
                }
                string text3 = "Eyes";
                if (this.agent.agentName == "Custom")
                {
                    if (this.agent.customCharacterData != null && this.agent.customCharacterData.eyesType != "" && this.agent.customCharacterData.eyesType != null)
                    {
                        text3 = this.agent.customCharacterData.eyesType;
                    }
                }
                else if (this.agent.agentName == "Cannibal")
                {
                    text3 = "EyesCannibal";
                }
                else if (this.agent.agentName == "Zombie")
                {
                    text3 = "EyesZombie";
                }
                if (text3 == "EyesCannibal")
                {
                    this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesCannibal" + text2));
                    this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadCannibal" + text2));
                }
                else if (text3 == "EyesZombie")
                {
                    this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesZombie" + text2));
                    this.headWB.SetSprite(this.head.GetSpriteIdByName("Head" + text2));
                }
                else
                {
                    // Plain eyes are cleared when the seat faces N, NE or NW, as in UpdateAnim.
                    if (text2 == "NE" || text2 == "NW" || text2 == "N")
                    {
                        this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("Clear"));
                    }
                    else
                    {
                        this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("Eyes" + text2));
                    }
                    this.headWB.SetSprite(this.head.GetSpriteIdByName("Head" + text2));
                }
                // Bodies follow the same rules as the dancing branch, with the seat direction as
                // suffix.
                if (this.agent.agentName == "Custom")
                {
                    this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.customCharacterData.bodyType + text2));
                }
                else if (this.agent.agentName == "Zombie")
                {
                    if (this.agent.oma.defaultGoalCode == 30 || this.agent.oma.defaultSwimming)
                    {
                        this.bodyWB.SetSprite(this.body.GetSpriteIdByName("ShapeShifterS"));
                        this.agent.agentHitboxScript.SetShirtless(true);
                        this.agent.agentHitboxScript.SetPantsless(true);
                        this.agent.oma.defaultSwimming = true;
                    }
                    else
                    {
                        this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentOriginalName + text2));
                    }
                }
                else
                {
                    if (this.agent.oma.defaultGoalCode == 30 || this.agent.oma.defaultSwimming)
                    {
                        this.bodyWB.SetSprite(this.body.GetSpriteIdByName("ShapeShifterS"));
                        this.agent.agentHitboxScript.SetShirtless(true);
                        this.agent.agentHitboxScript.SetPantsless(true);
                        this.agent.oma.defaultSwimming = true;
                    }
                    else
                    {
                        if (gc.chineseVersion)
                        {
                            if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                            {
                                this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + "_Chinese" + text2));
                            }
                            else
                            {
                                this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + text2));
                            }
                        }
                        else
                        {
                            this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + text2));
                        }
                    }
                }
                this.arm1WB.SetSprite(this.arm1.spriteId);
                bool specialAbility2 = false;
                if (this.agent.inventory.equippedSpecialAbility != null && this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
                {
                    this.arm2WB.SetSprite(this.arm2WB.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee"));
                    if (!this.agent.rogueVisionInvisible)
                    {
                        this.arm2WB.color = Color.white;
                    }
                    specialAbility2 = true;
                }
                if (!specialAbility2)
                {
                    this.arm2WB.SetSprite(this.arm2.spriteId);
                }
                this.leg1WB.SetSprite(this.leg1.spriteId);
                this.leg2WB.SetSprite(this.leg2.spriteId);
                this.footwear1WB.SetSprite(this.footwear1.spriteId);
                this.footwear2WB.SetSprite(this.footwear2.spriteId);
            }
            else
            {
                // Arrested agents lie facing E. Zombies and agents that are not knocked out get
                // dead eyes, knocked-out agents narrow eyes, and Cannibals their own set.
                if (this.agent.arrested)
                {
                    this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + "E"));
                    this.facialHairWB.SetSprite(this.facialHair.GetSpriteIdByName(this.facialHairType + "E"));
                    if (gc.chineseVersion)
                    {
                        if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                        {
                            this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + "_ChineseE"));
                        }
                        else
                        {
                            this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + "E"));
                        }
                    }
                    else
                    {
                        this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + "E"));
                    }
                    if (this.agent.agentName == "Cannibal")
                    {
                        this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesCannibalE"));
                        this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadCannibalE"));
                    }
                    else if (this.agent.agentName == "Zombie")
                    {
                        this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesDeadE"));
                        this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadE"));
                    }
                    else if (this.agent.KnockedOut())
                    {
                        this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesNarrowE"));
                        this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadE"));
                    }
                    else
                    {
                        this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesDeadE"));
                        this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadE"));
                    }
                    if (this.agent.agentName == "Custom")
                    {
                        this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.customCharacterData.bodyType + "E"));
                    }
                    else if (this.agent.agentName == "Zombie")
                    {
                        if (this.agent.oma.defaultGoalCode == 30 || this.agent.oma.defaultSwimming)
                        {
                            this.bodyWB.SetSprite(this.body.GetSpriteIdByName("ShapeShifterS"));
                            this.agent.agentHitboxScript.SetShirtless(true);
                            this.agent.agentHitboxScript.SetPantsless(true);
                            this.agent.oma.defaultSwimming = true;
                        }
                        else
                        {
                            this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentOriginalName + "E"));
                        }
                    }
                    else
                    {
                        if (this.agent.oma.defaultGoalCode == 30 || this.agent.oma.defaultSwimming)
                        {
                            this.bodyWB.SetSprite(this.body.GetSpriteIdByName("ShapeShifterS"));
                            this.agent.agentHitboxScript.SetShirtless(true);
                            this.agent.agentHitboxScript.SetPantsless(true);
                            this.agent.oma.defaultSwimming = true;
                        }
                        else
                        {
                            if (gc.chineseVersion)
                            {
                                if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                                {
                                    this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + "_ChineseE"));
                                }
                                else
                                {
                                    this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + "E"));
                                }
                            }
                            else
                            {
                                this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + "E"));
                            }
                        }
                    }
                    // Limbs and clothing copy the live ids, as in the other branches.
                    this.arm1WB.SetSprite(this.arm1.spriteId);
                    bool specialAbility3 = false;
                    if (this.agent.inventory.equippedSpecialAbility != null && this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
                    {
                        this.arm2WB.SetSprite(this.arm2WB.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee"));
                        if (!this.agent.rogueVisionInvisible)
                        {
                            this.arm2WB.color = Color.white;
                        }
                        specialAbility3 = true;
                    }
                    if (!specialAbility3)
                    {
                        this.arm2WB.SetSprite(this.arm2.spriteId);
                    }
                    this.leg1WB.SetSprite(this.leg1.spriteId);
                    this.leg2WB.SetSprite(this.leg2.spriteId);
                    this.footwear1WB.SetSprite(this.footwear1.spriteId);
                    this.footwear2WB.SetSprite(this.footwear2.spriteId);
                    // The container turns to 270 degrees for arrests and to 90 for other lying
                    // poses; dancing and sitting leave its rotation as it was.
                    this.wholeBodyContainer.localEulerAngles = new Vector3(0f, 0f, 270f);
                }
                else
                {
                    // Other whole-body states (dead, asleep, tripped, falling) use the SE set with
                    // dead eyes, again with the Cannibal exception.
                    this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + "SE"));
                    this.facialHairWB.SetSprite(this.facialHair.GetSpriteIdByName(this.facialHairType + "SE"));
                    if (gc.chineseVersion)
                    {
                        if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                        {
                            this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + "_ChineseSE"));
                        }
                        else
                        {
                            this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + "SE"));
                        }
                    }
                    else
                    {
                        this.headPieceWB.SetSprite(this.headPiece.GetSpriteIdByName(this.headPieceType + "SE"));
                    }
                    if (this.agent.agentName == "Cannibal")
                    {
                        this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesCannibalSE"));
                        this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadCannibalSE"));
                    }
                    else if (this.agent.agentName == "Zombie")
                    {
                        this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesDeadSE"));
                        this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadSE"));
                    }
                    else
                    {
                        this.eyesWB.SetSprite(this.eyes.GetSpriteIdByName("EyesDeadSE"));
                        this.headWB.SetSprite(this.head.GetSpriteIdByName("HeadSE"));
                    }
                    if (this.agent.agentName == "Custom")
                    {
                        this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.customCharacterData.bodyType + "SE"));
                    }
                    else if (this.agent.agentName == "Zombie")
                    {
                        if (this.agent.oma.defaultGoalCode == 30 || this.agent.oma.defaultSwimming)
                        {
                            this.bodyWB.SetSprite(this.body.GetSpriteIdByName("ShapeShifterS"));
                            this.agent.agentHitboxScript.SetShirtless(true);
                            this.agent.agentHitboxScript.SetPantsless(true);
                            this.agent.oma.defaultSwimming = true;
                        }
                        else
                        {
                            this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentOriginalName + "SE"));
                        }
                    }
                    else
                    {
                        if (this.agent.oma.defaultGoalCode == 30 || this.agent.oma.defaultSwimming)
                        {
                            this.bodyWB.SetSprite(this.body.GetSpriteIdByName("ShapeShifterS"));
                            this.agent.agentHitboxScript.SetShirtless(true);
                            this.agent.agentHitboxScript.SetPantsless(true);
                            this.agent.oma.defaultSwimming = true;
                        }
                        else
                        {
                            if (gc.chineseVersion)
                            {
                                if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                                {
                                    this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + "_ChineseSE"));
                                }
                                else
                                {
                                    this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + "SE"));
                                }
                            }
                            else
                            {
                                this.bodyWB.SetSprite(this.body.GetSpriteIdByName(this.agent.agentName + "SE"));
                            }
                        }
                    }
                    this.arm1WB.SetSprite(this.arm1.spriteId);
                    bool specialAbility4 = false;
                    if (this.agent.inventory.equippedSpecialAbility != null && this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
                    {
                        this.arm2WB.SetSprite(this.arm2WB.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee"));
                        if (!this.agent.rogueVisionInvisible)
                        {
                            this.arm2WB.color = Color.white;
                        }
                        specialAbility4 = true;
                    }
                    if (!specialAbility4)
                    {
                        this.arm2WB.SetSprite(this.arm2.spriteId);
                    }
                    this.leg1WB.SetSprite(this.leg1.spriteId);
                    this.leg2WB.SetSprite(this.leg2.spriteId);
                    this.footwear1WB.SetSprite(this.footwear1.spriteId);
                    this.footwear2WB.SetSprite(this.footwear2.spriteId);
                    this.wholeBodyContainer.localEulerAngles = new Vector3(0f, 0f, 90f);
                }
            }
        }
        // The WB held item is hidden on death, and otherwise follows the live held item's renderer
        // and sprite id.
        if (this.agent.dead)
        {
            this.heldItemWBRenderer.enabled = false;
        }
        else
        {
            this.heldItemWBRenderer.enabled = this.heldItemRenderer.enabled;
        }
        this.heldItemWB.SetSprite(this.heldItem.spriteId);
        // While dancing, the held item sits at the live item's |x| on the side the rig faces: a
        // projectile weapon is tilted 295 degrees (-295 when the rig's scale x is -1), anything
        // else stays upright.
        if (this.agent.dancing)
        {
            if (this.agent.inventory.equippedWeapon.itemType == "WeaponProjectile")
            {
                if (this.wholeBodyAnim.transform.localScale.x == 1f)
                {
                    this.heldItemWB.transform.localPosition = new Vector3(Mathf.Abs(this.heldItem.transform.localPosition.x), this.heldItem.transform.localPosition.y, 0.000001f);
                    this.heldItemWB.transform.localEulerAngles = new Vector3(0f, 0f, 295f);
                }
                else
                {
                    this.heldItemWB.transform.localPosition = new Vector3(-Mathf.Abs(this.heldItem.transform.localPosition.x), this.heldItem.transform.localPosition.y, 0.000001f);
                    this.heldItemWB.transform.localEulerAngles = new Vector3(0f, 0f, -295f);
                }
            }
            else
            {
                if (this.wholeBodyAnim.transform.localScale.x == 1f)
                {
                    this.heldItemWB.transform.localPosition = new Vector3(Mathf.Abs(this.heldItem.transform.localPosition.x), this.heldItem.transform.localPosition.y, 0.000001f);
                    this.heldItemWB.transform.localEulerAngles = Vector3.zero;
                }
                else
                {
                    this.heldItemWB.transform.localPosition = new Vector3(-Mathf.Abs(this.heldItem.transform.localPosition.x), this.heldItem.transform.localPosition.y, 0.000001f);
                    this.heldItemWB.transform.localEulerAngles = Vector3.zero;
                }
            }
            // Dancing always resets the held item's scale, undoing the flip the sitting branch may
            // apply.
            this.heldItemWB.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            // Sitting puts projectile weapons at x = -0.08, tilted 65 degrees and flipped for N
            // and W, otherwise at 0.08 tilted 295. Other items copy the live item's local x and y.
            // Either way z is arm1WB's local z plus 1e-5.
            if (this.agent.oma.sittingDir != 0)
            {
                string text2 = "S";
                switch (this.agent.oma.sittingDir)
                {
                    case 1:
                        text2 = "N";
                        break;
                    case 2:
                        text2 = "S";
                        break;
                    case 3:
                        text2 = "E";
                        break;
                    case 4:
                        text2 = "W";
                        break;
                }
                if (this.agent.inventory.equippedWeapon.itemType == "WeaponProjectile")
                {
                    if (text2 == "N" || text2 == "W")
                    {
                        this.heldItemWB.transform.localPosition = new Vector3(-0.08f, this.heldItem.transform.localPosition.y, this.arm1WB.transform.localPosition.z + 1E-05f);
                        this.heldItemWB.transform.localEulerAngles = new Vector3(0f, 0f, 65f);
                        this.heldItemWB.transform.localScale = new Vector3(-1f, 1f, 1f);
                    }
                    else
                    {
                        this.heldItemWB.transform.localPosition = new Vector3(0.08f, this.heldItem.transform.localPosition.y, this.arm1WB.transform.localPosition.z + 1E-05f);
                        this.heldItemWB.transform.localEulerAngles = new Vector3(0f, 0f, 295f);
                        this.heldItemWB.transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                }
                else
                {
                    this.heldItemWB.transform.localPosition = new Vector3(this.heldItem.transform.localPosition.x, this.heldItem.transform.localPosition.y, this.arm1WB.transform.localPosition.z + 1E-05f);
                    this.heldItemWB.transform.localEulerAngles = Vector3.zero;
                    this.heldItemWB.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
            else
            {
                // Lying poses hold the item at a fixed (0.08, -0.16), rotated 225 degrees, keeping
                // its z.
                this.heldItemWB.transform.localPosition = new Vector3(0.08f, -0.16f, this.heldItemWB.transform.localPosition.z);
                this.heldItemWB.transform.localRotation = Quaternion.Euler(0f, 0f, 225f);
            }
        }
        // Whole-body eyes show for knocked-out arrested agents, hide for sleeping or knocked-out
        // agents that are not arrested, and return once the agent is awake. Each test also checks
        // activeSelf, so SetActive is only called on a change.
        if (this.agent.arrested && this.agent.KnockedOut() && !this.eyesWBGO.activeSelf)
        {
            this.eyesWBGO.SetActive(true);
        }
        else
        {
            if ((this.agent.sleeping || this.agent.KnockedOut()) && this.eyesWBGO.activeSelf && !this.agent.arrested)
            {
                this.eyesWBGO.SetActive(false);
            }
            else
            {
                if (!this.agent.sleeping && !this.agent.KnockedOut() && !this.eyesWBGO.activeSelf)
                {
                    this.eyesWBGO.SetActive(true);
                }
            }
        }
        // Head armour then overrides the whole-body headpiece for the same direction as above,
        // using headPieceWB's own collection. Equipped armour wins over default armour, and with
        // neither the headpiece is cleared. Hair follows UpdateAnim's cantShowHairAtAll and "_U"
        // rules; for example hairType "NormalHigh" during an arrest gives "NormalHighE_U".
        try
        {
            if (this.agent.inventory.equippedArmorHead != null)
            {
                if (this.agent.dancing && !this.agent.dead)
                {
                    this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.equippedArmorHead.invItemName + "S"));
                    if (this.agent.inventory.equippedArmorHead.cantShowHairAtAll)
                    {
                        this.hairWB.SetSprite("Clear");
                    }
                    else if (this.cantShowHairUnderHeadPiece && this.agent.inventory.equippedArmorHead.cantShowHair)
                    {
                        this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + "S_U"));
                    }
                }
                else if (this.agent.oma.sittingDir != 0 && !this.agent.dead)
                {
                    string text3 = "S";
                    switch (this.agent.oma.sittingDir)
                    {
                        case 1:
                            text3 = "N";
                            break;
                        case 2:
                            text3 = "S";
                            break;
                        case 3:
                            text3 = "E";
                            break;
                        case 4:
                            text3 = "W";
                            break;
                    }
                    this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.equippedArmorHead.invItemName + text3));
                    if (this.agent.inventory.equippedArmorHead.cantShowHairAtAll)
                    {
                        this.hairWB.SetSprite("Clear");
                    }
                    else if (this.cantShowHairUnderHeadPiece && this.agent.inventory.equippedArmorHead.cantShowHair)
                    {
                        this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + text3 + "_U"));
                    }
                }
                else if (this.agent.arrested)
                {
                    this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.equippedArmorHead.invItemName + "E"));
                    if (this.agent.inventory.equippedArmorHead.cantShowHairAtAll)
                    {
                        this.hairWB.SetSprite("Clear");
                    }
                    else if (this.cantShowHairUnderHeadPiece && this.agent.inventory.equippedArmorHead.cantShowHair)
                    {
                        this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + "E_U"));
                    }
                }
                else
                {
                    this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.equippedArmorHead.invItemName + "SE"));
                    if (this.agent.inventory.equippedArmorHead.cantShowHairAtAll)
                    {
                        this.hairWB.SetSprite("Clear");
                    }
                    else if (this.cantShowHairUnderHeadPiece && this.agent.inventory.equippedArmorHead.cantShowHair)
                    {
                        this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + "SE_U"));
                    }
                }
                // Same z rule as the live headpiece: 1e-6 above the WB hair's z for behindHair
                // when notHairStyle2 is false, otherwise 2e-6 below.
                if (this.agent.inventory.equippedArmorHead.behindHair && !this.notHairStyle2)
                {
                    this.headPieceWB.transform.position = new Vector3(this.headPieceWBTr.position.x, this.headPieceWBTr.position.y, this.hairWBTR.position.z + 1E-06f);
                }
                else
                {
                    this.headPieceWB.transform.position = new Vector3(this.headPieceWBTr.position.x, this.headPieceWBTr.position.y, this.hairWBTR.position.z - 2E-06f);
                }
            }
            else
            {
                // Default headpieces also get the "_Chinese" variant for Cop, Cop2 and Thief under
                // chineseVersion.
                if (this.agent.inventory.defaultArmorHead == null)
                {
                    this.headPieceWB.SetSprite("Clear");
                }
                else
                {
                    if (this.agent.dancing && !this.agent.dead)
                    {
                        if (gc.chineseVersion)
                        {
                            if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                            {
                                this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "_ChineseS"));
                            }
                            else
                            {
                                this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "S"));
                            }
                        }
                        else
                        {
                            this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "S"));
                        }
                        if (this.agent.inventory.defaultArmorHead.cantShowHairAtAll)
                        {
                            this.hairWB.SetSprite("Clear");
                        }
                        else if (this.cantShowHairUnderHeadPiece && this.agent.inventory.defaultArmorHead.cantShowHair)
                        {
                            this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + "S_U"));
                        }
                    }
                    else if (this.agent.oma.sittingDir != 0 && !this.agent.dead)
                    {
                        string text4 = "S";
                        switch (this.agent.oma.sittingDir)
                        {
                            case 1:
                                text4 = "N";
                                break;
                            case 2:
                                text4 = "S";
                                break;
                            case 3:
                                text4 = "E";
                                break;
                            case 4:
                                text4 = "W";
                                break;
                        }
                        if (gc.chineseVersion)
                        {
                            if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                            {
                                this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "_Chinese" + text4));
                            }
                            else
                            {
                                this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + text4));
                            }
                        }
                        else
                        {
                            this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + text4));
                        }
                        if (this.agent.inventory.defaultArmorHead.cantShowHairAtAll)
                        {
                            this.hairWB.SetSprite("Clear");
                        }
                        else if (this.cantShowHairUnderHeadPiece && this.agent.inventory.defaultArmorHead.cantShowHair)
                        {
                            this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + text4 + "_U"));
                        }
                    }
                    else if (this.agent.arrested)
                    {
                        if (gc.chineseVersion)
                        {
                            if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                            {
                                this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "_ChineseE"));
                            }
                            else
                            {
                                this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "E"));
                            }
                        }
                        else
                        {
                            this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "E"));
                        }
                        if (this.agent.inventory.defaultArmorHead.cantShowHairAtAll)
                        {
                            this.hairWB.SetSprite("Clear");
                        }
                        else if (this.cantShowHairUnderHeadPiece && this.agent.inventory.defaultArmorHead.cantShowHair)
                        {
                            this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + "E_U"));
                        }
                    }
                    else
                    {
                        if (gc.chineseVersion)
                        {
                            if (this.agent.agentName == "Cop" || this.agent.agentName == "Cop2" || this.agent.agentName == "Thief")
                            {
                                this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "_ChineseSE"));
                            }
                            else
                            {
                                this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "SE"));
                            }
                        }
                        else
                        {
                            this.headPieceWB.SetSprite(this.headPieceWB.GetSpriteIdByName(this.agent.inventory.defaultArmorHead.invItemName + "SE"));
                        }
                        if (this.agent.inventory.defaultArmorHead.cantShowHairAtAll)
                        {
                            this.hairWB.SetSprite("Clear");
                        }
                        else if (this.cantShowHairUnderHeadPiece && this.agent.inventory.defaultArmorHead.cantShowHair)
                        {
                            this.hairWB.SetSprite(this.hairWB.GetSpriteIdByName(this.hairType + "SE_U"));
                        }
                    }
                    if (this.agent.inventory.defaultArmorHead.behindHair && !this.notHairStyle2)
                    {
                        this.headPieceWB.transform.position = new Vector3(this.headPieceWBTr.position.x, this.headPieceWBTr.position.y, this.hairWBTR.position.z + 1E-06f);
                    }
                    else
                    {
                        this.headPieceWB.transform.position = new Vector3(this.headPieceWBTr.position.x, this.headPieceWBTr.position.y, this.hairWBTR.position.z - 2E-06f);
                    }
                }
            }
        }
        catch
        {
        }
        // Runs on every call after all sprite changes; exceptions in the armour block are
        // swallowed so this line is still reached.
        this.objectSprite.flashTime = 0f;
    }
    /// <summary>
    /// Returns the walk-animation speed as 1 + speed / size, where size is the x scale of
    /// agent.agentSpriteTransform, so larger agents step more slowly. Roller skates fix it at 1.5.
    /// Example: 5 units per second at scale 1 gives 6, and at scale 2 gives 3.5.
    /// </summary>
    public float GetWalkSpeedAnim()
    {
        if (this.rollerSkating)
        {
            return 1.5f;
        }
        float x = this.agent.agentSpriteTransform.localScale.x;
        // With objectMultPlayfield.clientHasControl, or on a client looking at an agent that is
        // neither local nor client-controlled, speed comes from the distance moved since
        // previousPositionTick divided by Time.deltaTime. A mind-controlled agent on the server
        // uses previousPositionMindControlled. Example: 0.1 units in 0.02 s is 5 units per second.
        if (this.agent.objectMultPlayfield.clientHasControl || (!gc.serverPlayer && !this.agent.localPlayer && !gc.clientControlling))
        {
            // A zero deltaTime falls through to the velocity formula instead of dividing by zero.
            if (Time.deltaTime != 0f)
            {
                float num = 0f;
                if (this.agent.oma.mindControlled && gc.serverPlayer)
                {
                    num = Vector2.Distance((Vector2)this.agent.tr.position, (Vector2)this.agent.previousPositionMindControlled) / Time.deltaTime;
                }
                else
                {
                    num = Vector2.Distance((Vector2)this.agent.tr.position, (Vector2)this.agent.previousPositionTick) / Time.deltaTime;
                }
                return 1f + 1f * num / x;
            }
        }
        // Otherwise the magnitude of agent.rb.velocity is used.
        return 1f + 1f * this.agent.rb.velocity.magnitude / x;
    }
    /// <summary>
    /// Sets the flag on both the agent and its oma copy, so the two stay equal.
    /// </summary>
    public void SetShirtless(bool isShirtless)
    {
        this.agent.shirtless = isShirtless;
        this.agent.oma.shirtless = isShirtless;
    }
    public void SetPantsless(bool isPantsless)
    {
        this.agent.pantsless = isPantsless;
        this.agent.oma.pantsless = isPantsless;
    }
    /// <summary>
    /// Every trigger entry is handled as a local touch, with fromClient false.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        HitAgent(other.gameObject, false);
    }
    /// <summary>
    /// Handles a touch between this agent's sprite and another collider: stomping shrunk agents,
    /// ElectroTouch shocks, ending limited invisibility, charge hits and knocking agents out of
    /// boxes, or, for a dead body, knocking items. fromClient marks a touch reported by a client:
    /// the server's remote-player filter lets it through, while ElectroTouch and charge damage and
    /// knockback are not applied for it.
    /// </summary>
    public void HitAgent(GameObject hitObject, bool fromClient)
    {
        // Only colliders tagged "AgentSprite" count as agents; they resolve through
        // AgentColliderBox to the owning ObjectSprite's GameObject.
        if (hitObject.tag == "AgentSprite")
        {
            hitObject = hitObject.GetComponent<AgentColliderBox>().objectSprite.go;
            // No touches are handled before loading finishes or during cinematics.
            if (!this.objectList.Contains(hitObject) && this.gc.loadComplete && !this.gc.cinematic)
            {
                // On the server, a remote player's own trigger is ignored unless it arrives as a
                // client report.
                if (this.gc.serverPlayer && !this.agent.localPlayer && this.agent.isPlayer != 0 && !fromClient)
                {
                    return;
                }
                // From here this.agent is the toucher and the local agent is the one touched.
                Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
                // In multiplayer, the server ignores its NPCs touching a remote player; a client
                // ignores its NPCs touching anyone but a local agent, and remote players touching
                // agents that are not local.
                if (this.gc.multiplayerMode)
                {
                    if (this.gc.serverPlayer && this.agent.isPlayer == 0 && agent.isPlayer > 0 && !agent.localPlayer)
                    {
                        return;
                    }
                    if (!this.gc.serverPlayer && this.agent.isPlayer == 0 && !agent.localPlayer)
                    {
                        return;
                    }
                    if (!this.gc.serverPlayer && this.agent.isPlayer > 0 && !this.agent.localPlayer && !agent.localPlayer)
                    {
                        return;
                    }
                }


                // Stomp: a normal-size agent walking or charging into a shrunk one damages it if
                // the victim is alive or justDied, neither is a ghost, the toucher is alive and
                // DontHitAlignedCheck passes. For a remote player toucher, the damage is passed
                // with fromClient false.
                if (agent.shrunk && !this.agent.shrunk && (this.agent.walking || this.agent.chargingForward) && (!agent.dead || agent.justDied) && !this.agent.ghost && !agent.ghost && !this.agent.dead && this.agent.DontHitAlignedCheck(agent))
                {
                    if (this.agent.isPlayer != 0 && !this.agent.localPlayer)
                    {
                        agent.Damage(this.agent, false);
                    }
                    else
                    {
                        agent.Damage(this.agent, fromClient);
                    }
                    // Shake and noise always follow a stomp; the two-frame freeze only happens
                    // when a local player is involved.
                    this.gc.ScreenShake(0.25f, 160f, this.agent.tr.position, this.agent);
                    if ((this.agent.isPlayer > 0 && this.agent.localPlayer) || (agent.isPlayer > 0 && agent.localPlayer))
                    {
                        this.gc.FreezeFrames(2);
                    }
                    this.gc.spawnerMain.SpawnNoise(base.transform.position, 1f, null, null, this.agent);
                    // A client sends the touch to the server by the victim's objectNetID.
                    if (!this.gc.serverPlayer && this.agent.localPlayer)
                    {
                        this.agent.objectMult.CallCmdAgentTouchAgent(agent.objectNetID);
                    }
                }
                else if (this.agent.statusEffects.hasStatusEffect("ElectroTouch"))
                {
                    if ((!agent.dead || agent.justDied) && (!agent.disappeared && !agent.ghost && this.agent.DontHitAlignedCheck(agent)))
                    {
                        int num = 0;
                        // A zombified toucher sets zombieWhenDead on NPCs without oma.bodyGuarded.
                        if (this.agent.zombified && agent.isPlayer == 0 && !agent.oma.bodyGuarded)
                        {
                            agent.zombieWhenDead = true;
                        }
                        // Damage is dealt once per 0.5 s cooldown and only when not from a client;
                        // num then holds damagedAmount. During the cooldown, or for client
                        // reports, num comes from FindDamage instead and only sizes the knockback.
                        if (!this.touchRecentlyHitAgents.Contains(agent) && !fromClient)
                        {
                            if (this.agent.isPlayer != 0 && !this.agent.localPlayer)
                            {
                                agent.Damage(this.agent, false);
                            }
                            else
                            {
                                agent.Damage(this.agent, fromClient);
                            }
                            base.StartCoroutine(this.TouchRecentlyHit(agent));
                            num = agent.damagedAmount;
                        }
                        else
                        {
                            num = agent.FindDamage(this.agent, false, true, false);
                        }
                        if (!fromClient)
                        {
                            // Knockback force is num * 20, so 10 damage pushes with 200.
                            agent.movement.KnockBackBullet(this.agent.go, (float)(num * 20), true, this.agent);
                        }
                        if ((this.agent.isPlayer > 0 && this.agent.localPlayer) || (agent.isPlayer > 0 && agent.localPlayer))
                        {
                            // A stronger shake follows hits of 20 or more, or when the victim
                            // justDied; one frame is frozen either way.
                            if (num >= 20)
                            {
                                this.gc.ScreenShake(0.25f, 160f, this.agent.tr.position, this.agent);
                            }
                            else if (agent.justDied)
                            {
                                this.gc.ScreenShake(0.25f, 160f, this.agent.tr.position, this.agent);
                            }
                            else
                            {
                                this.gc.ScreenShake(0.2f, 80f, this.agent.tr.position, this.agent);
                            }
                            this.gc.FreezeFrames(1);
                        }
                        this.gc.audioHandler.Play(this.agent, "ElectroZap");
                        this.gc.spawnerMain.SpawnNoise(base.transform.position, 1f, null, null, this.agent);
                        // A client also sends the hit to the server: it pauses the victim's
                        // network transform, finds the world point 10 units along agentHelperTr's
                        // local y by moving it there, reading its position and moving it back, and
                        // sends that point with the force, the victim's position and its velocity.
                        if (!this.gc.serverPlayer && this.agent.localPlayer)
                        {
                            this.agent.objectMultPlayfield.TempDisableNetworkTransform(agent);
                            Quaternion localRotation = this.agent.agentHelperTr.localRotation;
                            this.agent.agentHelperTr.localPosition = Vector3.zero;
                            this.agent.agentHelperTr.localPosition = new Vector3(0f, 10f, 0f);
                            Vector3 position = this.agent.agentHelperTr.position;
                            this.agent.agentHelperTr.localPosition = Vector3.zero;
                            this.agent.objectMult.CallCmdAgentTouchAgent2(agent.objectNetID, position, num * 20, agent.tr.position, agent.rb.velocity);
                        }
                    }
                }
                else
                {
                    // InvisibleLimited takes priority over charging, so while it applies a touch
                    // never deals charge damage. It ends the effect on touching an awake, visible
                    // NPC that is not aligned, loyal, friendly, submissive or employed, while no
                    // attack animation plays.
                    if (this.agent.statusEffects.hasStatusEffect("InvisibleLimited") && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("BumpsDontEndCamouflage"))
                    {
                        relStatus relCode = this.agent.relationships.GetRelCode(agent);
                        if (!agent.dead && !agent.disappeared && !agent.sleeping && !agent.ghost && !agent.hologram && agent.isPlayer == 0 && !this.agent.melee.attackAnimPlaying && relCode != relStatus.Aligned && relCode != relStatus.Loyal && relCode != relStatus.Friendly && relCode != relStatus.Submissive && !agent.hasEmployer)
                        {
                            this.agent.statusEffects.RemoveInvisibleLimited();
                            this.gc.spawnerMain.SpawnNoise(base.transform.position, 0f, null, null, this.agent);
                        }
                    }
                    else
                    {
                        // Charge: each touched agent that passes the checks takes damage once per
                        // 0.5 s cooldown, and knockback on every touch that is not from a client.
                        if (this.agent.chargingForward && (!agent.dead || agent.justDied) && (!agent.disappeared && !agent.ghost && this.agent.DontHitAlignedCheck(agent)))
                        {
                            if (!this.touchRecentlyHitAgents.Contains(agent) && !fromClient)
                            {
                                if (this.agent.zombified && agent.isPlayer == 0 && !agent.oma.bodyGuarded)
                                {
                                    agent.zombieWhenDead = true;
                                }

                                if (this.agent.isPlayer != 0 && !this.agent.localPlayer)
                                {
                                    agent.Damage(this.agent, false);
                                }
                                else
                                {
                                    agent.Damage(this.agent, fromClient);
                                }
                                base.StartCoroutine(this.TouchRecentlyHit(agent));
                            }
                            // The knockback angle is picked from -45 or -135 degrees; force is the
                            // toucher's speed * 20, so speed 8 gives 160.
                            float angle = gc.Choose<float>(-45f, -135f);
                            if (!fromClient)
                            {
                                agent.movement.KnockBackSpecificAngleFromPoint(this.agent.go, this.agent.rb.velocity.magnitude * 20f, angle, this.agent);
                            }
                            if ((this.agent.isPlayer > 0 && this.agent.localPlayer) || (agent.isPlayer > 0 && agent.localPlayer))
                            {
                                this.gc.ScreenShake(0.25f, 160f, this.agent.tr.position, this.agent);
                                this.gc.FreezeFrames(1);
                            }
                            this.gc.audioHandler.Play(this.agent, "MeleeHitAgentSmall");
                            this.gc.spawnerMain.SpawnNoise(base.transform.position, 1f, null, null, this.agent);
                            // The client report matches ElectroTouch's, with the force cast to int
                            // and the chosen angle added.
                            if (!this.gc.serverPlayer && this.agent.localPlayer)
                            {
                                this.agent.objectMultPlayfield.TempDisableNetworkTransform(agent);
                                Quaternion localRotation2 = this.agent.agentHelperTr.localRotation;
                                this.agent.agentHelperTr.localPosition = Vector3.zero;
                                this.agent.agentHelperTr.localPosition = new Vector3(0f, 10f, 0f);
                                Vector3 position2 = this.agent.agentHelperTr.position;
                                this.agent.agentHelperTr.localPosition = Vector3.zero;
                                this.agent.objectMult.CallCmdAgentTouchAgent3(agent.objectNetID, position2, (int)(this.agent.rb.velocity.magnitude * 20f), agent.tr.position, angle, agent.rb.velocity);
                            }
                        }
                    }
                }
                // Independent of the branches above: touching an agent under a box makes it exit
                // when this agent is awake, alive, not a ghost or hologram, and its relationship
                // is "Hateful" or "Annoyed", or "Neutral" with oma.modProtectsProperty above 0.
                if (agent.underBox && !this.agent.ghost && !this.agent.hologram)
                {
                    string rel = this.agent.relationships.GetRel(agent);
                    if (!this.agent.sleeping && !this.agent.dead && (rel == "Hateful" || rel == "Annoyed" || (rel == "Neutral" && this.agent.oma.modProtectsProperty > 0)))
                    {
                        agent.statusEffects.ExitBox(true);
                        this.gc.spawnerMain.SpawnNoise(agent.tr.position, 1f, null, null, agent);
                        if (!this.gc.serverPlayer && this.agent.localPlayer)
                        {
                            this.agent.objectMult.CallCmdAgentTouchAgent(agent.objectNetID);
                        }
                    }
                }
            }
        }
        else
        {
            // On the server, a dead body moving faster than 4 knocks items unless dontHitItems is
            // set or a cinematic runs, each item once thanks to objectList. Force is speed / 4 *
            // 100, so speed 6 gives 150.
            if (hitObject.tag == "ItemImage" && !this.objectList.Contains(hitObject) && this.agent.dead && !this.agent.disappeared && this.agent.rb.velocity.magnitude > 4f && !this.dontHitItems && this.gc.serverPlayer && !this.gc.cinematic)
            {
                this.objectList.Add(hitObject);
                Item item = hitObject.GetComponent<ObjectSprite>().item;
                if (!item.itemHitbox.objectList.Contains(hitObject))
                {
                    item.itemHitbox.objectList.Add(item.itemHitbox.gameObject);
                    item.movement.KnockBack(this.agent.gameObject, this.agent.rb.velocity.magnitude / 4f * 100f, this.agent);
                }
            }
        }
    }
    /// <summary>
    /// Holds myAgent in touchRecentlyHitAgents for 0.5 seconds of scaled time. It runs on this
    /// component, so disabling the GameObject stops it and leaves the entry until RevertAllVars
    /// clears the list.
    /// </summary>
    public IEnumerator TouchRecentlyHit(Agent myAgent)
    {
        this.touchRecentlyHitAgents.Add(myAgent);
        yield return new WaitForSeconds(0.5f);
        this.touchRecentlyHitAgents.Remove(myAgent);
        yield break;
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Called by Unity on each physics step while the overlap lasts.
        this.TriggerStay(other);
    }
    /// <summary>
    /// Keeps this agent's bump movement going while it overlaps another agent sprite, and on the
    /// server pushes two NPCs apart when every check below passes.
    /// </summary>
    public void TriggerStay(Collider2D other)
    {
        if (other.tag == "AgentSprite")
        {
            this.agent.movement.ContinueBumping();
            // Only the server pushes, and only for NPCs that are not ghosts and have not been
            // knockback-bumped recently; the other agent must be an NPC unless this one is
            // mind-controlled.
            if (this.agent.isPlayer == 0 && !this.agent.ghost && this.gc.serverPlayer && !this.agent.movement.knockBackBumpedRecently)
            {
                // The local agent is the one touched; this.agent is the one owning this hitbox.
                Agent agent = other.GetComponent<AgentColliderBox>().objectSprite.agent;
                if (agent.isPlayer == 0 || this.agent.oma.mindControlled)
                {
                    if (!agent.dead && !this.agent.dead)
                    {
                        // Neither may be hidden, asleep, sitting, bitten or being arrested, have
                        // Battle, Flee or FleeDanger as most recent goal, be marked cantBump, or
                        // lack an active brain.
                        if (!agent.oma.hidden && !this.agent.oma.hidden && !agent.sleeping && !this.agent.sleeping && agent.oma.sittingDir == 0 && this.agent.oma.sittingDir == 0)
                        {
                            if (!agent.hasGettingBitByAgent && !this.agent.hasGettingBitByAgent && !agent.hasGettingArrestedByAgent && !this.agent.hasGettingArrestedByAgent && this.agent.mostRecentGoalCode != goalType.Battle && agent.mostRecentGoalCode != goalType.Battle && this.agent.mostRecentGoalCode != goalType.Flee && agent.mostRecentGoalCode != goalType.Flee && this.agent.mostRecentGoalCode != goalType.FleeDanger && agent.mostRecentGoalCode != goalType.FleeDanger && !this.agent.cantBump && !agent.cantBump && this.agent.brain.active && agent.brain.active)
                            {
                                // Both need at least one goal unless mind-controlled, because
                                // Goals[0] is read below only when neither is mind-controlled.
                                if (agent.brain.Goals.Count > 0 || agent.oma.mindControlled)
                                {
                                    if (this.agent.brain.Goals.Count > 0 || this.agent.oma.mindControlled)
                                    {
                                        bool flag = false;
                                        // With mind control, a controlled agent does not push an
                                        // uncontrolled NPC and the reverse; two controlled agents,
                                        // or a controlled one against a player, do push.
                                        if (this.agent.oma.mindControlled || agent.oma.mindControlled)
                                        {
                                            if ((this.agent.oma.mindControlled && !agent.oma.mindControlled && agent.isPlayer == 0) || (agent.oma.mindControlled && !this.agent.oma.mindControlled && this.agent.isPlayer == 0))
                                            {
                                                flag = false;
                                            }
                                            else
                                            {
                                                flag = true;
                                            }
                                        }
                                        else
                                        {
                                            // Without mind control, pushing needs neither top goal
                                            // to be Guard or Interact, and both or neither top
                                            // goals to be DoJob: the two DoJob tests together mean
                                            // "the other is DoJob exactly when this one is".
                                            if (agent.brain.Goals[0].goalCode != goalType.Guard && this.agent.brain.Goals[0].goalCode != goalType.Guard)
                                            {
                                                if (agent.brain.Goals[0].goalCode != goalType.DoJob || this.agent.brain.Goals[0].goalCode == goalType.DoJob)
                                                {
                                                    if (agent.brain.Goals[0].goalCode == goalType.DoJob || this.agent.brain.Goals[0].goalCode != goalType.DoJob)
                                                    {
                                                        if (agent.brain.Goals[0].goalCode != goalType.Interact && this.agent.brain.Goals[0].goalCode != goalType.Interact)
                                                        {
                                                            flag = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (flag)
                                        {
                                            // An agent recently knocked back or blocked by a door
                                            // is pushed gently (1.5, or 3 when mind-controlled
                                            // against a player), while the other gets a strong
                                            // push of 10 and the method returns.
                                            if (this.agent.justKnocked > 0f || this.agent.blockedByDoor)
                                            {
                                                if (!this.agent.tempDontMove && this.agent.isPlayer == 0)
                                                {
                                                    if (agent.isPlayer != 0 && this.agent.oma.mindControlled)
                                                    {
                                                        this.agent.movement.KnockBackBump(agent, 3f, agent);
                                                    }
                                                    else
                                                    {
                                                        this.agent.movement.KnockBackBump(agent, 1.5f, agent);
                                                    }
                                                }
                                                // A player is not pushed by a mind-controlled agent,
                                                // and agents with tempDontMove are never pushed.
                                                if (!agent.tempDontMove && (agent.isPlayer == 0 || !this.agent.oma.mindControlled))
                                                {
                                                    agent.movement.KnockBackBump(this.agent, 10f, this.agent);
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                // Otherwise each side gets 1.5, under the same
                                                // tempDontMove and mind-control rules.
                                                if (!this.agent.tempDontMove && this.agent.isPlayer == 0)
                                                {
                                                    if (agent.isPlayer != 0 && this.agent.oma.mindControlled)
                                                    {
                                                        this.agent.movement.KnockBackBump(agent, 3f, agent);
                                                    }
                                                    else
                                                    {
                                                        this.agent.movement.KnockBackBump(agent, 1.5f, agent);
                                                    }
                                                }
                                                if (!agent.tempDontMove && (agent.isPlayer == 0 || !this.agent.oma.mindControlled))
                                                {
                                                    agent.movement.KnockBackBump(this.agent, 1.5f, this.agent);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Picks a water or land landing from the tile data at agent.tr's position. On water it only
    /// shows the depth mask and hides the shadow; underWater is not set and LandedOnLand does not
    /// run.
    /// </summary>
    public void Landed()
    {
        // Sets agentSpriteAnimator culling to CullCompletely first, whatever the landing type.
        this.agent.agentSpriteAnimator.cullingMode = AnimatorCullingMode.CullCompletely;
        if (this.gc.tileInfo.GetTileData(this.agent.tr.position).water)
        {
            this.agent.depthMask.SetActive(true);
            this.shadowGO.SetActive(false);
            return;
        }
        this.LandedOnLand();
    }
    /// <summary>
    /// Ends a jump on solid ground: blocks the jump button for local players, tells the server when
    /// on a client, asks for a new path, resets the sprite animator and disables it two frames
    /// later, plays the landing sound unless stomping, raises justLanded and a one-frame
    /// justLandedFrame, clears hole state and reapplies physics. A local Stomp ability fires if the
    /// jump was a stomp.
    /// </summary>
    public void LandedOnLand()
    {
        if (this.agent.isPlayer > 0 && this.agent.localPlayer)
        {
            // The player index passed is isPlayer - 1, so player 1 uses index 0.
            this.gc.playerControl.SetCantPressGameplayButtons("Jump", 0, this.agent.isPlayer - 1);
        }
        if (!this.gc.serverPlayer && this.agent.localPlayer)
        {
            this.agent.objectMult.CallCmdLandOnLand();
        }
        this.agent.pathfindingAI.rePath = true;
        this.agent.jumped = false;
        this.agent.justGotUp = true;
        this.agent.agentSpriteAnimator.Play("AgentSpriteNoAnim");
        // SetAgentSpritePosLate disables the sprite animator two frames later unless a new jump
        // has started.
        this.StartCoroutine(this.SetAgentSpritePosLate());
        if (!this.agent.stomping)
        {
            this.gc.audioHandler.Play(this.agent, "Land");
        }
        this.agent.justLanded = true;
        // Clearing both client flags means a client report only affects one landing.
        this.agent.clientRecentlyLandedOnLand = false;
        this.agent.clientRecentlyLandedOnWater = false;
        this.StartCoroutine(this.JustLandedFrame());
        this.agent.SetOverHole(false);
        this.agent.movement.SetPhysics(this.agent.movement.curPhysicsType);
        // stomping is read here before it is cleared at the end.
        if (this.agent.localPlayer && this.agent.statusEffects.hasSpecialAbility("Stomp") && this.agent.stomping)
        {
            this.agent.statusEffects.Stomp();
        }
        this.agent.stomping = false;
    }
    /// <summary>
    /// Decides between land and water. For remote players on the server, the flags their client
    /// reported win: clientRecentlyLandedOnLand turns a landing over a hole into a land landing,
    /// and clientRecentlyLandedOnWater turns any other landing into water. Every other agent enters
    /// water over a hole and lands otherwise. The method then resets the landing flags and both
    /// stomp flags itself.
    /// </summary>
    public void LandedInWater()
    {

        if (this.agent.isPlayer > 0 && this.agent.localPlayer)
        {
            this.gc.playerControl.SetCantPressGameplayButtons("Jump", 0, this.agent.isPlayer - 1);
        }

        this.agent.pathfindingAI.rePath = true;
        this.agent.jumped = false;
        this.agent.justGotUp = true;

        if (this.agent.overHole)
        {
            if (this.gc.serverPlayer && this.agent.isPlayer != 0 && !this.agent.localPlayer)
            {
                if (this.agent.clientRecentlyLandedOnLand)
                {
                    this.LandedOnLand();
                }
                else
                {
                    this.EnterWater();
                }
            }
            else
            {
                this.EnterWater();
            }
        }
        else
        {
            if (this.gc.serverPlayer && this.agent.isPlayer != 0 && !this.agent.localPlayer)
            {
                if (this.agent.clientRecentlyLandedOnWater)
                {
                    this.EnterWater();
                }
                else
                {
                    this.LandedOnLand();
                }
            }
            else
            {
                this.LandedOnLand();
            }
        }
        // These repeat what LandedOnLand already set, so they also apply after EnterWater.
        this.agent.justLanded = true;
        this.agent.clientRecentlyLandedOnLand = false;
        this.agent.clientRecentlyLandedOnWater = false;
        this.StartCoroutine(this.JustLandedFrame());
        this.agent.movement.SetPhysics(this.agent.movement.curPhysicsType);
        this.agent.stomping = false;
        this.agent.stomping2 = false;
    }
    /// <summary>
    /// Raises justLandedFrame for exactly one frame.
    /// </summary>
    private IEnumerator JustLandedFrame()
    {
        this.agent.justLandedFrame = true;
        yield return null;
        this.agent.justLandedFrame = false;
        yield break;
    }
    /// <summary>
    /// Plays the splash by default.
    /// </summary>
    public void EnterWater()
    {
        this.EnterWater(true);
    }
    /// <summary>
    /// Puts the agent underwater: tells the server when on a client, shows the depth mask, hides
    /// the shadow, optionally plays a throttled splash, switches the sprite animator to a floating
    /// clip, and for enlarged agents lowers the depth mask and moves sprites to layer 25.
    /// </summary>
    public void EnterWater(bool playSound)
    {
        if (!this.agent.underWater)
        {
            this.agent.underWater = true;
        }
        if (!this.gc.serverPlayer && this.agent.localPlayer)
        {
            this.agent.objectMult.CallCmdGoUnderwater();
        }
        this.agent.depthMask.SetActive(true);
        this.shadowGO.SetActive(false);
        if (playSound)
        {
            // justPlayedJumpIntoWater throttles the splash: at 0 the sound plays and the counter
            // becomes 2, and JustPlayedJumpIntoWater counts it down every 0.2 s, so another splash
            // can play about 0.4 s later. A splash during that window stays silent and restarts
            // the count at 2.
            if (this.agent.justPlayedJumpIntoWater == 0)
            {
                this.gc.audioHandler.Play(this.agent, "JumpIntoWater");
                this.agent.justPlayedJumpIntoWater = 2;
                try
                {
                    this.StartCoroutine(this.JustPlayedJumpIntoWater());
                }
                catch
                {
                    // If starting the countdown throws, the counter is reset, so later splashes
                    // are not muted.
                    this.agent.justPlayedJumpIntoWater = 0;
                }
            }
            else
            {
                this.agent.justPlayedJumpIntoWater = 2;
            }
        }
        // The sprite animator is enabled here because LandedOnLand and ExitWater disable it after
        // their reset.
        this.agent.agentSpriteAnimator.enabled = true;
        if (this.agent.dead)
        {
            this.agent.agentSpriteAnimator.Play("AgentSpriteFloatDead");
        }
        else
        {
            this.agent.agentSpriteAnimator.Play("AgentSpriteFloat");
        }
        Vector3 localPosition = this.agent.depthMask.transform.localPosition;
        // Only agents scaled above 1 on x get the lower depth mask (y -1.44) and the layer change;
        // the melee hitbox is set to layer 23.
        if (this.agent.agentSpriteTransform.localScale.x > 1f)
        {
            this.agent.depthMask.transform.localPosition = new Vector3(localPosition.x, -1.44f, localPosition.z);
            foreach (tk2dSprite item in this.agent.objectSprite.agentHitbox.agentSpriteList)
            {
                item.gameObject.layer = 25;
            }
            this.agent.melee.arm1Sprite.gameObject.layer = 25;
            this.agent.melee.arm2Sprite.gameObject.layer = 25;
            this.agent.melee.meleeSprite.gameObject.layer = 25;
            this.agent.gun.arm1Sprite.gameObject.layer = 25;
            this.agent.gun.arm2Sprite.gameObject.layer = 25;
            this.agent.gun.gunSprite.gameObject.layer = 25;
            this.agent.melee.meleeHitbox.gameObject.layer = 23;
        }
    }
    /// <summary>
    /// Decrements once per 0.2 s of scaled time until 0, so a start value of 2 ends after 0.4 s.
    /// </summary>
    private IEnumerator JustPlayedJumpIntoWater()
    {
        while (this.agent.justPlayedJumpIntoWater > 0)
        {
            yield return new WaitForSeconds(0.2f);
            this.agent.justPlayedJumpIntoWater--;
        }
        yield break;
    }
    public void ExitWater()
    {
        this.ExitWater(true);
    }
    /// <summary>
    /// Ends the underwater state: plays "JumpOutWater" when leaving water, except while teleporting
    /// or as a ghost, or "Jump" otherwise, but never for the dead. It then hides the depth mask,
    /// resets timeInWater, restores the shadow when the agent is visible, and moves enlarged
    /// agents' sprites back to layer 5.
    /// </summary>
    public void ExitWater(bool playSound)
    {
        if (playSound && !this.agent.dead)
        {
            if (this.agent.underWater)
            {
                if (!this.agent.teleporting && !this.agent.ghost)
                {
                    this.gc.audioHandler.Play(this.agent, "JumpOutWater");
                }
            }
            else
            {
                this.gc.audioHandler.Play(this.agent, "Jump");
            }
        }
        // underWater is cleared after the sound choice, which reads it.
        if (this.agent.underWater)
        {
            this.agent.underWater = false;
        }
        this.agent.timeInWater = 0f;
        this.agent.depthMask.SetActive(false);
        // The shadow returns unless the agent is RogueVision-invisible, an invisible NPC, or
        // disappeared.
        if (!this.gc.challenges.Contains("RogueVision") || !this.agent.rogueVisionInvisible)
        {
            if (!this.agent.invisible || this.agent.isPlayer != 0)
            {
                if (!this.agent.disappeared)
                {
                    this.shadowGO.SetActive(true);
                }
            }
        }
        // If no new jump has started, the sprite animator is reset and disabled two frames later;
        // that coroutine needs an active GameObject.
        if (!this.agent.jumped)
        {
            this.agent.agentSpriteAnimator.Play("AgentSpriteNoAnim");
            if (this.go.activeSelf)
            {
                this.StartCoroutine(this.SetAgentSpritePosLate());
            }
        }
        Vector3 localPosition = this.agent.depthMask.transform.localPosition;
        // Same size test as EnterWater, so only sprites moved to layer 25 there are moved back
        // here.
        if (this.agent.agentSpriteTransform.localScale.x > 1f)
        {
            foreach (tk2dSprite item in this.agent.objectSprite.agentHitbox.agentSpriteList)
            {
                item.gameObject.layer = 5;
            }
            this.agent.melee.arm1Sprite.gameObject.layer = 5;
            this.agent.melee.arm2Sprite.gameObject.layer = 5;
            this.agent.melee.meleeSprite.gameObject.layer = 5;
            this.agent.gun.arm1Sprite.gameObject.layer = 5;
            this.agent.gun.arm2Sprite.gameObject.layer = 5;
            this.agent.gun.gunSprite.gameObject.layer = 5;
            this.agent.melee.meleeHitbox.gameObject.layer = 23;
        }
    }
    /// <summary>
    /// Gives "AgentSpriteNoAnim" two frames to apply before disabling the sprite animator; a jump
    /// started in between keeps the animator enabled.
    /// </summary>
    private IEnumerator SetAgentSpritePosLate()
    {
        yield return null;
        yield return null;
        if (!this.agent.jumped)
        {
            this.agent.agentSpriteAnimator.enabled = false;
        }
        yield break;
    }
}
