/*
 * Drives the highlight, flash and tint state of one world sprite that belongs to an agent, an
 * object or an item, and picks its role from the GameObject tag in Awake. Awake caches components
 * and resets the per-player arrays, while Start or StartLater launch coroutines that fill in GUI
 * references and shared materials. Hover and targeting handlers set per-player flags and cursor
 * text and call SetHighlight, which records per-player state and calls SetRenderer to recolor the
 * overlay sprite or the agent's body parts. LateUpdateObjectSprite, run by an outside caller,
 * counts down timed effects and replays curShader, and at its end it reopens the once-per-cycle
 * guard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine;

/// <summary>
/// One instance per sprite; the role flags isAgent, isObject and isItem are set by tag in Awake and
/// choose between the agent body-part paths and the single-overlay paths used by objects and items.
/// </summary>
public class ObjectSprite : MonoBehaviour
{
	/// <summary>
	/// Returns the sprite to a fresh state so the GameObject can be reused, without touching cached
	/// component references.
	/// </summary>
	public void RevertAllVars()
	{
		// Only sprites tagged ObjectRealSprite get their frame and tint restored; agent and item
		// sprites keep whatever spr currently shows.
		if (base.CompareTag("ObjectRealSprite"))
		{
			// Comparing names avoids a SetSprite call when the frame is already the one recorded
			// in Awake; originalSprite is only captured for ObjectRealSprite tags, which is why
			// this branch is gated by that tag.
			if (this.originalSprite != this.spr.CurrentSprite.name)
			{
				this.spr.SetSprite(this.originalSprite);
			}
			if (this.spr.color != Color.white)
			{
				this.spr.color = Color.white;
			}
		}
		// The material references are emptied here and only come back when SetMaterials runs again
		// and copies them from spawnerMain; didSetMaterials is left as it is.
		this.objectOff = null;
		this.objectLightUp = null;
		this.itemOff = null;
		this.itemLightUp = null;
		this.player1Highlight = false;
		this.player2Highlight = false;
		this.player3Highlight = false;
		this.player4Highlight = false;
		// These array writes need the arrays that Awake allocates, so RevertAllVars must not run
		// before the first Awake.
		this.curHighlight[0] = "Off";
		this.curHighlight[1] = "Off";
		this.curHighlight[2] = "Off";
		this.curHighlight[3] = "Off";
		this.curShader[0] = "Off";
		this.curShader[1] = "Off";
		this.curShader[2] = "Off";
		this.curShader[3] = "Off";
		this.bigHighlight[0] = "BigHighlightOff";
		this.bigHighlight[1] = "BigHighlightOff";
		this.bigHighlight[2] = "BigHighlightOff";
		this.bigHighlight[3] = "BigHighlightOff";
		// A flashTime of -1 means no flash is running: LateUpdateObjectSprite only counts down
		// while it is at least 0, and SetRenderer only applies non-flash looks while it is at most
		// 0.
		this.flashTime = -1f;
		this.flashingRepeatedly = false;
		this.flashRepeatedlyOn = false;
		this.flashRepeatedlySequence = 0;
		this.flashType = "";
		this.burnt = false;
		this.frozen = false;
		this.dangerous = false;
		this.dangerousOn = false;
		this.dangerousTime = 0f;
		this.flashedOrDangerousThisFrame = false;
		// Four slots, one per player, indexed by the agent's isPlayer value minus one throughout
		// this class.
		for (int i = 0; i < 4; i++)
		{
			this.useWithItem[i] = false;
			this.useWithItemB[i] = false;
			this.useWithItemBrightening[i] = false;
			this.useWithItemBrightness[i] = 0f;
			this.useWithItem2[i] = false;
			this.targetOver[i] = false;
		}
		this.playerText = "";
		this.player1Text = "";
		this.player2Text = "";
		this.player3Text = "";
		this.player4Text = "";
		this.extraSprite = false;
		this.mySpriteColor = spriteColor.None;
		this.spriteRendererDirty = false;
		this.agentColorDirty = false;
		this.mustRefreshColor = false;
		this.didSetRendererOffInitial = false;
		this.agentColorDirtyInitial = false;
	}

	/// <summary>
	/// Runs both as the Unity message and through RecycleAwake; the awoken flag separates one-time
	/// lookups (components, parents, localized texts) from the work repeated on every call
	/// (reactivating, reallocating the per-player arrays, hiding the overlay).
	/// </summary>
	public void Awake()
	{
		if (!this.awoken)
		{
			this.gc = GameController.gameController;
			this.mainGUI = GameController.gameController.mainGUI;
			this.worldSpaceGUI = GameController.gameController.worldSpaceGUI;
			this.go = base.gameObject;
			this.tr = base.transform;
			this.rb = base.GetComponent<Rigidbody2D>();
			this.meshRenderer = base.GetComponent<MeshRenderer>();
			// The owning PlayfieldObject is taken from the parent, or from the grandparent when
			// the parent has none; many later members read playFieldObject without a null check,
			// so one of the two must carry it.
			this.playFieldObject = this.tr.parent.GetComponent<PlayfieldObject>();
			if (this.playFieldObject == null)
			{
				this.playFieldObject = this.tr.parent.transform.parent.GetComponent<PlayfieldObject>();
			}
		}
		// A recycled sprite may arrive inactive, so it is switched back on before any state is
		// rebuilt.
		if (!this.go.activeSelf)
		{
			this.go.SetActive(true);
		}
		// Fresh arrays on every call drop any per-player state left from a previous use of the
		// GameObject.
		this.curHighlight = new string[4];
		this.curHighlight[0] = "Off";
		this.curHighlight[1] = "Off";
		this.curHighlight[2] = "Off";
		this.curHighlight[3] = "Off";
		this.curShader = new string[4];
		this.curShader[0] = "Off";
		this.curShader[1] = "Off";
		this.curShader[2] = "Off";
		this.curShader[3] = "Off";
		this.bigHighlight = new string[4];
		this.bigHighlight[0] = "BigHighlightOff";
		this.bigHighlight[1] = "BigHighlightOff";
		this.bigHighlight[2] = "BigHighlightOff";
		this.bigHighlight[3] = "BigHighlightOff";
		this.useWithItem = new bool[4];
		this.useWithItemB = new bool[4];
		this.useWithItemBrightening = new bool[4];
		this.useWithItemBrightness = new float[4];
		this.useWithItem2 = new bool[4];
		this.targetOver = new bool[4];
		// The shared colors are static and filled only once for all instances; setColors keeps
		// later Awakes from rebuilding them.
		if (!ObjectSprite.setColors)
		{
			ObjectSprite.ghostColor = new Color32(188, 252, byte.MaxValue, byte.MaxValue);
			ObjectSprite.hologramColor = new Color32(0, 218, 30, byte.MaxValue);
			ObjectSprite.highlightColor = new Color32(byte.MaxValue, 226, 0, 128);
			ObjectSprite.redHighlightColor = new Color32(199, 75, 75, byte.MaxValue);
			ObjectSprite.greenHighlightColor = new Color32(0, byte.MaxValue, 0, 128);
			ObjectSprite.clearColor = new Color32(0, 0, 0, 0);
			ObjectSprite.setColors = true;
		}
		if (base.CompareTag("ItemImage"))
		{
			if (!this.awoken)
			{
				// For item images the visible sprite is the first child of this transform, not
				// this GameObject.
				this.spr = this.tr.GetChild(0).GetComponent<tk2dSprite>();
				this.objectRenderer = this.spr.GetComponent<Renderer>();
				this.sprGo = this.spr.gameObject;
				this.sprTr = this.spr.transform;
			}
			// The optional child named Highlight is the overlay sprite; when it is absent no
			// overlay is assigned for the item here.
			if (this.tr.Find("Highlight"))
			{
				if (!this.awoken)
				{
					this.sprH = this.tr.Find("Highlight").GetComponent<tk2dSprite>();
					this.objectRendererH = this.sprH.GetComponent<Renderer>();
					this.sprGoH = this.sprH.gameObject;
					this.sprTrH = this.sprH.transform;
				}
				this.sprGoH.SetActive(true);
				// The overlay starts fully transparent, so nothing shows until SetRenderer gives
				// it a color.
				this.sprH.color = ObjectSprite.clearColor;
			}
		}
		else if (base.CompareTag("ObjectRealSprite"))
		{
			// Object sprites are looked up on every call, not only the first; the sprite sits on
			// this GameObject or else on its first child.
			this.spr = base.GetComponent<tk2dSprite>();
			if (this.spr == null)
			{
				this.spr = this.tr.GetChild(0).GetComponent<tk2dSprite>();
			}
			this.objectRenderer = this.spr.GetComponent<Renderer>();
			this.sprGo = this.spr.gameObject;
			this.sprTr = this.spr.transform;
			// The overlay is searched as a child named Highlight, then as a sibling under the
			// parent, and otherwise the main sprite is reused, in which case highlight colors are
			// written onto spr itself.
			if (this.tr.Find("Highlight"))
			{
				this.sprH = this.tr.Find("Highlight").GetComponent<tk2dSprite>();
			}
			else if (this.tr.parent.transform.Find("Highlight"))
			{
				this.sprH = this.tr.parent.transform.Find("Highlight").GetComponent<tk2dSprite>();
			}
			else
			{
				this.sprH = this.spr;
			}
			this.objectRendererH = this.sprH.GetComponent<Renderer>();
			this.sprGoH = this.sprH.gameObject;
			this.sprTrH = this.sprH.transform;
			this.sprGoH.SetActive(true);
			this.sprH.color = ObjectSprite.clearColor;
			// The frame name captured here is what RevertAllVars restores.
			this.originalSprite = this.spr.CurrentSprite.name;
			// The object mouse box is only switched on when gc.consoleVersion is false.
			if (this.objectMouseBox != null && !this.gc.consoleVersion)
			{
				this.objectMouseBox.gameObject.SetActive(true);
			}
		}
		else if (!this.awoken)
		{
			// Sprites with other tags, such as agent body sprites, only cache their own tk2dSprite
			// and its renderer, and both may be missing.
			this.spr = base.GetComponent<tk2dSprite>();
			if (this.spr != null)
			{
				this.objectRenderer = this.spr.GetComponent<Renderer>();
			}
		}
		if (base.CompareTag("ObjectRealSprite"))
		{
			if (!this.awoken)
			{
				// The ObjectReal is looked up on the parent, then on the grandparent when one
				// exists.
				this.objectReal = this.tr.parent.GetComponent<ObjectReal>();
				this.objectHitbox = base.GetComponent<BoxCollider2D>();
				if (this.objectReal == null && this.tr.parent.transform.parent != null)
				{
					this.objectReal = this.tr.parent.transform.parent.GetComponent<ObjectReal>();
				}
			}
			this.isObject = true;
			// Setting the overlay to the frame named Clear and then to the main sprite's id leaves
			// sprH showing the same frame as spr.
			this.sprH.SetSprite(this.spr.GetSpriteIdByName("Clear"));
			this.sprH.SetSprite(this.spr.spriteId);
		}
		else if (base.CompareTag("AgentSprite"))
		{
			if (!this.awoken)
			{
				// Agent sprites sit two levels below the Agent component.
				this.agent = this.tr.parent.transform.parent.GetComponent<Agent>();
				this.agentHitbox = base.GetComponent<AgentHitbox>();
			}
			this.isAgent = true;
			// Opens the 0.1 second window during which SetAgentOff leaves agentColorDirty set.
			base.StartCoroutine(this.AgentColorDirtyInitial());
		}
		else if (base.CompareTag("ItemImage"))
		{
			if (!this.awoken)
			{
				this.item = this.tr.parent.GetComponent<Item>();
				this.itemHitbox = base.GetComponent<CircleCollider2D>();
			}
			this.isItem = true;
		}
		if (!this.awoken)
		{
			// Localized marker texts are fetched once; MouseOverAgent chooses among them by game
			// mode.
			this.playerText = this.gc.nameDB.GetName("PlayerMarker", "Interface");
			this.player1Text = this.gc.nameDB.GetName("PlayerMarker1", "Interface");
			this.player2Text = this.gc.nameDB.GetName("PlayerMarker2", "Interface");
			this.player3Text = this.gc.nameDB.GetName("PlayerMarker3", "Interface");
			this.player4Text = this.gc.nameDB.GetName("PlayerMarker4", "Interface");
			// A name containing ExtraSprite makes SetObjectHighlight align the overlay in world
			// space instead of local space.
			if (base.name.Contains("ExtraSprite"))
			{
				this.extraSprite = true;
			}
		}
		this.awoken = true;
	}

	/// <summary>
	/// Any exception while reading mainGUI.invInterface, such as a missing mainGUI, is swallowed;
	/// SetThingsDelay fills the reference again a frame later.
	/// </summary>
	private void Start()
	{
		try
		{
			this.invInterface = this.mainGUI.invInterface;
		}
		catch
		{
		}
		// The coroutines only start when this GameObject and its parent are both active; otherwise
		// StartLater has to be called once they are, or materials and GUI references stay unset.
		if (this.tr.parent.gameObject.activeSelf && base.gameObject.activeSelf)
		{
			base.StartCoroutine(this.SetThingsDelay());
			base.StartCoroutine(this.SetMaterials());
		}
	}

	/// <summary>
	/// Starts the same coroutine pair as Start, without the activity check.
	/// </summary>
	public void StartLater()
	{
		base.StartCoroutine(this.SetThingsDelay());
		base.StartCoroutine(this.SetMaterials());
	}

	/// <summary>
	/// RecycleAwake and RecycleStart rerun the Unity lifecycle methods by hand for a reused
	/// GameObject; because awoken is already true, the rerun of Awake skips the one-time lookups.
	/// </summary>
	public void RecycleAwake()
	{
		this.Awake();
	}

	public void RecycleStart()
	{
		this.Start();
	}

	/// <summary>
	/// Holds agentColorDirtyInitial true for 0.1 seconds of scaled time after Awake.
	/// </summary>
	private IEnumerator AgentColorDirtyInitial()
	{
		this.agentColorDirtyInitial = true;
		yield return new WaitForSeconds(0.1f);
		this.agentColorDirtyInitial = false;
		yield break;
	}

	/// <summary>
	/// On clients this waits until gc.loadComplete; on the server it proceeds at once. The first
	/// item and the first object to arrive configure the shared materials on spawnerMain: the
	/// existing material gets the owner's default shader and a copy of it gets the light-up shader.
	/// Every instance then copies all four shared references, whatever its role.
	/// </summary>
	private IEnumerator SetMaterials()
	{
		if (!this.gc.serverPlayer)
		{
			while (!this.gc.loadComplete)
			{
				yield return null;
			}
		}
		if (this.isItem)
		{
			if (!this.gc.spawnerMain.setItemMaterials)
			{
				this.gc.spawnerMain.itemOff = this.gc.spawnerMain.itemsMaterial;
				this.gc.spawnerMain.itemOff.shader = this.playFieldObject.defaultShader;
				this.gc.spawnerMain.itemLightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.itemOff);
				this.gc.spawnerMain.itemLightUp.shader = this.gc.lightUpShader;
				this.gc.spawnerMain.setItemMaterials = true;
			}
		}
		else if (this.isObject)
		{
			if (!this.gc.spawnerMain.setObjectRealMaterials)
			{
				this.gc.spawnerMain.objectOff = this.gc.spawnerMain.objectRealsMaterial;
				this.gc.spawnerMain.objectOff.shader = this.playFieldObject.defaultShader;
				this.gc.spawnerMain.objectLightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.objectOff);
				this.gc.spawnerMain.objectLightUp.shader = this.gc.lightUpShader;
				// The object flag is only set when objectOff is non-null, so if spawnerMain had no
				// object material yet, the next object sprite repeats this setup.
				if (this.gc.spawnerMain.objectOff != null)
				{
					this.gc.spawnerMain.setObjectRealMaterials = true;
				}
			}
			// Nulling sprGoH makes SetObjectHighlight skip its color and layer work and makes the
			// flashing paths skip clearing the overlay for this object.
			if (this.objectReal.notRealObject)
			{
				this.sprGoH = null;
			}
		}
		this.itemOff = this.gc.spawnerMain.itemOff;
		this.itemLightUp = this.gc.spawnerMain.itemLightUp;
		this.objectOff = this.gc.spawnerMain.objectOff;
		this.objectLightUp = this.gc.spawnerMain.objectLightUp;
		this.didSetMaterials = true;
		yield break;
	}

	/// <summary>
	/// Waits one frame, then takes the keyboard player's GUIs when one exists, falls back to the
	/// controller's GUIs when mainGUI is still null, and otherwise only refreshes invInterface from
	/// the current mainGUI.
	/// </summary>
	private IEnumerator SetThingsDelay()
	{
		yield return null;
		if (this.gc.playerControl.keyboardPlayer != null)
		{
			this.mainGUI = this.gc.playerControl.keyboardPlayer.mainGUI;
			this.invInterface = this.mainGUI.invInterface;
			this.worldSpaceGUI = this.gc.playerControl.keyboardPlayer.worldSpaceGUI;
		}
		else if (this.mainGUI == null)
		{
			this.mainGUI = this.gc.mainGUI;
			this.invInterface = this.mainGUI.invInterface;
			this.worldSpaceGUI = this.gc.worldSpaceGUI;
		}
		else
		{
			this.invInterface = this.mainGUI.invInterface;
		}
		yield break;
	}

	/// <summary>
	/// The animation event PlantSnapClose calls Bite and PlantStopSnap calls StopSnap on the
	/// KillerPlant beside the ObjectReal; any other name is ignored. The nested negations send the
	/// second name past the else and down to StopSnap.
	/// </summary>
	public void AnimationEvent(string eventName)
	{
		if (!(eventName == "PlantSnapClose"))
		{
			if (!(eventName == "PlantStopSnap"))
			{
				return;
			}
		}
		else
		{
			this.objectReal.GetComponent<KillerPlant>().Bite();
			return;
		}
		this.objectReal.GetComponent<KillerPlant>().StopSnap();
	}

	/// <summary>
	/// When turning on, nothing happens unless the GUI is in targeting mode. The target object is
	/// asked first, and the target item only when there is no target object, whether this
	/// PlayfieldObject is acceptable; cursorHighlight is only set on success and never cleared
	/// there. When turning off, cursorHighlight is cleared unless cursorHighlightTargetAnywhere
	/// holds.
	/// </summary>
	public void CursorHighlight(MainGUI myMainGUI, bool highlightOn)
	{
		if (highlightOn)
		{
			if (myMainGUI.showingTarget)
			{
				if (myMainGUI.targetObject != null)
				{
					if (myMainGUI.targetObject.TargetObject(this.playFieldObject, ""))
					{
						myMainGUI.invInterface.cursorHighlight = true;
					}
					return;
				}
				if (myMainGUI.targetItem != null && myMainGUI.targetItem.TargetObject(this.playFieldObject, ""))
				{
					myMainGUI.invInterface.cursorHighlight = true;
				}
				return;
			}
		}
		else if (!myMainGUI.invInterface.cursorHighlightTargetAnywhere)
		{
			myMainGUI.invInterface.cursorHighlight = false;
		}
	}

	private void OnMouseEnter()
	{
	}

	/// <summary>
	/// Hover handling for the mouse and for targeting. It needs a finished load and no open menu,
	/// uses the given agent's GUIs instead of the cached ones, and marks that player's highlight
	/// flag before any early return.
	/// </summary>
	public void MouseOrTargetOver(Agent myAgent)
	{
		if (this.gc.loadComplete && !this.gc.menuGUI.onMenu)
		{
			MainGUI mainGUI = this.mainGUI;
			WorldSpaceGUI worldSpaceGUI = this.worldSpaceGUI;
			InvInterface invInterface = this.invInterface;
			if (myAgent != null)
			{
				mainGUI = myAgent.mainGUI;
				worldSpaceGUI = myAgent.worldSpaceGUI;
				invInterface = myAgent.mainGUI.invInterface;
				if (myAgent.isPlayer == 1)
				{
					this.player1Highlight = true;
				}
				else if (myAgent.isPlayer == 2)
				{
					this.player2Highlight = true;
				}
				else if (myAgent.isPlayer == 3)
				{
					this.player3Highlight = true;
				}
				else if (myAgent.isPlayer == 4)
				{
					this.player4Highlight = true;
				}
			}
			// Without an inventory interface or a cursor text object there is nowhere to show a
			// label, so the method stops with the player flag already set.
			if (invInterface == null)
			{
				return;
			}
			if (invInterface.cursorTextString == null)
			{
				return;
			}
			// A hidden OS cursor still counts as hovering when targetOver is set for this player;
			// the index reads myAgent, so this point needs a non-null agent whose isPlayer is from
			// 1 to 4.
			if (UnityEngine.Cursor.visible || this.targetOver[myAgent.isPlayer - 1])
			{
				if (!this.gc.cinematic && !this.gc.levelFeelingsScript.giantBombsExploded)
				{
					this.CursorHighlight(mainGUI, true);
					bool flag = false;
					// A keyboard player pointing at GUI elements is treated as not pointing at the
					// world, which sends control to the hiding branch below.
					if (myAgent.controllerType == "Keyboard" && (mainGUI.overInterface || worldSpaceGUI.overInterface || mainGUI.overNonClickableGUI))
					{
						flag = true;
					}
					if (!flag && this.playFieldObject.mouseable)
					{
						if (this.isObject)
						{
							if (!this.objectReal.rogueVisionInvisible && !this.objectReal.destroyed)
							{
								// An object split into extra sprites highlights every piece so the
								// whole object lights up; otherwise only this sprite is
								// highlighted.
								if (this.objectReal.extraSprites.Count > 0)
								{
									for (int i = 0; i < this.objectReal.extraSprites.Count; i++)
									{
										this.objectReal.extraSprites[i].SetHighlight("Normal", myAgent);
									}
								}
								else
								{
									this.SetHighlight("Normal", myAgent);
								}
								// The second real name takes precedence when set, and the shown
								// name is remembered so the exit and hiding code can tell whether
								// the current cursor text belongs to this object.
								if (this.objectReal.objectRealRealName2 == null)
								{
									invInterface.ShowCursorText(this.objectReal.objectRealRealName, "", this.objectReal);
									this.cursorObjectRealRealName = this.objectReal.objectRealRealName;
								}
								else
								{
									invInterface.ShowCursorText(this.objectReal.objectRealRealName2, "", this.objectReal);
									this.cursorObjectRealRealName = this.objectReal.objectRealRealName2;
								}
							}
						}
						else if (this.isItem && this.item.invItem.itemType != "NonItem" && !this.item.rogueVisionInvisible)
						{
							// Items of type NonItem and items hidden from rogue vision reach
							// neither this highlight nor the label; the label appends the text
							// returned by AddSyringeText.
							this.SetHighlight("Normal", myAgent);
							invInterface.ShowCursorText(this.item.invItem.invItemRealName + invInterface.AddSyringeText(this.item.invItem, true), "", this.item);
						}
					}
					else
					{
						// The label is only hidden when its text contains this thing's name, so
						// hovering over GUI does not erase a label that another sprite put up.
						if (this.isObject && invInterface.cursorTextString.text.Contains(this.cursorObjectRealRealName))
						{
							this.SetHighlight("Off", myAgent);
							invInterface.HideCursorText();
						}
						else if (this.isItem && invInterface.cursorTextString.text.Contains(this.item.invItem.invItemRealName))
						{
							this.SetHighlight("Off", myAgent);
							invInterface.HideCursorText();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Unity calls this every frame the mouse is over the collider; it forwards for the main player
	/// unless the quest sheet or a menu is open or hasObjectMouseBox is set.
	/// </summary>
	public void OnMouseOver()
	{
		if (!this.gc.mainGUI.openedQuestSheet && !this.gc.menuGUI.onMenu && !this.hasObjectMouseBox)
		{
			this.MouseOrTargetOver(this.gc.playerAgent);
		}
	}

	/// <summary>
	/// Reverses MouseOrTargetOver for one player. The highlight is kept when some local player's
	/// interaction helper still has this sprite as its closest object, with no closest item and the
	/// ObjectReal as its highlighted object, so moving the mouse away does not remove that
	/// highlight.
	/// </summary>
	public void MouseOrTargetExit(Agent myAgent)
	{
		if (this.gc.loadComplete)
		{
			MainGUI mainGUI = this.mainGUI;
			InvInterface invInterface = this.invInterface;
			if (myAgent != null)
			{
				mainGUI = myAgent.mainGUI;
				invInterface = myAgent.mainGUI.invInterface;
				if (myAgent.isPlayer == 1)
				{
					this.player1Highlight = false;
				}
				else if (myAgent.isPlayer == 2)
				{
					this.player2Highlight = false;
				}
				else if (myAgent.isPlayer == 3)
				{
					this.player3Highlight = false;
				}
				else if (myAgent.isPlayer == 4)
				{
					this.player4Highlight = false;
				}
			}
			this.CursorHighlight(mainGUI, false);
			// Only acts when the current cursor text still names this object; otherwise the label
			// belongs to another sprite.
			if (this.isObject && invInterface.cursorTextString.text.Contains(this.cursorObjectRealRealName))
			{
				bool flag = false;
				if (this.objectReal != null)
				{
					for (int i = 0; i < this.gc.playerAgentList.Count; i++)
					{
						if (this.gc.playerAgentList[i].localPlayer && this.gc.playerAgentList[i].interactionHelper.closestObject == this.go && this.gc.playerAgentList[i].interactionHelper.closestItem == null && this.gc.playerAgentList[i].interactionHelper.highlightedObject == this.objectReal.go)
						{
							flag = true;
						}
					}
				}
				if (!flag)
				{
					if (this.objectReal.extraSprites.Count > 0)
					{
						for (int j = 0; j < this.objectReal.extraSprites.Count; j++)
						{
							this.objectReal.extraSprites[j].SetHighlight("Off", myAgent);
						}
					}
					else
					{
						this.SetHighlight("Off", myAgent);
					}
				}
				invInterface.HideCursorText();
				// curShader for this player is reset to Off only when it was Normal, which stops
				// LateUpdateObjectSprite from replaying the hover highlight; other looks such as
				// Burnt are left in place.
				if (!flag && this.curShader[myAgent.isPlayer - 1] == "Normal")
				{
					this.curShader[myAgent.isPlayer - 1] = "Off";
					return;
				}
			}
			else if (this.isItem && invInterface.cursorTextString.text.Contains(this.item.invItem.invItemRealName))
			{
				// Items keep their highlight when any local player's closest item is this
				// GameObject.
				bool flag2 = false;
				for (int k = 0; k < this.gc.playerAgentList.Count; k++)
				{
					if (this.gc.playerAgentList[k].localPlayer && this.gc.playerAgentList[k].interactionHelper.closestItem == this.go)
					{
						flag2 = true;
					}
				}
				if (!flag2)
				{
					this.SetHighlight("Off", myAgent);
				}
				invInterface.HideCursorText();
				if (!flag2 && this.curShader[myAgent.isPlayer - 1] == "Normal")
				{
					this.curShader[myAgent.isPlayer - 1] = "Off";
				}
			}
		}
	}

	public void OnMouseExit()
	{
		if (!this.gc.mainGUI.openedQuestSheet && !this.gc.menuGUI.onMenu && !this.hasObjectMouseBox)
		{
			this.MouseOrTargetExit(this.gc.playerAgent);
		}
	}

	/// <summary>
	/// Entry point for the main player; it is skipped while the quest sheet or a menu is open.
	/// </summary>
	public void MouseOverAgent()
	{
		if (!this.gc.mainGUI.openedQuestSheet && !this.gc.menuGUI.onMenu)
		{
			this.MouseOverAgent(this.gc.playerAgent);
		}
	}

	/// <summary>
	/// Agent hover. With an agent given, its GUIs are used and its player flag is set; with none,
	/// the keyboard player stands in for the targetOver index and for relationships. Player agents
	/// are labelled even when invisible, non-player agents only when neither invisible nor hidden
	/// from rogue vision.
	/// </summary>
	public void MouseOverAgent(Agent myAgent)
	{
		if (this.gc.loadComplete)
		{
			MainGUI mainGUI = this.mainGUI;
			WorldSpaceGUI worldSpaceGUI = this.worldSpaceGUI;
			InvInterface invInterface = this.invInterface;
			if (myAgent != null)
			{
				mainGUI = myAgent.mainGUI;
				worldSpaceGUI = myAgent.worldSpaceGUI;
				invInterface = myAgent.mainGUI.invInterface;
				if (myAgent.isPlayer == 1)
				{
					this.player1Highlight = true;
				}
				else if (myAgent.isPlayer == 2)
				{
					this.player2Highlight = true;
				}
				else if (myAgent.isPlayer == 3)
				{
					this.player3Highlight = true;
				}
				else if (myAgent.isPlayer == 4)
				{
					this.player4Highlight = true;
				}
			}
			else
			{
				myAgent = this.gc.playerControl.keyboardPlayer;
			}
			if (UnityEngine.Cursor.visible || this.targetOver[myAgent.isPlayer - 1])
			{
				if (!this.gc.cinematic && myAgent != null && !this.gc.levelFeelingsScript.giantBombsExploded)
				{
					this.CursorHighlight(mainGUI, true);
					bool flag = false;
					if (myAgent.controllerType == "Keyboard" && (mainGUI.overInterface || worldSpaceGUI.overInterface || mainGUI.overNonClickableGUI))
					{
						flag = true;
					}
					if (!flag && this.playFieldObject.mouseable && ((!this.agent.invisible && !this.agent.rogueVisionInvisible) || this.agent.isPlayer != 0))
					{
						// Label choice for player agents: multiplayer shows the unique player id,
						// single-player shows a generic marker, and coop or four-player show the
						// numbered marker; in each case the real name follows on a second line in
						// parentheses.
						if (this.agent.isPlayer != 0)
						{
							if (!this.gc.multiplayerMode)
							{
								if (!this.gc.coopMode && !this.gc.fourPlayerMode)
								{
									invInterface.ShowCursorText(this.playerText, "\n(" + this.agent.agentRealName + ")", this.agent);
								}
								else if (this.agent.isPlayer == 1)
								{
									invInterface.ShowCursorText(this.player1Text, "\n(" + this.agent.agentRealName + ")", this.agent);
								}
								else if (this.agent.isPlayer == 2)
								{
									invInterface.ShowCursorText(this.player2Text, "\n(" + this.agent.agentRealName + ")", this.agent);
								}
								else if (this.agent.isPlayer == 3)
								{
									invInterface.ShowCursorText(this.player3Text, "\n(" + this.agent.agentRealName + ")", this.agent);
								}
								else if (this.agent.isPlayer == 4)
								{
									invInterface.ShowCursorText(this.player4Text, "\n(" + this.agent.agentRealName + ")", this.agent);
								}
							}
							else
							{
								invInterface.ShowCursorText(this.agent.playerUniqueID, "\n(" + this.agent.agentRealName + ")", this.agent);
							}
						}
						else if (!this.agent.dead)
						{
							// Living NPCs show their name, with the relationship string that
							// GetRel returns for the viewing agent on the next line; dead ones
							// show the name alone.
							invInterface.ShowCursorText(this.agent.agentRealName, "\n(" + this.agent.relationships.GetRel(myAgent) + ")", this.agent);
						}
						else
						{
							invInterface.ShowCursorText(this.agent.agentRealName, "", this.agent);
						}
						this.SetHighlight("Normal", myAgent);
					}
					else if (invInterface.cursorTextString.text.Contains(this.agent.agentRealName))
					{
						// The label is hidden only when it names this agent.
						invInterface.HideCursorText();
					}
				}
			}
		}
	}

	public void MouseExitAgent()
	{
		if (!this.gc.mainGUI.openedQuestSheet && !this.gc.menuGUI.onMenu)
		{
			this.MouseExitAgent(this.gc.playerAgent);
		}
	}

	/// <summary>
	/// Agent version of the exit handler: the highlight survives when a local player's interaction
	/// helper has this sprite as its closest object, no closest item, and the agent as its
	/// highlighted object. Player agents are matched in cursorTextString2 because MouseOverAgent
	/// passes a player's real name only in the second text, while NPC names are in the first.
	/// </summary>
	public void MouseExitAgent(Agent myAgent)
	{
		if (this.gc.loadComplete)
		{
			MainGUI mainGUI = this.mainGUI;
			InvInterface invInterface = this.invInterface;
			if (myAgent != null)
			{
				mainGUI = myAgent.mainGUI;
				invInterface = myAgent.mainGUI.invInterface;
				if (myAgent.isPlayer == 1)
				{
					this.player1Highlight = false;
				}
				else if (myAgent.isPlayer == 2)
				{
					this.player2Highlight = false;
				}
				else if (myAgent.isPlayer == 3)
				{
					this.player3Highlight = false;
				}
				else if (myAgent.isPlayer == 4)
				{
					this.player4Highlight = false;
				}
			}
			this.CursorHighlight(mainGUI, false);
			bool flag = false;
			if (this.agent != null)
			{
				for (int i = 0; i < this.gc.playerAgentList.Count; i++)
				{
					if (this.gc.playerAgentList[i].localPlayer && this.gc.playerAgentList[i].interactionHelper.closestObject == this.go && this.gc.playerAgentList[i].interactionHelper.closestItem == null && this.gc.playerAgentList[i].interactionHelper.highlightedObject == this.agent.go)
					{
						flag = true;
					}
				}
			}
			if (!flag)
			{
				this.SetHighlight("Off", myAgent);
			}
			if (invInterface != null && invInterface.cursorTextString != null)
			{
				if (this.agent.isPlayer != 0)
				{
					if (invInterface.cursorTextString2.text.Contains(this.agent.agentRealName))
					{
						invInterface.HideCursorText();
					}
				}
				else if (invInterface.cursorTextString.text.Contains(this.agent.agentRealName))
				{
					invInterface.HideCursorText();
				}
			}
			// myAgent is indexed here, so this needs a player agent whose isPlayer is from 1 to 4.
			if (!flag && this.curShader[myAgent.isPlayer - 1] == "Normal")
			{
				this.curShader[myAgent.isPlayer - 1] = "Off";
			}
		}
	}

	/// <summary>
	/// Broadcasts to each active player slot: player 1 always, player 2 in coop or four-player, and
	/// players 3 and 4 only in four-player.
	/// </summary>
	public void SetHighlight(string newhighlight)
	{
		this.SetHighlight(newhighlight, this.gc.playerAgent);
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.SetHighlight(newhighlight, this.gc.playerAgent2);
			if (this.gc.fourPlayerMode)
			{
				this.SetHighlight(newhighlight, this.gc.playerAgent3);
				this.SetHighlight(newhighlight, this.gc.playerAgent4);
			}
		}
	}

	/// <summary>
	/// Works in two phases. The first updates the player's flag: Off clears the flag and its
	/// curShader slot, or all four when no agent is given, unless a repeating flash is running; any
	/// other value sets the flag unless the PlayfieldObject disables highlighting. The second turns
	/// the request into curHighlight, bigHighlight and SetRenderer calls, for local players only.
	/// </summary>
	public void SetHighlight(string newhighlight, Agent myAgent)
	{
		if (newhighlight == "Off")
		{
			if (!this.flashingRepeatedly)
			{
				if (myAgent != null)
				{
					if (myAgent.isPlayer == 1)
					{
						this.player1Highlight = false;
						this.curShader[0] = "Off";
					}
					else if (myAgent.isPlayer == 2)
					{
						this.player2Highlight = false;
						this.curShader[1] = "Off";
					}
					else if (myAgent.isPlayer == 3)
					{
						this.player3Highlight = false;
						this.curShader[2] = "Off";
					}
					else if (myAgent.isPlayer == 4)
					{
						this.player4Highlight = false;
						this.curShader[3] = "Off";
					}
				}
				else
				{
					this.player1Highlight = false;
					this.player2Highlight = false;
					this.player3Highlight = false;
					this.player4Highlight = false;
					this.curShader[0] = "Off";
					this.curShader[1] = "Off";
					this.curShader[2] = "Off";
					this.curShader[3] = "Off";
				}
			}
		}
		else if (!this.playFieldObject.noHighlighting && myAgent != null)
		{
			if (myAgent.isPlayer == 1)
			{
				this.player1Highlight = true;
			}
			else if (myAgent.isPlayer == 2)
			{
				this.player2Highlight = true;
			}
			else if (myAgent.isPlayer == 3)
			{
				this.player3Highlight = true;
			}
			else if (myAgent.isPlayer == 4)
			{
				this.player4Highlight = true;
			}
		}
		if (!this.playFieldObject.noHighlighting)
		{
			// Items that cannot hit their owner, and any sprite in the middle of a flash, are
			// forced to Off in the second phase.
			if (this.isItem && !this.item.canHitOwner)
			{
				newhighlight = "Off";
			}
			if (this.flashTime > 0f)
			{
				newhighlight = "Off";
			}
			// NPCs have isPlayer 0, which gives index -1, and remote players are not local, so
			// neither reaches the per-player state.
			if (myAgent != null && myAgent.isPlayer - 1 >= 0 && myAgent.localPlayer)
			{
				// Target and BigHighlightOff are remembered as the player's big highlight, which
				// comes back when the normal highlight goes away.
				if (newhighlight == "Target" || newhighlight == "BigHighlightOff")
				{
					this.bigHighlight[myAgent.isPlayer - 1] = newhighlight;
				}
				if (newhighlight == "Normal")
				{
					this.SetRenderer("Normal", myAgent.isPlayer - 1);
					this.curHighlight[myAgent.isPlayer - 1] = "Normal";
				}
				else if (newhighlight == "Off" && this.curHighlight[myAgent.isPlayer - 1] != "Off")
				{
					// Example: with bigHighlight[1] at Target and curHighlight[1] at Normal, Off
					// for player 2 sets curHighlight[1] to Off and swaps the request to Target.
					// That sets useWithItem2[1] and, since curHighlight is now Off, renders
					// UseWithItem2 for slot 1 and returns.
					if (this.bigHighlight[myAgent.isPlayer - 1] == "BigHighlightOff")
					{
						this.SetRenderer("Off", myAgent.isPlayer - 1);
						this.curHighlight[myAgent.isPlayer - 1] = "Off";
					}
					else
					{
						this.curHighlight[myAgent.isPlayer - 1] = "Off";
						newhighlight = this.bigHighlight[myAgent.isPlayer - 1];
					}
				}
				if (newhighlight == "Target")
				{
					this.useWithItem2[myAgent.isPlayer - 1] = true;
				}
				// Target only draws at once when no normal highlight is showing; with a normal
				// highlight it only sets useWithItem2 for LateUpdateObjectSprite.
				if (newhighlight == "Target" && this.curHighlight[myAgent.isPlayer - 1] == "Off")
				{
					this.SetRenderer("UseWithItem2", myAgent.isPlayer - 1);
					this.curHighlight[myAgent.isPlayer - 1] = "Off";
					return;
				}
				if (newhighlight == "BigHighlightOff" && this.curHighlight[myAgent.isPlayer - 1] == "Off")
				{
					this.SetRenderer("Off", myAgent.isPlayer - 1);
					this.curHighlight[myAgent.isPlayer - 1] = "Off";
				}
			}
		}
	}

	/// <summary>
	/// Lights up agent body part i: its overlay renderer follows the visibility of the base part
	/// and gets that part's light-up material. The overlay frame is copied from the base part only
	/// while spriteRendererDirty is set, and never for the excluded indices.
	/// </summary>
	public void SetAgentHighlight(int i, int agentNum)
	{
		Renderer renderer = this.agentHitbox.agentSpriteRendererListH[i];
		if (this.agentHitbox.agentSpriteRendererList[i].enabled)
		{
			renderer.enabled = true;
			if (i != 6 && i != 7 && i != 10 && i != 11 && i != 18 && i != 19 && i != 20 && i != 21 && this.spriteRendererDirty)
			{
				this.agentHitbox.agentSpriteListH[i].SetSprite(this.agentHitbox.agentSpriteList[i].spriteId);
			}
			renderer.sharedMaterial = this.agentHitbox.lightUpMaterials[i];
		}
		else
		{
			renderer.enabled = false;
		}
		// The layer is 0 outside split screen. In split screen it is 1, 2, 8 or 9 when only the
		// flag of player 1, 2, 3 or 4 is set, and 0 when several flags or none are set.
		if (this.agent.agentSpriteTransform.localScale.x > 1f)
		{
			if (!this.gc.splitScreen)
			{
				this.agentHitbox.agentSpriteGoListH[i].layer = 0;
				return;
			}
			if (this.player1Highlight && !this.player2Highlight && !this.player3Highlight && !this.player4Highlight)
			{
				this.agentHitbox.agentSpriteGoListH[i].layer = 1;
				return;
			}
			if (!this.player1Highlight && this.player2Highlight && !this.player3Highlight && !this.player4Highlight)
			{
				this.agentHitbox.agentSpriteGoListH[i].layer = 2;
				return;
			}
			if (!this.player1Highlight && !this.player2Highlight && this.player3Highlight && !this.player4Highlight)
			{
				this.agentHitbox.agentSpriteGoListH[i].layer = 8;
				return;
			}
			if (!this.player1Highlight && !this.player2Highlight && !this.player3Highlight && this.player4Highlight)
			{
				this.agentHitbox.agentSpriteGoListH[i].layer = 9;
				return;
			}
			this.agentHitbox.agentSpriteGoListH[i].layer = 0;
			return;
		}
		else
		{
			if (!this.gc.splitScreen)
			{
				this.agentHitbox.agentSpriteGoListH[i].layer = 0;
				return;
			}
			if (this.player1Highlight && !this.player2Highlight && !this.player3Highlight && !this.player4Highlight)
			{
				this.agentHitbox.agentSpriteGoListH[i].layer = 1;
				return;
			}
			if (!this.player1Highlight && this.player2Highlight && !this.player3Highlight && !this.player4Highlight)
			{
				this.agentHitbox.agentSpriteGoListH[i].layer = 2;
				return;
			}
			if (!this.player1Highlight && !this.player2Highlight && this.player3Highlight && !this.player4Highlight)
			{
				this.agentHitbox.agentSpriteGoListH[i].layer = 8;
				return;
			}
			if (!this.player1Highlight && !this.player2Highlight && !this.player3Highlight && this.player4Highlight)
			{
				this.agentHitbox.agentSpriteGoListH[i].layer = 9;
				return;
			}
			this.agentHitbox.agentSpriteGoListH[i].layer = 0;
			return;
		}
	}

	/// <summary>
	/// Prepares the overlay for objects and items: the same frame as the main sprite, the light-up
	/// material of its kind, a matching transform and the same renderer visibility. Callers set
	/// sprH.color after this returns.
	/// </summary>
	public void SetObjectHighlight(int agentNum)
	{
		// Clients that have not fully loaded go through the Clear frame before the main sprite's
		// frame.
		if (!this.gc.serverPlayer && !this.gc.loadCompleteReally)
		{
			this.sprH.SetSprite(this.spr.GetSpriteIdByName("Clear"));
		}
		this.sprH.SetSprite(this.spr.spriteId);
		if (this.isItem)
		{
			this.objectRendererH.sharedMaterial = this.itemLightUp;
		}
		else
		{
			this.objectRendererH.sharedMaterial = this.objectLightUp;
		}
		if (this.extraSprite)
		{
			// The overlay is offset by -0.00001 on z so it does not share the main sprite's exact
			// depth; extra sprites copy world position and rotation, others copy local ones.
			this.sprTrH.position = new Vector3(this.sprTr.position.x, this.sprTr.position.y, this.sprTr.position.z - 0.00001f);
			this.sprTrH.rotation = this.sprTr.rotation;
			this.sprTrH.localScale = this.sprTr.localScale;
			this.sprH.scale = this.spr.scale;
		}
		else
		{
			this.sprTrH.localPosition = new Vector3(this.sprTr.localPosition.x, this.sprTr.localPosition.y, this.sprTr.localPosition.z - 0.00001f);
			this.sprTrH.localRotation = this.sprTr.localRotation;
			this.sprTrH.localScale = this.sprTr.localScale;
			this.sprH.scale = this.spr.scale;
		}
		// The overlay renderer mirrors the main renderer, so a hidden sprite gets a hidden
		// overlay.
		if (this.objectRenderer.enabled)
		{
			this.objectRendererH.enabled = true;
		}
		else
		{
			this.objectRendererH.enabled = false;
		}
		if (this.sprGoH != null)
		{
			// An inactive main sprite gets a transparent overlay.
			if (!this.sprGo.activeSelf)
			{
				this.sprH.color = ObjectSprite.clearColor;
			}
			// Layer 0 outside split screen; in split screen, layer 1, 2, 8 or 9 when only the flag
			// of player 1, 2, 3 or 4 is set, and layer 0 when several flags or none are set.
			if (!this.gc.splitScreen)
			{
				this.sprGoH.layer = 0;
				return;
			}
			if (this.player1Highlight && !this.player2Highlight && !this.player3Highlight && !this.player4Highlight)
			{
				this.sprGoH.layer = 1;
				return;
			}
			if (!this.player1Highlight && this.player2Highlight && !this.player3Highlight && !this.player4Highlight)
			{
				this.sprGoH.layer = 2;
				return;
			}
			if (!this.player1Highlight && !this.player2Highlight && this.player3Highlight && !this.player4Highlight)
			{
				this.sprGoH.layer = 8;
				return;
			}
			if (!this.player1Highlight && !this.player2Highlight && !this.player3Highlight && this.player4Highlight)
			{
				this.sprGoH.layer = 9;
				return;
			}
			this.sprGoH.layer = 0;
		}
	}

	/// <summary>
	/// Returns an agent to its plain look. The quick path, taken once the first full pass is done,
	/// the load is fully complete and colors are not dirty, only hides the overlays and restores
	/// the off materials. Otherwise every body part, and the melee and gun sprites, are recolored
	/// from the agent's state first.
	/// </summary>
	public void SetAgentOff(int agentNum)
	{
		List<Renderer> agentSpriteRendererListH = this.agentHitbox.agentSpriteRendererListH;
		if (!this.agentColorDirty && this.gc.loadCompleteReally && this.didSetRendererOffInitial)
		{
			for (int i = 0; i < agentSpriteRendererListH.Count; i++)
			{
				agentSpriteRendererListH[i].enabled = false;
				this.agentHitbox.agentSpriteRendererList[i].sharedMaterial = this.agentHitbox.offMaterials[i];
			}
			this.curShader[agentNum] = "Off";
			return;
		}
		// Within the 0.1 second window opened by AgentColorDirtyInitial the dirty flag survives,
		// so the next call does the full pass again.
		if (!this.agentColorDirtyInitial)
		{
			this.agentColorDirty = false;
		}
		tk2dSprite tk2dSprite = null;
		// This local is set from agent.hologram and selects the hologram color; agent.ghost is
		// checked first and wins.
		bool ghost = false;
		if (this.agent.hologram)
		{
			ghost = true;
		}
		List<tk2dSprite> agentSpriteList = this.agentHitbox.agentSpriteList;
		for (int j = 0; j < agentSpriteList.Count; j++)
		{
			tk2dSprite = agentSpriteList[j];
			if (this.agent.ghost)
			{
				tk2dSprite.color = ObjectSprite.ghostColor;
			}
			else if (ghost)
			{
				tk2dSprite.color = ObjectSprite.hologramColor;
			}
			else
			{
				// Parts are colored by GameObject name; a new-style head makes Head and Eyes take
				// AgentHitbox.skinClear, and names not listed get gc.normalColor.
				switch (tk2dSprite.name)
				{
				case "Head":
					if (this.agent.usesNewHead)
					{
						tk2dSprite.color = AgentHitbox.skinClear;
					}
					else
					{
						tk2dSprite.color = this.agentHitbox.skinColor;
					}
					break;
				case "Arm1":
					// While the gun renderer is shown, Arm1 parts with an index up to 11 keep the
					// skin color with alpha 0, unless the agent is in a mech, whose arms get
					// skinMech.
					if (this.agent.gun.meshRenderer.enabled && j <= 11 && !this.agent.mechEmpty && !this.agent.mechFilled)
					{
						tk2dSprite.color = new Color32(this.agentHitbox.skinColor.r, this.agentHitbox.skinColor.g, this.agentHitbox.skinColor.b, 0);
					}
					else if (this.agent.mechEmpty || this.agent.mechFilled)
					{
						tk2dSprite.color = AgentHitbox.skinMech;
					}
					else
					{
						tk2dSprite.color = this.agentHitbox.skinColor;
					}
					break;
				case "Arm2":
					// Arm2 turns white for a special-ability arm or an empty mech; otherwise the
					// same gun, mech and skin rules as Arm1 apply.
					if (this.agent.hasSpecialAbilityArm2 || this.agent.mechEmpty)
					{
						tk2dSprite.color = Color.white;
					}
					else if (this.agent.gun.meshRenderer.enabled && j <= 11)
					{
						tk2dSprite.color = new Color32(this.agentHitbox.skinColor.r, this.agentHitbox.skinColor.g, this.agentHitbox.skinColor.b, 0);
					}
					else if (this.agent.mechEmpty || this.agent.mechFilled)
					{
						tk2dSprite.color = AgentHitbox.skinMech;
					}
					else
					{
						tk2dSprite.color = this.agentHitbox.skinColor;
					}
					break;
				case "Hair":
					tk2dSprite.color = this.agentHitbox.hairColor;
					// Zombified agents take the skin color on their hair when they were originally
					// a Gorilla, or when the GorillaTown challenge is on outside HomeBase and the
					// agent is not a player.
					if (this.agent.zombified && ((this.agent.agentOriginalName == "Gorilla") || (this.gc.challenges.Contains("GorillaTown") && this.gc.levelType != "HomeBase" && this.agent.isPlayer == 0)))
					{
						tk2dSprite.color = this.agentHitbox.skinColor;
					}
					break;
				case "FacialHair":
					tk2dSprite.color = this.agentHitbox.facialHairColor;
					break;
				case "Body":
					if (this.agent.shirtless)
					{
						tk2dSprite.color = this.agentHitbox.skinColor;
					}
					else
					{
						tk2dSprite.color = this.agentHitbox.bodyColor;
					}
					break;
				case "Leg1":
				case "Leg2":
					if (this.agent.pantsless)
					{
						tk2dSprite.color = this.agentHitbox.skinColor;
					}
					else
					{
						tk2dSprite.color = this.agentHitbox.legsColor;
					}
					break;
				case "Footwear1":
				case "Footwear2":
					tk2dSprite.color = this.agentHitbox.footwearColor;
					break;
				case "Eyes":
					if (this.agent.usesNewHead)
					{
						tk2dSprite.color = AgentHitbox.skinClear;
					}
					else
					{
						tk2dSprite.color = this.agentHitbox.eyesColor;
					}
					break;
				default:
					tk2dSprite.color = this.playFieldObject.gc.normalColor;
					break;
				}
			}
			agentSpriteRendererListH[j].enabled = false;
			this.agentHitbox.agentSpriteRendererList[j].sharedMaterial = this.agentHitbox.offMaterials[j];
			this.curShader[agentNum] = "Off";
			// Body alpha is 0.5 by default, 0.8 for ghosts and holograms, 0 for an invisible NPC
			// with no employer that is not mind controlled, and 0 for a ghost's new-style Head and
			// Eyes. Arm parts keep their alpha while the gun is shown. Example: an invisible
			// player stays at 0.5, while an invisible lone NPC goes to 0.
			if (this.agent.invisible || this.agent.rogueVisionInvisible || this.agent.ghost || this.agent.hologram)
			{
				float num = 0.5f;
				if (this.agent.ghost || this.agent.hologram)
				{
					num = 0.8f;
				}
				if ((this.agent.invisible || this.agent.rogueVisionInvisible) && this.agent.isPlayer == 0 && !this.agent.hasEmployer && !this.agent.oma.mindControlled)
				{
					num = 0f;
				}
				if (this.agent.ghost && this.agent.usesNewHead && (tk2dSprite.name == "Head" || tk2dSprite.name == "Eyes"))
				{
					num = 0f;
				}
				if ((tk2dSprite.name != "Arm1" && tk2dSprite.name != "Arm2") || !this.agent.gun.meshRenderer.enabled)
				{
					tk2dSprite.color = new Color(tk2dSprite.color.r, tk2dSprite.color.g, tk2dSprite.color.b, num);
				}
			}
		}
		// Held melee and gun sprites follow the same order: ghost, then hologram, then mech, then
		// skin color with white weapons.
		if (this.agent.ghost)
		{
			this.agent.melee.arm1Sprite.color = ObjectSprite.ghostColor;
			this.agent.melee.arm2Sprite.color = ObjectSprite.ghostColor;
			this.agent.melee.meleeSprite.color = ObjectSprite.ghostColor;
			this.agent.gun.arm1Sprite.color = ObjectSprite.ghostColor;
			this.agent.gun.arm2Sprite.color = ObjectSprite.ghostColor;
			this.agent.gun.gunSprite.color = ObjectSprite.ghostColor;
		}
		else if (this.agent.hologram)
		{
			this.agent.melee.arm1Sprite.color = ObjectSprite.hologramColor;
			this.agent.melee.arm2Sprite.color = ObjectSprite.hologramColor;
			this.agent.melee.meleeSprite.color = ObjectSprite.hologramColor;
			this.agent.gun.arm1Sprite.color = ObjectSprite.hologramColor;
			this.agent.gun.arm2Sprite.color = ObjectSprite.hologramColor;
			this.agent.gun.gunSprite.color = ObjectSprite.hologramColor;
		}
		else if (this.agent.mechFilled || this.agent.mechEmpty)
		{
			this.agent.melee.arm1Sprite.color = AgentHitbox.skinMech;
			this.agent.melee.arm2Sprite.color = AgentHitbox.skinMech;
			this.agent.melee.meleeSprite.color = Color.white;
			this.agent.gun.arm1Sprite.color = AgentHitbox.skinMech;
			this.agent.gun.arm2Sprite.color = Color.white;
			this.agent.gun.gunSprite.color = Color.white;
		}
		else
		{
			this.agent.melee.arm1Sprite.color = this.agentHitbox.skinColor;
			this.agent.melee.arm2Sprite.color = this.agentHitbox.skinColor;
			this.agent.melee.meleeSprite.color = Color.white;
			this.agent.gun.arm1Sprite.color = this.agentHitbox.skinColor;
			this.agent.gun.arm2Sprite.color = this.agentHitbox.skinColor;
			this.agent.gun.gunSprite.color = Color.white;
		}
		this.agent.melee.arm1SpriteRenderer.sharedMaterial = this.agent.melee.arm1Off;
		this.agent.melee.arm2SpriteRenderer.sharedMaterial = this.agent.melee.arm2Off;
		this.agent.melee.meleeSpriteRenderer.sharedMaterial = this.agent.melee.meleeOff;
		this.agent.gun.arm1SpriteRenderer.sharedMaterial = this.agent.gun.arm1Off;
		this.agent.gun.arm2SpriteRenderer.sharedMaterial = this.agent.gun.arm2Off;
		this.agent.gun.gunSpriteRenderer.sharedMaterial = this.agent.gun.gunOff;
		// Weapon alpha uses 0.3 instead of 0.8 for ghosts and holograms; the other cases match the
		// body rules.
		if (this.agent.invisible || this.agent.rogueVisionInvisible || this.agent.ghost || this.agent.hologram)
		{
			float num2 = 0.5f;
			if (this.agent.ghost || this.agent.hologram)
			{
				num2 = 0.3f;
			}
			if ((this.agent.invisible || this.agent.rogueVisionInvisible) && this.agent.isPlayer == 0 && !this.agent.hasEmployer && !this.agent.oma.mindControlled)
			{
				num2 = 0f;
			}
			this.agent.melee.arm1Sprite.color = new Color(this.agent.melee.arm1Sprite.color.r, this.agent.melee.arm1Sprite.color.g, this.agent.melee.arm1Sprite.color.b, num2);
			this.agent.melee.arm2Sprite.color = new Color(this.agent.melee.arm2Sprite.color.r, this.agent.melee.arm2Sprite.color.g, this.agent.melee.arm2Sprite.color.b, num2);
			this.agent.melee.meleeSprite.color = new Color(this.agent.melee.meleeSprite.color.r, this.agent.melee.meleeSprite.color.g, this.agent.melee.meleeSprite.color.b, num2);
			this.agent.gun.arm1Sprite.color = new Color(this.agent.gun.arm1Sprite.color.r, this.agent.gun.arm1Sprite.color.g, this.agent.gun.arm1Sprite.color.b, num2);
			this.agent.gun.arm2Sprite.color = new Color(this.agent.gun.arm2Sprite.color.r, this.agent.gun.arm2Sprite.color.g, this.agent.gun.arm2Sprite.color.b, num2);
			this.agent.gun.gunSprite.color = new Color(this.agent.gun.gunSprite.color.r, this.agent.gun.gunSprite.color.g, this.agent.gun.gunSprite.color.b, num2);
		}
		// The quick path opens only once the head sprite's color has moved away from
		// AgentHitbox.initialColor.
		if (!this.didSetRendererOffInitial && this.agentHitbox.head.color != AgentHitbox.initialColor)
		{
			this.didSetRendererOffInitial = true;
		}
	}

	/// <summary>
	/// Same slot broadcast as SetHighlight(string): slot 0 always, slot 1 in coop or four-player,
	/// and slots 2 and 3 only in four-player.
	/// </summary>
	public void SetRenderer(string renderType)
	{
		this.SetRenderer(renderType, 0);
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.SetRenderer(renderType, 1);
			if (this.gc.fourPlayerMode)
			{
				this.SetRenderer(renderType, 2);
				this.SetRenderer(renderType, 3);
			}
		}
	}

	/// <summary>
	/// Applies one look to one player slot. Flash is handled before the flashTime check, and every
	/// other look only while flashTime is at most 0, so a running flash blocks even Off.
	/// mySpriteColor caches the last color category, so colors are only written when the category
	/// changes or mustRefreshColor is set; in the agent loops the local flag makes every later part
	/// follow once the first part is recolored.
	/// </summary>
	public void SetRenderer(string renderType, int agentNum)
	{
		if (renderType == "Flash")
		{
			if (this.isAgent)
			{
				List<tk2dSprite> agentSpriteList = this.agentHitbox.agentSpriteList;
				List<tk2dSprite> agentSpriteListH = this.agentHitbox.agentSpriteListH;
				bool flag = false;
				for (int i = 0; i < agentSpriteList.Count; i++)
				{
					if (this.flashType == "GhostBlaster")
					{
						bool flag2 = true;
						// With a new-style head, body part indices 3, 4, 15 and 16 get no overlay.
						if (this.agent.usesNewHead && (i == 3 || i == 4 || i == 15 || i == 16))
						{
							flag2 = false;
						}
						if (flag2)
						{
							this.SetAgentHighlight(i, agentNum);
							if (this.mySpriteColor != spriteColor.RedHighlight || flag || this.mustRefreshColor)
							{
								agentSpriteListH[i].color = ObjectSprite.redHighlightColor;
								this.mySpriteColor = spriteColor.RedHighlight;
								flag = true;
							}
						}
					}
					else
					{
						bool flag3 = true;
						if (this.agent.usesNewHead && (i == 3 || i == 4 || i == 15 || i == 16))
						{
							flag3 = false;
						}
						if (flag3)
						{
							this.SetAgentHighlight(i, agentNum);
							if (this.mySpriteColor != spriteColor.Flash || flag || this.mustRefreshColor)
							{
								agentSpriteListH[i].color = this.playFieldObject.gc.flashColor;
								this.mySpriteColor = spriteColor.Flash;
								flag = true;
							}
						}
					}
				}
				this.spriteRendererDirty = false;
				this.curShader[agentNum] = "Flash";
			}
			else
			{
				// GhostBlaster flashes use the red highlight color; other flashes use
				// gc.flashColor.
				if (this.flashType == "GhostBlaster")
				{
					this.SetObjectHighlight(agentNum);
					if (this.mySpriteColor != spriteColor.RedHighlight || this.mustRefreshColor)
					{
						this.sprH.color = ObjectSprite.redHighlightColor;
						this.mySpriteColor = spriteColor.RedHighlight;
					}
				}
				else
				{
					this.SetObjectHighlight(agentNum);
					this.sprH.color = this.playFieldObject.gc.flashColor;
					if (this.mySpriteColor != spriteColor.Flash || this.mustRefreshColor)
					{
						this.sprH.color = this.playFieldObject.gc.flashColor;
						this.mySpriteColor = spriteColor.Flash;
					}
				}
				// After an object flash all four player flags are set, which leaves the overlay on
				// layer 0 at the next SetObjectHighlight in split screen.
				this.player1Highlight = true;
				this.player2Highlight = true;
				this.player3Highlight = true;
				this.player4Highlight = true;
			}
		}
		if (this.flashTime <= 0f)
		{
			switch (renderType)
			{
			// Agents go through SetAgentOff; objects and items set their slot to Off and make the
			// overlay transparent.
			case "Off":
				if (this.isAgent)
				{
					this.SetAgentOff(agentNum);
					return;
				}
				if (this.isItem)
				{
					this.curShader[agentNum] = "Off";
					if (this.mySpriteColor != spriteColor.None || this.mustRefreshColor)
					{
						this.sprH.color = ObjectSprite.clearColor;
						this.mySpriteColor = spriteColor.None;
					}
					return;
				}
				this.curShader[agentNum] = "Off";
				if (this.mySpriteColor != spriteColor.None || this.mustRefreshColor)
				{
					this.sprH.color = ObjectSprite.clearColor;
					this.mySpriteColor = spriteColor.None;
				}
				return;
			case "Normal":
				// Normal makes the given slot's player the only flagged one, so in split screen
				// the overlay goes to the matching layer 1, 2, 8 or 9.
				if (agentNum == 0)
				{
					this.player1Highlight = true;
					this.player2Highlight = false;
					this.player3Highlight = false;
					this.player4Highlight = false;
				}
				else if (agentNum == 1)
				{
					this.player1Highlight = false;
					this.player2Highlight = true;
					this.player3Highlight = false;
					this.player4Highlight = false;
				}
				else if (agentNum == 2)
				{
					this.player1Highlight = false;
					this.player2Highlight = false;
					this.player3Highlight = true;
					this.player4Highlight = false;
				}
				else if (agentNum == 3)
				{
					this.player1Highlight = false;
					this.player2Highlight = false;
					this.player3Highlight = false;
					this.player4Highlight = true;
				}
				if (this.isAgent)
				{
					bool flag4 = false;
					List<tk2dSprite> agentSpriteList2 = this.agentHitbox.agentSpriteList;
					List<tk2dSprite> agentSpriteListH2 = this.agentHitbox.agentSpriteListH;
					for (int j = 0; j < agentSpriteList2.Count; j++)
					{
						bool flag5 = true;
						if (this.agent.usesNewHead && (j == 3 || j == 4 || j == 15 || j == 16))
						{
							flag5 = false;
						}
						if (flag5)
						{
							this.SetAgentHighlight(j, agentNum);
							if (this.mySpriteColor != spriteColor.Highlight || flag4 || this.mustRefreshColor)
							{
								agentSpriteListH2[j].color = ObjectSprite.highlightColor;
								this.mySpriteColor = spriteColor.Highlight;
								flag4 = true;
							}
						}
					}
					this.spriteRendererDirty = false;
					this.curShader[agentNum] = "Normal";
					return;
				}
				this.SetObjectHighlight(agentNum);
				if (this.mySpriteColor != spriteColor.Highlight || this.mustRefreshColor)
				{
					this.sprH.color = ObjectSprite.highlightColor;
					this.mySpriteColor = spriteColor.Highlight;
				}
				this.curShader[agentNum] = "Normal";
				return;
			case "Burnt":
				if (this.isAgent)
				{
					// Agents only recolor when agentColorDirty is set and they are not hidden from
					// rogue vision, and the flag is cleared so this runs once;
					// LateUpdateObjectSprite sets it before asking for Burnt or Frozen.
					if (!this.agentColorDirty || this.agent.rogueVisionInvisible)
					{
						return;
					}
					this.agentColorDirty = false;
					List<tk2dSprite> agentSpriteList3 = this.agentHitbox.agentSpriteList;
					for (int k = 0; k < agentSpriteList3.Count; k++)
					{
						// Indices 3 and 15 skip the burnt color: without a new-style head they
						// turn yellow when zombified, red for a shape shifter, and gc.normalColor
						// otherwise.
						if (k == 3 || k == 15)
						{
							if (!this.agent.usesNewHead)
							{
								if (this.agent.zombified)
								{
									agentSpriteList3[k].color = Color.yellow;
								}
								else if (this.agent.shapeShifter)
								{
									agentSpriteList3[k].color = Color.red;
								}
								else
								{
									agentSpriteList3[k].color = this.playFieldObject.gc.normalColor;
								}
							}
						}
						else
						{
							agentSpriteList3[k].color = this.playFieldObject.gc.burntColor;
						}
						this.curShader[agentNum] = "Burnt";
					}
					return;
				}
				this.SetObjectHighlight(agentNum);
				this.sprH.color = this.playFieldObject.gc.burntColor;
				this.curShader[agentNum] = "Burnt";
				return;
			case "Frozen":
				if (this.isAgent)
				{
					if (!this.agentColorDirty || this.agent.rogueVisionInvisible)
					{
						return;
					}
					this.agentColorDirty = false;
					List<tk2dSprite> agentSpriteList4 = this.agentHitbox.agentSpriteList;
					for (int l = 0; l < agentSpriteList4.Count; l++)
					{
						agentSpriteList4[l].color = this.playFieldObject.gc.frozenColor;
						this.curShader[agentNum] = "Frozen";
					}
					return;
				}
				this.SetObjectHighlight(agentNum);
				this.sprH.color = this.playFieldObject.gc.frozenColor;
				this.curShader[agentNum] = "Frozen";
				return;
			// Runs at most once per LateUpdateObjectSprite cycle, however many slots ask, because
			// of flashedOrDangerousThisFrame. Agents toggle between their plain look and a red
			// overlay on every call.
			case "FlashRepeatedly":
				if (!this.flashedOrDangerousThisFrame)
				{
					if (this.isAgent)
					{
						if (!this.agent.rogueVisionInvisible)
						{
							bool flag6 = false;
							List<tk2dSprite> agentSpriteList5 = this.agentHitbox.agentSpriteList;
							List<tk2dSprite> agentSpriteListH3 = this.agentHitbox.agentSpriteListH;
							this.flashRepeatedlyOn = !this.flashRepeatedlyOn;
							for (int m = 0; m < agentSpriteList5.Count; m++)
							{
								if (this.flashRepeatedlyOn)
								{
									this.SetAgentOff(agentNum);
								}
								else
								{
									bool flag7 = true;
									if (this.agent.usesNewHead && (m == 3 || m == 4 || m == 15 || m == 16))
									{
										flag7 = false;
									}
									if (flag7)
									{
										this.SetAgentHighlight(m, agentNum);
										if (this.mySpriteColor != spriteColor.RedHighlight || flag6 || this.mustRefreshColor)
										{
											agentSpriteListH3[m].color = Color.red;
											this.mySpriteColor = spriteColor.RedHighlight;
											flag6 = true;
										}
									}
								}
							}
							this.spriteRendererDirty = false;
							this.curShader[agentNum] = "FlashRepeatedly";
							this.flashRepeatedlySequence++;
							if (this.flashRepeatedlySequence == 4)
							{
								this.flashRepeatedlySequence = 0;
							}
						}
					}
					else
					{
						// Objects run a four-step cycle on flashRepeatedlySequence. Starting off
						// at 0, the call at sequence 2 turns the red overlay on and the next call
						// at 0 turns it off, so the overlay is red for two calls and clear for
						// two.
						if (this.flashRepeatedlyOn && this.flashRepeatedlySequence == 0)
						{
							this.flashRepeatedlyOn = false;
							if (this.sprGoH != null)
							{
								this.sprH.color = ObjectSprite.clearColor;
							}
						}
						else if (this.flashRepeatedlySequence == 2)
						{
							this.flashRepeatedlyOn = true;
							this.SetObjectHighlight(agentNum);
							this.sprH.color = Color.red;
						}
						this.curShader[agentNum] = "FlashRepeatedly";
						this.flashRepeatedlySequence++;
						if (this.flashRepeatedlySequence == 4)
						{
							this.flashRepeatedlySequence = 0;
						}
					}
				}
				this.flashedOrDangerousThisFrame = true;
				return;
			case "Dangerous":
				if (!this.flashedOrDangerousThisFrame)
				{
					// Agents show a steady gc.flashColor overlay while dangerous.
					if (this.isAgent)
					{
						if (!this.agent.rogueVisionInvisible)
						{
							bool flag8 = false;
							List<tk2dSprite> agentSpriteList6 = this.agentHitbox.agentSpriteList;
							List<tk2dSprite> agentSpriteListH4 = this.agentHitbox.agentSpriteListH;
							for (int n = 0; n < agentSpriteList6.Count; n++)
							{
								bool flag9 = true;
								if (this.agent.usesNewHead && (n == 3 || n == 4 || n == 15 || n == 16))
								{
									flag9 = false;
								}
								if (flag9)
								{
									this.SetAgentHighlight(n, agentNum);
									if (this.mySpriteColor != spriteColor.Flash || flag8 || this.mustRefreshColor)
									{
										agentSpriteListH4[n].color = this.playFieldObject.gc.flashColor;
										this.mySpriteColor = spriteColor.Flash;
										flag8 = true;
									}
								}
								this.curShader[agentNum] = "Dangerous";
							}
							this.spriteRendererDirty = false;
						}
					}
					else
					{
						// Objects alternate every 0.5 seconds of scaled time: red while
						// dangerousOn is false and transparent while it is true. Example: at 0.016
						// seconds per call a phase lasts 32 calls, since 32 × 0.016 = 0.512 is the
						// first total to reach 0.5.
						if (this.dangerousOn)
						{
							this.dangerousTime += Time.deltaTime;
							if (this.dangerousTime >= 0.5f)
							{
								this.dangerousOn = false;
								this.dangerousTime = 0f;
							}
							if (this.sprGoH != null && (this.mySpriteColor != spriteColor.None || this.mustRefreshColor))
							{
								this.sprH.color = ObjectSprite.clearColor;
								this.mySpriteColor = spriteColor.None;
							}
						}
						else
						{
							this.dangerousTime += Time.deltaTime;
							if (this.dangerousTime >= 0.5f)
							{
								this.dangerousOn = true;
								this.dangerousTime = 0f;
							}
							this.SetObjectHighlight(agentNum);
							if (this.mySpriteColor != spriteColor.RedHighlight || this.mustRefreshColor)
							{
								this.sprH.color = Color.red;
								this.mySpriteColor = spriteColor.RedHighlight;
							}
						}
						this.curShader[agentNum] = "Dangerous";
					}
				}
				this.flashedOrDangerousThisFrame = true;
				return;
			// Pulsing highlight, shown only while no slot is Normal. Brightness climbs until it
			// passes 0.25 and then falls back to 0, moving by deltaTime divided by timeScale, so
			// the pulse follows real time and pauses when timeScale is 0. Alpha is 500 times
			// brightness, so 0.1 gives 50 and 0.25 gives 125.
			case "UseWithItem2":
				if (this.curShader[0] != "Normal" && this.curShader[1] != "Normal" && this.curShader[2] != "Normal" && this.curShader[3] != "Normal")
				{
					if (this.useWithItemBrightness[agentNum] <= 0f && !this.useWithItemBrightening[agentNum])
					{
						this.useWithItemBrightening[agentNum] = true;
					}
					else if (this.useWithItemBrightness[agentNum] > 0.25f && this.useWithItemBrightening[agentNum])
					{
						this.useWithItemBrightening[agentNum] = false;
					}
					if (this.useWithItemBrightening[agentNum] && Time.timeScale != 0f)
					{
						this.useWithItemBrightness[agentNum] += Time.deltaTime * (1f / Time.timeScale);
					}
					else if (Time.timeScale != 0f)
					{
						this.useWithItemBrightness[agentNum] -= Time.deltaTime * (1f / Time.timeScale);
					}
					if (this.useWithItemBrightness[agentNum] < 0f)
					{
						this.useWithItemBrightness[agentNum] = 0f;
					}
					if (this.isAgent)
					{
						// Agents pulse only while their brain is active or they are dead, and only
						// when not hidden from rogue vision; the color is rewritten on every call
						// because the alpha changes.
						if ((this.agent.brain.active || this.agent.dead) && !this.agent.rogueVisionInvisible)
						{
							List<tk2dSprite> agentSpriteList7 = this.agentHitbox.agentSpriteList;
							List<tk2dSprite> agentSpriteListH5 = this.agentHitbox.agentSpriteListH;
							for (int num3 = 0; num3 < agentSpriteList7.Count; num3++)
							{
								bool flag10 = true;
								if (this.agent.usesNewHead && (num3 == 3 || num3 == 4 || num3 == 15 || num3 == 16))
								{
									flag10 = false;
								}
								if (flag10)
								{
									this.SetAgentHighlight(num3, agentNum);
									tk2dSprite tk2dSprite = agentSpriteListH5[num3];
									this.curShader[agentNum] = "UseWithItem2";
									this.mySpriteColor = spriteColor.ItemHighlight;
									tk2dSprite.color = new Color32(ObjectSprite.highlightColor.r, ObjectSprite.highlightColor.g, ObjectSprite.highlightColor.b, (byte)(500f * this.useWithItemBrightness[agentNum]));
								}
							}
							this.spriteRendererDirty = false;
							return;
						}
					}
					else if (this.isObject)
					{
						// Items do not take this look; only objects and agents do.
						this.SetObjectHighlight(agentNum);
						this.mySpriteColor = spriteColor.ItemHighlight;
						this.sprH.color = new Color32(ObjectSprite.highlightColor.r, ObjectSprite.highlightColor.g, ObjectSprite.highlightColor.b, (byte)(500f * this.useWithItemBrightness[agentNum]));
						this.curShader[agentNum] = "UseWithItem2";
					}
				}
				return;
			// The same pulse at half speed for objects and items, about 0.5 seconds up and 0.5
			// seconds down in real time.
			case "UseWithItemB":
				if (!this.isObject && !this.isItem)
				{
					return;
				}
				this.curShader[agentNum] = "UseWithItemB";
				if (this.useWithItemBrightness[agentNum] <= 0f && !this.useWithItemBrightening[agentNum])
				{
					this.useWithItemBrightening[agentNum] = true;
				}
				else if (this.useWithItemBrightness[agentNum] > 0.25f && this.useWithItemBrightening[agentNum])
				{
					this.useWithItemBrightening[agentNum] = false;
				}
				if (this.useWithItemBrightening[agentNum] && Time.timeScale != 0f)
				{
					this.useWithItemBrightness[agentNum] += Time.deltaTime * (1f / Time.timeScale) / 2f;
				}
				else if (Time.timeScale != 0f)
				{
					this.useWithItemBrightness[agentNum] -= Time.deltaTime * (1f / Time.timeScale) / 2f;
				}
				if (this.useWithItemBrightness[agentNum] < 0f)
				{
					this.useWithItemBrightness[agentNum] = 0f;
				}
				this.SetObjectHighlight(agentNum);
				this.sprH.color = new Color32(ObjectSprite.highlightColor.r, ObjectSprite.highlightColor.g, ObjectSprite.highlightColor.b, (byte)(500f * this.useWithItemBrightness[agentNum]));
				this.mySpriteColor = spriteColor.ItemHighlight;
				return;
			// Objects only: a half-speed pulse in greenHighlightColor instead of highlightColor.
			case "UseWithItem":
				if (!this.isObject)
				{
					return;
				}
				this.curShader[agentNum] = "UseWithItem";
				if (this.useWithItemBrightness[agentNum] <= 0f && !this.useWithItemBrightening[agentNum])
				{
					this.useWithItemBrightening[agentNum] = true;
				}
				else if (this.useWithItemBrightness[agentNum] > 0.25f && this.useWithItemBrightening[agentNum])
				{
					this.useWithItemBrightening[agentNum] = false;
				}
				if (this.useWithItemBrightening[agentNum] && Time.timeScale != 0f)
				{
					this.useWithItemBrightness[agentNum] += Time.deltaTime * (1f / Time.timeScale) / 2f;
				}
				else if (Time.timeScale != 0f)
				{
					this.useWithItemBrightness[agentNum] -= Time.deltaTime * (1f / Time.timeScale) / 2f;
				}
				if (this.useWithItemBrightness[agentNum] < 0f)
				{
					this.useWithItemBrightness[agentNum] = 0f;
				}
				this.SetObjectHighlight(agentNum);
				this.sprH.color = new Color32(ObjectSprite.greenHighlightColor.r, ObjectSprite.greenHighlightColor.g, ObjectSprite.greenHighlightColor.b, (byte)(500f * this.useWithItemBrightness[agentNum]));
				this.mySpriteColor = spriteColor.ItemHighlight;
				return;
			}
		}
	}

	/// <summary>
	/// Slot 0 is always replayed; the other slots only when slot 0 is not Normal.
	/// </summary>
	public void RefreshRenderer()
	{
		this.RefreshRenderer(0);
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			if (this.curShader[0] != "Normal")
			{
				this.RefreshRenderer(1);
				if (this.gc.fourPlayerMode)
				{
					this.RefreshRenderer(2);
					this.RefreshRenderer(3);
				}
			}
		}
	}

	/// <summary>
	/// Replays the look stored in curShader for one slot, and objects wait until the load is
	/// complete. Normal also sets curHighlight back to Normal, and unknown values do nothing.
	/// </summary>
	public void RefreshRenderer(int agentNum)
	{
		bool flag = true;
		if (this.isObject && !this.gc.loadComplete)
		{
			flag = false;
		}
		if (!flag)
		{
			return;
		}
		switch (this.curShader[agentNum])
		{
		case "Off":
			this.SetRenderer("Off", agentNum);
			return;
		case "Normal":
			this.SetRenderer("Normal", agentNum);
			this.curHighlight[agentNum] = "Normal";
			return;
		case "Flash":
			this.SetRenderer("Flash", agentNum);
			return;
		case "FlashRepeatedly":
			this.SetRenderer("FlashRepeatedly", agentNum);
			return;
		case "Dangerous":
			this.SetRenderer("Dangerous", agentNum);
			return;
		case "UseWithItem2":
			this.SetRenderer("UseWithItem2", agentNum);
			return;
		case "UseWithItemB":
			this.SetRenderer("UseWithItemB", agentNum);
			return;
		case "UseWithItem":
			this.SetRenderer("UseWithItem", agentNum);
			return;
		case "Burnt":
			this.SetRenderer("Burnt", agentNum);
			return;
		case "Frozen":
			this.SetRenderer("Frozen", agentNum);
			return;
		}
	}

	public void Flash()
	{
		this.Flash("");
	}

	/// <summary>
	/// Starts a short flash unless the agent has just died or the PlayfieldObject is off camera:
	/// 0.075 seconds for agents and 0.05 for others, counted down in real time by
	/// LateUpdateObjectSprite. The flash type is stored first because SetRenderer reads it.
	/// </summary>
	public void Flash(string type)
	{
		bool flag = true;
		if (this.agent != null && this.agent.justDied)
		{
			flag = false;
		}
		if (flag && this.playFieldObject.onCamera)
		{
			this.flashType = type;
			this.SetRenderer("Flash");
			if (this.isAgent)
			{
				this.flashTime = 0.075f;
			}
			else
			{
				this.flashTime = 0.05f;
			}
			// The flash spreads to the other extra sprites of the ObjectReal; a sibling that
			// already holds the same flashTime is skipped, which ends the mutual calls once each
			// piece has flashed.
			if (this.objectReal != null && this.objectReal.extraSprites.Count > 0)
			{
				for (int i = 0; i < this.objectReal.extraSprites.Count; i++)
				{
					if (!(this.objectReal.extraSprites[i] == this) && this.objectReal.extraSprites[i].flashTime != this.flashTime)
					{
						this.objectReal.extraSprites[i].Flash(type);
					}
				}
			}
		}
	}

	/// <summary>
	/// Clicks in targeting mode: the keyboard player's target object, or else its target item, is
	/// asked to combine with this PlayfieldObject. A refusal plays CantDo, and preventClicks is set
	/// in both cases.
	/// </summary>
	public virtual void OnMouseDown()
	{
		if (this.gc.playerControl.keyboardPlayer != null)
		{
			MainGUI mainGUI = this.gc.playerControl.keyboardPlayer.mainGUI;
			if (mainGUI.showingTarget)
			{
				if (mainGUI.targetObject != null)
				{
					if (!mainGUI.targetObject.TargetObject(this.playFieldObject, "Combine"))
					{
						this.gc.audioHandler.Play(this.gc.playerControl.keyboardPlayer, "CantDo");
					}
					this.gc.playerControl.keyboardPlayer.mainGUI.preventClicks = true;
					return;
				}
				if (mainGUI.targetItem != null)
				{
					if (!mainGUI.targetItem.TargetObject(this.playFieldObject, "Combine"))
					{
						this.gc.audioHandler.Play(this.gc.playerControl.keyboardPlayer, "CantDo");
					}
					this.gc.playerControl.keyboardPlayer.mainGUI.preventClicks = true;
				}
			}
		}
	}

	/// <summary>
	/// Agent clicks reuse the same handling.
	/// </summary>
	public void MouseDownAgent()
	{
		this.OnMouseDown();
	}

	/// <summary>
	/// Per-cycle driver. An open menu or quest sheet first ends hover for the main player and then
	/// requests Off for all slots. In single-player one look is chosen by priority: running flash,
	/// repeating flash, danger, the three item pulses, replayed Normal, burnt, frozen, and finally
	/// the first Off.
	/// </summary>
	public void LateUpdateObjectSprite()
	{
		// Hover is only ended when some player flag is set, time is running and multiplayer mode
		// is off.
		if ((this.player1Highlight || this.player2Highlight || this.player3Highlight || this.player4Highlight) && Time.timeScale != 0f && !this.gc.multiplayerMode)
		{
			if (this.gc.menuGUI.onMenu)
			{
				this.MouseOrTargetExit(this.gc.playerAgent);
			}
			else if (this.gc.mainGUI.openedQuestSheet)
			{
				this.MouseOrTargetExit(this.gc.playerAgent);
			}
		}
		if (this.gc.menuGUI.onMenu || this.gc.mainGUI.openedQuestSheet)
		{
			this.SetRenderer("Off");
		}
		if (!this.gc.coopMode && !this.gc.fourPlayerMode)
		{
			// flashTime counts down in real time. Example: 0.075 at 0.016 seconds per call stays
			// in Flash for four calls and goes Off on the fifth, at -0.005.
			if (this.flashTime >= 0f && Time.timeScale > 0f)
			{
				this.flashTime -= Time.deltaTime * (1f / Time.timeScale);
				if (this.flashTime < 0f)
				{
					// When the flash ends, sprites without a normal highlight and agents go Off; a
					// frozen sprite is marked dirty so the Frozen look can be painted again later.
					if (this.curHighlight[0] != "Normal")
					{
						this.SetRenderer("Off");
						if (this.frozen)
						{
							this.agentColorDirty = true;
						}
					}
					else if (this.agent != null && (this.curHighlight[0] == "Normal" || this.agent.hasGettingBitByAgent))
					{
						this.SetRenderer("Off");
					}
				}
				else
				{
					this.SetRenderer("Flash");
				}
			}
			else if (this.flashingRepeatedly)
			{
				this.SetRenderer("FlashRepeatedly");
			}
			else if (this.dangerous)
			{
				this.SetRenderer("Dangerous");
			}
			else if (this.useWithItem2[0] && this.curShader[0] != "Normal")
			{
				this.SetRenderer("UseWithItem2", 0);
			}
			else if (this.useWithItemB[0] && this.curShader[0] != "Normal")
			{
				this.SetRenderer("UseWithItemB", 0);
			}
			else if (this.useWithItem[0] && this.curShader[0] != "Normal")
			{
				this.SetRenderer("UseWithItem", 0);
			}
			else if (this.curShader[0] == "Normal")
			{
				this.RefreshRenderer(0);
			}
			else if (this.burnt && this.curShader[0] != "Burnt")
			{
				// agentColorDirty is set first because SetRenderer only recolors a burnt or frozen
				// agent when it is set; comparing with curShader avoids repainting on every call.
				this.agentColorDirty = true;
				this.SetRenderer("Burnt");
			}
			else if (this.frozen && this.curShader[0] != "Frozen")
			{
				this.agentColorDirty = true;
				this.SetRenderer("Frozen");
			}
			else if (!this.didSetRendererOffInitial)
			{
				// Done once, so a sprite that never received any look still starts from Off.
				this.SetRenderer("Off");
				this.didSetRendererOffInitial = true;
			}
		}
		else if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			// Coop and four-player: flag records whether some look claimed this cycle, and only
			// when none did are burnt, frozen and the first Off considered. A running or finishing
			// flash does not set it.
			bool flag = false;
			if (this.flashTime >= 0f && Time.timeScale > 0f)
			{
				this.flashTime -= Time.deltaTime * (1f / Time.timeScale);
				if (this.flashTime < 0f)
				{
					this.SetRenderer("Off");
					if (this.frozen)
					{
						this.agentColorDirty = true;
					}
				}
				else
				{
					this.SetRenderer("Flash");
				}
			}
			else if (this.flashingRepeatedly)
			{
				this.SetRenderer("FlashRepeatedly");
				flag = true;
			}
			else if (this.dangerous)
			{
				this.SetRenderer("Dangerous");
				flag = true;
			}
			else if (!this.gc.fourPlayerMode)
			{
				// Two-player pulses set the player flags to match the slots being drawn, so the
				// split-screen layer choice follows. Example: useWithItem2 at true and false, with
				// neither slot Normal, flags player 1 only and draws slot 0, which gives layer 1
				// in split screen.
				if (this.useWithItem2[0] && !this.useWithItem2[1] && this.curShader[0] != "Normal" && this.curShader[1] != "Normal")
				{
					this.player1Highlight = true;
					this.player2Highlight = false;
					this.SetRenderer("UseWithItem2", 0);
					flag = true;
				}
				else if (!this.useWithItem2[0] && this.useWithItem2[1] && this.curShader[0] != "Normal" && this.curShader[1] != "Normal")
				{
					this.player1Highlight = false;
					this.player2Highlight = true;
					this.SetRenderer("UseWithItem2", 1);
					flag = true;
				}
				else if (this.useWithItem2[0] && this.useWithItem2[1] && this.curShader[0] != "Normal" && this.curShader[1] != "Normal")
				{
					this.player1Highlight = true;
					this.player2Highlight = true;
					this.SetRenderer("UseWithItem2", 0);
					this.SetRenderer("UseWithItem2", 1);
					flag = true;
				}
				else if (this.useWithItemB[0] && this.curShader[0] != "Normal" && !this.useWithItemB[1] && this.curShader[1] != "Normal")
				{
					this.player1Highlight = true;
					this.player2Highlight = false;
					this.SetRenderer("UseWithItemB", 0);
					flag = true;
				}
				else if (this.useWithItemB[1] && this.curShader[1] != "Normal" && !this.useWithItemB[0] && this.curShader[0] != "Normal")
				{
					this.player1Highlight = false;
					this.player2Highlight = true;
					this.SetRenderer("UseWithItemB", 1);
					flag = true;
				}
				else if (this.useWithItemB[0] && this.curShader[0] != "Normal" && this.useWithItemB[1] && this.curShader[1] != "Normal")
				{
					this.player1Highlight = true;
					this.player2Highlight = true;
					this.SetRenderer("UseWithItemB", 0);
					this.SetRenderer("UseWithItemB", 1);
					flag = true;
				}
				else if (this.useWithItem[0] && this.curShader[0] != "Normal" && !this.useWithItem[1] && this.curShader[1] != "Normal")
				{
					this.player1Highlight = true;
					this.player2Highlight = false;
					this.SetRenderer("UseWithItem", 0);
					flag = true;
				}
				else if (this.useWithItem[1] && this.curShader[1] != "Normal" && !this.useWithItem[0] && this.curShader[0] != "Normal")
				{
					this.player1Highlight = false;
					this.player2Highlight = true;
					this.SetRenderer("UseWithItem", 1);
					flag = true;
				}
				else if (this.useWithItem[0] && this.curShader[0] != "Normal" && this.useWithItem[1] && this.curShader[1] != "Normal")
				{
					this.player1Highlight = true;
					this.player2Highlight = true;
					this.SetRenderer("UseWithItem", 0);
					this.SetRenderer("UseWithItem", 1);
					flag = true;
				}
				else if (this.curShader[0] == "Normal" && this.curShader[1] != "Normal")
				{
					this.player1Highlight = true;
					this.player2Highlight = false;
					this.RefreshRenderer(0);
					flag = true;
				}
				else if (this.curShader[0] != "Normal" && this.curShader[1] == "Normal")
				{
					this.player1Highlight = false;
					this.player2Highlight = true;
					this.RefreshRenderer(1);
					flag = true;
				}
				else if (this.curShader[0] == "Normal" && this.curShader[1] == "Normal")
				{
					this.player1Highlight = true;
					this.player2Highlight = true;
					this.RefreshRenderer(0);
					this.RefreshRenderer(1);
					flag = true;
				}
			}
			else
			{
				// Four-player mode only replays Normal per slot; the item pulses are not driven in
				// this branch.
				if (this.curShader[0] == "Normal")
				{
					this.player1Highlight = true;
					this.RefreshRenderer(0);
					flag = true;
				}
				if (this.curShader[1] == "Normal")
				{
					this.player2Highlight = true;
					this.RefreshRenderer(1);
					flag = true;
				}
				if (this.curShader[2] == "Normal")
				{
					this.player3Highlight = true;
					this.RefreshRenderer(2);
					flag = true;
				}
				if (this.curShader[3] == "Normal")
				{
					this.player4Highlight = true;
					this.RefreshRenderer(3);
					flag = true;
				}
			}
			if (!flag)
			{
				if (this.burnt && this.curShader[0] != "Burnt")
				{
					this.agentColorDirty = true;
					this.SetRenderer("Burnt");
				}
				else if (this.frozen && this.curShader[0] != "Frozen")
				{
					this.agentColorDirty = true;
					this.SetRenderer("Frozen");
				}
				else if (!this.didSetRendererOffInitial)
				{
					this.SetRenderer("Off");
					this.didSetRendererOffInitial = true;
				}
			}
		}
		// Reopening the guard lets FlashRepeatedly and Dangerous advance again on the next cycle.
		this.flashedOrDangerousThisFrame = false;
	}

	public GameController gc;

	public MainGUI mainGUI;

	public InvInterface invInterface;

	public WorldSpaceGUI worldSpaceGUI;

	/// <summary>
	/// Owner whose mouseable, noHighlighting and onCamera values gate hover, highlighting and
	/// flashing.
	/// </summary>
	public PlayfieldObject playFieldObject;

	public ObjectReal objectReal;

	public Agent agent;

	public AgentHitbox agentHitbox;

	public BoxCollider2D objectHitbox;

	public CircleCollider2D itemHitbox;

	public Item item;

	/// <summary>
	/// Main sprite; its frame, transform and renderer visibility are copied onto sprH.
	/// </summary>
	public tk2dSprite spr;

	/// <summary>
	/// Overlay sprite colored for highlights; it may be the same object as spr when no Highlight
	/// sprite exists.
	/// </summary>
	public tk2dSprite sprH;

	public GameObject sprGo;

	/// <summary>
	/// Overlay GameObject; it is null for objects marked notRealObject, which skips the overlay
	/// color and layer work.
	/// </summary>
	public GameObject sprGoH;

	public Transform sprTr;

	public Transform sprTrH;

	public Renderer objectRenderer;

	public Renderer objectRendererH;

	/// <summary>
	/// Shared materials copied from spawnerMain by SetMaterials; the LightUp ones go on the
	/// overlay.
	/// </summary>
	public Material objectOff;

	public Material objectLightUp;

	public Material itemOff;

	public Material itemLightUp;

	public Transform tr;

	public Rigidbody2D rb;

	public GameObject go;

	/// <summary>
	/// Per-player hover flags; besides hover state they decide the split-screen layer of overlays.
	/// </summary>
	public bool player1Highlight;

	public bool player2Highlight;

	public bool player3Highlight;

	public bool player4Highlight;

	/// <summary>
	/// Per-slot Normal or Off, indexed by isPlayer minus one; SetHighlight uses it to decide
	/// whether Off or Target needs a redraw.
	/// </summary>
	public string[] curHighlight;

	/// <summary>
	/// Per-slot name of the last look applied, replayed by RefreshRenderer and compared in
	/// LateUpdateObjectSprite.
	/// </summary>
	public string[] curShader;

	/// <summary>
	/// Per-slot Target or BigHighlightOff, restored when a normal highlight ends.
	/// </summary>
	public string[] bigHighlight;

	/// <summary>
	/// While set, Off requests leave the player flags and curShader untouched.
	/// </summary>
	public bool flashingRepeatedly;

	public bool flashRepeatedlyOn;

	/// <summary>
	/// Counter from 0 to 3 for the repeating flash.
	/// </summary>
	public int flashRepeatedlySequence;

	/// <summary>
	/// GhostBlaster selects the red highlight for flashes; other values use gc.flashColor.
	/// </summary>
	public string flashType;

	public bool burnt;

	public bool frozen;

	public bool dangerous;

	public bool dangerousOn;

	/// <summary>
	/// Seconds spent in the current danger phase, reset each time the total reaches 0.5.
	/// </summary>
	public float dangerousTime;

	/// <summary>
	/// Guard that limits FlashRepeatedly and Dangerous to one step per cycle.
	/// </summary>
	public bool flashedOrDangerousThisFrame;

	public bool[] useWithItem;

	public bool[] useWithItemB;

	public bool[] useWithItemBrightening;

	/// <summary>
	/// Pulse level from 0 to a little over 0.25, turned into alpha by multiplying by 500.
	/// </summary>
	public float[] useWithItemBrightness;

	public bool[] useWithItem2;

	/// <summary>
	/// Per-player flag that counts as hover when the OS cursor is hidden.
	/// </summary>
	public bool[] targetOver;

	public MeshRenderer meshRenderer;

	/// <summary>
	/// Guard so the static colors below are filled only once.
	/// </summary>
	public static bool setColors;

	public static Color32 ghostColor;

	public static Color32 hologramColor;

	public static Color32 highlightColor;

	public static Color32 redHighlightColor;

	public static Color32 greenHighlightColor;

	public static Color32 clearColor;

	public string playerText;

	public string player1Text;

	public string player2Text;

	public string player3Text;

	public string player4Text;

	public bool extraSprite;

	/// <summary>
	/// Last color category written to the overlays, used to skip rewrites.
	/// </summary>
	public spriteColor mySpriteColor;

	/// <summary>
	/// When set, agent overlays copy their frames from the base parts; every agent highlight pass
	/// clears it.
	/// </summary>
	public bool spriteRendererDirty;

	/// <summary>
	/// Forces the full recolor in SetAgentOff and enables the Burnt and Frozen agent paths.
	/// </summary>
	public bool agentColorDirty;

	public bool mustRefreshColor;

	/// <summary>
	/// Set after the first full plain pass; it opens the quick path in SetAgentOff and stops the
	/// first Off in LateUpdateObjectSprite.
	/// </summary>
	public bool didSetRendererOffInitial;

	public string originalSprite;

	public bool didSetMaterials;

	/// <summary>
	/// When set, OnMouseOver and OnMouseExit do nothing.
	/// </summary>
	public bool hasObjectMouseBox;

	public ObjectMouseBox objectMouseBox;

	public bool isAgent;

	public bool isObject;

	public bool isItem;

	/// <summary>
	/// Separates the first Awake from later ones.
	/// </summary>
	private bool awoken;

	/// <summary>
	/// True during the 0.1 seconds after Awake for agents.
	/// </summary>
	public bool agentColorDirtyInitial;

	/// <summary>
	/// Name last shown for this object, matched against the cursor text on exit.
	/// </summary>
	private string cursorObjectRealRealName = "";

	/// <summary>
	/// Flash timer: -1 when idle and positive while flashing, counted down by
	/// LateUpdateObjectSprite.
	/// </summary>
	public float flashTime = -1f;
}
