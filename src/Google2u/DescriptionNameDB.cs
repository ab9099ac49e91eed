/*
 * Holds one DescriptionNameDBRow per description entry in Rows, filled one row at a time through
 * AddRowGeneric and emptied by Clear, while the rowIds enum gives each row a fixed number. Because
 * Rows.Add appends, the row for a given id lands at that id's index only if rows arrive in
 * ascending id order, starting from an empty list. Clear is therefore the step that must come
 * before a fresh load. The enum carries no data, only names and their numbers, and
 * DescriptionNameDBRow receives the first ten strings of each input list in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
/// <summary>
/// Table of the descriptions of items, status effects and traits, and agents, loaded row by row
/// like the other name tables. The game looks a description up by the item's, trait's or agent's
/// name, so rowIds names the rows of ItemNameDB, StatusEffectNameDB and AgentNameDB.
/// </summary>
public class DescriptionNameDB : Google2uComponentBase, IGoogle2uDB
{
	/// <summary>
	/// Every member has an explicit value, and the values run without gaps from 0 to 733, so rowIds
	/// has 734 members and a full load adds 734 rows. Because the numbers are written out,
	/// inserting a name in the middle leaves later values unchanged unless they are renumbered by
	/// hand; appending a new member means giving it 734.
	/// </summary>
	public enum rowIds
	{
		/// <summary>
		/// Money is 0, so default(rowIds), an unassigned rowIds field and a cast of 0 all read as
		/// Money, not as None. Each source line holds ten members, so a line that starts at N
		/// covers N to N+9; Banana, the third entry here, is 2.
		/// </summary>
		Money=0, 		BaconCheeseburger=1, 		Banana=2, 		Beer=3, 		FirstAidKit=4, 		HamSandwich=5, 		Whiskey=6, 		Cigarettes=7, 		Cocaine=8, 		Flask=9,
		Steroids=10, 		Syringe=11, 		BalletShoes=12, 		BraceletStrength=13, 		BulletproofVest=14, 		CodPiece=15, 		FireproofSuit=16, 		GasMask=17, 		MoodRing=18, 		SlaveHelmet=19,
		SoldierHelmet=20, 		HardHat=21, 		Note=22, 		Newspaper=23, 		Map=24, 		BananaPeel=25, 		Rag=26, 		Rock=27, 		CigaretteLighter=28, 		Crowbar=29,
		OilContainer=30, 		GrapplingHook=31, 		HackingTool=32, 		ItemTeleporter=33, 		Jackhammer=34, 		Key=35, 		KeyCard=36, 		Laptop=37, 		Lockpick=38, 		MagicLamp=39,
		Matches=40, 		MindReaderDevice=41, 		MiniFridge=42, 		RemoteControl=43, 		Rope=44, 		SafeCombination=45, 		SafeCrackingTool=46, 		Saw=47, 		Shovel=48, 		Teleporter=49,
		Translator=50, 		VisionDetector=51, 		VoodooDoll=52, 		Wrench=53, 		ZombieReanimator=54, 		AccuracyMod=55, 		Silencer=56, 		BFG=57, 		FireExtinguisher=58, 		Flamethrower=59,
		FreezeRay=60, 		GuidedMissileLauncher=61, 		LeafBlower=62, 		MachineGun=63, 		Pistol=64, 		RocketLauncher=65, 		Shotgun=66, 		SniperRifle=67, 		WaterPistol=68, 		Axe=69,
		BaseballBat=70, 		Blowtorch=71, 		Chainsaw=72, 		Fist=73, 		Knife=74, 		KnockerMelee=75, 		PoliceBaton=76, 		Sledgehammer=77, 		Sword=78, 		FlamingSword=79,
		DartPoison=80, 		Grenade=81, 		GrenadeEMP=82, 		GrenadeKnocker=83, 		GrenadeDizzy=84, 		LandMine=85, 		MolotovCocktail=86, 		StickyMine=87, 		TripMine=88, 		SlaveHelmetRemote=89,
		RagePoison=90, 		HologramItem=91, 		SkeletonKey=92, 		ResurrectionShampoo=93, 		TimeBomb=94, 		QuickEscapeTeleporter=95, 		WindowCutter=96, 		ChloroformHankie=97, 		TranquilizerGun=98, 		FoodProcessor=99,
		/// <summary>
		/// A worked example of the id-to-row rule: Boombox is 101, so when rows are added in order
		/// its row is Rows[101], the 102nd AddRowGeneric call. A single row added out of order
		/// would shift every id after it.
		/// </summary>
		AmmoProcessor=100, 		Boombox=101, 		WarpZoner=102, 		PropertyDeed=103, 		WallBypasser=104, 		HearingBlocker=105, 		LaserBlazer=106, 		SlaveHelmetRemover=107, 		ArmorDurabilityDoubler=108, 		MeleeDurabilityDoubler=109,
		CritterUpper=110, 		ElectroPill=111, 		Giantizer=112, 		FourLeafClover=113, 		FiveLeafClover=114, 		SixLeafClover=115, 		Hypnotizer=116, 		Hypnotizer2=117, 		Haterator=118, 		StealingGlove=119,
		/// <summary>
		/// Empty at 126 is an ordinary member with its own row slot, like its neighbours, and
		/// nothing in this class treats it specially.
		/// </summary>
		FreeItemVoucher=120, 		KillProfiter=121, 		PowerDrill=122, 		KillerThrower=123, 		CubeOfLampey=124, 		AmmoStealer=125, 		Empty=126, 		AugmentationCanister=127, 		SafeBuster=128, 		CircuitBoard=129,
		HardDrive=130, 		Tooth=131, 		Will=132, 		Blueprints=133, 		Evidence=134, 		IncriminatingPhoto=135, 		SignedBaseball=136, 		MacguffinMuffin=137, 		Briefcase=138, 		Cologne=139,
		Shrinker=140, 		ShrinkRay=141, 		BodyVanisher=142, 		DoorDetonator=143, 		FriendPhone=144, 		BearTrap=145, 		CardboardBox=146, 		IdentifyWand=147, 		BigBomb=148, 		Lunge=149,
		WerewolfLunge=150, 		Handcuffs=151, 		GhostBlaster=152, 		Charge=153, 		Bite=154, 		Cocktail=155, 		DrinkMixer=156, 		PortableSellOMatic=157, 		Joke=158, 		InvisibleLimitedItem=159,
		Possess=160, 		Depossessor=161, 		Toss=162, 		Shuriken=163, 		PlasmaSword=164, 		Necronomicon=165, 		ForceField=166, 		HiringVoucher=167, 		CyanidePill=168, 		KillProfiterAmmo=169,
		KillProfiterHealth=170, 		Blindenizer=171, 		ParalyzerTrap=172, 		WerewolfTransform=173, 		TwitchMystery=174, 		AcidSpit=175, 		Nugget=176, 		Nuggets=177, 		StreetCred=178, 		StreetCreds=179,
		TopHat=180, 		TutorialAbility=181, 		XRaySpecs=182, 		ClearAllItems=183, 		BearTrapPark=184, 		Cannibalize=185, 		Fud=186, 		Taser=187, 		Enslave=188, 		ZombieSpit=189,
		MayorHat=190, 		MayorBadge=191, 		ResearchGun=192, 		HotFud=193, 		MayorEvidence=194, 		WaterCannon=195, 		ReRollLoadouts=196, 		MonkeyBarrel=197, 		AmmoCapacityMod=198, 		RateOfFireMod=199,
		BodySwapper=200, 		ExplosiveStimulator=201, 		Fireworks=202, 		WalkieTalkie=203, 		MemoryEraser=204, 		GrenadeWarp=205, 		BloodBag=206, 		RubberBulletsMod=207, 		Antidote=208, 		BooUrn=209,
		/// <summary>
		/// Members with the _Chinese suffix are separate ids with their own rows, numbered apart
		/// from the plain member of the same stem. PoliceBaton is 76 while PoliceBaton_Chinese is
		/// 211, so the two never share a row.
		/// </summary>
		Revolver=210, 		PoliceBaton_Chinese=211, 		SlaveHelmet_Chinese=212, 		SlaveHelmetRemote_Chinese=213, 		Cigarettes_Chinese=214, 		Syringe_Chinese=215, 		CigaretteLighter_Chinese=216, 		Cannibalize_Chinese=217, 		Enslave_Chinese=218, 		ZombieSpit_Chinese=219,
		PowerSap=220, 		BodyguardTether=221, 		BloodTransfusionKit=222, 		Stomp=223, 		DeliveryApp=224, 		CourierPackage=225, 		CourierPackageBroken=226, 		MindControl=227, 		BombMaker=228, 		BombTrigger=229,
		/// <summary>
		/// The numbering runs straight on from testitem (234) to AboveTheLaw (235). The enum has no
		/// separators between groups of names, so position alone does not mark where one kind of
		/// entry stops and the next begins.
		/// </summary>
		RemoteBomb=230, 		LaserGun=231, 		MechTransform=232, 		MechTransformItem=233, 		testitem=234, 		AboveTheLaw=235, 		Accurate=236, 		Acid=237, 		AlwaysCrit=238, 		Attractive=239,
		BadHearing=240, 		BadVision=241, 		Backstabber=242, 		BananaLover=243, 		BananaLover2=244, 		BigBullets=245, 		BigMelee=246, 		BloodyMess=247, 		BulletForceField=248, 		CanSpeakAllLanguages=249,
		CantSpeakEnglish=250, 		CantUseGuns=251, 		CantUseWeapons=252, 		CantUseWeapons2=253, 		DontTriggerFloorHazards=254, 		Drunk=255, 		ElectroTouch=256, 		Enraged=257, 		Enraged_B=258, 		Fast=259,
		FastLunge=260, 		FastMelee=261, 		FastMelee2=262, 		GoodThrower=263, 		GoodTrader=264, 		GoodTrader2=265, 		BadTrader=266, 		GunKnockback=267, 		HearingBlocked=268, 		IdentifyScience=269,
		IncreasedCritChance=270, 		IncreasedCritChance2=271, 		IncreaseAllStats=272, 		DecreaseAllStats=273, 		IgnoreLasers=274, 		IncreaseStrength=275, 		IncreaseEndurance=276, 		IncreaseAccuracy=277, 		IncreaseSpeed=278, 		DecreaseStrength=279,
		DecreaseEndurance=280, 		DecreaseAccuracy=281, 		DecreaseSpeed=282, 		Giant=283, 		HatesGorilla=284, 		HatesScientist=285, 		HatesRivalGang=286, 		Invincible=287, 		Invisible=288, 		InvisibleLimited=289,
		InvisibleToCameras=290, 		InvisibleToHumans=291, 		InvisiblePermanent=292, 		KnockbackLess=293, 		KnockbackMore=294, 		LessDamageAligned=295, 		Likeable=296, 		Likeable2=297, 		Unlikeable=298, 		LowCostJobs=299,
		LowCostJobs2=300, 		HighCostJobs=301, 		NoCostJobs=302, 		MedicalProfessional=303, 		MoreFollowers=304, 		NoFollowers=305, 		NiceSmelling=306, 		Nicotine=307, 		NoEffect=308, 		NumbToPain=309,
		OnFire=310, 		Paralyzed=311, 		Pickpocket=312, 		Poisoned=313, 		RegenerateHealth=314, 		RegenerateHealthWhenLow=315, 		RegenerateHealthWhenLow2=316, 		ResistDamageSmall=317, 		ResistDamageMed=318, 		ResistDamageLarge=319,
		ResistBullets=320, 		ResistBulletsSmall=321, 		ResistFire=322, 		ResistGas=323, 		Resurrection=324, 		ScienceExpert=325, 		Shrunk=326, 		Frozen=327, 		SleepKiller=328, 		Slow=329,
		StatusEffectsLonger=330, 		StatusEffectsLonger2=331, 		StatusEffectsShorter=332, 		Strength=333, 		StrengthPlus1=334, 		Weak=335, 		StrongLunge=336, 		SuperchargeHealth=337, 		TechExpert=338, 		NoTechSkill=339,
		TheLaw=340, 		TouchDamage=341, 		Tranquilized=342, 		Loud=343, 		Confused=344, 		MoreKnockingThroughWalls=345, 		MoreKnockingThroughWalls2=346, 		StrongFists=347, 		StrongFists2=348, 		StartWithFollowers=349,
		StartWithFollowers2=350, 		NoOwnCheckOnBreak=351, 		GenericAgentsAligned=352, 		LongLunge=353, 		LongLunge2=354, 		HardToShoot=355, 		HardToShoot2=356, 		DontHitAligned=357, 		BloodRestoresHealth=358, 		ServeDrinks=359,
		/// <summary>
		/// Enum member names must be unique, so each variant needs its own spelling, such as Dizzy
		/// (362) and DizzyB (363), and gets its own number and row.
		/// </summary>
		ArtOfTheDeal=360, 		Recharged=361, 		Dizzy=362, 		DizzyB=363, 		FullHealth=364, 		Diminutive=365, 		Naked_Old=366, 		Naked=367, 		ExtraLife=368, 		Backstab=369,
		Ghost=370, 		Suspicious=371, 		Cyanide=372, 		MeleeMobility=373, 		MeleeMobility2=374, 		MeleeLastLonger=375, 		MeleeLastLonger2=376, 		MapFilled=377, 		OperateQuickly=378, 		MoreSkillPoints=379,
		MoreSkillPoints2=380, 		MoreTraitChoices=381, 		MoreTraitChoices2=382, 		FastWhenHealthLow=383, 		FastWhenHealthLow2=384, 		MoreDamageWhenHealthLow=385, 		MoreDamageWhenHealthLow2=386, 		ScareEnemiesEasier=387, 		ScareEnemiesEasier2=388, 		FollowersExtraHealth=389,
		FollowersExtraHealth2=390, 		ChanceToSlowEnemies=391, 		ChanceToSlowEnemies2=392, 		NoStealPenalty=393, 		HardToSeeFromDistance=394, 		HardToSeeFromDistance2=395, 		ChanceToKnockWeapons=396, 		Scary=397, 		Addict=398, 		DroppedWeapon=399,
		Withdrawal=400, 		FeelingGood=401, 		WerewolfEffect=402, 		Bloodlust=403, 		Bloodlust2=404, 		IncreaseStatEvery2Levels=405, 		InDebt=406, 		InDebt2=407, 		InDebt3=408, 		CanBorrowMoney=409,
		CantInteract=410, 		Hypnotized=411, 		Haterated=412, 		Zombify=413, 		ZombieArmy=414, 		EveryoneHatesZombie=415, 		GoodHealth=416, 		Flatulence=417, 		Wealth=418, 		Wanted=419,
		BigMuscles=420, 		RoidRage=421, 		SteroidWithdrawal=422, 		UnlockedDoors=423, 		FindMoreGuns=424, 		StrengthSmall=425, 		ClearAllTraits=426, 		KnockedOut=427, 		KnockbackLess2=428, 		KnockWeapons=429,
		DestructionXP=430, 		Electrocuted=431, 		Wet=432, 		CannibalizeRestoresHealth=433, 		OperateSlowly=434, 		RandomPeopleSecretHate=435, 		ZombieSpirit=436, 		DontHitOwnKind=437, 		FleshFeast=438, 		FleshFeast2=439,
		HatesBlahds=440, 		HatesCrepes=441, 		UpperCrusty=442, 		FleshFeast_Chinese=443, 		Zombify_Chinese=444, 		Bloodlust_Chinese=445, 		Addict_Chinese=446, 		Withdrawal_Chinese=447, 		Nicotine_Chinese=448, 		AboveTheLaw_Chinese=449,
		CannibalizeRestoresHealth_Chinese=450, 		ResistBulletsTrait=451, 		ResistBulletsTrait2=452, 		HonorAmongThieves=453, 		HonorAmongThieves2=454, 		Ooze=455, 		Euphoric=456, 		WerewolfAwareness=457, 		FeelingLucky=458, 		FeelingUnlucky=459,
		ChanceAttacksDoZeroDamage=460, 		ChanceAttacksDoZeroDamage2=461, 		AttacksDamageAttacker=462, 		AttacksDamageAttacker2=463, 		CauseBiggerKnockback=464, 		BlocksSometimesHit=465, 		BlocksSometimesHit2=466, 		MeleeHoldDeflectsBullets=467, 		MeleeHoldDeflectsBullets2=468, 		MeleeDestroysWalls=469,
		MeleeDestroysWalls2=470, 		ExplosionsDontDamageCauser=471, 		ExplosionsBreakEverything=472, 		MoreAmmoInDroppedWeapons=473, 		MoreAmmoInDroppedWeapons2=474, 		ReloadWeaponsNewLevel=475, 		ReloadWeaponsNewLevel2=476, 		BulletsCauseFire=477, 		BulletsPassThroughObjects=478, 		BulletsDestroyOtherBullets=479,
		OperateSecretly=480, 		TeleportAnytime=481, 		HitObjectsNoNoise=482, 		ThiefToolsMayNotSubtract=483, 		ThiefToolsMayNotSubtract2=484, 		RandomPeopleAligned=485, 		RandomPeopleAligned2=486, 		MoreFollowersLessDamageToPlayer=487, 		MoreFollowersLessDamageToPlayer2=488, 		MoreFollowersCauseMoreDamage=489,
		MoreFollowersCauseMoreDamage2=490, 		AgentsFollowToNextLevel=491, 		HealthItemsGiveFollowersExtraHealth=492, 		HealthItemsGiveFollowersExtraHealth2=493, 		CannibalsNeutral=494, 		MafiaAligned=495, 		ChanceFreeShopItem=496, 		ChanceFreeShopItem2=497, 		MoneyAtLevelStart=498, 		MoneyAtLevelStart2=499,
		VendorsDropShopItem=500, 		VendorsDropShopItem2=501, 		BumpsDontEndCamouflage=502, 		FailedAttacksDontEndCamouflage=503, 		FasterCharge=504, 		ChargeMorePowerful=505, 		ChargeNoTrip=506, 		ChargeNoHealthLoss=507, 		CannibalizeFaster=508, 		CannibalizeMoreHealth=509,
		CannibalizeNoAnnoy=510, 		JokesNeverCauseHate=511, 		JokesMoreSuccessful=512, 		JokesAlwaysSuccessful=513, 		LessArrestXPLoss=514, 		NoArrestXPLoss=515, 		FasterLunge=516, 		HackImmediate=517, 		HackingMakesNoSound=518, 		HacksBlowUpObjects=519,
		PossessShorterCooldown=520, 		NoDepossessHealthLoss=521, 		NoPossessHate=522, 		SlavesDontMutiny=523, 		BiggerSlaveHelmetExplosions=524, 		LegalEnslavement=525, 		AgentsDontSeePickpocket=526, 		BiteFaster=527, 		BiteGainMoreHealth=528, 		BiteNoAnnoy=529,
		BiteFullHealth=530, 		WerewolfLastLonger=531, 		WerewolfShorterCooldown=532, 		WerewolfNoDizzy=533, 		FasterZombieSpitCharge=534, 		NoZombieSpitHealthLoss=535, 		NoChloroformCooldown=536, 		ZombiesFaster=537, 		ZombiesStronger=538, 		EnemiesDieWhenFleeing=539,
		BuffFromMultipleKills=540, 		BulletKnockouts=541, 		FireproofSkin=542, 		FireproofSkin2=543, 		FightsFires=544, 		StrongerWaterCannon=545, 		FireExtinguishXP=546, 		ResurrectionAllies=547, 		WaterGivesBuff=548, 		CantWearArmor=549,
		Glutton=550, 		FoodWithdrawal=551, 		FeelinFull=552, 		TranqDartsWorkFaster=553, 		StandingStillCausesCamouflage=554, 		ChallengeAnyoneToFight=555, 		FeelingGoodPositiveEffects=556, 		HigherWerewolfSpeed=557, 		HigherWerewolfDamage=558, 		ResearchGunStatusEffects=559,
		SlavesFightForYou=560, 		PickpocketMoreMoney=561, 		EnduranceTrait=562, 		SpeedTrait=563, 		AccuracyTrait=564, 		StrengthTrait=565, 		CannibalsNeutral_Chinese=566, 		BlockDebuffs=567, 		Revenue=568, 		OweCops1=569,
		OweCops2=570, 		MustPayCops=571, 		Shakedowner=572, 		Shakedowner2=573, 		Mugger=574, 		Mugger2=575, 		MoreHealthFromPowerSap=576, 		MoreDamagePowerSap=577, 		Rechargeable=578, 		Rechargeable2=579,
		Electronic=580, 		ChargeLevel1=581, 		ChargeLevel2=582, 		ChargeLevel3=583, 		ChargeLevel4=584, 		Bodyguard=585, 		RollerSkates=586, 		RollerSkates2=587, 		DeliverPackage=588, 		OwnersNotHostile=589,
		CantAttack=590, 		AttacksOneDamage=591, 		BigCollider=592, 		OilRestoresHealth=593, 		CantTeleport=594, 		MindControlled=595, 		MindControlling=596, 		CopsDontCare=597, 		StompLessDamage=598, 		StompDamagesAgents=599,
		BiggerStompRadius=600, 		MusicianTakesLessHealth=601, 		MoreMoneyFromDeliveries=602, 		MoreTimeForDeliveries=603, 		LowerCostRemoteBombs=604, 		BigRemoteBombExplosions=605, 		NPCsDontNoticeRemoteBombs=606, 		LaserMorePowerful=607, 		LaserGunChargesFaster=608, 		OilRestoresMoreHealth=609,
		/// <summary>
		/// teststatuseffect (616) and Playerr (617) are ordinary members numbered in sequence.
		/// rowIds.ToString yields the names exactly as spelled, so any match by name has to use
		/// that spelling.
		/// </summary>
		BiggerMindControlRadius=610, 		MindControlledDamageMore=611, 		MindControlledResistDamage=612, 		MindControlledWalkThroughWalls=613, 		MechHateTrait=614, 		CopsDontCare_Chinese=615, 		teststatuseffect=616, 		Playerr=617, 		Actor=618, 		Alien=619,
		Artist=620, 		Assassin=621, 		Athlete=622, 		Bartender=623, 		Bouncer=624, 		Businessman=625, 		Cannibal=626, 		Caveman=627, 		Celebrity=628, 		Comedian=629,
		Cop=630, 		Cop2=631, 		Cowboy=632, 		Cultist=633, 		Doctor=634, 		DrugDealer=635, 		Farmer=636, 		Firefighter=637, 		Gangbanger=638, 		GangbangerB=639,
		Genie=640, 		Gorilla=641, 		Guard=642, 		Hacker=643, 		Hobo=644, 		Hologram=645, 		Janitor=646, 		Judge=647, 		Lawyer=648, 		Magician=649,
		Mobster=650, 		Mortician=651, 		Musician=652, 		Necromancer=653, 		OfficeDrone=654, 		Pirate=655, 		Politician=656, 		Priest=657, 		Reporter=658, 		ResistanceLeader=659,
		Robot=660, 		Scientist=661, 		ShapeShifter=662, 		Shopkeeper=663, 		Slave=664, 		FormerSlave=665, 		SecretAgent=666, 		Slavemaster=667, 		Soldier=668, 		Spy=669,
		Thief=670, 		Vampire=671, 		Vigilante=672, 		Werewolf=673, 		WerewolfB=674, 		Worker=675, 		Wrestler=676, 		Zombie=677, 		Mafia=678, 		UpperCruster=679,
		Slave_Chinese=680, 		FormerSlave_Chinese=681, 		Slavemaster_Chinese=682, 		Cop_Chinese=683, 		Cop2_Chinese=684, 		Cannibal_Chinese=685, 		Zombie_Chinese=686, 		Gangbanger_Chinese=687, 		GangbangerB_Chinese=688, 		DrugDealer_Chinese=689,
		/// <summary>
		/// Gangbanger_N and GangbangerB_N (698, 699) are ids separate from Gangbanger (638) and
		/// GangbangerB (639), each with its own row.
		/// </summary>
		Clerk=690, 		CopBot=691, 		Nature=692, 		Self=693, 		ButlerBot=694, 		Mayor=695, 		Guard2=696, 		Dealer=697, 		Gangbanger_N=698, 		GangbangerB_N=699,
		RobotPlayer=700, 		CopBot_Chinese=701, 		Courier=702, 		MechEmpty=703, 		MechFilled=704, 		MechPilot=705, 		Demolitionist=706, 		BlueCollars=707, 		BusinessOwners=708, 		Creatures=709,
		Entertainers=710, 		Fighters=711, 		GangbangerType=712, 		GuardType=713, 		SlumsAgent=714, 		ParkAgent=715, 		ParkHomeAgent=716, 		UptownHomeAgent=717, 		CaveAgent=718, 		DowntownAgent=719,
		UptownAgent=720, 		HideoutAgent=721, 		HideoutAgentIndustrial=722, 		Hooligans=723, 		HooligansNoGangbangers=724, 		LawWorkers=725, 		LabSpecimens=726, 		WhiteCollars=727, 		Kidnapped=728, 		ArenaBattler=729,
		/// <summary>
		/// None is 731, an ordinary row id and not a zero value, so comparing against rowIds.None
		/// does not catch an unassigned variable, which reads as Money. testagent at 733 is the
		/// last member; casting any int above 733 to rowIds still compiles and gives an unnamed
		/// value that no row matches.
		/// </summary>
		PlayerChooses=730, 		None=731, 		WallSpawnSometimes=732, 		testagent=733
	}

	/// <summary>
	/// Filled by AddRowGeneric in rowIds order; a lookup reads the row at the id's position.
	/// </summary>
	public List<DescriptionNameDBRow> Rows = new List<DescriptionNameDBRow>();

	/// <summary>
	/// Appends exactly one row per call, taking input[0] through input[9] by position. The list
	/// must hold at least ten strings, because a shorter list makes the List indexer throw
	/// ArgumentOutOfRangeException before anything is added; a null list throws
	/// NullReferenceException, and any strings past index 9 are ignored.
	/// </summary>
	public override void AddRowGeneric (List<string> input)
	{
		// The constructor receives column i as its (i+1)th argument, so the column order of the
		// source decides which parameter gets which string, and nothing here checks that order.
		Rows.Add (new DescriptionNameDBRow (input [0], input [1], input [2], input [3], input [4], input [5], input [6], input [7], input [8], input [9]));
	}

	/// <summary>
	/// Empties Rows so the next AddRowGeneric starts again at index 0. Without this, a second load
	/// would append after the old rows, and ids 0 to 733 would still point at the earlier data.
	/// </summary>
	public override void Clear ()
	{
		// List.Clear keeps the list's capacity, so reloading the same number of rows does not
		// reallocate.
		Rows.Clear ();
	}
}
} // namespace Google2u
