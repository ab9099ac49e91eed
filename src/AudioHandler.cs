/*
 * Loads sound and music clips, picks and fades the level music on gc.musicPlayer, and plays
 * effects through pooled SoundHelper objects spawned at world positions. Play is the central path:
 * it checks global gates, turns a requested name into a real clip name plus pitch, volume, range
 * and flags, may forward the request over the network, then applies duplicate checks before
 * PlayClipAt starts a helper. The stop, fade, pause and volume methods walk gc.soundHelperList,
 * matching by requested name, owning object or both. Play reads audioClipDic, so SetupDics must
 * fill it first, and AudioHandlerLateUpdate closes the per-frame windows by clearing soundList and
 * preventPlaying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.Networking;

/// <summary>
/// Has no Unity message methods of its own; its public entry points are RealAwake, SetupDics,
/// MusicLoad, the music and Play/Stop families and AudioHandlerLateUpdate, and it reaches game
/// state through gc.
/// </summary>
public class AudioHandler : MonoBehaviour
{
	/// <summary>
	/// Shared instance claimed by the first RealAwake call; later handlers compare against it and
	/// destroy their own GameObject.
	/// </summary>
	public static AudioHandler audioHandler;

	/// <summary>
	/// Filled from GameController.gameController in RealAwake; most methods dereference it, so they
	/// depend on it having been assigned first.
	/// </summary>
	public GameController gc;

	/// <summary>
	/// Name-to-clip table that Play resolves trueClipName against; keys go in through
	/// Dictionary.Add, which throws ArgumentException on a repeated key, so each name can be
	/// registered once.
	/// </summary>
	public Dictionary<string, AudioClip> audioClipDic = new Dictionary<string, AudioClip>();
	/// <summary>
	/// Clips in the fixed order SetupDics indexes by position: entry 0 becomes AddTrait and entry
	/// 395 LaserGunFireEmpty, so inserting or reordering entries shifts every later name onto the
	/// wrong clip.
	/// </summary>
	public List<AudioClip> audioClipRealList = new List<AudioClip>();
	/// <summary>
	/// Music clips that MusicLoad registers by position, indices 0 to 23, so at least 24 entries
	/// are needed the first time the session table is filled.
	/// </summary>
	public List<AudioClip> musicTrackRealList = new List<AudioClip>();
	/// <summary>
	/// Clip names in index order; FindClipNum turns a name into its position here and FindClipName
	/// turns it back, and those positions are what the network calls carry, so both peers need this
	/// list built in the same order.
	/// </summary>
	public List<string> audioClipList = new List<string>();

	/// <summary>
	/// Requested names started during the current frame window; Play adds each name it starts and
	/// skips a later request for the same name unless the request is exempt, and
	/// AudioHandlerLateUpdate empties it.
	/// </summary>
	public List<string> soundList = new List<string>();
	public List<string> musicTracks = new List<string>();
	/// <summary>
	/// Requested names added when Play starts a helper and removed by the stop paths;
	/// cancelSameSound consults it before scanning helpers. A name can appear more than once, and
	/// List.Remove drops one occurrence per stopped helper.
	/// </summary>
	public List<string> soundsPlaying = new List<string>();
	/// <summary>
	/// Gets the same additions as soundsPlaying, but Stop and Fade remove a name only when the
	/// helper had played under 0.1 seconds, while StopObjectSounds, StopAllSounds and
	/// StopSoundsOnDeath remove it unconditionally.
	/// </summary>
	public List<string> soundsPlayingRecently = new List<string>();
	/// <summary>
	/// Any name listed here makes Play skip that exact requested name until AudioHandlerLateUpdate
	/// clears the list.
	/// </summary>
	public List<string> preventPlaying = new List<string>();

    /// <summary>
    /// Set on the first SetupDics call so repeated calls return before re-adding keys, which
    /// Dictionary.Add would reject with an exception.
    /// </summary>
    public bool loadedDics;

	/// <summary>
	/// Template spawned for each played sound; PlayClipAt configures the spawned helper and the
	/// stop paths hand it back with Recycle.
	/// </summary>
	public SoundHelper soundHelperPrefab;
	/// <summary>
	/// Taken from gc.soundHelpersNest in RealAwake when gc is available.
	/// </summary>
	public Transform soundHelpersNestTransform;

	public AudioMixer audioMixer;
	/// <summary>
	/// Output groups chosen in PlayClipAt: twoDSounds for requests flagged twoDSound, threeDSounds
	/// for the rest; PlayFile routes its clips to threeDSounds.
	/// </summary>
	public AudioMixerGroup twoDSounds;
	public AudioMixerGroup threeDSounds;
	public AudioMixerGroup explosions;

	/// <summary>
	/// Step counter for MusicFade2, which stops the music once it reaches 20. SetMusicVol resets it
	/// to 0; without that reset a later fade would run one step, push the counter to 21 and stop
	/// the music at once.
	/// </summary>
	public float fadeOutMusic;
	public float fadeInMusic;

	/// <summary>
	/// Chooses the clip source: false maps audioClipRealList entries by index, true loads .wav
	/// files from disk by name at runtime; it also changes how Play handles a missing clip and
	/// whether MusicPlay2 waits a frame.
	/// </summary>
	public bool readInFiles;

	public bool newCraig;

	/// <summary>
	/// Handles returned by StartCoroutine for the current fade out and fade in; each coroutine sets
	/// its handle back to null when its loop finishes.
	/// </summary>
	public Coroutine musicFadeCoroutine;
	public Coroutine musicFadeInCoroutine;

	/// <summary>
	/// Raised only for the duration of a PlayMust call so the nested Play gets past the load-state
	/// gate and the mustSelectCharacter block.
	/// </summary>
	bool playMust;

	/// <summary>
	/// Singleton setup: the first instance keeps itself across scene loads, later ones destroy
	/// their GameObject. gc is assigned before the check, so even an instance being destroyed has
	/// it set.
	/// </summary>
	public void RealAwake()
	{
		gc = GameController.gameController;

		//Persistent audio source object. Created so the music ambient can deactivate on level exit
		if (audioHandler != this && audioHandler != null)
		{
			// Destroy is deferred to the end of the frame, so the rest of this method still runs
			// on the duplicate.
			Destroy(gameObject);
		}
		else
		{
			audioHandler = this;
			// Keeps this object alive across scene loads so the static reference keeps pointing at
			// a live handler.
			DontDestroyOnLoad(gameObject);
		}


		// Guarded for the case where GameController.gameController is null; the nest transform
		// then keeps its prior value.
		if (gc != null)
		{
			soundHelpersNestTransform = gc.soundHelpersNest.transform;
		}
	}

	/// <summary>
	/// Fills audioClipDic and audioClipList once. With readInFiles false the mapping is synchronous
	/// and complete on return; with it true each name starts a LoadFile coroutine and entries
	/// appear as files finish loading, so early Play calls can miss names.
	/// </summary>
	public void SetupDics()
	{
        if (loadedDics == true)
        {
            return;
        }

        // Flagged before loading starts, so in the readInFiles branch a second call returns even
        // while the first call's file loads are still pending.
        loadedDics = true;

		// Index-based mapping: the position in audioClipRealList decides the clip behind each
		// name, e.g. audioClipRealList[5] is what Play uses for AgentDie1. A shorter list throws
		// ArgumentOutOfRangeException partway, leaving the keys before that point registered.
		if (readInFiles == false)
		{
			//Add new audio clips in reusePoolScript.
			audioClipDic.Add("AddTrait", audioClipRealList[0]);
			audioClipDic.Add("AgentAlert", audioClipRealList[1]);
			audioClipDic.Add("AgentAnnoyed", audioClipRealList[2]);
			audioClipDic.Add("AgentArrest", audioClipRealList[3]);
			audioClipDic.Add("AgentDie", audioClipRealList[4]);
			audioClipDic.Add("AgentDie1", audioClipRealList[5]);
			audioClipDic.Add("AgentDie2", audioClipRealList[6]);
			audioClipDic.Add("AgentDie3", audioClipRealList[7]);
			audioClipDic.Add("AgentEnslave", audioClipRealList[8]);
			audioClipDic.Add("AgentFlee", audioClipRealList[9]);
			audioClipDic.Add("AgentGiant1", audioClipRealList[10]);
			audioClipDic.Add("AgentGiant2", audioClipRealList[11]);
			audioClipDic.Add("AgentGiant3", audioClipRealList[12]);
			audioClipDic.Add("AgentGib", audioClipRealList[13]);
			audioClipDic.Add("AgentInvestigate", audioClipRealList[14]);
			audioClipDic.Add("AgentInvestigate2", audioClipRealList[15]);
			audioClipDic.Add("AgentInvestigate3", audioClipRealList[16]);
			audioClipDic.Add("AgentJoin", audioClipRealList[17]);
			audioClipDic.Add("AgentJoin2", audioClipRealList[18]);
			audioClipDic.Add("AgentJoin3", audioClipRealList[19]);
			audioClipDic.Add("AgentJoke", audioClipRealList[20]);
			audioClipDic.Add("AgentKnockOut", audioClipRealList[21]);
			audioClipDic.Add("AgentKnockOut2", audioClipRealList[22]);
			audioClipDic.Add("AgentKnockOut3", audioClipRealList[23]);
			audioClipDic.Add("AgentLaugh", audioClipRealList[24]);
			audioClipDic.Add("AgentOK", audioClipRealList[25]);
			audioClipDic.Add("AgentOK2", audioClipRealList[26]);
			audioClipDic.Add("AgentRevive", audioClipRealList[27]);
			audioClipDic.Add("AgentReviveZombie", audioClipRealList[28]);
			audioClipDic.Add("AgentRuckus", audioClipRealList[29]);
			audioClipDic.Add("AgentRuckus2", audioClipRealList[30]);
			audioClipDic.Add("AgentRuckus3", audioClipRealList[31]);
			audioClipDic.Add("AgentShrink", audioClipRealList[32]);
			audioClipDic.Add("AgentTalk", audioClipRealList[33]);
			audioClipDic.Add("AgentTalk2", audioClipRealList[34]);
			audioClipDic.Add("AgentTalk3", audioClipRealList[35]);
			audioClipDic.Add("AgentTalk4", audioClipRealList[36]);
			audioClipDic.Add("AgentTalk5", audioClipRealList[37]);
			audioClipDic.Add("AmmoOut1", audioClipRealList[38]);
			audioClipDic.Add("AmmoOut2", audioClipRealList[39]);
			audioClipDic.Add("ArmedMine", audioClipRealList[40]);
			audioClipDic.Add("ArmorBreak", audioClipRealList[41]);
			audioClipDic.Add("BearTrapSnap", audioClipRealList[42]);
			audioClipDic.Add("BeginCombine", audioClipRealList[43]);
			audioClipDic.Add("BigUnlock", audioClipRealList[44]);
			audioClipDic.Add("BiteCannibal", audioClipRealList[45]);
			audioClipDic.Add("BiteCannibal2", audioClipRealList[46]);
			audioClipDic.Add("BiteCannibal3", audioClipRealList[47]);
			audioClipDic.Add("BloodSuck", audioClipRealList[48]);
			audioClipDic.Add("Boombox1", audioClipRealList[49]);
			audioClipDic.Add("Boombox2", audioClipRealList[50]);
			audioClipDic.Add("BulletHitAgent", audioClipRealList[51]);
			audioClipDic.Add("BulletHitIndestructibleObject", audioClipRealList[52]);
			audioClipDic.Add("BulletHitObject", audioClipRealList[53]);
			audioClipDic.Add("BulletHitWall", audioClipRealList[54]);
			audioClipDic.Add("BushDestroy", audioClipRealList[55]);
			audioClipDic.Add("BuyItem", audioClipRealList[56]);
			audioClipDic.Add("BuyUnlock", audioClipRealList[57]);
			audioClipDic.Add("CannibalFinish", audioClipRealList[58]);
			audioClipDic.Add("CantDo", audioClipRealList[59]);
			audioClipDic.Add("ChainsawSwing", audioClipRealList[60]);
			audioClipDic.Add("ChainsawSwing2", audioClipRealList[61]);
			audioClipDic.Add("ChargeIntoSolidWall", audioClipRealList[62]);
			audioClipDic.Add("ChargeLand", audioClipRealList[63]);
			audioClipDic.Add("ChargeLaunch", audioClipRealList[64]);
			audioClipDic.Add("ChargePrepare", audioClipRealList[65]);
			audioClipDic.Add("ChestOpen", audioClipRealList[66]);
			audioClipDic.Add("ChloroformAgent", audioClipRealList[67]);
			audioClipDic.Add("ChloroformAgent2", audioClipRealList[68]);
			audioClipDic.Add("ChooseDisaster", audioClipRealList[69]);
			audioClipDic.Add("ChooseReward", audioClipRealList[70]);
			audioClipDic.Add("ClickButton", audioClipRealList[71]);
			audioClipDic.Add("CloseMenu", audioClipRealList[72]);
			audioClipDic.Add("CombineItem", audioClipRealList[73]);
			audioClipDic.Add("ConveyorBelt", audioClipRealList[74]);
			audioClipDic.Add("Countdown", audioClipRealList[75]);
			audioClipDic.Add("CountdownEnd", audioClipRealList[76]);
			audioClipDic.Add("Depossess", audioClipRealList[77]);
			audioClipDic.Add("DialogueTextCrawl1", audioClipRealList[78]);
			audioClipDic.Add("DialogueTextCrawl2", audioClipRealList[79]);
			audioClipDic.Add("DialogueTextCrawl3", audioClipRealList[80]);
			audioClipDic.Add("DialogueTextCrawl4", audioClipRealList[81]);
			audioClipDic.Add("DialogueTextCrawl5", audioClipRealList[82]);
			audioClipDic.Add("DialogueTextCrawl6", audioClipRealList[83]);
			audioClipDic.Add("DialogueTextCrawl7", audioClipRealList[84]);
			audioClipDic.Add("DialogueTextCrawl8", audioClipRealList[85]);
			audioClipDic.Add("Dizzy", audioClipRealList[86]);
			audioClipDic.Add("DoorClose", audioClipRealList[87]);
			audioClipDic.Add("DoorCloseAI", audioClipRealList[88]);
			audioClipDic.Add("DoorKnock", audioClipRealList[89]);
			audioClipDic.Add("DoorOpen", audioClipRealList[90]);
			audioClipDic.Add("DoorOpenAI", audioClipRealList[91]);
			audioClipDic.Add("DropItem", audioClipRealList[92]);
			audioClipDic.Add("ElectroZap", audioClipRealList[93]);
			audioClipDic.Add("ElectroZap2", audioClipRealList[94]);
			audioClipDic.Add("EquipArmor", audioClipRealList[95]);
			audioClipDic.Add("EquipWeapon", audioClipRealList[96]);
			audioClipDic.Add("ExplodeDizzy", audioClipRealList[97]);
			audioClipDic.Add("ExplodeGiant", audioClipRealList[98]);
			audioClipDic.Add("ExplodeSlime", audioClipRealList[99]);
			audioClipDic.Add("ExplodeWater", audioClipRealList[100]);
			audioClipDic.Add("Explosion", audioClipRealList[101]);
			audioClipDic.Add("ExplosionEMP", audioClipRealList[102]);
			audioClipDic.Add("Fail", audioClipRealList[103]);
			audioClipDic.Add("FallInHole", audioClipRealList[104]);
			audioClipDic.Add("FireballHitAgent", audioClipRealList[105]);
			audioClipDic.Add("FireConstant", audioClipRealList[106]);
			audioClipDic.Add("FireExtinguisherEnd", audioClipRealList[107]);
			audioClipDic.Add("FireExtinguisherFire", audioClipRealList[108]);
			audioClipDic.Add("FireExtinguisherLoop", audioClipRealList[109]);
			audioClipDic.Add("FireHit", audioClipRealList[110]);
			audioClipDic.Add("FireHitShort", audioClipRealList[111]);
			audioClipDic.Add("FireHydrantBreak", audioClipRealList[112]);
			audioClipDic.Add("FirePersist", audioClipRealList[113]);
			audioClipDic.Add("FireSpewerFire", audioClipRealList[114]);
			audioClipDic.Add("FlamethrowerEnd", audioClipRealList[115]);
			audioClipDic.Add("FlamethrowerFire", audioClipRealList[116]);
			audioClipDic.Add("FlamethrowerFire-Old", audioClipRealList[117]);
			audioClipDic.Add("FlamethrowerLoop", audioClipRealList[118]);
			audioClipDic.Add("FlamingBarrelCrackle", audioClipRealList[119]);
			audioClipDic.Add("FloorTrap", audioClipRealList[120]);
			audioClipDic.Add("Freeze", audioClipRealList[121]);
			audioClipDic.Add("FreezeRayFire", audioClipRealList[122]);
			audioClipDic.Add("FreezeRayFireOld", audioClipRealList[123]);
			audioClipDic.Add("GasConstant", audioClipRealList[124]);
			audioClipDic.Add("GasSpawn", audioClipRealList[125]);
			audioClipDic.Add("GhostGibberEnd", audioClipRealList[126]);
			audioClipDic.Add("GhostGibberFire", audioClipRealList[127]);
			audioClipDic.Add("GhostGibberLoop", audioClipRealList[128]);
			audioClipDic.Add("GoInvisible", audioClipRealList[129]);
			audioClipDic.Add("Hack", audioClipRealList[130]);
			audioClipDic.Add("Hack2", audioClipRealList[131]);
			audioClipDic.Add("Heal", audioClipRealList[132]);
			audioClipDic.Add("Hide", audioClipRealList[133]);
			audioClipDic.Add("HideInterface", audioClipRealList[134]);
			audioClipDic.Add("HighVolume", audioClipRealList[135]);
			audioClipDic.Add("Hoist", audioClipRealList[136]);
			audioClipDic.Add("Hypnotize", audioClipRealList[137]);
			audioClipDic.Add("IceBreak", audioClipRealList[138]);
			audioClipDic.Add("ItemFallInHole", audioClipRealList[139]);
			audioClipDic.Add("ItemFallInHole2", audioClipRealList[140]);
			audioClipDic.Add("ItemFallInHoleSmall", audioClipRealList[141]);
			audioClipDic.Add("ItemHitItem", audioClipRealList[142]);
			audioClipDic.Add("Jump", audioClipRealList[143]);
			audioClipDic.Add("JumpIntoWater", audioClipRealList[144]);
			audioClipDic.Add("JumpIntoWater2", audioClipRealList[145]);
			audioClipDic.Add("JumpIntoWater3", audioClipRealList[146]);
			audioClipDic.Add("JumpOutWater", audioClipRealList[147]);
			audioClipDic.Add("KillerPlantBite", audioClipRealList[148]);
			audioClipDic.Add("KillerPlantSnap", audioClipRealList[149]);
			audioClipDic.Add("KillerPlantSnap2", audioClipRealList[150]);
			audioClipDic.Add("KillerPlantSnapOther", audioClipRealList[151]);
			audioClipDic.Add("LampDestroy", audioClipRealList[152]);
			audioClipDic.Add("Land", audioClipRealList[153]);
			audioClipDic.Add("LeafBlowerEnd", audioClipRealList[154]);
			audioClipDic.Add("LeafBlowerFire", audioClipRealList[155]);
			audioClipDic.Add("LeafBlowerLoop", audioClipRealList[156]);
			audioClipDic.Add("LevelUp", audioClipRealList[157]);
			audioClipDic.Add("LevelWarning", audioClipRealList[158]);
			audioClipDic.Add("LoseStatusEffect", audioClipRealList[159]);
			audioClipDic.Add("LungePrepare", audioClipRealList[160]);
			audioClipDic.Add("LungeSwing", audioClipRealList[161]);
			audioClipDic.Add("LungeSwing2", audioClipRealList[162]);
			audioClipDic.Add("MachineGunFire", audioClipRealList[163]);
			audioClipDic.Add("MeleeHitAgentCutLarge", audioClipRealList[164]);
			audioClipDic.Add("MeleeHitAgentCutSmall", audioClipRealList[165]);
			audioClipDic.Add("MeleeHitAgentCutSmall2", audioClipRealList[166]);
			audioClipDic.Add("MeleeHitAgentLarge", audioClipRealList[167]);
			audioClipDic.Add("MeleeHitAgentSmall", audioClipRealList[168]);
			audioClipDic.Add("MeleeHitAgentSmall2", audioClipRealList[169]);
			audioClipDic.Add("MeleeHitAgentSmall3", audioClipRealList[170]);
			audioClipDic.Add("MeleeHitMelee", audioClipRealList[171]);
			audioClipDic.Add("MeleeHitMelee2", audioClipRealList[172]);
			audioClipDic.Add("MeleeHitMelee2-Old", audioClipRealList[173]);
			audioClipDic.Add("MeleeHitMelee3", audioClipRealList[174]);
			audioClipDic.Add("MeleeHitMelee3-Old", audioClipRealList[175]);
			audioClipDic.Add("MeleeHitMelee4", audioClipRealList[176]);
			audioClipDic.Add("MeleeHitMelee5", audioClipRealList[177]);
			audioClipDic.Add("MeleeHitMeleeBlade", audioClipRealList[178]);
			audioClipDic.Add("MeleeHitMeleeBlade2", audioClipRealList[179]);
			audioClipDic.Add("MeleeHitMeleeBlade3", audioClipRealList[180]);
			audioClipDic.Add("MeleeHitMeleeBlade4", audioClipRealList[181]);
			audioClipDic.Add("MeleeWeaponBreak", audioClipRealList[182]);
			audioClipDic.Add("MenuMove", audioClipRealList[183]);
			audioClipDic.Add("MineCart", audioClipRealList[184]);
			audioClipDic.Add("ObjectDestroy", audioClipRealList[185]);
			audioClipDic.Add("OpenMenu", audioClipRealList[186]);
			audioClipDic.Add("OperateTrapDoor", audioClipRealList[187]);
			audioClipDic.Add("Operating", audioClipRealList[188]);
			audioClipDic.Add("OperatingArrest", audioClipRealList[189]);
			audioClipDic.Add("OperatingElectronicsSuccess", audioClipRealList[190]);
			audioClipDic.Add("Paralyzer", audioClipRealList[191]);
			audioClipDic.Add("PistolFire", audioClipRealList[192]);
			audioClipDic.Add("PlayerDeath", audioClipRealList[193]);
			audioClipDic.Add("PoisonDamage", audioClipRealList[194]);
			audioClipDic.Add("Poisoned", audioClipRealList[195]);
			audioClipDic.Add("PolluteWater", audioClipRealList[196]);
			audioClipDic.Add("Possess", audioClipRealList[197]);
			audioClipDic.Add("PourOil", audioClipRealList[198]);
			audioClipDic.Add("PourOil2", audioClipRealList[199]);
			audioClipDic.Add("PourOil3", audioClipRealList[200]);
			audioClipDic.Add("PourOil4", audioClipRealList[201]);
			audioClipDic.Add("PourOil5", audioClipRealList[202]);
			audioClipDic.Add("PushTrap", audioClipRealList[203]);
			audioClipDic.Add("PushTrapHit", audioClipRealList[204]);
			audioClipDic.Add("PushTrapHitWall", audioClipRealList[205]);
			audioClipDic.Add("PushTrapRetract", audioClipRealList[206]);
			audioClipDic.Add("QuestAccept", audioClipRealList[207]);
			audioClipDic.Add("QuestComplete", audioClipRealList[208]);
			audioClipDic.Add("QuestFail", audioClipRealList[209]);
			audioClipDic.Add("RadiationBlast", audioClipRealList[210]);
			audioClipDic.Add("RapOnWindow", audioClipRealList[211]);
			audioClipDic.Add("Recharge", audioClipRealList[212]);
			audioClipDic.Add("RobotDeath", audioClipRealList[213]);
			audioClipDic.Add("RobotWalk", audioClipRealList[214]);
			audioClipDic.Add("RobotWalk2", audioClipRealList[215]);
			audioClipDic.Add("RobotWalk3", audioClipRealList[216]);
			audioClipDic.Add("RobotWalk4", audioClipRealList[217]);
			audioClipDic.Add("RobotWalkLoop", audioClipRealList[218]);
			audioClipDic.Add("RocketLauncherFire", audioClipRealList[219]);
			audioClipDic.Add("RocketLauncherHitIndestructible", audioClipRealList[220]);
			audioClipDic.Add("SawBladeHit", audioClipRealList[221]);
			audioClipDic.Add("SawBladeHit2", audioClipRealList[222]);
			audioClipDic.Add("SawBladeRun", audioClipRealList[223]);
			audioClipDic.Add("SecurityCamSpot", audioClipRealList[224]);
			audioClipDic.Add("SecurityCamTurn", audioClipRealList[225]);
			audioClipDic.Add("SecurityShutdown", audioClipRealList[226]);
			audioClipDic.Add("SelectCharacter", audioClipRealList[227]);
			audioClipDic.Add("SelectCharacter2", audioClipRealList[228]);
			audioClipDic.Add("SelectCharacter3", audioClipRealList[229]);
			audioClipDic.Add("SelectCharacter4", audioClipRealList[230]);
			audioClipDic.Add("SelectItem", audioClipRealList[231]);
			audioClipDic.Add("ShotgunFire", audioClipRealList[232]);
			audioClipDic.Add("ShowInterface", audioClipRealList[233]);
			audioClipDic.Add("ShrinkRayFire", audioClipRealList[234]);
			audioClipDic.Add("SilencedBulletHitObject", audioClipRealList[235]);
			audioClipDic.Add("SilencedGun", audioClipRealList[236]);
			audioClipDic.Add("SilencedGun2", audioClipRealList[237]);
			audioClipDic.Add("SilencedGun3", audioClipRealList[238]);
			audioClipDic.Add("Singe", audioClipRealList[239]);
			audioClipDic.Add("Slip", audioClipRealList[240]);
			audioClipDic.Add("SlipLand", audioClipRealList[241]);
			audioClipDic.Add("SpitFireball", audioClipRealList[242]);
			audioClipDic.Add("SplitScreenSwitch", audioClipRealList[243]);
			audioClipDic.Add("SwingWeaponFist", audioClipRealList[244]);
			audioClipDic.Add("SwingWeaponLarge", audioClipRealList[245]);
			audioClipDic.Add("SwingWeaponSmall", audioClipRealList[246]);
			audioClipDic.Add("TakePicture", audioClipRealList[247]);
			audioClipDic.Add("TaserFire", audioClipRealList[248]);
			audioClipDic.Add("TaserFireFail", audioClipRealList[249]);
			audioClipDic.Add("TaserHitAgent", audioClipRealList[250]);
			audioClipDic.Add("Teleport", audioClipRealList[251]);
			audioClipDic.Add("ThrowItem", audioClipRealList[252]);
			audioClipDic.Add("Train", audioClipRealList[253]);
			audioClipDic.Add("TranquilizerFire", audioClipRealList[254]);
			audioClipDic.Add("TranquilizerHitAgent", audioClipRealList[255]);
			audioClipDic.Add("TrapDoorClose", audioClipRealList[256]);
			audioClipDic.Add("TreeDestroy", audioClipRealList[257]);
			audioClipDic.Add("TreeHit", audioClipRealList[258]);
			audioClipDic.Add("TreeHit2", audioClipRealList[259]);
			audioClipDic.Add("TripLaser", audioClipRealList[260]);
			audioClipDic.Add("TripLaser2", audioClipRealList[261]);
			audioClipDic.Add("UnHide", audioClipRealList[262]);
			audioClipDic.Add("UseBlindenizer", audioClipRealList[263]);
			audioClipDic.Add("UseCigaretteLighter", audioClipRealList[264]);
			audioClipDic.Add("UseCigarettes", audioClipRealList[265]);
			audioClipDic.Add("UseCocaine", audioClipRealList[266]);
			audioClipDic.Add("UseCologne", audioClipRealList[267]);
			audioClipDic.Add("UseDrink", audioClipRealList[268]);
			audioClipDic.Add("UseEarwarpWhistle", audioClipRealList[269]);
			audioClipDic.Add("UseFood", audioClipRealList[270]);
			audioClipDic.Add("UseItemTeleporter", audioClipRealList[271]);
			audioClipDic.Add("UseItemTeleporter2", audioClipRealList[272]);
			audioClipDic.Add("UseItemTeleporter3", audioClipRealList[273]);
			audioClipDic.Add("UseSyringe", audioClipRealList[274]);
			audioClipDic.Add("WallDestroy", audioClipRealList[275]);
			audioClipDic.Add("WaterBlastEnd", audioClipRealList[276]);
			audioClipDic.Add("WaterBlastFire", audioClipRealList[277]);
			audioClipDic.Add("WaterBlastLoop", audioClipRealList[278]);
			audioClipDic.Add("WaterFire", audioClipRealList[279]);
			audioClipDic.Add("WaterHit", audioClipRealList[280]);
			audioClipDic.Add("WaterPistolFire", audioClipRealList[281]);
			audioClipDic.Add("WerewolfSlash1", audioClipRealList[282]);
			audioClipDic.Add("WerewolfSlash1-Old", audioClipRealList[283]);
			audioClipDic.Add("WerewolfSlash2", audioClipRealList[284]);
			audioClipDic.Add("WerewolfSlash2-Old", audioClipRealList[285]);
			audioClipDic.Add("WerewolfTransform", audioClipRealList[286]);
			audioClipDic.Add("WerewolfTransformBack", audioClipRealList[287]);
			audioClipDic.Add("Whoosh2", audioClipRealList[288]);
			audioClipDic.Add("Win", audioClipRealList[289]);
			audioClipDic.Add("WindowDamage", audioClipRealList[290]);
			audioClipDic.Add("WithdrawalDamage", audioClipRealList[291]);
			audioClipDic.Add("WithdrawalStart", audioClipRealList[292]);
			audioClipDic.Add("ZombieSpitCharge", audioClipRealList[293]);
			audioClipDic.Add("ZombieSpitFire", audioClipRealList[294]);
			// Entries from here on are no longer in alphabetical order, so a clip's index has to
			// be read from this list rather than worked out from a sorted position.
			audioClipDic.Add("Intro_Hit", audioClipRealList[295]);
			audioClipDic.Add("Intro_Whoosh", audioClipRealList[296]);
			audioClipDic.Add("TitleScreenLogo", audioClipRealList[297]);
			audioClipDic.Add("ResearchGunFire", audioClipRealList[298]);
			audioClipDic.Add("ResearchGunLoop", audioClipRealList[299]);
			audioClipDic.Add("ResearchGunEnd", audioClipRealList[300]);
			audioClipDic.Add("InstallMalware", audioClipRealList[301]);
			audioClipDic.Add("AlarmButton", audioClipRealList[302]);
			audioClipDic.Add("CopBotDetect", audioClipRealList[303]);
			audioClipDic.Add("ToiletPurge", audioClipRealList[304]);
			audioClipDic.Add("UseNecronomicon", audioClipRealList[305]);
			audioClipDic.Add("Grill", audioClipRealList[306]);
			audioClipDic.Add("QuestCompleteBig", audioClipRealList[307]);
			audioClipDic.Add("ButlerBotClean", audioClipRealList[308]);
			audioClipDic.Add("StatusEffectShift", audioClipRealList[309]);
			audioClipDic.Add("WaterPistolHitAgent", audioClipRealList[310]);
			audioClipDic.Add("TakeMoney", audioClipRealList[311]);
			audioClipDic.Add("SatelliteAdjust", audioClipRealList[312]);
			audioClipDic.Add("SatelliteBroadcast", audioClipRealList[313]);
			audioClipDic.Add("LockdownWallUp", audioClipRealList[314]);
			audioClipDic.Add("LockdownWallDown", audioClipRealList[315]);
			audioClipDic.Add("SpinRecordSuccess", audioClipRealList[316]);
			audioClipDic.Add("SpinRecordFail", audioClipRealList[317]);
			audioClipDic.Add("ToiletTeleportIn", audioClipRealList[318]);
			audioClipDic.Add("ToiletTeleportOut", audioClipRealList[319]);
			audioClipDic.Add("ATMDeposit", audioClipRealList[320]);
			audioClipDic.Add("Rimshot", audioClipRealList[321]);
			audioClipDic.Add("SlideWhistle", audioClipRealList[322]);
			audioClipDic.Add("ManholeOpen", audioClipRealList[323]);
			audioClipDic.Add("GrillOperate", audioClipRealList[324]);
			audioClipDic.Add("LampPostAmbience", audioClipRealList[325]);
			audioClipDic.Add("ComputerAmbience", audioClipRealList[326]);
			audioClipDic.Add("GeneratorAmbience", audioClipRealList[327]);
			audioClipDic.Add("MakeOffering", audioClipRealList[328]);
			audioClipDic.Add("PowerBox", audioClipRealList[329]);
			audioClipDic.Add("GraveyardAmbience", audioClipRealList[330]);
			audioClipDic.Add("SpaAmbience", audioClipRealList[331]);
			audioClipDic.Add("CavernAmbience", audioClipRealList[332]);
			audioClipDic.Add("ParkAmbience", audioClipRealList[333]);
			audioClipDic.Add("MovieScreen", audioClipRealList[334]);
			audioClipDic.Add("AirFiltrationAmbience", audioClipRealList[335]);
			audioClipDic.Add("WallDestroyGlass", audioClipRealList[336]);
			audioClipDic.Add("WallDestroyGlass1", audioClipRealList[337]);
			audioClipDic.Add("WallDestroyGlass2", audioClipRealList[338]);
			audioClipDic.Add("WallDestroyGlass3", audioClipRealList[339]);
			audioClipDic.Add("SpitMeat", audioClipRealList[340]);
			audioClipDic.Add("CopBotCam", audioClipRealList[341]);
			audioClipDic.Add("GeneratorHiss", audioClipRealList[342]);
			audioClipDic.Add("Success", audioClipRealList[343]);
			audioClipDic.Add("ClubMusic", audioClipRealList[344]);
			audioClipDic.Add("ThrowMoneyInWell", audioClipRealList[345]);
			audioClipDic.Add("RefillWaterCannon", audioClipRealList[346]);
			audioClipDic.Add("WaterCannonEnd", audioClipRealList[347]);
			audioClipDic.Add("WaterCannonFire", audioClipRealList[348]);
			audioClipDic.Add("WaterCannonLoop", audioClipRealList[349]);
			audioClipDic.Add("MolotovCocktailBreak", audioClipRealList[350]);
			audioClipDic.Add("EscalatorAmbience", audioClipRealList[351]);
			audioClipDic.Add("CasinoAmbience", audioClipRealList[352]);
			audioClipDic.Add("FloorClear", audioClipRealList[353]);
			audioClipDic.Add("OverclockedGeneratorAmbience", audioClipRealList[354]);
			audioClipDic.Add("ObjectOnFire", audioClipRealList[355]);
			audioClipDic.Add("LevelIntro", audioClipRealList[356]);
			audioClipDic.Add("LaserAmbience", audioClipRealList[357]);
			audioClipDic.Add("TVAmbience", audioClipRealList[358]);
			audioClipDic.Add("SpeechEnding", audioClipRealList[359]);
			audioClipDic.Add("FireworksLoop", audioClipRealList[360]);
			audioClipDic.Add("FireworksFire1", audioClipRealList[361]);
			audioClipDic.Add("FireworksFire2", audioClipRealList[362]);
			audioClipDic.Add("FireworksFire3", audioClipRealList[363]);
			audioClipDic.Add("UseWalkieTalkie", audioClipRealList[364]);
			audioClipDic.Add("UseFireworks", audioClipRealList[365]);
			audioClipDic.Add("RevolverFire1", audioClipRealList[366]);
			audioClipDic.Add("RevolverFire2", audioClipRealList[367]);
			audioClipDic.Add("RevolverFire3", audioClipRealList[368]);
			audioClipDic.Add("UseBooUrn", audioClipRealList[369]);
			audioClipDic.Add("UseMemoryEraser", audioClipRealList[370]);
			audioClipDic.Add("ExplodeWarp", audioClipRealList[371]);
			audioClipDic.Add("ExplodeMonkeyBarrel", audioClipRealList[372]);
			audioClipDic.Add("UseExplosiveStimulator", audioClipRealList[373]);
			audioClipDic.Add("MindControlFire", audioClipRealList[374]);
			audioClipDic.Add("MindControlFire2", audioClipRealList[375]);
			audioClipDic.Add("MindControlFire3", audioClipRealList[376]);
			audioClipDic.Add("ExplodeMindControl", audioClipRealList[377]);
			audioClipDic.Add("ExplodeMindControl2", audioClipRealList[378]);
			audioClipDic.Add("ExplodeMindControl3", audioClipRealList[379]);
			audioClipDic.Add("EnterMech", audioClipRealList[380]);
			audioClipDic.Add("ExitMech", audioClipRealList[381]);
			audioClipDic.Add("UseDeliveryApp", audioClipRealList[382]);
			audioClipDic.Add("Stomp", audioClipRealList[383]);
			audioClipDic.Add("Stomp2", audioClipRealList[384]);
			audioClipDic.Add("Stomp3", audioClipRealList[385]);
			audioClipDic.Add("LaserGunFire", audioClipRealList[386]);
			audioClipDic.Add("LaserGunFire2", audioClipRealList[387]);
			audioClipDic.Add("LaserGunFire3", audioClipRealList[388]);
			audioClipDic.Add("MindControlSuccess", audioClipRealList[389]);
			audioClipDic.Add("MindControlSuccess2", audioClipRealList[390]);
			audioClipDic.Add("MindControlSuccess3", audioClipRealList[391]);
			audioClipDic.Add("DeliverPackage", audioClipRealList[392]);
			audioClipDic.Add("MindControlEnd", audioClipRealList[393]);
			audioClipDic.Add("AmmoOutLaserGun", audioClipRealList[394]);
			// The highest index used is 395, so audioClipRealList needs at least 396 entries for
			// this mapping to finish.
			audioClipDic.Add("LaserGunFireEmpty", audioClipRealList[395]);
		}
		else
		{
			// Each StartCoroutine runs LoadFile up to its first yield and returns, so the loads
			// run side by side and finish in an order set by when each completes; in this mode
			// audioClipList takes that completion order, not the order written here.
			StartCoroutine(LoadFile("Operating"));
			StartCoroutine(LoadFile("OperatingArrest"));
			StartCoroutine(LoadFile("OperatingElectronicsSuccess"));
			StartCoroutine(LoadFile("ShowInterface"));
			StartCoroutine(LoadFile("HideInterface"));
			StartCoroutine(LoadFile("ClickButton"));
			StartCoroutine(LoadFile("SelectItem"));
			StartCoroutine(LoadFile("BuyItem"));
			StartCoroutine(LoadFile("SellItem"));
			StartCoroutine(LoadFile("LevelUp"));
			StartCoroutine(LoadFile("AddTrait"));
			StartCoroutine(LoadFile("ThrowItem"));
			StartCoroutine(LoadFile("DropItem"));
			StartCoroutine(LoadFile("EquipWeapon"));
			StartCoroutine(LoadFile("EquipArmor"));
			StartCoroutine(LoadFile("CombineItem"));
			StartCoroutine(LoadFile("AgentDie"));
			StartCoroutine(LoadFile("AgentDie1"));
			StartCoroutine(LoadFile("AgentDie2"));
			StartCoroutine(LoadFile("AgentDie3"));
			StartCoroutine(LoadFile("PlayerDeath"));
			StartCoroutine(LoadFile("AgentGib"));
			StartCoroutine(LoadFile("ObjectDestroy"));
			StartCoroutine(LoadFile("DoorOpen"));
			StartCoroutine(LoadFile("DoorCloseAI"));
			StartCoroutine(LoadFile("DoorOpenAI"));
			StartCoroutine(LoadFile("DoorClose"));
			StartCoroutine(LoadFile("DoorKnock"));
			StartCoroutine(LoadFile("RapOnWindow"));
			StartCoroutine(LoadFile("Boombox1"));
			StartCoroutine(LoadFile("Boombox2"));
			StartCoroutine(LoadFile("Teleport"));
			StartCoroutine(LoadFile("WallDestroy"));
			StartCoroutine(LoadFile("WindowDamage"));
			StartCoroutine(LoadFile("Explosion"));
			StartCoroutine(LoadFile("RocketLauncherHitIndestructible"));
			StartCoroutine(LoadFile("SwingWeaponFist"));
			StartCoroutine(LoadFile("SwingWeaponSmall"));
			StartCoroutine(LoadFile("SwingWeaponLarge"));
			StartCoroutine(LoadFile("MeleeWeaponBreak"));
			StartCoroutine(LoadFile("ArmorBreak"));
			StartCoroutine(LoadFile("AmmoOut1"));
			StartCoroutine(LoadFile("AmmoOut2"));
			StartCoroutine(LoadFile("FlamethrowerFire"));
			StartCoroutine(LoadFile("FlamethrowerLoop"));
			StartCoroutine(LoadFile("FlamethrowerEnd"));
			StartCoroutine(LoadFile("FreezeRayFire"));
			StartCoroutine(LoadFile("ShrinkRayFire"));
			StartCoroutine(LoadFile("MachineGunFire"));
			StartCoroutine(LoadFile("PistolFire"));
			StartCoroutine(LoadFile("RocketLauncherFire"));
			StartCoroutine(LoadFile("ShotgunFire"));
			StartCoroutine(LoadFile("TranquilizerFire"));
			StartCoroutine(LoadFile("BulletHitAgent"));
			StartCoroutine(LoadFile("BulletHitIndestructibleObject"));
			StartCoroutine(LoadFile("BulletHitObject"));
			StartCoroutine(LoadFile("BulletHitWall"));
			StartCoroutine(LoadFile("MeleeHitMelee"));
			StartCoroutine(LoadFile("MeleeHitMelee2"));
			StartCoroutine(LoadFile("MeleeHitMelee3"));
			StartCoroutine(LoadFile("MeleeHitMelee4"));
			StartCoroutine(LoadFile("MeleeHitMelee5"));
			StartCoroutine(LoadFile("MeleeHitAgentSmall"));
			StartCoroutine(LoadFile("MeleeHitAgentSmall2"));
			StartCoroutine(LoadFile("MeleeHitAgentSmall3"));
			StartCoroutine(LoadFile("MeleeHitAgentLarge"));
			StartCoroutine(LoadFile("MeleeHitAgentCutSmall"));
			StartCoroutine(LoadFile("MeleeHitAgentCutLarge"));
			StartCoroutine(LoadFile("ChloroformAgent"));
			StartCoroutine(LoadFile("ChloroformAgent2"));
			StartCoroutine(LoadFile("TranquilizerHitAgent"));
			StartCoroutine(LoadFile("UseFood"));
			StartCoroutine(LoadFile("UseDrink"));
			StartCoroutine(LoadFile("UseSyringe"));
			StartCoroutine(LoadFile("QuestAccept"));
			StartCoroutine(LoadFile("QuestComplete"));
			StartCoroutine(LoadFile("QuestFail"));
			StartCoroutine(LoadFile("AgentTalk"));
			StartCoroutine(LoadFile("AgentTalk2"));
			StartCoroutine(LoadFile("AgentTalk3"));
			StartCoroutine(LoadFile("AgentTalk4"));
			StartCoroutine(LoadFile("AgentTalk5"));
			StartCoroutine(LoadFile("AgentAlert"));
			StartCoroutine(LoadFile("AgentAnnoyed"));
			StartCoroutine(LoadFile("AgentInvestigate"));
			StartCoroutine(LoadFile("AgentInvestigate2"));
			StartCoroutine(LoadFile("AgentInvestigate3"));
			StartCoroutine(LoadFile("AgentFlee"));
			StartCoroutine(LoadFile("AgentJoin"));
			StartCoroutine(LoadFile("AgentJoin2"));
			StartCoroutine(LoadFile("AgentJoin3"));
			StartCoroutine(LoadFile("AgentOK"));
			StartCoroutine(LoadFile("AgentOK2"));
			StartCoroutine(LoadFile("AgentRuckus"));
			StartCoroutine(LoadFile("AgentRuckus2"));
			StartCoroutine(LoadFile("AgentRuckus3"));
			StartCoroutine(LoadFile("AgentKnockOut"));
			StartCoroutine(LoadFile("AgentKnockOut2"));
			StartCoroutine(LoadFile("AgentKnockOut3"));
			StartCoroutine(LoadFile("AgentGiant1"));
			StartCoroutine(LoadFile("AgentGiant2"));
			StartCoroutine(LoadFile("AgentGiant3"));
			StartCoroutine(LoadFile("AgentShrink"));
			StartCoroutine(LoadFile("AgentJoke"));
			StartCoroutine(LoadFile("ChestOpen"));
			StartCoroutine(LoadFile("CantDo"));
			StartCoroutine(LoadFile("Fail"));
			StartCoroutine(LoadFile("Win"));
			StartCoroutine(LoadFile("BeginCombine"));
			StartCoroutine(LoadFile("Hypnotize"));
			StartCoroutine(LoadFile("OpenMenu"));
			StartCoroutine(LoadFile("CloseMenu"));
			StartCoroutine(LoadFile("MenuMove"));
			StartCoroutine(LoadFile("SplitScreenSwitch"));
			StartCoroutine(LoadFile("ItemHitItem"));
			StartCoroutine(LoadFile("GasSpawn"));
			StartCoroutine(LoadFile("RadiationBlast"));
			StartCoroutine(LoadFile("Freeze"));
			StartCoroutine(LoadFile("IceBreak"));
			StartCoroutine(LoadFile("LungePrepare"));
			StartCoroutine(LoadFile("LungeSwing"));
			StartCoroutine(LoadFile("LungeSwing2"));
			StartCoroutine(LoadFile("ChargePrepare"));
			StartCoroutine(LoadFile("ChargeIntoSolidWall"));
			StartCoroutine(LoadFile("GhostGibberFire"));
			StartCoroutine(LoadFile("GhostGibberLoop"));
			StartCoroutine(LoadFile("GhostGibberEnd"));
			StartCoroutine(LoadFile("GoInvisible"));
			StartCoroutine(LoadFile("LoseStatusEffect"));
			StartCoroutine(LoadFile("HighVolume"));
			StartCoroutine(LoadFile("Hack"));
			StartCoroutine(LoadFile("Hack2"));
			StartCoroutine(LoadFile("FloorTrap"));
			StartCoroutine(LoadFile("OperateTrapDoor"));
			StartCoroutine(LoadFile("TrapDoorClose"));
			StartCoroutine(LoadFile("FirePersist"));
			StartCoroutine(LoadFile("FireSpewerFire"));
			StartCoroutine(LoadFile("FireHit"));
			StartCoroutine(LoadFile("FireHitShort"));
			StartCoroutine(LoadFile("Singe"));
			StartCoroutine(LoadFile("SecurityCamSpot"));
			StartCoroutine(LoadFile("TripLaser"));
			StartCoroutine(LoadFile("TripLaser2"));
			StartCoroutine(LoadFile("SecurityShutdown"));
			StartCoroutine(LoadFile("FallInHole"));
			StartCoroutine(LoadFile("Slip"));
			StartCoroutine(LoadFile("SlipLand"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade2"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade3"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade4"));
			StartCoroutine(LoadFile("BearTrapSnap"));
			StartCoroutine(LoadFile("AgentRevive"));
			StartCoroutine(LoadFile("AgentArrest"));
			StartCoroutine(LoadFile("Heal"));
			StartCoroutine(LoadFile("FireExtinguisherFire"));
			StartCoroutine(LoadFile("FireExtinguisherLoop"));
			StartCoroutine(LoadFile("FireExtinguisherEnd"));
			StartCoroutine(LoadFile("LeafBlowerFire"));
			StartCoroutine(LoadFile("LeafBlowerLoop"));
			StartCoroutine(LoadFile("LeafBlowerEnd"));
			StartCoroutine(LoadFile("WaterBlastFire"));
			StartCoroutine(LoadFile("WaterBlastLoop"));
			StartCoroutine(LoadFile("WaterBlastEnd"));
			StartCoroutine(LoadFile("ExplosionEMP"));
			StartCoroutine(LoadFile("WaterPistolFire"));
			StartCoroutine(LoadFile("WaterHit"));
			StartCoroutine(LoadFile("ChainsawSwing"));
			StartCoroutine(LoadFile("ChainsawSwing2"));
			StartCoroutine(LoadFile("Possess"));
			StartCoroutine(LoadFile("Depossess"));
			StartCoroutine(LoadFile("Hoist"));
			StartCoroutine(LoadFile("TakePicture"));
			StartCoroutine(LoadFile("DialogueTextCrawl1"));
			StartCoroutine(LoadFile("DialogueTextCrawl2"));
			StartCoroutine(LoadFile("DialogueTextCrawl3"));
			StartCoroutine(LoadFile("DialogueTextCrawl4"));
			StartCoroutine(LoadFile("DialogueTextCrawl5"));
			StartCoroutine(LoadFile("DialogueTextCrawl6"));
			StartCoroutine(LoadFile("DialogueTextCrawl7"));
			StartCoroutine(LoadFile("DialogueTextCrawl8"));
			StartCoroutine(LoadFile("BloodSuck"));
			StartCoroutine(LoadFile("LevelWarning"));
			StartCoroutine(LoadFile("Recharge"));
			StartCoroutine(LoadFile("ChargeLand"));
			StartCoroutine(LoadFile("ChargeLaunch"));
			StartCoroutine(LoadFile("AgentLaugh"));
			StartCoroutine(LoadFile("PushTrap"));
			StartCoroutine(LoadFile("PushTrapHit"));
			StartCoroutine(LoadFile("PushTrapHitWall"));
			StartCoroutine(LoadFile("PushTrapRetract"));
			StartCoroutine(LoadFile("Dizzy"));
			StartCoroutine(LoadFile("WerewolfSlash1"));
			StartCoroutine(LoadFile("WerewolfSlash2"));
			StartCoroutine(LoadFile("Intro_Whoosh"));
			StartCoroutine(LoadFile("TitleScreenLogo"));
			StartCoroutine(LoadFile("Intro_Hit"));
			StartCoroutine(LoadFile("BigUnlock"));
			StartCoroutine(LoadFile("BuyUnlock"));
			StartCoroutine(LoadFile("SelectCharacter"));
			StartCoroutine(LoadFile("SelectCharacter2"));
			StartCoroutine(LoadFile("SelectCharacter3"));
			StartCoroutine(LoadFile("SelectCharacter4"));
			StartCoroutine(LoadFile("UseCocaine"));
			StartCoroutine(LoadFile("ArmedMine"));
			StartCoroutine(LoadFile("ExplodeDizzy"));
			StartCoroutine(LoadFile("WerewolfTransform"));
			StartCoroutine(LoadFile("WerewolfTransformBack"));
			StartCoroutine(LoadFile("ElectroZap"));
			StartCoroutine(LoadFile("ElectroZap2"));
			StartCoroutine(LoadFile("PourOil"));
			StartCoroutine(LoadFile("PourOil2"));
			StartCoroutine(LoadFile("PourOil3"));
			StartCoroutine(LoadFile("PourOil4"));
			StartCoroutine(LoadFile("PourOil5"));
			StartCoroutine(LoadFile("ExplodeWater"));
			StartCoroutine(LoadFile("ExplodeSlime"));
			StartCoroutine(LoadFile("ExplodeGiant"));
			StartCoroutine(LoadFile("UseCigaretteLighter"));
			StartCoroutine(LoadFile("ItemFallInHole"));
			StartCoroutine(LoadFile("ItemFallInHole2"));
			StartCoroutine(LoadFile("ItemFallInHoleSmall"));
			StartCoroutine(LoadFile("FireHydrantBreak"));
			StartCoroutine(LoadFile("BushDestroy"));
			StartCoroutine(LoadFile("PolluteWater"));
			StartCoroutine(LoadFile("Hide"));
			StartCoroutine(LoadFile("UnHide"));
			StartCoroutine(LoadFile("BiteCannibal"));
			StartCoroutine(LoadFile("BiteCannibal2"));
			StartCoroutine(LoadFile("BiteCannibal3"));
			StartCoroutine(LoadFile("CannibalFinish"));
			StartCoroutine(LoadFile("JumpIntoWater"));
			StartCoroutine(LoadFile("JumpIntoWater2"));
			StartCoroutine(LoadFile("JumpIntoWater3"));
			StartCoroutine(LoadFile("JumpOutWater"));
			StartCoroutine(LoadFile("Jump"));
			StartCoroutine(LoadFile("Land"));
			StartCoroutine(LoadFile("SilencedGun"));
			StartCoroutine(LoadFile("SilencedGun2"));
			StartCoroutine(LoadFile("SilencedGun3"));
			StartCoroutine(LoadFile("AgentEnslave"));
			StartCoroutine(LoadFile("UseBlindenizer"));
			StartCoroutine(LoadFile("UseEarwarpWhistle"));
			StartCoroutine(LoadFile("Paralyzer"));
			StartCoroutine(LoadFile("SawBladeHit"));
			StartCoroutine(LoadFile("SawBladeHit2"));
			StartCoroutine(LoadFile("TaserFire"));
			StartCoroutine(LoadFile("TaserFireFail"));
			StartCoroutine(LoadFile("TaserHitAgent"));
			StartCoroutine(LoadFile("KillerPlantBite"));
			StartCoroutine(LoadFile("KillerPlantSnap"));
			StartCoroutine(LoadFile("KillerPlantSnap2"));
			StartCoroutine(LoadFile("KillerPlantSnapOther"));
			StartCoroutine(LoadFile("SpitFireball"));
			StartCoroutine(LoadFile("FireballHitAgent"));
			StartCoroutine(LoadFile("WaterFire"));
			StartCoroutine(LoadFile("WithdrawalStart"));
			StartCoroutine(LoadFile("MineCart"));
			StartCoroutine(LoadFile("SecurityCamTurn"));
			StartCoroutine(LoadFile("FlamingBarrelCrackle"));
			StartCoroutine(LoadFile("SawBladeRun"));
			StartCoroutine(LoadFile("GasConstant"));
			StartCoroutine(LoadFile("FireConstant"));
			StartCoroutine(LoadFile("RobotWalk"));
			StartCoroutine(LoadFile("Countdown"));
			StartCoroutine(LoadFile("CountdownEnd"));
			StartCoroutine(LoadFile("AgentReviveZombie"));
			StartCoroutine(LoadFile("ZombieSpitCharge"));
			StartCoroutine(LoadFile("ZombieSpitFire"));
			StartCoroutine(LoadFile("UseCigarettes"));
			StartCoroutine(LoadFile("UseItemTeleporter"));
			StartCoroutine(LoadFile("UseItemTeleporter2"));
			StartCoroutine(LoadFile("UseItemTeleporter3"));
			StartCoroutine(LoadFile("UseCologne"));
			StartCoroutine(LoadFile("WithdrawalDamage"));
			StartCoroutine(LoadFile("Poisoned"));
			StartCoroutine(LoadFile("PoisonDamage"));
			StartCoroutine(LoadFile("LampDestroy"));
			StartCoroutine(LoadFile("ChooseDisaster"));
			StartCoroutine(LoadFile("ChooseReward"));
			StartCoroutine(LoadFile("TreeDestroy"));
			StartCoroutine(LoadFile("RobotDeath"));
			StartCoroutine(LoadFile("ConveyorBelt"));
			StartCoroutine(LoadFile("SilencedBulletHitObject"));
			StartCoroutine(LoadFile("Train"));
			StartCoroutine(LoadFile("ResearchGunFire"));
			StartCoroutine(LoadFile("ResearchGunLoop"));
			StartCoroutine(LoadFile("ResearchGunEnd"));
			StartCoroutine(LoadFile("InstallMalware"));
			StartCoroutine(LoadFile("SpinRecordSuccess"));
			StartCoroutine(LoadFile("SpinRecordFail"));
			StartCoroutine(LoadFile("AlarmButton"));
			StartCoroutine(LoadFile("CopBotDetect"));
			StartCoroutine(LoadFile("ToiletTeleportIn"));
			StartCoroutine(LoadFile("ToiletTeleportOut"));
			StartCoroutine(LoadFile("ToiletPurge"));
			StartCoroutine(LoadFile("UseNecronomicon"));
			StartCoroutine(LoadFile("Grill"));
			StartCoroutine(LoadFile("QuestCompleteBig"));
			StartCoroutine(LoadFile("ButlerBotClean"));
			StartCoroutine(LoadFile("PowerBox"));
			StartCoroutine(LoadFile("StatusEffectShift"));
			StartCoroutine(LoadFile("WaterPistolHitAgent"));
			StartCoroutine(LoadFile("LockdownWallUp"));
			StartCoroutine(LoadFile("LockdownWallDown"));
			StartCoroutine(LoadFile("ClubMusic"));
			StartCoroutine(LoadFile("BadMusic1"));
			StartCoroutine(LoadFile("BadMusic2"));
			StartCoroutine(LoadFile("TakeMoney"));
			StartCoroutine(LoadFile("SatelliteAdjust"));
			StartCoroutine(LoadFile("SatelliteBroadcast"));
			StartCoroutine(LoadFile("MovieScreen"));
			StartCoroutine(LoadFile("Rimshot"));
			StartCoroutine(LoadFile("SlideWhistle"));
			StartCoroutine(LoadFile("ThrowMoneyInWell"));
			StartCoroutine(LoadFile("ATMDeposit"));
			StartCoroutine(LoadFile("Rimshot"));
			StartCoroutine(LoadFile("SlideWhistle"));
			StartCoroutine(LoadFile("ManholeOpen"));
			StartCoroutine(LoadFile("GrillOperate"));
			StartCoroutine(LoadFile("LampPostAmbience"));
			StartCoroutine(LoadFile("ComputerAmbience"));
			StartCoroutine(LoadFile("GeneratorAmbience"));
			StartCoroutine(LoadFile("MakeOffering"));
			StartCoroutine(LoadFile("GraveyardAmbience"));
			StartCoroutine(LoadFile("SpaAmbience"));
			StartCoroutine(LoadFile("CavernAmbience"));
			StartCoroutine(LoadFile("ParkAmbience"));
			StartCoroutine(LoadFile("MovieScreen"));
			StartCoroutine(LoadFile("AirFiltrationAmbience"));
			StartCoroutine(LoadFile("WallDestroyGlass"));
			StartCoroutine(LoadFile("WallDestroyGlass1"));
			StartCoroutine(LoadFile("WallDestroyGlass2"));
			StartCoroutine(LoadFile("WallDestroyGlass3"));
			StartCoroutine(LoadFile("SpitMeat"));
			StartCoroutine(LoadFile("CopBotCam"));
			StartCoroutine(LoadFile("GeneratorHiss"));
			StartCoroutine(LoadFile("Success"));
			StartCoroutine(LoadFile("ClubMusic"));
			StartCoroutine(LoadFile("RefillWaterCannon"));
			StartCoroutine(LoadFile("WaterCannonEnd"));
			StartCoroutine(LoadFile("WaterCannonFire"));
			StartCoroutine(LoadFile("WaterCannonLoop"));
			StartCoroutine(LoadFile("MolotovCocktailBreak"));
			StartCoroutine(LoadFile("EscalatorAmbience"));
			StartCoroutine(LoadFile("CasinoAmbience"));
			StartCoroutine(LoadFile("FloorClear"));
			StartCoroutine(LoadFile("OverclockedGeneratorAmbience"));
			StartCoroutine(LoadFile("ObjectOnFire"));
			StartCoroutine(LoadFile("LevelIntro"));
			StartCoroutine(LoadFile("LaserAmbience"));
			StartCoroutine(LoadFile("TVAmbience"));
			StartCoroutine(LoadFile("SpeechEnding"));
			StartCoroutine(LoadFile("FireworksLoop"));
			StartCoroutine(LoadFile("FireworksFire1"));
			StartCoroutine(LoadFile("FireworksFire2"));
			StartCoroutine(LoadFile("FireworksFire3"));
			StartCoroutine(LoadFile("UseWalkieTalkie"));
			StartCoroutine(LoadFile("UseFireworks"));
			StartCoroutine(LoadFile("RevolverFire1"));
			StartCoroutine(LoadFile("RevolverFire2"));
			StartCoroutine(LoadFile("RevolverFire3"));
			StartCoroutine(LoadFile("UseBooUrn"));
			StartCoroutine(LoadFile("UseMemoryEraser"));
			StartCoroutine(LoadFile("ExplodeWarp"));
			StartCoroutine(LoadFile("ExplodeMonkeyBarrel"));
			StartCoroutine(LoadFile("UseExplosiveStimulator"));
			StartCoroutine(LoadFile("MindControlFire"));
			StartCoroutine(LoadFile("MindControlFire2"));
			StartCoroutine(LoadFile("MindControlFire3"));
			StartCoroutine(LoadFile("ExplodeMindControl"));
			StartCoroutine(LoadFile("ExplodeMindControl2"));
			StartCoroutine(LoadFile("ExplodeMindControl3"));
			StartCoroutine(LoadFile("EnterMech"));
			StartCoroutine(LoadFile("ExitMech"));
			StartCoroutine(LoadFile("UseDeliveryApp"));
			StartCoroutine(LoadFile("Stomp"));
			StartCoroutine(LoadFile("Stomp2"));
			StartCoroutine(LoadFile("Stomp3"));
			StartCoroutine(LoadFile("LaserGunFire"));
			StartCoroutine(LoadFile("LaserGunFire2"));
			StartCoroutine(LoadFile("LaserGunFire3"));
			StartCoroutine(LoadFile("MindControlSuccess"));
			StartCoroutine(LoadFile("MindControlSuccess2"));
			StartCoroutine(LoadFile("MindControlSuccess3"));
			StartCoroutine(LoadFile("DeliverPackage"));
			StartCoroutine(LoadFile("MindControlEnd"));
			StartCoroutine(LoadFile("AmmoOutLaserGun"));
			StartCoroutine(LoadFile("LaserGunFireEmpty"));
		}

		//Populate the audio clip list
		foreach (KeyValuePair<string, AudioClip> keyVal in audioClipDic)
		{
			// With readInFiles false this copies every registered key into audioClipList, giving
			// the index order FindClipNum uses. With readInFiles true every LoadFile above has
			// paused at its first yield, so the dictionary is still empty here and LoadFile adds
			// the names itself.
			audioClipList.Add(keyVal.Key);
		}
	}

	/// <summary>
	/// Builds the session's music table on first use, then schedules MusicLoad2 to pick the track
	/// for the current level or mode.
	/// </summary>
	public void MusicLoad()
	{
		musicTracks = gc.sessionDataBig.musicTracks;

		// Filled only while empty, so repeated MusicLoad calls against the same table do not
		// re-add keys, which Dictionary.Add would reject.
		if (gc.sessionDataBig.musicTrackDic.Count == 0)
		{
			// Positions in musicTrackRealList are fixed from index 0 (Level1_1) to 23
			// (TitleScreen) and are not grouped by level: Level4_1 is index 13, after
			// Track_Hype_v4 at 12.
			gc.sessionDataBig.musicTrackDic.Add("Level1_1", musicTrackRealList[0]);
			gc.sessionDataBig.musicTrackDic.Add("Level1_2", musicTrackRealList[1]);
			gc.sessionDataBig.musicTrackDic.Add("Level1_3", musicTrackRealList[2]);
			gc.sessionDataBig.musicTrackDic.Add("Level2_1", musicTrackRealList[3]);
			gc.sessionDataBig.musicTrackDic.Add("Level2_2", musicTrackRealList[4]);
			gc.sessionDataBig.musicTrackDic.Add("Level2_3", musicTrackRealList[5]);
			gc.sessionDataBig.musicTrackDic.Add("Level3_1", musicTrackRealList[6]);
			gc.sessionDataBig.musicTrackDic.Add("Level3_2", musicTrackRealList[7]);
			gc.sessionDataBig.musicTrackDic.Add("Level3_3", musicTrackRealList[8]);
			gc.sessionDataBig.musicTrackDic.Add("Intro_Loop", musicTrackRealList[9]);
			gc.sessionDataBig.musicTrackDic.Add("Track_A_Tutorial_Start", musicTrackRealList[10]);
			gc.sessionDataBig.musicTrackDic.Add("Home_Base_v2", musicTrackRealList[11]);
			gc.sessionDataBig.musicTrackDic.Add("Track_Hype_v4", musicTrackRealList[12]);
			gc.sessionDataBig.musicTrackDic.Add("Level4_1", musicTrackRealList[13]);
			gc.sessionDataBig.musicTrackDic.Add("Level4_2", musicTrackRealList[14]);
			gc.sessionDataBig.musicTrackDic.Add("Level4_3", musicTrackRealList[15]);
			gc.sessionDataBig.musicTrackDic.Add("Level5_1", musicTrackRealList[16]);
			gc.sessionDataBig.musicTrackDic.Add("Level5_2", musicTrackRealList[17]);
			gc.sessionDataBig.musicTrackDic.Add("Level5_3", musicTrackRealList[18]);
			gc.sessionDataBig.musicTrackDic.Add("Level6", musicTrackRealList[19]);
			gc.sessionDataBig.musicTrackDic.Add("Credits", musicTrackRealList[20]);
			gc.sessionDataBig.musicTrackDic.Add("SpeechMain", musicTrackRealList[21]);
			gc.sessionDataBig.musicTrackDic.Add("SpeechEnding", musicTrackRealList[22]);
			gc.sessionDataBig.musicTrackDic.Add("TitleScreen", musicTrackRealList[23]);
		}

		// Track selection happens in the coroutine after a delay, so the clip is not yet set when
		// MusicLoad returns; MusicPlay started within that delay plays whatever clip
		// gc.musicPlayer already had.
		StartCoroutine(MusicLoad2());
	}

	/// <summary>
	/// Turns the mode into a track number, then maps it to a key through one of five tables: custom
	/// level, short demo, full demo, QuickGame or normal. A number a table does not list leaves
	/// gc.musicPlayer.clip unchanged.
	/// </summary>
	IEnumerator MusicLoad2()
	{
		// WaitForSeconds counts scaled time, so a timeScale of 0 holds the selection until time
		// resumes.
		yield return new WaitForSeconds(0.1f);

		int myTrackNumber = 0;

		// Demo numbering is one ahead of demoMusicTrack, which MusicPlay2 advances after each
		// play; demoMusicTrack 0 selects case 1.
		if (gc.demoMode == true)
		{
			myTrackNumber = gc.sessionDataBig.demoMusicTrack + 1;
		}
		else if (gc.levelType == "Tutorial")
		{
			// Negative sentinels keep tutorial and home base out of the level range: the QuickGame
			// and normal tables map -10 to Intro_Loop and -9 to Home_Base_v2, while the demo
			// tables have no case for them.
			myTrackNumber = -10;
		}
		else if (gc.levelType == "HomeBase")
		{
			myTrackNumber = -9;
		}
		else
		{
			// Regular levels use curLevel directly, so level 5 looks up case 5 in whichever table
			// applies.
			myTrackNumber = gc.sessionDataBig.curLevel;
		}

		// Overrides the number above for levels 2 and 3 only, in every mode, because it runs after
		// the other assignments: curLevel 3 becomes 10, which the normal table maps to Level4_1
		// and the QuickGame table to Level5_2 or Level5_3.
		if (gc.oneTimeVersion == true)
		{
			if (gc.sessionDataBig.curLevel == 2)
			{
				myTrackNumber = 7;
			}
			else if (gc.sessionDataBig.curLevel == 3)
			{
				myTrackNumber = 10;
			}
		}

		// A custom level ignores myTrackNumber and uses its own music key; an empty, None or null
		// value leaves the current clip in place.
		if (gc.customLevel == true)
		{
            try
            {
                if (gc.loadLevel.customLevel.levelMusic != "" && gc.loadLevel.customLevel.levelMusic != "None" &&
                gc.loadLevel.customLevel.levelMusic != null)
                {
                    gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic[gc.loadLevel.customLevel.levelMusic];
                }
            }
            catch
            {
                // A key missing from musicTrackDic throws KeyNotFoundException inside the try; it
                // is logged here and the clip stays as it was.
                Debug.LogError("Error loading custom level music");
            }
		}
		else if (gc.demoMode == true && gc.sessionDataBig.demoAllMusic == false)
		{
			// Short demo: numbers 1 to 6 play Track_Hype_v4 and then the third track of each of
			// the five level groups.
			switch (myTrackNumber)
			{
				case 1:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Track_Hype_v4"];
					break;
				case 2:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_3"];
					break;
				case 3:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_3"];
					break;
				case 4:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_3"];
					break;
				case 5:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_3"];
					break;
				case 6:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_3"];
					break;
			}
		}
		else if (gc.demoMode == true)
		{
			// Full demo: numbers 1 to 16 walk the level tracks in order (5 gives Level2_2, 16
			// gives Level6) and 17 gives Track_Hype_v4.
			switch (myTrackNumber)
			{
				case 1:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_1"];
					break;
				case 2:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_2"];
					break;
				case 3:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_3"];
					break;
				case 4:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_1"];
					break;
				case 5:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_2"];
					break;
				case 6:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_3"];
					break;
				case 7:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_1"];
					break;
				case 8:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_2"];
					break;
				case 9:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_3"];
					break;
				case 10:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_1"];
					break;
				case 11:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_2"];
					break;
				case 12:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_3"];
					break;
				case 13:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_1"];
					break;
				case 14:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_2"];
					break;
				case 15:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_3"];
					break;
				case 16:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level6"];
					break;
				case 17:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Track_Hype_v4"];
					break;
			}
		}
		else if (gc.challenges.Contains("QuickGame"))
		{
			// QuickGame covers a run in 11 numbers: odd numbers 1 to 9 open a level group with its
			// _1 track, even numbers 2 to 10 pick _3 or _2 from the level feeling check, and 11 is
			// Level6.
			switch (myTrackNumber)
			{
				case -10:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Intro_Loop"];
					break;
				case -9:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Home_Base_v2"];
					break;
				case 1:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_1"];
					break;
				case 2:
					// If DoesNextLevelHaveFeeling(true) reports true the third track plays,
					// otherwise the second; QuickGame level 4, for example, gives Level2_3 or
					// Level2_2.
					if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(true) == true)
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_3"];
					}
					else
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_2"];
					}
					break;
				case 3:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_1"];
					break;
				case 4:
					if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(true) == true)
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_3"];
					}
					else
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_2"];
					}
					break;
				case 5:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_1"];
					break;
				case 6:
					if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(true) == true)
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_3"];
					}
					else
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_2"];
					}
					break;
				case 7:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_1"];
					break;
				case 8:
					if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(true) == true)
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_3"];
					}
					else
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_2"];
					}
					break;
				case 9:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_1"];
					break;
				case 10:
					if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(true) == true)
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_3"];
					}
					else
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_2"];
					}
					break;
				case 11:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level6"];
					break;
			}
		}
		else
		{
			// Normal runs use three levels per group: level n maps to group (n - 1) / 3 + 1 and
			// track (n - 1) % 3 + 1, so level 8 is Level3_2.
			switch (myTrackNumber)
			{
				case -10:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Intro_Loop"];
					break;
				case -9:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Home_Base_v2"];
					break;
				case 1:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_1"];
					break;
				case 2:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_2"];
					break;
				case 3:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_3"];
					break;
				case 4:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_1"];
					break;
				case 5:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_2"];
					break;
				case 6:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_3"];
					break;
				case 7:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_1"];
					break;
				case 8:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_2"];
					break;
				case 9:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_3"];
					break;
				case 10:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_1"];
					break;
				case 11:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_2"];
					break;
				case 12:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_3"];
					break;
				case 13:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_1"];
					break;
				case 14:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_2"];
					break;
				case 15:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_3"];
					break;
				// Level 16 is the only number that reaches Level6 here; any other number, such as
				// 0 or 17, matches no case and keeps the previous clip.
				case 16:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level6"];
					break;
			}
		}
	}

	/// <summary>
	/// Starts playback through MusicPlay2 only when music is enabled; with music off nothing runs,
	/// including the demo track advance.
	/// </summary>
	public void MusicPlay()
	{
		if (gc.musicOn == true)
		{
			StartCoroutine(MusicPlay2());
		}
	}

	/// <summary>
	/// Plays the assigned clip on a loop, pauses straight away when gc.outOfFocus is set, then
	/// applies the volume setting and, in demo mode, advances to the next demo track.
	/// </summary>
	private IEnumerator MusicPlay2()
	{
		if (readInFiles == false)
		{
			//Wait one tick before playing music so the above update functions can work
			yield return null; //Yield here or else some sounds won't play on level load
		}

        gc.musicPlayer.loop = true;
		gc.musicPlayer.Play();

		if (gc.outOfFocus == true)
		{
			gc.musicPlayer.Pause();
		}

		// SetMusicVol also zeroes the fade counters, so a fade that ran before this play does not
		// cut the new track short.
		SetMusicVol();

		//Music demo
		if (gc.demoMode == true)
		{
			// Advances demoMusicTrack after playing and wraps values above the total to 0. With
			// totalTracks 5 the sequence is 0 to 5 then 0 again, which MusicLoad2 turns into cases
			// 1 to 6; with 15 it gives cases 1 to 16.
			gc.sessionDataBig.demoMusicTrack++;

			int totalTracks = 5;

			if (gc.sessionDataBig.demoAllMusic == true)
			{
				totalTracks = 15;
			}

			if (gc.sessionDataBig.demoMusicTrack > totalTracks)
			{
				gc.sessionDataBig.demoMusicTrack = 0;
			}
		}
	}

	/// <summary>
	/// Stops gc.musicPlayer at once, without fading; guarded by musicOn like the other music calls.
	/// </summary>
	public void MusicStop()
	{
		if (gc.musicOn == true)
		{
			gc.musicPlayer.Stop();
		}
	}

	/// <summary>
	/// Starts MusicFade2 and keeps its handle; a second call while a fade runs starts another
	/// coroutine on the same fadeOutMusic counter, so both advance it.
	/// </summary>
	public void MusicFade()
	{
		if (gc.musicOn == true)
		{
			musicFadeCoroutine = StartCoroutine(MusicFade2());
		}
	}

	/// <summary>
	/// Lowers the volume each frame by 0.07 times the setting factor and stops the player on the
	/// 20th step. At musicVolume 100 the factor is 1, so a volume of 1 from SetMusicVol drops to 0
	/// or below by the 15th frame; at musicVolume 50 the step is 0.035 against a starting 0.25.
	/// </summary>
	public IEnumerator MusicFade2()
	{
		do
		{
			float trueVol = 1f;
			// Debug mode fixes the factor at 0.8 regardless of the setting; SetMusicVol uses 0.7
			// in the same case.
			if (gc.debugMode == true)
			{
				trueVol *= 0.8f;
			}
			else
			{
				trueVol *= gc.musicVolume / 100f;
			}

			gc.musicPlayer.volume -= trueVol * 0.07f;

			fadeOutMusic++;

			// The stop happens inside the loop on the 20th step, before the final yield, so the
			// coroutine ends one frame after the music stops.
			if (fadeOutMusic >= 20)
			{
				gc.musicPlayer.Stop();
			}
			yield return null;
		} while (fadeOutMusic < 20);

		musicFadeCoroutine = null;
	}

	/// <summary>
	/// Starts MusicFadeIn2, which ramps from 0 back up to the volume gc.musicPlayer had at the
	/// moment of the call.
	/// </summary>
	public void MusicFadeIn()
	{
		if (gc.musicOn == true)
		{
			musicFadeInCoroutine = StartCoroutine(MusicFadeIn2());
		}
	}

	public IEnumerator MusicFadeIn2()
	{
		// The target is captured before zeroing, so this relies on a volume already having been
		// set, for example by SetMusicVol; in debug mode the target is fixed at 0.8 instead.
		float myVol = gc.musicPlayer.volume;
		gc.musicPlayer.volume = 0f;
		if (gc.debugMode == true)
		{
			myVol = 0.8f;
		}

		do
		{
			float trueVol = 1f;
			if (gc.debugMode == true)
			{
				trueVol *= 0.8f;
			}
			else
			{
				trueVol *= gc.musicVolume / 100f;
			}

			// The step is 1% of the setting factor per frame: at musicVolume 50 SetMusicVol left
			// 0.25 and the step is 0.005, so the ramp takes 50 frames. A target of 0 ends after
			// one pass, since the do-while tests afterwards.
			gc.musicPlayer.volume += trueVol * 0.01f;
			yield return null;
		} while (gc.musicPlayer.volume < myVol);

		// Snaps to the exact target, because the last step can overshoot it.
		gc.musicPlayer.volume = myVol;

		musicFadeInCoroutine = null;
	}

	/// <summary>
	/// Volume is the setting fraction squared: musicVolume 50 gives 0.5 and then 0.25, debug mode
	/// gives 0.7 squared, 0.49. Resetting both fade counters also restarts MusicFade2's 20-step
	/// count.
	/// </summary>
	public void SetMusicVol()
	{
		float trueVol = 1f;
		if (gc.debugMode == true)
		{
			trueVol *= 0.7f;
		}
		else
		{
			trueVol *= gc.musicVolume / 100f;
		}
		trueVol = Mathf.Pow(trueVol, 2f);

		gc.musicPlayer.volume = trueVol;

		fadeOutMusic = 0f;
		fadeInMusic = 0f;
	}

	/// <summary>
	/// True if any helper in gc.soundHelperList has this requested name and owner. Helpers store
	/// the name passed to Play, not the resolved clip, so a sound started as ExplodeBig is found
	/// under ExplodeBig, not Explosion.
	/// </summary>
	public bool IsPlaying(PlayfieldObject playfieldObject, string clipName)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].playfieldObject == playfieldObject)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Same match as IsPlaying, narrowed to helpers whose clipTicks is still 0.
	/// </summary>
	public bool JustStartedPlaying(PlayfieldObject playfieldObject, string clipName)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].playfieldObject == playfieldObject && gc.soundHelperList[i].clipTicks == 0)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Shortens pending playOnEnd timers to cover frames skipped during a freeze: with deltaTime
	/// 0.02 and frames 4, each positive playOnEndTime drops by 0.1. Helpers whose timer is 0 or
	/// less are left alone.
	/// </summary>
	public void AccountForFreezeFrames(int frames)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].playOnEndTime > 0f)
			{
				gc.soundHelperList[i].playOnEndTime -= (frames + 1) * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// In multiplayer the host sends an RPC and a client sends a command, each carrying the owner's
	/// objectNetID and the clip's index from FindClipNum; the sound then stops locally either way.
	/// </summary>
	public void StopOnClients(PlayfieldObject playfieldObject, string clipName)
	{
		if (gc.multiplayerMode == true)
		{
			if (gc.serverPlayer == true)
			{
				gc.playerAgent.objectMultPlayfield.CallRpcStopAudio(playfieldObject.objectNetID, FindClipNum(clipName));
			}
			else
			{
				gc.playerAgent.objectMultPlayfield.CallCmdStopAudio(playfieldObject.objectNetID, FindClipNum(clipName));
			}
		}

		Stop(playfieldObject, clipName);
	}

	/// <summary>
	/// Ends every helper matching both the requested name and the owner, not just the first. For
	/// each match it marks clipLength -1, updates the bookkeeping lists, plays the playOnStop
	/// follow-up and recycles the helper unless it is already being destroyed.
	/// </summary>
	public void Stop(PlayfieldObject playfieldObject, string clipName)
	{
		List<SoundHelper> soundHelperList = gc.soundHelperList;

		for (int i = 0; i < soundHelperList.Count; i++)
		{
			SoundHelper soundHelper = soundHelperList[i];

			if (soundHelper.clipName == clipName && soundHelper.playfieldObject == playfieldObject)
			{
				soundHelper.clipLength = -1;
				soundsPlaying.Remove(clipName);

				// soundsPlayingRecently keeps the name when the helper had played 0.1 seconds or
				// more; stopping within the first 0.1 seconds removes it.
				if (soundHelper.currentTime < 0.1f)
				{
					soundsPlayingRecently.Remove(clipName);
				}

				// The follow-up, such as FlamethrowerEnd after FlamethrowerLoop, plays only when
				// the helper was not already fading (fadeOut below 0). It goes through Play, so it
				// meets the same gates and duplicate checks as any other request.
				if (soundHelper.playOnStop != "" && soundHelper.fadeOut < 0f)
				{
					Play(playfieldObject, soundHelper.playOnStop);
				}

				// Helpers flagged destroying are not recycled again here.
				if (soundHelper.destroying == false)
				{
					soundHelper.go.Recycle();
				}
			}
		}
	}

	//Stops all sounds for a specific object
	public void StopObjectSounds(PlayfieldObject playfieldObject)
	{
		// Like Stop, but matches on owner alone and removes names from soundsPlayingRecently
		// regardless of how long they played.
		List<SoundHelper> soundHelperList = gc.soundHelperList;

		for (int i = 0; i < soundHelperList.Count; i++)
		{
			SoundHelper soundHelper = soundHelperList[i];
			if (soundHelper.playfieldObject == playfieldObject)
			{
				soundHelper.clipLength = -1;
				soundsPlaying.Remove(soundHelper.clipName);
				soundsPlayingRecently.Remove(soundHelper.clipName);

				if (soundHelper.playOnStop != "" && soundHelper.fadeOut < 0f)
				{
					Play(playfieldObject, soundHelper.playOnStop);
				}

				if (soundHelper.destroying == false)
				{
					soundHelper.go.Recycle();
				}
			}
		}
	}
	
	/// <summary>
	/// Network wrapper for Fade, using the same host-RPC or client-command split and clip index as
	/// StopOnClients.
	/// </summary>
	public void FadeOnClients(PlayfieldObject playfieldObject, string clipName)
	{
		if (gc.multiplayerMode == true)
		{
			if (gc.serverPlayer == true)
			{
				gc.playerAgent.objectMultPlayfield.CallRpcFadeAudio(playfieldObject.objectNetID, FindClipNum(clipName));
			}
			else
			{
				gc.playerAgent.objectMultPlayfield.CallCmdFadeAudio(playfieldObject.objectNetID, FindClipNum(clipName));
			}
		}

		Fade(playfieldObject, clipName);
	}

	/// <summary>
	/// Two outcomes per matching helper: if it has a playOnStop follow-up it is stopped at once and
	/// the follow-up plays; otherwise a helper not yet fading gets fadeOut 0.
	/// </summary>
	public void Fade(PlayfieldObject playfieldObject, string clipName)
	{
		List<SoundHelper> soundHelperList = gc.soundHelperList;

		for (int i = 0; i < soundHelperList.Count; i++)
		{
			SoundHelper soundHelper = soundHelperList[i];

			if (soundHelper.clipName == clipName && soundHelper.playfieldObject == playfieldObject)
			{
				// Sounds with an end clip never fade here; Fade on LeafBlowerLoop, for example,
				// stops it and plays LeafBlowerEnd immediately.
				if (soundHelper.playOnStop != "")
				{
					soundHelper.clipLength = -1;
					soundsPlaying.Remove(clipName);

					if (soundHelper.currentTime < 0.1f)
					{
						soundsPlayingRecently.Remove(clipName);
					}

					Play(playfieldObject, soundHelper.playOnStop);

					if (soundHelper.destroying == false)
					{
						soundHelper.go.Recycle();
					}
				}
				else if (soundHelper.fadeOut == -1)
				{
					// Only moves fadeOut from -1 to 0, so repeating Fade while a fade is in
					// progress does not restart it.
					soundHelper.fadeOut = 0;
				}
			}
		}
	}

	/// <summary>
	/// Stops every helper except the listed level and quest stingers, which keep playing. Unlike
	/// Stop, it plays no playOnStop follow-ups.
	/// </summary>
	public void StopAllSounds()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			bool skip = false;
			// The exempt names are compared with the requested name stored on the helper.
			// PauseAllSounds uses a different list: it adds Spawn, SpawnOnClients and the equip,
			// select, buy and sell sounds, and lacks ExplodeGiant.
			if (gc.soundHelperList[i].clipName == "LevelUp" ||
				gc.soundHelperList[i].clipName == "QuestFail" ||
				gc.soundHelperList[i].clipName == "QuestComplete" ||
				gc.soundHelperList[i].clipName == "BigUnlock" ||
				gc.soundHelperList[i].clipName == "ExplodeGiant" ||
				gc.soundHelperList[i].clipName == "QuestCompleteBig" ||
				gc.soundHelperList[i].clipName == "FloorClear" ||
				gc.soundHelperList[i].clipName == "LevelIntro")
			{
				skip = true;
			}

			if (skip == false)
			{
				gc.soundHelperList[i].clipLength = -1;
				soundsPlaying.Remove(gc.soundHelperList[i].clipName);
				soundsPlayingRecently.Remove(gc.soundHelperList[i].clipName);

				if (gc.soundHelperList[i].destroying == false)
				{
					gc.soundHelperList[i].go.Recycle();
				}
			}
		}

		// Second pass repeats while any non-exempt helper is still found in gc.soundHelperList,
		// recycling those not already being destroyed; the loop exits only on a pass that finds
		// none.
		bool doneProcessing = false;

		do
		{
			doneProcessing = false;

			for (int i = 0; i < gc.soundHelperList.Count; i++)
			{
				bool skip = false;
				if (gc.soundHelperList[i].clipName == "LevelUp" ||
					gc.soundHelperList[i].clipName == "QuestFail" ||
					gc.soundHelperList[i].clipName == "QuestComplete" ||
					gc.soundHelperList[i].clipName == "BigUnlock" ||
					gc.soundHelperList[i].clipName == "ExplodeGiant" ||
					gc.soundHelperList[i].clipName == "QuestCompleteBig" ||
					gc.soundHelperList[i].clipName == "FloorClear" ||
					gc.soundHelperList[i].clipName == "LevelIntro")
				{
					skip = true;
				}

				if (skip == false)
				{
					if (gc.soundHelperList[i].destroying == false)
					{
						gc.soundHelperList[i].go.Recycle();
					}

					doneProcessing = true;
				}
			}
		} while (doneProcessing == true);
	}

	/// <summary>
	/// Stops only this object's helpers that Play flagged stopOnDeath, such as AgentTalk or
	/// FlamethrowerLoop, and plays no playOnStop follow-up, so a looping weapon sound ends without
	/// its End clip.
	/// </summary>
	public void StopSoundsOnDeath(PlayfieldObject myObject)
	{
		List<SoundHelper> soundHelperList = gc.soundHelperList;

		for (int i = 0; i < soundHelperList.Count; i++)
		{
			SoundHelper soundHelper = soundHelperList[i];
			if (soundHelper.playfieldObject == myObject && soundHelper.stopOnDeath == true)
			{
				soundHelper.clipLength = -1;
				soundsPlaying.Remove(soundHelper.clipName);
				soundsPlayingRecently.Remove(soundHelper.clipName);

				if (soundHelper.destroying == false)
				{
					soundHelper.go.Recycle();
				}
			}
		}
	}

	/// <summary>
	/// Pauses non-exempt helpers, but a helper already fading (fadeOut 0 or more) is stopped
	/// through Stop instead, so it does not come back on unpause.
	/// </summary>
	public void PauseAllSounds()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName != "LevelUp" &&
				gc.soundHelperList[i].clipName != "QuestFail" &&
				gc.soundHelperList[i].clipName != "QuestComplete" &&
				gc.soundHelperList[i].clipName != "BigUnlock" &&
				gc.soundHelperList[i].clipName != "Spawn" &&
				gc.soundHelperList[i].clipName != "SpawnOnClients" &&
				gc.soundHelperList[i].clipName != "QuestCompleteBig" &&
				gc.soundHelperList[i].clipName != "FloorClear" &&
				gc.soundHelperList[i].clipName != "LevelIntro" &&
				gc.soundHelperList[i].clipName != "EquipWeapon" &&
				gc.soundHelperList[i].clipName != "EquipArmor" &&
				gc.soundHelperList[i].clipName != "SelectItem" &&
				gc.soundHelperList[i].clipName != "BuyItem" &&
				gc.soundHelperList[i].clipName != "SellItem")
			{
				if (gc.soundHelperList[i].fadeOut >= 0)
				{
					Stop (gc.soundHelperList[i].playfieldObject, gc.soundHelperList[i].clipName);
				}
				else
				{
					gc.soundHelperList[i].audioSource.Pause();
				}
			}
		}
	}

	/// <summary>
	/// Unpauses helpers outside the same exemption list PauseAllSounds uses; helpers stopped during
	/// the pause are gone and are not restored.
	/// </summary>
	public void UnPauseAllSounds()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName != "LevelUp" &&
				gc.soundHelperList[i].clipName != "QuestFail" &&
				gc.soundHelperList[i].clipName != "QuestComplete" &&
				gc.soundHelperList[i].clipName != "BigUnlock" &&
				gc.soundHelperList[i].clipName != "Spawn" &&
				gc.soundHelperList[i].clipName != "SpawnOnClients" &&
				gc.soundHelperList[i].clipName != "QuestCompleteBig" &&
				gc.soundHelperList[i].clipName != "FloorClear" &&
				gc.soundHelperList[i].clipName != "LevelIntro" &&
				gc.soundHelperList[i].clipName != "EquipWeapon" &&
				gc.soundHelperList[i].clipName != "EquipArmor" &&
				gc.soundHelperList[i].clipName != "SelectItem" &&
				gc.soundHelperList[i].clipName != "BuyItem" &&
				gc.soundHelperList[i].clipName != "SellItem")
			{
				gc.soundHelperList[i].audioSource.UnPause();
			}
		}
	}

	/// <summary>
	/// Reapplies the current settings to live sounds from the preSettingsVol each helper kept,
	/// using Play's formula: base volume times setting fraction, squared. A base of 0.8 at
	/// SFXVolume 50 becomes 0.4, then 0.16.
	/// </summary>
	public void ChangeAllSoundVolumes()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			float trueVol = gc.soundHelperList[i].preSettingsVol;

			//Change the actual sound volume
			if (gc.debugMode == true)
			{
				trueVol *= 0.8f;
			}
			else if (gc.soundHelperList[i].musicEffect == true)
			{
				trueVol *= gc.musicVolume / 100f;
			}
			else
			{
				trueVol *= gc.SFXVolume / 100f;
			}
			trueVol = Mathf.Pow(trueVol, 2f);

			gc.soundHelperList[i].audioSource.volume = trueVol;
			// originalVol is overwritten as well, keeping it equal to the volume just applied.
			gc.soundHelperList[i].originalVol = trueVol;
		}
	}

	/// <summary>
	/// In multiplayer an agent's request is tagged with objectMult.IsFromClient(); other objects,
	/// and single player, use NetworkInstanceId.Invalid. The cast relies on playfieldObjectType
	/// being Agent.
	/// </summary>
	public void Play(PlayfieldObject playfieldObject, string clipName)
	{
		NetworkInstanceId cameFromClient = NetworkInstanceId.Invalid;

		if (gc.multiplayerMode == true && playfieldObject.playfieldObjectType == "Agent")
		{
			cameFromClient = ((Agent)playfieldObject).objectMult.IsFromClient();
		}

		Play(playfieldObject, clipName, cameFromClient, false);
	}

	/// <summary>
	/// Lets the caller supply cameFromClient directly; the request still goes through the network
	/// forwarding step.
	/// </summary>
	public void Play(PlayfieldObject playfieldObject, string clipName, NetworkInstanceId cameFromClient)
	{
		Play (playfieldObject, clipName, cameFromClient, false);
	}

	/// <summary>
	/// Outside the title screen the nested Play runs with playMust raised, getting past the loading
	/// gate and the mustSelectCharacter block; on the title screen the title-screen condition
	/// already opens the loading gate, so the flag stays down.
	/// </summary>
	public void PlayMust(PlayfieldObject playfieldObject, string clipName)
	{
		if (gc.menuGUI.titleScreen == false)
		{
			playMust = true;
			Play(playfieldObject, clipName, NetworkInstanceId.Invalid, false);
			playMust = false;
		}
		else
		{
			Play(playfieldObject, clipName, NetworkInstanceId.Invalid, false);
		}
	}

	//Plays audio
	public void Play(PlayfieldObject playfieldObject, string clipName, NetworkInstanceId cameFromClient, bool dontPlayOnClients)
	{
		//Start by checking if we're hindering this particular clip from playing. This is done to avoid queueing later
		bool preventPlay = false;
		for (int i = 0; i < preventPlaying.Count; i++)
		{
			if (preventPlaying[i] == clipName)
			{
				preventPlay = true;
				break;
			}
		}

		// Gates, in order: sound effects enabled, a ready load state (fully loaded, loaded and on
		// a menu, title screen, or playMust), not listed in preventPlaying, level not ended, and
		// no pending character selection unless playMust.
		if (gc.SFXOn == true)
		{
			if (gc.loadCompleteReally == true || (gc.loadComplete == true && gc.menuGUI.onMenu == true) || gc.menuGUI.titleScreen == true || playMust == true)
			{
				if (preventPlay == false && gc.levelEnded == false)
				{
					if (gc.sessionDataBig.mustSelectCharacter == true && playMust == false)
					{
						return;
					}

					// Defaults for any name without a case below: the requested name is the clip
					// name, pitch and volume 1, a 3D sound with range 25, and no looping, chaining
					// or repeat blocking.
					string trueClipName = clipName;
					float pitch = 1f;
					float vol = 1f;
					bool playOnClients = false;
					bool twoDSound = false;
					bool noSlowdown = false;
					bool cancelSameSound = false;
					bool looping = false;
					bool stopOnDeath = false;
					bool musicEffect = false;
					string playOnEnd = "";
					string playOnStop = "";
					float delayBeforeOthersCanPlay = 0;
					// 25 also acts as a marker: any case that sets a different range sends the
					// request past the per-frame soundList check further down.
					int maxDistance = 25;
					bool forceServerPlay = false;

					// Maps the requested name to its real clip and settings. Several names are
					// aliases (ExplodeBig plays Explosion at range 35) and some pick a random
					// variant, but the helper still records the requested name, which is what
					// Stop, Fade and IsPlaying match.
					switch (clipName)
					{
						//Real clips
						case "AlarmButton":
							forceServerPlay = true;
							break;
						case "ArmedMine":
							forceServerPlay = true;
							break;
						case "SecurityCamTurn":
							maxDistance = 16;
							vol = 0.8f;
							stopOnDeath = true;
							forceServerPlay = true;
							break;
						case "ClickButton":
							forceServerPlay = true;
							break;
						case "ConveyorBelt":
							looping = true;
							maxDistance = 18;
							stopOnDeath = true;
							break;
						case "EscalatorAmbience":
							looping = true;
							maxDistance = 18;
							stopOnDeath = true;
							break;
						case "DoorKnock":
							delayBeforeOthersCanPlay = 0.35f;
							forceServerPlay = true;
							break;
						case "FireConstant":
							looping = true;
							maxDistance = 18;
							stopOnDeath = true;
							break;
						case "AirFiltrationAmbience":
							looping = true;
							maxDistance = 12;
							stopOnDeath = true;
							break;
						case "CavernAmbience":
							looping = true;
							maxDistance = 16;
							break;
						// The _Long and _Huge names play the same clip as the base ambience and
						// differ only in range, 16 or 20; because that range is not 25 they are
						// not held back by the per-frame soundList check.
						case "CavernAmbience_Long":
							trueClipName = "CavernAmbience";
							looping = true;
							maxDistance = 16;
							break;
						case "CavernAmbience_Huge":
							trueClipName = "CavernAmbience";
							looping = true;
							maxDistance = 20;
							break;
						case "CopBotCam":
							forceServerPlay = true;
							looping = true;
							maxDistance = 16;
							stopOnDeath = true;
							break;
						case "FlamingBarrelCrackle":
							looping = true;
							maxDistance = 12;
							stopOnDeath = true;
							break;
						case "GraveyardAmbience":
							looping = true;
							maxDistance = 16;
							break;
						case "GraveyardAmbience_Long":
							trueClipName = "GraveyardAmbience";
							looping = true;
							maxDistance = 16;
							break;
						case "GraveyardAmbience_Huge":
							trueClipName = "GraveyardAmbience";
							looping = true;
							maxDistance = 20;
							break;
						case "CasinoAmbience":
							looping = true;
							maxDistance = 16;
							break;
						case "CasinoAmbience_Long":
							trueClipName = "CasinoAmbience";
							looping = true;
							maxDistance = 16;
							break;
						case "CasinoAmbience_Huge":
							trueClipName = "CasinoAmbience";
							looping = true;
							maxDistance = 20;
							break;
						case "GrillOperate":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "LampPostAmbience":
							vol = 0.7f;
							looping = true;
							maxDistance = 12;
							stopOnDeath = true;
							break;
						case "ClubMusic":
							looping = true;
							maxDistance = 16;
							break;
						case "ClubMusic_Long":
							trueClipName = "ClubMusic";
							looping = true;
							maxDistance = 16;
							break;
						case "ClubMusic_Huge":
							trueClipName = "ClubMusic";
							looping = true;
							maxDistance = 20;
							break;
						case "ComputerAmbience":
							looping = true;
							maxDistance = 12;
							stopOnDeath = true;
							break;
						case "LaserAmbience":
							vol = 1;
							looping = true;
							maxDistance = 12;
							stopOnDeath = true;
							break;
						case "TVAmbience":
							vol = 0.7f;
							looping = true;
							maxDistance = 12;
							stopOnDeath = true;
							break;
						case "PowerBox":
							looping = true;
							maxDistance = 12;
							stopOnDeath = true;
							break;
						case "GeneratorAmbience":
							looping = true;
							maxDistance = 12;
							stopOnDeath = true;
							break;
						case "OverclockedGeneratorAmbience":
							looping = true;
							maxDistance = 12;
							stopOnDeath = true;
							break;
						case "GeneratorHiss":
							looping = true;
							maxDistance = 16;
							stopOnDeath = true;
							forceServerPlay = true;
							break;
						case "ParkAmbience":
							looping = true;
							maxDistance = 16;
							break;
						case "ParkAmbience_Long":
							trueClipName = "ParkAmbience";
							looping = true;
							maxDistance = 16;
							break;
						case "ParkAmbience_Huge":
							trueClipName = "ParkAmbience";
							looping = true;
							maxDistance = 20;
							break;
						case "SawBladeRun":
							vol = 0.7f;
							looping = true;
							maxDistance = 12;
							stopOnDeath = true;
							break;
						case "SpaAmbience":
							looping = true;
							maxDistance = 16;
							break;
						case "SpaAmbience_Long":
							trueClipName = "SpaAmbience";
							looping = true;
							maxDistance = 16;
							break;
						case "SpaAmbience_Huge":
							trueClipName = "SpaAmbience";
							looping = true;
							maxDistance = 20;
							break;

						case "FloorTrap":
							forceServerPlay = true;
							break;
						case "GasConstant":
							looping = true;
							maxDistance = 18;
							stopOnDeath = true;
							break;
						case "GasSpawn":
							forceServerPlay = true;
							break;
						case "MovieScreen":
							looping = true;
							maxDistance = 12;
							break;
						case "HighVolume":
							forceServerPlay = true;
							break;
						case "InstallMalware":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "JumpIntoWater":
							// gc.Choose receives the variant names and its result becomes
							// trueClipName; the helper still records JumpIntoWater as its name.
							trueClipName = gc.Choose<string>("JumpIntoWater", "JumpIntoWater2", "JumpIntoWater3");
							break;
						case "KillerPlantSnap":
							trueClipName = gc.Choose<string>("KillerPlantSnap", "KillerPlantSnap2");
							break;
						case "MakeOffering":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "MineCart":
							vol = 0.6f;
							looping = true;
							maxDistance = 24;
							stopOnDeath = true;
							break;
						case "Train":
							vol = 3f;
							looping = true;
							maxDistance = 28;
							stopOnDeath = true;
							break;
						case "PolluteWater":
							forceServerPlay = true;
							break;
						case "PushTrap":
							maxDistance = 18;
							break;
						case "PushTrapHitWall":
							maxDistance = 18;
							break;
						case "PushTrapRetract":
							maxDistance = 18;
							break;
						case "RadiationBlast":
							twoDSound = true;
							break;
						case "StatusEffectShift":
							twoDSound = true;
							break;
						case "LockdownWallUp":
							twoDSound = true;
							break;
						case "LockdownWallDown":
							twoDSound = true;
							break;
						case "RobotWalk":
							looping = true;
							maxDistance = 18;
							stopOnDeath = true;
							break;
						case "CopBotDetect":
							forceServerPlay = true;
							break;
						case "SatelliteAdjust":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "SatelliteBroadcast":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "SecurityCamSpot":
							forceServerPlay = true;
							break;
						case "SecurityShutdown":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "SpinRecordSuccess":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "SpinRecordFail":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "SpitMeat":
							vol = 0.5f;
							maxDistance = 16;
							forceServerPlay = true;
							break;
						case "TripLaser":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "TripLaser2":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "RapOnWindow":
							delayBeforeOthersCanPlay = 0.35f;
							forceServerPlay = true;
							break;
						case "ToiletTeleportIn":
							forceServerPlay = true;
							break;
						case "ToiletTeleportOut":
							forceServerPlay = true;
							break;
						case "ToiletPurge":
							forceServerPlay = true;
							break;
						// Boombox and Jukebox both pick between Boombox1 and Boombox2, but only
						// Boombox sets range 18, so Jukebox keeps range 25 and stays subject to
						// the per-frame check.
						case "Boombox":
							trueClipName = gc.Choose<string>("Boombox1", "Boombox2");
							maxDistance = 18;
							looping = true;
							break;
						case "BadMusic1":
							looping = true;
							break;
						case "BadMusic2":
							looping = true;
							break;
						case "Jukebox":
							trueClipName = gc.Choose<string>("Boombox1", "Boombox2");
							looping = true;
							break;
						case "ExplodeMonkeyBarrel":
							forceServerPlay = true;
							break;
						case "FireworksLoop":
							vol = 0.8f;
							maxDistance = 18;
							looping = true;
							break;
						case "UseFireworks":
							vol = 0.8f;
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						// Spawn plays Teleport; it becomes a flat 2D sound only for a local player
						// agent, while other objects' spawns stay positional.
						case "Spawn":
							trueClipName = "Teleport";

							if (playfieldObject.playfieldObjectType == "Agent")
							{
								Agent myAgent = ((Agent)playfieldObject);
								if (myAgent.isPlayer > 0 && myAgent.localPlayer == true)
								{
									twoDSound = true;
								}
							}

							noSlowdown = true;
							break;
						// SpawnOnClients matches Spawn but also sets forceServerPlay, so in
						// multiplayer it is forwarded over the network as well.
						case "SpawnOnClients":
							trueClipName = "Teleport";

							if (playfieldObject.playfieldObjectType == "Agent")
							{
								Agent myAgent = ((Agent)playfieldObject);
								if (myAgent.isPlayer > 0 && myAgent.localPlayer == true)
								{
									twoDSound = true;
								}
							}

							forceServerPlay = true;
							noSlowdown = true;
							break;
						// Chained weapon sounds: Fire records the Loop as playOnEnd with a timer
						// near the end of its clip, the Loop loops and names End as playOnStop,
						// and cancelSameSound on Fire and End drops a repeat on the same object
						// while one is active. ResearchGun, FireExtinguisher, WaterCannon,
						// Flamethrower, LeafBlower and WaterBlast follow the same pattern.
						case "GhostGibberFire":
							cancelSameSound = true;
							stopOnDeath = true;
							playOnEnd = "GhostGibberLoop";
							break;
						case "GhostGibberLoop":
							stopOnDeath = true;
							playOnStop = "GhostGibberEnd";
							looping = true;
							break;
						case "GhostGibberEnd":
							cancelSameSound = true;
							stopOnDeath = true;
							break;
						case "ResearchGunFire":
							cancelSameSound = true;
							stopOnDeath = true;
							playOnEnd = "ResearchGunLoop";
							break;
						case "ResearchGunLoop":
							stopOnDeath = true;
							playOnStop = "ResearchGunEnd";
							looping = true;
							break;
						case "ResearchGunEnd":
							cancelSameSound = true;
							stopOnDeath = true;
							break;
						case "FireExtinguisherFire":
							cancelSameSound = true;
							stopOnDeath = true;
							playOnEnd = "FireExtinguisherLoop";
							break;
						case "FireExtinguisherLoop":
							stopOnDeath = true;
							playOnStop = "FireExtinguisherEnd";
							looping = true;
							break;
						case "FireExtinguisherEnd":
							cancelSameSound = true;
							stopOnDeath = true;
							break;
						case "WaterCannonFire":
							cancelSameSound = true;
							stopOnDeath = true;
							playOnEnd = "WaterCannonLoop";
							break;
						case "WaterCannonLoop":
							stopOnDeath = true;
							playOnStop = "WaterCannonEnd";
							looping = true;
							break;
						case "WaterCannonEnd":
							cancelSameSound = true;
							stopOnDeath = true;
							break;

						case "FirePersist":
							looping = true;
							cancelSameSound = true;
							stopOnDeath = true;
							maxDistance = 18;
							break;
						case "ObjectOnFire":
							vol = 0.6f;
							break;
						case "FireSpewerFire":
							vol = 1.2f;
							looping = true;
							cancelSameSound = true;
							stopOnDeath = true;
							maxDistance = 18;
							break;
						case "FireworksFire":
							trueClipName = gc.Choose<string>("FireworksFire1", "FireworksFire2", "FireworksFire3");
							// Random.Range with float bounds includes both ends, so the base
							// volume lands anywhere from 0.6 to 0.8 before the setting factor and
							// squaring.
							vol = UnityEngine.Random.Range(0.6f, 0.8f);
							playOnClients = true;
							break;
						case "FlamethrowerFire":
							cancelSameSound = true;
							stopOnDeath = true;
							playOnEnd = "FlamethrowerLoop";
							break;
						case "FlamethrowerLoop":
							stopOnDeath = true;
							playOnStop = "FlamethrowerEnd";
							looping = true;
							break;
						case "FlamethrowerEnd":
							cancelSameSound = true;
							stopOnDeath = true;
							break;
						case "FreezeRayFire":
							playOnClients = true;
							break;
						case "LeafBlowerFire":
							cancelSameSound = true;
							stopOnDeath = true;
							playOnEnd = "LeafBlowerLoop";
							break;
						case "LeafBlowerLoop":
							stopOnDeath = true;
							playOnStop = "LeafBlowerEnd";
							looping = true;
							break;
						case "LeafBlowerEnd":
							cancelSameSound = true;
							stopOnDeath = true;
							break;

						case "MachineGun1":
							pitch = UnityEngine.Random.Range(0.85f, 1f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							playOnClients = true;
							break;
						case "MachineGunFire":
							pitch = UnityEngine.Random.Range(0.9f, 1f);
							vol = UnityEngine.Random.Range(0.9f, 1f);
							playOnClients = true;
							break;
						case "LaserGunFire":
							trueClipName = gc.Choose<string>("LaserGunFire", "LaserGunFire2", "LaserGunFire3");
							pitch = UnityEngine.Random.Range(0.9f, 1f);
							vol = UnityEngine.Random.Range(0.8f, 0.9f);
							playOnClients = true;
							break;
						case "Pistol1":
							pitch = UnityEngine.Random.Range(0.85f, 1f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							playOnClients = true;
							break;
						case "PistolFire":
							pitch = UnityEngine.Random.Range(0.9f, 1f);
							vol = UnityEngine.Random.Range(0.9f, 1f);
							playOnClients = true;
							break;
						case "PourOil":
							trueClipName = gc.Choose<string>("PourOil", "PourOil2", "PourOil3", "PourOil4", "PourOil5");
							playOnClients = true;
							forceServerPlay = true;
							break;
						case "RocketLauncher1":
							playOnClients = true;
							break;
						case "RocketLauncherFire":
							playOnClients = true;
							break;
						case "RevolverFire":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							trueClipName = gc.Choose<string>("RevolverFire1", "RevolverFire2", "RevolverFire3");
							playOnClients = true;
							break;
						case "Shotgun1":
							playOnClients = true;
							break;
						case "ShotgunFire":
							playOnClients = true;
							break;
						case "ShrinkRayFire":
							playOnClients = true;
							break;
						case "SilencedGun":
							trueClipName = gc.Choose<string>("SilencedGun", "SilencedGun2", "SilencedGun3");
							playOnClients = true;
							break;
						case "SpitFireball":
							pitch = UnityEngine.Random.Range(0.9f, 1f);
							vol = UnityEngine.Random.Range(0.9f, 1f);
							playOnClients = true;
							break;
						case "WaterFire":
							looping = true;
							cancelSameSound = true;
							stopOnDeath = true;
							maxDistance = 18;
							break;
						case "WaterBlastFire":
							cancelSameSound = true;
							stopOnDeath = true;
							playOnEnd = "WaterBlastLoop";
							break;
						case "WaterBlastLoop":
							stopOnDeath = true;
							playOnStop = "WaterBlastEnd";
							looping = true;
							break;
						case "WaterBlastEnd":
							cancelSameSound = true;
							stopOnDeath = true;
							break;
						case "ZombieSpitFire":
							playOnClients = true;
							break;
						case "MindControlFire":
							trueClipName = gc.Choose<string>("MindControlFire", "MindControlFire2", "MindControlFire3");
							playOnClients = true;
							break;

						case "ChainsawSwing":
							trueClipName = "ChainsawSwing2";
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "SwingWeaponFist":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "SwingWeaponLarge":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "SwingWeaponSmall":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "ThrowItem":
							playOnClients = true;
							break;
						case "Whoosh1":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "Whoosh2":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "ButlerBotClean":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;

						case "AgentGib":
							playOnClients = true;
							break;
						// Explosion aliases: the suffix sets only the range, 25 for the base name,
						// then 35, 60 and 100; the wall-break, steel and glass variants use the
						// same ladder.
						case "Explode":
							trueClipName = "Explosion";
							break;
						case "ExplodeBig":
							trueClipName = "Explosion";
							maxDistance = 35;
							break;
						case "ExplodeHuge":
							trueClipName = "Explosion";
							maxDistance = 60;
							break;
						case "ExplodeRidiculous":
							trueClipName = "Explosion";
							maxDistance = 100;
							break;
						case "ExplodeBreakWall":
							trueClipName = "WallDestroy";
							break;
						case "ExplodeBreakWallBig":
							trueClipName = "WallDestroy";
							maxDistance = 35;
							break;
						case "ExplodeBreakWallHuge":
							trueClipName = "WallDestroy";
							maxDistance = 60;
							break;
						case "ExplodeBreakWallRidiculous":
							trueClipName = "WallDestroy";
							maxDistance = 100;
							break;
						case "ExplodeHitSteel":
							trueClipName = "RocketLauncherHitIndestructible";
							break;
						case "ExplodeHitSteelBig":
							trueClipName = "RocketLauncherHitIndestructible";
							maxDistance = 35;
							break;
						case "ExplodeHitSteelHuge":
							trueClipName = "RocketLauncherHitIndestructible";
							maxDistance = 60;
							break;
						case "ExplodeHitSteelRidiculous":
							trueClipName = "RocketLauncherHitIndestructible";
							maxDistance = 100;
							break;
						case "ExplodeBreakWallGlass":
							trueClipName = gc.Choose<string>("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
							break;
						case "ExplodeBreakWallGlassBig":
							trueClipName = gc.Choose<string>("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
							maxDistance = 35;
							break;
						case "ExplodeBreakWallGlassHuge":
							trueClipName = gc.Choose<string>("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
							maxDistance = 60;
							break;
						case "ExplodeBreakWallGlassRidiculous":
							trueClipName = gc.Choose<string>("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
							maxDistance = 100;
							break;
						case "ExplodeEMP":
							trueClipName = "ExplosionEMP";
							break;
						case "ExplodeMindControl":
							trueClipName = gc.Choose<string>("ExplodeMindControl", "ExplodeMindControl2", "ExplodeMindControl3");
							break;
						case "Stomp":
							trueClipName = gc.Choose<string>("Stomp", "Stomp2", "Stomp3");
							break;

						case "ExplodeGiant":
							noSlowdown = true;
							break;
						case "ExplodeWarp":
							vol = 0.9f;
							break;
						case "IceBreak":
							playOnClients = true;
							break;
						case "ManholeOpen":
							playOnClients = true;
							break;
						case "MeleeWeaponBreak":
							forceServerPlay = true;
							break;
						case "ArmorBreak":
							forceServerPlay = true;
							break;
						case "CourierPackageBreak":
							trueClipName = "MeleeWeaponBreak";
							forceServerPlay = true;
							break;
						case "AmmoOut":
							trueClipName = gc.Choose<string>("AmmoOut1", "AmmoOut2");
							forceServerPlay = true;
							break;
						case "AmmoOutLaserGun":
							forceServerPlay = true;
							break;
						case "LaserGunFireEmpty":
							playOnClients = true;
							twoDSound = true;
							break;
						case "BearTrapSnap":
							forceServerPlay = true;
							break;
						case "ChargeLaunch":
							forceServerPlay = true;
							break;
						case "FallInHole":
							forceServerPlay = true;
							break;
						case "ItemFallInHole":
							trueClipName = gc.Choose<string>("ItemFallInHole", "ItemFallInHole2");
							break;
						case "ItemFallInHoleATM":
							trueClipName = gc.Choose<string>("ItemFallInHole", "ItemFallInHole2");
							playOnClients = true;
							twoDSound = true;
							break;
						case "ItemFallInHoleSmall":
							maxDistance = 18;
							break;
						case "Hack":
							forceServerPlay = true;
							break;
						case "Hack2":
							forceServerPlay = true;
							break;
						case "Hypnotize":
							forceServerPlay = true;
							break;
						case "MindControlSuccess":
							trueClipName = gc.Choose<string>("MindControlSuccess", "MindControlSuccess2", "MindControlSuccess3");
							forceServerPlay = true;
							break;
						case "MindControlEnd":
							forceServerPlay = true;
							break;
						case "Paralyzer":
							forceServerPlay = true;
							break;
						case "Slip":
							forceServerPlay = true;
							break;
						case "ChargePrepare":
							looping = true;
							forceServerPlay = true;
							break;
						case "BulletHitAgent":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "BulletHitIndestructibleObject":
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "BulletHitObject":
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "Silenced":
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "BulletHitWall":
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "BushDestroy":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.9f, 1f);
							delayBeforeOthersCanPlay = 0.1f;
							break;
						case "ElectroZap":
							forceServerPlay = true;
							trueClipName = gc.Choose<string>("ElectroZap", "ElectroZap2");
							break;
						case "FireballHitAgent":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "FireHit":
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "FireHitShort":
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "Singe":
							forceServerPlay = true;
							break;
						case "ItemHitItem":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "LungePrepare":
							forceServerPlay = true;
							break;
						case "ProtectiveShell":
							trueClipName = "LungePrepare";
							looping = true;
							forceServerPlay = true;
							break;
						case "ZombieSpitCharge":
							forceServerPlay = true;
							break;
						case "LungeSwing":
							trueClipName = gc.Choose<string>("LungeSwing", "LungeSwing2");
							forceServerPlay = true;
							// Stop runs here, while settings are still being chosen, so this
							// object's LungePrepare is cut as soon as the swing is requested, even
							// if the swing sound itself is rejected by a later check.
							Stop (playfieldObject, "LungePrepare");
							break;
						case "WerewolfSlash":
							trueClipName = gc.Choose<string>("WerewolfSlash1", "WerewolfSlash2");
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "MeleeHitAgentSmall":
							trueClipName = gc.Choose<string>("MeleeHitAgentSmall", "MeleeHitAgentSmall2", "MeleeHitAgentSmall3");
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "MeleeHitAgentSmallClients":
							forceServerPlay = true;
							trueClipName = gc.Choose<string>("MeleeHitAgentSmall", "MeleeHitAgentSmall2", "MeleeHitAgentSmall3");
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "MeleeHitAgentLarge":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "MeleeHitAgentCutSmall":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "MeleeHitAgentCutSmallClients":
							trueClipName = "MeleeHitAgentCutSmall";
							forceServerPlay = true;
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "SawBladeHit":
							trueClipName = gc.Choose<string>("SawBladeHit", "SawBladeHit2");
							forceServerPlay = true;
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "MeleeHitAgentCutLarge":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "MeleeHitMelee":
							trueClipName = gc.Choose<string>("MeleeHitMelee", "MeleeHitMelee2", "MeleeHitMelee3", "MeleeHitMelee4", "MeleeHitMelee5");
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "MeleeHitMeleeBlade":
							trueClipName = gc.Choose<string>("MeleeHitMeleeBlade", "MeleeHitMeleeBlade2", "MeleeHitMeleeBlade3", "MeleeHitMeleeBlade4");
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "TrainHitAgent":
							trueClipName = "MeleeHitAgentLarge";
							forceServerPlay = true;
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "TrainHitItem":
							trueClipName = "BulletHitWall";
							forceServerPlay = true;
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "LampDestroy":
							delayBeforeOthersCanPlay = 0.1f;
							break;
						case "ObjectDestroy":
							delayBeforeOthersCanPlay = 0.1f;
							break;
						case "TreeDestroy":
							delayBeforeOthersCanPlay = 0.1f;
							break;
						case "ObjectHit":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "Punch":
							trueClipName = gc.Choose<string>("Punch1", "Punch2", "Punch3");
							break;
						case "Splat1":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "TranquilizerHitAgent":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "WaterPistolHitAgent":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "WallDestroy":
							delayBeforeOthersCanPlay = 0.1f;
							break;
						case "WallDestroyOnClients":
							trueClipName = "WallDestroy";
							forceServerPlay = true;
							delayBeforeOthersCanPlay = 0.1f;
							break;
						case "WallDestroyGlass":
							trueClipName = gc.Choose<string>("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
							delayBeforeOthersCanPlay = 0.1f;
							break;
						case "WallDestroyGlassOnClients":
							trueClipName = gc.Choose<string>("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
							forceServerPlay = true;
							delayBeforeOthersCanPlay = 0.1f;
							break;
						case "WaterHit":
							pitch = UnityEngine.Random.Range(0.85f, 1.15f);
							vol = UnityEngine.Random.Range(0.8f, 1f);
							break;
						case "WindowDamage":
							forceServerPlay = true;
							break;

						case "ChargeIntoSolidWall":
							forceServerPlay = true;
							break;
						case "Bite":
							trueClipName = "UseFood";
							break;
						// Side effect inside the lookup: the object is cast to Agent, so an Agent
						// is required, and cannibalizedAmount rises by 1 whenever this case is
						// reached, even if the sound is then held back by the later checks.
						case "BiteCannibal":
							trueClipName = gc.Choose<string>("BiteCannibal", "BiteCannibal2", "BiteCannibal3");
							forceServerPlay = true;
							((Agent)playfieldObject).cannibalizedAmount++;
							break;
						// Same pattern as BiteCannibal: an Agent is required, and bloodTaken grows
						// by 4 on every request that reaches this case.
						case "BloodSuck":
							forceServerPlay = true;
							((Agent)playfieldObject).bloodTaken += 4;
							break;
						case "BeginCombine":
							playOnClients = true;
							noSlowdown = true;
							break;
						case "CombineItem":
							playOnClients = true;
							noSlowdown = true;
							break;
						case "DropItem":
							forceServerPlay = true;
							playOnClients = true;
							noSlowdown = true;
							break;
						case "EquipArmor":
							playOnClients = true;
							noSlowdown = true;
							break;
						case "EquipWeapon":
							playOnClients = true;
							noSlowdown = true;
							break;
						case "GoInvisible":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "Grill":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "Heal":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "LoseStatusEffect":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "Recharge":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "SelectItem":
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							playOnClients = true;
							noSlowdown = true;
							break;
						case "TakeMoney":
							pitch = UnityEngine.Random.Range(0.9f, 1f);
							playOnClients = true;
							noSlowdown = true;
							break;
						case "UseItemTeleporter":
							trueClipName = gc.Choose<string>("UseItemTeleporter", "UseItemTeleporter2", "UseItemTeleporter3");
							playOnClients = true;
							noSlowdown = true;
							break;
						case "UseBlindenizer":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseBooUrn":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseCigarettes":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseCocaine":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseCologne":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseDeliveryApp":
							vol = 0.8f;
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "DeliverPackage":
							vol = 0.8f;
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseDrink":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseEarwarpWhistle":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseExplosiveStimulator":
							vol = 0.7f;
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseFood":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "OilChangeHealth":
							trueClipName = "UseDrink";
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseMemoryEraser":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseNecronomicon":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseSyringe":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "UseCigaretteLighter":
							forceServerPlay = true;
							break;
						case "UseWalkieTalkie":
							vol = 0.8f;
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "WithdrawalStart":
							playOnClients = true;
							noSlowdown = true;
							break;
						case "WithdrawalDamage":
							vol = 0.6f;
							playOnClients = true;
							noSlowdown = true;
							break;
						case "Poisoned":
							playOnClients = true;
							noSlowdown = true;
							break;
						case "PoisonDamage":
							vol = 0.6f;
							playOnClients = true;
							noSlowdown = true;
							break;
						case "ATMDeposit":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "BuyItem":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "BuyUnlock":
							playOnClients = true;
							noSlowdown = true;
							break;
						case "Operating":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "OperatingArrest":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "OperatingElectronicsSuccess":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "ThrowMoneyInWell":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "RefillWaterCannon":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "Win":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "Fail":
							playOnClients = true;
							noSlowdown = true;
							forceServerPlay = true;
							break;

						case "Rimshot":
							noSlowdown = true;
							break;
						case "SlideWhistle":
							noSlowdown = true;
							break;

						case "ChatAnnouncement":
							trueClipName = "DialogueTextCrawl1";
							playOnClients = true;
							twoDSound = true;
							break;
						case "ChatMessage":
							trueClipName = "DialogueTextCrawl1";
							playOnClients = true;
							twoDSound = true;
							break;
						case "ChatCommand":
							trueClipName = "DialogueTextCrawl1";
							playOnClients = true;
							twoDSound = true;
							break;
						case "CantDo":
							playOnClients = true;
							twoDSound = true;
							break;
						case "Success":
							vol = 0.75f;
							playOnClients = true;
							twoDSound = true;
							break;
						case "CloseMenu":
							playOnClients = true;
							twoDSound = true;
							break;
						case "Countdown":
							vol = 0.7f;
							twoDSound = true;
							playOnClients = true;
							break;
						case "CountdownEnd":
							vol = 0.7f;
							twoDSound = true;
							playOnClients = true;
							break;
						case "DialogueTextCrawl":
							trueClipName = "DialogueTextCrawl6";
							vol = 0.5f;
							twoDSound = true;
							break;
						case "HideInterface":
							playOnClients = true;
							twoDSound = true;
							break;
						case "LevelUp":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "LevelWarning":
							twoDSound = true;
							break;
						case "AddTrait":
							twoDSound = true;
							break;
						case "ChooseDisaster":
							twoDSound = true;
							break;
						case "ChooseReward":
							twoDSound = true;
							break;
						case "MenuMove":
							playOnClients = true;
							twoDSound = true;
							break;
						case "ClickButtonMenu":
							trueClipName = "ClickButton";
							playOnClients = true;
							twoDSound = true;
							break;
						case "PickUp":
							trueClipName = gc.Choose<string>("PickUp1", "PickUp2", "PickUp3");
							playOnClients = true;
							twoDSound = true;
							break;
						case "ShowInterface":
							playOnClients = true;
							twoDSound = true;
							break;
						case "OpenMenu":
							playOnClients = true;
							twoDSound = true;
							break;
						case "SelectCharacter":
							twoDSound = true;
							break;
						case "SelectCharacter2":
							twoDSound = true;
							break;
						case "SelectCharacter3":
							twoDSound = true;
							break;
						case "SelectCharacter4":
							twoDSound = true;
							break;
						case "SplitScreenSwitch":
							playOnClients = true;
							twoDSound = true;
							break;
						case "QuestComplete":
							playOnClients = true;
							twoDSound = true;
							forceServerPlay = true;
							break;
						case "QuestCompleteBig":
							playOnClients = true;
							twoDSound = true;
							forceServerPlay = false;
							break;
						case "QuestAccept":
							playOnClients = true;
							twoDSound = true;
							forceServerPlay = true;
							break;
						case "QuestFail":
							playOnClients = true;
							twoDSound = true;
							cancelSameSound = true;
							forceServerPlay = true;
							break;
						case "BigUnlock":
							playOnClients = true;
							twoDSound = true;
							break;
						case "FloorClear":
							playOnClients = true;
							twoDSound = true;
							// FloorClear, LevelIntro and QuestCompleteBig keep forceServerPlay
							// false, so they skip the network step and play only locally.
							forceServerPlay = false;
							break;
						case "LevelIntro":
							playOnClients = true;
							twoDSound = true;
							forceServerPlay = false;
							break;

						//Agent dialogue
						case "AgentArrest":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "AgentEnslave":
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "AgentDie":
							trueClipName = gc.Choose<string>("AgentDie", "AgentDie1", "AgentDie2", "AgentDie3");
							break;
						case "PlayerDeath":
							noSlowdown = true;
							break;
						case "AgentAlert":
							noSlowdown = true;
							stopOnDeath = true;
							break;
						case "AgentAnnoyed":
							noSlowdown = true;
							stopOnDeath = true;
							forceServerPlay = true;
							break;
						case "AgentFlee":
							noSlowdown = true;
							stopOnDeath = true;
							break;
						case "AgentGiant":
							trueClipName = gc.Choose<string>("AgentGiant1", "AgentGiant2", "AgentGiant3");
							noSlowdown = true;
							break;
						case "AgentInvestigate":
							trueClipName = gc.Choose<string>("AgentInvestigate", "AgentInvestigate2", "AgentInvestigate3");
							noSlowdown = true;
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							stopOnDeath = true;
							break;
						case "AgentJoin":
							trueClipName = gc.Choose<string>("AgentJoin", "AgentJoin2", "AgentJoin3");
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							noSlowdown = true;
							stopOnDeath = true;
							break;
						case "AgentJoke":
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							noSlowdown = true;
							stopOnDeath = true;
							forceServerPlay = true;
							break;
						case "AgentKnockOut":
							trueClipName = gc.Choose<string>("AgentKnockOut", "AgentKnockOut2", "AgentKnockOut3");
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							noSlowdown = true;
							break;
						case "AgentLaugh":
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							noSlowdown = true;
							stopOnDeath = true;
							forceServerPlay = true;
							break;
						case "AgentOK":
							trueClipName = gc.Choose<string>("AgentOK", "AgentOK2");
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							noSlowdown = true;
							stopOnDeath = true;
							forceServerPlay = true;
							break;
						case "AgentRevive":
							noSlowdown = true;
							break;
						case "AgentReviveZombie":
							noSlowdown = true;
							break;
						case "AgentRuckus":
							trueClipName = gc.Choose<string>("AgentRuckus", "AgentRuckus2", "AgentRuckus3");
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							noSlowdown = true;
							stopOnDeath = true;
							break;
						case "AgentShrink":
							noSlowdown = true;
							break;
						// AgentTalk picks one of five variants but the helper records AgentTalk,
						// so with cancelSameSound a second AgentTalk on the same speaker is
						// dropped while any variant is still playing unfaded.
						case "AgentTalk":
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							trueClipName = gc.Choose<string>("AgentTalk", "AgentTalk2", "AgentTalk3", "AgentTalk4", "AgentTalk5");
							noSlowdown = true;
							cancelSameSound = true;
							stopOnDeath = true;
							break;
						case "ChloroformAgent":
							trueClipName = gc.Choose<string>("ChloroformAgent", "ChloroformAgent2");
							pitch = UnityEngine.Random.Range(0.95f, 1.05f);
							noSlowdown = true;
							forceServerPlay = true;
							break;
						case "Dizzy":
							noSlowdown = true;
							break;

						//Intro
						case "TitleScreenLogo":
							twoDSound = true;
							break;
						case "Intro_Whoosh":
							noSlowdown = true;
							break;
						case "Intro_Hit":
							noSlowdown = true;
							break;

						// musicEffect makes this clip follow the music volume setting instead of
						// the SFX one, both below and in ChangeAllSoundVolumes.
						case "SpeechEnding":
							noSlowdown = true;
							musicEffect = true;
							break;
					}

					// Base volume before user settings; the helper keeps it so
					// ChangeAllSoundVolumes can recompute later.
					float preSettingsVol = vol;

					//Change the actual sound volume
					if (gc.debugMode == true)
					{
						// Debug mode replaces the user setting with 0.8 for every sound, music
						// effects included.
						vol *= 0.8f;
					}
					else if (musicEffect == true)
					{
						vol *= gc.musicVolume / 100f;
					}
					else
					{
						vol *= gc.SFXVolume / 100f;
					}
					// Squared like the music volume: a Success request at 0.75 with SFXVolume 80
					// gives 0.6 and then 0.36, and a Train request at 3 with SFXVolume 100 gives
					// 9.
					vol = Mathf.Pow(vol, 2f);

					// Network forwarding for forceServerPlay names, skipped when dontPlayOnClients
					// is set. The index sent is that of trueClipName, so a random variant is
					// already chosen when it is sent.
					if (gc.multiplayerMode == true && forceServerPlay == true && dontPlayOnClients == false)
					{
						if (playfieldObject.playfieldObjectType == "Agent")
						{
							Agent tempAgent = ((Agent)playfieldObject);

							// A client forwards only its own local player's sounds that came from
							// itself (cameFromClient equal to the agent's objectNetID), so sounds
							// of remote agents are not sent back.
							if (gc.serverPlayer == false)
							{
								//Just play on server if it's from server or this client
								if (tempAgent.localPlayer == true && cameFromClient == tempAgent.objectNetID)
								{
									tempAgent.objectMultPlayfield.CallCmdPlayAudioPlayer(FindClipNum(trueClipName), cameFromClient);
								}
							}
							else if (gc.serverPlayer == true)
							{
								//Play on server and all clients except the client the sound came from
								if (tempAgent.localPlayer == true)
								{
									// The host sends the same RPC for local and remote agents,
									// passing cameFromClient along; a non-agent object is
									// forwarded by the host through gc.playerAgent's component,
									// and a client does not forward it.
									tempAgent.objectMultPlayfield.CallRpcPlayAudioPlayer(FindClipNum(trueClipName), cameFromClient);
								}
								else
								{
									tempAgent.objectMultPlayfield.CallRpcPlayAudioPlayer(FindClipNum(trueClipName), cameFromClient);
								}
							}
						}
						else if (gc.serverPlayer == true)
						{
							//Play the audio on server and all clients regardless
							gc.playerAgent.objectMultPlayfield.CallRpcPlayAudioObject(playfieldObject.objectNetID, FindClipNum(trueClipName), cameFromClient);
						}
					}

					// A range other than 25 with a live owner exempts the request from the
					// per-frame soundList check below.
					bool foundFromPool = false;

					if (maxDistance != 25 && playfieldObject != null)
					{
						foundFromPool = true;
					}

					bool foundFromList = false;

					//Find from list
					for (int i = 0; i < soundList.Count; i++)
					{
						// soundList holds requested names started since the last
						// AudioHandlerLateUpdate: two BulletHitWall requests in one frame start
						// one helper, while two PushTrap requests (range 18) start two.
						if (soundList[i] == clipName)
						{
							foundFromList = true;
							break;
						}
					}

					// create is never changed, so the condition reduces to: not yet played in this
					// frame window, or exempt through its range.
					bool create = true;

					if ((foundFromList == false && create == true) || foundFromPool == true)
					{
						bool alreadyPlaying = false;

						for (int i = 0; i < soundsPlaying.Count; i++)
						{
							if (soundsPlaying[i] == clipName)
							{
								alreadyPlaying = true;
								break;
							}
						}

						bool allowPlay = true;

						//Only stop the sound if it is the exact same sound and playing from the exact same object
						if (cancelSameSound == true && alreadyPlaying == true)
						{
							// With cancelSameSound, a request is dropped while this object already
							// has a helper for the same requested name with fadeOut -1; a copy
							// that is fading does not block it.
							for (int i = 0; i < gc.soundHelperList.Count; i++)
							{
								if (gc.soundHelperList[i].playfieldObject == playfieldObject && gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].fadeOut == -1f)
								{
									allowPlay = false;
								}
							}
						}

						//Allow the sound if no sounds from the same object are playing
						if (delayBeforeOthersCanPlay > 0f)
						{
							// A DoorKnock with delay 0.35, for example, blocks another DoorKnock
							// from the same object while a non-fading helper for that name still
							// has a positive delayBeforeOthersCanPlay.
							for (int i = 0; i < gc.soundHelperList.Count; i++)
							{
								if (gc.soundHelperList[i].playfieldObject == playfieldObject && gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].fadeOut == -1f && gc.soundHelperList[i].delayBeforeOthersCanPlay > 0f)
								{
									allowPlay = false;
								}
							}
						}

						//If three d sounds completely gone
						if (twoDSound == false && gc.stopThreeDSounds == true)
						{
							// While gc.stopThreeDSounds is set, only 2D sounds get through.
							allowPlay = false;
						}

						// PlayClipAt needs the owner's position, so a null object is refused here.
						if (playfieldObject == null)
						{
							allowPlay = false;
						}

						if (allowPlay == true)
						{
							// Bookkeeping happens before the helper is created, so the name is
							// recorded even if the lookup inside the try below fails.
							soundList.Add(clipName);
							soundsPlaying.Add(clipName);
							soundsPlayingRecently.Add(clipName);

							if (readInFiles == true)
							{
								// In file mode a name whose load failed or has not finished is
								// missing from audioClipDic; the KeyNotFoundException is swallowed
								// and the request makes no sound.
								try
								{
									PlayClipAt(audioClipDic[trueClipName], clipName, trueClipName, playfieldObject.tr.position, pitch, vol, preSettingsVol,
										playOnClients, twoDSound, noSlowdown, delayBeforeOthersCanPlay, looping, stopOnDeath,
										playOnEnd, playOnStop, maxDistance, playfieldObject, musicEffect);
								}
								catch{}
							}
							else
							{
								// With readInFiles false a missing key throws KeyNotFoundException
								// to the caller, after the name was already added to the lists
								// above.
								PlayClipAt(audioClipDic[trueClipName], clipName, trueClipName, playfieldObject.tr.position, pitch, vol, preSettingsVol,
									playOnClients, twoDSound, noSlowdown, delayBeforeOthersCanPlay, looping, stopOnDeath,
									playOnEnd, playOnStop, maxDistance, playfieldObject, musicEffect);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Linear search by name; no match returns 0, which is also the index of the first entry.
	/// </summary>
	public int FindClipNum(string clipName)
	{
		for (int i = 0; i < audioClipList.Count; i++)
		{
			if (clipName == audioClipList[i])
			{
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// Inverse of FindClipNum; an index outside the list throws ArgumentOutOfRangeException.
	/// </summary>
	public string FindClipName(int clipNum)
	{
		return audioClipList[clipNum];
	}

	/// <summary>
	/// Loads a .wav from the folder above Application.dataPath as a streamed non-3D clip, registers
	/// it in the session music table and adds its name to musicTracks if it is not there yet.
	/// </summary>
	private IEnumerator LoadMusicFile(string clipName)
	{
		WWW www = new WWW("file://" + Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/" + clipName + ".wav");
		yield return www;

		// WWW reports success as a null or empty error string; on failure nothing is registered.
		if ((www.error == null) || (www.error == ""))
		{
			// The music table uses Dictionary.Add, so loading a name already present throws
			// ArgumentException.
			AudioClip audioClip = www.GetAudioClip(false, true, AudioType.WAV);
			gc.sessionDataBig.musicTrackDic.Add(clipName, audioClip);

			if (musicTracks.Contains(clipName) == false)
			{
				musicTracks.Add(clipName);
			}
		}
	}

	/// <summary>
	/// Loads one effect file by name into audioClipDic and appends the name to audioClipList, so in
	/// file mode a clip's network index is its completion position.
	/// </summary>
	private IEnumerator LoadFile(string clipName)
	{
		WWW www = new WWW("file://" + Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/" + clipName + ".wav");
		yield return www;

		if ((www.error == null) || (www.error == ""))
		{
			// GetAudioClip(true, false, WAV) asks for a 3D clip loaded in full rather than
			// streamed.
			AudioClip audioClip = www.GetAudioClip(true, false, AudioType.WAV);
			audioClipDic.Add(clipName, audioClip);
			audioClipList.Add(clipName);
		}
	}

	/// <summary>
	/// Plays a file straight from disk at pos on the 3D group without going through audioClipDic or
	/// the bookkeeping lists, then recycles the helper after the clip's length unless it is being
	/// destroyed.
	/// </summary>
	private IEnumerator PlayFile(string clipName, Vector3 pos, float pitch, float vol, float preSettingsVol, bool cancelSameSound, bool twoDSound, bool noSlowdown, float delayBeforeOthersCanPlay, bool looping, bool stopOnDeath, string playOnEnd, string playOnStop, int maxDistance, PlayfieldObject playfieldObject, bool musicEffect)
	{
		WWW www = new WWW("file://" + Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/" + clipName + ".wav");
		yield return www;

		if ((www.error == null) || (www.error == ""))
		{
			SoundHelper soundHelper = soundHelperPrefab.Spawn(pos);

			AudioClip audioClip = www.GetAudioClip(true, false, AudioType.WAV);

			soundHelper.audioSource.outputAudioMixerGroup = threeDSounds;
			soundHelper.audioSource.clip = audioClip;
			soundHelper.audioSource.Play();

			// WaitForSeconds uses scaled time, so a slowed or frozen game keeps the helper past
			// the clip's real end.
			yield return new WaitForSeconds(audioClip.length);

			if (soundHelper.destroying == false)
			{
				soundHelper.go.Recycle();
			}
		}
	}

	/// <summary>
	/// Configures and starts a pooled helper. In split screen the position is first re-expressed
	/// relative to player one and streaming worlds adjust z; then clip, flags, range, mixer group,
	/// pitch, volume and spatial blend are set before Play, and the chain timer and looping after
	/// it.
	/// </summary>
	public void PlayClipAt(AudioClip clip, string clipName, string realClipName, Vector3 pos, float pitch, float vol, float preSettingsVol, bool cancelSameSound, bool twoDSound, bool noSlowdown, float delayBeforeOthersCanPlay, bool looping, bool stopOnDeath, string playOnEnd, string playOnStop, int maxDistance, PlayfieldObject playfieldObject, bool musicEffect)
	{
		//Splitscreen mode, take closest position
		if (gc.splitScreen == true)
		{
			// Coop split screen: when player two is nearer, the sound keeps its offset from player
			// two but is placed at that offset from player one. With player one at (0,0), player
			// two at (10,0) and the sound at (11,1), it moves to (1,1,0).
			if (gc.coopMode == true)
			{
				float originalDist = Vector3.Distance(gc.playerAgent.tr.position, pos);

				if (Vector3.Distance(gc.playerAgent2.tr.position, pos) < originalDist)
				{
					float xDiff = pos.x - gc.playerAgent2.tr.position.x;
					float yDiff = pos.y - gc.playerAgent2.tr.position.y;

					pos = new Vector3(gc.playerAgent.tr.position.x + xDiff, gc.playerAgent.tr.position.y + yDiff, 0f);
				}
			}
			else if (gc.fourPlayerMode == true)
			{
				// Four players: finds the nearest of the four, and only if that player is strictly
				// nearer than player one moves the sound to the same offset from player one; on
				// equal distances the earlier player is kept.
				Agent closestAgent = gc.playerAgent;

				float myDist1 = Vector3.Distance(gc.playerAgent.tr.position, pos);
				float myDist2 = myDist1;

				float dist2 = Vector3.Distance(gc.playerAgent2.tr.position, pos);
				if (dist2 < myDist2)
				{
					myDist2 = dist2;
					closestAgent = gc.playerAgent2;
				}

				float dist3 = Vector3.Distance(gc.playerAgent3.tr.position, pos);
				if (dist3 < myDist2)
				{
					myDist2 = dist3;
					closestAgent = gc.playerAgent3;
				}

				float dist4 = Vector3.Distance(gc.playerAgent4.tr.position, pos);
				if (dist4 < myDist2)
				{
					myDist2 = dist4;
					closestAgent = gc.playerAgent4;
				}

				if (myDist2 < myDist1)
				{
					float xDiff = pos.x - closestAgent.tr.position.x;
					float yDiff = pos.y - closestAgent.tr.position.y;

					pos = new Vector3(gc.playerAgent.tr.position.x + xDiff, gc.playerAgent.tr.position.y + yDiff, 0f);
				}
			}
		}

		if (gc.streamingWorld == true)
		{
			// Adds (y - 1.28) / 1000 to z: at y = 11.28 z grows by 0.01, and below y = 1.28 it
			// shrinks.
			pos = new Vector3(pos.x, pos.y, pos.z + ((pos.y - 1.28f) * 100f / 100000f));
		}

		SoundHelper soundHelper = soundHelperPrefab.Spawn(pos);
		soundHelper.DoEnable();
		soundHelper.audioSource.clip = clip;
		soundHelper.originalPitch = pitch;
		soundHelper.twoDSound = twoDSound;
		soundHelper.noSlowdown = noSlowdown;
		soundHelper.clipName = clipName;
		soundHelper.realClipName = realClipName;
		soundHelper.playfieldObject = playfieldObject;
		soundHelper.looping = looping;
		soundHelper.stopOnDeath = stopOnDeath;
		soundHelper.playOnEnd = playOnEnd;
		soundHelper.playOnStop = playOnStop;
		soundHelper.delayBeforeOthersCanPlay = delayBeforeOthersCanPlay;
		// The range chosen in Play, 25 unless a case changed it, becomes the source's maximum
		// attenuation distance.
		soundHelper.audioSource.maxDistance = maxDistance;

		// With a null clip, clipLength is not assigned here.
		if (clip != null)
		{
			soundHelper.clipLength = clip.length;
		}

		if (twoDSound == true)
		{
			soundHelper.audioSource.outputAudioMixerGroup = twoDSounds;
		}
		else
		{
			soundHelper.audioSource.outputAudioMixerGroup = threeDSounds;
		}

		// Slow motion lowers the pitch of 3D sounds that allow slowdown: pitch 1 at timeScale 0.5
		// becomes 0.5. At 0.8 or above, or at 0, pitch stays as chosen, and originalPitch keeps
		// the unscaled value in every case.
		if (twoDSound == false && noSlowdown == false && Time.timeScale > 0f && Time.timeScale < 0.8f)
		{
			pitch *= Time.timeScale;
		}

		soundHelper.audioSource.pitch = pitch;

		soundHelper.audioSource.volume = vol;
		// originalVol and preSettingsVol keep the applied and pre-settings volumes so
		// ChangeAllSoundVolumes can recompute from them.
		soundHelper.originalVol = vol;
		soundHelper.preSettingsVol = preSettingsVol;

		soundHelper.musicEffect = musicEffect;

		// 2D sounds get spatialBlend 0 and ignore position; 3D sounds get 1 and attenuate with
		// distance up to maxDistance.
		if (twoDSound == true)
		{
			soundHelper.audioSource.spatialBlend = 0;
		}
		else
		{
			soundHelper.audioSource.spatialBlend = 1;
		}
		soundHelper.audioSource.Play();

		if (playOnEnd != "")
		{
			// The chain timer is set one frame short of the clip length: a 1.5 second clip at
			// deltaTime 0.02 gives 1.48, which AccountForFreezeFrames can shorten further after a
			// freeze.
			soundHelper.playOnEndTime = soundHelper.clipLength - Time.deltaTime;
		}

		if (looping == true)
		{
			soundHelper.audioSource.loop = true;
		}
		else
		{
			soundHelper.audioSource.loop = false;
		}

		//Clean-up routine for when time is frozen
		if (Time.timeScale == 0f)
		{
			// With time stopped, this coroutine waits for the source to finish and recycles it;
			// yield return null still advances each frame when timeScale is 0.
			StartCoroutine(PlayClipAt2(soundHelper));
		}
	}

	/// <summary>
	/// Polls isPlaying every frame; a looping source keeps isPlaying true, so for loops this waits
	/// until something else stops it.
	/// </summary>
	private IEnumerator PlayClipAt2(SoundHelper soundHelper)
	{
		while (soundHelper.audioSource.isPlaying == true)
		{
			yield return null;
		}

		if (soundHelper.destroying == false)
		{
			soundHelper.go.Recycle();
		}
	}
	
	/// <summary>
	/// Ends the per-frame window: clearing soundList lets names played in this window play again,
	/// and clearing preventPlaying lifts the blocks set for it.
	/// </summary>
	public void AudioHandlerLateUpdate()
	{
		soundList.Clear();
		preventPlaying.Clear();
	}
}
