/*
 * Drives one agent's on-screen health bar, which has a static background image, a dynamic bar that
 * follows health, a second bar that follows after a delay, a flash overlay, a text label and a
 * face portrait. Awake only caches the game controller and resources, so RealAwake must run next
 * to find the named child objects, pick sprites and register this bar on the agent. RealStart then
 * sizes the bars, writes the text and starts the face setup. StartChange begins each change, and
 * physics steps or UpdateHealthBar calls route into UpdateStuff, which eases both bars toward
 * health divided by healthMax.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
	private GameController gc;

	public GameResources gr;

	public Agent agent;

	public GameObject face;

	public Text healthText;

	public bool healthBarChanging;

	/// <summary>
	/// While true, UpdateStuff eases the second bar on each call. It is set once
	/// healthBar2ChangeTime runs out and cleared when the bar reaches its target.
	/// </summary>
	public bool healthBar2Changing;

	public Image healthBarStaticImage;

	public Color healthBarStaticColor;

	public GameObject healthBarDynamic;

	public GameObject healthBarDynamic2;

	public Image healthBarDynamicImage;

	public Image healthBarDynamic2Image;

	public Color healthBarDynamic2Color;

	public CanvasGroup healthBarFlash;

	public Transform dTr;

	public Transform dTr2;

	/// <summary>
	/// Delay in seconds before the second bar starts to follow. StartChange resets it to 0.8.
	/// </summary>
	public float healthBar2ChangeTime;

	/// <summary>
	/// Keeps HealthBarFlashPeriodic looping. Clearing it ends the loop after the current wait.
	/// </summary>
	public bool healthBarFlashingPeriodic;

	public Sprite healthBarYellowSprite;

	public Sprite healthBarOrangeSprite;

	public Sprite healthBarRedSprite;

	public Sprite healthBarYellow_P1Sprite;

	public Sprite healthBarOrange_P1Sprite;

	public Sprite healthBarRed_P1Sprite;

	public Sprite healthBarYellow_P2Sprite;

	public Sprite healthBarOrange_P2Sprite;

	public Sprite healthBarRed_P2Sprite;

	public Sprite healthBarYellow_P3Sprite;

	public Sprite healthBarOrange_P3Sprite;

	public Sprite healthBarRed_P3Sprite;

	public Sprite healthBarYellow_P4Sprite;

	public Sprite healthBarOrange_P4Sprite;

	public Sprite healthBarRed_P4Sprite;

	private string healthName;

	/// <summary>
	/// Cached scale of the dynamic bar. HealthBarChange eases from this value rather than rereading
	/// dTr, and UpdateStuff compares it to the target, so SetHealthBar must seed it first.
	/// </summary>
	public Vector3 myLocalScale;

	/// <summary>
	/// Runs before RealAwake and only caches the controller and resources that RealAwake reads.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
	}

	/// <summary>
	/// Children are found by exact name, so renaming HealthBarStatic, HealthBarDynamic,
	/// HealthBarDynamic2, HealthBarText or the sibling HealthBarFace breaks this lookup. The agent
	/// comes from the nearest NonClickableGUI parent. Per-player sprites are loaded only in
	/// four-player mode, before SetHealthBarSprite reads them.
	/// </summary>
	public void RealAwake()
	{
		healthBarStaticImage = base.transform.Find("HealthBarStatic").GetComponent<Image>();
		healthBarStaticColor = healthBarStaticImage.color;
		healthBarFlash = base.transform.Find("HealthBarFlash").GetComponent<CanvasGroup>();
		healthBarDynamic = base.transform.Find("HealthBarDynamic").gameObject;
		healthBarDynamicImage = base.transform.Find("HealthBarDynamic").GetComponent<Image>();
		dTr = healthBarDynamic.transform;
		healthBarDynamic2 = base.transform.Find("HealthBarDynamic2").gameObject;
		healthBarDynamic2Image = base.transform.Find("HealthBarDynamic2").GetComponent<Image>();
		healthBarDynamic2Color = healthBarDynamic2Image.color;
		dTr2 = healthBarDynamic2.transform;
		healthText = base.transform.Find("HealthBarText").GetComponent<Text>();
		agent = base.transform.GetComponentInParent<NonClickableGUI>().agent;
		face = base.transform.parent.transform.Find("HealthBarFace").gameObject;
		agent.healthBar = this;
		healthBarYellowSprite = gr.gui[3];
		healthBarOrangeSprite = gr.gui[1];
		healthBarRedSprite = gr.gui[2];
		if (gc.fourPlayerMode)
		{
			healthBarYellow_P1Sprite = gr.gui[6];
			healthBarOrange_P1Sprite = gr.gui[4];
			healthBarRed_P1Sprite = gr.gui[5];
			healthBarYellow_P2Sprite = gr.gui[9];
			healthBarOrange_P2Sprite = gr.gui[7];
			healthBarRed_P2Sprite = gr.gui[8];
			healthBarYellow_P3Sprite = gr.gui[12];
			healthBarOrange_P3Sprite = gr.gui[10];
			healthBarRed_P3Sprite = gr.gui[11];
			healthBarYellow_P4Sprite = gr.gui[15];
			healthBarOrange_P4Sprite = gr.gui[13];
			healthBarRed_P4Sprite = gr.gui[14];
		}
		SetHealthBarSprite();
		healthName = gc.nameDB.GetName("Health", "Interface");
	}

	/// <summary>
	/// Re-registers this bar on the agent without repeating the child lookups.
	/// </summary>
	public void RealAwakeB()
	{
		agent.healthBar = this;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Requires RealAwake first, since it reads agent, dTr, dTr2 and healthText.
	/// </summary>
	public void RealStart()
	{
		SetHealthBar();
		UpdateHealthText();
		StartCoroutine(WaitToSetupFace());
	}

	public void RealStartB()
	{
		StartCoroutine(WaitToSetupFace());
	}

	/// <summary>
	/// Outside four-player mode every agent uses the shared sprite set. In four-player mode, an
	/// isPlayer value other than 1 to 4 leaves the sprites as they were.
	/// </summary>
	public void SetHealthBarSprite()
	{
		if (!gc.fourPlayerMode)
		{
			healthBarStaticImage.sprite = healthBarRedSprite;
			healthBarDynamicImage.sprite = healthBarYellowSprite;
			healthBarDynamic2Image.sprite = healthBarOrangeSprite;
		}
		else if (agent.isPlayer == 1)
		{
			healthBarStaticImage.sprite = healthBarRed_P1Sprite;
			healthBarDynamicImage.sprite = healthBarYellow_P1Sprite;
			healthBarDynamic2Image.sprite = healthBarOrange_P1Sprite;
		}
		else if (agent.isPlayer == 2)
		{
			healthBarStaticImage.sprite = healthBarRed_P2Sprite;
			healthBarDynamicImage.sprite = healthBarYellow_P2Sprite;
			healthBarDynamic2Image.sprite = healthBarOrange_P2Sprite;
		}
		else if (agent.isPlayer == 3)
		{
			healthBarStaticImage.sprite = healthBarRed_P3Sprite;
			healthBarDynamicImage.sprite = healthBarYellow_P3Sprite;
			healthBarDynamic2Image.sprite = healthBarOrange_P3Sprite;
		}
		else if (agent.isPlayer == 4)
		{
			healthBarStaticImage.sprite = healthBarRed_P4Sprite;
			healthBarDynamicImage.sprite = healthBarYellow_P4Sprite;
			healthBarDynamic2Image.sprite = healthBarOrange_P4Sprite;
		}
	}

	/// <summary>
	/// Polls once per frame until gc.loadComplete is set, then builds the face.
	/// </summary>
	public IEnumerator WaitToSetupFace()
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}
		SetupFace();
	}

	/// <summary>
	/// Skips one frame, then waits for a non-empty hair type, because SetupFace builds the hair
	/// sprite key from it.
	/// </summary>
	public IEnumerator SetupFaceAfterTick()
	{
		yield return null;
		while (agent.agentHitboxScript.hairType == "" || agent.agentHitboxScript.hairType == null)
		{
			yield return null;
		}
		SetupFace();
	}

	/// <summary>
	/// Copies the agent's look onto the portrait. Sprite keys are the appearance type plus an S
	/// suffix. Dictionary lookups throw on a missing key, except the custom eyes lookup, whose
	/// error is swallowed and leaves the previous eyes sprite in place.
	/// </summary>
	public void SetupFace()
	{
		if (agent.usesNewHead)
		{
			face.transform.Find("Head").GetComponent<Image>().color = AgentHitbox.skinClear;
		}
		else
		{
			face.transform.Find("Head").GetComponent<Image>().color = agent.agentHitboxScript.skinColor;
		}
		if (agent.agentName == "Slavemaster")
		{
			face.transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic["SlavemasterMaskSpecialS"];
		}
		else
		{
			face.transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[agent.agentHitboxScript.hairType + "S"];
		}
		face.transform.Find("Hair").GetComponent<Image>().color = agent.agentHitboxScript.hairColor;
		if (agent.agentHitboxScript.hairType != null)
		{
			// Sizes the hair image to the sprite's bounds times 100. For example, bounds of 0.32
			// by 0.2 give a size of 32 by 20.
			Vector2 sizeDelta = new Vector2(gr.hairDic[agent.agentHitboxScript.hairType + "S"].bounds.size.x * 100f, gr.hairDic[agent.agentHitboxScript.hairType + "S"].bounds.size.y * 100f);
			face.transform.Find("Hair").GetComponent<RectTransform>().sizeDelta = sizeDelta;
		}
		// Empty or None means no facial hair, so the image is hidden instead of being looked up.
		if (agent.agentHitboxScript.facialHairType == "" || agent.agentHitboxScript.facialHairType == "None")
		{
			face.transform.Find("FacialHair").gameObject.SetActive(value: false);
		}
		else
		{
			face.transform.Find("FacialHair").gameObject.SetActive(value: true);
			face.transform.Find("FacialHair").GetComponent<Image>().sprite = gr.facialHairDic[agent.agentHitboxScript.facialHairType + "S"];
		}
		face.transform.Find("FacialHair").GetComponent<Image>().color = agent.agentHitboxScript.facialHairColor;
		// New-style heads use the clear skin colour for the eyes too. Certain named agents get
		// fixed eye colours and sprites, custom agents use their own eye colour, and all other
		// agents get white default eyes.
		if (agent.usesNewHead)
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = AgentHitbox.skinClear;
			face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesS"];
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
		}
		else if (agent.agentName == "ShapeShifter")
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = Color.red;
			face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesS"];
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
		}
		else if (agent.agentName == "Zombie")
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = Color.yellow;
			face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesZombieS"];
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
		}
		else if (agent.agentName == "Cannibal")
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = Color.white;
			face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesCannibalS"];
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["HeadCannibal"];
		}
		else if (agent.agentName == "Custom")
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = agent.agentHitboxScript.eyesColor;
			if (agent.customCharacterData != null)
			{
				try
				{
					face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic[agent.customCharacterData.eyesType + "S"];
				}
				catch
				{
				}
			}
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
		}
		else
		{
			face.transform.Find("Eyes").GetComponent<Image>().color = Color.white;
			face.transform.Find("Eyes").GetComponent<Image>().sprite = gr.eyesDic["EyesS"];
			face.transform.Find("Head").GetComponent<Image>().sprite = gr.headDic["Head"];
		}
	}

	/// <summary>
	/// The dynamic bar begins easing at once, while the second bar holds for 0.8 seconds before
	/// following. Coroutines cannot start on an inactive object, so the flash is skipped when this
	/// bar or the GUI is hidden.
	/// </summary>
	public void StartChange()
	{
		healthBarChanging = true;
		healthBar2Changing = false;
		healthBar2ChangeTime = 0.8f;
		UpdateHealthText();
		if (base.gameObject.activeSelf && gc.nonClickableGUI.gameObject.activeSelf)
		{
			StartCoroutine(HealthBarFlash());
		}
	}

	/// <summary>
	/// Shows the flash overlay for exactly one frame.
	/// </summary>
	public IEnumerator HealthBarFlash()
	{
		healthBarFlash.alpha = 1f;
		yield return null;
		healthBarFlash.alpha = 0f;
	}

	/// <summary>
	/// The flag is checked before each one-second wait, so clearing it during a wait still gives
	/// one last flash.
	/// </summary>
	public IEnumerator HealthBarFlashPeriodic()
	{
		while (healthBarFlashingPeriodic)
		{
			yield return new WaitForSeconds(1f);
			StartCoroutine(HealthBarFlash());
		}
	}

	public void UpdateHealthText()
	{
		// Clamps health to between 0 and healthMax, then truncates it. For example, health of -5
		// out of 100 shows 0/100, and health above the maximum shows the maximum.
		float num = Mathf.Clamp(agent.health, 0f, agent.healthMax);
		healthText.text = healthName + ": " + (int)num + "/" + agent.healthMax;
	}

	public void SetHealthBar()
	{
		// Snaps both bars to the health fraction without easing. For example, 30 out of 120 gives
		// a width scale of 0.25.
		float num = (float)agent.health / (float)agent.healthMax;
		dTr.localScale = new Vector3(num, dTr.localScale.y, dTr.localScale.z);
		dTr2.localScale = new Vector3(num, dTr2.localScale.y, dTr2.localScale.z);
		// SuperchargeHealth overrides the fraction and always shows a full bar.
		if (agent.GetComponent<StatusEffects>().hasTrait("SuperchargeHealth"))
		{
			dTr.localScale = new Vector3(1f, dTr.localScale.y, dTr.localScale.z);
			dTr2.localScale = new Vector3(1f, dTr2.localScale.y, dTr2.localScale.z);
		}
		// Seeds the cache that HealthBarChange and UpdateStuff compare against.
		myLocalScale = dTr.localScale;
	}

	public void HealthBarChange()
	{
		float num = Mathf.Clamp((float)agent.health / (float)agent.healthMax, 0f, 1f);
		// Moves 20% of the remaining gap per call. For example, going from 1.0 toward 0.5 gives
		// 0.9, then 0.82, and so on.
		float x = Mathf.Lerp(myLocalScale.x, num * 1f, 0.2f);
		dTr.localScale = new Vector3(x, myLocalScale.y, myLocalScale.z);
		myLocalScale = dTr.localScale;
		// Counts as arrived once within 0.001 of the target.
		if (myLocalScale.x <= num * 1f + 0.001f && myLocalScale.x >= num * 1f - 0.001f)
		{
			healthBarChanging = false;
		}
		if (myLocalScale.x < 0f)
		{
			dTr.localScale = new Vector3(0f, myLocalScale.y, myLocalScale.z);
		}
		if (agent.statusEffects.hasTrait("SuperchargeHealth"))
		{
			dTr.localScale = new Vector3(1f, myLocalScale.y, myLocalScale.z);
		}
		// Re-caches after the overrides so that the next call eases from what is actually drawn.
		myLocalScale = dTr.localScale;
	}

	public void HealthBar2Change()
	{
		float num = Mathf.Clamp((float)agent.health / (float)agent.healthMax, 0f, 1f);
		// Eases at half the dynamic bar's rate, 10% per call. For example, going from 1.0 toward
		// 0.5 gives 0.95.
		float x = Mathf.Lerp(dTr2.localScale.x, num * 1f, 0.1f);
		dTr2.localScale = new Vector3(x, dTr2.localScale.y, dTr2.localScale.z);
		if (dTr2.localScale.x <= num * 1f + 0.001f && dTr2.localScale.x >= num * 1f - 0.001f)
		{
			healthBar2Changing = false;
		}
		if (dTr2.localScale.x < 0f)
		{
			dTr2.localScale = new Vector3(0f, dTr2.localScale.y, dTr2.localScale.z);
		}
		if (agent.statusEffects.hasTrait("SuperchargeHealth"))
		{
			dTr2.localScale = new Vector3(1f, dTr2.localScale.y, dTr2.localScale.z);
		}
	}

	/// <summary>
	/// Snaps the second bar straight to the target. UpdateStuff calls this while loading is
	/// incomplete.
	/// </summary>
	public void HealthBar2Set()
	{
		float num = Mathf.Clamp((float)agent.health / (float)agent.healthMax, 0f, 1f);
		float x = num;
		dTr2.localScale = new Vector3(x, dTr2.localScale.y, dTr2.localScale.z);
		if (dTr2.localScale.x <= num * 1f + 0.001f && dTr2.localScale.x >= num * 1f - 0.001f)
		{
			healthBar2Changing = false;
		}
		if (dTr2.localScale.x < 0f)
		{
			dTr2.localScale = new Vector3(0f, dTr2.localScale.y, dTr2.localScale.z);
		}
		if (agent.statusEffects.hasTrait("SuperchargeHealth"))
		{
			dTr2.localScale = new Vector3(1f, dTr2.localScale.y, dTr2.localScale.z);
		}
	}

	public void UpdateStuff()
	{
		// Nothing moves until game events have started.
		if (!gc.gameEventsStarted)
		{
			return;
		}
		float num = Mathf.Clamp((float)agent.health / (float)agent.healthMax, 0f, 1f);
		// The dynamic bar eases whenever its cached scale is more than 0.001 off target, whatever
		// the value of healthBarChanging.
		if (!(myLocalScale.x <= num * 1f + 0.001f) || !(myLocalScale.x >= num * 1f - 0.001f))
		{
			HealthBarChange();
		}
		if (!gc.loadComplete)
		{
			HealthBar2Set();
		}
		if (healthBar2Changing)
		{
			HealthBar2Change();
		}
		else if (healthBar2ChangeTime > 0f)
		{
			// Counts down the second bar's delay. At timeScale 0.2 or below, the delay drains five
			// times faster, so 0.8 seconds takes only 0.16 seconds of scaled time.
			if (Time.timeScale > 0.2f)
			{
				healthBar2ChangeTime -= Time.deltaTime;
			}
			else
			{
				healthBar2ChangeTime -= Time.deltaTime * 5f;
			}
			// Once the delay runs out, the second bar starts easing on the next call.
			if (healthBar2ChangeTime <= 0f)
			{
				healthBar2Changing = true;
			}
		}
	}

	/// <summary>
	/// Drives the bar only at timeScale 0.2 or below, which is the range FixedUpdate skips, so only
	/// one of the two drives it at any time scale.
	/// </summary>
	public void UpdateHealthBar()
	{
		if (Time.timeScale <= 0.2f)
		{
			UpdateStuff();
		}
	}

	/// <summary>
	/// Above timeScale 0.2 the bars advance once per physics step. Each Lerp step happens per call,
	/// so the easing speed follows the physics rate.
	/// </summary>
	private void FixedUpdate()
	{
		if (Time.timeScale > 0.2f)
		{
			UpdateStuff();
		}
	}
}
