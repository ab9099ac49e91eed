/*
 * Resolves one blast at a point: it sets a radius and damage for the chosen explosion type,
 * applies that type's effect to agents, objects, items, fires and walls within reach, and plays
 * the matching effects, noise and sound. The flow per use is as follows. DoEnable clears the
 * reused instance, the caller fills in the type, the owning agent and other fields, and
 * SetupExplosion configures the blast and hits targets either by centre distance or through the
 * trigger callbacks. Every hit goes through ExplosionHit, which uses objectList so a target is
 * handled once, checks line of sight with HasLOSExplosion, and chooses by network role between
 * applying the effect and only flashing it through FakeHit. Coroutines add delayed noise, sound,
 * liquid and fires; hits stop after 0.2 seconds and the object removes itself after 2 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using System;

public class Explosion : PlayfieldObject
{

/// <summary>
/// The agent credited with the blast, or null when no agent owns it. Many multiplayer branches in
/// ExplosionHit compare its localPlayer and isPlayer values with the target's to decide which
/// machine applies a hit.
/// </summary>
public Agent agent;
/// <summary>
/// Holds each GameObject ExplosionHit has already processed. Trigger enter and stay callbacks and
/// the distance loops in SetupExplosion can all report the same target, and this list makes every
/// repeat a no-op. DoEnable clears it.
/// </summary>
public List<GameObject> objectList = new List<GameObject>();
/// <summary>
/// Sent with CallCmdExplosionHitObject and CallCmdExplosionHitObject2 so the receiving side can
/// match the hit to this explosion. DoEnable resets it to -1.
/// </summary>
public int explosionNetID;
/// <summary>
/// Picks the branch in SetupExplosion, PlaySoundAfterTick, SpawnNoiseIfNotSpawned, HasLOSExplosion
/// and ExplosionHit. DoEnable leaves it empty, and a string that matches no switch case gets no
/// radius, damage or effects from SetupExplosion.
/// </summary>
public string explosionType;
/// <summary>
/// Read by the Damage calls on each target, so several branches overwrite it just before calling
/// Damage and then restore or zero it. A value of zero also changes HasLOSExplosion: it uses the
/// other layer mask, and every wall blocks the ray.
/// </summary>
public int damage;
public TileInfo tileInfo;
/// <summary>
/// Seconds left before Update removes the explosion. DoEnable starts it at 2.
/// </summary>
private float timeLeft;
/// <summary>
/// Length of the hit window in seconds. ExplosionHit ignores everything once this reaches zero.
/// DoEnable starts it at 0.2 and FixedUpdate counts it down.
/// </summary>
private float canHit;
/// <summary>
/// The first child transform, placed on the explosion centre. It is the ray origin for
/// HasLOSExplosion, and the rocket knockback branch briefly rotates and moves it to compute a
/// target point.
/// </summary>
public Transform explosionHelperTr;
/// <summary>
/// Set once a noise has been spawned, so the several callers of SpawnNoiseIfNotSpawned produce only
/// one noise per explosion.
/// </summary>
public bool spawnedNoise;
public CircleCollider2D circleCollider2D;
/// <summary>
/// initialBreak, initialHitSteel and initialHitGlass record what kind of wall the blast met. They
/// are set in ExplosionHit and read later by PlaySoundAfterTick to pick a break, steel or glass
/// clip.
/// </summary>
public bool initialBreak;
public bool initialHitSteel;
public bool initialHitGlass;
/// <summary>
/// If a caller sets this to true before SetupExplosion, every agent and object within the radius is
/// hit by centre distance. Otherwise SetupExplosion sets it to true only when no player is within
/// 15 units.
/// </summary>
public bool immediateHit;
public bool mustHitOnServer; //On clients, some things need to be hit on the server
//Like locked doors for instance
public bool mustSpawnOnClients; //Sometimes an explosion should kill someone that the server doesnt know about
/// <summary>
/// Set when a Normal blast has already played the wall-destroy sound inside ExplosionHit, so
/// PlaySoundAfterTick does not add a second break sound. PlaySoundAfterTick also sets it at its
/// end.
/// </summary>
public bool playedSound;
/// <summary>
/// When true, steel walls no longer stop the line-of-sight ray and steel-named walls can be
/// destroyed. Object hits also use 200 damage.
/// </summary>
public bool destroySteel;
/// <summary>
/// Lets a PowerSap blast recharge its agent from an object only once, however many objects it
/// drains.
/// </summary>
public bool hasRecharged;
/// <summary>
/// When true, the gc.OwnCheck calls made after object, item and wall hits are skipped.
/// </summary>
public bool noOwnCheck;
/// <summary>
/// Keeps the mind-control success sound to a single play, even when several agents are converted.
/// </summary>
public bool playedMindControlSuccess;
public PlayfieldObject realSource; //For explosions, it should be the explosion's source that gets the blame for
//destruction purposes

public PlayfieldObject sourceObject; //For explosions, what object/agent caused it

public AudioClip newClip;

/// <summary>
/// HasLOSExplosion casts with myLayerMask when damage is above zero and with myLayerMaskOther when
/// damage is zero.
/// </summary>
public LayerMask myLayerMask;
public LayerMask myLayerMaskOther;

static public bool exploTest;

/// <summary>
/// Marks the object as an explosion through the inherited type fields. Code that only holds a
/// PlayfieldObject can then detect it and reach this component through playfieldObjectExplosion.
/// </summary>
protected override void Awake()
{
	base.Awake();

	playfieldObjectType = "Explosion";
	objectName = "Explosion";
	playfieldObjectExplosion = this;
	isExplosion = true;
}

/// <summary>
/// Returns a reused instance to a clean state and registers it in gc.explosionList. This clears
/// explosionType, agent, damage and the source fields. Callers must therefore set them after this
/// call and before SetupExplosion, which reads them.
/// </summary>
public void DoEnable()
{
	timeLeft = 2.0f;
	canHit = 0.2f;
	gc.explosionList.Add( this );
	agent = null;
	explosionNetID = -1;
	explosionType = "";
	damage = 0;
	objectList.Clear();
	// Puts the helper exactly on the explosion centre, so line-of-sight rays start from the middle
	// of the blast.
	explosionHelperTr = tr.GetChild( 0 ).transform;
	explosionHelperTr.position = new Vector3( tr.position.x, tr.position.y, tr.position.z );
	tileInfo = GameController.gameController.tileInfo;
	spawnedNoise = false;
	initialBreak = false;
	initialHitSteel = false;
	initialHitGlass = false;
	circleCollider2D = GetComponent<CircleCollider2D>();
	immediateHit = false;
	mustHitOnServer = false;
	// Reactivates the collider's GameObject, so a reused instance can receive trigger callbacks
	// again.
	circleCollider2D.gameObject.SetActive( true );
	mustSpawnOnClients = false;
	playedSound = false;
	realSource = null;
	sourceObject = null;
	destroySteel = false;
	hasRecharged = false;
	noOwnCheck = false;
	playedMindControlSuccess = false;
}

void OnDisable()
{
}

/// <summary>
/// Configures the blast for its explosionType and then applies the first round of hits. The switch
/// sets collider radius, damage and visuals. The code after the switch hits targets directly by
/// centre distance: all targets in range, or only those trigger callbacks would miss. TileHit runs
/// last.
/// </summary>
public void SetupExplosion()
{
	// A client does not announce an explosion that must be resolved on the server. In every other
	// case the explosion is spawned on the other machines through the local player's objectMult.
	if ( gc.serverPlayer || !mustHitOnServer )
	{
		gc.playerAgent.objectMult.SpawnExplosion( this );
	}

	// Most cases start the delayed noise and sound coroutines, enable the trigger collider with a
	// fixed radius, spawn a particle effect and light, and freeze a frame or two. They differ in
	// damage, radius and side effects such as fires, liquid or slow motion.
	switch ( explosionType )
	{	
	case "Normal":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		damage = 30;
		circleCollider2D.enabled = true;

		// Tutorial blasts use 0.96 during the throwing and special-ability steps and 1.40
		// elsewhere. Outside the tutorial the radius is 1.28.
		if ( gc.levelType == "Tutorial" )
		{
			if ( gc.tutorial.tutorialPart == "ThrowItemAtTarget" || gc.tutorial.tutorialPart == "UseSpecialAbility" )
			{
				circleCollider2D.radius = 0.96f;
			}
			else
			{
				circleCollider2D.radius = 1.40f;
			}
		}
		else
		{
			circleCollider2D.radius = 1.28f;
		}

		gc.spawnerMain.SpawnParticleEffect( "Explosion", tr.position );
		gc.spawnerMain.SpawnLightTemp( tr.position, this, "Explosion" );

		gc.FreezeFrames( 1 );

		// The owning agent breaks steel if it has the ExplosionsBreakEverything trait, or if it is
		// a Demolitionist using its super special ability.
		if ( agent != null )
		{
			if ( agent.statusEffects.hasTrait( "ExplosionsBreakEverything" ) || ( agent.oma.superSpecialAbility && agent.agentName == "Demolitionist" ) )
			{
				destroySteel = true;
			}
		}
		
		// Repeats the steel check for the blamed source. A Normal blast whose agent field lacks
		// the trait can still break steel when the agent behind realSource has it.
		if ( !destroySteel && realSource != null )
		{
			if ( realSource.isAgent )
			{
				Agent checkAgent = realSource.playfieldObjectAgent;

				if ( checkAgent.statusEffects.hasTrait( "ExplosionsBreakEverything" ) || ( checkAgent.oma.superSpecialAbility && checkAgent.agentName == "Demolitionist" ) )
				{
					destroySteel = true;
				}	
			}
		}
		break;
	case "Big":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		if ( gc.levelType == "Tutorial" )
		{
			damage = 30;
		}
		else
		{
			damage = 50;
		}

		circleCollider2D.enabled = true;
		circleCollider2D.radius = 1.92f;

		gc.spawnerMain.SpawnParticleEffect( "Explosion", tr.position ).transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );;
		gc.spawnerMain.SpawnLightTemp( tr.position, this, "Explosion" );

		// Single-player only. If any player is within 13.44 units, and the session enables
		// cinematic slow motion, time runs at 0.5 for 0.8 seconds. A remote bomb never triggers
		// it.
		bool closeToPlayerBig = false;

		if ( !gc.multiplayerMode )
		{
			for ( int i = 0; i < gc.playerAgentList.Count; i++ )
			{
				if ( Vector2.Distance( gc.playerAgentList[i].tr.position, tr.position ) < 13.44f )
				{
					closeToPlayerBig = true;
				}
			}
			
			if ( sourceObject != null && sourceObject.objectName == "RemoteBomb" )
			{
				closeToPlayerBig = false;
			}
		}

		if ( closeToPlayerBig && gc.sessionDataBig.slowMotionCinematic )
		{
			gc.StartCoroutine( gc.SetSecondaryTimeScale( 0.5f, 0.8f ) );
		}

		gc.FreezeFrames( 2 );

		if ( agent != null )
		{
			if ( agent.statusEffects.hasTrait( "ExplosionsBreakEverything" ) || ( agent.oma.superSpecialAbility && agent.agentName == "Demolitionist" ) )
			{
				destroySteel = true;
			}
		}
		break;
	case "Huge":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		damage = 200;
		circleCollider2D.enabled = true;
		circleCollider2D.radius = 5.12f;

		gc.spawnerMain.SpawnParticleEffect( "Explosion", tr.position ).transform.localScale = new Vector3( 2, 2, 2 );
		gc.spawnerMain.SpawnLightTemp( tr.position, this, "Explosion" );

		// Same proximity test as Big, but time slows to 0.3. Huge always breaks steel, as set
		// below.
		if ( !gc.multiplayerMode )
		{
			bool closeToPlayerHuge = false;
			for ( int i = 0; i < gc.playerAgentList.Count; i++ )
			{
				if ( Vector2.Distance( gc.playerAgentList[i].tr.position, tr.position ) < 13.44f )
				{
					closeToPlayerHuge = true;
				}
			}

			if ( closeToPlayerHuge && gc.sessionDataBig.slowMotionCinematic )
			{
				gc.StartCoroutine( gc.SetSecondaryTimeScale( 0.3f, 0.8f ) );
			}
		}

		gc.FreezeFrames( 2 );

		destroySteel = true;
		break;
	case "Ridiculous":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		// The trigger collider is disabled, so OnTriggerEnter2D and OnTriggerStay2D never fire.
		// Only the centre-distance loops below can hit anything, using whatever radius the
		// collider already had.
		circleCollider2D.enabled = false;

		gc.spawnerMain.SpawnParticleEffect( "Explosion", tr.position ).transform.localScale = new Vector3( 15, 15, 15 );
		gc.spawnerMain.SpawnLightTemp( tr.position, this, "Explosion" );
		
		if ( gc.sessionDataBig.slowMotionCinematic )
		{
			gc.StartCoroutine( gc.SetSecondaryTimeScale( 0.2f, 0.8f ) );
		}

		break;
	case "EMP":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		circleCollider2D.enabled = true;
		circleCollider2D.radius = 1.92f;

		gc.spawnerMain.SpawnParticleEffect( "ExplosionEMP", tr.position ).transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );
		gc.spawnerMain.SpawnLightTemp( tr.position, this, "Explosion" );

		gc.FreezeFrames( 1 );

		break;
	// Knocker only starts the noise coroutine. It changes no collider setting and starts no sound
	// coroutine.
	case "Knocker":
		StartCoroutine( SpawnNoiseLate() );
		break;
	case "Dizzy":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		circleCollider2D.enabled = true;
		circleCollider2D.radius = 1.92f;

		gc.spawnerMain.SpawnParticleEffect( "ExplosionDizzy", tr.position ).transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );
		gc.spawnerMain.SpawnLightTemp( tr.position, this, "Explosion" );

		gc.FreezeFrames( 1 );

		break;
	case "Warp":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		circleCollider2D.enabled = true;
		circleCollider2D.radius = 1.92f;

		gc.spawnerMain.SpawnParticleEffect( "ExplosionWarp", tr.position ).transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );
		gc.spawnerMain.SpawnLightTemp( tr.position, this, "Explosion" );

		gc.FreezeFrames( 1 );

		break;
	case "Water":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		circleCollider2D.enabled = true;
		circleCollider2D.radius = 1.28f;

		gc.spawnerMain.SpawnParticleEffect( "WaterExplosion", tr.position );

		// Started for both Water and Slime, but SpillLiquidLate spills only for Water.
		StartCoroutine( SpillLiquidLate() );
		
		break;
	case "Slime":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		circleCollider2D.enabled = true;
		circleCollider2D.radius = 1.28f;

		gc.spawnerMain.SpawnParticleEffect( "SlimeExplosion", tr.position );

		StartCoroutine( SpillLiquidLate() );
		
		break;
	case "Ooze":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		circleCollider2D.enabled = true;
		circleCollider2D.radius = 1.28f;

		gc.spawnerMain.SpawnParticleEffect( "OozeExplosion", tr.position );
		break;
	case "FireBomb":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		circleCollider2D.enabled = true;
		circleCollider2D.radius = 1.28f;

		// Only the server spreads fires, so clients do not create duplicates.
		if ( gc.serverPlayer )
		{
			StartCoroutine( SpawnFiresLate() );
		}

		break;
	case "PowerSap":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		circleCollider2D.enabled = true;
		circleCollider2D.radius = 1.92f;

		gc.spawnerMain.SpawnParticleEffect( "ExplosionPowerSap", tr.position ).transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );
		gc.spawnerMain.SpawnLightTemp( tr.position, this, "PowerSap" );

		gc.FreezeFrames( 1 );

		break;
	case "Stomp":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		circleCollider2D.enabled = true;

		// The radius grows from 2.6 to 3.4 when the agent has BiggerStompRadius or is a Bouncer
		// using its super special ability.
		bool ranBigBoi = false;

		if ( agent != null )
		{
			if ( agent.statusEffects.hasTrait( "BiggerStompRadius" ) || ( agent.oma.superSpecialAbility && agent.agentName == "Bouncer" ) )
			{
				ranBigBoi = true;
			}
		}

		if ( ranBigBoi )
		{
			circleCollider2D.radius = 3.4f;
		}
		else
		{
			circleCollider2D.radius = 2.6f;
		}

		gc.spawnerMain.SpawnParticleEffect( "ExplosionStomp", tr.position ).transform.localScale = new Vector3( 2, 2, 2 );

		gc.FreezeFrames( 1 );
		break;
	case "MindControl":
		StartCoroutine( SpawnNoiseLate() );
		StartCoroutine( PlaySoundAfterTick() );
		circleCollider2D.enabled = true;
		
		bool biggerRadius2 = false;

		// The radius grows from 1.92 to 2.4 when the agent has BiggerMindControlRadius or is an
		// Alien using its super special ability.
		if ( agent != null )
		{
			if ( agent.statusEffects.hasTrait( "BiggerMindControlRadius" ) || ( agent.oma.superSpecialAbility && agent.agentName == "Alien" ) )
			{
				biggerRadius2 = true;
			}
		}

		if ( biggerRadius2 )
		{
			circleCollider2D.radius = 2.4f;
		}
		else
		{
			circleCollider2D.radius = 1.92f;
		}

		gc.spawnerMain.SpawnParticleEffect( "ExplosionMindControl", tr.position ).transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );
		gc.spawnerMain.SpawnLightTemp( tr.position, this, "PowerSap" );
		
		gc.FreezeFrames( 1 );

		break;
	}
	
	// Switches to direct hitting only when every player is at least 15 units away. For example,
	// one player at 14 units keeps immediateHit false; players at 15 and 30 units make it true.
	if ( !immediateHit )
	{
		immediateHit = true;
		for ( int i = 0; i < gc.playerAgentList.Count; i++ )
		{
			if ( Vector2.Distance( tr.position, gc.playerAgentList[i].tr.position ) < 15 )
			{
				immediateHit = false;
				break;
			}
		}
	}
	
	// Far from players, every non-ghost, non-hologram, non-object agent and every real object with
	// a hitbox is hit when its centre lies within the collider radius. Collider contact plays no
	// part here.
	if ( immediateHit )
	{
		for ( int i = 0; i < gc.agentList.Count; i++ )
		{
			if ( Vector2.Distance( tr.position, gc.agentList[i].tr.position ) <= circleCollider2D.radius && !gc.agentList[i].objectAgent && !gc.agentList[i].ghost && !gc.agentList[i].hologram )
			{
				ExplosionHit( gc.agentList[i].agentColliderNormalGo, false );
			}
		}

		for ( int i = 0; i < gc.objectRealList.Count; i++ )
		{
			if ( !gc.objectRealList[i].notRealObject && gc.objectRealList[i].tr != null && Vector2.Distance( tr.position, gc.objectRealList[i].tr.position ) <= circleCollider2D.radius && gc.objectRealList[i].objectHitbox != null )
			{
				ExplosionHit( gc.objectRealList[i].objectHitbox.gameObject, false );
			}
		}
	}
	else
	{
		// Near a player, trigger callbacks handle most targets. These loops add agents whose
		// brainUpdate reports colliders disabled, and real objects that are inactive. Under the
		// RogueVision challenge they also add objects whenever this explosion's rogueVisionSeen
		// flag is false.
		bool challengeCheck = false;
	
		if ( gc.challenges.Contains( "RogueVision" ) )
		{
			challengeCheck = true;
		}

		for ( int i = 0; i < gc.agentList.Count; i++ )
		{
			if ( Vector2.Distance( tr.position, gc.agentList[i].tr.position ) <= circleCollider2D.radius && !gc.agentList[i].objectAgent && !gc.agentList[i].ghost && !gc.agentList[i].hologram && !gc.agentList[i].brainUpdate.collidersEnabled )
			{
				ExplosionHit( gc.agentList[i].agentColliderNormalGo, false );
			}
		}

		for ( int i = 0; i < gc.objectRealList.Count; i++ )
		{
			if ( !gc.objectRealList[i].notRealObject && gc.objectRealList[i].tr != null )
			{
				if ( !gc.objectRealList[i].activeObject || ( challengeCheck && !rogueVisionSeen ) )
				{
					if ( Vector2.Distance( tr.position, gc.objectRealList[i].tr.position ) <= circleCollider2D.radius && gc.objectRealList[i].objectHitbox != null )
					{
						ExplosionHit( gc.objectRealList[i].objectHitbox.gameObject, false );
					}
				}
			}
		}
	}

	// Oil ignition runs after all direct hits, for Normal, Big and Huge types.
	TileHit();
}

/// <summary>
/// Waits 0.2 seconds, then spills a large pool of water at the centre. Other types that start this
/// coroutine spill nothing.
/// </summary>
IEnumerator SpillLiquidLate()
{
	yield return new WaitForSeconds( 0.2f );

	if ( explosionType == "Water" )
	{
		gc.tileInfo.SpillLiquidLarge( tr.position, "Water", true, 0, true );
	}
}

/// <summary>
/// Emits the blast's noise once, on the server only. Huge uses level 4. EMP, Dizzy, Warp, PowerSap
/// and MindControl use 1. The liquid types and FireBomb use 2. All others use 3, so for example a
/// Normal blast produces level 3.
/// </summary>
public void SpawnNoiseIfNotSpawned()
{
	if ( !spawnedNoise && gc.serverPlayer )
	{
		if ( explosionType == "Huge" )
		{
			gc.spawnerMain.SpawnNoise( tr.position, 4, null, null, agent );
		}
		else if ( explosionType == "EMP" || explosionType == "Dizzy" || explosionType == "Warp" || explosionType == "PowerSap" || explosionType == "MindControl" )
		{
			gc.spawnerMain.SpawnNoise( tr.position, 1, null, null, agent );
		}
		else if ( explosionType == "Water" || explosionType == "Slime" || explosionType == "Ooze" || explosionType == "FireBomb" )
		{
			gc.spawnerMain.SpawnNoise( tr.position, 2, null, null, agent );	
		}
		else
		{
			gc.spawnerMain.SpawnNoise( tr.position, 3, null, null, agent );
		}
		spawnedNoise = true;
	}
}

/// <summary>
/// Waits one frame for the liquid types and FireBomb, and four frames for the rest. During that
/// wait, trigger callbacks can set the wall flags that choose between break, steel and plain clips.
/// </summary>
public IEnumerator PlaySoundAfterTick()
{
	yield return null;
	
	if ( explosionType != "Water" && explosionType != "Slime" && explosionType != "Ooze" && explosionType != "FireBomb" )
	{
		yield return null;
		yield return null;
		yield return null;
	}

	if ( explosionType == "EMP" )
	{
		gc.audioHandler.Play ( this, "ExplodeEMP" );
	}
	else if ( explosionType == "PowerSap" )
	{
		gc.audioHandler.Play ( this, "ExplodeEMP" );
	}
	else if ( explosionType == "Stomp" )
	{
		gc.audioHandler.Play ( this, "Stomp" );
	}
	else if ( explosionType == "MindControl" )
	{		
		gc.audioHandler.Play ( this, "ExplodeMindControl" );
	}
	else if ( explosionType == "Dizzy" )
	{
		gc.audioHandler.Play ( this, "ExplodeDizzy" );
	}
	else if ( explosionType == "Warp" )
	{
		gc.audioHandler.Play ( this, "ExplodeWarp" );
	}
	else if ( explosionType == "Water" )
	{
		gc.audioHandler.Play ( this, "ExplodeWater" );
	}
	else if ( explosionType == "Slime" )
	{
		gc.audioHandler.Play ( this, "ExplodeSlime" );
	}
	else if ( explosionType == "Ooze" )
	{
		gc.audioHandler.Play ( this, "ExplodeSlime" );
	}
	else if ( explosionType == "FireBomb" )
	{
		gc.audioHandler.Play ( this, "MolotovCocktailBreak" );
	}
	else
	{
		// The flags are tested in order. A wall break wins, then an unbroken steel hit, then the
		// plain explosion sound. Each group has its own Big, Huge and Ridiculous variants; other
		// types use the default clip.
		if ( initialBreak )
		{
			// A Normal blast that already played WallDestroy inside ExplosionHit plays nothing
			// further here.
			if ( explosionType == "Normal" && playedSound )
			{
			}
			else
			{
				// The glass variants need both a glass wall hit and audioHandler.newCraig to be
				// set. Otherwise the plain wall-break clips play.
				if ( initialHitGlass && gc.audioHandler.newCraig )
				{
					if ( explosionType == "Big" )
					{
						gc.audioHandler.Play( this, "ExplodeBreakWallGlassBig" );
					}
					else if ( explosionType == "Huge" )
					{
						gc.audioHandler.Play( this, "ExplodeBreakWallGlassHuge" );
					}
					else if ( explosionType == "Ridiculous" )
					{
						gc.audioHandler.Play( this, "ExplodeBreakWallGlassRidiculous" );
					}
					else
					{
						gc.audioHandler.Play( this, "ExplodeBreakWallGlass" );			
					}
				}
				else
				{
					if ( explosionType == "Big" )
					{
						gc.audioHandler.Play( this, "ExplodeBreakWallBig" );
					}
					else if ( explosionType == "Huge" )
					{
						gc.audioHandler.Play( this, "ExplodeBreakWallHuge" );
					}
					else if ( explosionType == "Ridiculous" )
					{
						gc.audioHandler.Play( this, "ExplodeBreakWallRidiculous" );
					}
					else
					{
						gc.audioHandler.Play( this, "ExplodeBreakWall" );			
					}
				}
			}
		}
		else if ( initialHitSteel && !initialBreak && !destroySteel )
		{
			if ( explosionType == "Big" )
			{
				gc.audioHandler.Play( this, "ExplodeHitSteelBig" );
			}
			else if ( explosionType == "Huge" )
			{
				gc.audioHandler.Play( this, "ExplodeHitSteelHuge" );
			}
			else if ( explosionType == "Ridiculous" )
			{
				gc.audioHandler.Play( this, "ExplodeHitSteelRidiculous" );
			}
			else
			{
				gc.audioHandler.Play( this, "ExplodeHitSteel" );			
			}
		}
		else if ( !initialBreak )
		{
			if ( explosionType == "Big" )
			{
				gc.audioHandler.Play ( this, "ExplodeBig" );
			}
			else if ( explosionType == "Huge" )
			{
				gc.audioHandler.Play ( this, "ExplodeHuge" );
			}
			else if ( explosionType == "Ridiculous" )
			{
				gc.audioHandler.Play ( this, "ExplodeRidiculous" );
			}
			else
			{
				gc.audioHandler.Play ( this, "Explode" );
			}
		}
	}

	playedSound = true;
}

/// <summary>
/// The 0.1 second delay lets a wall or object hit call SpawnNoiseIfNotSpawned first. Either way,
/// only one noise results.
/// </summary>
public IEnumerator SpawnNoiseLate()
{
	yield return new WaitForSeconds( 0.1f );
	SpawnNoiseIfNotSpawned();
}

/// <summary>
/// Spreads a FireBomb's flames on the server one frame after the blast. It checks the centre and
/// its eight neighbours, 0.64 units apart, and keeps the cells that are visible from the centre and
/// free of blocking colliders. It then lights a random subset of those cells.
/// </summary>
public IEnumerator SpawnFiresLate()
{
	yield return null;
	
	List<Vector2> lookPositions = new List<Vector2>();

	List<Vector2> potentialPositions = new List<Vector2>();
	
	lookPositions.Add( new Vector2( tr.position.x, tr.position.y ) );

	lookPositions.Add( new Vector2( tr.position.x + 0.64f, tr.position.y ) );
	lookPositions.Add( new Vector2( tr.position.x + 0.64f, tr.position.y + 0.64f ) );
	lookPositions.Add( new Vector2( tr.position.x, tr.position.y + 0.64f ) );
	lookPositions.Add( new Vector2( tr.position.x - 0.64f, tr.position.y + 0.64f ) );
	lookPositions.Add( new Vector2( tr.position.x - 0.64f, tr.position.y ) );
	lookPositions.Add( new Vector2( tr.position.x - 0.64f, tr.position.y - 0.64f ) );
	lookPositions.Add( new Vector2( tr.position.x, tr.position.y - 0.64f ) );
	lookPositions.Add( new Vector2( tr.position.x + 0.64f, tr.position.y - 0.64f ) );
	
	// The buffer holds at most 10 colliders per point, so any further overlaps at one position are
	// not examined.
	Collider2D[] fidMe = new Collider2D[10];

	for ( int i = 0; i < lookPositions.Count; i++ )
	{
		if ( HasLOSExplosion( lookPositions[i] ) )
		{
			int num = Physics2D.OverlapPointNonAlloc( lookPositions[i], fidMe );

			bool goodMove = true;
		
			for ( int j = 0; j < num; j++ )
			{
				Collider2D cd = fidMe[j];

				// A cell is rejected if it already has fire, a real object, a hole, a conveyor
				// belt or water. A wall rejects it too, unless that tile's wall material is wood.
				if ( cd.CompareTag( "Fire" ) || cd.CompareTag( "ObjectReal" ) || cd.CompareTag( "ObjectRealSprite" ) || cd.CompareTag( "Hole" ) || cd.CompareTag( "ConveyorBelt" ) || cd.CompareTag( "Water" ) )
				{
					goodMove = false;
					break;
				}
				else if ( cd.CompareTag( "Wall" ) )
				{
					if ( gc.tileInfo.GetTileData( cd.transform.position ).wallMaterial != wallMaterialType.Wood )
					{
						goodMove = false;
						break;
					}
				}
			}

			if ( goodMove )
			{
				potentialPositions.Add( lookPositions[i] );
			}
		}
	}

	// An in-place Fisher–Yates shuffle, so the first num2 entries form a random pick of the
	// candidates.
	for ( int i = 0; i < potentialPositions.Count; i++ )
	{
		Vector2 temp = potentialPositions[i];
		int randomIndex = UnityEngine.Random.Range(i, potentialPositions.Count);
		potentialPositions[i] = potentialPositions[randomIndex];
		potentialPositions[randomIndex] = temp;
	}

	int num2 = 0;

	// With fewer than 5 candidates every one is lit. Otherwise the count comes from Random.Range
	// with an exclusive upper bound. For example, 9 candidates give 4 to 8 fires, and exactly 5
	// candidates give 4.
	if ( potentialPositions.Count < 5 )
	{
		num2 = potentialPositions.Count;
	}
	else
	{
		num2 = UnityEngine.Random.Range( 4, potentialPositions.Count );
	}

	for ( int i = 0; i < num2; i++ )
	{
		// An exception from one SpawnFire call is swallowed, so the remaining positions are still
		// tried.
		try
		{
			gc.spawnerMain.SpawnFire( this, potentialPositions[i] );
		}
		catch
		{
		}
	}
}

/// <summary>
/// Both enter and stay callbacks forward to ExplosionHit. objectList and canHit limit the effect to
/// one hit per target within the first 0.2 seconds.
/// </summary>
void OnTriggerEnter2D( Collider2D other )
{
	ExplosionHit( other.gameObject, false );
}

void OnTriggerStay2D( Collider2D other )
{
	ExplosionHit( other.gameObject, false );
}

public bool HasLOSExplosion ( GameObject otherGameObject )
{
	return HasLOSExplosion( otherGameObject.transform.position );
}

/// <summary>
/// Returns whether the blast reaches a point. EMP always does. Otherwise a ray of length 13.44 is
/// cast from the helper toward the point, the closest blocker along it is found, and the point
/// counts as reached only if it is nearer than that blocker.
/// </summary>
public bool HasLOSExplosion ( Vector3 myPosition )
{
	if ( explosionType == "EMP" )
	{
		return true;
	}

	Vector2 vectorToOther = (Vector2)( myPosition - explosionHelperTr.position );
	float angleToOther = Vector2.Angle( vectorToOther, explosionHelperTr.right );

	RaycastHit2D[] hits;
	if ( damage > 0 )
	{
		hits = Physics2D.RaycastAll( explosionHelperTr.position, vectorToOther.normalized, 13.44f, myLayerMask );
	}
	else
	{
		hits = Physics2D.RaycastAll( explosionHelperTr.position, vectorToOther.normalized, 13.44f, myLayerMaskOther );		
	}

	// Starts far beyond the ray length, so with no blocker any point passes the final test.
	float closestWallDistance = 1000000f;

	for ( int i = 0; i < hits.Length; i++ )
	{
		RaycastHit2D target = hits[i];
		
		bool destroySteelCheck = false;

		// When destroySteel is set, steel-named colliders are excluded from blocking.
		if ( destroySteel )
		{
			if ( target.collider.name.Contains( "Steel" ) )
			{
				destroySteelCheck = true;
			}
		}

		if ( target.collider.CompareTag( "Wall" ) )
		{
			// Steel walls that cannot be broken block the ray. With zero damage, every wall
			// blocks, so non-damaging blasts do not pass through walls.
			if ( ( target.collider.name.Contains( "Steel" ) && !destroySteelCheck ) || damage == 0 )
			{
				if ( Vector2.Distance( explosionHelperTr.position, target.collider.transform.position ) < closestWallDistance )
				{
					closestWallDistance = Vector2.Distance( explosionHelperTr.position, target.collider.transform.position );
				}
			}
		}

		if ( target.collider.CompareTag( "ObjectReal" ) )
		{
			//What real object is it, does the real object block bombs/rockets?
			ObjectReal tempReal = target.collider.GetComponent<ObjectReal>();

			bool realObjectBlocksExplosions = false;

			// A window blocks only until it has been hit once.
			if ( tempReal.objectName == "Window" )
			{
				if ( !( (Window)tempReal ).hitWindowOnce )
				{
					realObjectBlocksExplosions = true;
				}
			}

			if ( tempReal.objectName == "Door" )
			{
				// A hard door blocks every type except EMP, PowerSap, Stomp, Big, Huge and
				// Ridiculous, and it never blocks once destroySteel is set. Lockdown walls always
				// block.
				if ( ( (Door)tempReal ).doorType == "Hard" && explosionType != "EMP" && explosionType != "PowerSap" && explosionType != "Stomp" && explosionType != "Big" && explosionType != "Huge" && explosionType != "Ridiculous" && !destroySteel )
				{
					realObjectBlocksExplosions = true;
				}
				else
				{
					realObjectBlocksExplosions = false;
				}
			}

			if ( tempReal.objectName == "LockdownWall" )
			{
				realObjectBlocksExplosions = true;
			}

			// The comparison uses the collider's centre distance, but the value stored is the ray
			// hit distance.
			if ( realObjectBlocksExplosions )
			{
				if ( Vector2.Distance( explosionHelperTr.position, target.collider.transform.position ) < closestWallDistance )
				{
					closestWallDistance = target.distance;
				}
			}
		}
	} 

	// For example, a target 2 units away behind a blocking steel wall whose centre is 1.5 units
	// away is not reached. With the wall at 3 units, the target is reached.
	if ( Vector2.Distance( myPosition, explosionHelperTr.position ) < closestWallDistance )
	{
		return true;
	}

	return false;
}

/// <summary>
/// Flashes the hit sprite without applying any effect. It is used when another machine is expected
/// to resolve the hit. Objects flash only if their damage accumulates; agent sprites always flash.
/// </summary>
public void FakeHit( GameObject hitObject )
{
	if ( hitObject.CompareTag( "ObjectRealSprite" ) )
	{
		ObjectReal myReal = null;

		if ( hitObject.name.Contains( "ExtraSprite" ) )
		{
			myReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
		}
		else
		{
			myReal = hitObject.GetComponent<ObjectSprite>().objectReal;
		}

		if ( myReal.damageAccumulates )
		{
			hitObject.GetComponent<ObjectSprite>().Flash();
		}
	}
	else if ( hitObject.CompareTag( "AgentSprite" ) )
	{
		hitObject.GetComponent<ObjectSprite>().Flash();
	}
}

/// <summary>
/// The single entry point for every target. It normalises agent colliders to their sprite object
/// and records the target in objectList. It then filters by network role, with remote-owned cases
/// ending in FakeHit, and dispatches on tag to object, item, agent, fire or wall handling.
/// fromClient marks a hit relayed from a client; in that case knockback is not applied here.
/// </summary>
public void ExplosionHit( GameObject hitObject, bool fromClient )
{
	if ( hitObject.CompareTag( "AgentSprite" ) )
	{
		try
		{
			// Maps an agent collider to the sprite object, so dedupe and the later tag checks work
			// on one object per agent. If the component lookup throws, it falls back to the first
			// child under AgentHitboxColliders.
			hitObject = hitObject.GetComponent<AgentColliderBox>().objectSprite.go;
		}
		catch
		{
			hitObject = hitObject.transform.Find("AgentHitboxColliders").transform.GetChild(0).GetComponent<AgentColliderBox>().objectSprite.go;
		}
	}

	// Dedupe happens before any early return. A target that was only faked or skipped is therefore
	// never reconsidered by this explosion.
	if ( !objectList.Contains( hitObject ) && canHit > 0 )
	{
		objectList.Add( hitObject );

		bool someoneIgnoresCheck = false;

		if ( gc.multiplayerMode )
		{
			// A client resolving a spawn-on-clients explosion applies it only to its own local
			// player agent and ignores everything else.
			if ( !gc.serverPlayer && mustSpawnOnClients )
			{
				bool doHit = false;

				if ( hitObject.CompareTag( "AgentSprite" ) && hitObject.GetComponent<ObjectSprite>().agent.localPlayer )
				{
					doHit = true;
				}

				if ( doHit == false )
				{
					return;
				}
			}

			if ( agent != null )
			{
				if ( hitObject.CompareTag( "AgentSprite" ) )
				{
					Agent hitAgent = hitObject.GetComponent<ObjectSprite>().agent;

					// When a remote player's blast hits the server's own local player, this flag
					// lets the server apply the hit itself.
					if ( gc.serverPlayer && !agent.localPlayer && agent.isPlayer != 0 && hitAgent.localPlayer )
					{
						someoneIgnoresCheck = true;
					}
				}

				// When the server handles a remote player's blast that did not come from a client,
				// it only records the wall flags for sound and flashes the target.
				if ( gc.serverPlayer && !agent.localPlayer && agent.isPlayer != 0 && !fromClient && !mustHitOnServer && !someoneIgnoresCheck && !mustSpawnOnClients ) //The server is spawning an explosion controlled by someone else
				{
					if ( hitObject.CompareTag( "Wall" ) )
					{
						if ( hitObject.name.Contains( "Steel" ) && !destroySteel )
						{
							initialHitSteel = true;
						}
						else if ( hitObject.name.Contains( "Glass" ) )
						{
							initialHitGlass = true;
						}
						else
						{
							bool hasLos = HasLOSExplosion( hitObject );

							if ( !( hitObject.name.Contains( "Steel" ) && !destroySteel ) && hasLos )
							{
								initialBreak = true;
							}
						}
					}

					FakeHit( hitObject );
					return;
				}
			}
		}

		if ( hitObject.CompareTag( "ObjectRealSprite" ) )
		{
			ObjectReal myReal = null;

			// Extra sprites sit two levels below their ObjectReal, so they are resolved through
			// the grandparent transform.
			if ( hitObject.name.Contains( "ExtraSprite" ) )
			{
				myReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
			}
			else
			{
				myReal = hitObject.GetComponent<ObjectSprite>().objectReal;
			}

			// A client flashes objects hit by a remote agent's blast, unless the blast must be
			// resolved on the server.
			if ( agent != null && !gc.serverPlayer && !agent.localPlayer && !mustHitOnServer )
			{
				FakeHit( hitObject );
				return;
			}

			// PowerSap and Stomp reach objects without line of sight.
			if ( HasLOSExplosion( myReal.go ) || explosionType == "PowerSap" || explosionType == "Stomp" )
			{
				if ( damage > 0 )
				{
					if ( !myReal.notRealObject )
					{
						myReal.damagerExplosion = this;
						int oldDamage = damage;
						// Breaking blasts hit objects with 200 damage. The original value is
						// restored right after, so later targets still take normal damage.
						if ( destroySteel )
						{
							damage = 200;
						}

						myReal.Damage( this, fromClient );
						damage = oldDamage;
						SpawnNoiseIfNotSpawned();

						if ( agent != null && gc.serverPlayer && !noOwnCheck )
						{
							gc.OwnCheck( agent, hitObject, "Explosion", 0 );
						}
					}
				}
				else if ( explosionType == "EMP" )
				{
					// An EMP disarms and opens doors that carry a detonator. It also disables any
					// functional electronic object and credits this agent.
					if ( myReal.objectName == "Door" )
					{
						Door tempDoor = (Door)myReal;

						if ( tempDoor.hasDetonator )
						{
							gc.audioHandler.Play ( myReal, "Hack" );
							tempDoor.Disarm();
							tempDoor.OpenDoor( agent );
						}
					}

					if ( myReal.electronic && myReal.functional )
					{
						gc.audioHandler.Play ( myReal, "Hack" );
						gc.spawnerMain.SpawnParticleEffect( "Hack", myReal.tr.position );
						myReal.lastHitByAgent = agent;
						myReal.MakeNonFunctional( agent );
					}
				}
				else if ( explosionType == "PowerSap" )
				{
					// PowerSap does the EMP work on objects as well. A client asks the server to
					// disable electronics rather than doing it locally. Draining a detonator door
					// or a robot-charging object recharges the agent once per blast.
					bool rechargeIt = false;

					if ( myReal.objectName == "Door" )
					{
						Door sapDoor = (Door)myReal;

						if ( sapDoor.hasDetonator )
						{
							gc.audioHandler.Play ( myReal, "Hack" );
							sapDoor.Disarm();
							sapDoor.OpenDoor( agent );
							rechargeIt = true;
						}
					}

					if ( myReal.electronic && myReal.functional )
					{
						gc.audioHandler.Play ( myReal, "Hack" );
						gc.spawnerMain.SpawnParticleEffect( "Hack", myReal.tr.position );

						if ( gc.serverPlayer )
						{
							myReal.lastHitByAgent = agent;
							myReal.MakeNonFunctional( agent );
						}
						else
						{
							agent.objectMult.CallCmdMakeNonFunctional( myReal.objectNetID );
						}

						if ( myReal.canChargeRobot )
						{
							rechargeIt = true;
						}
					}

					if ( rechargeIt && !hasRecharged )
					{
						hasRecharged = true;
						gc.spawnerMain.SpawnNoise( hitObject.transform.position, 1, null, null, agent );

						if ( !noOwnCheck )
						{
							gc.OwnCheck( agent, hitObject, "Explosion", 0 );
						}

						agent.statusEffects.RechargeRechargeable();
					}					
				}
				else if ( explosionType == "FireBomb" )
				{
					// The burning test is made only when objectMultObject exists. Fireproof or
					// already burning objects are not set alight.
					bool onFire = false;

					if ( myReal.objectMultObject != null )
					{
						if ( myReal.ora.onFire )
						{
							onFire = true;
						}
					}

					if ( !myReal.fireProof && !onFire )
					{
						gc.spawnerMain.SpawnFire( this, myReal.gameObject );
					}
				}
				else if ( explosionType == "Water" )
				{
					if ( myReal.canStartFireInObject )
					{
						myReal.StopFireInObject( agent );
					}
				}

				// A client resolving its own local player's blast reports each object hit to the
				// server by network id.
				if ( agent != null && ( !gc.serverPlayer && agent.localPlayer ) )
				{
					agent.objectMult.CallCmdExplosionHitObject( myReal.objectNetID, explosionNetID );
				}
			}
		}
		else if ( hitObject.CompareTag( "ItemImage" ) )
		{
			Item myItem = hitObject.GetComponent<ObjectSprite>().item;

			if ( agent != null && ( !gc.serverPlayer && !agent.localPlayer ) && !mustHitOnServer )
			{
				FakeHit( hitObject );
				return;
			}

			if ( myItem != null )
			{
				if ( HasLOSExplosion( myItem.go ) && !myItem.justSpilled )
				{
					if ( damage > 0 )
					{
						// An item whose containerExplosion is this blast takes no damage, but it
						// is still knocked back with force 300 when the hit did not come from a
						// client.
						if ( myItem.containerExplosion != this )
						{			
							myItem.Damage( this, fromClient );
						}

						if ( !fromClient )
						{
							myItem.movement.KnockBack( this.gameObject, 300, this );	
						}

						if ( myItem.justSpilled )
						{
							myItem.justSpilled = false;
						}

						if ( agent != null )
						{
							if ( myItem.startingOwner != 0 && gc.serverPlayer && !noOwnCheck )
							{
								gc.OwnCheck( agent, hitObject, "Explosion", 0 );
							}

							myItem.thrower = agent;
						}
					}
					
					// A client computes a knockback target for the server. The item is briefly
					// turned to face the explosion, and its helper at local x = -10 gives a point
					// 10 units beyond the item, directly away from the blast. The rotation is then
					// restored and the point is sent with force 300.
					if ( agent != null && ( !gc.serverPlayer && agent.localPlayer ) )
					{
						agent.objectMultPlayfield.TempDisableNetworkTransform( myItem );

						Quaternion oldQua = myItem.tr.rotation;

						Vector3 diff = tr.position - myItem.tr.position;
						diff.Normalize();
						float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
						myItem.tr.rotation = Quaternion.Euler(0f, 0f, rot_z);

						myItem.itemHelperTr.localRotation = Quaternion.identity;
						myItem.itemHelperTr.localPosition = Vector3.zero;
						myItem.itemHelperTr.localPosition = new Vector3( -10, 0, 0 );

						Vector3 checkPos = myItem.itemHelperTr.position;

						myItem.itemHelperTr.localPosition = Vector3.zero;
						myItem.tr.rotation = oldQua;

						if ( damage > 0 )
						{
							agent.objectMult.CallCmdExplosionHitObject2( myItem.objectNetID, explosionNetID, checkPos, 300, myItem.tr.position, myItem.rb.velocity );
						}
					}
				}
			}
		}
		else if ( hitObject.CompareTag( "AgentSprite" ) )
		{
			Agent otherAgent = hitObject.GetComponent<ObjectSprite>().agent;

			// In the tutorial, blasts blamed on a Television do nothing to agents.
			if ( gc.levelType == "Tutorial" && realSource != null )
			{
				if ( realSource.objectName == "Television" )
				{
					//The Television isn't needing to go crazy
					return;
				}
			}

			if ( gc.serverPlayer && agent == null && otherAgent.isPlayer > 0 && !otherAgent.localPlayer && !mustHitOnServer && !someoneIgnoresCheck ) //The server is spawning an explosion not controlled by anyone
			{
				FakeHit( hitObject );
				return;
			}

			if ( gc.multiplayerMode && agent != null )
			{
				if ( !mustHitOnServer && !someoneIgnoresCheck )
				{
					if ( gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer && otherAgent.isPlayer > 0 && !otherAgent.localPlayer ) //The server is spawning an explosion controlled by someone else
					{
						FakeHit( hitObject );
						return;
					}
					else if ( gc.serverPlayer && agent.localPlayer && otherAgent.isPlayer > 0 && !otherAgent.localPlayer ) //The server is spawning its own explosion, but this is other players owned
					{
						FakeHit( hitObject );
						return;
					}
					else if ( gc.serverPlayer && agent.isPlayer == 0 && otherAgent.isPlayer > 0 && !otherAgent.localPlayer ) //The server is spawning its own explosion, but this is other players owned
					{
						FakeHit( hitObject );
						return;
					}
					else if ( !gc.serverPlayer && agent.isPlayer == 0 && !otherAgent.localPlayer ) //The client is spawning an explosion, but this isnt the local or npc
					{
						FakeHit( hitObject );
						return;
					}
					else if ( !gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer && !otherAgent.localPlayer ) //The client is spawning an explosion controlled by someone else
					{
						FakeHit( hitObject );
						return;
					}
					else if ( !gc.serverPlayer && agent.localPlayer && otherAgent.isPlayer != 0 && !otherAgent.localPlayer ) //The client is spawning an explosion, but this is other players owned
					{
						FakeHit( hitObject );
						return;
					}
				}

				if ( !gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer && otherAgent.isPlayer != 0 && !otherAgent.localPlayer ) //The client is spawning an explosion controlled by someone else
				{
					FakeHit( hitObject );
					return;
				}
			}

			// A mind-controlled agent's blast spares its controller when the controller has
			// ExplosionsDontDamageCauser.
			bool hitMCed = false;

			if ( agent != null )
			{
				if ( agent.oma.mindControlled && agent.mindControlAgent == otherAgent )
				{
					if ( otherAgent.statusEffects.hasTrait( "ExplosionsDontDamageCauser" ) )
					{
						hitMCed = true;
					}
				}
			}

			if ( ( HasLOSExplosion( otherAgent.go ) || explosionType == "Stomp" ) && !otherAgent.ghost && !gc.cinematic )
			{
				// Immunity for the causer or its controller applies only to Normal, Big, Huge and
				// Ridiculous. Every other type still reaches its own branch when it hits them.
				if ( !( ( agent == otherAgent && agent.statusEffects.hasTrait( "ExplosionsDontDamageCauser" ) ) || hitMCed ) || ( explosionType != "Normal" && explosionType != "Big" && explosionType != "Huge" && explosionType != "Ridiculous" ) )
				{
					if ( damage > 0 && ( explosionType == "Normal" || explosionType == "Big" || explosionType == "Huge" || explosionType == "Ridiculous" ) )
					{
						otherAgent.Damage( this, fromClient );

						// A stored rocket direction replaces the radial knockback once, then is
						// cleared. Knockback is skipped for hits relayed from clients.
						if ( otherAgent.hitByRocket == Vector3.zero )
						{
							if ( !fromClient )
							{
								otherAgent.movement.KnockBack( this.gameObject, 150, this );	
							}
						}
						else
						{
							if ( !fromClient )
							{
								otherAgent.movement.KnockBackRocket( otherAgent.hitByRocket, 150, this );	
							}

							otherAgent.hitByRocket = Vector3.zero;
						}
					}
					else if ( explosionType == "Dizzy" )
					{
						// Agents resisting gas are unaffected. When the causer is invisible, the
						// effect is added without a visible source.
						if ( !otherAgent.statusEffects.hasStatusEffect( "ResistGas" ) )
						{
							if ( !agent.invisible )
							{
								otherAgent.statusEffects.AddStatusEffect( "Dizzy", agent, agent );
							}
							else
							{
								otherAgent.statusEffects.AddStatusEffect( "Dizzy", null, agent );
							}
						}
					}
					else if ( explosionType == "Warp" )
					{
						if ( !otherAgent.dead )
						{
							// A non-player target that can see the visible causer within its sight
							// range becomes hateful if it was neutral, friendly or annoyed.
							if ( otherAgent.isPlayer == 0 )
							{
								relStatus myRel = otherAgent.relationships.GetRelCode( agent );

								if ( myRel == relStatus.Neutral || myRel == relStatus.Friendly || myRel == relStatus.Annoyed )
								{
									if ( otherAgent.movement.HasLOSAgent( agent ) && Vector2.Distance( agent.tr.position, otherAgent.tr.position ) <= otherAgent.LOSRange / agent.hardToSeeFromDistance && !agent.invisible )
									{
										otherAgent.relationships.SetRel( agent, "Hateful" );
										otherAgent.relationships.AddRelHate( agent, 5 );
									}
								}
							}

							Vector3 warpPosition = Vector3.zero;
							int randomLocationChecks = 0;

							// Up to 10 random locations are tried, stopping at the first one at
							// least 20 units from the causer. If all fail, the last one tried is
							// used.
							do
							{
								warpPosition = (Vector3)gc.tileInfo.FindRandLocation( otherAgent, false, true );
								randomLocationChecks++;
							} while ( Vector2.Distance( warpPosition, agent.tr.position ) < 20 && randomLocationChecks < 10 );

							if ( warpPosition == Vector3.zero ) //Failure
							{					
								warpPosition = otherAgent.tr.position;
							}

							if ( warpPosition == Vector3.zero )
							{
								randomLocationChecks = 0;
								
								do
								{
									warpPosition = (Vector3)gc.tileInfo.FindRandLocation( agent, false, true );
									randomLocationChecks++;
								} while ( Vector2.Distance( warpPosition, agent.tr.position ) < 10 && randomLocationChecks < 10 );
								
								if ( warpPosition == Vector3.zero ) //Failure
								{
									randomLocationChecks = 0;
									
									do
									{
										warpPosition = (Vector3)gc.tileInfo.FindRandLocation( agent, false, true );
										randomLocationChecks++;
									} while (  randomLocationChecks < 10 );
								}
							}

							otherAgent.SetRunBackToPosition( true );

							// A prisoner is released from the door of its prison in its starting
							// chunk before being teleported.
							if ( otherAgent.prisoner != 0 && otherAgent.startingChunk != 0 )
							{
								for ( int i = 0; i < gc.objectRealList.Count; i++ )
								{
									ObjectReal tempReal = gc.objectRealList[i];
									if ( tempReal.startingChunk == otherAgent.startingChunk && tempReal.prisonObject == otherAgent.prisoner && tempReal.objectName == "Door" )
									{
										tempReal.GetComponent<Door>().FreeAgentNoOpen( otherAgent, agent );
										break;
									}
								}
							}

							otherAgent.Teleport( warpPosition );

							// Sets the local player's camera fastLerpTime to 1 before the warp
							// sound plays.
							if ( otherAgent.isPlayer != 0 && otherAgent.localPlayer )
							{
								otherAgent.agentCamera.fastLerpTime = 1;
							}

							gc.audioHandler.Play ( otherAgent, "SpawnOnClients" );
						}
					}
					else if ( explosionType == "Water" )
					{
					}
					else if ( explosionType == "Slime" )
					{
						otherAgent.statusEffects.AddStatusEffect( "Poisoned", agent, agent );
					}
					else if ( explosionType == "EMP" )
					{
						// Killer robots are paralyzed and take 100 damage; cop bots and electronic
						// agents take 30. damage is set only for the Damage call and returned to
						// 0.
						if ( otherAgent.killerRobot || otherAgent.copBot || otherAgent.electronic )
						{
							if ( otherAgent.killerRobot )
							{
								otherAgent.statusEffects.AddStatusEffect( "Paralyzed", true, true );
							}

							if ( otherAgent.killerRobot )
							{
								damage = 100;
							}
							else
							{
								damage = 30;
							}
							otherAgent.Damage( this, fromClient );
							damage = 0;
						}
						else
						{
							// On the server, an EMP frees an enslaved target. The target turns
							// loyal to the causer unless already aligned. Owners who see the
							// causer turn hateful toward it, and every owner targets the freed
							// agent. The slave helmet is destroyed.
							if ( otherAgent.slaveOwners.Count > 0 )
							{
								if ( gc.serverPlayer )
								{
									if ( otherAgent != null && agent != null && otherAgent.relationships.GetRel( agent ) != "Aligned" && otherAgent.isPlayer == 0 )
									{
										otherAgent.relationships.SetRel( agent, "Loyal" );
									}

									foreach ( Agent slaveOwner in otherAgent.slaveOwners )
									{
										if ( slaveOwner.movement.HasLOSObjectNormal( agent ) )
										{
											slaveOwner.relationships.SetRel( agent, "Hateful" );
											slaveOwner.relationships.SetRelHate( agent, 5 );
										}

										slaveOwner.gc.spawnerMain.SpawnDanger( slaveOwner, "Targeted", "Huge", otherAgent );

										slaveOwner.relationships.SetRel( otherAgent, "Hateful" );
										slaveOwner.relationships.SetRelHate( otherAgent, 5 );

										otherAgent.relationships.SetRel( slaveOwner, "Neutral" );
									}

									otherAgent.agentInteractions.FreeSlave( otherAgent );

									for ( int i = 0; i < otherAgent.inventory.InvItemList.Count; i++ )
									{
										InvItem tempInv = otherAgent.inventory.InvItemList[i];

										if ( tempInv.invItemName == "SlaveHelmet" )
										{
											otherAgent.inventory.DestroyItem( tempInv );
											break;
										}
									}

									gc.audioHandler.Play ( otherAgent, "Hack" );
									gc.spawnerMain.SpawnParticleEffect( "Hack", otherAgent.tr.position );
								}
							}
						}
					}
					else if ( explosionType == "PowerSap" )
					{
						// Self-hits, relayed hits and dead targets are ignored. An enslaved target
						// is freed, by the server directly or by a client command, and that
						// recharges the agent unless both are players outside PvP. Other targets
						// take shock damage.
						if ( agent != otherAgent && !fromClient && !otherAgent.dead )
						{
							if ( otherAgent.slaveOwners.Count > 0 )
							{
								if ( gc.serverPlayer )
								{
									if ( otherAgent != null && agent != null && otherAgent.relationships.GetRel( agent ) != "Aligned" && otherAgent.isPlayer == 0 )
									{
										otherAgent.relationships.SetRel( agent, "Loyal" );
									}

									foreach ( Agent slaveOwner in otherAgent.slaveOwners )
									{
										if ( agent.agentInteractions.SlaveFreeHostile( slaveOwner, agent ) )
										{
											slaveOwner.relationships.SetRel( agent, "Hateful" );
											slaveOwner.relationships.SetRelHate( agent, 5 );
										}

										slaveOwner.gc.spawnerMain.SpawnDanger( slaveOwner, "Targeted", "Huge", otherAgent );

										slaveOwner.relationships.SetRel( otherAgent, "Hateful" );
										slaveOwner.relationships.SetRelHate( otherAgent, 5 );

										otherAgent.relationships.SetRel( slaveOwner, "Neutral" );
									}

									otherAgent.agentInteractions.FreeSlave( otherAgent );

									for ( int i = 0; i < otherAgent.inventory.InvItemList.Count; i++ )
									{
										InvItem tempInv1 = otherAgent.inventory.InvItemList[i];

										if ( tempInv1.invItemName == "SlaveHelmet" )
										{
											otherAgent.inventory.DestroyItem( tempInv1 );
											break;
										}
									}

									gc.audioHandler.Play ( otherAgent, "Hack" );
									gc.spawnerMain.SpawnParticleEffect( "Hack", otherAgent.tr.position );
								}
								else
								{
									if ( agent.isPlayer != 0 )
									{
										agent.objectMult.CallCmdFreeSlave( otherAgent.objectNetID );
									}
								}

								if ( agent.isPlayer == 0 || otherAgent.isPlayer == 0 || gc.pvp )
								{
									agent.statusEffects.RechargeRechargeable();
								}
							}
							else
							{
								if ( agent.DontHitAlignedCheck( otherAgent ) )
								{
									// Base damage is 200 under water, 15 on spilled water and 8
									// otherwise. Robots and electronic agents not under water take
									// 100 or 30 instead. The damage trait then triples anything
									// below 200: 8 becomes 24, 30 becomes 90 and 100 becomes 300.
									if ( otherAgent.underWater )
									{
										damage = 200; //Machines don't like getting water in them
									}
									else if ( otherAgent.curTileData.spillWater )
									{
										damage = 15; //More on the ground
									}
									else
									{
										damage = 8;
									}

									if ( otherAgent.killerRobot || otherAgent.copBot || otherAgent.electronic )
									{
										if ( damage != 200 )
										{
											if ( otherAgent.killerRobot )
											{
												otherAgent.statusEffects.AddStatusEffect( "Paralyzed", true, true );
											}

											if ( otherAgent.killerRobot )
											{
												damage = 100;
											}
											else
											{
												damage = 30;
											}

											if ( agent.isPlayer == 0 || otherAgent.isPlayer == 0 || gc.pvp )
											{
												agent.statusEffects.RechargeRechargeable();
											}
										}
									}

									if ( agent.statusEffects.hasTrait( "MoreDamagePowerSap" ) || ( agent.agentName == "RobotPlayer" && agent.oma.superSpecialAbility ) )
									{
										if ( damage != 200 )
										{
											damage = damage * 3;
										}
									}
									
									// Players hit each other only with PvP on. The knockback and
									// the 25 percent chance of Dizzy still apply at any damage
									// below 200.
									if ( agent.isPlayer == 0 || otherAgent.isPlayer == 0 || gc.pvp )
									{
										otherAgent.Damage( this, fromClient );
									}

									if ( damage != 200 )
									{
										if ( otherAgent.hitByRocket == Vector3.zero )
										{
											if ( !fromClient )
											{
												otherAgent.movement.KnockBack( this.gameObject, 150, this );	
											}
										}
										else
										{
											if ( !fromClient )
											{
												otherAgent.movement.KnockBackRocket( otherAgent.hitByRocket, 150, this );	
											}

											otherAgent.hitByRocket = Vector3.zero;
										}

										if ( gc.serverPlayer )
										{
											if ( gc.percentChance( 25 ) && !otherAgent.preventStatusEffects )
											{
												if ( !agent.invisible )
												{
													otherAgent.statusEffects.AddStatusEffect( "Dizzy", agent, agent );
												}
												else
												{
													otherAgent.statusEffects.AddStatusEffect( "Dizzy", null, agent );
												}
											}	
										}
										else
										{
											if ( gc.percentChance( 25 ) && !otherAgent.preventStatusEffects )
											{
												if ( !agent.invisible )
												{
													gc.playerAgent.objectMultAgent.CallCmdAddStatusEffectNPC( otherAgent.objectNetID, "Dizzy", agent.objectNetID );
												}
												else
												{
													gc.playerAgent.objectMultAgent.CallCmdAddStatusEffectNPC( otherAgent.objectNetID, "Dizzy", NetworkInstanceId.Invalid );
												}
											}	
										}
									}

									// Reset, so the per-target value never leaks into the next
									// hit.
									damage = 0;						
								}
							}
						}
					}
					else if ( explosionType == "Stomp" )
					{
						// Stomp ignores self, relayed hits, aligned agents and targets that are
						// jumping, under water or falling into a hole. It knocks the target back
						// and deals 10 damage only with StompDamagesAgents or the Bouncer super
						// ability. It always tries to add Dizzy.
						if ( agent != otherAgent && !fromClient && agent.DontHitAlignedCheck( otherAgent ) && !otherAgent.jumped && !otherAgent.underWater && !otherAgent.fellInHole )
						{
							damage = 0;

							if ( otherAgent.hitByRocket == Vector3.zero )
							{
								if ( !fromClient )
								{
									otherAgent.movement.KnockBack( this.gameObject, 150, this );	
								}
							}
							else
							{
								if ( !fromClient )
								{
									otherAgent.movement.KnockBackRocket( otherAgent.hitByRocket, 150, this );	
								}

								otherAgent.hitByRocket = Vector3.zero;
							}

							if ( agent.statusEffects.hasTrait( "StompDamagesAgents" ) || ( agent.agentName == "Bouncer" && agent.oma.superSpecialAbility ) )
							{
								damage = 10;

								if ( agent.isPlayer == 0 || otherAgent.isPlayer == 0 || gc.pvp )
								{
									otherAgent.Damage( this, fromClient );
								}
							}

							if ( gc.serverPlayer )
							{
								if ( !otherAgent.preventStatusEffects )
								{
									// The causer is credited only if it is visible and the target
									// can see it in any direction.
									if ( !agent.invisible && otherAgent.movement.HasLOSAgent360( agent ) )
									{
										otherAgent.statusEffects.AddStatusEffect( "Dizzy", agent, agent );
									}
									else
									{
										otherAgent.statusEffects.AddStatusEffect( "Dizzy", null, agent );
									}
								}
							}
							else
							{
								if ( !otherAgent.preventStatusEffects )
								{
									if ( !agent.invisible )
									{
										gc.playerAgent.objectMultAgent.CallCmdAddStatusEffectNPC( otherAgent.objectNetID, "Dizzy", agent.objectNetID );
									}
									else
									{
										gc.playerAgent.objectMultAgent.CallCmdAddStatusEffectNPC( otherAgent.objectNetID, "Dizzy", NetworkInstanceId.Invalid );
									}
								}	
							}
							
							damage = 0;
						}
					}
					else if ( explosionType == "MindControl" )
					{	
						// Mind control skips self, relayed hits and aligned agents. The success
						// sound plays once per blast.
						if ( agent != otherAgent && !fromClient && agent.DontHitAlignedCheck( otherAgent ) )
						{
							otherAgent.relationships.MindControl( agent );

							if ( !playedMindControlSuccess )
							{
								gc.audioHandler.Play ( this, "MindControlSuccess" );
								playedMindControlSuccess = true;
							}
						}
					}
					else if ( explosionType == "FireBomb" )
					{
						// On the server, a FireBomb burns dead, unburnt, still-present bodies.
						// Players are excluded in co-op and multiplayer, as are bodies set to
						// resurrect or guarded.
						if ( gc.serverPlayer && otherAgent.dead && !otherAgent.burnt && !otherAgent.disappeared )
						{
							if ( otherAgent.isPlayer <= 0 || ( !gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode ) )	
							{
								if ( !otherAgent.resurrect && !otherAgent.oma.bodyGuarded )
								{
									gc.spawnerMain.SpawnFire( otherAgent, otherAgent.go );
	
									otherAgent.statusEffects.ChangeHealth( 0f );
								}
							}
						}
					}

					if ( agent != null && !gc.serverPlayer && agent.localPlayer && otherAgent.isPlayer == 0 ) //The agent was hit by someone elses explosion, should hit if on localPlayer
					{
						agent.objectMultPlayfield.TempDisableNetworkTransform( otherAgent );

						if ( otherAgent.hitByRocket == Vector3.zero )
						{
							Quaternion oldQua = otherAgent.tr.rotation;

							Vector3 diff = tr.position - otherAgent.tr.position;
							diff.Normalize();
							float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
							otherAgent.tr.rotation = Quaternion.Euler(0f, 0f, rot_z);
							
							otherAgent.agentHelperTr.localRotation = Quaternion.identity;
							otherAgent.agentHelperTr.localPosition = Vector3.zero;
							otherAgent.agentHelperTr.localPosition = new Vector3( -10, 0, 0 );
							
							Vector3 checkPos = otherAgent.agentHelperTr.position;

							otherAgent.agentHelperTr.localPosition = Vector3.zero;
							otherAgent.tr.rotation = oldQua;
							
							agent.objectMult.CallCmdExplosionHitObject2( otherAgent.objectNetID, explosionNetID, checkPos, 150, otherAgent.tr.position, otherAgent.rb.velocity );
						}
						else
						{
							// With a rocket direction, the helper is rotated to that direction and
							// its local y = 10 point becomes the knockback target. The rotation is
							// restored afterward.
							Quaternion oldQua = explosionHelperTr.localRotation;
							
							explosionHelperTr.eulerAngles = otherAgent.hitByRocket;
							explosionHelperTr.localPosition = Vector3.zero;
							explosionHelperTr.localPosition = new Vector3( 0, 10, 0 );
							
							Vector3 checkPos = explosionHelperTr.position;

							explosionHelperTr.localPosition = Vector3.zero;
							explosionHelperTr.localRotation = oldQua;				
							
							agent.objectMult.CallCmdExplosionHitObject2( otherAgent.objectNetID, explosionNetID, checkPos, 150, otherAgent.tr.position, otherAgent.rb.velocity );
						}
					}
				}
			}
		}
		else if ( hitObject.CompareTag( "Fire" ) )
		{
			Fire myFire = hitObject.GetComponent<Fire>();

			if ( agent != null && ( !gc.serverPlayer && !agent.localPlayer ) && !mustHitOnServer )
			{
				FakeHit( hitObject );
				return;
			}

			if ( myFire != null )
			{
				// Only Water blasts with line of sight put out fires.
				if ( HasLOSExplosion( myFire.go ) && explosionType == "Water" )
				{
					myFire.DestroyMe();
				}
			}
		}
		else if ( hitObject.CompareTag( "Wall" ) )
		{
			// Wall flags are set before the ownership check, so sound selection works even when
			// the hit is only faked.
			bool hasLos = HasLOSExplosion( hitObject );

			if ( hitObject.name.Contains( "Steel" ) && !destroySteel )
			{
				initialHitSteel = true;

			}
			else if ( !( hitObject.name.Contains( "Steel" ) && !destroySteel ) && hasLos )
			{
				initialBreak = true;
				
				if ( hitObject.name.Contains( "Glass" ) )
				{
					initialHitGlass = true;
				}
			}

			if ( agent != null && ( !gc.serverPlayer && !agent.localPlayer && !mustHitOnServer ) )
			{
				FakeHit( hitObject );
				return;
			}

			if ( explosionType == "FireBomb" )
			{
				TileData checkTile = gc.tileInfo.GetTileData( hitObject.transform.position );

				// Wood-named walls catch fire from a FireBomb.
				if ( hitObject.name.Contains( "Wood" ) )
				{
					gc.spawnerMain.SpawnFire( this, hitObject );					
				}
			}

			// Only damaging blasts destroy walls. Unbreakable steel only marks a steel hit. Other
			// walls are destroyed when they have line of sight, crediting the agent, or the local
			// player for spawn-on-clients blasts.
			if ( damage > 0 )
			{
				if ( hitObject.name.Contains( "Steel" ) && !destroySteel )
				{
					initialHitSteel = true;
				}
				else
				{
					if ( !( hitObject.name.Contains( "Steel" ) && !destroySteel ) && hasLos )
					{
						initialBreak = true;

						if ( hitObject.name.Contains( "Glass" ) )
						{
							initialHitGlass = true;
						}

						Door.freerAgent = agent;

						if ( !mustSpawnOnClients )
						{
							tileInfo.DestroyWallTileAtPosition( hitObject.transform.position.x, hitObject.transform.position.y, true, agent );	
						}
						else
						{
							tileInfo.DestroyWallTileAtPosition( hitObject.transform.position.x, hitObject.transform.position.y, true, gc.playerAgent );	
						}

						if ( explosionType == "Normal" )
						{
							gc.audioHandler.Play ( this, "WallDestroy" );

							if ( hitObject.name.Contains( "Glass" ) )
							{
								gc.audioHandler.Play ( this, "WallDestroyGlass" );
							}

							playedSound = true;
						}

						// The destroyed wall moves to the TransparentFX layer, and its
						// GraphUpdateScene is applied so the A* pathfinding graph reflects the
						// removed wall.
						hitObject.layer = LayerMask.NameToLayer("TransparentFX");
						hitObject.GetComponent<Pathfinding.GraphUpdateScene>().Apply();

						gc.spawnerMain.SpawnNoise( hitObject.transform.position, 1, null, null, agent );

						SpawnNoiseIfNotSpawned();
						
						// Border walls give no destruction quest points.
						if ( !hitObject.name.Contains( "Border" ) )
						{
							gc.stats.AddDestructionQuestPoints();
						}

						if ( agent != null )
						{
							if ( !noOwnCheck )
							{
								gc.OwnCheck( agent, hitObject, "Explosion", 0 );
							}

							// A local player gains the Destruction stat directly. A remote player
							// gains it through an RPC only when the blast came from an item.
							if ( agent.isPlayer > 0 )
							{
								if ( agent.localPlayer )
								{
									gc.stats.AddToStat( agent, "Destruction", 1 );
								}
								else
								{
									if ( sourceObject != null )
									{
										if ( sourceObject.isItem )
										{
											agent.objectMult.CallRpcAddToStatInt( "Destruction", 1 );	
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
/// Sets the static exploTest flag for exactly one frame, then refreshes the A* graph in a square
/// around the centre. The square is 3.28 units wide by default, 4.64 for Big and 11.04 for Huge.
/// </summary>
IEnumerator Testt( string myExplosionType )
{
	exploTest = true;
	yield return null;
	exploTest = false;

	float offset = 3.28f;
	
	if ( myExplosionType == "Big" )
	{
		offset = 4.64f;
	}
	else if ( myExplosionType == "Huge" )
	{
		offset = 11.04f;
	}

	Bounds b = new Bounds( tr.position, new Vector3( offset, offset, 0f ) );
	AstarPath.active.UpdateGraphs( b );
}

/// <summary>
/// Ignites spilled oil around the centre. Normal scans 8 tiles each way, Big 12 and Huge 32. The
/// upper bound is exclusive, so Normal covers a 16 by 16 tile block, about 10.24 units square at
/// 0.64 units per tile. Only tiles that overlap the explosion are lit, and other types scan
/// nothing.
/// </summary>
public void TileHit()
{
	TileData centerTile = gc.tileInfo.GetTileData( tr.position );

	int offset = 0;
	
	if ( explosionType == "Normal" )
	{
		offset = 8;
	}
	else if ( explosionType == "Big" )
	{
		offset = 12;
	}
	else if ( explosionType == "Huge" )
	{
		offset = 32;
	}

	if ( offset > 0 )
	{
		for ( int x = centerTile.posX - offset; x < centerTile.posX + offset; x++ )
		{
			for ( int y = centerTile.posY - offset; y < centerTile.posY + offset; y++ )
			{
				if ( gc.tileInfo.IsOverlapping( new Vector2( x * 0.64f, y * 0.64f ), "Explosion" ) )
				{
					gc.tileInfo.FireSpreadOil( gc.tileInfo.GetTileData( new Vector3( x * 0.64f, y * 0.64f, 0f ) ), agent );
				}
			}
		}
	}
}

/// <summary>
/// Removes the explosion 2 seconds after DoEnable.
/// </summary>
void Update()
{
	timeLeft -= Time.deltaTime;
	
	if ( timeLeft <= 0 )
	{
		DestroyMe ();
		return;
	}
}

/// <summary>
/// Closes the 0.2 second hit window, after which ExplosionHit ignores further contacts.
/// </summary>
void FixedUpdate()
{
	if ( canHit > 0 )
	{
		canHit -= Time.deltaTime;
	}
}

/// <summary>
/// Keeps z tied to y for draw ordering: z = -2 + y / 1000. For example, y = 10 gives z = -1.99.
/// </summary>
void LateUpdate()
{		
	Vector3 tempPosition = new Vector3( tr.position.x, tr.position.y, -2 + (tr.position.y*100/100000) );
	tr.position = tempPosition;
}

}
