/*
 * Resets an agent to a blank state and moves its state into and out of the per-chunk arrays of a
 * WorldDataAgent record, where each agent owns one slot given by elementPosition. RevertAllVars
 * first runs the PlayfieldObject reset, then clears hundreds of agent fields, then resets the
 * attached components and restores colliders, rigidbodies and sprite scales. CheckSaveWorldData
 * decides whether gc.saveLoadStreaming must be told about this agent. SaveWorldData then writes
 * name, death, health, position, five inventory slots and relationships into the slot.
 * LoadWorldData reads them back, and a coroutine refills the inventory once the inventory
 * component reports it has been created.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Rendering;

public partial class Agent : PlayfieldObject
{
	/// <summary>
	/// Puts the agent back to defaults in three stages: the base reset, then this class's fields,
	/// then the owned components and physics objects. Fields are reset before components, so
	/// component resets see an agent that already has no employer, opponent or targets. Collections
	/// are emptied with Clear rather than replaced, so every list must already exist before this
	/// runs, and anything holding a reference to one of them sees it emptied.
	/// </summary>
	public void RevertAllVars()
	{
		base.RevertAllVars();
		// Each guarded block writes the default only when the field differs from it. The end state
		// is the same as an unconditional assignment.
		if (playerUniqueID != "")
		{
			playerUniqueID = "";
		}
		if (playerUniqueIDLocal != "")
		{
			playerUniqueIDLocal = "";
		}
		if (playerUniqueNum != 0)
		{
			playerUniqueNum = 0;
		}
		if (syncAngle != 0)
		{
			syncAngle = 0;
		}
		if (previousRotation != Quaternion.identity)
		{
			previousRotation = Quaternion.identity;
		}
		if (previousWalking)
		{
			previousWalking = false;
		}
		if (influenceAngle != 0)
		{
			influenceAngle = 0;
		}
		if (previousInfluenceAngle != 0)
		{
			previousInfluenceAngle = 0;
		}
		if (hasSpecialInvDatabase)
		{
			hasSpecialInvDatabase = false;
		}
		// Health goes back to 100f rather than zero, while healthMax and currentHealth further
		// down go to 0.
		if (health != 100f)
		{
			health = 100f;
		}
		if (walking)
		{
			walking = false;
		}
		if (multWalking)
		{
			multWalking = false;
		}
		if (agentName != "")
		{
			agentName = "";
		}
		if (agentOriginalName != "")
		{
			agentOriginalName = "";
		}
		if (diedOnClient)
		{
			diedOnClient = false;
		}
		if (dead)
		{
			dead = false;
		}
		if (knockedOut)
		{
			knockedOut = false;
		}
		if (knockedOutLocal)
		{
			knockedOutLocal = false;
		}
		if (sleeping)
		{
			sleeping = false;
		}
		if (tripped)
		{
			tripped = false;
		}
		if (trippedLocal)
		{
			trippedLocal = false;
		}
		if (jumped)
		{
			jumped = false;
		}
		if (slippedOnBananaPeel)
		{
			slippedOnBananaPeel = false;
		}
		if (dancing)
		{
			dancing = false;
		}
		if (arrested)
		{
			arrested = false;
		}
		if (fellInHole)
		{
			fellInHole = false;
		}
		if (fellInHoleLocal)
		{
			fellInHoleLocal = false;
		}
		if (fellInHoleWhileDead)
		{
			fellInHoleWhileDead = false;
		}
		if (ghost)
		{
			ghost = false;
		}
		if (frozen)
		{
			frozen = false;
		}
		if (zombified)
		{
			zombified = false;
		}
		// Unlike its neighbours, this flag is cleared without checking its current value.
		customZombified = false;
		if (disappeared)
		{
			disappeared = false;
		}
		if (mostRecentGoal != "")
		{
			mostRecentGoal = "";
		}
		// The test compares against the enum's zero value. The write uses goalType.None, and
		// jobCode below follows the same pattern.
		if (mostRecentGoalCode != 0)
		{
			mostRecentGoalCode = goalType.None;
		}
		if (mostRecentGoalByte != 0)
		{
			mostRecentGoalByte = 0;
		}
		if (previousMostRecentGoalByte != 0)
		{
			previousMostRecentGoalByte = 0;
		}
		if (job != "")
		{
			job = "";
		}
		if (jobCode != 0)
		{
			jobCode = jobType.None;
		}
		if (prisoner != 0)
		{
			prisoner = 0;
		}
		if (dismissed)
		{
			dismissed = false;
		}
		if (playerColor != 0)
		{
			playerColor = 0;
		}
		// NetworkInstanceId.Invalid is the empty value for this UNet id, not 0.
		if (assignedObjectRealID != NetworkInstanceId.Invalid)
		{
			assignedObjectRealID = NetworkInstanceId.Invalid;
		}
		if (preventsMindControl)
		{
			preventsMindControl = false;
		}
		if (preventStatusEffects)
		{
			preventStatusEffects = false;
		}
		if (isOperating)
		{
			isOperating = false;
		}
		if (currentHealth != 0)
		{
			currentHealth = 0;
		}
		if (multExitedLevel)
		{
			multExitedLevel = false;
		}
		if (multNextCharacter != "")
		{
			multNextCharacter = "";
		}
		if (clientPing != 0)
		{
			clientPing = 0;
		}
		// From here on every field is assigned unconditionally, whatever it currently holds.
		streamingModified = false;
		agentRealName = "";
		agentActive = false;
		npcFromPreviousLevel = 0;
		playerDir = "";
		previousPlayerDir = "";
		startingDir = "";
		firstName = "";
		lastName = "";
		gender = "";
		healthMax = 0f;
		enduranceStatMod = 0;
		speedMax = 0;
		speedStatMod = 0;
		specialWalkSpeed = 0;
		// Several stats restart at non-zero values rather than 0: strength and strengthMax at 20,
		// critChance at 2, and the line-of-sight and hearing ranges at their float defaults.
		strength = 20;
		strengthMax = 20;
		strengthStatMod = 0;
		accuracyStatMod = 0;
		critChance = 2;
		specialAbility = "";
		LOSRange = 13.44f;
		LOSCone = 96f;
		hearingRange = 100f;
		modMeleeSkill = 0;
		modGunSkill = 0;
		// modLeashes restarts at 99 while the other skill modifiers restart at 0.
		modLeashes = 99;
		modVigilant = 0;
		modToughness = 0;
		tiredness = 0;
		moneyTier = 1;
		weapon = "";
		weaponType = "";
		armor = "";
		finalDestX = 0;
		finalDestY = 0;
		teleportQuestNum = 0;
		teleportFailTries = 0;
		teleportToOptionalQuest = false;
		finalDestPosition = Vector3.zero;
		previousFinalDestPosition = Vector3.zero;
		finalDestObject = null;
		hasFinalDestPosition = false;
		hasFinalDestObject = false;
		newTargetPosition = false;
		blockedByDoor = null;
		isBlockedByDoor = false;
		blockedByDoorTime = 0f;
		assignedPos = Vector3.zero;
		assignedAgent = null;
		assignedObject = null;
		interest = null;
		patrolPointInterest = null;
		chosenBed = null;
		chosenChair = null;
		chosenBarStool = null;
		// Set to -1 rather than 0, so it differs from the first patrol index while
		// totalPatrolPoints is 0.
		curPatrolPoint = -1;
		totalPatrolPoints = 0;
		weaponUID = 0;
		armorUID = 0;
		weaponInvSlot = 0;
		invisible = false;
		enraged = false;
		outOfControl = false;
		clientOutOfControl = false;
		suicided = false;
		justDied = false;
		justDied2 = false;
		sleepKnockedOut = false;
		resurrect = false;
		quickResurrect = false;
		dontHate = false;
		haterated = false;
		fakeDead = false;
		bodyVanished = false;
		finishedLevel = false;
		finishedLevelImmediate = false;
		finishedLevelImmediateMult = false;
		finishedLevelRealMult = false;
		stopTime = false;
		overHole = false;
		overWall = false;
		overDanger = false;
		shrunk = false;
		underBox = false;
		wantsToExit = false;
		reachedExit = false;
		slaveWantsToExit = false;
		wasInteractingFar = false;
		wasInteractingCounter = false;
		doorFollow = false;
		answeringDoor = false;
		canGoBetweenLevels = false;
		cinematic = false;
		alwaysRun = false;
		lowerItemChance = false;
		addedEndLevelTrait = false;
		teleporting = false;
		justTeleported = false;
		justTeleportedLonger = false;
		aboveTheLaw = false;
		copsDontCare = false;
		upperCrusty = false;
		tempDontMove = false;
		tempDontMoveIncludingPlayer = false;
		tempRun = false;
		reversePatrol = false;
		confused = false;
		dizzy = false;
		electrocuted = false;
		shapeShifter = false;
		possessing = false;
		beingPossessed = false;
		wasTransforming = false;
		transforming = false;
		wasPossessing = false;
		wasPossessed = false;
		wasPossessed2 = false;
		possessingAndDestroying = false;
		possessingChanging = false;
		inhuman = false;
		beast = false;
		enforcer = false;
		shirtless = false;
		pantsless = false;
		settingNewHealth = false;
		scary = false;
		scary2 = false;
		usesNewHead = false;
		retrievedAllData = false;
		finalCheckBeforSceneChangeMult = false;
		inactivePlayer = false;
		disappearedArcade = false;
		aboutToCombust = false;
		glowDirty = false;
		currentlySettingUpStats = false;
		readyForObjects = false;
		isHoisting = false;
		clientQuitting = false;
		clientBeingKicked = false;
		clientBeingBanned = false;
		enslavedByPlayer = false;
		enslavedByPlayerLight = false;
		mutinous = false;
		hasSecretHate = false;
		choseSecretHate = false;
		choseRandomAligned = false;
		cannotSecretHate = false;
		onIce = false;
		hasLight = false;
		checkedRogueVision = false;
		hasRogueVision = false;
		lightingTypeMedNon = false;
		killerRobot = false;
		electronic = false;
		copBot = false;
		butlerBot = false;
		hasDangerMajorMinor = false;
		justStartedGameClient = false;
		gotAdministerTreatment = false;
		startedLocalPlayer = false;
		firefighter = false;
		fightsFires = false;
		onFireServer = false;
		initializingForPool = false;
		retreatedIndoors = false;
		retreatedDesperate = false;
		retreatIndoorsCheck = false;
		warZoneAgent = false;
		warZoneHero = false;
		warZoneOpponent = false;
		dontChangeRelationships = false;
		bountyHunter = false;
		bountyHunterProjectileWeapon = false;
		showingCursorText = false;
		hasSecretKiller = false;
		destroySlaveHelmetNoCauser = false;
		spawnedAnotherButlerBot = false;
		setUpBigQuestDetails = false;
		justEndedTeleport = false;
		alwaysActiveWanderFar = false;
		noEnforcerAlert = false;
		canChallengeToFight = false;
		cantChallengeToFight = false;
		originalWerewolf = false;
		cantCannibalize = false;
		AICanGo = false;
		NPCChestIsSpecial = false;
		readyToEnterLevel = false;
		recentlyAddedStatusEffect = false;
		onCameraOnce = false;
		onCameraOnce2 = false;
		guardingMayor = false;
		angryAtMayor = false;
		isMayor = false;
		dontWalkGang = false;
		canHaveSuperSpecialAbility = false;
		losCheckAtIntervals = false;
		fleeDontMakeNoise = false;
		specialAbilityAttack = false;
		feelingLucky = false;
		feelingUnlucky = false;
		removedBigQuestMarkerSpecial = false;
		settingRelsLate = false;
		cantBump = false;
		currentlyCannibalizing = false;
		justHypnotized = false;
		toiletTeleporting = false;
		stoleStuff = false;
		verifiedAgent = false;
		dontRetrieveSessionData = false;
		arsonist = false;
		activeArsonist = false;
		didArson = false;
		hasSpecialAbilityArm2 = false;
		mustSpillMoney = false;
		dontPickUpWeapons = false;
		diminutive = false;
		// One of the few flags reset to true. availableBackupAgent and isBattling further down are
		// also true after a reset.
		updateNetworkVisibilityPlayer = true;
		noRandomPeopleAligned = false;
		usedAlarmButton = false;
		didShopDrops = false;
		useQuickEscapeTeleporter = false;
		usingAugmentationBooth = false;
		secretShapeShifter = false;
		blockWalking = false;
		canStealProperty = false;
		gibbed = false;
		clientSpawnedAssassins = false;
		clientRecentlyLandedOnLand = false;
		clientRecentlyLandedOnWater = false;
		turnOnCollisionMult2Running = false;
		turnOnCollisionMult2RunAgain = false;
		memoryErasing = false;
		barrelMonkey = false;
		clonedAgent = false;
		haunted = false;
		finishedBigQuestRun = false;
		startedDeliveries = false;
		ownersNotHostile = false;
		guardTargetKill = false;
		mechEmpty = false;
		mechFilled = false;
		bigCollider = false;
		guardSequence = false;
		stomping = false;
		stomping2 = false;
		mechPilotTarget = false;
		cantBeBountyHunter = false;
		reenabledRendererHead = false;
		reenabledRendererArm1 = false;
		reenabledRendererArm2 = false;
		reenabledRendererLeg1 = false;
		reenabledRendererLeg2 = false;
		fullHealthAfterResurrect = false;
		enteringBuilding = false;
		fakeNotActiveStreaming = false;
		hasQuestGiverQuest = false;
		hasQuestEnderQuest = false;
		gdkPlayer = false;
		walkingToPlayerFirstTime = false;
		modifiedChestStreaming = false;
		attackTarget = false;
		doorStuck = 0;
		deliveriesMade = 0;
		// laserAmmo restarts at -1, not 0, just as justWarnedID, opponentID, doingMugging and
		// copBotAccosting do below.
		laserAmmo = -1;
		previousIdentifierAgentID = 0;
		previousIdentifierTime = 0f;
		didPickpocket = false;
		courierPackageDamage = 0f;
		pickpocketedTimes = 0;
		justPlayedJumpIntoWater = 0;
		stunLocked = 0;
		lightBrightnessTiming = 0;
		losCheckAtIntervalsTime = 0;
		streamingWanderTimer = 0;
		researchedAmount = 0;
		researchedFully = false;
		researchedStatusEffect = false;
		needArsonist = 0;
		needArsonistTime = 0f;
		arsonistAppearance = 0f;
		bodyguardedNeedTime = 0f;
		bodyguardedAnnoyThresholdTime = 0f;
		bodyguardedFanTime = 0f;
		bodyguardedFanTimeWindow = 0f;
		bodyguardedFanTimeWindow2 = 0f;
		bodyguardedNeed = "";
		bodyguardedFilledNeed = false;
		bodyguardedWantsRevenge = false;
		bodyguardedSecondWarning = false;
		bodyguardedNeedNumber = 0;
		bodyguardedNeedsTotal = 0;
		bodyguardedReward = 0;
		bodyguardedDisobey = 0;
		noRecognizeMusician = false;
		bodyguardedSetNonFans = false;
		// Cleared in place, so the list instance survives the reset.
		bodyguardedCompleted.Clear();
		availableBackupAgent = true;
		// Starts at 99f instead of 0, so a fresh agent does not count as sitting at distance zero
		// from the mayor.
		distanceFromMayor = 99f;
		clientTeamSize = 0;
		clientOtherTeamSize = 0;
		fillWaterPistolClientTime = 0f;
		hasLosMayor = false;
		fireChunkTime = 0f;
		setInitialCategories = false;
		category1 = "";
		category2 = "";
		category3 = "";
		gaveBlood = 0;
		bigQuest = "";
		bigQuestObjectCountTemp = 0;
		bigQuestObjectCountTotalTemp = 0;
		completingBigQuestLevel = false;
		failingBigQuestLevel = false;
		completedBigQuestLevel = false;
		previousStatusEffectChange = "";
		timeSinceCleaned = 0f;
		timeSinceWerewolfAlert = 0f;
		quitOnLevel = 0;
		zombieSpiritAgent = null;
		hasProtector = false;
		spawnedSupercops = 0;
		protectingAgent = null;
		zombieReaction = "";
		timeSinceSpawn = 0f;
		bloodTaken = 0;
		cannibalizedAmount = 0;
		countdownToInvisible = 0;
		timeSinceLastTookDrugs = 0f;
		challengedToFight = 0;
		challengedToFightAgentID = 0;
		challengedToFightAgent = null;
		shookDownAgent = null;
		shakedownAmount = 0;
		hiddenInObject = null;
		hiddenInBush = null;
		interactingUsingItem = null;
		wantsToExitLocation = null;
		bitingAgent = null;
		hasBitingAgent = false;
		bitingTarget = null;
		hasBitingTarget = false;
		cannibalizingTarget = null;
		hasCannibalizingTarget = false;
		arrestingAgent = null;
		hasArrestingAgent = false;
		gettingArrestedByAgent = null;
		hasGettingArrestedByAgent = false;
		stealingFromAgent = null;
		hasStealingFromAgent = false;
		formerPossessor = null;
		listeningToAgentsJoke = null;
		listeningToAgentsJokeNPC = null;
		goGettingTarget = null;
		hasGoGettingTarget = false;
		hoistingObject = null;
		rogueVisionSeenDead = false;
		dontStopForDanger = false;
		spawnedInChunk = false;
		// underWater keeps the guarded style even though the fields around it are assigned
		// directly.
		if (underWater)
		{
			underWater = false;
		}
		lastTeleportedLocation = Vector2.zero;
		lastTeleportedQuest = null;
		curTraversable = "";
		deadTime = 0f;
		knockedOutTime = 0f;
		healthBeforeKnockout = 0f;
		tranqTime = 0;
		tranqer = null;
		mechTiedToPlayer = 0;
		hologramTime = 0f;
		hologram = false;
		usingVoucher = false;
		pause = 0f;
		timeInWall = 0;
		stealAttempts = 0;
		investigation = 0;
		investigationTarget = null;
		investigateX = 0;
		investigateY = 0;
		investigatePosition = Vector3.zero;
		investigatingCrime = false;
		crimeInvestigationTime = 0f;
		ownerID = 0;
		initialOwnerID = 0;
		initialStartingChunk = 0;
		patrolNum = 0;
		following = null;
		hasFollowing = false;
		previousFollowing = null;
		employer = null;
		hasEmployer = false;
		previousEmployer = null;
		hasPreviousEmployer = false;
		formerEmployer = null;
		hasFormerEmployer = false;
		attackCooldown = 0f;
		weaponCooldown = 0f;
		jobBig = "";
		jobBigCode = jobType.None;
		jobTransitioning = false;
		canWarn = null;
		justWarnedID = -1;
		canWarnBestDist = 0f;
		curNoiseVol = 0f;
		windowClaim = 0;
		prisonEscape = 0;
		changeElectionPoints = 0;
		changeElectionPoints2 = 0;
		changeElectionPoints3 = 0;
		changeElectionPoints4 = 0;
		missionElectionBonus = false;
		losCheckAtIntervalsList.Clear();
		slaveOwners.Clear();
		formerSlaveOwners.Clear();
		slavesOwned.Clear();
		gangMembers.Clear();
		playersReceivedPoints.Clear();
		hectoredAgents.Clear();
		formerSlaveOwner = null;
		hasFormerSlaveOwner = false;
		podiumPos = Vector3.zero;
		gaveFreeSlave = false;
		gotSlaveLegit = false;
		gang = 0;
		gangStalking = 0;
		gangMugging = 0;
		formerGang = 0;
		doingMugging = -1;
		copBotAccosting = -1;
		inCombat = false;
		inCombatRecently = false;
		inCombatRecentlyTime = 0f;
		isBattling = true;
		inFleeCombat = false;
		wontFlee = false;
		mustFlee = false;
		dontLeavePost = false;
		opponent = null;
		opponentID = -1;
		hasOpponent = false;
		previousOpponent = null;
		mindControlAgent = null;
		recentMindControlAgent = null;
		recentMindControlAgentInHole = null;
		hasPreviousOpponent = false;
		bloodyMessed = false;
		wanderFarDest = Vector3.zero;
		critted = false;
		hitByRocket = Vector3.zero;
		setInitialJustHitByAgent = false;
		// Points at the shared gc.dummyAgent instead of null, so gc must already be assigned when
		// this runs. justHitByAgent2 and the other hit references are nulled.
		justHitByAgent = gc.dummyAgent;
		justHitByAgent2 = null;
		justHitByAgent3 = false;
		justHitByAgentClientMindControl = null;
		hasJustHitByAgent = false;
		lastHitByAgent = null;
		killedByAgent = null;
		killedByAgentIndirect = null;
		zombifiedByAgent = null;
		myBackupAgent = null;
		killedOnClient = false;
		killsForEmployer = 0;
		cantSleep = false;
		battlingBeforeTrip = false;
		justGotUp = false;
		hasWindow = false;
		runBackToPosition = false;
		goBackToPosition = false;
		hasFled = false;
		normalEndurance = false;
		halfEndurance = false;
		halfEndurancePlus = false;
		halfEndurancePlus2 = false;
		halfEndurancePlus3 = false;
		chargingForward = false;
		bouncy = false;
		setupStats = false;
		justSpawned = false;
		justSpawnedFourPlayer = false;
		justSpawnedMult = false;
		hasMindControl = false;
		mindControlling = false;
		justUnderMindControl = false;
		justUnderMindControlAgent = null;
		myAIOffsetGroup = 0;
		justKnocked = 0f;
		mostRecentLandPos = Vector3.zero;
		mostRecentLandPos2 = Vector3.zero;
		mostRecentLandPosLight = Vector3.zero;
		mostRecentLandPosLight2 = Vector3.zero;
		previousPosTileDataCheck = Vector3.zero;
		curWallDestroyVelocity = Vector2.zero;
		isDummy = false;
		previousActiveState = false;
		curRightAngle = Vector2.zero;
		curPosLateUpdate = Vector2.zero;
		zombieWhenDead = false;
		nearWater = false;
		agentHealthBarIsActive = false;
		notMovedSinceLastAIUpdate = false;
		deadFiveSeconds = false;
		loud = false;
		needsCurAngle = false;
		gangLeader = false;
		hasMugged = false;
		arenaBattler = false;
		arenaBattleStarted = false;
		arenaFighting = false;
		sitAndListenToJoke = false;
		guardingSomething = false;
		didStartReal = false;
		wanderRepath = false;
		curPosition = Vector2.zero;
		curPosX = 0f;
		curPosY = 0f;
		previousPosition = Vector2.zero;
		previousPositionTick = Vector3.zero;
		previousPositionMindControlled = Vector3.zero;
		chargeDirection = Vector2.zero;
		jumpDirection = Vector2.zero;
		jumpEuler = Vector3.zero;
		jumpSpeed = 0f;
		justLanded = false;
		justLandedFrame = false;
		curAngle = 0f;
		previousAngle = 0f;
		previousPreviousAngle = 0f;
		deathMethod = "";
		deathMethodItem = "";
		deathMethodObject = "";
		deathKiller = "";
		mindControlRel = "";
		mindControlHate = 0f;
		identifierRel = relStatus.Neutral;
		assignedEventTrigger = null;
		assignedEventTrigger2 = null;
		assignedObjectReal = null;
		knockBackFrom = Vector3.zero;
		freedAgents.Clear();
		tattledOnAgents.Clear();
		sawBiteList.Clear();
		lastDamageVal = 0;
		cantShowHealthBar = 1f;
		swimWater = null;
		swimWaterID = 0;
		oozeTime = 0f;
		timeInWater = 0f;
		personalObjectButtonsType = "";
		curArsonTarget = null;
		arsonTargets.Clear();
		pathing = 0;
		turning = false;
		curQuest = null;
		questGiverQuest = null;
		questEnderQuest = null;
		killForQuest = null;
		rescueForQuest = null;
		agentFamily = "";
		Desires.Clear();
		Jobs.Clear();
		interests.Clear();
		patrolPointInterests.Clear();
		dangerRels.Clear();
		dangers.Clear();
		dangersAvoid.Clear();
		categories.Clear();
		nearbyChunks.Clear();
		streamingLoadChunkWorldDataList.Clear();
		startingAngle = 0;
		defaultGoal = "";
		defaultGoalCode = goalType.None;
		mostRecentNoise = null;
		mostRecentCleaningFocus = null;
		AISpeedOffset = 0;
		hue = 0;
		enduranceStatDefault = 0;
		strengthStatDefault = 0;
		speedStatDefault = 0;
		accuracyStatDefault = 0;
		myDialogueList.Clear();
		myDialogueType.Clear();
		annoyedGetOut = "";
		strike1 = "";
		strike2 = "";
		strike2Owner = "";
		mugMayor = "";
		streamingChunkLoaded = false;
		startingChunkWander = 0;
		startingChunkWanderReal = null;
		// The component resets are skipped only for a player agent in demo mode. With isPlayer = 1
		// and demoMode true nothing in the block runs. With isPlayer = 0 it runs whatever the demo
		// setting.
		if (isPlayer == 0 || !gc.demoMode)
		{
			brain.RevertAllVars();
			statusEffects.RevertAllVars();
			pathfindingAI.RevertAllVars();
			relationships.RevertAllVars();
			brainUpdate.RevertAllVars();
			objectMult.RevertAllVars();
			// Object agents keep their security beams, inventory, sprite, combat, melee, gun and
			// wall-detector state. Only the brain, status effects, pathfinding, relationships,
			// brain update and objectMult are reset for them.
			if (!objectAgent)
			{
				agentSecurityBeams.RevertAllVars();
				inventory.RevertAllVars();
				// The special inventory database is optional, so it is reset only when present.
				if (specialInvDatabase != null)
				{
					specialInvDatabase.RevertAllVars();
				}
				objectSprite.RevertAllVars();
				combat.RevertAllVars();
				agentHitboxScript.RevertAllVars();
				melee.RevertAllVars();
				// The melee hitbox is reset separately after the melee component itself.
				melee.meleeHitbox.RevertAllVars();
				gun.RevertAllVars();
				wallDestroyDetector.RevertAllVars();
			}
		}
		// Movement is reset for every agent, including demo-mode players and object agents.
		movement.RevertAllVars();
		// Non-object agents get their physics and rendering switched back on: a non-kinematic
		// body, simulated rigidbodies, enabled colliders and the item collider, and unit scale on
		// the body and head transforms.
		if (!objectAgent)
		{
			GetComponent<Rigidbody2D>().isKinematic = false;
			EnableHitboxes(isEnabled: true);
			agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
			agentSpriteTransform.localScale = Vector3.one;
			agentHeadTransform.localScale = Vector3.one;
			agentHeadTransformWB.localScale = Vector3.one;
			extraLight = null;
			// Both arm sprites are set back to the sprite named "Arm", taken from each sprite's
			// own collection.
			melee.realArm2Sprite.SetSprite(melee.realArm2Sprite.GetSpriteIdByName("Arm"));
			melee.realArm2HSprite.SetSprite(melee.realArm2HSprite.GetSpriteIdByName("Arm"));
			myCollider2D.enabled = true;
			rb.simulated = true;
			EnableHitboxes(isEnabled: true);
			agentColliderNormalRb.simulated = true;
			agentColliderDeadRb.simulated = true;
			agentItemCollider.enabled = true;
			agentItemColliderRb.simulated = true;
			agentItemColliderTr.gameObject.SetActive(value: true);
			// Mouse hitbox rigidbodies are re-simulated only on non-console builds.
			if (!gc.consoleVersion)
			{
				SimulateMouseboxesRb(isSimulated: true);
			}
			// The danger detector and both wall-destroy colliders are left disabled, while the
			// wall detector's rigidbody stays simulated.
			dangerDetector.enabled = false;
			wallDestroyDetectorCollider.enabled = false;
			wallDestroyDetector.rb.simulated = true;
			wallDestroyDetector.mySmallerDetectorCollider.enabled = false;
			// The arrest, bite and employer references were already nulled above. These setters
			// run afterwards with null.
			SetGettingArrestedByAgent(null);
			SetGettingBitByAgent(null);
			SetEmployer(null);
			SetPreviousEmployer(null);
			SetFormerEmployer(null);
			// The GameObject goes back to layer 20, and the interaction helper and skill points
			// are reset last.
			go.layer = 20;
			interactionHelper.RevertAllVars();
			skillPoints.RevertAllVars();
		}
	}

	/// <summary>
	/// Reports this agent to saveLoadStreaming.UpdateTileAgent at most once per call. Its own state
	/// is checked first, and a changed relationship is checked only when that state looks
	/// untouched. For example, a living agent at full health, not wandering, not a quest object and
	/// never loaded is reported only if some relevant agent's relationship with it differs from its
	/// initial type.
	/// </summary>
	public void CheckSaveWorldData()
	{
		// streamingModified is set by LoadWorldData, so any agent restored from saved data is
		// reported on every call. Wanderers, quest objects, damaged or dead agents and modified
		// chests are reported as well.
		if (streamingModified || dead || health != healthMax || startingChunkWander != 0 || isQuestObject || modifiedChestStreaming)
		{
			gc.saveLoadStreaming.UpdateTileAgent(this);
			return;
		}
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			// Skips agents with the same streaming chunk object ID, which covers the agent itself.
			// It also skips non-player, unemployed agents whose chunk is not loaded. Players and
			// employed agents are compared even when their chunk is unloaded.
			if (streamingChunkObjectID == agent.streamingChunkObjectID || (!agent.streamingChunkLoaded && agent.isPlayer == 0 && !agent.hasEmployer))
			{
				continue;
			}
			Relationship relationship = relationships.GetRelationship(agent);
			// A relationship type that differs from its initial type counts as a change. One such
			// agent is enough, so the loop stops.
			if (relationship.relTypeCode != relationship.initialRelTypeCode)
			{
				gc.saveLoadStreaming.UpdateTileAgent(this);
				break;
			}
		}
	}

	/// <summary>
	/// Fills slot elementPosition of the parallel arrays in worldData. The saveToFile flag uses a
	/// narrower test than CheckSaveWorldData: only death, lost health, quest status or a changed
	/// relationship. Streaming modification, wandering and chest changes are not part of it. Every
	/// other array in the slot is written whatever the flag ends up as.
	/// </summary>
	public void SaveWorldData(WorldDataAgent worldData, int elementPosition)
	{
		// Cleared first, so a slot that was true from an earlier save goes back to false when
		// nothing has changed.
		worldData.saveToFile[elementPosition] = false;
		if (dead || health != healthMax || isQuestObject)
		{
			worldData.saveToFile[elementPosition] = true;
		}
		else
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				// Same skip rule as in CheckSaveWorldData: the agent itself and unloaded
				// non-player agents without an employer are never compared.
				if (streamingChunkObjectID == agent.streamingChunkObjectID || (!agent.streamingChunkLoaded && agent.isPlayer == 0 && !agent.hasEmployer))
				{
					continue;
				}
				Relationship relationship = relationships.GetRelationship(agent);
				if (relationship.relTypeCode != relationship.initialRelTypeCode)
				{
					worldData.saveToFile[elementPosition] = true;
					break;
				}
			}
		}
		worldData.agentNameList[elementPosition] = agentName;
		worldData.deadList[elementPosition] = dead;
		worldData.disappearedList[elementPosition] = disappeared;
		// Health is truncated to an int, so 37.8 is stored as 37 and read back as 37f.
		worldData.healthList[elementPosition] = (int)health;
		// Only wanderers write their starting position and chunk object ID. For other agents these
		// entries are left as they were, and LoadWorldData reads them only when wandererList is
		// true.
		if (startingChunkWander != 0)
		{
			worldData.wandererList[elementPosition] = true;
			worldData.originalPosListX[elementPosition] = gc.streamingWorldController.SetWorldActualPos(startingPosition.x);
			worldData.originalPosListY[elementPosition] = gc.streamingWorldController.SetWorldActualPos(startingPosition.y);
			worldData.streamingChunkObjectIDList[elementPosition] = streamingChunkObjectID;
		}
		// A dead body stores its offset from startingPosition plus its z rotation truncated to
		// whole degrees. For example, x = 12.5 with a start at 10 stores SetWorldActualPos(2.5). A
		// living agent stores a zero offset and no angle.
		if (dead)
		{
			worldData.newPosListX[elementPosition] = gc.streamingWorldController.SetWorldActualPos(tr.position.x - startingPosition.x);
			worldData.newPosListY[elementPosition] = gc.streamingWorldController.SetWorldActualPos(tr.position.y - startingPosition.y);
			worldData.angleList[elementPosition] = (int)tr.eulerAngles.z;
		}
		else
		{
			worldData.newPosListX[elementPosition] = 0f;
			worldData.newPosListY[elementPosition] = 0f;
		}
		// Only the first five inventory slots are written, by item name and count. InvItemList must hold at
		// least five entries.
		for (int j = 0; j < 5; j++)
		{
			string invItemName = inventory.InvItemList[j].invItemName;
			int invItemCount = inventory.InvItemList[j].invItemCount;
			worldData.invItemList[j][elementPosition] = invItemName;
			worldData.invItemCountList[j][elementPosition] = invItemCount;
		}
		// Relationship data goes into the same slot through the relationships component.
		relationships.SaveWorldDataRels(worldData, elementPosition);
	}

	/// <summary>
	/// Applies slot elementPosition back onto this agent. streamingModified becomes true, so
	/// CheckSaveWorldData reports this agent from now on. Inventory is restored later by a
	/// coroutine, not during this call.
	/// </summary>
	public void LoadWorldData(WorldDataAgent worldData, int elementPosition)
	{
		// Logs the agent and the slot's stored tile coordinates.
		Debug.Log("LOAD AGENT: " + this + " - " + worldData.xList[elementPosition] + "," + worldData.yList[elementPosition]);
		streamingModified = true;
		// The name, starting position and chunk ID come back only for wanderers. This happens
		// before the dead-body position is rebuilt, because that position adds startingPosition.
		if (worldData.wandererList[elementPosition])
		{
			agentName = worldData.agentNameList[elementPosition];
			startingPosition = gc.streamingWorldController.GetWorldActualPos(new Vector2(worldData.originalPosListX[elementPosition], worldData.originalPosListY[elementPosition]));
			streamingChunkObjectID = worldData.streamingChunkObjectIDList[elementPosition];
		}
		dead = worldData.deadList[elementPosition];
		// A disappeared agent is made to disappear again. Gib wreckage spawns at its current
		// position unless the current world chunk exists and is already marked spawnedOnce.
		if (worldData.disappearedList[elementPosition])
		{
			statusEffects.Disappear();
			bool flag = true;
			if (gc.streamingWorldController.curWorldChunk != null && gc.streamingWorldController.curWorldChunk.spawnedOnce)
			{
				flag = false;
			}
			if (flag)
			{
				gc.spawnerMain.SpawnWreckagePileGibs(tr.position, false);
			}
		}
		// The stored int health becomes the float health field.
		health = worldData.healthList[elementPosition];
		if (dead)
		{
			// Reverses the save: the stored offset plus startingPosition goes through
			// GetWorldActualPos, and the whole-degree angle is restored as a z rotation.
			tr.position = gc.streamingWorldController.GetWorldActualPos(new Vector2(worldData.newPosListX[elementPosition] + startingPosition.x, worldData.newPosListY[elementPosition] + startingPosition.y));
			tr.eulerAngles = new Vector3(0f, 0f, worldData.angleList[elementPosition]);
		}
		// Relationships are restored right away. Only the inventory waits for the coroutine.
		relationships.LoadWorldDataRels(worldData, elementPosition);
		// The five names and counts are copied into new lists, so the coroutine keeps them after
		// this method returns.
		List<string> list = new List<string>();
		List<int> list2 = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			list.Add(worldData.invItemList[i][elementPosition]);
			list2.Add(worldData.invItemCountList[i][elementPosition]);
		}
		StartCoroutine(LoadWorldData2(list, list2));
	}

	/// <summary>
	/// Yields one frame at a time until the inventory reports createdInventory. It then clears the
	/// inventory and adds back the saved items, slot by slot.
	/// </summary>
	private IEnumerator LoadWorldData2(List<string> itemNameList, List<int> itemCountList)
	{
		while (!inventory.createdInventory)
		{
			yield return null;
		}
		// The inventory is emptied first, so the saved items replace whatever it held rather than
		// adding to it.
		inventory.ClearInventory(true);
		for (int i = 0; i < 5; i++)
		{
			string text = itemNameList[i];
			int num = itemCountList[i];
			// A null or empty name marks an unused slot, and that slot's count is ignored.
			if (text != "" && text != null)
			{
				inventory.AddItem(text, num);
			}
		}
		// Set only after all saved items have been added.
		inventory.filledChestStreaming = true;
	}
}
