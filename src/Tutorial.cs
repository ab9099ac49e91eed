/*
 * Runs the scripted tutorial level as a state machine keyed by the string in tutorialPart. Other
 * game code calls the public event methods (door opened, item used, interface opened, agent hit or
 * killed), and Update polls the player's position and inventory. Each handler acts only when
 * tutorialPart names the step it expects; it then starts a coroutine that moves tutorialPart on,
 * waits briefly, and shows that step's instruction through gc.dialogueBox. Cinematics chain
 * coroutines that wait on dialogueBox.finished between lines. StartCinematics must run first,
 * because it picks the two ResistanceLeader agents that every later line is spoken by.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Cached from GameController.gameController in Start; every method reaches the GUI,
	/// cinematics, audio and agent lists through it.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// Name of the current step. Every handler compares it as a plain string, so a name that
	/// matches no case is silently ignored. It starts as "Move" and changes to "LogoFinished" and
	/// then "FirstMove" during the intro.
	/// </summary>
	public string tutorialPart;

	/// <summary>
	/// The player agent, assigned only once WaitForPlayerAgent sees a real player. Update returns
	/// early while it is null. SpawnTutorialItem, SteppedNearLaser, MeleeTarget and CycleWeapon
	/// dereference it.
	/// </summary>
	public Agent agent;

	/// <summary>
	/// The ResistanceLeader that speaks every instruction and that the camera follows.
	/// CombustionCinematic2 replaces it with tutorialAgent2, so every later line uses the second
	/// leader.
	/// </summary>
	public Agent tutorialAgent;

	/// <summary>
	/// The non-player Bouncer found in TutorialCinematic1. It carries the hard hat and door key,
	/// and the melee and tranquilizer steps target it.
	/// </summary>
	public Agent beatUpAgent;

	/// <summary>
	/// The non-player Shopkeeper found in TutorialCinematic1. It is given a HackingTool so the
	/// PurchaseItem step has something to buy.
	/// </summary>
	public Agent shopkeeperAgent;

	/// <summary>
	/// The second ResistanceLeader, sorted by StartCinematics. It takes over as tutorialAgent once
	/// the first one combusts.
	/// </summary>
	public Agent tutorialAgent2;

	public float timeCheck;

	/// <summary>
	/// Reset to 0 in Start. ExitTutorialCinematic2 reads it and picks a closing line only for
	/// counts 1 to 4.
	/// </summary>
	public int tutorialPeopleKilled;

	public bool noTeleport;

	/// <summary>
	/// Stays Vector3.zero until FirstDialogue2 records the player's position after the opening
	/// dialogue. Update treats zero as "not recorded yet" and won't fire FirstMove before then.
	/// </summary>
	private Vector3 agentInitialPosition;

	/// <summary>
	/// Set when a door is destroyed during InteractDoor or RetrieveFromChest. TutorialInteractDoor
	/// then uses the "B" wording of the retrieve-item line.
	/// </summary>
	private bool firstDoorDestroyed;

	/// <summary>
	/// Set by either CombustionCinematic2 or KilledShopkeeperCinematic2. OpenedDoor then goes
	/// straight to TutorialOpenDoor instead of playing the combustion scene.
	/// </summary>
	private bool didCombustionCinematic;

	/// <summary>
	/// Once-only guard like the other spawned and gave flags below it. StartCurrentPart can replay
	/// a step's coroutine many times, and these flags stop the reward item from being spawned again
	/// on each replay.
	/// </summary>
	private bool spawnedMoney;

	/// <summary>
	/// Set only by TutorialKilledShopkeeper. It switches TutorialOpenDoor to the "B" purchase
	/// wording.
	/// </summary>
	private bool killedShopkeeper;

	private bool warnedAboutBreaking;

	/// <summary>
	/// Lets TutorialTargetSomething show its quest-sheet line once per entry. StartCurrentPart and
	/// TutorialBlewUpTV clear it so a replay shows the line again.
	/// </summary>
	private bool showedOpenQuestSheetDialogue;

	/// <summary>
	/// Same once-per-entry gate for the object-info line in TutorialOpenQuestSheet.
	/// StartCurrentPart clears it for the OpenObjectInfo replay.
	/// </summary>
	private bool showedOpenObjectInfoDialogue;

	private bool spawnedWallBypasserInitial;

	/// <summary>
	/// Set at the end of MeetBeatUpAgentCinematic2 so that a later OpenedRedDoor skips the
	/// cinematic and shows only the melee instruction.
	/// </summary>
	private bool didMeetBeatUpAgent;

	private bool gaveBaseballBat;

	private bool gaveTranquilizerGun;

	/// <summary>
	/// Records a LoseHealth event that arrives during CompleteMission or ExitTutorial.
	/// ExitTutorialCinematic2 then opens with the laughing "1A" line instead of "1B".
	/// </summary>
	private bool lostHealthGenerator;

	/// <summary>
	/// Besides guarding the burger spawn, this flag is read at the exit cinematic. If it is true,
	/// tutorialSeeDoctor is set on session data and an extra line plays.
	/// </summary>
	private bool spawnedBaconCheeseburger;

	/// <summary>
	/// Makes QuickHealth run at most once in the whole session, whatever the current part is.
	/// </summary>
	private bool didQuickHealth;

	/// <summary>
	/// Forces TutorialQuickHealth to show its text on the first, event-driven entry even when
	/// steppedNearLaser has been cleared.
	/// </summary>
	private bool enteringTutorialQuickHealth;

	private bool spawnedRock;

	/// <summary>
	/// Set by Update once the player holds a Rock during ThrowItemAtTarget. After that,
	/// ItemNearLaser stops pulling items back from the laser line.
	/// </summary>
	private bool pickedUpRocks;

	/// <summary>
	/// Ensures TutorialDroppedRocks starts only once, the first time the player stops holding rocks
	/// after having picked some up.
	/// </summary>
	private bool droppedRocks;

	public bool gaveSpecialAbility;

	/// <summary>
	/// Despite its name, this acts as a "show the text" gate. TutorialLoseHealth and
	/// TutorialQuickHealth display their instructions only while it (or the entering flag) is true,
	/// and they clear it when they do. LoseHealth, QuickHealth, TutorialSteppedNearLaser and
	/// StartCurrentPart set it.
	/// </summary>
	private bool steppedNearLaser;

	/// <summary>
	/// Limits the "stepped near laser" remark to the first teleport back; later teleports happen
	/// silently.
	/// </summary>
	private bool steppedNearLaserAlready;

	/// <summary>
	/// One-time guards for the leader's remarks about being tranquilized, hit with a rock, or
	/// slipping on a banana peel.
	/// </summary>
	private bool tranquilizedResistanceLeaderAlready;

	private bool rockedResistanceLeaderAlready;

	private bool bananaPeeledResistanceLeaderAlready;

	private bool gaveKey;

	/// <summary>
	/// Set at the end of ExitTutorialCinematic2 so that its own call to CompleteMission goes on to
	/// TutorialCompletedMission instead of replaying the cinematic.
	/// </summary>
	private bool didExitTutorialCinematic;

	private void Start()
	{
		// GameController.gameController must already exist when this component starts, or every
		// later gc access fails.
		gc = GameController.gameController;
		tutorialPart = "Move";
		tutorialPeopleKilled = 0;
		// The player agent may not exist yet at Start, so it is resolved asynchronously and Update
		// stays idle until then.
		StartCoroutine(WaitForPlayerAgent());
	}

	/// <summary>
	/// Polls once per frame, first until gc.playerAgent is non-null and then until it stops being
	/// the object named "TempPlayerAgent". Only then is it cached in agent, so a temporary
	/// placeholder is never treated as the player.
	/// </summary>
	private IEnumerator WaitForPlayerAgent()
	{
		while (gc.playerAgent == null)
		{
			yield return null;
		}
		while (gc.playerAgent.name == "TempPlayerAgent")
		{
			yield return null;
		}
		agent = gc.playerAgent;
	}

	/// <summary>
	/// "Small" switches to the DialogueBox2 child of the main GUI; any other value, such as
	/// "Large", selects DialogueBox. All three references (gc.dialogueBox, mainGUI.dialogueBox and
	/// mainGUI.dialogueBoxScript) are updated together so later ShowText, ShowDialogueBox and
	/// HideDialogueBox calls act on the same box.
	/// </summary>
	public void SetDialogueBox(string boxType)
	{
		if (boxType == "Small")
		{
			gc.dialogueBox = gc.mainGUI.transform.Find("DialogueBox2").GetComponent<DialogueBox>();
			gc.mainGUI.dialogueBox = gc.dialogueBox.gameObject;
			gc.mainGUI.dialogueBoxScript = gc.dialogueBox.GetComponent<DialogueBox>();
		}
		else
		{
			gc.dialogueBox = gc.mainGUI.transform.Find("DialogueBox").GetComponent<DialogueBox>();
			gc.mainGUI.dialogueBox = gc.dialogueBox.gameObject;
			gc.mainGUI.dialogueBoxScript = gc.dialogueBox.GetComponent<DialogueBox>();
		}
	}

	/// <summary>
	/// Must run before TutorialCinematic1, which dereferences tutorialAgent and tutorialAgent2. It
	/// sorts the ResistanceLeader agents by x. Example: leaders at x 40 then x 55 give
	/// tutorialAgent the one at 55 and tutorialAgent2 the one at 40. If they are found the other
	/// way round, the first stays tutorialAgent and the second becomes tutorialAgent2. On equal x
	/// the earlier one in agentList stays tutorialAgent.
	/// </summary>
	public void StartCinematics()
	{
		gc.cinematics.currentCinematic = "Tutorial";
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (!(agent.agentName == "ResistanceLeader"))
			{
				continue;
			}
			if (tutorialAgent != null)
			{
				if (tutorialAgent.tr.position.x < agent.tr.position.x)
				{
					tutorialAgent2 = tutorialAgent;
					tutorialAgent = agent;
				}
				else
				{
					tutorialAgent2 = agent;
				}
			}
			else
			{
				tutorialAgent = agent;
			}
		}
		// Both coroutines start together. The facing loop runs for the rest of the level, and
		// TutorialCinematic1 prepares the actors and then starts the intro.
		StartCoroutine(ResistanceLeaderFacePlayer());
		StartCoroutine(TutorialCinematic1());
	}

	/// <summary>
	/// Prepares the cast before the intro. The last non-player Bouncer in agentList gets a hard
	/// hat, a key to ResistanceBase (chunk 0, sector 0) and hate 5 toward the player. The
	/// Shopkeeper gets a HackingTool. The player gets a random short hairstyle and no facial hair,
	/// copied into sessionData slot 1. The two leaders get fixed looks. Every lookup assumes its
	/// agent exists.
	/// </summary>
	public IEnumerator TutorialCinematic1()
	{
		gc.versionText2.gameObject.SetActive(value: false);
		gc.SetCursorVisible(isVisible: false);
		gc.hideCursor = true;
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			if (gc.agentList[i].agentName == "Bouncer" && gc.agentList[i].isPlayer == 0)
			{
				beatUpAgent = gc.agentList[i];
			}
		}
		InvItem iItem = new InvItem();
		iItem.invItemName = "HardHat";
		iItem.SetupDetails(false);
		// SetupDetails is called first, and the count is then taken from initCount.
		iItem.invItemCount = iItem.initCount;
		beatUpAgent.inventory.AddItem(iItem);
		InvItem iItem2 = new InvItem();
		iItem2.invItemName = "Key";
		iItem2.invItemCount = 1;
		iItem2.invInterface = gc.mainGUI.invInterface;
		iItem2.specificChunk = 0;
		iItem2.specificSector = 0;
		iItem2.chunks.Add(0);
		iItem2.sectors.Add(0);
		iItem2.contents.Add("ResistanceBase");
		beatUpAgent.inventory.AddItem(iItem2);
		beatUpAgent.relationships.SetRelHate(gc.playerAgent, 5);
		for (int o = 0; o < gc.agentList.Count; o++)
		{
			if (gc.agentList[o].agentName == "Shopkeeper" && gc.agentList[o].isPlayer == 0)
			{
				shopkeeperAgent = gc.agentList[o];
			}
		}
		iItem = new InvItem();
		iItem.invItemName = "HackingTool";
		iItem.SetupDetails(false);
		iItem.invItemCount = 1;
		shopkeeperAgent.inventory.AddItem(iItem);
		// Player appearance is stored in sessionData index 1 as well as on the hitbox. MustRefresh
		// and UpdateAnim then apply the new hair and skin to the sprite.
		gc.playerAgent.agentHitboxScript.hairType = gc.rnd.RandomSelect("ShortStyles", "HairTypes");
		gc.sessionData.hairType[1] = gc.playerAgent.agentHitboxScript.hairType;
		gc.playerAgent.agentHitboxScript.hairColorName = gc.rnd.RandomSelect("NormalColorsNoGrey", "HairTypes");
		gc.playerAgent.agentHitboxScript.GetColorFromString(gc.playerAgent.agentHitboxScript.hairColorName, "Hair");
		gc.sessionData.hairColorName[1] = gc.playerAgent.agentHitboxScript.hairColorName;
		gc.sessionData.hairColor[1] = gc.playerAgent.agentHitboxScript.hairColor;
		gc.playerAgent.agentHitboxScript.canHaveFacialHair = false;
		gc.playerAgent.agentHitboxScript.facialHair.gameObject.SetActive(value: false);
		gc.playerAgent.agentHitboxScript.facialHairWB.gameObject.SetActive(value: false);
		gc.playerAgent.agentHitboxScript.facialHairType = "None";
		gc.sessionData.skinColorName[1] = gc.playerAgent.agentHitboxScript.skinColorName;
		gc.sessionData.skinColor[1] = gc.playerAgent.agentHitboxScript.skinColor;
		gc.playerAgent.agentHitboxScript.MustRefresh();
		gc.playerAgent.agentHitboxScript.UpdateAnim();
		tutorialAgent.agentHitboxScript.canHaveFacialHair = true;
		tutorialAgent.agentHitboxScript.facialHair.gameObject.SetActive(value: true);
		tutorialAgent.agentHitboxScript.facialHairWB.gameObject.SetActive(value: true);
		tutorialAgent.agentHitboxScript.hairType = "Sidewinder";
		tutorialAgent.agentHitboxScript.facialHairType = "Beard";
		tutorialAgent.agentHitboxScript.hairColorName = "Orange";
		tutorialAgent.agentHitboxScript.facialHairColorName = "Orange";
		tutorialAgent.agentHitboxScript.skinColorName = "PaleSkin";
		tutorialAgent.agentHitboxScript.GetColorFromString("Orange", "Hair");
		// The beard colour is copied from hairColor only after GetColorFromString has filled
		// hairColor from "Orange".
		tutorialAgent.agentHitboxScript.facialHairColor = tutorialAgent.agentHitboxScript.hairColor;
		tutorialAgent.agentHitboxScript.GetColorFromString("PaleSkin", "Skin");
		tutorialAgent.agentHitboxScript.MustRefresh();
		tutorialAgent.agentHitboxScript.UpdateAnim();
		tutorialAgent2.agentHitboxScript.canHaveFacialHair = true;
		tutorialAgent2.agentHitboxScript.facialHair.gameObject.SetActive(value: true);
		tutorialAgent2.agentHitboxScript.facialHairWB.gameObject.SetActive(value: true);
		tutorialAgent2.agentHitboxScript.hairType = "Curtains";
		tutorialAgent2.agentHitboxScript.facialHairType = "MustacheRedneck";
		tutorialAgent2.agentHitboxScript.hairColorName = "Brown";
		tutorialAgent2.agentHitboxScript.facialHairColorName = "Brown";
		tutorialAgent2.agentHitboxScript.skinColorName = "WhiteSkin";
		tutorialAgent2.agentHitboxScript.GetColorFromString("Brown", "Hair");
		tutorialAgent2.agentHitboxScript.facialHairColor = tutorialAgent2.agentHitboxScript.hairColor;
		tutorialAgent2.agentHitboxScript.GetColorFromString("WhiteSkin", "Skin");
		tutorialAgent2.agentHitboxScript.MustRefresh();
		tutorialAgent2.agentHitboxScript.UpdateAnim();
		// A half-second pause after the appearance changes, then the intro cinematic begins.
		yield return new WaitForSeconds(0.5f);
		BlackScreenDialogue();
	}

	/// <summary>
	/// Endless loop that, every 0.1 seconds, turns whichever agent is tutorialAgent at that moment
	/// toward the player. It skips the turn while that agent walks, is dead, or a cinematic is
	/// running. Because it reads the field each time, it follows the swap to the second leader
	/// automatically.
	/// </summary>
	private IEnumerator ResistanceLeaderFacePlayer()
	{
		while (true)
		{
			if (tutorialAgent != null && !tutorialAgent.walking && !tutorialAgent.dead && !gc.cinematic)
			{
				tutorialAgent.movement.RotateToObject(gc.playerAgent);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Starts a non-skippable cinematic centred on the player and hands the timed intro over to
	/// BlackScreenDialogue2.
	/// </summary>
	public void BlackScreenDialogue()
	{
		gc.cinematics.cinematicPlayer = gc.playerAgent;
		gc.cinematics.canSkip = false;
		gc.cinematics.StartCinematic();
		gc.cinematics.currentCinematic = "BlackScreenDialogue";
		gc.cinematics.cinematicPlayer = gc.playerAgent;
		StartCoroutine(BlackScreenDialogue2());
	}

	/// <summary>
	/// Intro sequence. Two title cards each stay 1.7 seconds with 0.3-second gaps, then eleven
	/// Intro_ lines play, each waiting until dialogueBox.finished. After that the box hides, the
	/// cursor is hidden again, and after 1.1 seconds the tutorial music starts and the animated
	/// logo plays from frame 0.
	/// </summary>
	public IEnumerator BlackScreenDialogue2()
	{
		gc.cinematics.cameraFocus = gc.playerAgent.tr;
		Text introText = gc.mainGUI.transform.Find("IntroText").GetComponent<Text>();
		introText.gameObject.SetActive(value: true);
		introText.text = gc.nameDB.GetName("VeltaToPresents", "Interface");
		gc.audioHandler.PlayMust(gc.playerAgent, "Intro_Hit");
		// Timing: card shown for 1.7 s, cleared for 0.3 s, second card 1.7 s, hidden for 0.3 s, so
		// about 4 seconds pass before the dialogue box appears.
		yield return new WaitForSeconds(1.7f);
		introText.text = "";
		yield return new WaitForSeconds(0.3f);
		introText.text = gc.nameDB.GetName("AGameBy", "Interface");
		introText.text += "\nSam Rivers";
		gc.audioHandler.PlayMust(gc.playerAgent, "Intro_Hit");
		yield return new WaitForSeconds(1.7f);
		introText.gameObject.SetActive(value: false);
		yield return new WaitForSeconds(0.3f);
		gc.audioHandler.MusicPlay();
		gc.audioHandler.PlayMust(gc.playerAgent, "Intro_Hit");
		// The cursor is shown only for keyboard control while text needs clicking through;
		// hideCursor is cleared either way.
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			gc.SetCursorVisible(isVisible: true);
		}
		gc.hideCursor = false;
		gc.mainGUI.ShowDialogueBox();
		// overrideSorting makes this canvas use its own sortingOrder of 8 instead of inheriting
		// its parent's order.
		gc.dialogueBox.GetComponent<Canvas>().overrideSorting = true;
		gc.dialogueBox.GetComponent<Canvas>().sortingOrder = 8;
		gc.dialogueBox.SetupInstructionText();
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_1", "Dialogue")));
		// The same wait pattern repeats after every ShowText: ShowText runs as its own coroutine,
		// and this loop polls finished each frame so the next line starts only once the current
		// one is done.
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_2", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_3", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_4", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_5", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_6", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_7", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_8", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_9", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_10", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(null, gc.nameDB.GetName("Intro_11", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.mainGUI.HideDialogueBox();
		gc.SetCursorVisible(isVisible: false);
		gc.hideCursor = true;
		gc.audioHandler.PlayMust(gc.playerAgent, "Intro_Whoosh");
		yield return new WaitForSeconds(1.1f);
		// In debug mode the music clip is left as it is and only MusicPlay is called.
		if (!gc.debugMode)
		{
			gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Track_A_Tutorial_Start"];
		}
		gc.audioHandler.MusicPlay();
		gc.audioHandler.PlayMust(gc.playerAgent, "Intro_Hit");
		gc.mainGUI.transform.Find("AnimatedLogo").gameObject.SetActive(value: true);
		gc.mainGUI.transform.Find("AnimatedLogo").GetComponent<Animator>().Play("AnimatedLogo", 0, 0f);
	}

	/// <summary>
	/// Acts only when the level type is "Tutorial". It hides the logo object and continues the
	/// intro after short delays in LogoFinished2.
	/// </summary>
	public void LogoFinished()
	{
		if (gc.levelType == "Tutorial")
		{
			gc.mainGUI.transform.Find("AnimatedLogo").gameObject.SetActive(value: false);
			StartCoroutine(LogoFinished2());
		}
	}

	/// <summary>
	/// Sets the part to "LogoFinished", hides the HUD and makes the player disappear. After a
	/// further 0.5 seconds in total it calls FirstDialogue, whose coroutine later makes the player
	/// reappear with a spawn effect.
	/// </summary>
	private IEnumerator LogoFinished2()
	{
		yield return new WaitForSeconds(0.5f);
		tutorialPart = "LogoFinished";
		gc.cinematics.HideInterface();
		gc.playerAgent.statusEffects.Disappear();
		yield return new WaitForSeconds(0.2f);
		gc.SetVersionText();
		yield return new WaitForSeconds(0.3f);
		FirstDialogue();
	}

	/// <summary>
	/// FirstDialogue2 runs up to its first one-second wait before tutorialPart is set to
	/// "FirstMove" here. Update's FirstMove check still waits, because agentInitialPosition stays
	/// zero until the end of FirstDialogue2.
	/// </summary>
	public void FirstDialogue()
	{
		gc.cinematics.currentCinematic = "FirstDialogue";
		gc.cinematics.cinematicPlayer = gc.playerAgent;
		gc.cinematics.canSkip = false;
		gc.cinematics.StartCinematic();
		StartCoroutine(FirstDialogue2());
		tutorialPart = "FirstMove";
	}

	/// <summary>
	/// After the player reappears, both characters walk to fixed points 1.3 units apart vertically:
	/// the leader to (56.4, 37.5) and the player to (56.4, 36.2). The coroutine waits for the
	/// leader to stop walking, faces the pair, plays three lines, ends the cinematic, and switches
	/// to the small box for the movement instruction.
	/// </summary>
	public IEnumerator FirstDialogue2()
	{
		yield return new WaitForSeconds(1f);
		gc.playerAgent.SpawnParticleEffect("Spawn", gc.playerAgent.tr.position);
		gc.audioHandler.Play(gc.playerAgent, "SpawnOnClients");
		gc.playerAgent.statusEffects.Reappear();
		yield return new WaitForSeconds(1f);
		tutorialAgent.interactable = false;
		tutorialAgent.SetFinalDestPosition(new Vector2(56.4f, 37.5f));
		tutorialAgent.SetFinalDestObject(null);
		tutorialAgent.pathing = 1;
		// The player's pathfinding is told to change direction before the new destination is set.
		gc.playerAgent.pathfindingAI.DoMustChangeDirection();
		gc.playerAgent.SetFinalDestPosition(new Vector2(56.4f, 36.2f));
		gc.playerAgent.SetFinalDestObject(null);
		gc.playerAgent.pathing = 1;
		yield return new WaitForSeconds(0.5f);
		// Runs beside this coroutine so the player turns toward the leader as soon as the player's
		// own walk ends, which may happen before or after the leader's.
		StartCoroutine(FirstDialogue2AgentWalkAfter());
		while (tutorialAgent.walking)
		{
			yield return null;
		}
		tutorialAgent.movement.RotateToObject(gc.playerAgent.gameObject);
		yield return new WaitForSeconds(0.5f);
		gc.cinematics.cameraFocus = tutorialAgent.tr;
		tutorialAgent.movement.RotateToObject(gc.playerAgent.gameObject);
		gc.playerAgent.movement.RotateToObject(tutorialAgent.gameObject);
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			gc.SetCursorVisible(isVisible: true);
		}
		gc.hideCursor = false;
		gc.mainGUI.ShowDialogueBox();
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_FirstDialogue_1", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_FirstDialogue_2", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_FirstDialogue_3", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.mainGUI.HideDialogueBox();
		gc.cinematics.EndCinematic();
		tutorialAgent.StopInteraction();
		yield return new WaitForSeconds(0.5f);
		SetDialogueBox("Small");
		gc.mainGUI.ShowDialogueBox();
		// The keyboard hint is built from the cinematics' up, down, left and right key labels.
		// Otherwise the switchVersion flag picks the "_NS" variant of the non-keyboard line.
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_MoveAroundK_1", "Dialogue") + " " + gc.cinematics.upText + ", " + gc.cinematics.downText + ", " + gc.cinematics.leftText + ", " + gc.cinematics.rightText + " ! " + gc.nameDB.GetName("Tut_MoveAround_2", "Dialogue")));
		}
		else if (gc.switchVersion)
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_MoveAroundJ_1_NS", "Dialogue") + "  " + gc.nameDB.GetName("Tut_MoveAround_2", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_MoveAroundJ_1", "Dialogue") + "  " + gc.nameDB.GetName("Tut_MoveAround_2", "Dialogue")));
		}
		// Recorded only after the cinematic ends, so walking done during the cutscene doesn't
		// count. Update fires FirstMove once the player is more than 2.56 units from here.
		agentInitialPosition = gc.playerAgent.tr.position;
	}

	/// <summary>
	/// Waits for the player's scripted walk to stop, then turns the player toward the leader.
	/// </summary>
	private IEnumerator FirstDialogue2AgentWalkAfter()
	{
		while (gc.playerAgent.walking)
		{
			yield return null;
		}
		gc.playerAgent.movement.RotateToObject(tutorialAgent.gameObject);
	}

	/// <summary>
	/// Called by Update once the player has moved far enough. The part check makes later calls do
	/// nothing after the step has moved on.
	/// </summary>
	public void FirstMove()
	{
		if (tutorialPart == "FirstMove")
		{
			StartCoroutine(TutorialFirstMove());
		}
	}

	/// <summary>
	/// The part changes before the one-frame yield, so Update's "FirstMove" case stops matching at
	/// once and the step is not started twice.
	/// </summary>
	public IEnumerator TutorialFirstMove()
	{
		tutorialPart = "InteractDoor";
		yield return null;
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_InteractDoor", "Dialogue") + " " + gc.cinematics.interactText));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_InteractDoor", "Dialogue") + " " + gc.cinematics.interactText));
		}
		tutorialPart = "InteractDoor";
	}

	/// <summary>
	/// A door interaction counts as this step's goal during InteractDoor. During OpenRedDoor it is
	/// passed to OpenedRedDoor; in any other part it is ignored.
	/// </summary>
	public void InteractedDoor()
	{
		if (tutorialPart == "InteractDoor")
		{
			StartCoroutine(TutorialInteractDoor());
		}
		else if (tutorialPart == "OpenRedDoor")
		{
			OpenedRedDoor();
		}
	}

	/// <summary>
	/// Destroying a door counts in four parts. In InteractDoor it marks firstDoorDestroyed and
	/// advances as if the door had been used. In RetrieveFromChest it only marks the flag, so later
	/// replays use the "B" wording. In OpenRedDoor it acts like opening the red door. In OpenDoor
	/// it passes the guard but changes nothing.
	/// </summary>
	public void DestroyedDoor()
	{
		if (!(tutorialPart == "InteractDoor") && !(tutorialPart == "OpenDoor") && !(tutorialPart == "RetrieveFromChest") && !(tutorialPart == "OpenRedDoor"))
		{
            return;
		}
		if (tutorialPart == "InteractDoor" || tutorialPart == "RetrieveFromChest")
		{
			firstDoorDestroyed = true;
			if (tutorialPart == "InteractDoor")
			{
				StartCoroutine(TutorialInteractDoor());
			}
		}
		else if (tutorialPart == "OpenRedDoor")
		{
			OpenedRedDoor();
		}
	}

	private IEnumerator DestroyedDoor2()
	{
		if (tutorialPart == "InteractDoor")
		{
			tutorialPart = "RetrieveFromChest";
		}
		else if (tutorialPart == "OpenDoor" || tutorialPart == "RetrieveFromChest")
		{
			tutorialPart = "PurchaseItem";
		}
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(0.6f);
		if (tempTutorialPart == tutorialPart)
		{
			gc.mainGUI.ShowDialogueBox();
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Knocked down a door!"));
			yield return new WaitForSeconds(2f);
			if (tempTutorialPart == tutorialPart)
			{
				StartCurrentPart();
			}
		}
	}

	/// <summary>
	/// Shows the retrieve-item instruction, with the "B" wording if a door was already destroyed,
	/// and walks the leader to (55.5, 38.6). The part is set before the wait so repeated door
	/// events fail their checks, and it is set again after the wait.
	/// </summary>
	public IEnumerator TutorialInteractDoor()
	{
		tutorialPart = "RetrieveFromChest";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (!firstDoorDestroyed)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_RetrieveItemA_1", "Dialogue") + "  " + gc.nameDB.GetName("Tut_RetrieveItem_2", "Dialogue")));
			}
			else
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_RetrieveItemA_1", "Dialogue") + "  " + gc.nameDB.GetName("Tut_RetrieveItem_2", "Dialogue")));
			}
		}
		else if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_RetrieveItemB_1", "Dialogue") + "  " + gc.nameDB.GetName("Tut_RetrieveItem_2", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_RetrieveItemB_1", "Dialogue") + "  " + gc.nameDB.GetName("Tut_RetrieveItem_2", "Dialogue")));
		}
		tutorialPart = "RetrieveFromChest";
		tutorialAgent.SetFinalDestPosition(new Vector2(55.5f, 38.6f));
		tutorialAgent.SetFinalDestObject(null);
		tutorialAgent.pathing = 1;
	}

	/// <summary>
	/// Update calls this every frame while the player holds a Lockpick. The first call moves the
	/// part to "OpenDoor", so later frames no longer match.
	/// </summary>
	public void RetrieveFromChest()
	{
		if (tutorialPart == "RetrieveFromChest")
		{
			StartCoroutine(TutorialRetrieveFromChest());
		}
	}

	/// <summary>
	/// Shows the open-door instruction and walks the leader to (55.5, 40.5). The part is already
	/// "OpenDoor" before the wait, so OpenedDoor can trigger the combustion scene while this text
	/// is still pending.
	/// </summary>
	public IEnumerator TutorialRetrieveFromChest()
	{
		tutorialPart = "OpenDoor";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OpenDoor", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OpenDoor", "Dialogue")));
		}
		tutorialPart = "OpenDoor";
		tutorialAgent.SetFinalDestPosition(new Vector2(55.5f, 40.5f));
		tutorialAgent.SetFinalDestObject(null);
		tutorialAgent.pathing = 1;
	}

	/// <summary>
	/// Starts a non-skippable cinematic and hides the HUD. tutorialPart stays "OpenDoor" for the
	/// whole scene, and TutorialOpenDoor is started when it ends.
	/// </summary>
	public void CombustionCinematic()
	{
		gc.cinematics.cinematicPlayer = gc.playerAgent;
		gc.cinematics.canSkip = false;
		gc.cinematics.StartCinematic();
		gc.cinematics.currentCinematic = "Combustion";
		StartCoroutine(CombustionCinematic2());
		gc.cinematics.HideInterface();
	}

	public IEnumerator CombustionCinematic2()
	{
		gc.cinematics.cameraFocus = tutorialAgent.tr;
		gc.mainGUI.HideDialogueBox();
		tutorialAgent.movement.RotateToAngleTransform(270f);
		gc.playerAgent.movement.RotateToObject(tutorialAgent.gameObject);
		tutorialAgent.aboutToCombust = true;
		yield return new WaitForSeconds(0.2f);
		gc.playerAgent.movement.RotateToObject(tutorialAgent.gameObject);
		SetDialogueBox("Large");
		gc.mainGUI.ShowDialogueBox();
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Combustion_1", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Combustion_2", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.mainGUI.HideDialogueBox();
		yield return new WaitForSeconds(0.2f);
		tutorialAgent.statusEffects.ChangeHealth(-200f);
		gc.ScreenShake(0.5f, 40f, tutorialAgent.tr.position, null);
		tutorialAgent.aboutToCombust = false;
		// From here on every instruction, camera focus and movement command uses the second
		// leader.
		tutorialAgent = tutorialAgent2;
		tutorialAgent.interactable = false;
		// Status effects are blocked on the new leader before it is hidden and moved.
		tutorialAgent.preventStatusEffects = true;
		gc.musicPlayer.Pause();
		tutorialAgent.statusEffects.Disappear();
		tutorialAgent.tr.position = new Vector3(48.4f, 40.5f, tutorialAgent.tr.position.z);
		tutorialAgent.movement.RotateToObject(gc.playerAgent.gameObject);
		yield return new WaitForSeconds(2.5f);
		tutorialAgent.statusEffects.Reappear();
		tutorialAgent.SpawnParticleEffect("Spawn", tutorialAgent.tr.position, false);
		gc.audioHandler.Play(tutorialAgent, "SpawnOnClients");
		gc.playerAgent.movement.RotateToObject(tutorialAgent);
		yield return new WaitForSeconds(0.5f);
		gc.cinematics.cameraFocus = tutorialAgent.tr;
		tutorialAgent.movement.RotateToObject(gc.playerAgent.gameObject);
		gc.playerAgent.movement.RotateToObject(tutorialAgent.gameObject);
		gc.mainGUI.ShowDialogueBox();
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Combustion_3", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		// The blood setting picks between the 4B and 4A wordings; both are waited on the same way.
		if (gc.sessionDataBig.bloodEnabled)
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Combustion_4B", "Dialogue")));
			while (!gc.dialogueBox.finished)
			{
				yield return null;
			}
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Combustion_4A", "Dialogue")));
			while (!gc.dialogueBox.finished)
			{
				yield return null;
			}
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Combustion_5", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Combustion_6", "Dialogue")));
		gc.playerAgent.SetFinalDestPosition(new Vector2(50f, 40.5f));
		gc.playerAgent.SetFinalDestObject(null);
		gc.playerAgent.pathing = 1;
		StartCoroutine(PlayerWalkDuringCombustion());
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "............"));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Combustion_7", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.musicPlayer.UnPause();
		gc.audioHandler.MusicFadeIn();
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Combustion_8", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.mainGUI.HideDialogueBox();
		gc.cinematics.EndCinematic();
		tutorialAgent.StopInteraction();
		// Marking the scene done before starting TutorialOpenDoor means a later OpenedDoor call
		// skips straight to the purchase instruction.
		didCombustionCinematic = true;
		StartCoroutine(TutorialOpenDoor());
	}

	/// <summary>
	/// Waits 0.3 seconds so the walk just ordered can begin before walking is polled, then turns
	/// the player toward the current leader when the walk ends.
	/// </summary>
	private IEnumerator PlayerWalkDuringCombustion()
	{
		yield return new WaitForSeconds(0.3f);
		while (gc.playerAgent.walking)
		{
			yield return null;
		}
		gc.playerAgent.movement.RotateToObject(tutorialAgent.gameObject);
	}

	/// <summary>
	/// The first door opening in the OpenDoor part plays the combustion cinematic, which ends by
	/// starting TutorialOpenDoor itself. Once didCombustionCinematic is set, the instruction starts
	/// directly.
	/// </summary>
	public void OpenedDoor()
	{
		if (tutorialPart == "OpenDoor")
		{
			if (didCombustionCinematic)
			{
				StartCoroutine(TutorialOpenDoor());
			}
			else
			{
				CombustionCinematic();
			}
		}
	}

	/// <summary>
	/// Switches back to the small box and shows the purchase instruction with the HackingTool's
	/// display name, in "A" or "B" wording depending on whether the shopkeeper was killed. On the
	/// first run it waits for the text to finish writing, pauses 0.2 seconds, and spawns 50 Money
	/// near the player.
	/// </summary>
	public IEnumerator TutorialOpenDoor()
	{
		tutorialPart = "PurchaseItem";
		yield return new WaitForSeconds(0.5f);
		SetDialogueBox("Small");
		gc.mainGUI.ShowDialogueBox();
		if (!killedShopkeeper)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_PurchaseItemA_1", "Dialogue") + " " + gc.nameDB.GetName("HackingTool", "Item") + " " + gc.nameDB.GetName("Tut_PurchaseItemA_2", "Dialogue")));
			}
			else
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_PurchaseItemA_1", "Dialogue") + " " + gc.nameDB.GetName("HackingTool", "Item") + " " + gc.nameDB.GetName("Tut_PurchaseItemA_2", "Dialogue")));
			}
		}
		else if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_PurchaseItemB_1", "Dialogue") + " " + gc.nameDB.GetName("HackingTool", "Item") + " " + gc.nameDB.GetName("Tut_PurchaseItemB_2", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_PurchaseItemB_1", "Dialogue") + " " + gc.nameDB.GetName("HackingTool", "Item") + " " + gc.nameDB.GetName("Tut_PurchaseItemB_2", "Dialogue")));
		}
		if (!spawnedMoney)
		{
			yield return new WaitForSeconds(0.2f);
			while (gc.dialogueBox.writingText)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.2f);
			SpawnTutorialItem("Money", 50);
			spawnedMoney = true;
		}
		tutorialPart = "PurchaseItem";
	}

	/// <summary>
	/// Sets killedShopkeeper before starting the cinematic, so the purchase text shown after it
	/// uses the "B" wording.
	/// </summary>
	public IEnumerator TutorialKilledShopkeeper()
	{
		killedShopkeeper = true;
		KilledShopkeeperCinematic();
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Uses the same cinematic setup as the combustion scene, including currentCinematic
	/// "Combustion", but plays the shopkeeper lines instead.
	/// </summary>
	public void KilledShopkeeperCinematic()
	{
		gc.cinematics.cinematicPlayer = gc.playerAgent;
		gc.cinematics.canSkip = false;
		gc.cinematics.StartCinematic();
		gc.cinematics.currentCinematic = "Combustion";
		StartCoroutine(KilledShopkeeperCinematic2());
		gc.cinematics.HideInterface();
	}

	/// <summary>
	/// After two lines from the leader, it marks didCombustionCinematic so the door scene is
	/// skipped later. It then switches to the small box and calls StartCurrentPart to repeat
	/// whichever instruction is current.
	/// </summary>
	public IEnumerator KilledShopkeeperCinematic2()
	{
		gc.mainGUI.HideDialogueBox();
		yield return new WaitForSeconds(0.2f);
		tutorialAgent.movement.RotateToObject(gc.playerAgent.gameObject);
		gc.playerAgent.movement.RotateToObject(tutorialAgent.gameObject);
		gc.cinematics.cameraFocus = tutorialAgent.tr;
		SetDialogueBox("Large");
		gc.mainGUI.ShowDialogueBox();
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_KilledShopkeeper_1", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_KilledShopkeeper_2", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.mainGUI.HideDialogueBox();
		gc.cinematics.EndCinematic();
		tutorialAgent.StopInteraction();
		didCombustionCinematic = true;
		SetDialogueBox("Small");
		StartCurrentPart();
	}

	public void BreakOwned()
	{
	}

	/// <summary>
	/// Remembers the part, waits 0.6 seconds and speaks only if the part is unchanged. After two
	/// more seconds it repeats the current instruction if the part is still unchanged. The
	/// side-message coroutines below follow the same pattern.
	/// </summary>
	public IEnumerator TutorialBreakOwned()
	{
		warnedAboutBreaking = true;
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(0.6f);
		if (tempTutorialPart == tutorialPart)
		{
			gc.mainGUI.ShowDialogueBox();
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Broke something!"));
			yield return new WaitForSeconds(2f);
			if (tempTutorialPart == tutorialPart)
			{
				StartCurrentPart();
			}
		}
	}

	/// <summary>
	/// Update calls this while the player holds a HackingTool. Any HackingTool counts, however it
	/// was obtained.
	/// </summary>
	public void PurchaseItem()
	{
		if (tutorialPart == "PurchaseItem")
		{
			StartCoroutine(TutorialPurchaseItem());
		}
	}

	/// <summary>
	/// The part becomes "TargetSomething" before the wait. The text names the inventory key and the
	/// HackingTool, in a keyboard wording, a switchVersion wording, or a default controller
	/// wording.
	/// </summary>
	public IEnumerator TutorialPurchaseItem()
	{
		tutorialPart = "TargetSomething";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_TargetSomething_1", "Dialogue") + " " + gc.cinematics.inventoryText + ".  " + gc.nameDB.GetName("Tut_TargetSomethingK_2", "Dialogue") + " " + gc.nameDB.GetName("HackingTool", "Item") + " " + gc.nameDB.GetName("Tut_TargetSomethingK_3", "Dialogue")));
		}
		else if (gc.switchVersion)
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_TargetSomething_1", "Dialogue") + " " + gc.cinematics.inventoryText + ".  " + gc.nameDB.GetName("Tut_TargetSomethingJ_2", "Dialogue") + " " + gc.cinematics.interactText + " " + gc.nameDB.GetName("Tut_TargetSomethingJ_3", "Dialogue") + " " + gc.nameDB.GetName("HackingTool", "Item") + ".  " + gc.nameDB.GetName("Tut_TargetSomethingJ_4_NS", "Dialogue") + " " + gc.cinematics.interactText));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_TargetSomething_1", "Dialogue") + " " + gc.cinematics.inventoryText + ".  " + gc.nameDB.GetName("Tut_TargetSomethingJ_2", "Dialogue") + " " + gc.cinematics.interactText + " " + gc.nameDB.GetName("Tut_TargetSomethingJ_3", "Dialogue") + " " + gc.nameDB.GetName("HackingTool", "Item") + ".  " + gc.nameDB.GetName("Tut_TargetSomethingJ_4", "Dialogue") + " " + gc.cinematics.interactText));
		}
		tutorialPart = "TargetSomething";
	}

	public IEnumerator TutorialOpenInventory()
	{
		tutorialPart = "TargetSomething";
		yield return new WaitForSeconds(0.15f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Use the computer to unlock the door"));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Use the computer to unlock the door"));
		}
		tutorialPart = "TargetSomething";
	}

	/// <summary>
	/// No part check: blowing up the TV at any point speaks a line after 0.6 seconds. Two seconds
	/// later it forces the part to "OpenQuestSheet" and replays that step.
	/// </summary>
	public void BlewUpTV()
	{
		StartCoroutine(TutorialBlewUpTV());
	}

	public IEnumerator TutorialBlewUpTV()
	{
		yield return new WaitForSeconds(0.6f);
		gc.mainGUI.ShowDialogueBox();
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_BlewUpTV", "Dialogue")));
		yield return new WaitForSeconds(2f);
		tutorialPart = "OpenQuestSheet";
		// The flag is cleared only when the player is already at x 45 or less.
		if (gc.playerAgent.tr.position.x <= 45f)
		{
			showedOpenQuestSheetDialogue = false;
		}
		StartCurrentPart();
	}

	/// <summary>
	/// Called from outside when the player targets something during the TargetSomething step.
	/// </summary>
	public void TargetSomething()
	{
		if (tutorialPart == "TargetSomething")
		{
			StartCoroutine(TutorialTargetSomething());
		}
	}

	/// <summary>
	/// Sets "OpenQuestSheet" and then waits, with no time limit, until the player's x is 45 or less
	/// before speaking. If the leader is not at x 32.4 it is teleported to (32.4, 53) with spawn
	/// effects at both ends. The exact float comparison matches after the first teleport because
	/// that exact value was written.
	/// </summary>
	public IEnumerator TutorialTargetSomething()
	{
		tutorialPart = "OpenQuestSheet";
		yield return new WaitForSeconds(0.5f);
		while (gc.playerAgent.tr.position.x > 45f)
		{
			yield return null;
		}
		if (!showedOpenQuestSheetDialogue)
		{
			showedOpenQuestSheetDialogue = true;
			gc.mainGUI.ShowDialogueBox();
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OpenQuestSheet", "Dialogue") + " " + gc.cinematics.questSheetText));
			}
			else
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OpenQuestSheet", "Dialogue") + " " + gc.cinematics.questSheetText));
			}
			tutorialPart = "OpenQuestSheet";
			if (tutorialAgent.tr.position.x != 32.4f)
			{
				tutorialAgent.SpawnParticleEffect("Spawn", tutorialAgent.tr.position);
				tutorialAgent.tr.position = new Vector3(32.4f, 53f, tutorialAgent.tr.position.z);
				tutorialAgent.SpawnParticleEffect("Spawn", tutorialAgent.tr.position);
				gc.audioHandler.Play(tutorialAgent, "SpawnOnClients");
			}
		}
	}

	/// <summary>
	/// Kept as a direct entry point; OpenedInterface starts the same coroutine with its own checks.
	/// </summary>
	public void OpenedQuestSheet()
	{
		if (tutorialPart == "OpenQuestSheet")
		{
			StartCoroutine(TutorialOpenQuestSheet());
		}
	}

	/// <summary>
	/// Sets "OpenObjectInfo" first, so the object-info interface can advance the tutorial at once.
	/// The hint itself waits until the player's x is 38.5 or less and shows once per entry.
	/// </summary>
	public IEnumerator TutorialOpenQuestSheet()
	{
		tutorialPart = "OpenObjectInfo";
		yield return new WaitForSeconds(0.15f);
		while (gc.playerAgent.tr.position.x > 38.5f)
		{
			yield return null;
		}
		if (!showedOpenObjectInfoDialogue)
		{
			showedOpenObjectInfoDialogue = true;
			gc.mainGUI.ShowDialogueBox();
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OpenObjectInfo", "Dialogue") + " " + gc.cinematics.extraInfoText));
			}
			else
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OpenObjectInfo", "Dialogue") + " " + gc.cinematics.extraInfoText));
			}
			tutorialPart = "OpenObjectInfo";
		}
	}

	/// <summary>
	/// The toolbar hint has four wordings: keyboard, xboxVersion, ps4Version, and a default
	/// directional one. After the text finishes writing, one WallBypasser is spawned the first time
	/// only.
	/// </summary>
	public IEnumerator TutorialOpenObjectInfo()
	{
		tutorialPart = "UseItemInToolbar";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseItemInToolbar_1", "Dialogue") + " " + gc.nameDB.GetName("WallBypasser", "Item") + ".  " + gc.nameDB.GetName("Tut_UseItemInToolbarK_2", "Dialogue")));
		}
		else if (gc.xboxVersion)
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseItemInToolbar_1", "Dialogue") + " " + gc.nameDB.GetName("WallBypasser", "Item") + ".  " + gc.nameDB.GetName("Tut_UseItemInToolbarJ_2", "Dialogue")));
		}
		else if (gc.ps4Version)
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseItemInToolbar_1", "Dialogue") + " " + gc.nameDB.GetName("WallBypasser", "Item") + ".  " + gc.nameDB.GetName("Tut_UseItemInToolbarJDirectional_3", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseItemInToolbar_1", "Dialogue") + " " + gc.nameDB.GetName("WallBypasser", "Item") + ".  " + gc.nameDB.GetName("Tut_UseItemInToolbarJDirectional_2", "Dialogue")));
		}
		yield return new WaitForSeconds(0.2f);
		while (gc.dialogueBox.writingText)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.2f);
		if (!spawnedWallBypasserInitial)
		{
			spawnedWallBypasserInitial = true;
			SpawnTutorialItem("WallBypasser", 1);
		}
		tutorialPart = "UseItemInToolbar";
	}

	/// <summary>
	/// Update calls this once the player reaches x ≤ 41 and y ≥ 50.5 during UseItemInToolbar.
	/// </summary>
	public void UseItemInToolbar()
	{
		if (tutorialPart == "UseItemInToolbar")
		{
			StartCoroutine(TutorialUseItemInToolbar());
		}
	}

	/// <summary>
	/// The part is checked again after the wait. A red-door event in that half-second can start the
	/// beat-up cinematic, which sets "MeleeTarget"; the stale red-door instruction and the leader's
	/// walk to (32.1, 55.9) are then skipped.
	/// </summary>
	public IEnumerator TutorialUseItemInToolbar()
	{
		tutorialPart = "OpenRedDoor";
		yield return new WaitForSeconds(0.5f);
		if (!(tutorialPart == "OpenRedDoor"))
		{
            yield break;
		}
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OpenRedDoor", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OpenRedDoor", "Dialogue")));
		}
		tutorialPart = "OpenRedDoor";
		tutorialAgent.SetFinalDestPosition(new Vector2(32.1f, 55.9f));
		tutorialAgent.SetFinalDestObject(null);
		tutorialAgent.pathing = 1;
	}

	/// <summary>
	/// Only during UseItemInToolbar. The coroutine speaks a line, spawns one more WallBypasser
	/// after a second, and replays the current step if the part is unchanged.
	/// </summary>
	public void OutOfWallBypassers()
	{
		if (tutorialPart == "UseItemInToolbar")
		{
			StartCoroutine(TutorialOutOfWallBypassers());
		}
	}

	public IEnumerator TutorialOutOfWallBypassers()
	{
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(0.6f);
		if (tempTutorialPart == tutorialPart)
		{
			gc.mainGUI.ShowDialogueBox();
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OutOfWallBypassers", "Dialogue")));
			yield return new WaitForSeconds(1f);
			SpawnTutorialItem("WallBypasser", 1);
			yield return new WaitForSeconds(1f);
			if (tempTutorialPart == tutorialPart)
			{
				StartCurrentPart();
			}
		}
	}

	/// <summary>
	/// Sets "MeleeTarget" straight away, so a second red-door event during the scene fails
	/// OpenedRedDoor's check.
	/// </summary>
	public void MeetBeatUpAgentCinematic()
	{
		gc.cinematics.cinematicPlayer = gc.playerAgent;
		gc.cinematics.canSkip = false;
		gc.cinematics.StartCinematic();
		gc.cinematics.currentCinematic = "BeatUpAgent";
		StartCoroutine(MeetBeatUpAgentCinematic2());
		gc.cinematics.HideInterface();
		tutorialPart = "MeleeTarget";
	}

	public IEnumerator MeetBeatUpAgentCinematic2()
	{
		gc.mainGUI.HideDialogueBox();
		yield return new WaitForSeconds(0.2f);
		gc.cinematics.cameraFocus = tutorialAgent.tr;
		tutorialAgent.movement.RotateToObject(gc.playerAgent.gameObject);
		gc.playerAgent.movement.RotateToObject(tutorialAgent.gameObject);
		beatUpAgent.movement.RotateToObject(gc.playerAgent.gameObject);
		SetDialogueBox("Large");
		gc.mainGUI.ShowDialogueBox();
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_BeatUpAgent_1", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.cinematics.cameraFocus = beatUpAgent.tr;
		StartCoroutine(gc.dialogueBox.ShowText(beatUpAgent, gc.nameDB.GetName("Tut_BeatUpAgent_2", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.cinematics.cameraFocus = tutorialAgent.tr;
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_BeatUpAgent_3", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.cinematics.cameraFocus = beatUpAgent.tr;
		tutorialAgent.movement.RotateToObject(beatUpAgent.gameObject);
		beatUpAgent.movement.RotateToObject(tutorialAgent.gameObject);
		StartCoroutine(gc.dialogueBox.ShowText(beatUpAgent, gc.nameDB.GetName("Tut_BeatUpAgent_4", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(beatUpAgent, gc.nameDB.GetName("Tut_BeatUpAgent_5", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.cinematics.cameraFocus = tutorialAgent.tr;
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_BeatUpAgent_6", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.cinematics.cameraFocus = beatUpAgent.tr;
		StartCoroutine(gc.dialogueBox.ShowText(beatUpAgent, gc.nameDB.GetName("Tut_BeatUpAgent_10", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.cinematics.cameraFocus = tutorialAgent.tr;
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_BeatUpAgent_11", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.cinematics.cameraFocus = beatUpAgent.tr;
		StartCoroutine(gc.dialogueBox.ShowText(beatUpAgent, gc.nameDB.GetName("Tut_BeatUpAgent_12", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.cinematics.cameraFocus = tutorialAgent.tr;
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_BeatUpAgent_13", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_BeatUpAgent_14", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.cinematics.cameraFocus = beatUpAgent.tr;
		StartCoroutine(gc.dialogueBox.ShowText(beatUpAgent, gc.nameDB.GetName("Tut_BeatUpAgent_15", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		gc.mainGUI.HideDialogueBox();
		gc.cinematics.EndCinematic();
		tutorialAgent.StopInteraction();
		didMeetBeatUpAgent = true;
		StartCoroutine(TutorialOpenRedDoor());
	}

	/// <summary>
	/// The first red-door opening plays the beat-up cinematic; later ones in this part go straight
	/// to the melee instruction.
	/// </summary>
	public void OpenedRedDoor()
	{
		if (tutorialPart == "OpenRedDoor")
		{
			if (didMeetBeatUpAgent)
			{
				StartCoroutine(TutorialOpenRedDoor());
			}
			else
			{
				MeetBeatUpAgentCinematic();
			}
		}
	}

	/// <summary>
	/// Shows the melee instruction in the small box. The controller wording appends the attack
	/// button label and the keyboard wording doesn't.
	/// </summary>
	public IEnumerator TutorialOpenRedDoor()
	{
		tutorialPart = "MeleeTarget";
		yield return new WaitForSeconds(0.5f);
		SetDialogueBox("Small");
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_MeleeTargetK", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_MeleeTargetJ", "Dialogue") + " " + gc.cinematics.attackText));
		}
		tutorialPart = "MeleeTarget";
	}

	/// <summary>
	/// Called when an agent is hit. The first hit on the Bouncer advances to the weapon step. In
	/// MeleeTargetWithWeapon, only a hit while the player's equipped weapon is named "BaseballBat"
	/// advances to weapon cycling.
	/// </summary>
	public void MeleeTarget(Agent myAgent)
	{
		if (tutorialPart == "MeleeTarget" && myAgent.agentName == "Bouncer")
		{
			StartCoroutine(TutorialMeleeTarget());
		}
		else if (tutorialPart == "MeleeTargetWithWeapon" && agent.inventory.equippedWeapon.invItemName == "BaseballBat" && myAgent.agentName == "Bouncer")
		{
			StartCoroutine(TutorialMeleeTargetWithWeapon());
		}
	}

	/// <summary>
	/// Gives a BaseballBat with count 100 the first time, then after half a second has the Bouncer
	/// taunt.
	/// </summary>
	public IEnumerator TutorialMeleeTarget()
	{
		tutorialPart = "MeleeTargetWithWeapon";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_MeleeTargetWithWeapon", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_MeleeTargetWithWeapon", "Dialogue")));
		}
		if (!gaveBaseballBat)
		{
			gaveBaseballBat = true;
			SpawnTutorialItem("BaseballBat", 100);
		}
		tutorialPart = "MeleeTargetWithWeapon";
		yield return new WaitForSeconds(0.5f);
		beatUpAgent.Say(gc.nameDB.GetName("Tut_BeatUpAgentLine_1", "Dialogue"));
	}

	/// <summary>
	/// Gives a TranquilizerGun with count 10 the first time, then has the Bouncer speak its second
	/// line and sets mustFlee, so the next target runs away.
	/// </summary>
	public IEnumerator TutorialMeleeTargetWithWeapon()
	{
		tutorialPart = "CycleWeapon";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_CycleWeaponK", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_CycleWeaponJ", "Dialogue") + " " + gc.cinematics.cycleWeapon1Text + ", " + gc.cinematics.cycleWeapon2Text));
		}
		if (!gaveTranquilizerGun)
		{
			gaveTranquilizerGun = true;
			SpawnTutorialItem("TranquilizerGun", 10);
		}
		tutorialPart = "CycleWeapon";
		beatUpAgent.Say(gc.nameDB.GetName("Tut_BeatUpAgentLine_2", "Dialogue"));
		beatUpAgent.mustFlee = true;
	}

	/// <summary>
	/// Advances only if the player still holds a TranquilizerGun; without it, cycling weapons does
	/// nothing.
	/// </summary>
	public void CycleWeapon()
	{
		if (tutorialPart == "CycleWeapon" && agent.inventory.HasItem("TranquilizerGun"))
		{
			StartCoroutine(TutorialCycleWeapon());
		}
	}

	/// <summary>
	/// Sets "TranquilizeTarget" and shows a keyboard, switchVersion or default wording for using
	/// the gun.
	/// </summary>
	public IEnumerator TutorialCycleWeapon()
	{
		tutorialPart = "TranquilizeTarget";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_TranquilizeTargetK", "Dialogue")));
		}
		else if (gc.switchVersion)
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_TranquilizeTargetJ_NS", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_TranquilizeTargetJ", "Dialogue")));
		}
		tutorialPart = "TranquilizeTarget";
	}

	public void ShootTarget(Agent myAgent)
	{
		if (tutorialPart == "ShootTarget" && myAgent.agentName == "Bouncer")
		{
			StartCoroutine(TutorialShootTarget());
		}
	}

	public IEnumerator TutorialShootTarget()
	{
		tutorialPart = "TranquilizeTarget";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "test"));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "test2"));
		}
		SpawnTutorialItem("TranquilizerGun", 10);
		tutorialPart = "TranquilizeTarget";
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// No part check: tranquilizing the Bouncer, or killing it through TutorialKilledBouncer, jumps
	/// to UseKeyOnDoor from whichever part is current.
	/// </summary>
	public void TranquilizeTarget(Agent myAgent)
	{
		if (myAgent.agentName == "Bouncer")
		{
			StartCoroutine(TutorialTranquilizeTarget());
		}
	}

	/// <summary>
	/// The wording depends on whether the Bouncer is knocked out at this moment: "A" if it is, "B"
	/// otherwise. The Bouncer then speaks its finishing dialogue and the leader walks to (41.7,
	/// 61.6).
	/// </summary>
	public IEnumerator TutorialTranquilizeTarget()
	{
		tutorialPart = "UseKeyOnDoor";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (beatUpAgent.KnockedOut())
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseKeyOnDoorA_1", "Dialogue") + "  " + gc.nameDB.GetName("Tut_UseKeyOnDoor_2", "Dialogue")));
			}
			else
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseKeyOnDoorA_1", "Dialogue") + "  " + gc.nameDB.GetName("Tut_UseKeyOnDoor_2", "Dialogue")));
			}
		}
		else if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseKeyOnDoorB_1", "Dialogue") + "  " + gc.nameDB.GetName("Tut_UseKeyOnDoor_2", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseKeyOnDoorB_1", "Dialogue") + "  " + gc.nameDB.GetName("Tut_UseKeyOnDoor_2", "Dialogue")));
		}
		tutorialPart = "UseKeyOnDoor";
		beatUpAgent.SayDialogue("BeatUpAgentFinished");
		tutorialAgent.SetFinalDestPosition(new Vector2(41.7f, 61.6f));
		tutorialAgent.SetFinalDestObject(null);
		tutorialAgent.pathing = 1;
	}

	/// <summary>
	/// Waits one frame and then reuses the tranquilize path, so a killed Bouncer also moves the
	/// tutorial on to the key step.
	/// </summary>
	public IEnumerator TutorialKilledBouncer()
	{
		yield return null;
		TranquilizeTarget(beatUpAgent);
	}

	public void UseKeyOnDoor()
	{
		if (tutorialPart == "UseKeyOnDoor")
		{
			StartCoroutine(TutorialUseKeyOnDoor());
		}
	}

	/// <summary>
	/// Shows the lose-health line and walks the leader on to (43.4, 62.9).
	/// </summary>
	public IEnumerator TutorialUseKeyOnDoor()
	{
		tutorialPart = "LoseHealth";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_LoseHealth", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_LoseHealth", "Dialogue")));
		}
		tutorialPart = "LoseHealth";
		tutorialAgent.SetFinalDestPosition(new Vector2(43.4f, 62.9f));
		tutorialAgent.SetFinalDestObject(null);
		tutorialAgent.pathing = 1;
	}

	/// <summary>
	/// During LoseHealth it sets the text gate and advances. During CompleteMission or ExitTutorial
	/// it only records lostHealthGenerator for the exit dialogue. Other parts ignore it.
	/// </summary>
	public void LoseHealth()
	{
		if (tutorialPart == "LoseHealth")
		{
			steppedNearLaser = true;
			StartCoroutine(TutorialLoseHealth());
		}
		else if (tutorialPart == "CompleteMission" || tutorialPart == "ExitTutorial")
		{
			lostHealthGenerator = true;
		}
	}

	/// <summary>
	/// Shows the quick-health hint only if the gate is set, clearing it first. On the first run it
	/// waits for the text to finish and spawns one BaconCheeseburger at (48, 62).
	/// </summary>
	public IEnumerator TutorialLoseHealth()
	{
		tutorialPart = "QuickHealth";
		yield return new WaitForSeconds(0.5f);
		if (steppedNearLaser)
		{
			steppedNearLaser = false;
			gc.mainGUI.ShowDialogueBox();
			gc.audioHandler.Play(tutorialAgent, "AgentLaugh");
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseQuickHealth", "Dialogue") + " " + gc.cinematics.useHealthText));
			}
			else
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseQuickHealth", "Dialogue") + " " + gc.cinematics.useHealthText));
			}
			tutorialPart = "QuickHealth";
			if (!spawnedBaconCheeseburger)
			{
				spawnedBaconCheeseburger = true;
				yield return new WaitForSeconds(0.2f);
				while (gc.dialogueBox.writingText)
				{
					yield return null;
				}
				yield return new WaitForSeconds(0.2f);
				SpawnTutorialItem("BaconCheeseburger", 1);
			}
		}
	}

	/// <summary>
	/// Runs at most once, whatever the current part; didQuickHealth blocks later calls. It sets
	/// both text gates so TutorialQuickHealth always speaks on this first entry.
	/// </summary>
	public void QuickHealth()
	{
		if (!didQuickHealth)
		{
			steppedNearLaser = true;
			didQuickHealth = true;
			enteringTutorialQuickHealth = true;
			StartCoroutine(TutorialQuickHealth());
		}
	}

	/// <summary>
	/// Sets "ThrowItemAtTarget" and, when a gate is set, shows the throwing hint. On the first run
	/// it spawns 10 Rocks at (47, 62) after the text has finished writing.
	/// </summary>
	public IEnumerator TutorialQuickHealth()
	{
		tutorialPart = "ThrowItemAtTarget";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (steppedNearLaser || enteringTutorialQuickHealth)
		{
			steppedNearLaser = false;
			enteringTutorialQuickHealth = false;
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ThrowItemAtTarget", "Dialogue")));
			}
			else
			{
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ThrowItemAtTarget", "Dialogue")));
			}
			if (!spawnedRock)
			{
				spawnedRock = true;
				yield return new WaitForSeconds(0.2f);
				while (gc.dialogueBox.writingText)
				{
					yield return null;
				}
				yield return new WaitForSeconds(0.2f);
				SpawnTutorialItem("Rock", 10);
			}
			tutorialPart = "ThrowItemAtTarget";
		}
	}

	/// <summary>
	/// After a second, if the player's health is still 70 or more and the part is unchanged, it
	/// checks the lasers. The flag stays true only if no Laser is destroyed or destroying. In that
	/// case it speaks. If the part was LoseHealth, it jumps to UseSpecialAbility and trips every
	/// undestroyed laser with the player as the cause. Four seconds later it replays the step if
	/// the part is unchanged.
	/// </summary>
	public IEnumerator TutorialDidntTakeLaserDamage()
	{
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(1f);
		if (!(gc.playerAgent.health < 70f) && tempTutorialPart == tutorialPart)
		{
			bool anyLasersActive = true;
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				if (gc.objectRealList[i].objectName == "Laser")
				{
					Laser laser = (Laser)gc.objectRealList[i];
					if (laser.destroyed || laser.destroying)
					{
						anyLasersActive = false;
					}
				}
			}
			if (anyLasersActive)
			{
				gc.mainGUI.ShowDialogueBox();
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_DidntTakeLaserDamage", "Dialogue")));
				if (tempTutorialPart == "LoseHealth")
				{
					// Both copies are changed together so the check after the 4-second wait still
					// matches.
					tempTutorialPart = "UseSpecialAbility";
					tutorialPart = "UseSpecialAbility";
					for (int num = 0; num < gc.objectRealList.Count; num++)
					{
						if (gc.objectRealList[num].objectName == "Laser")
						{
							Laser laser2 = (Laser)gc.objectRealList[num];
							if (!laser2.destroyed)
							{
								laser2.laserEmitter.TripLaser(gc.playerAgent, thrownItem: false);
							}
						}
					}
				}
				yield return new WaitForSeconds(4f);
				if (tempTutorialPart == tutorialPart)
				{
					StartCurrentPart();
				}
			}
		}
	}

	/// <summary>
	/// Throwing something while still in LoseHealth takes the laser-damage path; in
	/// ThrowItemAtTarget it completes the throwing step.
	/// </summary>
	public void ThrowItemAtTarget()
	{
		if (tutorialPart == "LoseHealth")
		{
			StartCoroutine(TutorialDidntTakeLaserDamage());
		}
		else if (tutorialPart == "ThrowItemAtTarget")
		{
			StartCoroutine(TutorialThrowItemAtTarget());
		}
	}

	/// <summary>
	/// Waits for the special-ability text to finish writing. Then, once only, it grants
	/// "TutorialAbility" and, 0.2 seconds later, adds it to the buff display.
	/// </summary>
	public IEnumerator TutorialThrowItemAtTarget()
	{
		tutorialPart = "UseSpecialAbility";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseSpecialAbilityK", "Dialogue")));
			while (gc.dialogueBox.writingText)
			{
				yield return null;
			}
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_UseSpecialAbilityJ", "Dialogue") + " " + gc.cinematics.specialAbilityText));
			while (gc.dialogueBox.writingText)
			{
				yield return null;
			}
		}
		if (!gaveSpecialAbility)
		{
			gaveSpecialAbility = true;
			gc.playerAgent.statusEffects.GiveSpecialAbility("TutorialAbility");
			yield return new WaitForSeconds(0.2f);
			gc.playerAgent.inventory.buffDisplay.AddSpecialAbility();
		}
		tutorialPart = "UseSpecialAbility";
	}

	/// <summary>
	/// Same shape as TutorialDidntTakeLaserDamage, minus the health test. It runs when the player
	/// had rocks in ThrowItemAtTarget and no longer holds any. If every laser is intact it speaks
	/// and skips ahead to UseSpecialAbility, tripping the lasers.
	/// </summary>
	public IEnumerator TutorialDroppedRocks()
	{
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(1f);
		if (tempTutorialPart == tutorialPart)
		{
			bool anyLasersActive = true;
			for (int i = 0; i < gc.objectRealList.Count; i++)
			{
				if (gc.objectRealList[i].objectName == "Laser")
				{
					Laser laser = (Laser)gc.objectRealList[i];
					if (laser.destroyed || laser.destroying)
					{
						anyLasersActive = false;
					}
				}
			}
			if (anyLasersActive)
			{
				gc.mainGUI.ShowDialogueBox();
				StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_DroppedRocks", "Dialogue")));
				if (tempTutorialPart == "ThrowItemAtTarget")
				{
					tempTutorialPart = "UseSpecialAbility";
					tutorialPart = "UseSpecialAbility";
					for (int num = 0; num < gc.objectRealList.Count; num++)
					{
						if (gc.objectRealList[num].objectName == "Laser")
						{
							Laser laser2 = (Laser)gc.objectRealList[num];
							if (!laser2.destroyed)
							{
								laser2.laserEmitter.TripLaser(gc.playerAgent, thrownItem: false);
							}
						}
					}
				}
				yield return new WaitForSeconds(4f);
				if (tempTutorialPart == tutorialPart)
				{
					StartCurrentPart();
				}
			}
		}
	}

	/// <summary>
	/// Only during QuickHealth or ThrowItemAtTarget. The player is teleported immediately back to
	/// (47.4, 61.7) with spawn effects at both spots, and the camera gets a 0.3 fast-lerp time.
	/// Update calls this whenever y exceeds 63.26, and the teleport drops y below that, so it fires
	/// once per crossing.
	/// </summary>
	public void SteppedNearLaser()
	{
		if (tutorialPart == "QuickHealth" || tutorialPart == "ThrowItemAtTarget")
		{
			gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position);
			agent.Teleport(new Vector3(47.4f, 61.7f, agent.tr.position.z), bringOthers: false, immediate: true);
			agent.agentCamera.fastLerpTime = 0.3f;
			gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position);
			gc.audioHandler.Play(agent, "Spawn");
			if (!steppedNearLaserAlready)
			{
				StartCoroutine(TutorialSteppedNearLaser());
			}
		}
	}

	/// <summary>
	/// In the same two parts, and only until rocks have been picked up, any item past the laser
	/// line is moved back to (47.4, 61.7) and its velocity is zeroed so it doesn't roll back over.
	/// The player's z is used for the item.
	/// </summary>
	public void ItemNearLaser(Item myItem)
	{
		if ((tutorialPart == "QuickHealth" || tutorialPart == "ThrowItemAtTarget") && !pickedUpRocks)
		{
			gc.spawnerMain.SpawnParticleEffect("Spawn", myItem.tr.position);
			myItem.tr.position = new Vector3(47.4f, 61.7f, agent.tr.position.z);
			gc.spawnerMain.SpawnParticleEffect("Spawn", myItem.tr.position);
			gc.audioHandler.Play(agent, "Spawn");
			myItem.rb.velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Sets the text gate and the once-only flag, then follows the usual pattern of waiting,
	/// speaking if unchanged, and replaying.
	/// </summary>
	public IEnumerator TutorialSteppedNearLaser()
	{
		steppedNearLaser = true;
		steppedNearLaserAlready = true;
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(0.6f);
		if (tempTutorialPart == tutorialPart)
		{
			gc.mainGUI.ShowDialogueBox();
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_SteppedNearLaser", "Dialogue")));
			yield return new WaitForSeconds(2f);
			if (tempTutorialPart == tutorialPart)
			{
				StartCurrentPart();
			}
		}
	}

	/// <summary>
	/// Each of these three reactions fires once per session and only for the agent named
	/// "ResistanceLeader". Their coroutines use the same stale-part guard.
	/// </summary>
	public void TranquilizedResistanceLeader(Agent myAgent)
	{
		if (myAgent.agentName == "ResistanceLeader" && !tranquilizedResistanceLeaderAlready)
		{
			StartCoroutine(TutorialTranquilizedResistanceLeader());
		}
	}

	public IEnumerator TutorialTranquilizedResistanceLeader()
	{
		tranquilizedResistanceLeaderAlready = true;
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(0.6f);
		if (tempTutorialPart == tutorialPart)
		{
			gc.mainGUI.ShowDialogueBox();
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_TranquilizedResistanceLeader", "Dialogue")));
			yield return new WaitForSeconds(2f);
			if (tempTutorialPart == tutorialPart)
			{
				StartCurrentPart();
			}
		}
	}

	public void RockedResistanceLeader(Agent myAgent)
	{
		if (myAgent.agentName == "ResistanceLeader" && !rockedResistanceLeaderAlready)
		{
			StartCoroutine(TutorialRockedResistanceLeader());
		}
	}

	public IEnumerator TutorialRockedResistanceLeader()
	{
		rockedResistanceLeaderAlready = true;
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(0.2f);
		if (tempTutorialPart == tutorialPart)
		{
			gc.mainGUI.ShowDialogueBox();
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_RockedResistanceLeader", "Dialogue")));
			yield return new WaitForSeconds(2f);
			if (tempTutorialPart == tutorialPart)
			{
				StartCurrentPart();
			}
		}
	}

	public void BananaPeeledResistanceLeader(Agent myAgent)
	{
		if (myAgent.agentName == "ResistanceLeader" && !bananaPeeledResistanceLeaderAlready)
		{
			StartCoroutine(TutorialBananaPeeledResistanceLeader());
		}
	}

	public IEnumerator TutorialBananaPeeledResistanceLeader()
	{
		bananaPeeledResistanceLeaderAlready = true;
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(0.2f);
		if (tempTutorialPart == tutorialPart)
		{
			gc.mainGUI.ShowDialogueBox();
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_BananaPeeledResistanceLeader", "Dialogue")));
			yield return new WaitForSeconds(2f);
			if (tempTutorialPart == tutorialPart)
			{
				StartCurrentPart();
			}
		}
	}

	/// <summary>
	/// Called when the player uses the special ability; it only advances during UseSpecialAbility.
	/// </summary>
	public void UsedSpecialAbility()
	{
		if (tutorialPart == "UseSpecialAbility")
		{
			StartCoroutine(TutorialUseSpecialAbility());
		}
	}

	/// <summary>
	/// Sets "OpenCharacterSheet". The leader laughs and names the character-sheet key.
	/// </summary>
	public IEnumerator TutorialUseSpecialAbility()
	{
		tutorialPart = "OpenCharacterSheet";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		gc.audioHandler.Play(tutorialAgent, "AgentLaugh");
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OpenCharacterSheet", "Dialogue") + " " + gc.cinematics.characterSheetText));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_OpenCharacterSheet", "Dialogue") + " " + gc.cinematics.characterSheetText));
		}
		tutorialPart = "OpenCharacterSheet";
	}

	/// <summary>
	/// Reached from OpenedInterface. Sets "Teleport", explains teleporting with the quest-sheet
	/// key, and on the first run spawns the Key at its fixed spot.
	/// </summary>
	public IEnumerator TutorialOpenCharacterSheet()
	{
		tutorialPart = "Teleport";
		yield return new WaitForSeconds(0.15f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Teleport_1", "Dialogue") + " " + gc.cinematics.questSheetText + ".  " + gc.nameDB.GetName("Tut_TeleportK_2", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_Teleport_1", "Dialogue") + " " + gc.cinematics.questSheetText + ".  " + gc.nameDB.GetName("Tut_TeleportJ_2", "Dialogue") + " " + gc.cinematics.interactText + "."));
		}
		if (!gaveKey)
		{
			gaveKey = true;
			SpawnTutorialItem("Key", 1);
		}
		tutorialPart = "Teleport";
	}

	public void CombineItems()
	{
		if (tutorialPart == "CombineItems")
		{
			StartCoroutine(TutorialCombineItems());
		}
	}

	public IEnumerator TutorialCombineItems()
	{
		tutorialPart = "OpenQuestSheet";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Open your quest sheet"));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Open your quest sheet"));
		}
		tutorialPart = "OpenQuestSheet";
	}

	/// <summary>
	/// Update calls this once the player reaches x ≥ 52 and y ≤ 35, the corner where
	/// SpawnTutorialItem places the Key at (55.3, 32.8).
	/// </summary>
	public void Teleported()
	{
		if (tutorialPart == "Teleport")
		{
			StartCoroutine(TutorialTeleported());
		}
	}

	/// <summary>
	/// Sets "QuickTeleport" and names the quick-teleport key in a keyboard or controller wording.
	/// </summary>
	public IEnumerator TutorialTeleported()
	{
		tutorialPart = "QuickTeleport";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_QuickTeleportK_1", "Dialogue") + " " + gc.cinematics.quickTeleportText + ". " + gc.nameDB.GetName("Tut_QuickTeleport_2", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_QuickTeleportJ_1", "Dialogue") + " " + gc.cinematics.quickTeleportText + ". " + gc.nameDB.GetName("Tut_QuickTeleport_2", "Dialogue")));
		}
		tutorialPart = "QuickTeleport";
	}

	/// <summary>
	/// Update calls this when the player is at x ≥ 45 and y ≥ 62 while holding a Key.
	/// </summary>
	public void QuickTeleported()
	{
		if (tutorialPart == "QuickTeleport")
		{
			StartCoroutine(TutorialQuickTeleported());
		}
	}

	/// <summary>
	/// Sets "CompleteMission" and sends the leader to (43.4, 70.4).
	/// </summary>
	public IEnumerator TutorialQuickTeleported()
	{
		tutorialPart = "CompleteMission";
		yield return new WaitForSeconds(0.5f);
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_CompleteMission", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_CompleteMission", "Dialogue")));
		}
		tutorialPart = "CompleteMission";
		tutorialAgent.SetFinalDestPosition(new Vector2(43.4f, 70.4f));
		tutorialAgent.SetFinalDestObject(null);
		tutorialAgent.pathing = 1;
	}

	/// <summary>
	/// Sets "ExitTutorial" right away, so CompleteMission's part check still passes when the
	/// cinematic calls it at the end.
	/// </summary>
	public void ExitTutorialCinematic()
	{
		gc.cinematics.cinematicPlayer = gc.playerAgent;
		gc.cinematics.canSkip = false;
		gc.cinematics.StartCinematic();
		gc.cinematics.currentCinematic = "ExitTutorial";
		StartCoroutine(ExitTutorialCinematic2());
		gc.cinematics.HideInterface();
		tutorialPart = "ExitTutorial";
	}

	/// <summary>
	/// The opening line depends on lostHealthGenerator. A kill-count line is started only for
	/// counts 1 to 4. The doctor line plays only if the burger was ever spawned, and it also sets
	/// tutorialSeeDoctor in session data. The coroutine ends by marking the cinematic done and
	/// calling CompleteMission.
	/// </summary>
	public IEnumerator ExitTutorialCinematic2()
	{
		gc.mainGUI.HideDialogueBox();
		gc.cinematics.cameraFocus = tutorialAgent.tr;
		yield return new WaitForSeconds(0.2f);
		tutorialAgent.movement.RotateToObject(gc.playerAgent.gameObject);
		gc.playerAgent.movement.RotateToObject(tutorialAgent.gameObject);
		SetDialogueBox("Large");
		gc.mainGUI.ShowDialogueBox();
		if (lostHealthGenerator)
		{
			gc.audioHandler.Play(tutorialAgent, "AgentLaugh");
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_1A", "Dialogue")));
			while (!gc.dialogueBox.finished)
			{
				yield return null;
			}
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_1B", "Dialogue")));
			while (!gc.dialogueBox.finished)
			{
				yield return null;
			}
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_1C", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		// The four checks are separate ifs on one value, so at most one matches; counts of 0 or
		// above 4 start no line here.
		if (tutorialPeopleKilled == 1)
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_3A", "Dialogue")));
		}
		if (tutorialPeopleKilled == 2)
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_3B", "Dialogue")));
		}
		if (tutorialPeopleKilled == 3)
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_3C", "Dialogue")));
		}
		if (tutorialPeopleKilled == 4)
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_3D", "Dialogue")));
		}
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_2", "Dialogue")));
		while (!gc.dialogueBox.finished)
		{
			yield return null;
		}
		if (spawnedBaconCheeseburger)
		{
			gc.sessionDataBig.tutorialSeeDoctor = true;
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_4", "Dialogue")));
			while (!gc.dialogueBox.finished)
			{
				yield return null;
			}
		}
		gc.mainGUI.HideDialogueBox();
		gc.cinematics.EndCinematic();
		tutorialAgent.StopInteraction();
		didExitTutorialCinematic = true;
		CompleteMission();
	}

	/// <summary>
	/// In CompleteMission or ExitTutorial, the first call plays the exit cinematic, and that
	/// cinematic's own call here then shows the final instruction.
	/// </summary>
	public void CompleteMission()
	{
		if (tutorialPart == "CompleteMission" || tutorialPart == "ExitTutorial")
		{
			if (didExitTutorialCinematic)
			{
				StartCoroutine(TutorialCompletedMission());
			}
			else
			{
				ExitTutorialCinematic();
			}
		}
	}

	/// <summary>
	/// Sets "ExitTutorial", switches to the small box, and shows the last instruction.
	/// </summary>
	public IEnumerator TutorialCompletedMission()
	{
		tutorialPart = "ExitTutorial";
		yield return new WaitForSeconds(0.5f);
		SetDialogueBox("Small");
		gc.mainGUI.ShowDialogueBox();
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_7", "Dialogue")));
		}
		else
		{
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, gc.nameDB.GetName("Tut_ExitTutorial_7", "Dialogue")));
		}
		tutorialPart = "ExitTutorial";
	}

	/// <summary>
	/// Dispatches interface openings. Quest-sheet and character-sheet openings also require
	/// mainGUI's matching opened flag to be set. ObjectInfo needs only the right part.
	/// </summary>
	public void OpenedInterface(string interfaceType)
	{
		if (gc.mainGUI.openedInventory && interfaceType == "Inventory" && tutorialPart == "OpenInventory")
		{
			StartCoroutine(TutorialOpenInventory());
		}
		else if (gc.mainGUI.openedCharacterSheet && interfaceType == "CharacterSheet" && tutorialPart == "OpenCharacterSheet")
		{
			StartCoroutine(TutorialOpenCharacterSheet());
		}
		else if (gc.mainGUI.openedQuestSheet && interfaceType == "QuestSheet" && tutorialPart == "OpenQuestSheet")
		{
			StartCoroutine(TutorialOpenQuestSheet());
		}
		else if (interfaceType == "ObjectInfo" && tutorialPart == "OpenObjectInfo")
		{
			StartCoroutine(TutorialOpenObjectInfo());
		}
	}

	/// <summary>
	/// Ignores players (isPlayer &gt; 0) and the leaders. A killed Shopkeeper starts the shopkeeper
	/// scene. A killed Bouncer is treated like a tranquilized one.
	/// </summary>
	public void KillAgent(Agent myAgent)
	{
		if (myAgent.isPlayer <= 0 && !(myAgent.agentName == "ResistanceLeader"))
		{
			if (myAgent.agentName == "Shopkeeper")
			{
				StartCoroutine(TutorialKilledShopkeeper());
			}
			else if (myAgent.agentName == "Bouncer")
			{
				StartCoroutine(TutorialKilledBouncer());
			}
		}
	}

	/// <summary>
	/// Only during MeleeTargetWithWeapon. It speaks a fixed line and replays the step, which offers
	/// the bat again only if gaveBaseballBat is still false.
	/// </summary>
	public void OutOfMelee()
	{
		if (tutorialPart == "MeleeTargetWithWeapon")
		{
			StartCoroutine(TutorialOutOfMelee());
		}
	}

	public IEnumerator TutorialOutOfMelee()
	{
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(0.6f);
		if (tempTutorialPart == tutorialPart)
		{
			gc.mainGUI.ShowDialogueBox();
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Broke melee!"));
			yield return new WaitForSeconds(2f);
			if (tempTutorialPart == tutorialPart)
			{
				StartCurrentPart();
			}
		}
	}

	public void OutOfBullets()
	{
		if (tutorialPart == "ShootTarget")
		{
			StartCoroutine(TutorialOutOfBullets());
		}
	}

	public IEnumerator TutorialOutOfBullets()
	{
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(0.6f);
		if (tempTutorialPart == tutorialPart)
		{
			gc.mainGUI.ShowDialogueBox();
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Out of bullets!"));
			yield return new WaitForSeconds(2f);
			if (tempTutorialPart == tutorialPart)
			{
				StartCurrentPart();
			}
		}
	}

	/// <summary>
	/// Only during QuickHealth; it speaks a fixed line and replays the step.
	/// </summary>
	public void OutOfMeds()
	{
		if (tutorialPart == "QuickHealth")
		{
			StartCoroutine(TutorialOutOfMeds());
		}
	}

	public IEnumerator TutorialOutOfMeds()
	{
		string tempTutorialPart = tutorialPart;
		yield return new WaitForSeconds(0.6f);
		if (tempTutorialPart == tutorialPart)
		{
			gc.mainGUI.ShowDialogueBox();
			StartCoroutine(gc.dialogueBox.ShowText(tutorialAgent, "Out of meds!"));
			yield return new WaitForSeconds(2f);
			if (tempTutorialPart == tutorialPart)
			{
				StartCurrentPart();
			}
		}
	}

	/// <summary>
	/// Replays the instruction for the current part by restarting the coroutine whose first action
	/// sets that part. For example, "PurchaseItem" restarts TutorialOpenDoor. Once-only flags keep
	/// items from being spawned again. ShootTarget and TranquilizeTarget both restart
	/// TutorialCycleWeapon. Parts with no case are ignored.
	/// </summary>
	public void StartCurrentPart()
	{
		switch (tutorialPart)
		{
		case "FirstMove":
			StartCoroutine(TutorialCinematic1());
			break;
		case "InteractDoor":
			StartCoroutine(TutorialFirstMove());
			break;
		case "RetrieveFromChest":
			StartCoroutine(TutorialInteractDoor());
			break;
		case "OpenDoor":
			StartCoroutine(TutorialRetrieveFromChest());
			break;
		case "PurchaseItem":
			StartCoroutine(TutorialOpenDoor());
			break;
		case "TargetSomething":
			StartCoroutine(TutorialPurchaseItem());
			break;
		case "OpenQuestSheet":
			// Cleared so the replayed quest-sheet line is shown again.
			showedOpenQuestSheetDialogue = false;
			StartCoroutine(TutorialTargetSomething());
			break;
		case "OpenObjectInfo":
			showedOpenObjectInfoDialogue = false;
			StartCoroutine(TutorialOpenQuestSheet());
			break;
		case "UseItemInToolbar":
			StartCoroutine(TutorialOpenObjectInfo());
			break;
		case "OpenRedDoor":
			StartCoroutine(TutorialUseItemInToolbar());
			break;
		case "MeleeTarget":
			StartCoroutine(TutorialOpenRedDoor());
			break;
		case "MeleeTargetWithWeapon":
			StartCoroutine(TutorialMeleeTarget());
			break;
		case "CycleWeapon":
			StartCoroutine(TutorialMeleeTargetWithWeapon());
			break;
		case "ShootTarget":
			StartCoroutine(TutorialCycleWeapon());
			break;
		case "TranquilizeTarget":
			StartCoroutine(TutorialCycleWeapon());
			break;
		case "UseKeyOnDoor":
			StartCoroutine(TutorialTranquilizeTarget());
			break;
		case "LoseHealth":
			StartCoroutine(TutorialUseKeyOnDoor());
			break;
		case "QuickHealth":
			// Both laser-area cases set the text gate first, because the restarted coroutines stay
			// silent without it.
			steppedNearLaser = true;
			StartCoroutine(TutorialLoseHealth());
			break;
		case "ThrowItemAtTarget":
			steppedNearLaser = true;
			StartCoroutine(TutorialQuickHealth());
			break;
		case "UseSpecialAbility":
			StartCoroutine(TutorialThrowItemAtTarget());
			break;
		case "OpenCharacterSheet":
			StartCoroutine(TutorialUseSpecialAbility());
			break;
		case "Teleport":
			StartCoroutine(TutorialOpenCharacterSheet());
			break;
		case "QuickTeleport":
			StartCoroutine(TutorialTeleported());
			break;
		case "CompleteMission":
			StartCoroutine(TutorialQuickTeleported());
			break;
		case "ExitTutorial":
			StartCoroutine(TutorialCompletedMission());
			break;
		}
	}

	/// <summary>
	/// Spawns an item near the player, then applies fixed positions for Key (55.3, 32.8), Rock (47,
	/// 62) and BaconCheeseburger (48, 62). The Key is forced to count 1 and opens ResistanceBase in
	/// chunk 0, sector 0, like the Bouncer's key. SetupDetails runs after the name and count are
	/// set. The item is made pick-up-able and announced with an effect and a sound.
	/// </summary>
	public void SpawnTutorialItem(string itemName, int numItems)
	{
		InvItem iItem = new InvItem();
		iItem.invItemName = itemName;
		iItem.invItemCount = numItems;
		// The 0.32 and 0.96 arguments are passed through to tileInfo unchanged. This position is
		// kept for every item except the three named below.
		Vector2 position = gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.32f, 0.96f);
		if (itemName == "Key")
		{
			iItem.invItemCount = 1;
			iItem.invInterface = gc.mainGUI.invInterface;
			iItem.specificChunk = 0;
			iItem.specificSector = 0;
			iItem.chunks.Add(0);
			iItem.sectors.Add(0);
			iItem.contents.Add("ResistanceBase");
			position = new Vector2(55.3f, 32.8f);
		}
		else if (itemName == "Rock")
		{
			position = new Vector2(47f, 62f);
		}
		else if (itemName == "BaconCheeseburger")
		{
			position = new Vector2(48f, 62f);
		}
		iItem.SetupDetails(false);
		Item item = gc.spawnerMain.SpawnItem(position, iItem);
		item.SetCantPickUp(type: false);
		gc.spawnerMain.SpawnParticleEffect("Spawn", item.tr.position);
		gc.audioHandler.Play(item, "Spawn");
	}

	/// <summary>
	/// Per-frame work for the tutorial level: polls the steps that have no event of their own,
	/// pushes the player and items back from the laser line, tracks whether rocks were picked up or
	/// dropped, and keeps the leader animated. Nothing runs until the player agent has been cached.
	/// </summary>
	private void Update()
	{
		if (agent == null)
		{
			return;
		}
		if (gc.levelType == "Tutorial")
		{
			switch (tutorialPart)
			{
			case "FirstMove":
				// Example: starting at (56.4, 36.2), reaching (56.4, 38.8) is 2.6 units away,
				// which is over 2.56, so FirstMove fires. Before the start point is recorded, the
				// zero check blocks this.
				if (Vector2.Distance(agent.tr.position, agentInitialPosition) > 2.56f && agentInitialPosition != Vector3.zero)
				{
					FirstMove();
				}
				break;
			case "RetrieveFromChest":
				if (agent.inventory.HasItem("Lockpick"))
				{
					RetrieveFromChest();
				}
				break;
			case "PurchaseItem":
				if (agent.inventory.HasItem("HackingTool"))
				{
					PurchaseItem();
				}
				break;
			case "UseItemInToolbar":
				if (agent.tr.position.x <= 41f && agent.tr.position.y >= 50.5f)
				{
					UseItemInToolbar();
				}
				break;
			case "Teleport":
				if (agent.tr.position.x >= 52f && agent.tr.position.y <= 35f)
				{
					Teleported();
				}
				break;
			case "QuickTeleport":
				if (agent.tr.position.x >= 45f && agent.tr.position.y >= 62f && agent.inventory.HasItem("Key"))
				{
					QuickTeleported();
				}
				break;
			}
			// y = 63.26 is the laser line for both the player and loose items. The handlers below
			// do nothing outside the QuickHealth and ThrowItemAtTarget parts.
			if (agent.tr.position.y > 63.26)
			{
				SteppedNearLaser();
			}
			for (int i = 0; i < gc.itemList.Count; i++)
			{
				if (gc.itemList[i].tr.position.y > 63.26)
				{
					ItemNearLaser(gc.itemList[i]);
				}
			}
			// While in ThrowItemAtTarget, holding any Rock marks pickedUpRocks. The first frame
			// afterwards with no Rock starts the dropped-rocks check, once only.
			if (tutorialPart == "ThrowItemAtTarget")
			{
				if (gc.playerAgent.inventory.HasItem("Rock"))
				{
					pickedUpRocks = true;
				}
				else if (!droppedRocks && pickedUpRocks)
				{
					droppedRocks = true;
					StartCoroutine(TutorialDroppedRocks());
				}
			}
			if (!(tutorialAgent != null))
			{
                return;
			}
			// The leader is kept flagged as on camera. While its brain is inactive, its late
			// update is called from here instead.
			tutorialAgent.onCamera = true;
			if (!tutorialAgent.brain.active)
			{
				tutorialAgent.AgentLateUpdate();
			}
		}
	}
}
