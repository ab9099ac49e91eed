/*
 * Builds object pools for the prefabs the spawner hands out, caches parent transforms and sets
 * zone colors once at startup, then offers a family of SpawnAgent overloads that fill in default
 * arguments. Start runs all CreatePool calls first, so pooled bullets, particles, lights and text
 * objects exist before later spawns need them. It then caches transforms from gc's nest objects,
 * which spawned objects are parented under. The overloads form a chain: most short forms pass
 * fixed defaults into the eleven-argument form. That form adds an empty world-data agent and
 * element position -1. The thirteen-argument form then adds a streaming chunk ID of 0 before
 * calling the full version.
 */
using UnityEngine;

public partial class SpawnerMain : MonoBehaviour
{

	/// <summary>
	/// Unity calls Start once, before the first frame update of an enabled component and after
	/// every Awake in the scene, so pools and cached transforms are ready only from that point on.
	/// </summary>
	private void Start()
	{
		
		////Bullet pools
		
		//Tiny
		bulletPrefab.CreatePool(30);
		// Counts are per prefab. The tiny set gives 30 to the common weapons and 5 to the rarer
		// ones, with the laser at 10. The small, medium and big sets below use 10 and 3, and the
		// revolver stays at 5 in every tier.
		bulletNormalPrefab.CreatePool(30);
		bulletShotgunPrefab.CreatePool(30);
		bulletRevolverPrefab.CreatePool(5);
		bulletWaterPrefab.CreatePool(30);
		bulletWater2Prefab.CreatePool(30);
		bulletFireExtinguisherPrefab.CreatePool(30);
		bulletLeafBlowerPrefab.CreatePool(30);
		bulletResearchGunPrefab.CreatePool(30);
		bulletFirePrefab.CreatePool(30);
		bulletTaserPrefab.CreatePool(5);
		bulletWaterPistolPrefab.CreatePool(5);
		bulletFreezeRayPrefab.CreatePool(5);
		bulletLaserPrefab.CreatePool(10);
		bulletShrinkPrefab.CreatePool(5);
		bulletZombieSpitPrefab.CreatePool(5);
		bulletMindControlPrefab.CreatePool(5);
		bulletRocketPrefab.CreatePool(5);
		bulletTranquilizerPrefab.CreatePool(5);
		// The ghost blaster bullet is pooled only in this tiny set, so each of the three sized
		// sets below holds one pool fewer than this one.
		bulletGhostBlasterPrefab.CreatePool(5);
		//Small
		bulletPrefab_S.CreatePool(10);
		// The small, medium and big sets follow the tiny set's weapon order line for line and
		// differ only in the _S, _M or _B suffix and the count.
		bulletNormalPrefab_S.CreatePool(10);
		bulletShotgunPrefab_S.CreatePool(10);
		bulletRevolverPrefab_S.CreatePool(5);
		bulletWaterPrefab_S.CreatePool(10);
		bulletWater2Prefab_S.CreatePool(10);
		bulletFireExtinguisherPrefab_S.CreatePool(10);
		bulletLeafBlowerPrefab_S.CreatePool(10);
		bulletResearchGunPrefab_S.CreatePool(10);
		bulletFirePrefab_S.CreatePool(10);
		bulletTaserPrefab_S.CreatePool(3);
		bulletWaterPistolPrefab_S.CreatePool(3);
		bulletFreezeRayPrefab_S.CreatePool(3);
		bulletLaserPrefab_S.CreatePool(3);
		bulletShrinkPrefab_S.CreatePool(3);
		bulletZombieSpitPrefab_S.CreatePool(3);
		bulletMindControlPrefab_S.CreatePool(3);
		bulletRocketPrefab_S.CreatePool(3);
		bulletTranquilizerPrefab_S.CreatePool(3);
		//Medium
		bulletPrefab_M.CreatePool(10);
		bulletNormalPrefab_M.CreatePool(10);
		bulletShotgunPrefab_M.CreatePool(10);
		bulletRevolverPrefab_M.CreatePool(5);
		bulletWaterPrefab_M.CreatePool(10);
		bulletWater2Prefab_M.CreatePool(10);
		bulletFireExtinguisherPrefab_M.CreatePool(10);
		bulletLeafBlowerPrefab_M.CreatePool(10);
		bulletResearchGunPrefab_M.CreatePool(10);
		bulletFirePrefab_M.CreatePool(10);
		bulletTaserPrefab_M.CreatePool(3);
		bulletWaterPistolPrefab_M.CreatePool(3);
		bulletFreezeRayPrefab_M.CreatePool(3);
		bulletLaserPrefab_M.CreatePool(3);
		bulletShrinkPrefab_M.CreatePool(3);
		bulletZombieSpitPrefab_M.CreatePool(3);
		bulletMindControlPrefab_M.CreatePool(3);
		bulletRocketPrefab_M.CreatePool(3);
		bulletTranquilizerPrefab_M.CreatePool(3);
		//Big
		bulletPrefab_B.CreatePool(10);
		bulletNormalPrefab_B.CreatePool(10);
		bulletShotgunPrefab_B.CreatePool(10);
		bulletRevolverPrefab_B.CreatePool(5);
		bulletWaterPrefab_B.CreatePool(10);
		bulletWater2Prefab_B.CreatePool(10);
		bulletFireExtinguisherPrefab_B.CreatePool(10);
		bulletLeafBlowerPrefab_B.CreatePool(10);
		bulletResearchGunPrefab_B.CreatePool(10);
		bulletFirePrefab_B.CreatePool(10);
		bulletTaserPrefab_B.CreatePool(3);
		bulletWaterPistolPrefab_B.CreatePool(3);
		bulletFreezeRayPrefab_B.CreatePool(3);
		bulletLaserPrefab_B.CreatePool(3);
		bulletShrinkPrefab_B.CreatePool(3);
		bulletZombieSpitPrefab_B.CreatePool(3);
		bulletMindControlPrefab_B.CreatePool(3);
		bulletRocketPrefab_B.CreatePool(3);
		bulletTranquilizerPrefab_B.CreatePool(3);

		////Explosion pools
		explosionPrefab.CreatePool(10);

		////Fire pools
		firePrefab.CreatePool(50);

		////Gas pools
		gasPrefab.CreatePool(20);

		////Item pools
		itemPrefab.CreatePool(100);
		factoryObjectPrefab.CreatePool(30);
		wreckagePrefab.CreatePool(100);
		// The second wreckage prefab gets 400, the largest pool in this method and four times the
		// 100 given to items and the first wreckage prefab.
		wreckage2Prefab.CreatePool(400);

		////Noise pools
		noisePrefab.CreatePool(100);

		////Danger pools
		dangerPrefab.CreatePool(60);
		// The circle and box collider danger prefabs get 20 each, alongside 60 for the plain
		// danger prefab.
		dangerCircleColliderPrefab.CreatePool(20);
		dangerBoxColliderPrefab.CreatePool(20);

		////FloorDecal pools
		floorDecalPrefab.CreatePool(50);

		////Light pools
		lightTempPrefab.CreatePool(80);
		// Both temporary light prefabs are pooled at 80 each.
		lightTemp2Prefab.CreatePool(80);

		////UIAnim pools
		uiAnimPrefab.CreatePool(10);

		////StatusText pools
		statusTextPrefab.CreatePool(40);

		////TalkText pools
		talkTextPrefab.CreatePool(15);

		////ObjectInfo pools
		objectInfoPrefab.CreatePool(15);

		dizzyStarsPrefab.CreatePool(30);

		dizzyBStarsPrefab.CreatePool(30);

		stateIndicatorPrefab.CreatePool(20);

		// Health bars get 150, the second-largest pool here after wreckage2's 400.
		agentHealthBarPrefab.CreatePool(150);

		////SoundHelper pools
		soundHelperPrefab.CreatePool(50);

		statusEffectDisplayPiecePrefab.CreatePool(20);

		#region Particle pools
		particleAirParticlesPrefab.CreatePool(10);

		particleBloodExplosionPrefab.CreatePool(10);
		particleBloodExplosionGhostPrefab.CreatePool(5);

		// The blood hit pools cover three sizes in two colors, six prefabs at 30 each.
		particleBloodHitPrefab.CreatePool(30);
		particleBloodHitMedPrefab.CreatePool(30);
		particleBloodHitLargePrefab.CreatePool(30);
		particleBloodHitYellowPrefab.CreatePool(30);
		particleBloodHitYellowMedPrefab.CreatePool(30);
		particleBloodHitYellowLargePrefab.CreatePool(30);

		particleBloodTrailPrefab.CreatePool(10);

		particleSlimeExplosionPrefab.CreatePool(5);

		// The ooze explosion has a pool of just one object, the smallest count in this method.
		particleOozeExplosionPrefab.CreatePool(1);

		particleWaterExplosionPrefab.CreatePool(5);

		// Hit and trail particles pair with the special weapons: tranquilizer, taser, shrink ray,
		// freeze ray, laser, zombie spit and mind control each get 10, beside 30 for the plain
		// hit. The trail set below adds a ghost blaster trail at 5 and a clear trail at 10.
		particleBulletHitPrefab.CreatePool(30);
		particleBulletHitTranquilizerPrefab.CreatePool(10);
		particleBulletHitTaserPrefab.CreatePool(10);
		particleBulletHitShrinkRayPrefab.CreatePool(10);
		particleBulletHitFreezeRayPrefab.CreatePool(10);
		particleBulletHitLaserPrefab.CreatePool(10);
		particleBulletHitZombieSpitPrefab.CreatePool(10);
		particleBulletHitMindControlPrefab.CreatePool(10);

		particleBulletTrailPrefab.CreatePool(10);
		particleBulletTrailTranquilizerPrefab.CreatePool(10);
		particleBulletTrailTaserPrefab.CreatePool(10);
		particleBulletTrailShrinkRayPrefab.CreatePool(10);
		particleBulletTrailFreezeRayPrefab.CreatePool(10);
		particleBulletTrailLaserPrefab.CreatePool(10);
		particleBulletTrailZombieSpitPrefab.CreatePool(10);
		particleBulletTrailMindControlPrefab.CreatePool(10);
		particleBulletTrailGhostBlasterPrefab.CreatePool(5);
		particleBulletTrailClearPrefab.CreatePool(10);

		particleElectrocutionPrefab.CreatePool(10);

		particleExplosionPrefab.CreatePool(10);
		particleExplosionEMPPrefab.CreatePool(10);
		particleExplosionDizzyPrefab.CreatePool(10);
		particleExplosionWarpPrefab.CreatePool(10);
		particleExplosionPowerSapPrefab.CreatePool(5);
		particleExplosionStompPrefab.CreatePool(5);
		particleExplosionMindControlPrefab.CreatePool(10);

		particleFireBarrelPrefab.CreatePool(15);

		particleFirePrefab.CreatePool(30);
		particleFireExtinguisherPrefab.CreatePool(20);
		particleFlamethrowerPrefab.CreatePool(30);

		particleWaterSprayPrefab.CreatePool(30);

		particleLeafBlowerPrefab.CreatePool(30);

		particleResearchGunPrefab.CreatePool(30);

		particleGasPrefab.CreatePool(30);

		particleMeleeTrailPrefab.CreatePool(20);

		particleObjectDestroyedPrefab.CreatePool(20);

		particleSecurityCamBeamPrefab.CreatePool(30);
		// The second security camera beam is pooled at 48, while the other five beam prefabs get
		// 30.
		particleSecurityCamBeam2Prefab.CreatePool(48);
		particleSecurityCamBeam3Prefab.CreatePool(30);
		particleSecurityCamBeam4Prefab.CreatePool(30);
		particleSecurityCamBeam5Prefab.CreatePool(30);
		particleSecurityCamBeam6Prefab.CreatePool(30);

		particleObjectDestroyedSmokePrefab.CreatePool(20);

		particleSmokePrefab.CreatePool(10);

		particleSmokePuffsPrefab.CreatePool(5);

		particleHackPrefab.CreatePool(5);

		particleHack2Prefab.CreatePool(5);

		particleSpawnPrefab.CreatePool(10);

		particleWallDestroyedPrefab.CreatePool(20);
		#endregion

		//Set up our transform parents
		agentTransform = gc.agentsNest.transform;
		// gc and each of its nest objects must already be assigned when Start runs. An exception
		// here ends Start at once, which would also leave the colors below unset.
		bulletTransform = gc.bulletsNest.transform;
		explosionTransform = gc.explosionsNest.transform;
		fireTransform = gc.firesNest.transform;
		gasTransform = gc.gasesNest.transform;
		bombsFallingTransform = gc.bombsFallingNest.transform;
		itemTransform = gc.itemsNest.transform;
		wreckageTransform = gc.wreckageNest.transform;
		noiseTransform = gc.noisesNest.transform;
		lightTransform = gc.lightsNest.transform;
		particleEffectTransform = gc.particleEffectsNest.transform;

		// GameObject.Find searches only active objects by name, so an active object named
		// UIAnimNest must be in the scene now. If none is found, Find returns null and reading
		// transform throws.
		UIAnimTransform = GameObject.Find("UIAnimNest").transform;

		// Color32 channels are bytes in red, green, blue, alpha order. An alpha of 105 gives about
		// 41 percent opacity (105 / 255).
		defaultColor = new Color32(161, 161, 161, 105);

		labColor = new Color32(0, 213, 255, 105);
		labColor = new Color32(0, 213, 255, 64);
		labColor = new Color32(0x40, 0xE0, 0xFF, 180);

		homeColor = new Color32(0x81, 0x43, 0x00, 0x95);

		homeColor = new Color32(0xE3, 0xA3, 0x17, 0x95);
		homeColor = new Color32(0xc7, 0xAE, 0x78, 0x3c);
		homeColor = new Color32(0xc7, 0xAE, 0x78, 0xA0);

		whiteColor = new Color32(255, 255, 255, 120);
		redColor = new Color32(159, 0, 0, 200);
		pinkColor = new Color32(159, 0, 148, 200);
		// Hex and decimal literals are the same byte range, so 0xD0 here is 208 and 0xA3 is 163.
		pinkWhiteColor = new Color32(0xD0, 0xa3, 0xFF, 120);
		purpleColor = new Color32(111, 0, 159, 200);
		blueColor = new Color32(0x3e, 0x3e, 0xff, 200);
		cyanColor = new Color32(0, 113, 159, 200);
		greenColor = new Color32(0, 159, 60, 200);
		cyanGreenColor = new Color32(0, 180, 143, 200);

		poolColor = new Color32(0, 213, 255, 85);
		poolColorLighter = new Color32(0x90, 0xED, 0xFF, 85);
		zooColor = new Color32(0, 255, 181, 85);

		lightBlueColor = new Color32(0x7C, 0x97, 0xBD, 180);
		lightBlueColorMayorVillage = new Color32(0x2C, 0x6A, 0xC1, 180);

		homeColorUptown = new Color32(0xcd, 0xad, 0xdb, 85);

		homeColorMayorVillage = new Color32(0xD4, 0x7A, 0xF4, 160);

		// The alpha 0x6F is 111, about 44 percent opacity.
		fireStationColor = new Color32(0x7D, 0x57, 0xF8, 0x6F);

		arenaRingColor = new Color32(0x45, 0x5D, 0x74, 200);
		arenaRingColor = new Color32(0xA7, 0x4C, 0x86, 200);

		// lakeColor holds the same four channel values as poolColor. Color32 is a struct copied by
		// value, so changing one field later does not change the other.
		lakeColor = new Color32(0, 213, 255, 85);

		privateClubColor = new Color32(0xA3, 0xB2, 0x6E, 160);

		mallColor = new Color32(255, 255, 255, 80);
	}

	#region Overloaded Spawns for Ud Calls and Old Calls

	/// <summary>
	/// Nullifies: 
	/// agentSource, fromPreviousLevel, assignedObjectReal, spawnType, 
	/// cameFromAgent, assignedFire, superSpecial, worldDataAgents, worldDataElementPosition
	/// </summary>
	/// 
	public Agent SpawnAgent(Vector3 agentPos, string agentType, int playerColor){
		// Passes multPlayer as true, as does the superSpecial overload below, while the other
		// short overloads here pass false. Besides position and type, playerColor is the only
		// caller value forwarded.
		return SpawnAgent(agentPos, null, agentType, 0, null, true, "", null, playerColor, null, false);
	}

	/// <summary>
	/// Nullifies: 
	/// agentSource, fromPreviousLevel, assignedObjectReal, spawnType, 
	/// cameFromAgent, assignedFire, worldDataAgents, worldDataElementPosition
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, string agentType, int playerColor, bool superSpecial){
		// Same defaults as the overload above, except that superSpecial comes from the caller
		// instead of being fixed at false.
		return SpawnAgent(agentPos, null, agentType, 0, null, true, "", null, playerColor, null, superSpecial);
	}

	/// <summary>
	/// Nullifies: 
	/// fromPreviousLevel, assignedObjectReal, multPlayer, spawnType, cameFromAgent, 
	/// assignedFire, superSpecial, worldDataAgents, worldDataElementPosition
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType)
	{
		// Forwards fromPreviousLevel 0, playerColor 0 and an empty spawn type; only position,
		// source and type come from the caller.
		return SpawnAgent(agentPos, agentSource, agentType, 0, null, false, "", null, 0, null, false);
	}

	/// <summary>
	/// Nullifies: 
	/// assignedObjectReal, multPlayer, spawnType, cameFromAgent, assignedFire, 
	/// superSpecial, worldDataAgents
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, int fromPreviousLevel, int streamingChunkObjectID)
	{
		// Skips the eleven- and thirteen-argument steps and calls the full version directly. It
		// passes a null world-data agent, element position -1 and the caller's
		// streamingChunkObjectID instead of the 0 used by the chain. fromPreviousLevel comes
		// first, so a call with (pos, src, type, 1, 42) means previous level 1 and chunk 42.
		return SpawnAgent(agentPos, agentSource, agentType, fromPreviousLevel, null, false, "", null, 0, null, false, null, -1, streamingChunkObjectID);
	}

	//Overload that uses a cameFromAgent - For certain spawnTypes
	/// <summary>
	/// Nullifies: 
	/// fromPreviousLevel, assignedObjectReal, multPlayer, playerColor, 
	/// assignedFire, superSpecial, worldDataAgents
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, string spawnType, Agent cameFromAgent)
	{
		// With an empty spawnType, this call matches the three-argument overload above except that
		// cameFromAgent is forwarded.
		return SpawnAgent(agentPos, agentSource, agentType, 0, null, false, spawnType, cameFromAgent, 0, null, false);
	}

	/// <summary>
	/// Nullifies:
	/// fromPreviousLevel, multPlayer, spawnType, cameFromAgent, playerColor, 
	/// assignedFire, superSpecial, worldDataAgents
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, ObjectReal assignedObjectReal)
	{
		return SpawnAgent(agentPos, agentSource, agentType, 0, assignedObjectReal, false, "", null, 0, null, false);
	}

	/// <summary>
	/// Nullifies: 
	/// fromPreviousLevel, assignedObjectReal, multPlayer, spawnType, cameFromAgent, 
	/// playerColor, superSpecial, worldDataAgents
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, Fire assignedFire)
	{
		// The Fire goes into the tenth argument, assignedFire, and superSpecial stays false.
		return SpawnAgent(agentPos, agentSource, agentType, 0, null, false, "", null, 0, assignedFire, false);
	}

	/// <summary>
	/// Nullifies: 
	/// assignedObjectReal, multPlayer, spawnType, cameFromAgent, playerColor, 
	/// assignedFire, superSpecial, worldDataAgents 
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, int fromPreviousLevel)
	{
		// An int fourth argument selects this overload. Adding a fifth int selects the
		// streaming-chunk overload instead, which also sets the chunk ID.
		return SpawnAgent(agentPos, agentSource, agentType, fromPreviousLevel, null, false, "", null, 0, null, false);
	}

	/// <summary>
	/// Nullifies: 
	/// worldDataAgents, worldDataElementPosition
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, int fromPreviousLevel, ObjectReal assignedObjectReal, bool multPlayer, string spawnType, Agent cameFromAgent, int playerColor, Fire assignedFire, bool superSpecial)
	{
		// Adds a null world-data agent and element position -1, then forwards to the
		// thirteen-argument form. As a result, every short overload except the streaming-chunk one
		// ends up with chunk ID 0.
		return SpawnAgent(agentPos, agentSource, agentType, fromPreviousLevel, assignedObjectReal, multPlayer, spawnType, cameFromAgent, playerColor, assignedFire, superSpecial, null, -1);
	}

	//Overload to assign a world data agent 
	/// <summary>
	/// Nullifies: 
	/// agentSource, fromPreviousLevel, assignedObjectReal, 
	/// multPlayer, spawnType, cameFromAgent, assignedFire, superSpecial
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, string agentType, WorldDataAgent worldDataAgents, int worldDataElementPosition)
	{
		// Unlike the path through the eleven-argument form, this forwards the caller's world-data
		// agent and element position. Every other extra stays at its default, and the chunk ID
		// becomes 0 in the next step.
		return SpawnAgent(agentPos, null, agentType, 0, null, false, "", null, 0, null, false, worldDataAgents, worldDataElementPosition);
	}

	/// <summary>
	/// Uses no streaming chunk object
	/// </summary>
	public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, int fromPreviousLevel, ObjectReal assignedObjectReal, bool multPlayer, string spawnType, Agent cameFromAgent, int playerColor, Fire assignedFire, bool superSpecial, WorldDataAgent worldDataAgents, int worldDataElementPosition)
	{
		// Last step of the chain: it fixes the streaming chunk object ID at 0 and passes
		// everything else unchanged to the fourteen-argument SpawnAgent.
		return SpawnAgent(agentPos, agentSource, agentType, fromPreviousLevel, assignedObjectReal, multPlayer, spawnType, cameFromAgent, playerColor, assignedFire, superSpecial, worldDataAgents, worldDataElementPosition, 0);
	}

	#endregion

}
