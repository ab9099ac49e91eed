/*
 * Keeps a dialogue table in memory as a list with one DialogueNameDBRow per row, and names each
 * row position through rowIds. AddRowGeneric builds one row from the first ten cells of a string
 * list and appends it. Clear empties the list, and Rows is the only state the two share. Because a
 * row is found by its position, a reload must start with Clear. Otherwise the new rows land after
 * the old ones, and every rowIds value points at a row from the earlier load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
/// <summary>
/// Table of the dialogue lines, loaded row by row like the other name tables. Rows are found by
/// position, with rowIds naming each position. The names are the keys that the game's code looks
/// up in this table by name.
/// </summary>
public class DialogueNameDB : Google2uComponentBase, IGoogle2uDB
{
	/// <summary>
	/// The values run without gaps from 0 to 190, 191 ids in all, so every id can be read only once
	/// Rows holds at least 191 entries. Casting an id to int gives its index:
	/// (int)rowIds.HB_Doctor_Intro1 is 22, which is Rows[22], the twenty-third row added.
	/// </summary>
	public enum rowIds
	{
		NA_MugMayor=0, 		Slavemaster_WontJoinA=1, 		Slavemaster_WontJoinB=2, 		HB_ResistanceLeader_Intro1=3, 		HB_ResistanceLeader_Intro2=4, 		HB_ResistanceLeader_Intro3=5, 		HB_ResistanceLeader_Intro4=6, 		HB_ResistanceLeader_Intro5=7, 		HB_ResistanceLeader_Intro6=8, 		HB_ResistanceLeader_Intro7=9,
		HB_ResistanceLeader_Intro8=10, 		HB_ResistanceLeader_Intro9=11, 		HB_ResistanceLeader_Intro10=12, 		HB_ResistanceLeader_Intro11=13, 		HB_ResistanceLeader_Intro12=14, 		HB_ResistanceLeader_Intro13=15, 		HB_ResistanceLeader_Intro14=16, 		HB_ResistanceLeader_Intro15=17, 		HB_ResistanceLeader_Intro16=18, 		HB_ResistanceLeader_Intro17=19,
		/// <summary>
		/// The numbers inside the names do not follow the positions. Tut_ExitTutorial_5 and
		/// Tut_ExitTutorial_6 sit at 20 and 21, while Tut_ExitTutorial_1A sits at 181, so look an
		/// id up by name rather than by counting.
		/// </summary>
		Tut_ExitTutorial_5=20, 		Tut_ExitTutorial_6=21, 		HB_Doctor_Intro1=22, 		Tut_BathroomLine_1=23, 		EndingNoOneNearby1=24, 		EndingNoOneNearby3=25, 		EndingDialogCustom=26, 		EndingDialog1=27, 		EndingDialog2=28, 		EndingDialog3=29,
		/// <summary>
		/// EndingNoOneNearby2 is 34, after EndingNoOneNearby3 at 25; the value picks the row, not
		/// the suffix.
		/// </summary>
		EndingDialog4=30, 		EndingDialog5=31, 		EndingDialog6=32, 		EndingDialog7=33, 		EndingNoOneNearby2=34, 		HatGoneEndingDialog1=35, 		HatGoneEndingDialog2=36, 		HatGoneEndingDialog3=37, 		HatGoneEndingDialog4=38, 		HatGoneEndingDialog5=39,
		/// <summary>
		/// CompletedBigQuest3 is 41 and CompletedBigQuest2 is 42, again out of suffix order.
		/// </summary>
		CompletedBigQuest=40, 		CompletedBigQuest3=41, 		CompletedBigQuest2=42, 		CompletedAllLevelsDemo=43, 		CompletedAllLevelsDemo2=44, 		CompletedAllLevelsDemo3=45, 		CompletedAllLevels=46, 		CompletedAllLevels2=47, 		CompletedAllLevels3=48, 		NA_Mug=49,
		CopBot_Mug=50, 		NA_AnnoyedGetOut=51, 		Sign_MayorOffice1=52, 		Sign_MayorOffice2=53, 		Sign_MayorOffice3=54, 		Sign_MayorOffice4=55, 		Sign_StartGame=56, 		Sign_StartGame2=57, 		Sign_CopRules=58, 		Sign_CopRules2=59,
		Sign_CopRules3=60, 		Sign_CopRules4=61, 		Sign_CopRules5=62, 		Sign_CopRules6=63, 		Sign_CopRules7=64, 		Sign_CopRules9=65, 		Sign_Industrial=66, 		Sign_Industrial2=67, 		Sign_Park=68, 		Sign_Park2=69,
		Sign_Park3=70, 		Sign_Downtown=71, 		Sign_Downtown2=72, 		Sign_Downtown3=73, 		Sign_Uptown=74, 		Sign_Uptown2=75, 		Sign_Uptown3=76, 		Sign_Uptown4=77, 		Sign_FirstElevator=78, 		Sign_InvestMoney=79,
		Sign_InvestMoney2=80, 		Sign_InvestMoney3=81, 		Intro_1=82, 		Intro_2=83, 		Intro_3=84, 		Intro_4=85, 		Intro_5=86, 		Intro_6=87, 		Intro_7=88, 		Intro_8=89,
		Intro_9=90, 		Intro_10=91, 		Intro_11=92, 		Tut_FirstDialogue_1=93, 		Tut_FirstDialogue_2=94, 		Tut_FirstDialogue_3=95, 		Tut_MoveAroundK_1=96, 		Tut_MoveAround_2=97, 		Tut_MoveAroundJ_1_NS=98, 		Tut_MoveAroundJ_1=99,
		Tut_InteractDoor=100, 		Tut_RetrieveItemA_1=101, 		Tut_RetrieveItem_2=102, 		Tut_RetrieveItemB_1=103, 		Tut_OpenDoor=104, 		Tut_Combustion_1=105, 		Tut_Combustion_2=106, 		Tut_Combustion_3=107, 		Tut_Combustion_4B=108, 		Tut_Combustion_4A=109,
		Tut_Combustion_5=110, 		Tut_Combustion_6=111, 		Tut_Combustion_7=112, 		Tut_Combustion_8=113, 		Tut_PurchaseItemA_1=114, 		Tut_PurchaseItemA_2=115, 		Tut_PurchaseItemB_1=116, 		Tut_PurchaseItemB_2=117, 		Tut_KilledShopkeeper_1=118, 		Tut_KilledShopkeeper_2=119,
		Tut_TargetSomething_1=120, 		Tut_TargetSomethingK_2=121, 		Tut_TargetSomethingK_3=122, 		Tut_TargetSomethingJ_2=123, 		Tut_TargetSomethingJ_3=124, 		Tut_TargetSomethingJ_4_NS=125, 		Tut_TargetSomethingJ_4=126, 		Tut_BlewUpTV=127, 		Tut_OpenQuestSheet=128, 		Tut_OpenObjectInfo=129,
		Tut_UseItemInToolbar_1=130, 		Tut_UseItemInToolbarK_2=131, 		Tut_UseItemInToolbarJ_2=132, 		Tut_UseItemInToolbarJDirectional_3=133, 		Tut_UseItemInToolbarJDirectional_2=134, 		Tut_OpenRedDoor=135, 		Tut_OutOfWallBypassers=136, 		Tut_BeatUpAgent_1=137, 		Tut_BeatUpAgent_2=138, 		Tut_BeatUpAgent_3=139,
		Tut_BeatUpAgent_4=140, 		Tut_BeatUpAgent_5=141, 		Tut_BeatUpAgent_6=142, 		Tut_BeatUpAgent_10=143, 		Tut_BeatUpAgent_11=144, 		Tut_BeatUpAgent_12=145, 		Tut_BeatUpAgent_13=146, 		Tut_BeatUpAgent_14=147, 		Tut_BeatUpAgent_15=148, 		Tut_MeleeTargetK=149,
		Tut_MeleeTargetJ=150, 		Tut_MeleeTargetWithWeapon=151, 		Tut_BeatUpAgentLine_1=152, 		Tut_CycleWeaponK=153, 		Tut_CycleWeaponJ=154, 		Tut_BeatUpAgentLine_2=155, 		Tut_TranquilizeTargetK=156, 		Tut_TranquilizeTargetJ_NS=157, 		Tut_TranquilizeTargetJ=158, 		Tut_UseKeyOnDoorA_1=159,
		Tut_UseKeyOnDoor_2=160, 		Tut_UseKeyOnDoorB_1=161, 		Tut_LoseHealth=162, 		Tut_UseQuickHealth=163, 		Tut_ThrowItemAtTarget=164, 		Tut_DidntTakeLaserDamage=165, 		Tut_UseSpecialAbilityK=166, 		Tut_UseSpecialAbilityJ=167, 		Tut_DroppedRocks=168, 		Tut_SteppedNearLaser=169,
		Tut_TranquilizedResistanceLeader=170, 		Tut_RockedResistanceLeader=171, 		Tut_BananaPeeledResistanceLeader=172, 		Tut_OpenCharacterSheet=173, 		Tut_Teleport_1=174, 		Tut_TeleportK_2=175, 		Tut_TeleportJ_2=176, 		Tut_QuickTeleportK_1=177, 		Tut_QuickTeleport_2=178, 		Tut_QuickTeleportJ_1=179,
		Tut_CompleteMission=180, 		Tut_ExitTutorial_1A=181, 		Tut_ExitTutorial_1B=182, 		Tut_ExitTutorial_1C=183, 		Tut_ExitTutorial_3A=184, 		Tut_ExitTutorial_3B=185, 		Tut_ExitTutorial_3C=186, 		Tut_ExitTutorial_3D=187, 		Tut_ExitTutorial_2=188, 		Tut_ExitTutorial_4=189,
		/// <summary>
		/// Tut_ExitTutorial_7 closes the list at 190. An id appended here would take 191, and its
		/// row would have to be added after the current last one.
		/// </summary>
		Tut_ExitTutorial_7=190
	}

	/// <summary>
	/// Filled by AddRowGeneric in rowIds order; a lookup reads the row at the id's position.
	/// </summary>
	public List<DialogueNameDBRow> Rows = new List<DialogueNameDBRow>();

	/// <summary>
	/// Takes one row's cells in column order. Nothing checks the row against rowIds, so a repeated
	/// or skipped row shifts every later position.
	/// </summary>
	public override void AddRowGeneric (List<string> input)
	{
		// Reads cells 0 through 9 in order. A list shorter than ten entries throws
		// ArgumentOutOfRangeException before anything is added, and cells past the tenth are
		// ignored.
		Rows.Add (new DialogueNameDBRow (input [0], input [1], input [2], input [3], input [4], input [5], input [6], input [7], input [8], input [9]));
	}

	/// <summary>
	/// Empties Rows so that the next AddRowGeneric call fills position 0 again.
	/// </summary>
	public override void Clear ()
	{
		Rows.Clear ();
	}
}
} // namespace Google2u
