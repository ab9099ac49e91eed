/*
 * Keeps the interface text table in memory as a list of InterfaceNameDBRow objects, and names each
 * row position through rowIds. The ids cover menu labels, prompts, tooltips, help texts, button
 * names, multiplayer messages and quest words. AddRowGeneric builds one row from the first ten
 * cells of a string list and appends it. Clear empties the list, and Rows is the only state the
 * two share. A name resolves to a row by casting it to int and indexing Rows, so each name reaches
 * its own text only when the list is refilled from empty in the enum's order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
/// <summary>
/// Table of the interface texts (menus, buttons, prompts), loaded row by row like the other name tables. Rows are found by
/// position, with rowIds naming each position. The names are the keys that the game's code looks
/// up in this table by name.
/// </summary>
public class InterfaceNameDB : Google2uComponentBase, IGoogle2uDB
{
	/// <summary>
	/// Values run without gaps from 0 to 732, 733 ids in all. The highest id needs a Rows.Count of
	/// at least 733, and with any smaller table the later ids index past the end. For example,
	/// (int)rowIds.Settings is 437, so its text is Rows[437], the 438th row added.
	/// </summary>
	public enum rowIds
	{
		/// <summary>
		/// Player2, Player3 and Player4 come before Player1, at 0, 1, 2 and 3 in that order. The
		/// ids keep the table's row order, not the numbering in their names.
		/// </summary>
		Player2=0, 		Player3=1, 		Player4=2, 		Player1=3, 		PlayerMultRevive=4, 		Player2Revive=5, 		Player1Revive=6, 		PressStart=7, 		ArcadeFreePlay=8, 		ArcadeWait=9,
		/// <summary>
		/// Console and plain variants are separate rows: PromptSaveCharacterConsole at 13 and
		/// PromptSaveCharacter at 14 each need their own text.
		/// </summary>
		ArcadeContinue=10, 		Continue=11, 		PromptCancelCharacter=12, 		PromptSaveCharacterConsole=13, 		PromptSaveCharacter=14, 		PromptClearCharacterConsole=15, 		PromptClearCharacter=16, 		WorkshopPublishAsNew=17, 		WorkshopTosAgreement=18, 		WorkshopTos=19,
		UISubmit=20, 		Cancel=21, 		WorkshopContentImage=22, 		WorkshopSubmitRequiresDLC=23, 		AreYouSure=24, 		SubmitWorkshopContentWarning1=25, 		SubmitWorkshopContentWarning2=26, 		SubmittingToWorkshop=27, 		Unnamed=28, 		TotalPoints=29,
		TraitUnlocks=30, 		ItemUnlocks=31, 		ExceededPoints=32, 		Stats=33, 		Endurance=34, 		Speed=35, 		Strength=36, 		Accuracy=37, 		SpecialAbility=38, 		Traits=39,
		StartingItems=40, 		BigQuestCaps=41, 		BasicDetails=42, 		PromptDeleteCharacter=43, 		SortByButton=44, 		SortByName=45, 		SortByPointValue=46, 		CharacterCreation=47, 		LoadCharacterTitle=48, 		CharacterName=49,
		/// <summary>
		/// ScrollingInstr4 and ScrollingInstr5 sit at 55 and 56, while ScrollingInstr6 is far away
		/// at 694, so related texts are not always adjacent.
		/// </summary>
		CharacterDescription=50, 		ImportBodyText=51, 		Required=52, 		Optional=53, 		ItemsInstr=54, 		ScrollingInstr4=55, 		ScrollingInstr5=56, 		SetBasicDetails=57, 		RequiresCharacterDLC=58, 		Cancels=59,
		Recommends=60, 		Appearance=61, 		Attributes=62, 		StartingSpecialAbility=63, 		BigQuest=64, 		CharacterSheetInstr=65, 		Level=66, 		SkillPoints=67, 		StatusEffects=68, 		SuperSpecialAbilityAllcaps=69,
		/// <summary>
		/// The button-name ids start here at NS_A=73 and fill three prefixed blocks up to 99. Each
		/// block lists its buttons in its own order, so equal offsets inside two blocks do not name
		/// matching buttons.
		/// </summary>
		ExtraTraits=70, 		StartingTraits=71, 		SkipCutscene=72, 		NS_A=73, 		NS_Y=74, 		NS_X=75, 		NS_Minus=76, 		NS_ZR=77, 		NS_ZL=78, 		NS_R=79,
		NS_L=80, 		NS_B=81, 		Xbox_A=82, 		Xbox_X=83, 		Xbox_Y=84, 		Xbox_View=85, 		Xbox_Right_Trigger=86, 		Xbox_Left_Trigger=87, 		Xbox_Right_Shoulder=88, 		Xbox_Left_Shoulder=89,
		Xbox_B=90, 		PS4_Cross=91, 		PS4_Square=92, 		PS4_Triangle=93, 		PS4_TouchpadB_Button=94, 		PS4_R2=95, 		PS4_L2=96, 		PS4_R1=97, 		PS4_L1=98, 		PS4_Circle=99,
		ScrollFaster=100, 		GameDevelopment=101, 		MusicAndSoundDesign=102, 		EnvironmentalArt=103, 		CEO=104, 		COO=105, 		CTO=106, 		CreativeDirector=107, 		PublicRelationsDirector=108, 		DirectorOfMarketing=109,
		HRAccountingDirector=110, 		ExecutiveProducer=111, 		SeniorProducer=112, 		AssociateProducer=113, 		AudioProducer=114, 		VideoProducer=115, 		PortingProducer=116, 		PortingDevelopers=117, 		CommunityManagers=118, 		QualityAssurance=119,
		ConsoleDevelopment=120, 		SpecialThanks=121, 		LevelClear=122, 		BigQuestIncomplete2=123, 		BigQuestIncomplete=124, 		TooltipBuyJoy=125, 		DailyRunButton=126, 		Seed=127, 		CharacterExceeded=128, 		Tutorial=129,
		/// <summary>
		/// The floor names are out of order: Floor1Name is 131, Floor3Name 132, Floor4Name 133 and
		/// Floor2Name 134, so the second floor's name is the 135th row.
		/// </summary>
		HomeBase=130, 		Floor1Name=131, 		Floor3Name=132, 		Floor4Name=133, 		Floor2Name=134, 		Floor5Name=135, 		Floor6Name=136, 		Floor=137, 		Health=138, 		InvInstr1=139,
		InvInstr2=140, 		InvInstr3=141, 		InvInstr4=142, 		InvInstr5=143, 		InvInstr6=144, 		Hateful=145, 		Annoyed=146, 		Friendly=147, 		Loyal=148, 		Aligned=149,
		Submissive=150, 		Neutral=151, 		Guilty=152, 		Innocent=153, 		Ammo=154, 		ChargeTime=155, 		Time=156, 		Seconds=157, 		Count=158, 		Infinite=159,
		/// <summary>
		/// InvInstr1 to InvInstr6 run from 139 to 144, but InvInstr8 and InvInstr9 sit at 168 and
		/// 169, and there is no InvInstr7. A name built by appending a number can therefore miss.
		/// </summary>
		Durability=160, 		BaseDamage=161, 		AddOns=162, 		Bonus=163, 		Contents=164, 		ClickTo=165, 		LeftClickTo=166, 		RightClickTo=167, 		InvInstr8=168, 		InvInstr9=169,
		TooltipEquipKey=170, 		TooltipEquipJoy=171, 		TooltipUnEquipKey=172, 		TooltipUnEquipJoy=173, 		TooltipWeaponNoAmmo=174, 		TooltipWeaponRepairs=175, 		TooltipItemRepairs=176, 		TooltipUseKey=177, 		TooltipUseJoy=178, 		TooltipCombineKey=179,
		TooltipCombineJoy=180, 		TooltipTakeKey=181, 		TooltipTakeJoy=182, 		ClickToDestroy=183, 		TooltipBuyKey=184, 		Destroy=185, 		TooltipCombineKey2=186, 		Combine=187, 		Equip=188, 		Unequip=189,
		Use=190, 		NoUse=191, 		Drop=192, 		Throw=193, 		Close=194, 		TakeAll=195, 		ClickToCreateCharacter=196, 		Help_Empty=197, 		Help_Randomized=198, 		Randomizes=199,
		LevelStart=200, 		LevelEnd=201, 		Play=202, 		Character=203, 		Help_Character=204, 		LightingButton=205, 		Help_Lighting=206, 		Difficulty=207, 		Help_Difficulty=208, 		Levels=209,
		/// <summary>
		/// Help_ ids mostly follow the label they explain, as with Rotation at 217 and
		/// Help_Rotation at 218, or Direction at 219 and Help_DirectionXY at 220. A Help_ text is
		/// still found by its own value, not by adding one to the label's.
		/// </summary>
		Help_ASDW=210, 		StartingMouseWheel=211, 		Help_Zoom=212, 		CharacterSelectInstr9=213, 		Help_Space=214, 		Help_LeftClickLevels=215, 		Help_RightClickLevels=216, 		Rotation=217, 		Help_Rotation=218, 		Direction=219,
		Help_DirectionXY=220, 		Campaigns=221, 		LoadCampaignButton_Instr=222, 		Help_Campaigns1=223, 		ChunkPacks=224, 		LoadChunkPackButton_Instr=225, 		Help_ChunkPacks1=226, 		Help_ChunkPacks2=227, 		Help_ChunkPacks3=228, 		Chunks=229,
		Help_LeftClick=230, 		Help_RightClick=231, 		Shift=232, 		Help_Shift=233, 		Ctrl=234, 		Help_Ctrl=235, 		Help_Tips=236, 		Help_ChunkTip2=237, 		Help_ChunkTip3=238, 		Walls=239,
		SpawnChance=240, 		Help_SpawnChance=241, 		OwnedByID=242, 		Help_OwnedByID=243, 		WallSpawnSometimes=244, 		Help_WallSpawnSometimes=245, 		MultipleInChunk=246, 		Help_MultipleInChunkID=247, 		Floors=248, 		PrisonID=249,
		Help_PrisonID=250, 		Layer=251, 		Help_Layer=252, 		Help_FloorTip1=253, 		Help_FloorTip2=254, 		Objects=255, 		Important=256, 		Help_Important=257, 		Help_Direction=258, 		Help_ObjectTip1=259,
		/// <summary>
		/// OwnerID at 263 and OwnedByID at 242 are different rows with similar names, and each has
		/// its own help text, at 264 and 243.
		/// </summary>
		Help_ObjectTip2=260, 		NPCs=261, 		Help_SpawnChanceAgent=262, 		OwnerID=263, 		Help_OwnerID=264, 		DefaultGoal=265, 		Help_DefaultGoal=266, 		ProtectsProperty=267, 		Help_ProtectsProperty=268, 		TalkAgent=269,
		Help_TalkAgent=270, 		Lights=271, 		LightSize=272, 		Help_LightSize=273, 		LightSizeMedX=274, 		LightSizeMedY=275, 		Help_LightSizeXY=276, 		OnlyFull=277, 		Help_OnlyFull=278, 		OnlyMed=279,
		Help_OnlyMed=280, 		PatrolPoints=281, 		PatrolNum=282, 		Help_PatrolID2=283, 		PointNum=284, 		Help_PatrolPoint=285, 		Items=286, 		ItemCount=287, 		Help_ItemCount=288, 		HasText=289,
		AreYouSureSave=290, 		Help_LoadFile=291, 		ChunkEdgeWarning=292, 		Lighting=293, 		Medium=294, 		Full=295, 		DistrictDefaults=296, 		SelectAll=297, 		Done=298, 		Help_LoadFileDownloads=299,
		Help_LoadPrefab=300, 		Help_LoadLevelFeatures=301, 		Help_LoadChunkDescription=302, 		Help_LoadChunkSpecialType=303, 		Help_LoadQuests=304, 		Help_LoadCampaignStack=305, 		Help_LoadDifficulty=306, 		Help_RandomizeLevelContent=307, 		Help_RandomizeQuests=308, 		Help_AllowTeleport=309,
		Help_UseOnlyChunkPacks=310, 		Help_LoadChunkPackChunks=311, 		Help_LoadLevelThemes=312, 		Help_LoadDisasters=313, 		Help_LoadMutatorsLevel=314, 		Help_LoadMutatorsCampaign=315, 		Help_LoadMusic=316, 		Help_LoadCharactersCampaign=317, 		GameChooses=318, 		Remove=319,
		CampaignMode=320, 		SelectMode=321, 		DrawMode=322, 		ChunkMode=323, 		LevelMode=324, 		ChunkPackMode=325, 		NoButton=326, 		North=327, 		South=328, 		East=329,
		/// <summary>
		/// None at 331 and Normal at 332 are plain members like the rest. None is a row id here,
		/// not an empty value, and casting it gives 331.
		/// </summary>
		West=330, 		None=331, 		Normal=332, 		LockedMaterialRandom=333, 		LockedNormal=334, 		LockedSteel=335, 		DoorNoEntry=336, 		LockDetonatorNoRandom=337, 		DetonatorRandom=338, 		LockDetonator=339,
		Arena=340, 		PanicRoom=341, 		Intermittent=342, 		Constant=343, 		WeaponDetector=344, 		Explosive=345, 		Alarm=346, 		GoBack=347, 		ResetDefaults=348, 		ControlSetup2Button=349,
		ControlSetup3Button=350, 		ResumeSavedGame=351, 		SkipTutorial=352, 		SkipEnding=353, 		EndGameButton=354, 		QuitToMainMenuButton=355, 		SettingsButton=356, 		GameCredits=357, 		ChangeUser=358, 		Soon=359,
		RemoveCustomContent=360, 		MultCustomContentMenuButton=361, 		HomeBaseButton=362, 		SteamOnly=363, 		MultiplayerMenuButton=364, 		Leaderboards=365, 		ComingSoon=366, 		StartNewGame=367, 		CameraSpeedB1Button=368, 		CameraSpeedB2Button=369,
		CameraSpeedB3Button=370, 		CameraSpeedB4Button=371, 		VibrationB1Button=372, 		VibrationB2Button=373, 		VibrationB3Button=374, 		VibrationB4Button=375, 		ResumeGame=376, 		FacialHairType=377, 		Accessory=378, 		EnterPassword=379,
		Connecting=380, 		TwitchSignIn=381, 		TwitchName=382, 		TwitchChannel=383, 		OKButton=384, 		Keyboard=385, 		Gamepad=386, 		StatsInstr1=387, 		PressInteractConsoleTextInstr=388, 		English=389,
		TranslationFiles=390, 		StartingGame=391, 		WaitingForHost=392, 		ClosestRegion=393, 		RegionFar=394, 		RegionWorldwide=395, 		RegionClose=396, 		PingNumHeading=397, 		On=398, 		Off=399,
		Low=400, 		High=401, 		NormalFont=402, 		AlternateFont=403, 		FullAndSplit=404, 		Split=405, 		Fast=406, 		Slow=407, 		DontFollowTarget=408, 		Recommended=409,
		Xbox=410, 		Xbox360=411, 		XboxOne=412, 		PlayStation=413, 		NintendoSwitch=414, 		MinimapButtonConsole_Instr=415, 		ChangeKey=416, 		ChangeButton1=417, 		ChangeButton2=418, 		GeneratingFloor=419,
		Loading=420, 		GameStartMenu=421, 		DailyRun=422, 		CreditsMenu=423, 		CustomContentMenu=424, 		CampaignMenu=425, 		ChunkPackMenu=426, 		MultiplayerMenu=427, 		MultiplayerHost=428, 		MultiplayerJoin=429,
		MultiplayerLAN=430, 		MultiplayerSettings=431, 		FirstSaveNotification=432, 		FirstControllerSelect=433, 		FirstLanguageSelect=434, 		GetSoundtrack=435, 		ControlSetup=436, 		Settings=437, 		Graphics=438, 		Audio=439,
		Gameplay=440, 		Languages=441, 		Twitch=442, 		PublishedBy=443, 		MainMenuInstr1=444, 		MainMenuInstr2=445, 		MainMenuInstr3=446, 		MainMenuInstr4=447, 		MainMenuInstr5=448, 		Date=449,
		Class=450, 		NextDailyRun=451, 		CampaignMenuInstructions=452, 		NoCampaigns=453, 		ChunkPackMenuInstructions=454, 		NoChunkPacks=455, 		MultCustomCampaign=456, 		MultChunkPack=457, 		HostNamePlaceholder=458, 		HostPlayerNamePlaceholder=459,
		HostPasswordPlaceholder=460, 		HostNameHeading=461, 		GameNameHeading=462, 		ClientPlayerNamePlaceholder=463, 		PasswordProtectedHeading=464, 		NumPlayersHeading=465, 		LevelNameHeading=466, 		Mutators=467, 		VersionNumHeading=468, 		SearchingForGames=469,
		/// <summary>
		/// YesButton is 472, while OKButton is 384 and NoButton is 326. Paired answer labels are
		/// scattered, so each is read by its own id.
		/// </summary>
		NoGamesFound=470, 		Home=471, 		YesButton=472, 		ListMatchesFailed=473, 		LANHostText=474, 		LANJoinText=475, 		FanTranslationsOnButton2=476, 		TwitchOAuth=477, 		OfflineOnly=478, 		P2MustUseGamepad=479,
		/// <summary>
		/// The multiplayer message ids run without a break from MultMsg_DiedAgent at 489 to
		/// MultMsg_WonGame at 535. Numbered variants such as MultMsg_DiedAgent2 at 490 are separate
		/// rows with their own text.
		/// </summary>
		Steam=480, 		SpecialCharacterSizeFitting=481, 		PolishCharacters=482, 		NotLoggedIntoSteam=483, 		PlayerMarker=484, 		PlayerMarker1=485, 		PlayerMarker2=486, 		PlayerMarker3=487, 		PlayerMarker4=488, 		MultMsg_DiedAgent=489,
		MultMsg_DiedAgent2=490, 		MultMsg_DiedPlayer=491, 		MultMsg_DiedPlayer2=492, 		MultMsg_DiedOther=493, 		MultMsg_DiedSelf=494, 		MultMsg_KnockedOutAgent=495, 		MultMsg_KnockedOutAgent2=496, 		MultMsg_KnockedOutPlayer=497, 		MultMsg_KnockedOutPlayer2=498, 		MultMsg_KnockedOutOther=499,
		MultMsg_KnockedOutSelf=500, 		MultMsg_Suicided=501, 		MultMsg_RevivedAgent=502, 		MultMsg_AcceptedQuest=503, 		MultMsg_CompletedQuest=504, 		MultMsg_CompletedQuest2Everyone=505, 		MultMsg_CompletedQuest2=506, 		MultMsg_FailedQuest=507, 		MultMsg_CompletedBigQuest=508, 		MultMsg_FailedBigQuest=509,
		MultMsg_AllQuestsComplete=510, 		MultMsg_JoinedGame=511, 		MultMsg_JoinedLevel=512, 		MultMsg_LeftGame=513, 		MultMsg_SelectedCharacter=514, 		MultMsg_DeselectedCharacter=515, 		MultMsg_WantsToGo=516, 		MultMsg_NeedsMoreTime=517, 		MultMsg_FinishedLevel=518, 		MultMsg_LevelUp=519,
		MultMsg_ReadyForNextLevel=520, 		MultMsg_ChoseTrait=521, 		MultMsg_ChoseTrait2=522, 		MultMsg_KickedPlayer=523, 		MultMsg_BannedPlayer=524, 		MultMsg_ChangedPVPMode=525, 		MultMsg_AddedChallenge=526, 		MultMsg_RemovedChallenge=527, 		MultMsg_ClearedAllChallenges=528, 		MultMsg_LoadedNewChallenges=529,
		MultMsg_AddedSeed=530, 		MultMsg_RemovedSeed=531, 		MultMsg_WaitingForTwitchVoteDisasters=532, 		MultMsg_WaitingForTwitchVoteTraits=533, 		MultMsg_ChoseDisaster=534, 		MultMsg_WonGame=535, 		Chat_Welcome_Switch=536, 		Chat_Welcome_Xbox=537, 		Chat_Welcome_PS4=538, 		Chat_Welcome_UWP=539,
		Chat_Welcome=540, 		Chat_HelpKick=541, 		Chat_HelpBan=542, 		Chat_HelpMe=543, 		Chat_HelpWho=544, 		Chat_HelpInvite=545, 		WhichPlayerInvite=546, 		WhichPlayerKick=547, 		NoPlayersToKick=548, 		WhichPlayerBan=549,
		/// <summary>
		/// The timeout messages interleave: MultMsg_WaitForFinishTimeout2 is 553 and
		/// MultMsg_LevelEndTimeout2 is 554. Their 3 forms take 555 and 556, and the unnumbered
		/// MultMsg_LevelEndTimeout comes last at 557.
		/// </summary>
		NoPlayersToBan=550, 		Invited=551, 		InviteNotSent=552, 		MultMsg_WaitForFinishTimeout2=553, 		MultMsg_LevelEndTimeout2=554, 		MultMsg_WaitForFinishTimeout3=555, 		MultMsg_LevelEndTimeout3=556, 		MultMsg_LevelEndTimeout=557, 		MultMsg_ExitingLevel=558, 		Emote=559,
		Esc=560, 		Menu=561, 		WaitingForHostGenerateFloor=562, 		GeneratingHomeCoop=563, 		GeneratingHomeNoCoop=564, 		GeneratingHomeKeyboard=565, 		GeneratingHomeGamepad=566, 		GeneratingHome=567, 		Protip=568, 		MissionComplete=569,
		Reward=570, 		MissionFailed=571, 		Go=572, 		FloorClear=573, 		ElevatorOpen=574, 		CharacterUnlocked=575, 		ChallengeUnlocked=576, 		BigQuestCompleted=577, 		FloorUnlocked=578, 		GameOver=579,
		YouDied=580, 		TryAgain=581, 		QuickRestart=582, 		SteamOnlyShort=583, 		Editor=584, 		RestartDemoButton=585, 		TeleportInstrKeyboard=586, 		TeleportInstrGamepad=587, 		Kill=588, 		KillAll=589,
		Retrieve=590, 		From=591, 		Deliver=592, 		To=593, 		DontKill=594, 		DestroyAll=595, 		UseObject=596, 		UseAll=597, 		FreeSlave=598, 		Rescue=599,
		Escort=600, 		RoughUp=601, 		GiveStatusEffect=602, 		With=603, 		PlantItem=604, 		In=605, 		PrisonBreak=606, 		FindBombs=607, 		GiveSpeech=608, 		QuestNotAccepted=609,
		QuestButtonAccept=610, 		QuestUndiscovered=611, 		QuestAccepted=612, 		QuestDone=613, 		QuestCompleted=614, 		QuestDontHaveItem=615, 		QuestButtonComplete=616, 		QuestFailed=617, 		QuestButtonCancel=618, 		NoQuests=619,
		/// <summary>
		/// P4 to P1 count downward, from P4=620 to P1=623, the reverse of their numbering.
		/// </summary>
		P4=620, 		P3=621, 		P2=622, 		P1=623, 		BigQuestCompletedEnd=624, 		BigQuestFailedEnd=625, 		FloorClear2=626, 		Neutralized=627, 		OutOfOptions=628, 		Zombified=629,
		CopPoints=630, 		StatsKilled=631, 		Withdrawals=632, 		ObjectsBurnt=633, 		InstalledMalware=634, 		NoComputersLeft=635, 		InstallMalware=636, 		Slain=637, 		Destroyed=638, 		DrinksServed=639,
		Freed=640, 		Robbed=641, 		Defeat=642, 		Entertained=643, 		Enslaved=644, 		Enslave=645, 		EnslaveBringEntrance=646, 		PartsCollected=647, 		Deactivated=648, 		KilledWerewolf=649,
		KillWerewolf=650, 		ShakenDown=651, 		Delivered=652, 		CannibalEat=653, 		Sell=654, 		Research=655, 		InfectedWith=656, 		CurrentRun=657, 		QuestInProgress=658, 		QuestWaitForNextArea=659,
		/// <summary>
		/// Most labels from Challenges=661 to MutatorConfigs=674 have an Instr counterpart later,
		/// from ChallengesInstr=677 on. The two runs are not in the same order, so a label and its
		/// instructions differ by no fixed amount. Challenges to ChallengesInstr is 16 apart, while
		/// Achievements at 666 to AchievementsInstr at 686 is 20 apart.
		/// </summary>
		ConfigNum=660, 		Challenges=661, 		CharacterSelectScrolling=662, 		Loadouts=663, 		TraitSelection=664, 		RewardSelection=665, 		Achievements=666, 		LevelFeelings=667, 		UpgradeTrait=668, 		RemoveTrait=669,
		ChangeTraitRandom=670, 		RewardConfigs=671, 		EnterFileName=672, 		TraitConfigs=673, 		MutatorConfigs=674, 		TwitchVote=675, 		TwitchVoteChat=676, 		ChallengesInstr=677, 		HostOnly=678, 		FloorsInstr=679,
		FreeItemsInstr=680, 		CharacterSelectScrollingInstr=681, 		LoadoutsInstr=682, 		TraitUnlocksInstr=683, 		TraitsInstr=684, 		RewardsInstr=685, 		AchievementsInstr=686, 		LevelFeelingsInstr=687, 		UpgradeTraitInstr=688, 		RemoveTraitInstr=689,
		ChangeTraitRandomInstr=690, 		RewardConfigsInstr=691, 		TraitConfigsInstr=692, 		MutatorConfigsInstr=693, 		ScrollingInstr6=694, 		PoolTraits1=695, 		PoolTraits2=696, 		PoolTraits3=697, 		PoolRewards1=698, 		PoolRewards2=699,
		PoolRewards3=700, 		Winner=701, 		TwitchWinnerChat=702, 		Add=703, 		AddToPool=704, 		RemoveFromPool=705, 		SetSeedInstr=706, 		SetSeed=707, 		VeltaToPresents=708, 		AGameBy=709,
		StatsDestruction=710, 		Bribe=711, 		WithFireExtinguisher=712, 		VerbHackingTool=713, 		StartingMove=714, 		StartingAim=715, 		StartingAttack=716, 		StartingInteract=717, 		StartingInventory=718, 		StartingQuests=719,
		/// <summary>
		/// StartingTeleportToObjective2 at 729 sits after StartingUseHealth, not next to
		/// StartingTeleportToObjective at 725.
		/// </summary>
		StartingCancel=720, 		StartingStats=721, 		StartingToolbar=722, 		StartingCycle=723, 		StartingExtraInfo=724, 		StartingTeleportToObjective=725, 		StartingTeleportToOtherPlayer=726, 		StartingNums=727, 		StartingUseHealth=728, 		StartingTeleportToObjective2=729,
		/// <summary>
		/// HiringVoucher at 732 is the last id. A text appended to the table would take 733 and
		/// would need its row loaded after this one.
		/// </summary>
		StartingSpecialAbility2=730, 		Banana=731, 		HiringVoucher=732
	}

	/// <summary>
	/// Filled by AddRowGeneric in rowIds order; a lookup reads the row at the id's position.
	/// </summary>
	public List<InterfaceNameDBRow> Rows = new List<InterfaceNameDBRow>();

	/// <summary>
	/// Called once per row, taking its cells in column order. Nothing compares the row with rowIds,
	/// so a duplicated or missing row moves every later name onto the wrong text.
	/// </summary>
	public override void AddRowGeneric (List<string> input)
	{
		// Reads indexes 0 to 9, so a list of fewer than ten cells throws
		// ArgumentOutOfRangeException and adds nothing, and cells after the tenth are dropped. A
		// null list throws NullReferenceException at the first index.
		Rows.Add (new InterfaceNameDBRow (input [0], input [1], input [2], input [3], input [4], input [5], input [6], input [7], input [8], input [9]));
	}

	/// <summary>
	/// Run before a reload so that the first row added afterwards lands at position 0, where
	/// Player2 expects it.
	/// </summary>
	public override void Clear ()
	{
		Rows.Clear ();
	}
}
} // namespace Google2u
