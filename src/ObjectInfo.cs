/*
 * Floating label shown above a playfield object for one viewing player. Each frame, LateUpdate
 * fills up to four stacked lines for an agent: name, relationship, status effect, and guilt or
 * empty pockets. For an ObjectReal it shows just the name. It then widens the matching background
 * and places the label under the object. UpdateStuff fades and grows the label in while isActive
 * holds, and fades and shrinks it otherwise; at zero alpha it frees the owner's slot and recycles
 * the GameObject. Instances are pooled, so OnEnable resets state, and nothing runs until
 * fakeActive is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectInfo : MonoBehaviour {
	GameController gc;
	public Text myText;
	public Text myText2;
	public Text myText3;
	public Text myText4;
	/// <summary>
	/// The labelled object. Its objectInfo array has one slot per player, and DestroyMe clears this
	/// label's slot.
	/// </summary>
	public PlayfieldObject playfieldObject;
	/// <summary>
	/// The viewing agent. Its isPlayer number, 1 to 4, picks the slot in
	/// playfieldObject.objectInfo. Its enforcer flag or Cop quest decides whether guilt is shown.
	/// </summary>
	public Agent myAgent;
	/// <summary>
	/// Checked before objectReal in LateUpdate, so an agent label wins if both are set.
	/// </summary>
	public Agent otherAgent;
	public ObjectReal objectReal;
	public Transform tr;
	public Transform tr2;
	public GameObject go;
	public CanvasGroup canvasGroup;
	public CanvasGroup textCanvasGroup;
	public CanvasGroup textCanvasGroup2;
	public CanvasGroup textCanvasGroup3;
	public CanvasGroup textCanvasGroup4;
	public Canvas canvas;
	
	/// <summary>
	/// True fades the label in; false fades it out and then recycles it. Cleared when the object
	/// leaves the camera, dies without resurrecting, turns invisible or is destroyed.
	/// </summary>
	public bool isActive;
	
	public RectTransform rectTransform;
	public RectTransform myTextRect;
	public RectTransform myTextRect2;
	public RectTransform myTextRect3;
	public RectTransform myTextRect4;
	public RectTransform backgroundRect;
	public RectTransform backgroundRect2;
	public RectTransform backgroundRect3;
	public RectTransform backgroundRect4;
	public RectTransform myBackgroundRect;
	
	/// <summary>
	/// Animated vertical offset and scale. Fade-in drives them toward 0 and minCurScale; fade-out
	/// lowers both each frame.
	/// </summary>
	public float curPosY;
	public float curScale;
	
	public bool importantText;
	
	public GameObject backgroundGo;
	public GameObject backgroundGo2;
	public GameObject backgroundGo3;
	public GameObject backgroundGo4;
	
	public relStatus previousRel;
	
	public bool previousInnocence;
	
	/// <summary>
	/// Shared by all labels: the localized player marker strings are looked up once, by the first
	/// instance enabled, and reused afterward.
	/// </summary>
	public static bool gotPlayerText;
	public static string playerText;
	public static string player1Text;
	public static string player2Text;
	public static string player3Text;
	public static string player4Text;
	public int currentlyOnPlayer;
	
	/// <summary>
	/// LateUpdate returns at once, with no fading or layout, until this is set.
	/// </summary>
	public bool fakeActive;
	
	public bool hasSetParent;

	/// <summary>
	/// Runs on every enable because DestroyMe recycles the GameObject instead of destroying it.
	/// That is why all child lookups and animation state are reset here rather than in Awake.
	/// </summary>
	void OnEnable ()
	{
		gc = GameController.gameController;
		tr = this.transform;
		// Texts and backgrounds live under the first child and are found by exact name. If a name
		// does not match, Find returns null and the following GetComponent call throws.
		tr2 = transform.GetChild(0).transform;
		
		go = this.gameObject;
		myText = tr2.Find("ObjectInfoText").GetComponent<Text>();
		myText2 = tr2.Find("ObjectInfoText2").GetComponent<Text>();
		myText3 = tr2.Find("ObjectInfoText3").GetComponent<Text>();
		myText4 = tr2.Find("ObjectInfoText4").GetComponent<Text>();
		rectTransform = this.GetComponent<RectTransform>();
		myTextRect = myText.GetComponent<RectTransform>();
		myTextRect2 = myText2.GetComponent<RectTransform>();
		myTextRect3 = myText3.GetComponent<RectTransform>();
		myTextRect4 = myText4.GetComponent<RectTransform>();
		canvasGroup = this.GetComponent<CanvasGroup>();
		canvas = this.GetComponent<Canvas>();
		textCanvasGroup = tr2.Find("ObjectInfoText").GetComponent<CanvasGroup>();
		textCanvasGroup2 = tr2.Find("ObjectInfoText2").GetComponent<CanvasGroup>();
		textCanvasGroup3 = tr2.Find("ObjectInfoText3").GetComponent<CanvasGroup>();
		textCanvasGroup4 = tr2.Find("ObjectInfoText4").GetComponent<CanvasGroup>();
		backgroundGo = tr2.Find("Background").gameObject;
		backgroundRect = backgroundGo.GetComponent<RectTransform>();
		backgroundGo2 = tr2.Find("Background2").gameObject;
		backgroundRect2 = backgroundGo2.GetComponent<RectTransform>();
		backgroundGo3 = tr2.Find("Background3").gameObject;
		backgroundRect3 = backgroundGo3.GetComponent<RectTransform>();
		backgroundGo4 = tr2.Find("Background4").gameObject;
		backgroundRect4 = backgroundGo4.GetComponent<RectTransform>();
		myBackgroundRect = null;
		
		//scale should be .0072 x and y for default, otherwise it scales weird with the sprite size
		
		isActive = false;
		
		currentlyOnPlayer = 1;
		
		// Starts fully transparent so UpdateStuff can fade it in. Only the outer group and the
		// first two text groups are ever faded.
		canvasGroup.alpha = 0f;
		textCanvasGroup.alpha = 0f;
		textCanvasGroup2.alpha = 0f;
		
		otherAgent = null;
		objectReal = null;
		
		previousRel = relStatus.Neutral;
		previousInnocence = false;
		// Scale .72 and offset -.14 are the starting points that the fade-in grows from.
		rectTransform.localScale = new Vector3(.0072f, .0072f, .0072f);
		curPosY = -.14f;
		curScale = .72f;
		
		
		StartCoroutine(CheckDistance());
		
		if (!gotPlayerText) {
			playerText = gc.nameDB.GetName("PlayerMarker", "Interface");
			player1Text = gc.nameDB.GetName("PlayerMarker1", "Interface");
			player2Text = gc.nameDB.GetName("PlayerMarker2", "Interface");
			player3Text = gc.nameDB.GetName("PlayerMarker3", "Interface");
			player4Text = gc.nameDB.GetName("PlayerMarker4", "Interface");
			gotPlayerText = true;
		}
	}
	
	void OnDisable() {
	}
	
	/// <summary>
	/// Registration in objectInfoListAll happens once per GameObject, here, and is undone only in
	/// OnDestroy. Pooled reuse therefore keeps the same entry.
	/// </summary>
	void Start () {
		if (gc.changeFont) {
			foreach (Text txt in tr.GetComponentsInChildren<Text>(true)) {
				gc.SetFont(txt);
			}
		}
		// Overrides the parent canvas order so the label draws at sorting order -3.
		canvas.overrideSorting = true;
		canvas.sortingOrder = -3;
		gc.objectInfoListAll.Add (this);
		
	}
	
	/// <summary>
	/// Every 0.1 s while active, clears isActive once the object is off camera, which starts the
	/// fade-out.
	/// </summary>
	IEnumerator CheckDistance()
	{
		while (isActive)
		{
			yield return new WaitForSeconds (0.1f);
			if (!playfieldObject.onCamera)
			{
				isActive = false;
			}
		}
	}

	/// <summary>
	/// Zeroes the alphas and restores the starting offset so a recycled label begins hidden.
	/// </summary>
	public void SetupForDestroy() {
		canvasGroup.alpha = 0f;
		textCanvasGroup.alpha = 0f;
		textCanvasGroup2.alpha = 0f;
		
		curScale -= 0f * Time.deltaTime * 60f;
		
		
		curPosY = -.14f;
	}
	
	/// <summary>
	/// Frees this player's slot on the object and, when all four slots are empty, marks the object
	/// as showing no label. Any exception in that block is swallowed, so list removal and recycling
	/// still happen. For example, an isPlayer of 0 gives index -1, and a null object also throws.
	/// </summary>
	public void DestroyMe() {
		try {
			playfieldObject.objectInfo[myAgent.isPlayer - 1] = null;
			if (playfieldObject.objectInfo[0] == null && playfieldObject.objectInfo[1] == null && playfieldObject.objectInfo[2] == null && playfieldObject.objectInfo[3] == null) {
				playfieldObject.showingObjectInfo = false;
			}
		} catch {
			
		}
		gc.objectInfoList.Remove (this);
		this.gameObject.Recycle();
	}
	
	void OnDestroy() {
		gc.objectInfoListAll.Remove(this);
	}

	/// <summary>
	/// Per-frame layout. UpdateStuff first advances the fade. Then the texts and the single visible
	/// background are chosen, the label is positioned, the background is sized to the widest used
	/// line, and finally the target is checked for whether it should stop being labelled.
	/// </summary>
	void LateUpdate () {
		if (!fakeActive)
			return;
		
		UpdateStuff ();
		
		// Each flag N means N lines are shown and selects backgroundRect N. For agents, exactly
		// one flag ends up true; in the ObjectReal branch none are set.
		bool useStatusText = false;
		bool useStatusText2 = false;
		bool useStatusText3 = false;
		bool useStatusText4 = false;
		
		if (otherAgent != null) {
			// Player agents get a two-line label: a player marker, or the unique ID in multiplayer
			// mode, above their character name in parentheses.
			if (otherAgent.isPlayer != 0) {
				myText.color = Color.white;
				myText2.color = Color.white;
				myBackgroundRect = backgroundRect2;
				
				if (backgroundGo.activeSelf) {
					backgroundGo.SetActive(false);
				}
				if (!backgroundGo2.activeSelf) {
					backgroundGo2.SetActive(true);
				}
				if (backgroundGo3.activeSelf) {
					backgroundGo3.SetActive(false);
				}
				
				if (backgroundGo4.activeSelf) {
					backgroundGo4.SetActive(false);
				}
				
				useStatusText2 = true;
				
				if (!gc.multiplayerMode) {
					// Single-player shows the generic marker. Co-op and four-player show the
					// numbered marker for isPlayer 1 to 4; other values leave the text unchanged.
					if (!gc.coopMode && !gc.fourPlayerMode) {
						myText.text = playerText;
					} else {
						if (otherAgent.isPlayer == 1) {
							myText.text = player1Text;
						} else if (otherAgent.isPlayer == 2) {
							myText.text = player2Text;
						} else if (otherAgent.isPlayer == 3) {
							myText.text = player3Text;
						} else if (otherAgent.isPlayer == 4) {
							myText.text = player4Text;
						}
					}
				} else {
					myText.text = otherAgent.playerUniqueID;
				}
				
				myText2.text = "(" + otherAgent.agentRealName + ")";
			} else {
				myText.text = otherAgent.agentRealName;
				// Agents with an owner ID above zero get a yellow name.
				if (otherAgent.ownerID > 0)
				{
					myText.color = new Color32(255, 225, 0, 255);
				}
				else
				{
					myText.color = Color.white;
				}

				// The relationship is how the labelled agent regards the viewer.
				relStatus tempRel = otherAgent.relationships.GetRelCode(myAgent);
				
				bool innocent = false;
				bool checkInnocence = false;
				
				// Guilt is evaluated only when the viewer is an enforcer or on the Cop big quest.
				if (myAgent.enforcer || myAgent.bigQuest == "Cop") {
					innocent = otherAgent.statusEffects.IsInnocent(myAgent);
					checkInnocence = true;
				}
				
				myText2.text = "";
				myText3.text = "";
				myText4.text = "";
				
				if (tempRel == relStatus.Hostile) {
					myText2.color = Color.red;
					myText2.text = "(" + InvInterface.hatefulName + ")";
					myBackgroundRect = backgroundRect2;
					
					useStatusText = false;
					useStatusText2 = true;
					useStatusText3 = false;
					useStatusText4 = false;
				} else if (tempRel == relStatus.Annoyed) {
					myText2.color = new Color32(255, 155, 0, 255);
					myText2.text = "(" + InvInterface.annoyedName + ")";
					
					myBackgroundRect = backgroundRect2;
					
					useStatusText = false;
					useStatusText2 = true;
					useStatusText3 = false;
					useStatusText4 = false;
				} else if (tempRel == relStatus.Friendly) {
					myText2.color = Color.cyan;
					myText2.text = "(" + InvInterface.friendlyName + ")";
					
					myBackgroundRect = backgroundRect2;
					
					useStatusText = false;
					useStatusText2 = true;
					useStatusText3 = false;
					useStatusText4 = false;
				} else if (tempRel == relStatus.Loyal) {
					myText2.color = Color.cyan;
					myText2.text = "(" + InvInterface.loyalName + ")";
					
					myBackgroundRect = backgroundRect2;
					
					useStatusText = false;
					useStatusText2 = true;
					useStatusText3 = false;
					useStatusText4 = false;
				} else if (tempRel == relStatus.Aligned) {
					myText2.color = Color.green;
					myText2.text = "(" + InvInterface.alignedName + ")";
					myBackgroundRect = backgroundRect2;
					
					useStatusText = false;
					useStatusText2 = true;
					useStatusText3 = false;
					useStatusText4 = false;
				} else if (tempRel == relStatus.Submissive) {
					myText2.color = Color.green;
					myText2.text = "(" + InvInterface.submissiveName + ")";
					myBackgroundRect = backgroundRect2;
					
					useStatusText = false;
					useStatusText2 = true;
					useStatusText3 = false;
					useStatusText4 = false;
				} else {
					myText2.text = "";
					myBackgroundRect = backgroundRect;
					
					useStatusText = true;
					useStatusText2 = false;
					useStatusText3 = false;
					useStatusText4 = false;
				}
				
				if (otherAgent.statusEffects.StatusEffectList.Count > 0) {
					if (useStatusText2) {
						myText3.color = Color.magenta;
						if (otherAgent.statusEffects.StatusEffectList.Count > 1) {
							myText3.text = "(" + gc.nameDB.GetName(otherAgent.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect") + "...)";
						} else {
							myText3.text = "(" + gc.nameDB.GetName(otherAgent.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect") + ")";
						}
						myBackgroundRect = backgroundRect3;
						
						useStatusText = false;
						useStatusText2 = false;
						useStatusText3 = true;
						useStatusText4 = false;
					} else {
						myText2.color = Color.magenta;
						if (otherAgent.statusEffects.StatusEffectList.Count > 1) {
							myText2.text = "(" + gc.nameDB.GetName(otherAgent.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect") + "...)";
						} else {
							myText2.text = "(" + gc.nameDB.GetName(otherAgent.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect") + ")";
						}
						myBackgroundRect = backgroundRect2;
						
						useStatusText = false;
						useStatusText2 = true;
						useStatusText3 = false;
						useStatusText4 = false;
					}
				}
				
				if (checkInnocence && !innocent) { 
					if (useStatusText3) {
						myText4.color = new Color32(255, 155, 0, 255);
						myText4.text = "(" + InvInterface.guiltyName + ")";
						myBackgroundRect = backgroundRect4;
						
						useStatusText = false;
						useStatusText2 = false;
						useStatusText3 = false;
						useStatusText4 = true;
					} else if (useStatusText2) {
						myText3.color = new Color32(255, 155, 0, 255);
						myText3.text = "(" + InvInterface.guiltyName + ")";
						myBackgroundRect = backgroundRect3;
						
						useStatusText = false;
						useStatusText2 = false;
						useStatusText3 = true;
						useStatusText4 = false;
					} else {
						myText2.color = new Color32(255, 155, 0, 255);
						myText2.text = "(" + InvInterface.guiltyName + ")";
						myBackgroundRect = backgroundRect2;
						
						useStatusText = false;
						useStatusText2 = true;
						useStatusText3 = false;
						useStatusText4 = false;
					}
				}
				
				if (myAgent.statusEffects.hasSpecialAbility("StealingGlove") && otherAgent.didPickpocket && otherAgent.isPlayer == 0 && otherAgent.objectMultAgent.emptyInventoryPickpocket) {
					if (useStatusText4) {
						myText4.text += " " + "<color=white>" + InvInterface.emptyName + "</color>";
					} else if (useStatusText3) {
						myText4.color = Color.white;
						myText4.text = InvInterface.emptyName;
						myBackgroundRect = backgroundRect4;
						
						useStatusText = false;
						useStatusText2 = false;
						useStatusText3 = false;
						useStatusText4 = true;
					} else if (useStatusText2) {
						myText3.color = Color.white;
						myText3.text = InvInterface.emptyName;
						myBackgroundRect = backgroundRect3;
						
						useStatusText = false;
						useStatusText2 = false;
						useStatusText3 = true;
						useStatusText4 = false;
					} else {
						myText2.color = Color.white;
						myText2.text = InvInterface.emptyName;
						myBackgroundRect = backgroundRect2;
						
						useStatusText = false;
						useStatusText2 = true;
						useStatusText3 = false;
						useStatusText4 = false;
					}
				}
				
				//activate/deactivate text backgrounds
				if (backgroundGo.activeSelf && !useStatusText) {
					// Each background is toggled only when its active state differs from its flag,
					// so frames with no change make no SetActive calls.
					backgroundGo.SetActive(false);
				} else if (!backgroundGo.activeSelf & useStatusText) {
					backgroundGo.SetActive(true);
				}
				
				if (backgroundGo2.activeSelf && !useStatusText2) {
					backgroundGo2.SetActive(false);
				} else if (!backgroundGo2.activeSelf & useStatusText2) {
					backgroundGo2.SetActive(true);
				}
				
				if (backgroundGo3.activeSelf && !useStatusText3) {
					backgroundGo3.SetActive(false);
				} else if (!backgroundGo3.activeSelf & useStatusText3) {
					backgroundGo3.SetActive(true);
				}
				
				if (backgroundGo4.activeSelf && !useStatusText4) {
					backgroundGo4.SetActive(false);
				} else if (!backgroundGo4.activeSelf & useStatusText4) {
					backgroundGo4.SetActive(true);
				}
				
				
			}
		} else if (objectReal != null) {
			// Non-agent objects show only their name sized against the plain background rect. The
			// background GameObjects' active states are not changed in this branch.
			myText.text = objectReal.objectRealRealName;
			myBackgroundRect = backgroundRect;
			
		}
		
		//just copies agent's current position, no movement involved
		tr.position = new Vector3(playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y - 0.72f + curPosY, -8f);

		// Scale is reapplied only when curScale has changed.
		if (tr.localScale.x != curScale)
			tr.localScale = new Vector3(curScale, curScale, curScale);
		
		float backgroundWidth = myTextRect.rect.width;
		float temp1 = backgroundWidth;
		
		float temp2 = myTextRect2.rect.width;
		if (temp2 > temp1 && (useStatusText2 || useStatusText3 || useStatusText4)) {
			backgroundWidth = temp2;
		}
		
		float temp3 = myTextRect3.rect.width;
		if (temp3 > temp1 && temp3 > temp2 && (useStatusText3 || useStatusText4)) {
			backgroundWidth = temp3;
		}
		
		float temp4 = myTextRect4.rect.width;
		if (temp4 > temp1 && temp4 > temp2 && temp4 > temp3 && (useStatusText4)) {
			backgroundWidth = temp4;
		}
		
		myBackgroundRect.sizeDelta = new Vector2(backgroundWidth * 0.5f + 30f, myBackgroundRect.sizeDelta.y);
		
		if (otherAgent != null) {
			// Because && binds tighter than ||, the resurrect exception applies only to death.
			// Invisibility or rogue-vision invisibility always starts the fade-out.
			if (otherAgent.dead && !otherAgent.resurrect || otherAgent.invisible || otherAgent.rogueVisionInvisible) {
				isActive = false;
			}
		}
		if (objectReal != null) {
			// A destroyed object also fades its label out.
			if (objectReal.destroyed) {
				isActive = false;
			}
		}
	}
	
	/// <summary>
	/// Rates are per 60 fps frame through the 60 * deltaTime factor. Dividing by timeScale cancels
	/// game slow motion, and a timeScale of 0 freezes everything. At 60 fps, fade-in at 0.25 per
	/// frame reaches full alpha in 4 frames; fade-out at 0.15 per frame reaches zero in 7 frames.
	/// </summary>
	public void UpdateStuff ()
	{
		float addCurScaleMult = 0.04f;
		float minCurScale = 1f;
		// Four-player split-screen uses a smaller final scale (0.8) and a slower scale step.
		if (gc.fourPlayerMode && gc.splitScreen) {
			addCurScaleMult = 0.03f;
			minCurScale = 0.8f;
		}
		
		
		if (!isActive && Time.timeScale > 0)
		{
			if (canvasGroup.alpha > 0)
			{
				canvasGroup.alpha -= 0.15f * Time.deltaTime * 60f * (1f / Time.timeScale);
				textCanvasGroup.alpha -= 0.15f * Time.deltaTime * 60f * (1f / Time.timeScale);
				textCanvasGroup2.alpha -= 0.15f * Time.deltaTime * 60f * (1f / Time.timeScale);
				
				curScale -= addCurScaleMult * Time.deltaTime * 60f * (1f / Time.timeScale);
				curPosY -= 0.02f * Time.deltaTime * 60f * (1f / Time.timeScale);
			}
			
			// Once fully faded, the label resets itself and recycles; DestroyMe also clears the
			// owner's slot.
			if (canvasGroup.alpha <= 0)
			{
				SetupForDestroy ();
				DestroyMe ();
			}
		}
		else if (Time.timeScale > 0)
		{
			if (canvasGroup.alpha < 1)
			{
				canvasGroup.alpha += 0.25f * Time.deltaTime * 60f * (1f / Time.timeScale);
				textCanvasGroup.alpha += 0.25f * Time.deltaTime * 60f * (1f / Time.timeScale);
				textCanvasGroup2.alpha += 0.25f * Time.deltaTime * 60f * (1f / Time.timeScale);
				
				curScale += addCurScaleMult * Time.deltaTime * 60f * (1f / Time.timeScale);
				curPosY += 0.02f * Time.deltaTime * 60f * (1f / Time.timeScale);
			}
			
			// Snaps to exact end values. Starting from .72, four steps of .04 reach only .88, so
			// the scale jumps to minCurScale here, and the offset settles at 0.
			if (canvasGroup.alpha >= 1)
			{
				canvasGroup.alpha = 1;
				textCanvasGroup.alpha = 1;
				textCanvasGroup2.alpha = 1;
				
				curScale = minCurScale;
				curPosY = 0f;
			}
		}
	}
}
