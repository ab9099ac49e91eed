/*
 * Holds the Inspector references a spawner component needs, and looks up its shared game objects
 * once when it loads. Unity fills the public fields from the Inspector. They hold prefab templates
 * for agents, bullets in four parallel groups, effects, items, lights, UI and particles, along
 * with parent Transforms, materials, sprite collections and switches. Private Color32 constants
 * keep a fixed palette. Awake stores the GameController singleton, its GameResources, and this
 * object's own Transform and GameObject as fields. Both gc and gr stay at their Inspector value
 * until Awake runs, so nothing should read them earlier.
 */
using UnityEngine;

public partial class SpawnerMain : MonoBehaviour 
{
	/// <summary>
	/// Awake overwrites this with the static GameController.gameController, so any value set here
	/// in the Inspector is replaced at load.
	/// </summary>
	public GameController gc;
	
	/// <summary>
	/// Awake reads this from gc.gameResources after gc is assigned, so the two assignments must
	/// stay in that order.
	/// </summary>
	public GameResources gr;
	
	/// <summary>
	/// Awake fills this with transform, and fills go with gameObject. Both hold their Inspector
	/// value, normally null, until then.
	/// </summary>
	public Transform tr;
	
	public GameObject go;
	
	/// <summary>
	/// These are plain GameObject prefabs, so instantiating one returns a GameObject, and the
	/// caller must fetch any component itself.
	/// </summary>
	public GameObject agentPrefab;
	public GameObject objectAgentPrefab;
	
	public GameObject agentPlayerPrefab;
	
	/// <summary>
	/// Typed as Bullet rather than GameObject. Unity's Object.Instantiate, given a component,
	/// returns the matching component on the clone, so a spawned bullet comes back already typed.
	/// </summary>
	public Bullet bulletPrefab;
	
	/// <summary>
	/// Nineteen bullet prefabs, one per weapon. The _S, _M and _B groups below repeat this list
	/// name for name. To keep the four groups parallel, a new bullet type needs a field in each.
	/// </summary>
	public Bullet bulletNormalPrefab;
	public Bullet bulletShotgunPrefab;
	public Bullet bulletRevolverPrefab;
	public Bullet bulletWaterPrefab;
	public Bullet bulletWater2Prefab;
	public Bullet bulletFireExtinguisherPrefab;
	public Bullet bulletLeafBlowerPrefab;
	public Bullet bulletResearchGunPrefab;
	public Bullet bulletFirePrefab;
	public Bullet bulletTaserPrefab;
	public Bullet bulletWaterPistolPrefab;
	public Bullet bulletFreezeRayPrefab;
	public Bullet bulletLaserPrefab;
	public Bullet bulletShrinkPrefab;
	public Bullet bulletZombieSpitPrefab;
	public Bullet bulletMindControlPrefab;
	public Bullet bulletRocketPrefab;
	public Bullet bulletTranquilizerPrefab;
	public Bullet bulletGhostBlasterPrefab;
	
	
	/// <summary>
	/// The _S group: a base prefab and the same nineteen entries in the same order as the
	/// unsuffixed group.
	/// </summary>
	public Bullet bulletPrefab_S;
	
	public Bullet bulletNormalPrefab_S;
	public Bullet bulletShotgunPrefab_S;
	public Bullet bulletRevolverPrefab_S;
	public Bullet bulletWaterPrefab_S;
	public Bullet bulletWater2Prefab_S;
	public Bullet bulletFireExtinguisherPrefab_S;
	public Bullet bulletLeafBlowerPrefab_S;
	public Bullet bulletResearchGunPrefab_S;
	public Bullet bulletFirePrefab_S;
	public Bullet bulletTaserPrefab_S;
	public Bullet bulletWaterPistolPrefab_S;
	public Bullet bulletFreezeRayPrefab_S;
	public Bullet bulletLaserPrefab_S;
	public Bullet bulletShrinkPrefab_S;
	public Bullet bulletZombieSpitPrefab_S;
	public Bullet bulletMindControlPrefab_S;
	public Bullet bulletRocketPrefab_S;
	public Bullet bulletTranquilizerPrefab_S;
	public Bullet bulletGhostBlasterPrefab_S;
	
	
	/// <summary>
	/// The _M group mirrors the unsuffixed list one for one.
	/// </summary>
	public Bullet bulletPrefab_M;
	
	public Bullet bulletNormalPrefab_M;
	public Bullet bulletShotgunPrefab_M;
	public Bullet bulletRevolverPrefab_M;
	public Bullet bulletWaterPrefab_M;
	public Bullet bulletWater2Prefab_M;
	public Bullet bulletFireExtinguisherPrefab_M;
	public Bullet bulletLeafBlowerPrefab_M;
	public Bullet bulletResearchGunPrefab_M;
	public Bullet bulletFirePrefab_M;
	public Bullet bulletTaserPrefab_M;
	public Bullet bulletWaterPistolPrefab_M;
	public Bullet bulletFreezeRayPrefab_M;
	public Bullet bulletLaserPrefab_M;
	public Bullet bulletShrinkPrefab_M;
	public Bullet bulletZombieSpitPrefab_M;
	public Bullet bulletMindControlPrefab_M;
	public Bullet bulletRocketPrefab_M;
	public Bullet bulletTranquilizerPrefab_M;
	public Bullet bulletGhostBlasterPrefab_M;
	
	
	/// <summary>
	/// The _B group is the last of the four parallel bullet groups and follows the same order.
	/// </summary>
	public Bullet bulletPrefab_B;
	
	public Bullet bulletNormalPrefab_B;
	public Bullet bulletShotgunPrefab_B;
	public Bullet bulletRevolverPrefab_B;
	public Bullet bulletWaterPrefab_B;
	public Bullet bulletWater2Prefab_B;
	public Bullet bulletFireExtinguisherPrefab_B;
	public Bullet bulletLeafBlowerPrefab_B;
	public Bullet bulletResearchGunPrefab_B;
	public Bullet bulletFirePrefab_B;
	public Bullet bulletTaserPrefab_B;
	public Bullet bulletWaterPistolPrefab_B;
	public Bullet bulletFreezeRayPrefab_B;
	public Bullet bulletLaserPrefab_B;
	public Bullet bulletShrinkPrefab_B;
	public Bullet bulletZombieSpitPrefab_B;
	public Bullet bulletMindControlPrefab_B;
	public Bullet bulletRocketPrefab_B;
	public Bullet bulletTranquilizerPrefab_B;
	public Bullet bulletGhostBlasterPrefab_B;
	
	/// <summary>
	/// These effect prefabs are typed by their components, so instantiation returns an Explosion,
	/// Fire, Gas or BombFalling directly.
	/// </summary>
	public Explosion explosionPrefab;
	
	public Fire firePrefab;
	
	public Gas gasPrefab;
	
	public BombFalling bombFallingPrefab;
	
	/// <summary>
	/// Three Item prefabs share one component type. wreckage2Prefab below is a plain GameObject
	/// instead, so its clone gives no Item reference.
	/// </summary>
	public Item itemPrefab;
	public Item wreckagePrefab;
	public Item factoryObjectPrefab;
	
	public GameObject wreckage2Prefab;
	
	public Noise noisePrefab;
	
	/// <summary>
	/// Three Danger prefabs differ only by name here; each returns a Danger component when
	/// instantiated.
	/// </summary>
	public Danger dangerPrefab;
	public Danger dangerBoxColliderPrefab;
	public Danger dangerCircleColliderPrefab;
	
	public GameObject floorDecalPrefab;
	
	public GameObject lightRealPrefab;
	public GameObject lightReal2Prefab;
	public GameObject lightReal2MedPrefab;
	public GameObject lightRealFirePrefab;
	public GameObject lightRobotPrefab;
	
	/// <summary>
	/// LightTemp prefabs return their component, unlike the GameObject light prefabs just above.
	/// </summary>
	public LightTemp lightTempPrefab;
	public LightTemp lightTemp2Prefab;
	
	public UIAnim uiAnimPrefab;
	
	public StatusText statusTextPrefab;
	public TalkText talkTextPrefab;
	public ObjectInfo objectInfoPrefab;
	
	public GameObject agentHealthBarPrefab;
	public GameObject operatingBarPrefab;
	public GameObject playerIndicatorPrefab;
	public StateIndicator stateIndicatorPrefab;
	
	public GameObject dizzyStarsPrefab;
	public GameObject dizzyBStarsPrefab;
	
	public SoundHelper soundHelperPrefab;
	
	public GameObject specialInvDatabasePrefab;
	
	/// <summary>
	/// tk2dSprite is the sprite component from the 2D Toolkit library. Typing the field this way
	/// makes instantiation return the sprite component.
	/// </summary>
	public tk2dSprite objectShadowPrefab;
	
	public GameObject statusEffectDisplayPiecePrefab;
	
	public GameObject pathingHelperTilePrefab;
	
	/// <summary>
	/// Particle effect prefabs, all held as plain GameObjects.
	/// </summary>
	public GameObject particleAirParticlesPrefab;
	public GameObject particleBloodExplosionPrefab;
	public GameObject particleBloodExplosionGhostPrefab;
	public GameObject particleBloodHitPrefab;
	public GameObject particleBloodHitMedPrefab;
	public GameObject particleBloodHitLargePrefab;
	public GameObject particleBloodHitYellowPrefab;
	public GameObject particleBloodHitYellowMedPrefab;
	public GameObject particleBloodHitYellowLargePrefab;
	public GameObject particleBloodTrailPrefab;
	public GameObject particleSlimeExplosionPrefab;
	public GameObject particleOozeExplosionPrefab;
	public GameObject particleWaterExplosionPrefab;
	public GameObject particleBulletHitPrefab;
	public GameObject particleBulletHitTranquilizerPrefab;
	public GameObject particleBulletHitTaserPrefab;
	public GameObject particleBulletHitShrinkRayPrefab;
	public GameObject particleBulletHitFreezeRayPrefab;
	public GameObject particleBulletHitLaserPrefab;
	public GameObject particleBulletHitZombieSpitPrefab;
	public GameObject particleBulletHitMindControlPrefab;
	public GameObject particleBulletTrailPrefab;
	public GameObject particleBulletTrailTranquilizerPrefab;
	public GameObject particleBulletTrailTaserPrefab;
	public GameObject particleBulletTrailShrinkRayPrefab;
	public GameObject particleBulletTrailFreezeRayPrefab;
	public GameObject particleBulletTrailLaserPrefab;
	public GameObject particleBulletTrailZombieSpitPrefab;
	public GameObject particleBulletTrailMindControlPrefab;
	public GameObject particleBulletTrailGhostBlasterPrefab;
	public GameObject particleBulletTrailClearPrefab;
	public GameObject particleElectrocutionPrefab;
	public GameObject particleExplosionPrefab;
	public GameObject particleExplosionBigPrefab;
	public GameObject particleExplosionHugePrefab;
	public GameObject particleExplosionRidiculousPrefab;
	public GameObject particleExplosionEMPPrefab;
	public GameObject particleExplosionDizzyPrefab;
	public GameObject particleExplosionWarpPrefab;
	public GameObject particleExplosionPowerSapPrefab;
	public GameObject particleExplosionStompPrefab;
	public GameObject particleExplosionMindControlPrefab;
	public GameObject particleFirePrefab;
	public GameObject particleFireBarrelPrefab;
	public GameObject particleFireExtinguisherPrefab;
	public GameObject particleFlamethrowerPrefab;
	public GameObject particleWaterSprayPrefab;
	public GameObject particleLeafBlowerPrefab;
	public GameObject particleResearchGunPrefab;
	public GameObject particleGasPrefab;
	public GameObject particleMeleeTrailPrefab;
	public GameObject particleMusicNotesPrefab;
	public GameObject particleObjectDestroyedPrefab;
	public GameObject particleObjectDestroyedSmokePrefab;
	public GameObject particleSecurityCamBeamPrefab;
	public GameObject particleSecurityCamBeam2Prefab;
	public GameObject particleSecurityCamBeam3Prefab;
	public GameObject particleSecurityCamBeam4Prefab;
	public GameObject particleSecurityCamBeam5Prefab;
	public GameObject particleSecurityCamBeam6Prefab;
	public GameObject particleSmokePrefab;
	public GameObject particleSmokePuffsPrefab;
	public GameObject particleHackPrefab;
	public GameObject particleHack2Prefab;
	public GameObject particleSpawnPrefab;
	public GameObject particleWallDestroyedPrefab;
	
	public GameObject ownerPropertyColliderPrefab;
	
	public GameObject floorPenaltyPrefab;
	
	public GameObject holePrefab;
	public GameObject holeNetworkPrefab;
	
	public GameObject waterPrefab;
	
	public GameObject conveyorBeltPrefab;
	public GameObject conveyorBeltImagePrefab;
	
	public GameObject lineObjectPrefab;
	
	/// <summary>
	/// These scene Transforms are not created by this class. Each stays null unless it is set in
	/// the Inspector.
	/// </summary>
	public Transform agentTransform;
	
	public Transform bulletTransform;
	
	public Transform explosionTransform;
	
	public Transform fireTransform;
	
	public Transform gasTransform;
	
	public Transform bombsFallingTransform;
	
	public Transform itemTransform;
	
	public Transform wreckageTransform;
	
	public Transform noiseTransform;
	
	public Transform lightTransform;
	
	public Transform particleEffectTransform;
	
	public Transform UIAnimTransform;

	/// <summary>
	/// Shared Material references for agents, their parts, objects and items, all set in the
	/// Inspector.
	/// </summary>
	public Material agentsMaterial;
	public Material headPiecesMaterial;
	public Material facialHairsMaterial;
	public Material hairsMaterial;
	public Material bodiesMaterial;
	public Material objectRealsMaterial;
	public Material itemsMaterial;

	/// <summary>
	/// Inspector switches that default to false. Awake does not read them.
	/// </summary>
	public bool setAgentMaterials;
	public bool setObjectRealMaterials;
	public bool setItemMaterials;
	public bool setGunMaterials;
	public bool setMeleeMaterials;

	/// <summary>
	/// Off and LightUp materials come in pairs. Guns and melee weapons each have three pieces per
	/// state: arm 1, arm 2 and the weapon.
	/// </summary>
	public Material itemOff;
	public Material itemLightUp;

	public Material objectOff;
	public Material objectLightUp;

	public Material gunArm1Off;
	public Material gunArm2Off;
	public Material gunOff;

	public Material gunArm1LightUp;
	public Material gunArm2LightUp;
	public Material gunLightUp;

	public Material meleeArm1Off;
	public Material meleeArm2Off;
	public Material meleeOff;

	public Material meleeArm1LightUp;
	public Material meleeArm2LightUp;
	public Material meleeLightUp;
	
	/// <summary>
	/// These are 2D Toolkit sprite collections for objects, items and floors.
	/// </summary>
	public tk2dSpriteCollectionData objectSprites;
	public tk2dSpriteCollectionData itemSprites;
	public tk2dSpriteCollectionData floorSprites;
	
	/// <summary>
	/// Color32 stores each channel as a byte from 0 to 255, so alpha 255 is fully opaque.
	/// Converting to Color divides by 255; for example, redColor's 52 becomes about 0.204.
	/// defaultColor and whiteColor hold the same value.
	/// </summary>
	private Color32 defaultColor = new Color32(255, 255, 255, 255);
	/// <summary>
	/// labColor and homeColor share the value (39, 39, 39). homeColorMayorVillage sits slightly
	/// lower, at 30 on each channel.
	/// </summary>
	private Color32 labColor = new Color32(39, 39, 39, 255);
	private Color32 homeColor = new Color32(39, 39, 39, 255);
	private Color32 homeColorMayorVillage = new Color32(30, 30, 30, 255);
	private Color32 whiteColor = new Color32(255, 255, 255, 255);
	private Color32 redColor = new Color32(52, 0, 0, 255);
	private Color32 pinkColor = new Color32(52, 7, 35, 255);
	private Color32 pinkWhiteColor = new Color32(175, 131, 151, 255);
	private Color32 purpleColor = new Color32(27, 23, 81, 255);
	private Color32 blueColor = new Color32(4, 18, 45, 255);
	private Color32 cyanColor = new Color32(0, 36, 36, 255);
	private Color32 greenColor = new Color32(27, 44, 25, 255);
	private Color32 cyanGreenColor = new Color32(32, 56, 61, 255);
	/// <summary>
	/// poolColorLighter is poolColor scaled by about 1.43 per channel: 28 becomes 40, 51 becomes 73
	/// and 56 becomes 80, rounded.
	/// </summary>
	private Color32 poolColor = new Color32(28, 51, 56, 255);
	private Color32 poolColorLighter = new Color32(40, 73, 80, 255);
	private Color32 zooColor = new Color32(50, 79, 55, 255);
	private Color32 lightBlueColor = new Color32(136, 130, 198, 255);
	private Color32 lightBlueColorMayorVillage = new Color32(173, 32, 255, 255);
	private Color32 homeColorUptown = new Color32(50, 51, 54, 255);
	private Color32 fireStationColor = new Color32(111, 57, 57, 255);
	private Color32 arenaRingColor = new Color32(173, 159, 95, 255);
	private Color32 lakeColor = new Color32(42, 30, 60, 255);
	private Color32 privateClubColor = new Color32(51, 45, 71, 255);
	private Color32 mallColor = new Color32(75, 58, 108, 255);
	
	/// <summary>
	/// Unity does not serialize private fields unless they are marked for it. This flag therefore
	/// starts false on every load, and only code inside this class can change it.
	/// </summary>
	private bool sortingLayerNameFloors;
	
	/// <summary>
	/// This is a public, serialized flag, so the Inspector or any other class can set it. Awake
	/// does not touch it.
	/// </summary>
	public bool changingOilFirePathing;
	
	/// <summary>
	/// A normal and a lit shader material for objects, followed by the same pair for items. Each
	/// pair comes with its own Inspector switch.
	/// </summary>
	public Material normalObjectShaderMaterial;
	public Material litObjectShaderMaterial;
	public bool setObjectLightingMaterials;
	
	public Material normalItemShaderMaterial;
	public Material litItemShaderMaterial;
	public bool setItemLightingMaterials;
	
	/// <summary>
	/// Unity calls Awake once per instance when the object loads, before any Start. If
	/// GameController.gameController is still null at that point, reading gc.gameResources throws a
	/// NullReferenceException, and the assignments after it do not run.
	/// </summary>
	void Awake()
	{
		gc = GameController.gameController;
		
		gr = gc.gameResources;
		
		// Storing transform and gameObject in fields lets later code reuse them without going
		// through the Component properties on each access.
		tr = transform;
		
		go = gameObject;
	}
}
