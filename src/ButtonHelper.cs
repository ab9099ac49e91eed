/*
 * Drives one menu or in-game button: it finds its child "Text", "ButtonEdges" and optional
 * "ButtonEdges2" objects, loads its sprites and registers with the GameController in Awake, then
 * waits in a coroutine until game events have started before RealStart binds it to a MainGUI,
 * WorldSpaceGUI and Agent. Each frame Update picks the sprite from the selection state and the
 * four highlight flags, handles interact and submit presses, and records the widest text per local
 * player in the static biggestSize array. LateUpdate then resizes the buttons to that width and
 * flags the slot to be reset. When used as an EnhancedScroller cell, RefreshCellView pulls a
 * ButtonData entry chosen by menuType and copies it into the fields.
 */
using System;
using System.Collections;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Token: 0x0200019D RID: 413
public class ButtonHelper : EnhancedScrollerCellView, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	// Token: 0x0400084A RID: 2122
	public GameController gc;

	// Token: 0x0400084B RID: 2123
	public GameResources gr;

	// Token: 0x0400084C RID: 2124
	public Selectable selectable;

	// Token: 0x0400084D RID: 2125
	public Button button;

	// Token: 0x0400084E RID: 2126
	public MainGUI mainGUI;

	// Token: 0x0400084F RID: 2127
	public WorldSpaceGUI worldSpaceGUI;

	// Token: 0x04000850 RID: 2128
	public Agent agent;

	// Token: 0x04000851 RID: 2129
	public Image image;

	// Token: 0x04000852 RID: 2130
	public Text myText;

	// Token: 0x04000853 RID: 2131
	public RectTransform buttonEdgesRect;

	// Token: 0x04000854 RID: 2132
	public RectTransform buttonEdges2Rect;

	// Token: 0x04000855 RID: 2133
	public RectTransform myRect;

	// Token: 0x04000856 RID: 2134
	public RectTransform myTextRect;

	// Token: 0x04000857 RID: 2135
	public Image buttonEdgesImage;

	// Token: 0x04000858 RID: 2136
	public Image buttonEdges2Image;

	// Token: 0x04000859 RID: 2137
	public static float[] biggestSize;

	// Token: 0x0400085A RID: 2138
	public static bool[] revertBiggestSize;

	// Token: 0x0400085B RID: 2139
	public bool isItemButton;

	// Token: 0x0400085C RID: 2140
	public bool isScrollingMenuButton;

	// Token: 0x0400085D RID: 2141
	public bool justOpened;

	// Token: 0x0400085E RID: 2142
	public SaveCharacterData saveCharacterData;

	// Token: 0x0400085F RID: 2143
	public ChunkData chunkData;

	// Token: 0x04000860 RID: 2144
	public LevelData levelData;

	// Token: 0x04000861 RID: 2145
	public CampaignData campaignData;

	// Token: 0x04000862 RID: 2146
	public ChunkPackData chunkPackData;

	// Token: 0x04000863 RID: 2147
	public ScrollingMenu scrollingMenu;

	// Token: 0x04000864 RID: 2148
	public CharacterCreation characterCreation;

	// Token: 0x04000865 RID: 2149
	public int scrollingButtonNum;

	// Token: 0x04000866 RID: 2150
	public string scrollingButtonType;

	// Token: 0x04000867 RID: 2151
	public Unlock scrollingButtonUnlock;

	// Token: 0x04000868 RID: 2152
	public InvItem scrollingButtonItem;

	// Token: 0x04000869 RID: 2153
	public Trait scrollingButtonTrait;

	// Token: 0x0400086A RID: 2154
	public string scrollingButtonAgentName;

	// Token: 0x0400086B RID: 2155
	public string scrollingButtonConfigName;

	// Token: 0x0400086C RID: 2156
	public string scrollingButtonLevelFeeling;

	// Token: 0x0400086D RID: 2157
	public bool scrollingHighlighted;

	// Token: 0x0400086E RID: 2158
	public bool scrollingHighlighted2;

	// Token: 0x0400086F RID: 2159
	public bool scrollingHighlighted3;

	// Token: 0x04000870 RID: 2160
	public bool scrollingHighlighted4;

	// Token: 0x04000871 RID: 2161
	public Sprite solidObjectButton;

	// Token: 0x04000872 RID: 2162
	public Sprite solidObjectButton2;

	// Token: 0x04000873 RID: 2163
	public Sprite solidObjectButton3;

	// Token: 0x04000874 RID: 2164
	public Sprite solidObjectButton4;

	// Token: 0x04000875 RID: 2165
	public Sprite solidObjectButtonSelected;

	// Token: 0x04000876 RID: 2166
	public Sprite solidObjectButtonSelected2;

	// Token: 0x04000877 RID: 2167
	public Sprite solidObjectButtonLocked;

	// Token: 0x04000878 RID: 2168
	public Sprite solidObjectButtonLocked2;

	// Token: 0x04000879 RID: 2169
	public Sprite solidObjectButtonRed;

	// Token: 0x0400087A RID: 2170
	public Sprite solidObjectButtonRed2;

	// Token: 0x0400087B RID: 2171
	public Sprite solidObjectButtonGrey;

	// Token: 0x0400087C RID: 2172
	public Sprite solidObjectButtonGrey2;

	// Token: 0x0400087D RID: 2173
	public Sprite edgesNoTop;

	// Token: 0x0400087E RID: 2174
	public Sprite edgesNoTopOrBottom;

	// Token: 0x0400087F RID: 2175
	public Sprite edgesNoBottom;

	// Token: 0x04000880 RID: 2176
	public Canvas canvas;

	// Token: 0x04000881 RID: 2177
	public bool hasCanvas;

	// Token: 0x04000882 RID: 2178
	public string menuType;

	/// <summary>
	/// Set only by RealStart and never cleared here; DoUpdate does nothing while it is false unless
	/// character creation is open.
	/// </summary>
	private bool realStarted;

	/// <summary>
	/// Set by RealStart and cleared by RealStartB, so clearing it makes the next LateUpdate (once
	/// game events have started) run RealStart again and re-resolve the GUIs and agent.
	/// </summary>
	private bool didRealStart;

	// Token: 0x06000AC2 RID: 2754 RVA: 0x00073D3C File Offset: 0x00071F3C
	private void Awake()
	{
		// Relies on the static GameController instance and its gameResources already existing when
		// this component awakens.
		this.gc = GameController.gameController;
		this.gr = this.gc.gameResources;
		this.canvas = base.GetComponent<Canvas>();
		// Falls back to the grandparent's Canvas; hasCanvas then lets Update and LateUpdate skip
		// all work while that canvas is disabled.
		if (this.canvas == null && base.transform.parent != null && base.transform.parent.transform.parent != null)
		{
			this.canvas = base.transform.parent.transform.parent.GetComponent<Canvas>();
		}
		if (this.canvas != null)
		{
			this.hasCanvas = true;
		}
		this.selectable = base.GetComponent<Selectable>();
		this.button = base.GetComponent<Button>();
		this.image = base.GetComponent<Image>();
		// transform.Find returns null for a missing child, so a button without a "Text" child (or
		// "ButtonEdges" child below) fails here with a NullReferenceException.
		this.myText = base.transform.Find("Text").GetComponent<Text>();
		this.myRect = base.GetComponent<RectTransform>();
		this.myTextRect = this.myText.GetComponent<RectTransform>();
		this.buttonEdgesRect = base.transform.Find("ButtonEdges").GetComponent<RectTransform>();
		// "ButtonEdges2" is optional; every later use of buttonEdges2Rect and buttonEdges2Image
		// checks for null.
		if (base.transform.Find("ButtonEdges2"))
		{
			this.buttonEdges2Rect = base.transform.Find("ButtonEdges2").GetComponent<RectTransform>();
			this.buttonEdges2Image = base.transform.Find("ButtonEdges2").GetComponent<Image>();
		}
		else
		{
			this.buttonEdges2Rect = null;
			this.buttonEdges2Image = null;
		}
		this.buttonEdgesImage = base.transform.Find("ButtonEdges").GetComponent<Image>();
		// Default sprites come from fixed slots of the shared gui sprite array; RealStart may
		// replace solidObjectButton and solidObjectButton2 for players two to four.
		this.solidObjectButton = this.gr.gui[17];
		this.solidObjectButton2 = this.gr.gui[18];
		this.solidObjectButtonSelected = this.gr.gui[29];
		this.solidObjectButtonSelected2 = this.gr.gui[30];
		this.solidObjectButtonLocked = this.gr.gui[22];
		this.solidObjectButtonLocked2 = this.gr.gui[23];
		this.solidObjectButtonRed = this.gr.gui[27];
		this.solidObjectButtonRed2 = this.gr.gui[28];
		this.solidObjectButtonGrey = this.gr.gui[51];
		this.solidObjectButtonGrey2 = this.gr.gui[52];
		this.edgesNoTop = this.gr.gui[36];
		this.edgesNoTopOrBottom = this.gr.gui[37];
		this.edgesNoBottom = this.gr.gui[34];
		// Both arrays are static and are replaced by each ButtonHelper's Awake, so any widths
		// recorded before another button awakens are dropped. The four slots are indexed by
		// position in playerAgentList, so the loops that use them assume at most four entries.
		ButtonHelper.biggestSize = new float[4];
		ButtonHelper.revertBiggestSize = new bool[4];
		// Registers this instance in the controller's list of button helpers.
		this.gc.buttonHelpersList.Add(this);
	}

	// Token: 0x06000AC3 RID: 2755 RVA: 0x00005C14 File Offset: 0x00003E14
	private void Start()
	{
		// RealStart reads player agents and their GUIs, so it is deferred until the controller
		// reports that game events have started.
		base.StartCoroutine(this.YieldUntilMultStart());
	}

	// Token: 0x06000AC4 RID: 2756 RVA: 0x00005C23 File Offset: 0x00003E23
	private IEnumerator YieldUntilMultStart()
	{
		// Polls once per frame; a button whose game never starts events never reaches RealStart
		// through this path.
		while (!this.gc.gameEventsStarted)
		{
			yield return null;
		}
		this.RealStart();
		yield break;
	}

	// Token: 0x06000AC5 RID: 2757 RVA: 0x00073F7C File Offset: 0x0007217C
	public void RealStart()
	{
		this.realStarted = true;
		this.didRealStart = true;
		if (this.gc.changeFont)
		{
			this.gc.SetFont(this.myText);
		}
		// Only searched for when not already set, e.g. by RefreshContent; GetComponentInParent
		// starts at the parent itself and walks upward.
		if (this.mainGUI == null)
		{
			this.mainGUI = base.transform.parent.GetComponentInParent<MainGUI>();
		}
		if (this.worldSpaceGUI == null)
		{
			this.worldSpaceGUI = base.transform.parent.GetComponentInParent<WorldSpaceGUI>();
		}
		if (this.worldSpaceGUI == null)
		{
			// Last resort: the name of the object four levels up picks which player's
			// WorldSpaceGUI to use. A missing ancestor throws, and a non-matching name leaves
			// worldSpaceGUI null.
			string name = base.transform.parent.transform.parent.transform.parent.transform.parent.name;
			if (name == "WorldSpaceGUIP1")
			{
				this.worldSpaceGUI = this.gc.playerAgent.worldSpaceGUI;
			}
			else if (name == "WorldSpaceGUIP2")
			{
				this.worldSpaceGUI = this.gc.playerAgent2.worldSpaceGUI;
			}
			else if (name == "WorldSpaceGUIP3")
			{
				this.worldSpaceGUI = this.gc.playerAgent3.worldSpaceGUI;
			}
			else if (name == "WorldSpaceGUIP4")
			{
				this.worldSpaceGUI = this.gc.playerAgent4.worldSpaceGUI;
			}
		}
		// Item buttons are left out of the shared width tracking in DoUpdate and of resizing in
		// UpdateButtonSize.
		if (base.name.Contains("ItemButton"))
		{
			this.isItemButton = true;
		}
		// If mainGUI is null, reading its agent throws and the catch takes the agent from
		// worldSpaceGUI instead.
		try
		{
			this.agent = this.mainGUI.agent;
		}
		catch
		{
			this.agent = this.worldSpaceGUI.agent;
		}
		// Per-player colouring applies only to non-scrolling, non-character-creation buttons in
		// coop or four-player mode; player 1 keeps the default sprites and edge colours.
		if (!base.name.Contains("Scrolling") && !base.name.Contains("CharacterCreation") && (this.gc.coopMode || this.gc.fourPlayerMode))
		{
			if (this.agent.isPlayer == 2)
			{
				this.solidObjectButton = this.gr.gui[24];
				this.solidObjectButton2 = this.gr.gui[19];
				this.buttonEdgesImage.color = new Color32(0, 195, 33, byte.MaxValue);
				if (this.buttonEdges2Image != null)
				{
					this.buttonEdges2Image.color = new Color32(0, 203, 26, byte.MaxValue);
					return;
				}
			}
			else if (this.agent.isPlayer == 3)
			{
				this.solidObjectButton = this.gr.gui[25];
				this.solidObjectButton2 = this.gr.gui[20];
				this.buttonEdgesImage.color = new Color32(195, 0, 190, byte.MaxValue);
				if (this.buttonEdges2Image != null)
				{
					this.buttonEdges2Image.color = new Color32(183, 0, 203, byte.MaxValue);
					return;
				}
			}
			else if (this.agent.isPlayer == 4)
			{
				this.solidObjectButton = this.gr.gui[26];
				this.solidObjectButton2 = this.gr.gui[21];
				this.buttonEdgesImage.color = new Color32(203, 155, 0, byte.MaxValue);
				if (this.buttonEdges2Image != null)
				{
					this.buttonEdges2Image.color = new Color32(195, 157, 0, byte.MaxValue);
				}
			}
		}
	}

	// Token: 0x06000AC6 RID: 2758 RVA: 0x00005C32 File Offset: 0x00003E32
	public void RealStartB()
	{
		// Only clears didRealStart; the actual re-run of RealStart happens in the next LateUpdate.
		this.didRealStart = false;
	}

	// Token: 0x06000AC7 RID: 2759 RVA: 0x00005C3B File Offset: 0x00003E3B
	public void PressedScrollingMenuButtonMouse()
	{
		// In coop a press goes through on a left mouse release, or whenever player 2's controller
		// did not press UISubmit this frame; a controller submit is instead handled by the
		// UISubmit check in DoUpdate.
		if (this.gc.coopMode)
		{
			if (Input.GetMouseButtonUp(0) || !this.gc.playerControl.rewiredPlayer[1].GetButtonDown("UISubmit"))
			{
				this.PressedScrollingMenuButton();
				return;
			}
		}
		else if (this.gc.fourPlayerMode)
		{
			// Same rule as coop, but a UISubmit from any of players 2, 3 or 4 blocks the press
			// unless the mouse was released.
			if (Input.GetMouseButtonUp(0) || (!this.gc.playerControl.rewiredPlayer[1].GetButtonDown("UISubmit") && !this.gc.playerControl.rewiredPlayer[2].GetButtonDown("UISubmit") && !this.gc.playerControl.rewiredPlayer[3].GetButtonDown("UISubmit")))
			{
				this.PressedScrollingMenuButton();
				return;
			}
		}
		else
		{
			this.PressedScrollingMenuButton();
		}
	}

	// Token: 0x06000AC8 RID: 2760 RVA: 0x0007421C File Offset: 0x0007241C
	public void PressedScrollingMenuButton()
	{
		if (this.scrollingMenu != null)
		{
			// Presses are ignored until the menu has been open over 0.75 seconds, unless the game
			// is paused (timeScale 0); canPressButtons must also be true. A press at 0.5 seconds
			// with time running does nothing.
			if ((this.scrollingMenu.timeOnMenu > 0.75f || Time.timeScale == 0f) && this.scrollingMenu.canPressButtons)
			{
				this.scrollingMenu.PushedButton(this);
				return;
			}
		}
		else
		{
			// Without a scrolling menu the press goes to the level editor when editing, otherwise
			// to character creation, which then must be assigned.
			if (this.gc.levelEditing)
			{
				this.gc.levelEditor.PressedScrollingMenuButton(this);
				return;
			}
			this.PressedCharacterCreationButton();
		}
	}

	// Token: 0x06000AC9 RID: 2761 RVA: 0x00005C7A File Offset: 0x00003E7A
	public void PressedCharacterCreationButton()
	{
		// Uses the same 0.75 second or paused gate as the scrolling menu, checked against the
		// character creation screen's own timer.
		if ((this.characterCreation.timeOnMenu > 0.75f || Time.timeScale == 0f) && this.characterCreation.canPressButtons)
		{
			this.characterCreation.PushedButton(this);
		}
	}

	// Token: 0x06000ACA RID: 2762 RVA: 0x000742C0 File Offset: 0x000724C0
	public void PushButton()
	{
		// Dispatches on the GameObject name: ItemButton1 to 4 call the inventory's
		// PressedItemButton with that number, ObjectButton1 to 12 call the agent's
		// WorldSpaceGUI.PressedButton with that number, TakeAllButton empties the chest, and
		// QuestActionButton forwards to the parent QuestSlot. Any other name does nothing.
		string name = base.name;
		if (name != null)
		{
			if (!(name == "ItemButton1"))
			{
				if (!(name == "ItemButton2"))
				{
					if (!(name == "ItemButton3"))
					{
						if (!(name == "ItemButton4"))
						{
							if (!(name == "ObjectButton1"))
							{
								if (!(name == "ObjectButton2"))
								{
									if (!(name == "ObjectButton3"))
									{
										if (!(name == "ObjectButton4"))
										{
											if (!(name == "ObjectButton5"))
											{
												if (!(name == "ObjectButton6"))
												{
													if (!(name == "ObjectButton7"))
													{
														if (!(name == "ObjectButton8"))
														{
															if (!(name == "ObjectButton9"))
															{
																if (!(name == "ObjectButton10"))
																{
																	if (!(name == "ObjectButton11"))
																	{
																		if (!(name == "ObjectButton12"))
																		{
																			if (!(name == "TakeAllButton"))
																			{
																				if (name == "QuestActionButton")
																				{
																					base.transform.parent.GetComponent<QuestSlot>().PushedButton();
																				}
																			}
																			else
																			{
																				this.agent.worldSpaceGUI.TakeAllFromChest();
																			}
																		}
																		else
																		{
																			this.agent.worldSpaceGUI.PressedButton(12);
																		}
																	}
																	else
																	{
																		this.agent.worldSpaceGUI.PressedButton(11);
																	}
																}
																else
																{
																	this.agent.worldSpaceGUI.PressedButton(10);
																}
															}
															else
															{
																this.agent.worldSpaceGUI.PressedButton(9);
															}
														}
														else
														{
															this.agent.worldSpaceGUI.PressedButton(8);
														}
													}
													else
													{
														this.agent.worldSpaceGUI.PressedButton(7);
													}
												}
												else
												{
													this.agent.worldSpaceGUI.PressedButton(6);
												}
											}
											else
											{
												this.agent.worldSpaceGUI.PressedButton(5);
											}
										}
										else
										{
											this.agent.worldSpaceGUI.PressedButton(4);
										}
									}
									else
									{
										this.agent.worldSpaceGUI.PressedButton(3);
									}
								}
								else
								{
									this.agent.worldSpaceGUI.PressedButton(2);
								}
							}
							else
							{
								this.agent.worldSpaceGUI.PressedButton(1);
							}
						}
						else
						{
							this.mainGUI.invInterface.PressedItemButton(4);
						}
					}
					else
					{
						this.mainGUI.invInterface.PressedItemButton(3);
					}
				}
				else
				{
					this.mainGUI.invInterface.PressedItemButton(2);
				}
			}
			else
			{
				this.mainGUI.invInterface.PressedItemButton(1);
			}
		}
	}

	// Token: 0x06000ACB RID: 2763 RVA: 0x00005CAF File Offset: 0x00003EAF
	public void OnPointerEnter(PointerEventData data)
	{
		// Hover events only matter for keyboard and mouse players; controller players get
		// EnteredSlot from DoUpdate when the button is selected.
		if (this.agent.controllerType == "Keyboard")
		{
			this.EnteredSlot();
		}
	}

	// Token: 0x06000ACC RID: 2764 RVA: 0x00005CCE File Offset: 0x00003ECE
	public void OnPointerExit(PointerEventData data)
	{
		if (this.agent.controllerType == "Keyboard")
		{
			this.ExitSlot();
		}
	}

	// Token: 0x06000ACD RID: 2765 RVA: 0x000745C0 File Offset: 0x000727C0
	public void EnteredSlot()
	{
		// Details go to the first owner found, in this order: scrolling menu, character creation,
		// level editor; otherwise an inventory tooltip may be shown.
		if (this.scrollingMenu != null)
		{
			this.scrollingMenu.ShowDetails(this);
			return;
		}
		if (this.characterCreation != null)
		{
			this.characterCreation.ShowDetails(this);
			return;
		}
		if (this.gc.levelEditing)
		{
			this.gc.levelEditor.ShowDetails(this);
			return;
		}
		// A tooltip appears only when the agent's current interaction object enables button
		// tooltips; the button's name is passed as the tooltip key.
		if (this.agent.interactionHelper.interactionObjectReal != null && this.agent.interactionHelper.interactionObjectReal.buttonsHaveTooltips)
		{
			this.agent.mainGUI.invInterface.ShowTooltip(Vector3.zero, null, base.name);
		}
	}

	// Token: 0x06000ACE RID: 2766 RVA: 0x00005CE9 File Offset: 0x00003EE9
	public void ExitSlot()
	{
		// Always hides the agent's inventory tooltip, even when EnteredSlot showed menu details
		// instead.
		this.agent.mainGUI.invInterface.HideTooltip();
	}

	// Token: 0x06000ACF RID: 2767 RVA: 0x00005D06 File Offset: 0x00003F06
	private void Update()
	{
		this.DoUpdate(false);
	}

	// Token: 0x06000AD0 RID: 2768 RVA: 0x00074674 File Offset: 0x00072874
	private void DoUpdate(bool onlySetImages)
	{
		// Skips all work while the owning canvas is hidden.
		if (this.hasCanvas && !this.canvas.enabled)
		{
			return;
		}
		// Waits for game events, RealStart and loading to finish. The open character creation
		// screen bypasses this, and the next check then runs RealStart itself.
		if ((!this.gc.gameEventsStarted || !this.realStarted || !this.gc.loadComplete) && !this.gc.mainGUI.openedCharacterCreation)
		{
			return;
		}
		if (!this.realStarted)
		{
			this.RealStart();
		}
		// The text rect's width drives the shared button width. With three visible buttons of text
		// widths 80, 140 and 100 for one player, biggestSize ends at 140.
		float width = this.myTextRect.rect.width;
		if (!this.isItemButton && !this.isScrollingMenuButton)
		{
			// Only the owning local player's slot is updated. After UpdateButtonSize sets
			// revertBiggestSize, the first button to update resets the slot to 0 so the maximum is
			// rebuilt from this frame's texts.
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				if (this.agent == this.gc.playerAgentList[i] && this.agent.localPlayer)
				{
					if (ButtonHelper.revertBiggestSize[i])
					{
						ButtonHelper.revertBiggestSize[i] = false;
						ButtonHelper.biggestSize[i] = 0f;
					}
					if (width > ButtonHelper.biggestSize[i])
					{
						ButtonHelper.biggestSize[i] = width;
					}
				}
			}
		}
		// Sprite choice: a selected button uses the bright set and an unselected one uses the "2"
		// set. Within each, the highlight flags win in order 1 to 4 over the plain sprite.
		if (this.agent.mainGUI.curSelected != null)
		{
			if (this.agent.mainGUI.curSelected == this.selectable)
			{
				if (!this.scrollingHighlighted && !this.scrollingHighlighted2 && !this.scrollingHighlighted3 && !this.scrollingHighlighted4 && this.button.interactable)
				{
					this.image.sprite = this.solidObjectButton;
				}
				else if (this.scrollingHighlighted)
				{
					this.image.sprite = this.solidObjectButtonSelected;
				}
				else if (this.scrollingHighlighted2)
				{
					this.image.sprite = this.solidObjectButtonLocked;
				}
				else if (this.scrollingHighlighted3)
				{
					this.image.sprite = this.solidObjectButtonRed;
				}
				else if (this.scrollingHighlighted4)
				{
					this.image.sprite = this.solidObjectButtonGrey;
				}
				else
				{
					this.image.color = new Color32(90, 0, 0, 192);
				}
				// onlySetImages is true when called from RefreshContent, so data refreshes change
				// visuals without reading input or showing details.
				if (!onlySetImages)
				{
					// Controller players have no hover, so being the selected control counts as
					// entering the slot.
					if (this.agent.controllerType != "Keyboard")
					{
						this.EnteredSlot();
					}
					// The interact binding is looked up by the agent's player number minus one.
					// Presses are blocked while the first player's quest sheet or the menu is
					// open, and while the WorldSpaceGUI's object button timer is still positive.
					if (this.gc.playerControl.pressButtonDown(this.gc.playerControl.interactStr[this.agent.isPlayer - 1], this.agent) && !GameController.gameController.playerAgent.mainGUI.questSheetScript.canvasEnabled && !this.gc.menuGUI.onMenu)
					{
						if (this.worldSpaceGUI != null)
						{
							if (this.worldSpaceGUI.timeOnObjectButtons <= 0f)
							{
								this.PushButton();
							}
						}
						else
						{
							this.PushButton();
						}
					}
					// Controller submit on the selected button fires the scrolling menu or
					// character creation press, but only when the button is interactable and, for
					// character creation, that screen allows presses.
					if (this.gc.playerControl.pressButtonDown("UISubmit", this.agent) && !GameController.gameController.playerAgent.mainGUI.questSheetScript.canvasEnabled && !this.gc.menuGUI.onMenu && this.agent.controllerType != "Keyboard")
					{
						if (this.scrollingMenu != null && this.button.interactable)
						{
							this.PressedScrollingMenuButton();
						}
						else if (this.characterCreation != null && this.button.interactable && !this.gc.mainGUI.characterCreationScript.cantPressButtons)
						{
							this.PressedCharacterCreationButton();
						}
					}
				}
			}
			else if (this.scrollingHighlighted)
			{
				this.image.sprite = this.solidObjectButtonSelected2;
			}
			else if (this.scrollingHighlighted2)
			{
				this.image.sprite = this.solidObjectButtonLocked2;
			}
			else if (this.scrollingHighlighted3)
			{
				this.image.sprite = this.solidObjectButtonRed2;
			}
			else if (this.scrollingHighlighted4)
			{
				this.image.sprite = this.solidObjectButtonGrey2;
			}
			else if (!this.button.interactable)
			{
				this.image.color = new Color32(30, 0, 0, 192);
			}
			else
			{
				this.image.sprite = this.solidObjectButton2;
			}
		}
		else if (this.scrollingHighlighted)
		{
			this.image.sprite = this.solidObjectButtonSelected2;
		}
		else if (this.scrollingHighlighted2)
		{
			this.image.sprite = this.solidObjectButtonLocked2;
		}
		else if (this.scrollingHighlighted3)
		{
			this.image.sprite = this.solidObjectButtonRed2;
		}
		else if (this.scrollingHighlighted4)
		{
			this.image.sprite = this.solidObjectButtonGrey2;
		}
		else if (!this.button.interactable)
		{
			this.image.color = new Color32(30, 0, 0, 192);
		}
		else
		{
			this.image.color = new Color32(1, 0, 30, 192);
			this.image.sprite = this.solidObjectButton2;
		}
		this.image.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 192);
	}

	// Token: 0x06000AD1 RID: 2769 RVA: 0x00074B3C File Offset: 0x00072D3C
	public void UpdateButtonSize()
	{
		// Resizing applies only to plain in-game buttons: scrolling menu, character creation,
		// item, scrolling and quest action buttons keep their own size.
		if (this.scrollingMenu == null && this.characterCreation == null && !this.isItemButton && !this.isScrollingMenuButton && base.name != "QuestActionButton")
		{
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				if (this.agent == this.gc.playerAgentList[i] && this.agent.localPlayer)
				{
					// The take-all button sets the width from its own text rather than the largest
					// recorded one.
					if (base.name == "TakeAllButton")
					{
						ButtonHelper.biggestSize[i] = this.myTextRect.rect.width;
					}
					// A width above 2000, or a freshly opened set, falls back to 62, giving a
					// button width of 62 * 0.5 + 50 = 81.
					if (ButtonHelper.biggestSize[i] > 2000f || this.justOpened)
					{
						ButtonHelper.biggestSize[i] = 62f;
						this.justOpened = false;
					}
					// Only the width changes; the height is kept. A biggest text width of 140
					// gives 140 * 0.5 + 50 = 120.
					this.myRect.sizeDelta = new Vector2(ButtonHelper.biggestSize[i] * 0.5f + 50f, this.myRect.sizeDelta.y);
					this.buttonEdgesRect.sizeDelta = this.myRect.sizeDelta;
					if (this.buttonEdges2Rect != null)
					{
						this.buttonEdges2Rect.sizeDelta = this.myRect.sizeDelta;
					}
					// Makes the next DoUpdate for this player restart the maximum, so buttons can
					// shrink when texts get shorter.
					ButtonHelper.revertBiggestSize[i] = true;
				}
			}
		}
	}

	// Token: 0x06000AD2 RID: 2770 RVA: 0x00074CB4 File Offset: 0x00072EB4
	public override void RefreshCellView()
	{
		// menuType chooses the list to read, and the scroller's dataIndex gives the entry. A null
		// or unknown menuType leaves the cell unchanged.
		base.RefreshCellView();
		if (this.menuType != null)
		{
			if (!(this.menuType == "ScrollingMenu"))
			{
				if (!(this.menuType == "Load"))
				{
					if (!(this.menuType == "Traits"))
					{
						if (!(this.menuType == "Items"))
						{
							if (!(this.menuType == "Abilities"))
							{
								if (!(this.menuType == "BigQuest"))
								{
									if (this.menuType == "LevelEditorLoad")
									{
										this.RefreshContent(this.gc.levelEditor.buttonsDataLoad[base.dataIndex]);
									}
								}
								else
								{
									this.RefreshContent(this.characterCreation.buttonsDataBigQuests[base.dataIndex]);
								}
							}
							else
							{
								this.RefreshContent(this.characterCreation.buttonsDataAbilities[base.dataIndex]);
							}
						}
						else
						{
							this.RefreshContent(this.characterCreation.buttonsDataItems[base.dataIndex]);
						}
					}
					else
					{
						this.RefreshContent(this.characterCreation.buttonsDataTraits[base.dataIndex]);
					}
				}
				else
				{
					this.RefreshContent(this.characterCreation.buttonsDataLoad[base.dataIndex]);
				}
			}
			else
			{
				this.RefreshContent(this.scrollingMenu.buttonsData[base.dataIndex]);
			}
		}
	}

	// Token: 0x06000AD3 RID: 2771 RVA: 0x00074E10 File Offset: 0x00073010
	public void RefreshContent(ButtonData myData)
	{
		// Copies every field of the ButtonData onto this reused cell, so a recycled cell shows
		// nothing from its previous entry. menuType is replaced too, which decides the source list
		// on the next refresh.
		this.menuType = myData.menuType;
		this.scrollingButtonType = myData.scrollingButtonType;
		base.gameObject.SetActive(myData.isActive);
		this.scrollingHighlighted = myData.scrollingHighlighted;
		this.scrollingHighlighted2 = myData.scrollingHighlighted2;
		this.scrollingHighlighted3 = myData.scrollingHighlighted3;
		this.scrollingHighlighted4 = myData.scrollingHighlighted4;
		this.button.interactable = myData.interactable;
		this.mainGUI = myData.mainGUI;
		this.worldSpaceGUI = myData.worldSpaceGUI;
		this.scrollingMenu = myData.scrollingMenu;
		// Marks the cell as a scrolling menu button, which keeps it out of width tracking and
		// resizing.
		this.isScrollingMenuButton = true;
		this.characterCreation = myData.characterCreation;
		this.canvas = myData.canvas;
		this.hasCanvas = myData.hasCanvas;
		this.myText.resizeTextForBestFit = myData.resizeTextForBestFit;
		this.scrollingButtonNum = myData.scrollingButtonNum;
		this.agent = myData.agent;
		this.scrollingButtonUnlock = myData.scrollingButtonUnlock;
		this.scrollingButtonItem = myData.scrollingButtonItem;
		this.scrollingButtonTrait = myData.scrollingButtonTrait;
		try
		{
			this.scrollingButtonConfigName = myData.scrollingButtonConfigName;
		}
		catch
		{
		}
		this.scrollingButtonAgentName = myData.scrollingButtonAgentName;
		this.scrollingButtonLevelFeeling = myData.scrollingButtonLevelFeeling;
		base.GetComponent<CanvasGroup>().alpha = (float)myData.canvasGroupAlpha;
		this.myText.text = myData.buttonText;
		this.saveCharacterData = myData.saveCharacterData;
		this.chunkData = myData.chunkData;
		this.levelData = myData.levelData;
		this.campaignData = myData.campaignData;
		this.chunkPackData = myData.chunkPackData;
		// A missing highlighted sprite defaults to the scrolling menu's solid sprite and is
		// written back into the data, so later refreshes reuse it.
		if (myData.highlightedSprite == null)
		{
			myData.highlightedSprite = this.gc.mainGUI.scrollingMenuScript.solidObjectButton;
		}
		// A fresh SpriteState sets only the highlighted sprite; the other state sprites stay at
		// their defaults.
		SpriteState spriteState = default(SpriteState);
		spriteState.highlightedSprite = myData.highlightedSprite;
		this.button.spriteState = spriteState;
		// Applies the sprite for the new highlight flags right away without handling input, still
		// subject to DoUpdate's canvas and start checks.
		this.DoUpdate(true);
	}

	// Token: 0x06000AD4 RID: 2772 RVA: 0x000750B8 File Offset: 0x000732B8
	private void LateUpdate()
	{
		if (this.hasCanvas && !this.canvas.enabled)
		{
			return;
		}
		if (this.gc.gameEventsStarted)
		{
			// Also re-runs RealStart after RealStartB cleared didRealStart, re-binding GUIs and
			// agent.
			if (!this.realStarted || !this.didRealStart)
			{
				this.RealStart();
			}
			// Runs in LateUpdate so every button's Update has already recorded its text width this
			// frame before sizes are applied.
			this.UpdateButtonSize();
		}
	}
}
