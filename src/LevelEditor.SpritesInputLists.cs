/*
 * Drives the level editor's frame-by-frame input, picks the preview sprite for each placed tile,
 * and fills the scrolling pick menu with agent, item and object names. SetTileImage turns a tile's
 * type and name into a sprite name, looks up that name's id in the tile's sprite collection and
 * writes the id into the tilemap. FixedUpdate handles WASD scrolling and works out which grid cell
 * the mouse is over, calling EnteredTile when that changes. Update hides the gameplay view once
 * loading ends, sends Escape to the first open panel in a fixed order, dispatches mouse and key
 * actions, and scrolls the load and help scroll bars. The Create*List methods build name lists,
 * call ActivateLoadMenu (which reads scrollingMenuType, so that field must already be set), record
 * numButtonsLoad for the scroll step, then pass the lists to OpenObjectLoad and start
 * SetScrollBarPlacement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// Chooses a sprite by tileType first and tileName second, with several names sharing one
	/// sprite. A tileType outside the listed layers returns before the tilemap is touched. Floors,
	/// Objects and Agents check the lookup result and fall back when it is 0; the Walls branch does
	/// not check it.
	/// </summary>
	public void SetTileImage(LevelEditorTile myTile)
	{
		// The Floors cases "GreyTile" and "Bridge" break without assigning, so this starting value
		// is what reaches the lookup for them.
		string spriteName = "";
		switch (myTile.tileType)
		{
			case "Walls":
				switch (myTile.tileName)
				{
					case "WallNormal":
					case "Normal":
						spriteName = "WallTileMap1-Alt-Large-Desat/1";
						break;
					case "WallsNormal":
					case "WallsHideout":
						spriteName = "Extras/2";
						break;
					case "WallWood":
					case "WallsWood":
					case "Wood":
						spriteName = "NewWallsWood/1";
						break;
					case "WallSteel":
					case "WallsSteel":
					case "Steel":
						spriteName = "WallTilesSteel/1";
						break;
					case "WallBorder":
					case "WallsBorder":
					case "Border":
						spriteName = "NewWallsBorder/1";
						break;
					case "WallGlass":
					case "WallsGlass":
					case "Glass":
						spriteName = "WallsGlass/1";
						break;
					case "Hedge":
						spriteName = "WallsHedge/1";
						break;
					case "Cave":
						spriteName = "WallsCave/1";
						break;
					case "WallsWeak":
						spriteName = "Extras/3";
						break;
					case "WallsStrong":
						spriteName = "Extras/4";
						break;
					case "Bars":
						spriteName = "Extras/1";
						break;
					case "BarbedWire":
						spriteName = "Extras/0";
						break;
					// Any wall name not listed above, including unknown ones, gets this fallback
					// sprite.
					default:
						spriteName = "WallsNormalDowntown/0";
						break;
				}
				break;
			case "Floors":
				switch (myTile.tileName)
				{
					case "Normal":
					case "SpawnerFloor":
						spriteName = "T_WoodFloor/1";
						break;
					case "MetalFloor":
						spriteName = "T_MetalFloor/1";
						break;
					case "OfficeFloor":
						spriteName = "T_OfficeFloor2/1";
						break;
					case "CasinoFloor":
						spriteName = "T_OfficeFloor/1";
						break;
					case "HideoutFloor":
					case "BankFloor":
					case "ArmoryFloor":
					case "PoliceStationFloor":
						spriteName = "T_HideoutFloor/1";
						break;
					case "HospitalFloor":
						spriteName = "T_Hospital_Floor/1";
						break;
					case "FactoryFloor":
						spriteName = "T_Factory_Floor/1";
						break;
					case "DrugDenFloor":
						spriteName = "T_DrugDen_Floor/1";
						break;
					case "PrisonFloor":
						spriteName = "T_Prison_Floor/1";
						break;
					case "WoodSlats":
						spriteName = "WoodSlats/1";
						break;
					case "Hole":
						spriteName = "T_Hole1/2";
						break;
					case "FlamePit":
						spriteName = "T_Industrial/2";
						break;
					case "ConveyorBelt":
						spriteName = "T_ConveyorBelt/1";
						break;
					case "Water":
						spriteName = "T_Lake/16";
						break;
					case "Ice":
						spriteName = "T_IceLake/15";
						break;
					case "ArenaFloor":
					case "ClearFloor":
					case "ClearFloor2":
						spriteName = "Extras/2";
						break;
					case "Rug":
						spriteName = "Extras/0";
						break;
					case "Disposal":
						spriteName = "Extras/1";
						break;
					// An empty floor name maps to the grey tile, while other unlisted names go
					// through the default branch below.
					case "":
						spriteName = "GreyTile/1";
						break;
					case "GreyTile":
					case "Bridge":
						break;
					// Builds the name from a prefix and a suffix, for example "SlimeFloor" becomes
					// "T_SlimeFloor/1". A lookup result of 0 is treated as not found, and the grey
					// tile is used instead.
					default:
						spriteName = "T_" + myTile.tileName + "/1";
						if (myTile.spriteCollectionData.GetSpriteIdByName(spriteName) == 0)
						{
							spriteName = "GreyTile/1";
						}
						break;
				}
				break;
			case "Objects":
				// Objects start from their own name. The switch only renames the listed objects to
				// a variant sprite name, such as the EW or S form, or a separate editor sprite for
				// floor switches.
				spriteName = myTile.tileName;
				switch (myTile.tileName)
				{
					case "Counter":
						spriteName = "CounterEW";
						break;
					case "LaserEmitter":
						spriteName = "LaserEmitterS";
						break;
					case "Window":
						spriteName = "Window2";
						break;
					case "Bars":
						spriteName = "BarsEW";
						break;
					case "BarbedWire":
						spriteName = "BarbedWireEW";
						break;
					case "MovieScreen":
						spriteName = "MovieScreenEW";
						break;
					case "SwitchFloor":
					case "EventTriggerFloor":
						spriteName = "SwitchFloorEditor";
						break;
				}
				// A missing object sprite falls back to the trash can, except for "Safe", which
				// keeps its name even when the lookup returns 0.
				if (myTile.spriteCollectionData.GetSpriteIdByName(spriteName) == 0 && spriteName != "Safe")
				{
					spriteName = "TrashCan-Old";
				}
				break;
			case "Agents":
				// Agent sprites use the name plus an "S" suffix, for example "Cop" becomes "CopS".
				// When that id is 0, the default is the resistance leader sprite, unless a custom
				// character has this exact name; then the first match's bodyType plus "S" is used.
				spriteName = myTile.tileName + "S";
				if (myTile.spriteCollectionData.GetSpriteIdByName(spriteName) == 0)
				{
					spriteName = "G_ResistanceLeaderS";
					for (int i = 0; i < this.customCharacterList.Count; i++)
					{
						if (this.customCharacterList[i].characterName == myTile.tileName)
						{
							spriteName = this.customCharacterList[i].bodyType + "S";
							break;
						}
					}
				}
				// Runs after the lookup above, so these group and spawn names always end on the
				// sprite given here, whatever the earlier fallback picked. "CopB" maps to "Cop2"
				// with no "S" suffix.
				switch (myTile.tileName)
				{
					case "SlumsAgent":
					case "IndustrialAgent":
					case "ParkAgent":
					case "DowntownAgent":
					case "UptownAgent":
					case "ParkHomeAgent":
						spriteName = "HoboS";
						break;
					case "Hooligans":
						spriteName = "GangbangerS";
						break;
					case "HooligansNoGangbangers":
					case "HideoutAgent":
						spriteName = "ThiefS";
						break;
					case "GuardType":
						spriteName = "GuardS";
						break;
					case "UptownHomeAgent":
						spriteName = "UpperCrusterS";
						break;
					case "CaveAgent":
					case "LabSpecimens":
						spriteName = "GorillaS";
						break;
					case "Kidnapped":
						spriteName = "HackerS";
						break;
					case "CopB":
						spriteName = "Cop2";
						break;
				}
				break;
			case "Lights":
				spriteName = "PlayerPosition4";
				break;
			case "PatrolPoints":
				spriteName = "PlayerIdentifier1";
				break;
			case "Items":
				spriteName = myTile.tileName;
				break;
			default:
				return;
		}
		// Casts the tile's position to int and writes the looked-up id into the first layer
		// argument, 0, of the tile's own tilemap.
		myTile.tileMap.SetTile((int)myTile.posX, (int)myTile.posY, 0, myTile.spriteCollectionData.GetSpriteIdByName(spriteName));
	}

	/// <summary>
	/// Runs only once the level has fully loaded and no restart is in progress. Any blocking panel
	/// returns early, which stops both scrolling and hover tracking.
	/// </summary>
	private void FixedUpdate()
	{
		if (this.gc.loadCompleteReally && !this.gc.loadLevel.restartingGame)
		{
			if (this.loadMenu.activeSelf || this.helpScreen.activeSelf || this.initialSelection.activeSelf || this.workshopSubmission.activeSelf || this.gc.menuGUI.onMenu || this.longDescription.activeSelf)
			{
				return;
			}
			// Uses GetKey, not GetKeyDown, so each scroll repeats every fixed step while the key
			// is held. No scroll happens while a text field has focus.
			if (Input.GetKey(KeyCode.A) && !this.InputFieldFocused())
			{
				this.ScrollW();
			}
			if (Input.GetKey(KeyCode.D) && !this.InputFieldFocused())
			{
				this.ScrollE();
			}
			if (Input.GetKey(KeyCode.W) && !this.InputFieldFocused())
			{
				this.ScrollN();
			}
			if (Input.GetKey(KeyCode.S) && !this.InputFieldFocused())
			{
				this.ScrollS();
			}
			// Converts the mouse's screen position to world space through the editor camera. The
			// grid indices below are computed from this point.
			Vector3 vector = this.gc.cameraScript.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
			int num = 0;
			int num2 = 0;
			// Walls and the three floor layers use a 0.64 cell, and every other layer uses a 0.32
			// cell. Adding half a cell before dividing rounds positive coordinates to the nearest
			// cell: x = 1.0 gives (1.32)/0.64 = 2.06, so cell 2 on the large grid, and (1.16)/0.32
			// = 3.6, so cell 3 on the small grid.
			if (this.currentLayer == "Walls" || this.currentLayer == "Floors" || this.currentLayer == "Floors2" || this.currentLayer == "Floors3")
			{
				num = (int)((vector.x + 0.32f) / 0.64f);
				num2 = (int)((vector.y + 0.32f) / 0.64f);
			}
			else
			{
				num = (int)((vector.x + 0.16f) / 0.32f);
				num2 = (int)((vector.y + 0.16f) / 0.32f);
			}
			// The int cast truncates toward zero, so on the large grid every x from about -0.96 up
			// to 0.32 gives cell 0. The extra tests fire EnteredTile when the pointer moves from
			// below -0.64 to at or above it on either axis, even though the index stays the same.
			// The stored raw positions only change when this branch fires.
			if (num != this.previousMouseTileX || num2 != this.previousMouseTileY || (vector.x >= -0.64f && this.previousMousePosX < -0.64f) || (vector.y >= -0.64f && this.previousMousePosY < -0.64f))
			{
				this.previousMouseTileX = num;
				this.previousMouseTileY = num2;
				this.previousMousePosX = vector.x;
				this.previousMousePosY = vector.y;
				this.EnteredTile();
			}
		}
	}

	/// <summary>
	/// The loading blocker is shown while loading is incomplete or a restart is running, and hidden
	/// once it is done.
	/// </summary>
	private void Update()
	{
		if (this.gc.loadCompleteReally && !this.gc.loadLevel.restartingGame)
		{
			if (this.loadingBlocker.activeSelf)
			{
				this.loadingBlocker.SetActive(false);
			}
			// The player agent's object being active means the gameplay view has come up. This
			// block blocks gameplay buttons, hides the player, toolbar and non-clickable GUI,
			// turns off lighting and clears any drag or square state. It deactivates the player
			// object, so it runs again only if something reactivates that object.
			if (this.gc.playerAgent.go.activeSelf)
			{
				this.gc.playerControl.SetCantPressGameplayButtons("Cinematics", 1, 0);
				this.gc.playerAgent.go.SetActive(false);
				this.gc.mainGUI.toolbar.SetActive(false);
				this.gc.nonClickableGUI.GetComponent<CanvasGroup>().alpha = 0f;
				this.gc.mainGUI.invInterface.HideCursorText();
				this.gc.cameraScript.lightingSystem.enabled = false;
				this.holdingLeftMouse = false;
				this.clickedOverInterface = false;
				this.usingSquare = false;
			}
			// Each Escape press closes just the first open panel in this order. Only when none is
			// open, the main menu was not just closed and it is not already showing, does Escape
			// open the main menu. A workshop submission with its overlay showing is left open.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (this.loadMenu.activeSelf)
				{
					this.PressedCancelLoad();
				}
				else if (this.notification.activeSelf)
				{
					this.CloseNotification();
				}
				else if (this.longDescription.activeSelf)
				{
					this.CloseLongDescription();
				}
				else if (this.yesNoSelection.activeSelf)
				{
					this.PressedNoButton();
				}
				else if (this.helpScreen.activeSelf)
				{
					this.CloseHelpScreen();
				}
				else if (this.workshopSubmission.activeSelf && !this.workshopSubmissionOverlay.activeSelf)
				{
					this.CloseWorkshopSubmission();
				}
				else if (!this.gc.playerAgent.mainGUI.invInterface.justClosedMainMenu && !this.gc.mainGUI.menuGUI.gameObject.activeSelf && !this.workshopSubmissionOverlay.activeSelf)
				{
					this.gc.mainGUI.ShowMainMenu();
				}
			}
			// Editing input is handled only when none of these panels is open. Presses are ignored
			// while a text field has focus, but releases and holds are always dispatched, so a
			// hold that is in progress still ends.
			if (!this.loadMenu.activeSelf && !this.initialSelection.activeSelf && !this.workshopSubmission.activeSelf && !this.gc.menuGUI.onMenu && !this.longDescription.activeSelf)
			{
				if (Input.GetMouseButtonDown(0) && !this.InputFieldFocused())
				{
					this.PressedMouseButton(0);
				}
				if (Input.GetMouseButtonDown(1) && !this.InputFieldFocused())
				{
					this.PressedMouseButton(1);
				}
				if (Input.GetMouseButtonUp(0))
				{
					this.ReleasedMouseButton(0);
				}
				if (Input.GetMouseButtonUp(1))
				{
					this.ReleasedMouseButton(1);
				}
				if (Input.GetMouseButton(0))
				{
					this.HeldMouseButton(0);
				}
				if (Input.GetMouseButton(1))
				{
					this.HeldMouseButton(1);
				}
				if (Input.GetKeyDown(KeyCode.Space) && !this.InputFieldFocused())
				{
					this.SwitchDrawSelect();
				}
				if (Input.GetKeyDown(KeyCode.Delete) && !this.campaignMode && !this.chunkPacksMode && !this.InputFieldFocused())
				{
					this.DeleteSelections();
				}
				// Branches on showingOneLayer, which this method only reads. ShowOneLayer is
				// called while LeftShift is down and the flag is clear, and ShowAllLayers is
				// called once the key is up and the flag is set.
				if (!this.showingOneLayer)
				{
					if (Input.GetKey(KeyCode.LeftShift) && !this.InputFieldFocused())
					{
						this.ShowOneLayer();
					}
				}
				else if (!Input.GetKey(KeyCode.LeftShift))
				{
					this.ShowAllLayers();
				}
			}
			if (!this.initialSelection.activeSelf)
			{
				// Zoom uses the wheel or the Z and X keys. It is blocked while the load menu or
				// help screen is open, because the wheel scrolls those lists below instead.
				if ((Input.GetAxis("Mouse ScrollWheel") < 0f || Input.GetKeyDown(KeyCode.Z)) && !this.InputFieldFocused() && !this.loadMenu.gameObject.activeSelf && !this.helpScreen.gameObject.activeSelf)
				{
					this.ZoomOut();
				}
				if ((Input.GetAxis("Mouse ScrollWheel") > 0f || Input.GetKeyDown(KeyCode.X)) && !this.InputFieldFocused() && !this.loadMenu.gameObject.activeSelf && !this.helpScreen.gameObject.activeSelf)
				{
					this.ZoomIn();
				}
			}
			if (Input.GetAxis("Mouse ScrollWheel") < 0f)
			{
				if (this.loadMenu.gameObject.activeSelf)
				{
					// The step works out to 2 / (numButtonsLoad - 15). With 40 buttons, each wheel
					// notch moves the bar by 2/25 = 0.08. Mathf.Clamp01 keeps the result between 0
					// and 1.
					this.scrollBarLoad.value = Mathf.Clamp01(this.scrollBarLoad.value - 46f / ((this.numButtonsLoad + 1f - 16f) * 46f) * 2f);
					if (this.scrollBarLoad.value < 0f)
					{
						this.scrollBarLoad.value = 0f;
					}
				}
				else if (this.helpScreen.gameObject.activeSelf)
				{
					// The help screen moves a fixed 0.2 per notch, so five notches cover the whole
					// bar.
					this.scrollBarHelp.value = Mathf.Clamp01(this.scrollBarHelp.value - 0.2f);
					if (this.scrollBarHelp.value < 0f)
					{
						this.scrollBarHelp.value = 0f;
					}
				}
			}
			if (Input.GetAxis("Mouse ScrollWheel") > 0f)
			{
				if (this.loadMenu.gameObject.activeSelf)
				{
					this.scrollBarLoad.value = Mathf.Clamp01(this.scrollBarLoad.value + 46f / ((this.numButtonsLoad + 1f - 16f) * 46f) * 2f);
					if (this.scrollBarLoad.value > 1f)
					{
						this.scrollBarLoad.value = 1f;
						return;
					}
				}
				else if (this.helpScreen.gameObject.activeSelf)
				{
					this.scrollBarHelp.value = Mathf.Clamp01(this.scrollBarHelp.value + 0.2f);
					if (this.scrollBarHelp.value > 1f)
					{
						this.scrollBarHelp.value = 1f;
					}
				}
			}
		}
		else if (!this.loadingBlocker.activeSelf)
		{
			this.loadingBlocker.SetActive(true);
		}
	}

	/// <summary>
	/// Builds three lists for the agent menu: spawn groups, single agent types and custom
	/// characters. The second and third lists each begin with a dashed separator entry, which
	/// counts as a button. The separators are added before the entries, so they appear first in
	/// their lists.
	/// </summary>
	public void CreateAgentList()
	{
		List<string> dataList = new List<string>();
		List<string> dataList2 = new List<string>();
		List<string> list = new List<string>();
		dataList.Add("BlueCollars");
		dataList.Add("BusinessOwners");
		dataList.Add("Creatures");
		dataList.Add("Entertainers");
		dataList.Add("Fighters");
		dataList.Add("GangbangerType");
		dataList.Add("GuardType");
		dataList.Add("SlumsAgent");
		dataList.Add("ParkAgent");
		dataList.Add("ParkHomeAgent");
		dataList.Add("UptownHomeAgent");
		dataList.Add("CaveAgent");
		dataList.Add("DowntownAgent");
		dataList.Add("UptownAgent");
		dataList.Add("HideoutAgent");
		dataList.Add("HideoutAgentIndustrial");
		dataList.Add("Hooligans");
		dataList.Add("HooligansNoGangbangers");
		dataList.Add("LawWorkers");
		dataList.Add("LabSpecimens");
		dataList.Add("WhiteCollars");
		dataList.Add("Kidnapped");
		dataList.Add("ArenaBattler");
		dataList2.Add("------------------------");
		dataList2.Add("Alien");
		dataList2.Add("Assassin");
		dataList2.Add("Athlete");
		dataList2.Add("Bartender");
		dataList2.Add("Bouncer");
		dataList2.Add("Businessman");
		dataList2.Add("Cannibal");
		dataList2.Add("Clerk");
		dataList2.Add("Comedian");
		dataList2.Add("Cop");
		dataList2.Add("Cop2");
		dataList2.Add("CopBot");
		dataList2.Add("RobotPlayer");
		dataList2.Add("Doctor");
		dataList2.Add("DrugDealer");
		dataList2.Add("Firefighter");
		dataList2.Add("Gangbanger");
		dataList2.Add("GangbangerB");
		dataList2.Add("Ghost");
		dataList2.Add("Gorilla");
		dataList2.Add("Guard");
		dataList2.Add("Guard2");
		dataList2.Add("Hacker");
		dataList2.Add("Hobo");
		dataList2.Add("Mafia");
		dataList2.Add("Mayor");
		dataList2.Add("Musician");
		dataList2.Add("OfficeDrone");
		dataList2.Add("ResistanceLeader");
		dataList2.Add("Robot");
		dataList2.Add("Scientist");
		dataList2.Add("ShapeShifter");
		dataList2.Add("Shopkeeper");
		dataList2.Add("Slave");
		dataList2.Add("Slavemaster");
		dataList2.Add("Soldier");
		dataList2.Add("Thief");
		dataList2.Add("UpperCruster");
		dataList2.Add("Vampire");
		dataList2.Add("WerewolfB");
		dataList2.Add("Worker");
		dataList2.Add("Wrestler");
		dataList2.Add("Zombie");
		// Three more agent types appear only when gc.dcContent is set, which also raises
		// numButtonsLoad by 3.
		if (this.gc.dcContent)
		{
			dataList2.Add("Courier");
			dataList2.Add("Demolitionist");
			dataList2.Add("MechPilot");
		}
		list.Add("------------------------");
		// Custom characters appear in list order by characterName. SetTileImage later matches
		// these same names to pick a bodyType sprite.
		for (int i = 0; i < this.customCharacterList.Count; i++)
		{
			list.Add(this.customCharacterList[i].characterName);
		}
		this.ActivateLoadMenu();
		// Counts every row, separators included. Update uses this count to size each scroll step,
		// so it must be set before the user scrolls.
		this.numButtonsLoad = (float)(dataList.Count + dataList2.Count + list.Count);
		this.OpenObjectLoad(dataList, dataList2, list);
		base.StartCoroutine(this.SetScrollBarPlacement());
	}

	/// <summary>
	/// Lists the name of each free item unlock in order, then appends "Money" last. The single list
	/// goes to the one-list overload, which pads it with empty lists.
	/// </summary>
	public void CreateItemList()
	{
		List<string> list = new List<string>();
		foreach (Unlock unlock in this.gc.sessionDataBig.freeItemUnlocks)
		{
			list.Add(unlock.unlockName);
		}
		list.Add("Money");
		this.ActivateLoadMenu();
		this.numButtonsLoad = (float)list.Count;
		this.OpenObjectLoad(list);
		base.StartCoroutine(this.SetScrollBarPlacement());
	}

	/// <summary>
	/// Builds two lists for the object menu: spawner-style entries first, then a separator and
	/// single object types. The total, separator included, becomes numButtonsLoad.
	/// </summary>
	public void CreateObjectList()
	{
		List<string> dataList = new List<string>();
		List<string> dataList2 = new List<string>();
		dataList.Add("ChestGood");
		dataList.Add("ImportantObject");
		dataList.Add("ImportantObjectNoChests");
		dataList.Add("VendingMachine");
		dataList2.Add("------------------------");
		dataList2.Add("AirConditioner");
		dataList2.Add("AlarmButton");
		dataList2.Add("Altar");
		dataList2.Add("AmmoDispenser");
		dataList2.Add("ArcadeGame");
		dataList2.Add("ATMMachine");
		dataList2.Add("AugmentationBooth");
		dataList2.Add("Barbecue");
		dataList2.Add("BarStool");
		dataList2.Add("Bathtub");
		dataList2.Add("Bed");
		dataList2.Add("Boulder");
		dataList2.Add("BoulderSmall");
		dataList2.Add("Bush");
		dataList2.Add("CapsuleMachine");
		dataList2.Add("Chair");
		dataList2.Add("Chair2");
		dataList2.Add("ChestBasic");
		dataList2.Add("CloneMachine");
		dataList2.Add("Computer");
		dataList2.Add("Counter");
		dataList2.Add("Crate");
		dataList2.Add("Desk");
		dataList2.Add("Door");
		dataList2.Add("Elevator");
		dataList2.Add("EventTriggerFloor");
		dataList2.Add("ExplodingBarrel");
		dataList2.Add("FireHydrant");
		dataList2.Add("Fireplace");
		dataList2.Add("FireSpewer");
		dataList2.Add("FlameGrate");
		dataList2.Add("FlamingBarrel");
		dataList2.Add("GasVent");
		dataList2.Add("Generator");
		dataList2.Add("Generator2");
		dataList2.Add("Gravestone");
		dataList2.Add("Jukebox");
		dataList2.Add("KillerPlant");
		dataList2.Add("Lamp");
		dataList2.Add("LaserEmitter");
		dataList2.Add("LoadoutMachine");
		dataList2.Add("Manhole");
		dataList2.Add("Mine");
		dataList2.Add("MovieScreen");
		dataList2.Add("PawnShopMachine");
		dataList2.Add("Plant");
		dataList2.Add("Podium");
		dataList2.Add("PoliceBox");
		dataList2.Add("PoolTable");
		dataList2.Add("PowerBox");
		dataList2.Add("Refrigerator");
		dataList2.Add("Safe");
		dataList2.Add("SatelliteDish");
		dataList2.Add("SecurityCam");
		dataList2.Add("Shelf");
		dataList2.Add("Sign");
		dataList2.Add("SlimeBarrel");
		dataList2.Add("SlimePuddle");
		dataList2.Add("SlotMachine");
		dataList2.Add("Speaker");
		dataList2.Add("Stove");
		dataList2.Add("SwitchBasic");
		dataList2.Add("SwitchFloor");
		dataList2.Add("Table");
		dataList2.Add("TableBig");
		dataList2.Add("Television");
		dataList2.Add("Toilet");
		dataList2.Add("TrashCan");
		dataList2.Add("Tree");
		dataList2.Add("Tube");
		dataList2.Add("Turntables");
		dataList2.Add("Turret");
		dataList2.Add("VendorCart");
		dataList2.Add("WaterPump");
		dataList2.Add("Well");
		dataList2.Add("Window");
		this.ActivateLoadMenu();
		this.numButtonsLoad = (float)(dataList.Count + dataList2.Count);
		this.OpenObjectLoad(dataList, dataList2);
		base.StartCoroutine(this.SetScrollBarPlacement());
	}

	/// <summary>
	/// Resets the details pane, then uses scrollingMenuType to set the extra button's label and
	/// visibility, the cancel button's label and the help text before showing the menu. Callers
	/// must set scrollingMenuType first.
	/// </summary>
	public void ActivateLoadMenu()
	{
		this.detailsTextTitleLoad.text = "";
		this.detailsTextDescriptionLoad.text = "";
		this.detailsTextImageLoad.enabled = false;
		this.detailsTextImageColor.enabled = false;
		this.chunkPreviewImage.SetActive(false);
		this.HideTopMenus();
		// The extra button is shown only for LoadLevelFeatures, LoadMusic and LoadChunkPackChunks,
		// each with its own label. Every other type, including the other types in this outer test,
		// hides it.
		if (this.scrollingMenuType == "LoadLevelFeatures" || this.scrollingMenuType == "LoadCampaigns" || this.scrollingMenuType == "LoadCampaignDownloads" || this.scrollingMenuType == "LoadLevels" || this.scrollingMenuType == "LoadFile" || this.scrollingMenuType == "LoadPrefab" || this.scrollingMenuType == "LoadMusic" || this.scrollingMenuType == "LoadChunkPackChunks")
		{
			if (this.scrollingMenuType == "LoadLevelFeatures")
			{
				this.loadMenuExtraButton.transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("DistrictDefaults", "Interface");
				this.loadMenuExtraButton.SetActive(true);
			}
			else if (this.scrollingMenuType == "LoadMusic")
			{
				this.loadMenuExtraButton.transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("Play", "Interface");
				this.loadMenuExtraButton.SetActive(true);
			}
			else if (this.scrollingMenuType == "LoadChunkPackChunks")
			{
				this.loadMenuExtraButton.transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("SelectAll", "Interface");
				this.loadMenuExtraButton.SetActive(true);
			}
			else
			{
				this.loadMenuExtraButton.SetActive(false);
			}
		}
		else
		{
			this.loadMenuExtraButton.SetActive(false);
		}
		// For these menu types the cancel button reads "Done", and for all others it reads
		// "Cancel".
		if (this.scrollingMenuType == "LoadLevelFeatures" || this.scrollingMenuType == "LoadMutatorsLevel" || this.scrollingMenuType == "LoadMutatorsCampaign" || this.scrollingMenuType == "LoadCampaignStack" || this.scrollingMenuType == "LoadMusic" || this.scrollingMenuType == "LoadChunkPackChunks" || this.scrollingMenuType == "LoadChunkPacksToCampaign")
		{
			this.loadMenuCancelButton.transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("Done", "Interface");
		}
		else
		{
			this.loadMenuCancelButton.transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName("Cancel", "Interface");
		}
		this.loadInstructions.text = "";
		// Picks the base folder shown in the help text. It uses the Documents folder plus
		// gc.dataFolder when usingMyDocuments is set and none of the Mac, Linux or UWP flags is
		// set, and Unity's persistentDataPath otherwise.
		string text = Application.persistentDataPath;
		if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion && !this.gc.usingUWP)
		{
			text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
		}
		// File menus add the matching subfolder under the base path to their help line, for
		// example "LoadLevels" adds "/Levels/". Types not listed here keep the empty text set just
		// above.
		switch (this.scrollingMenuType)
		{
			case "LoadCampaigns":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadFile", "Interface");
				this.loadInstructions.text = this.loadInstructions.text + "\n" + text + "/Campaigns/";
				break;
			case "LoadCampaignDownloads":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadFileDownloads", "Interface");
				this.loadInstructions.text = this.loadInstructions.text + "\n" + text + "/CampaignDownloads/";
				break;
			case "LoadLevels":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadFile", "Interface");
				this.loadInstructions.text = this.loadInstructions.text + "\n" + text + "/Levels/";
				break;
			case "LoadFile":
			case "LoadChunksFile":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadFile", "Interface");
				this.loadInstructions.text = this.loadInstructions.text + "\n" + text + "/Chunks/";
				break;
			case "LoadPrefab":
			case "LoadChunksPrefab":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadPrefab", "Interface");
				break;
			case "LoadChunkPacks":
			case "LoadChunkPacksToCampaign":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadFile", "Interface");
				this.loadInstructions.text = this.loadInstructions.text + "\n" + text + "/ChunkPacks/";
				break;
			case "LoadChunkPackDownloads":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadFileDownloads", "Interface");
				this.loadInstructions.text = this.loadInstructions.text + "\n" + text + "/ChunkPackDownloads/";
				break;
			case "LoadLevelFeatures":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadLevelFeatures", "Interface");
				break;
			case "LoadChunkDescription":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadChunkDescription", "Interface");
				break;
			case "LoadChunkSpecialType":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadChunkSpecialType", "Interface");
				break;
			case "LoadQuests":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadQuests", "Interface");
				break;
			case "LoadCampaignStack":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadCampaignStack", "Interface");
				break;
			case "LoadDifficulty":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadDifficulty", "Interface");
				break;
			case "LoadRandomizeLevelContent":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_RandomizeLevelContent", "Interface");
				break;
			case "LoadRandomizeQuests":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_RandomizeQuests", "Interface");
				break;
			case "LoadAllowTeleport":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_AllowTeleport", "Interface");
				break;
			case "LoadUseOnlyChunkPacks":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_UseOnlyChunkPacks", "Interface");
				break;
			case "LoadChunkPackChunks":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadChunkPackChunks", "Interface");
				break;
			case "LoadLevelThemes":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadLevelThemes", "Interface");
				break;
			case "LoadDisasters":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadDisasters", "Interface");
				break;
			case "LoadMutatorsLevel":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadMutatorsLevel", "Interface");
				break;
			case "LoadMutatorsCampaign":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadMutatorsCampaign", "Interface");
				break;
			case "LoadMusic":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadMusic", "Interface");
				break;
			case "LoadCharactersCampaign":
			case "LoadCharactersCampaign2":
			case "LoadCharactersCampaign3":
			case "LoadCharactersCampaign4":
				this.loadInstructions.text = this.gc.nameDB.GetName("Help_LoadCharactersCampaign", "Interface");
				break;
		}
		this.loadMenu.gameObject.SetActive(true);
	}

	/// <summary>
	/// Saves the current scroll position into the slot that GetScrollBarNum returns, and skips
	/// saving when it returns -1. Music is then stopped before the menu is hidden.
	/// </summary>
	public void DeactivateLoadMenu()
	{
		int scrollBarNum = this.GetScrollBarNum();
		if (scrollBarNum != -1)
		{
			this.loadScrollbarPosAll[scrollBarNum] = this.scrollBarLoad.value;
		}
		this.gc.audioHandler.MusicStop();
		this.loadMenu.gameObject.SetActive(false);
	}

	/// <summary>
	/// Passes two new empty lists, so the three-list overload always gets non-null second and third
	/// lists.
	/// </summary>
	public void OpenObjectLoad(List<string> dataList)
	{
		this.OpenObjectLoad(dataList, new List<string>(), new List<string>());
	}

	/// <summary>
	/// Adds an empty third list, so two-list menus such as the object menu reach the same
	/// three-list overload.
	/// </summary>
	public void OpenObjectLoad(List<string> dataList, List<string> dataList2)
	{
		this.OpenObjectLoad(dataList, dataList2, new List<string>());
	}
}
