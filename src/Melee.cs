/*
 * Runs an agent's close-range weapon: the swing, the throw, and the sprites for the arms and held
 * items. Awake finds its parts by walking a fixed transform hierarchy, and Start shares one set of
 * materials through spawnerMain. An attack flows from Attack(PlayfieldObject) or AttackSpecial
 * into CheckAttack. CheckAttack either queues a follow-up while a swing animation plays or calls
 * Attack(bool), which aims the container, sends the attack through objectMult and sets each
 * weapon's animation, hitbox, lunge and cooldown. ShowMelee makes the swing visible and starts a
 * one-second failsafe, and HideMelee and RevertAllVars undo that state. MeleeLateUpdate then keeps
 * the container depth and the held-item sprites in line with the equipped weapon and special
 * ability.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Melee : PlayfieldObject
{
	public string meleeType;

	public InvItem invItem;

	public Agent agent;

	/// <summary>
	/// Cleared by HideMelee and RevertAllVars; if it is still true one second after ShowMelee,
	/// DisableFailsafe treats the swing as stuck.
	/// </summary>
	public bool canDamage;

	/// <summary>
	/// Set by Attack(PlayfieldObject) and AttackSpecial just before CheckAttack, so Attack(bool)
	/// and Throw can turn the container toward it in the remote and AI branches.
	/// </summary>
	public PlayfieldObject attackObject;

	/// <summary>
	/// Used as the aim point when attackObject is null, through RotateToPositionTr in the remote
	/// branches of Attack(bool) and Throw.
	/// </summary>
	public Vector3 attackPosition;

	public int meleeState;

	public BoxCollider2D boxCollider2D;

	public Movement movement;

	public MeshRenderer meshRendererMelee;

	public MeshRenderer meshRendererMeleeH;

	public MeshRenderer meshRendererArm1;

	public MeshRenderer meshRendererArm2;

	public tk2dSprite meleeSprite;

	public tk2dSprite arm1Sprite;

	public tk2dSprite arm2Sprite;

	public Renderer meleeSpriteRenderer;

	public Renderer arm1SpriteRenderer;

	public Renderer arm2SpriteRenderer;

	public Renderer realArm1;

	public Renderer realArm2;

	public tk2dSprite realArm2Sprite;

	public tk2dSprite realArm2HSprite;

	public Material meleeOff;

	public Material arm1Off;

	public Material arm2Off;

	public Material meleeLightUp;

	public Material arm1LightUp;

	public Material arm2LightUp;

	public Transform meleeTr;

	public Transform arm1Tr;

	public Transform arm2Tr;

	public Animator meleeContainerAnim;

	public Transform meleeContainerTr;

	public Transform meleeContainer2Tr;

	public Movement meleeContainerMovement;

	public MeleeContainer meleeContainer;

	public MeleeColliders meleeColliders;

	/// <summary>
	/// ShowMelee sets this to 100 and HideMelee sets it to 0.
	/// </summary>
	public float visibleTime;

	/// <summary>
	/// The item whose sprite ShowMelee put on screen; null once HideMelee or RevertAllVars runs.
	/// </summary>
	public InvItem visibleMelee;

	/// <summary>
	/// The swing's hitbox; Attack(bool) writes its default collider size and offset for each
	/// weapon, and ShowMelee empties its objectList.
	/// </summary>
	public MeleeHitbox meleeHitbox;

	/// <summary>
	/// CheckAttack starts an attack only while this is true on agent.melee; Attack(bool) and Throw
	/// set it false when they begin.
	/// </summary>
	public bool canAttackAgain;

	/// <summary>
	/// Set by CheckAttack when an attack is requested while attackAnimPlaying is true, so the
	/// request is kept instead of starting a second swing.
	/// </summary>
	public bool didAttackAgain;

	/// <summary>
	/// Records whether the queued follow-up request was for the special ability.
	/// </summary>
	public bool didAttackAgainSpecial;

	/// <summary>
	/// False during most swings; the MeleeMobility traits set it back to true, and DisableFailsafe
	/// treats a false value as a sign the swing is stuck.
	/// </summary>
	public bool canMove;

	/// <summary>
	/// Set by Throw before ShowMelee, so ShowMelee shows no weapon sprite and MeleeLateUpdate
	/// treats the weapon as not mid-swing; HideMelee clears it.
	/// </summary>
	public bool throwing;

	public bool depletedDuringThisAttack;

	public int depletedDuringThisAttackAmount;

	public bool successfullyBackstabbed;

	public bool successfullySleepKilled;

	/// <summary>
	/// Set in Attack(bool) when a backstab is possible; a swing that shows a trail then plays the
	/// knife animation instead.
	/// </summary>
	public bool mustDoBackstab;

	public GameObject particles;

	public GameObject hitParticles;

	public Transform hitParticlesTr;

	/// <summary>
	/// True for swings that hide both real arms, such as the sword group, Blowtorch and Chainsaw;
	/// MeleeLateUpdate reads it when deciding whether to draw the special-ability arm.
	/// </summary>
	public bool twoHandSwing;

	/// <summary>
	/// Scale for heldItem2 when it shows a thrown weapon other than TossItem.
	/// </summary>
	public Vector3 heldItemScale;

	/// <summary>
	/// Extra factor used when the agent's sprite x scale is between 0.65 and 0.67. For example, the
	/// container scale becomes 1.3 × 1.5 = 1.95.
	/// </summary>
	public Vector3 diminutiveScale;

	/// <summary>
	/// Base local scale that Attack(bool) gives the melee container on every swing.
	/// </summary>
	public Vector3 meleeScale;

	public bool fakeHitAgent;

	public Transform meleeHelperTr;

	public string animClass;

	/// <summary>
	/// Name of the weapon whose sprite was last applied to the held-item sprites, so
	/// MeleeLateUpdate calls SetSprite only when the equipped weapon changes.
	/// </summary>
	public string specialEquippedName;

	public string specialAbilityName;

	/// <summary>
	/// Names cached with specialAbilityName so MeleeLateUpdate sets the special-ability arm sprites
	/// only when the equipped weapon changes.
	/// </summary>
	public string equippedItemName;

	/// <summary>
	/// When true, Attack(bool) uses the 400 lunge distance and a slower animation, adds "Lunge" to
	/// animClass, and CheckAttack lets the attack through even if the item is not a melee weapon.
	/// </summary>
	public bool specialLunge;

	/// <summary>
	/// Set by ShowMelee. While it is true, CheckAttack queues further requests instead of starting
	/// a new swing.
	/// </summary>
	public bool attackAnimPlaying;

	/// <summary>
	/// The failsafe coroutine that ShowMelee started last; it is stopped and replaced on every new
	/// ShowMelee call.
	/// </summary>
	private Coroutine disableFailSafeCoroutine;

	/// <summary>
	/// Goes up on each ShowMelee call. A failsafe acts only if the count it captured still matches
	/// after its one-second wait.
	/// </summary>
	private int failSafeCount;

	public int defaultDamage = 10;

	/// <summary>
	/// Set by ShowMelee. It makes MeleeLateUpdate position the container even while the fist is
	/// equipped, and is cleared at the end of that pass.
	/// </summary>
	public bool refreshWeapon;

	public List<Vector2> attackPositionList = new List<Vector2>();

	/// <summary>
	/// RevertAllVars clears this list and recentFakeHitObjectTimers together.
	/// </summary>
	public List<GameObject> recentFakeHitObjects = new List<GameObject>();

	public List<float> recentFakeHitObjectTimers = new List<float>();

	/// <summary>
	/// Returns every per-attack flag, scale and cached name to its starting value so the component
	/// can be reused. It needs agent and agentHitboxScript to be set, because it recolours both
	/// swing arms to the skin colour and hides the held-item renderers.
	/// </summary>
	public void RevertAllVars()
	{
		this.canDamage = false;
		this.attackObject = null;
		this.attackPosition = Vector3.zero;
		this.attackPositionList.Clear();
		this.meleeState = 0;
		this.visibleTime = 0f;
		this.visibleMelee = null;
		this.canAttackAgain = true;
		this.didAttackAgain = false;
		this.didAttackAgainSpecial = false;
		this.canMove = true;
		this.throwing = false;
		this.depletedDuringThisAttack = false;
		this.depletedDuringThisAttackAmount = 0;
		this.successfullyBackstabbed = false;
		this.successfullySleepKilled = false;
		this.mustDoBackstab = false;
		this.twoHandSwing = false;
		this.heldItemScale = new Vector3(0.7f, 0.7f, 1f);
		this.diminutiveScale = new Vector3(1.5f, 1.5f, 1f);
		this.meleeScale = new Vector3(1.3f, 1.3f, 1f);
		this.fakeHitAgent = false;
		this.recentFakeHitObjects.Clear();
		this.recentFakeHitObjectTimers.Clear();
		this.arm1Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.arm2Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.specialLunge = false;
		this.attackAnimPlaying = false;
		this.refreshWeapon = false;
		// Turns off the hitbox directly, as the failsafe does, rather than waiting for a swing to
		// end.
		this.meleeHitbox.SetDisabled();
		this.agent.agentHitboxScript.heldItem.GetComponent<Renderer>().enabled = false;
		this.agent.agentHitboxScript.heldItem2.GetComponent<Renderer>().enabled = false;
		this.specialEquippedName = "";
		this.equippedItemName = "";
		this.specialAbilityName = "";
		// Drops only the handle. failSafeCount returns to 0, so later ShowMelee calls count from 1
		// again.
		this.disableFailSafeCoroutine = null;
		this.failSafeCount = 0;
	}

	/// <summary>
	/// Collects every reference the component uses by position in the prefab hierarchy. A change to
	/// the nesting depth or the child order makes these lookups return the wrong object or fail.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		// The owning Agent sits exactly five parents above this object.
		this.agent = base.transform.parent.transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<Agent>();
		this.movement = base.GetComponent<Movement>();
		// GetComponentInChildren returns the first BoxCollider2D it finds, searching this object
		// first.
		this.boxCollider2D = base.GetComponentInChildren<BoxCollider2D>();
		this.meshRendererArm1 = base.transform.GetChild(0).GetComponent<MeshRenderer>();
		this.meshRendererArm2 = base.transform.GetChild(1).GetComponent<MeshRenderer>();
		// The agent's real (non-swing) arms come from the AgentHitbox on the agent's first child's
		// first child. These are the renderers that swings hide and HideMelee shows again.
		this.realArm1 = this.agent.transform.GetChild(0).transform.GetChild(0).GetComponent<AgentHitbox>().arm1.GetComponent<Renderer>();
		this.realArm2 = this.agent.transform.GetChild(0).transform.GetChild(0).GetComponent<AgentHitbox>().arm2.GetComponent<Renderer>();
		this.realArm2Sprite = this.realArm2.GetComponent<tk2dSprite>();
		this.realArm2HSprite = this.realArm2.transform.Find("Arm2H").GetComponent<tk2dSprite>();
		// The weapon mesh is the first child of arm 1, and its "H" variant is the first child of
		// that weapon mesh.
		this.meshRendererMelee = this.meshRendererArm1.transform.GetChild(0).GetComponent<MeshRenderer>();
		this.meshRendererMeleeH = this.meshRendererMelee.transform.GetChild(0).GetComponent<MeshRenderer>();
		this.arm1Sprite = base.transform.GetChild(0).GetComponent<tk2dSprite>();
		this.arm2Sprite = base.transform.GetChild(1).GetComponent<tk2dSprite>();
		this.meleeSprite = this.arm1Sprite.transform.GetChild(0).GetComponent<tk2dSprite>();
		this.arm1SpriteRenderer = this.arm1Sprite.GetComponent<Renderer>();
		this.arm2SpriteRenderer = this.arm2Sprite.GetComponent<Renderer>();
		this.meleeSpriteRenderer = this.meleeSprite.GetComponent<Renderer>();
		// Same object as meleeSprite's transform: the weapon hangs under arm 1, so it follows that
		// arm's animated motion.
		this.meleeTr = this.arm1Sprite.transform.GetChild(0).transform;
		this.arm1Tr = this.arm1Sprite.transform;
		this.arm2Tr = this.arm2Sprite.transform;
		// The Animator and the Movement used for aiming both sit two parents up, on the container
		// that rotates as a whole toward the target.
		this.meleeContainerAnim = base.transform.parent.transform.parent.GetComponent<Animator>();
		this.meleeContainerTr = base.transform.parent.transform.parent;
		this.meleeContainer2Tr = base.transform.parent;
		this.meleeContainerMovement = base.transform.parent.transform.parent.GetComponent<Movement>();
		this.meleeContainer = this.meleeContainerTr.GetComponent<MeleeContainer>();
		this.meleeHelperTr = base.transform.parent.transform.parent.transform.GetChild(0).transform;
		this.meleeColliders = this.meleeContainer2Tr.GetChild(1).GetComponent<MeleeColliders>();
		// Caches the colliders' GameObject so DisableFailsafe can check activeSelf.
		this.meleeColliders.go = this.meleeColliders.gameObject;
		this.meleeHitbox = base.GetComponentInChildren<MeleeHitbox>();
		this.hitParticles = this.arm1Sprite.transform.Find("HitParticles").gameObject;
		this.hitParticlesTr = this.hitParticles.transform;
		this.heldItemScale = new Vector3(0.7f, 0.7f, 1f);
		this.diminutiveScale = new Vector3(1.5f, 1.5f, 1f);
		this.meleeScale = new Vector3(1.3f, 1.3f, 1f);
		this.objectName = "Melee";
		this.playfieldObjectType = "Melee";
		// Kept off until ShowMelee enables it, and HideMelee turns it off again.
		this.meleeContainerAnim.enabled = false;
		this.playfieldObjectMelee = this;
		this.isMelee = true;
	}

	/// <summary>
	/// Copies the GUI references from the agent so CheckAttack can read interface state, hides the
	/// swing, and takes the shared off and light-up materials.
	/// </summary>
	private void Start()
	{
		this.canAttackAgain = true;
		this.mainGUI = this.agent.mainGUI;
		this.worldSpaceGUI = this.agent.worldSpaceGUI;
		this.arm1Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.arm2Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.HideMelee();
		this.agent.agentHitboxScript.heldItem.GetComponent<Renderer>().enabled = false;
		this.agent.agentHitboxScript.heldItem2.GetComponent<Renderer>().enabled = false;
		this.canMove = true;
		// The spawnerMain flag makes this block run once for all Melee components. Later instances
		// only copy the references below.
		if (!this.gc.spawnerMain.setMeleeMaterials)
		{
			this.gc.spawnerMain.setMeleeMaterials = true;
			// Both arm "off" materials are the same agentsMaterial object and the weapon uses
			// itemsMaterial, so the shader set next is applied to those shared materials
			// themselves.
			this.gc.spawnerMain.meleeArm1Off = this.gc.spawnerMain.agentsMaterial;
			this.gc.spawnerMain.meleeArm2Off = this.gc.spawnerMain.agentsMaterial;
			this.gc.spawnerMain.meleeOff = this.gc.spawnerMain.itemsMaterial;
			this.gc.spawnerMain.meleeArm1Off.shader = this.agent.defaultShader;
			this.gc.spawnerMain.meleeArm2Off.shader = this.agent.defaultShader;
			this.gc.spawnerMain.meleeOff.shader = this.agent.defaultShader;
			// Instantiate gives each light-up variant its own copy, so switching its shader to
			// lightUpShader leaves the "off" material unchanged.
			this.gc.spawnerMain.meleeArm1LightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.meleeArm1Off);
			this.gc.spawnerMain.meleeArm1LightUp.shader = this.gc.lightUpShader;
			this.gc.spawnerMain.meleeArm2LightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.meleeArm2Off);
			this.gc.spawnerMain.meleeArm2LightUp.shader = this.gc.lightUpShader;
			this.gc.spawnerMain.meleeLightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.meleeOff);
			this.gc.spawnerMain.meleeLightUp.shader = this.gc.lightUpShader;
		}
		this.arm1Off = this.gc.spawnerMain.meleeArm1Off;
		this.arm2Off = this.gc.spawnerMain.meleeArm2Off;
		this.meleeOff = this.gc.spawnerMain.meleeOff;
		this.arm1LightUp = this.gc.spawnerMain.meleeArm1LightUp;
		this.arm2LightUp = this.gc.spawnerMain.meleeArm2LightUp;
		this.meleeLightUp = this.gc.spawnerMain.meleeLightUp;
	}

	/// <summary>
	/// Writes the cooldown onto the agent. CheckAttack refuses to start an attack until
	/// agent.weaponCooldown is 0 or less.
	/// </summary>
	public void SetWeaponCooldown(float cooldownTime)
	{
		this.agent.weaponCooldown = cooldownTime;
	}

	public void Attack(PlayfieldObject myAttackObject)
	{
		// Stored before CheckAttack so that Attack(bool), if it runs, aims at this object.
		this.attackObject = myAttackObject;
		this.CheckAttack(false);
	}

	public void AttackSpecial(PlayfieldObject myAttackObject)
	{
		this.attackObject = myAttackObject;
		this.CheckAttack(true);
	}

	/// <summary>
	/// Convenience overload for a throw with no item passed and noMoreLeft set to false.
	/// </summary>
	public void Throw()
	{
		this.Throw(false, null);
	}

	/// <summary>
	/// Starts a throw. It shows the swing with no weapon sprite (throwing is set first), aims the
	/// container the same way Attack(bool) does for each controller case, and hands the actual
	/// throw to objectMult.ThrowItem where a branch calls it. It ends by setting a one-second
	/// cooldown and playing the punch animation.
	/// </summary>
	public void Throw(bool noMoreLeft, InvItem myItem)
	{
		this.throwing = true;
		this.ShowMelee(false);
		this.canAttackAgain = false;
		this.didAttackAgain = false;
		if (this.agent.gun.visibleGun != null)
		{
			this.agent.gun.HideGun();
		}
		bool usesSpecialMeleeArm = false;
		if (this.agent.inventory.equippedSpecialAbility != null && this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
		{
			usesSpecialMeleeArm = true;
		}
		// One real arm is hidden so that only the animated swing arm is drawn. When the equipped
		// special ability has its own melee texture, arm 1 is hidden instead of arm 2.
		if (usesSpecialMeleeArm)
		{
			this.realArm1.enabled = false;
		}
		else
		{
			this.realArm2.enabled = false;
		}
		// Local player in control. Keyboard without trackpad mode aims at the mouse. A gamepad
		// with no item picked in the inventory interface aims at the target or the stick angle.
		// Otherwise the throw aims at the target and the interface's picked item is hidden.
		if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer)
		{
			this.agent.agentSpriteContainer.rotation = Quaternion.identity;
			this.agent.agentSpriteTransform.rotation = Quaternion.identity;
			if (this.agent.controllerType == "Keyboard" && !this.gc.sessionDataBig.trackpadMode)
			{
				this.meleeContainerMovement.RotateToMouseTrOffset(this.agent.agentCamera.actualCamera);
			}
			else if (this.agent.mainGUI.invInterface.thrownItem == null)
			{
				if (this.agent.target.AttackTowardTarget())
				{
					// The 90° offset turns the target's rotation into the container's facing
					// angle. For example, a target at 0° gives a container rotation of 90°.
					this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.target.transform.eulerAngles.z + 90f);
				}
				else
				{
					this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.gun.FindWeaponAngleGamepad());
				}
			}
			else
			{
				this.meleeContainerMovement.RotateToObjectTr(this.agent.target.gameObject);
				this.agent.mainGUI.invInterface.HideThrownItem();
			}
			this.agent.objectMult.ThrowItem(null, noMoreLeft, myItem);
			// The body is turned after ThrowItem, to match the container's final angle.
			this.agent.movement.RotateToAngle(this.meleeContainerTr.eulerAngles.z);
		}
		else if ((this.agent.isPlayer > 0 && !this.agent.outOfControl && !this.agent.localPlayer) || (!this.gc.serverPlayer && !this.agent.localPlayer))
		{
			// On a client, an agent mind-controlled by this machine's player aims at its auto-aim
			// target, or keeps its current facing, and sends the throw itself.
			if (this.agent.oma.mindControlled && this.agent.mindControlAgent == this.gc.playerAgent && !this.gc.serverPlayer)
			{
				this.agent.agentSpriteContainer.rotation = Quaternion.identity;
				this.agent.agentSpriteTransform.rotation = Quaternion.identity;
				PlayfieldObject aimTarget = this.agent.movement.FindAimTarget(false, bulletStatus.None);
				if (aimTarget != null)
				{
					this.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
				}
				else
				{
					this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.tr.eulerAngles.z);
				}
				this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
				this.agent.objectMult.ThrowItem(null, noMoreLeft, myItem);
			}
			else if (this.attackObject != null)
			{
				this.meleeContainerMovement.RotateToObjectTr(this.attackObject.gameObject);
				this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
			}
			else
			{
				this.meleeContainerMovement.RotateToPositionTr(this.attackPosition);
				this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
			}
		}
		else if (this.agent.oma.mindControlled)
		{
			this.agent.agentSpriteContainer.rotation = Quaternion.identity;
			this.agent.agentSpriteTransform.rotation = Quaternion.identity;
			PlayfieldObject aimTarget2 = this.agent.movement.FindAimTarget(false, bulletStatus.None);
			if (aimTarget2 != null)
			{
				this.meleeContainerMovement.RotateToObjectTr(aimTarget2.gameObject);
			}
			else
			{
				this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.tr.eulerAngles.z);
			}
			this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
			this.agent.objectMult.ThrowItem(null, noMoreLeft, myItem);
		}
		else
		{
			this.agent.agentSpriteContainer.rotation = Quaternion.identity;
			this.agent.agentSpriteTransform.rotation = Quaternion.identity;
			this.meleeContainerMovement.RotateToObjectTr(this.agent.opponent.gameObject);
			this.movement.RotateToObjectTr(this.agent.opponent.gameObject);
			this.agent.objectMult.ThrowItem(this.agent.opponent, noMoreLeft, myItem);
		}
		this.SetWeaponCooldown(1f);
		this.meleeContainerAnim.speed = 5f;
		this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
		this.gc.audioHandler.Play(this.agent, "ThrowItem");
		this.agent.statusEffects.ExitBox(false);
		// Limited invisibility is removed unless superSpecialAbility is set; with it set, the
		// removal happens only when the agent has the FailedAttacksDontEndCamouflage trait.
		if (!this.agent.oma.superSpecialAbility || this.agent.statusEffects.hasTrait("FailedAttacksDontEndCamouflage"))
		{
			this.agent.statusEffects.RemoveInvisibleLimited();
		}
	}

	/// <summary>
	/// Performs one swing with the equipped weapon or special ability. It picks the item, shows the
	/// swing and aims it for the controlling side, and sends it through MultAttackMelee where a
	/// branch calls it. Then it works out lunge distances and applies that weapon's animation,
	/// hitbox, cooldown, sound and arm visibility. Each stage sits in its own try/catch that logs a
	/// numbered error, so a failure in one stage still lets the later stages run.
	/// </summary>
	public void Attack(bool specialAbility)
	{
		// With the testMe2 flag set, non-player agents never attack.
		if (this.gc.testMe2 && this.agent.isPlayer == 0)
		{
			return;
		}
		bool canAttack = false;
		InvItem invItem = null;
		try
		{
			this.agent.statusEffects.ExitBox(false);
		}
		catch
		{
			Debug.LogError("Attack Error 1 " + this.agent);
		}
		bool isLunge = false;
		// Read once, so the whole swing uses the same lunge setting.
		if (this.specialLunge)
		{
			isLunge = true;
		}
		try
		{
			if (specialAbility)
			{
				invItem = this.agent.inventory.equippedSpecialAbility;
			}
			else
			{
				invItem = this.agent.inventory.equippedWeapon;
			}
		}
		catch
		{
			if (this.gc.loadComplete)
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Attack Error 2 ",
					this.agent,
					" - ",
					this.agent.inventory,
					" - ",
					specialAbility
				}));
			}
		}
		// With no item equipped, the fist is used. For a normal attack the fist is also made the
		// equipped weapon, so later reads of equippedWeapon see it too.
		if (invItem == null)
		{
			if (this.gc.loadComplete)
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Attack Error 3 ",
					this.agent,
					" - ",
					specialAbility
				}));
			}
			invItem = this.agent.inventory.fist;
			if (!specialAbility)
			{
				this.agent.inventory.equippedWeapon = invItem;
			}
		}
		// An item with no uses left can still attack if it is the special ability or the fist.
		// Otherwise a player is moved to another weapon and no swing happens.
		if (invItem.invItemCount > 0 || specialAbility || invItem.invItemName == "Fist")
		{
			canAttack = true;
		}
		else if (this.agent.isPlayer > 0)
		{
			this.agent.inventory.ChooseWeapon();
			Debug.Log("Melee Broken");
		}
		if (canAttack)
		{
			try
			{
				this.ShowMelee(specialAbility);
			}
			catch
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Attack Error 4 ",
					this.agent,
					" - ",
					specialAbility
				}));
			}
			// The item is stored so MeleeLateUpdate can tell whether the special ability or the
			// weapon is the one mid-swing.
			if (specialAbility)
			{
				this.invItem = this.agent.inventory.equippedSpecialAbility;
			}
			else
			{
				this.invItem = this.agent.inventory.equippedWeapon;
			}
			this.canAttackAgain = false;
			this.didAttackAgain = false;
			PlayfieldObject aimTarget = null;
			// Aiming for the local player. The auto-aim target from FindAimTarget wins when there
			// is one. Without it, keyboard without trackpad mode aims at the mouse, and a gamepad
			// aims at the target (with the +90° offset) or the stick angle.
			if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer)
			{
				try
				{
					this.agent.agentSpriteContainer.rotation = Quaternion.identity;
					this.agent.agentSpriteTransform.rotation = Quaternion.identity;
					aimTarget = this.agent.movement.FindAimTarget(false, bulletStatus.None);
					// For a special attack, specialAttackAimObject replaces the auto-aim target
					// whenever it is set to something other than the agent itself.
					if (specialAbility && this.agent.statusEffects.specialAttackAimObject != this.agent)
					{
						aimTarget = this.agent.statusEffects.specialAttackAimObject;
					}
					if (this.agent.controllerType == "Keyboard" && !this.gc.sessionDataBig.trackpadMode)
					{
						if (aimTarget != null)
						{
							this.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
						}
						else
						{
							this.meleeContainerMovement.RotateToMouseTrOffset(this.agent.agentCamera.actualCamera);
						}
					}
					else if (this.agent.target.AttackTowardTarget())
					{
						if (aimTarget != null)
						{
							this.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
						}
						else
						{
							this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.target.transform.eulerAngles.z + 90f);
						}
					}
					else if (aimTarget != null)
					{
						this.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
					}
					else
					{
						this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.gun.FindWeaponAngleGamepad());
					}
					// The attack is sent with the chosen aim target, and then the agent's body is
					// turned to the container's angle.
					this.agent.objectMult.MultAttackMelee(aimTarget, specialAbility, isLunge);
					this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
				}
				catch
				{
					Debug.LogError(string.Concat(new object[]
					{
						"Attack Error 5 ",
						this.agent,
						" - ",
						specialAbility,
						" - ",
						this.agent.agentCamera
					}));
				}
			}
			else if ((this.agent.isPlayer > 0 && !this.agent.outOfControl && !this.agent.localPlayer) || (!this.gc.serverPlayer && !this.agent.localPlayer))
			{
				try
				{
					if (this.agent.oma.mindControlled && this.agent.mindControlAgent == this.gc.playerAgent && !this.gc.serverPlayer)
					{
						this.agent.agentSpriteContainer.rotation = Quaternion.identity;
						this.agent.agentSpriteTransform.rotation = Quaternion.identity;
						aimTarget = this.agent.movement.FindAimTarget(false, bulletStatus.None);
						if (aimTarget != null)
						{
							this.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
						}
						else
						{
							this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.tr.eulerAngles.z);
						}
						this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
						this.agent.objectMult.MultAttackMelee(this.attackObject, specialAbility, isLunge);
					}
					else if (this.attackObject != null)
					{
						this.meleeContainerMovement.RotateToObjectTr(this.attackObject.gameObject);
						this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
					}
					else
					{
						this.meleeContainerMovement.RotateToPositionTr(this.attackPosition);
						this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
					}
					// When combat.clientMelee is set, the attack is also sent from here.
					if (this.agent.combat.clientMelee)
					{
						this.agent.objectMult.MultAttackMelee(this.attackObject, specialAbility, isLunge);
					}
				}
				catch
				{
					Debug.LogError(string.Concat(new object[]
					{
						"Attack Error 6 ",
						this.agent,
						" - ",
						specialAbility,
						" - ",
						this.agent.agentCamera
					}));
				}
			}
			else
			{
				// Server-side or AI agents. With an attack object, the container faces it, or
				// follows combat.chargingAngle during a lunge, and the attack is sent. Without
				// one, the agent auto-aims and sends only when its mind-controller is a local
				// player.
				try
				{
					if (this.attackObject != null)
					{
						if (isLunge)
						{
							this.meleeContainerMovement.RotateToAngleTransform(this.agent.combat.chargingAngle);
							this.agent.movement.RotateToAngleTransform(this.agent.combat.chargingAngle);
						}
						else
						{
							this.meleeContainerMovement.RotateToObjectTr(this.attackObject.gameObject);
						}
						this.agent.objectMult.MultAttackMelee(this.attackObject, specialAbility, isLunge);
					}
					else
					{
						this.agent.agentSpriteContainer.rotation = Quaternion.identity;
						this.agent.agentSpriteTransform.rotation = Quaternion.identity;
						aimTarget = this.agent.movement.FindAimTarget(false, bulletStatus.None);
						if (aimTarget != null)
						{
							this.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
						}
						else
						{
							this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.tr.eulerAngles.z);
						}
						if (this.agent.oma.mindControlled && this.agent.mindControlAgent.localPlayer)
						{
							this.agent.objectMult.MultAttackMelee(null, specialAbility, isLunge);
						}
					}
				}
				catch
				{
					Debug.LogError(string.Concat(new object[]
					{
						"Attack Error 7 ",
						this.agent,
						" - ",
						specialAbility,
						" - ",
						this.agent.agentCamera
					}));
				}
			}
			// Forward push distances passed to KnockForward; each weapon picks small, medium or
			// large.
			float smallLunge = 20f;
			float mediumLunge = 40f;
			float largeLunge = 80f;
			try
			{
				// A lunge sets medium and large to 400 and leaves small at 20. Without a lunge,
				// LongLunge2 scales by 1.8 (40→72, 80→144) and LongLunge by 1.5 (40→60, 80→120).
				// The two traits do not stack.
				if (isLunge)
				{
					mediumLunge = (largeLunge = 400f);
				}
				else if (this.agent.statusEffects.hasTrait("LongLunge2"))
				{
					mediumLunge *= 1.8f;
					largeLunge *= 1.8f;
				}
				else if (this.agent.statusEffects.hasTrait("LongLunge"))
				{
					mediumLunge *= 1.5f;
					largeLunge *= 1.5f;
				}
				// Paralyzed zeroes all three distances. It is checked after the lunge and trait
				// scaling, so it overrides them.
				if (this.agent.statusEffects.hasTrait("Paralyzed"))
				{
					mediumLunge = (largeLunge = (smallLunge = 0f));
				}
				// MeleeMobility then halves every nonzero distance. For example, the base 20/40/80
				// becomes 10/20/40.
				if (this.agent.statusEffects.hasTrait("MeleeMobility"))
				{
					if (mediumLunge != 0f)
					{
						mediumLunge /= 2f;
					}
					if (largeLunge != 0f)
					{
						largeLunge /= 2f;
					}
					if (smallLunge != 0f)
					{
						smallLunge /= 2f;
					}
				}
				// Scale is reset to meleeScale every swing before the small-sprite check, so the
				// 1.5 factor is never applied twice.
				this.meleeContainerTr.localScale = this.meleeScale;
				if (this.agent.agentSpriteTransform.localScale.x > 0.65f && this.agent.agentSpriteTransform.localScale.x < 0.67f)
				{
					this.meleeContainerTr.localScale = new Vector3(this.meleeContainerTr.localScale.x * this.diminutiveScale.x, this.meleeContainerTr.localScale.y * this.diminutiveScale.y, 1f);
				}
			}
			catch
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Attack Error 8 ",
					this.agent,
					" - ",
					specialAbility
				}));
			}
			// Backstab check for local players hitting an agent. It needs the Backstabber trait, a
			// target that is not battling or fleeing (or is frozen, or the attacker is invisible),
			// HasLOSObjectBehind returning false for this agent, and a target that is awake and
			// alive.
			if (this.agent.isPlayer != 0 && this.agent.localPlayer && aimTarget != null && aimTarget.playfieldObjectAgent != null)
			{
				Agent targetAgent = aimTarget.playfieldObjectAgent;
				if (this.agent.statusEffects.hasTrait("Backstabber") && ((targetAgent.mostRecentGoalCode != goalType.Battle && targetAgent.mostRecentGoalCode != goalType.Flee) || targetAgent.frozen || this.agent.invisible) && !targetAgent.movement.HasLOSObjectBehind(this.agent) && !targetAgent.sleeping && !targetAgent.dead)
				{
					// The target's helper is moved 0.64 along its local −x. The backstab is
					// allowed only when that point does not overlap a wall, and only then is the
					// helper moved back to zero.
					targetAgent.agentHelperTr.localPosition = new Vector3(-0.64f, 0f, 0f);
					if (!this.gc.tileInfo.IsOverlapping(targetAgent.agentHelperTr.position, "Wall"))
					{
						targetAgent.agentHelperTr.localPosition = Vector3.zero;
						this.mustDoBackstab = true;
					}
				}
			}
			// Set by the swing-type weapons. The block after the switch then chooses their
			// animation and trail.
			bool showsSwingTrail = false;
			try
			{
				switch (invItem.invItemName)
				{
				// Werewolves and the FleshFeast traits get claw swings with a smaller 0.08 hitbox,
				// or a bigger punch when lunging. Other agents use the normal punch with a 0.16
				// hitbox.
				case "Fist":
					bool pickRandomArm = true;
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					if (this.agent.agentName == "WerewolfB" || this.agent.statusEffects.hasTrait("FleshFeast") || this.agent.statusEffects.hasTrait("FleshFeast2"))
					{
						this.agent.inventory.fist.hitSoundType = "WerewolfSlash";
						if (!isLunge)
						{
							if (this.agent.agentName == "WerewolfB")
							{
								this.meleeContainerAnim.Play("Melee-SwingClawBig", -1, 0f);
							}
							else if (this.agent.statusEffects.hasTrait("FleshFeast") || this.agent.statusEffects.hasTrait("FleshFeast2"))
							{
								this.meleeContainerAnim.Play("Melee-SwingClawMed", -1, 0f);
							}
							this.realArm1.enabled = false;
							pickRandomArm = false;
							this.meleeHitbox.boxColliderDefaultSizeX = 0.08f;
							this.meleeHitbox.boxColliderDefaultSizeY = 0.08f;
							this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
							this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
							this.animClass = "Claw";
						}
						else
						{
							this.meleeContainerAnim.Play("Melee-PunchBig", -1, 0f);
							this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
							this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
							this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
							this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
							this.animClass = "Fist";
						}
					}
					else
					{
						this.agent.inventory.fist.hitSoundType = "Normal";
						this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
						this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
						this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
						this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
						this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
						this.animClass = "Fist";
					}
					// A killerRobot fist lunges the large distance, and every other fist lunges
					// the medium one.
					if (this.agent.killerRobot)
					{
						this.agent.movement.KnockForward(this.agent.tr.rotation, largeLunge, true);
					}
					else
					{
						this.agent.movement.KnockForward(this.agent.tr.rotation, mediumLunge, true);
					}
					this.canMove = false;
					if (this.agent.inventory.equippedSpecialAbility != null && this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
					{
						this.realArm1.enabled = false;
						pickRandomArm = false;
					}
					// Unless a claw or a special-texture ability already hid arm 1, one real arm
					// is hidden at random. Random.Range(0, 2) returns 0 or 1. This is skipped
					// until loading is complete.
					if (pickRandomArm && this.gc.loadComplete)
					{
						if (UnityEngine.Random.Range(0, 2) == 0)
						{
							this.realArm1.enabled = false;
						}
						else
						{
							this.realArm2.enabled = false;
						}
					}
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponFist");
					}
					this.hitParticlesTr.localPosition = Vector3.zero;
					break;
				// Hand items use punch timing. ChloroformHankie and StealingGlove push the small
				// distance and Handcuffs the medium one, and each hides real arm 2.
				case "ChloroformHankie":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, smallLunge, true);
					this.canMove = false;
					this.realArm2.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponSmall");
					}
					this.hitParticlesTr.localPosition = Vector3.zero;
					this.animClass = "Fist";
					break;
				// Handcuffs set no animClass, so the value left by the previous swing stays.
				case "Handcuffs":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, mediumLunge, true);
					this.canMove = false;
					this.realArm2.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponSmall");
					}
					this.hitParticlesTr.localPosition = Vector3.zero;
					break;
				case "StealingGlove":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, smallLunge, true);
					this.canMove = false;
					this.realArm2.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponSmall");
					}
					this.hitParticlesTr.localPosition = Vector3.zero;
					this.animClass = "Fist";
					break;
				// Two-handed swing weapons: a tall 0.16 × 0.36 hitbox shifted down by 0.03, the
				// large push, and both real arms hidden. No animation is played here; it is chosen
				// after the switch through showsSwingTrail.
				case "Axe":
				case "BaseballBat":
				case "Crowbar":
				case "FlamingSword":
				case "PlasmaSword":
				case "Shovel":
				case "Sledgehammer":
				case "Sword":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 4f;
					showsSwingTrail = true;
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.36f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, largeLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					this.realArm2.enabled = false;
					this.twoHandSwing = true;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponLarge");
					}
					this.animClass = "Swing";
					break;
				// Blowtorch plays the short swing with no push and no sound, and leaves animClass
				// as it was.
				case "Blowtorch":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 4f;
					this.meleeContainerAnim.Play("Melee-SwingShort", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.24f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.realArm1.enabled = false;
					this.realArm2.enabled = false;
					this.twoHandSwing = true;
					break;
				// Chainsaw has no push, and its swing sound plays even during a lunge.
				case "Chainsaw":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 4f;
					showsSwingTrail = true;
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.36f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
					this.realArm1.enabled = false;
					this.realArm2.enabled = false;
					this.twoHandSwing = true;
					this.gc.audioHandler.Play(this.agent, "ChainsawSwing");
					this.hitParticlesTr.localPosition = new Vector3(0f, 0.3f, 0f);
					this.animClass = "Swing";
					break;
				// Duster has a zero-size hitbox and no cooldown (0), so CheckAttack lets it repeat
				// as soon as canAttackAgain and the animation allow.
				case "Duster":
					this.SetWeaponCooldown(0f);
					this.meleeContainerAnim.speed = 2f;
					this.meleeContainerAnim.Play("Melee-Dust", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.canMove = false;
					this.realArm1.enabled = false;
					this.gc.audioHandler.Play(this.agent, "ButlerBotClean");
					this.animClass = "Swing";
					break;
				case "Knife":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					this.meleeContainerAnim.Play("Melee-Knife", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.36f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.02f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, mediumLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponSmall");
					}
					// The hit particles are moved 0.3 along local x for the stab.
					this.hitParticlesTr.localPosition = new Vector3(0.3f, 0f, 0f);
					this.animClass = "Stab";
					break;
				case "PoliceBaton":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					showsSwingTrail = true;
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.36f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, largeLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponLarge");
					}
					this.animClass = "Swing";
					break;
				case "Wrench":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					showsSwingTrail = true;
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.32f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.04f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, largeLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponLarge");
					}
					this.animClass = "Swing";
					break;
				// These items get no cooldown, animation, hitbox or push from this method.
				case "FlamingHook":
				case "Jackhammer":
				case "KnockerMelee":
					break;
				// Any other item swings like a fist: the punch animation, a 0.16 hitbox, the
				// medium push, and real arm 1 hidden.
				default:
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, mediumLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponFist");
					}
					this.hitParticlesTr.localPosition = Vector3.zero;
					this.animClass = "Fist";
					break;
				}
				// For example, "Swing" becomes "SwingLunge".
				if (isLunge)
				{
					this.animClass += "Lunge";
				}
			}
			catch
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Attack Error 9 ",
					this.agent,
					" - ",
					invItem.invItemName
				}));
			}
			// A backstab replaces the swing with the knife animation. Otherwise the short swing
			// plays and a MeleeTrail effect is parented to the hitbox, so it follows the swing.
			if (showsSwingTrail)
			{
				if (this.mustDoBackstab)
				{
					this.meleeContainerAnim.Play("Melee-Knife", -1, 0f);
					this.hitParticlesTr.localPosition = new Vector3(0.3f, 0f, 0f);
				}
				else
				{
					this.meleeContainerAnim.Play("Melee-SwingShort", -1, 0f);
					this.particles = this.gc.spawnerMain.SpawnParticleEffect("MeleeTrail", this.meleeHitbox.tr.position, 0f);
					this.particles.transform.SetParent(this.meleeHitbox.tr);
					this.particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0f);
					this.hitParticlesTr.localPosition = new Vector3(0f, 0.3f, 0f);
				}
			}
			if (this.agent.statusEffects.hasTrait("MeleeMobility") || this.agent.statusEffects.hasTrait("MeleeMobility2"))
			{
				this.canMove = true;
			}
			// The trail is scaled to the agent's sprite scale, so small agents get small trails.
			if (this.particles != null)
			{
				float x = this.agent.sprTr.localScale.x;
				this.particles.transform.localScale = new Vector3(x, x, x);
			}
			this.nonLethal = invItem.nonLethal;
			// The multipliers apply to the per-weapon base speed and do not stack. For example, a
			// sword at 4 becomes 3.2 when lunging, and a fist at 5 becomes 7.5 with FastMelee2 or
			// 6.25 with FastMelee.
			if (isLunge)
			{
				this.meleeContainerAnim.speed *= 0.8f;
			}
			else if (this.agent.statusEffects.hasTrait("FastMelee2"))
			{
				this.meleeContainerAnim.speed *= 1.5f;
			}
			else if (this.agent.statusEffects.hasTrait("FastMelee"))
			{
				this.meleeContainerAnim.speed *= 1.25f;
			}
			if (this.agent.isPlayer > 0 && this.agent.localPlayer && invItem.invItemName != "Fist")
			{
				this.gc.stats.AddToStat(this.agent, "MeleeUsed", true);
			}
		}
	}

	/// <summary>
	/// Makes the swing visible for the chosen item and marks the animation as playing. It also
	/// restarts the failsafe that disables the hitbox if the swing has not ended within a second.
	/// For a special ability, equippedSpecialAbility must be non-null, because its weaponCode is
	/// read at once.
	/// </summary>
	public void ShowMelee(bool specialAbility)
	{
		InvItem invItem = null;
		// The hitbox's objectList is emptied at the start of every swing.
		this.meleeHitbox.objectList.Clear();
		bool isProjectileSpecial = false;
		if (specialAbility)
		{
			invItem = this.agent.inventory.equippedSpecialAbility;
			if (this.agent.inventory.equippedSpecialAbility.weaponCode == weaponType.WeaponProjectile)
			{
				isProjectileSpecial = true;
			}
		}
		else
		{
			invItem = this.agent.inventory.equippedWeapon;
		}
		this.refreshWeapon = true;
		this.attackAnimPlaying = true;
		this.meshRendererMelee.enabled = true;
		this.meshRendererArm1.enabled = true;
		this.meshRendererArm2.enabled = true;
		this.meleeContainerAnim.enabled = true;
		if (!specialAbility)
		{
			// For a normal attack, the idle held-item renderer is hidden while the swing sprite
			// shows the weapon.
			this.agent.agentHitboxScript.heldItem.GetComponent<Renderer>().enabled = false;
		}
		// Non-melee items show the "Clear" sprite, unless the item is a projectile special ability
		// or this is a throw.
		if (invItem.weaponCode != weaponType.WeaponMelee && !isProjectileSpecial && !this.throwing)
		{
			this.meleeSprite.SetSprite(this.meleeSprite.GetSpriteIdByName("Clear"));
			this.meleeSprite.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else if (invItem.specialMeleeTexture)
		{
			this.meleeSprite.SetSprite(this.meleeSprite.GetSpriteIdByName(invItem.invItemName + "Melee"));
			this.meshRendererArm1.enabled = false;
			this.meshRendererArm2.enabled = false;
			this.meleeSprite.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
		}
		else
		{
			// Only a named melee weapon shows its sprite. The fist, a throw, or a lunge with a
			// thrown or projectile item hides the weapon mesh and leaves just the arms.
			if (!(invItem.invItemName == "Fist") && !this.throwing && (!this.specialLunge || (!(invItem.itemType == "WeaponThrown") && !(invItem.itemType == "WeaponProjectile"))))
			{
				this.meleeSprite.SetSprite(this.meleeSprite.GetSpriteIdByName(invItem.invItemName));
				this.meleeSprite.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			else
			{
				this.meshRendererMelee.enabled = false;
				this.meshRendererMeleeH.enabled = false;
				this.meleeSprite.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
		this.visibleTime = 100f;
		this.visibleMelee = invItem;
		// The previous failsafe is stopped and the count raised before the new one starts, so only
		// the latest swing's failsafe can act.
		if (this.disableFailSafeCoroutine != null)
		{
			base.StopCoroutine(this.disableFailSafeCoroutine);
			this.disableFailSafeCoroutine = null;
		}
		this.failSafeCount++;
		this.disableFailSafeCoroutine = base.StartCoroutine(this.DisableFailsafe());
	}

	/// <summary>
	/// Puts the agent back to its idle look: the swing meshes are hidden and the real arms shown,
	/// the swing flags are cleared, and the container Animator is turned off.
	/// </summary>
	public void HideMelee()
	{
		this.meshRendererMelee.enabled = false;
		this.meshRendererMeleeH.enabled = false;
		this.meshRendererArm1.enabled = false;
		this.meshRendererArm2.enabled = false;
		this.realArm1.enabled = true;
		this.realArm2.enabled = true;
		this.twoHandSwing = false;
		this.visibleTime = 0f;
		this.visibleMelee = null;
		this.throwing = false;
		this.mustDoBackstab = false;
		this.canDamage = false;
		this.meleeContainerAnim.enabled = false;
		// Collision detection goes back to Discrete unless the agent is bouncy or arena fighting.
		if (!this.agent.bouncy && !this.agent.arenaFighting)
		{
			this.agent.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
		}
	}

	/// <summary>
	/// After one second (scaled time, so pausing delays it), it disables the hitbox if no newer
	/// ShowMelee ran and the swing still looks active: canDamage set, movement locked, colliders
	/// active or the weapon mesh shown.
	/// </summary>
	private IEnumerator DisableFailsafe()
	{
		int myFailSafeCount = this.failSafeCount;
		yield return new WaitForSeconds(1f);
		// The count captured before waiting must still equal failSafeCount. For example, a
		// failsafe started at count 3 does nothing if another ShowMelee has raised the count to 4.
		if (myFailSafeCount == this.failSafeCount && (this.canDamage || !this.canMove || this.meleeColliders.go.activeSelf || this.meshRendererMelee.enabled))
		{
			Debug.LogError(string.Concat(new string[]
			{
				"Melee Failsafe Trigger Error: ",
				this.agent.ToString(),
				" - ",
				this.canDamage.ToString(),
				" - ",
				this.canMove.ToString(),
				" - ",
				this.meshRendererMelee.enabled.ToString()
			}));
			this.meleeHitbox.SetDisabled();
		}
		yield break;
	}

	/// <summary>
	/// Decides whether an attack request may start a swing, and starts it or queues it. The return
	/// value is false only for blocking interface states, an open menu, frozen time, a shown target
	/// or a dead agent. It stays true when the request is dropped for cooldown, canAttackAgain or
	/// item type.
	/// </summary>
	public bool CheckAttack(bool specialAbility)
	{
		bool canAttack = true;
		InvItem invItem = null;
		if (specialAbility)
		{
			invItem = this.agent.inventory.equippedSpecialAbility;
		}
		else
		{
			invItem = this.agent.inventory.equippedWeapon;
		}
		if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer)
		{
			// For the local player, pointer-over-interface blocks only keyboard attacks that are
			// not lunges. Open menus, object buttons, a dragged or picked inventory item,
			// operating, or being in the HomeBase level block every attack.
			if (((this.mainGUI.overInterface || this.worldSpaceGUI.overInterface) && !this.specialLunge && this.agent.controllerType == "Keyboard") || this.mainGUI.showingTarget || this.worldSpaceGUI.openedObjectButtons || this.worldSpaceGUI.preventClicks || this.mainGUI.showingInterface || this.mainGUI.preventClicks || this.mainGUI.invInterface.thrownItem != null || this.mainGUI.invInterface.draggedInvItem != null || this.agent.isOperating || this.gc.levelType == "HomeBase")
			{
				canAttack = false;
			}
		}
		else if (this.agent.oma.mindControlled && this.agent.mindControlAgent.localPlayer)
		{
			Agent mindControlAgent = this.agent.mindControlAgent;
			if (((mindControlAgent.mainGUI.overInterface || mindControlAgent.worldSpaceGUI.overInterface) && !this.specialLunge && mindControlAgent.controllerType == "Keyboard") || mindControlAgent.mainGUI.showingTarget || mindControlAgent.worldSpaceGUI.openedObjectButtons || mindControlAgent.worldSpaceGUI.preventClicks || mindControlAgent.mainGUI.showingInterface || mindControlAgent.mainGUI.preventClicks || mindControlAgent.mainGUI.invInterface.thrownItem != null || mindControlAgent.mainGUI.invInterface.draggedInvItem != null || mindControlAgent.isOperating || this.gc.levelType == "HomeBase")
			{
				canAttack = false;
			}
		}
		if (canAttack)
		{
			if (invItem != null && !this.agent.dead && this.agent.weaponCooldown <= 0f && this.agent.melee.canAttackAgain)
			{
				// Attacks run while the menu is open only in multiplayer.
				if (!this.gc.mainGUI.menuGUI.onMenu || this.gc.multiplayerMode)
				{
					// Time.timeScale 0 blocks attacks unless freezeFrame is not −1. The single &
					// evaluates both sides, which gives the same result here.
					if (!(Time.timeScale == 0f & this.gc.freezeFrame == -1f))
					{
						if (this.agent.isPlayer <= 0 || !this.agent.mainGUI.showingTarget)
						{
							// Only melee-type items start a swing, unless specialLunge is set.
							if (invItem.itemType == "WeaponMelee" || this.specialLunge)
							{
								// While a swing animation plays, the request is stored in
								// didAttackAgain instead of starting a new swing.
								if (this.attackAnimPlaying)
								{
									this.didAttackAgain = true;
									this.didAttackAgainSpecial = specialAbility;
								}
								else
								{
									this.agent.melee.Attack(specialAbility);
								}
							}
						}
					}
				}
			}
		}
		if (this.gc.mainGUI.menuGUI.onMenu || (Time.timeScale == 0f & this.gc.freezeFrame == -1f) || (this.agent.isPlayer > 0 && this.agent.mainGUI.showingTarget) || this.agent.dead)
		{
			canAttack = false;
		}
		return canAttack;
	}

	/// <summary>
	/// Keeps the melee container's depth and the held-item sprites in line with the equipped
	/// weapon, special ability and swing state. It does the work only for active, relevant agents.
	/// </summary>
	public void MeleeLateUpdate()
	{
		// A dead agent turns this component off and hides the whole-body held item.
		if (this.agent.dead)
		{
			base.enabled = false;
			this.agent.agentHitboxScript.heldItemWBRenderer.enabled = false;
			return;
		}
		// Work is done only while the agent's brain is active and it is in combat, fleeing, or on
		// camera, or at any time before loadCompleteReally.
		if ((this.agent.brain.active && (this.agent.inCombat || this.agent.inFleeCombat || this.agent.onCamera)) || !this.gc.loadCompleteReally)
		{
			bool containerPositioned = false;
			// An equipped fist skips this part unless ShowMelee set refreshWeapon.
			if (this.agent.inventory.equippedWeapon != this.agent.inventory.fist || this.refreshWeapon)
			{
				Vector3 eulerAngles = this.meleeContainerTr.eulerAngles;
				Vector3 position = this.meleeContainerTr.position;
				// Container angles from 22.5° up to 202.5° put the container 0.0001 above the
				// agent sprite's z, and other angles 0.0001 below. For example, 90° gives +0.0001
				// and 300° gives −0.0001. This switches the weapon between drawing in front of and
				// behind the body.
				if (eulerAngles.z >= 22.5f && eulerAngles.z < 202.5f)
				{
					this.meleeContainerTr.position = new Vector3(position.x, position.y, this.agent.objectSprite.tr.position.z + 0.0001f);
				}
				else
				{
					this.meleeContainerTr.position = new Vector3(this.meleeContainerTr.position.x, this.meleeContainerTr.position.y, this.agent.objectSprite.tr.position.z - 0.0001f);
				}
				containerPositioned = true;
				// The second hand shows an idle thrown weapon. It also handles lunges with a
				// non-melee weapon, where arm 2 and heldItem2 are hidden for anything but a thrown
				// weapon.
				if ((this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown && !this.attackAnimPlaying && !this.throwing) || (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponMelee && this.specialLunge))
				{
					if (!this.specialLunge)
					{
						this.realArm1.enabled = true;
					}
					else if (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponThrown)
					{
						this.realArm2.enabled = false;
					}
					if (this.specialLunge && this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponThrown)
					{
						this.agent.agentHitboxScript.heldItem2Renderer.enabled = false;
					}
					else
					{
						this.agent.agentHitboxScript.heldItem2Renderer.enabled = true;
					}
					// TossItem is drawn from the object sprite collection at full scale, and other
					// items from the item sprites at heldItemScale.
					if (this.agent.inventory.equippedWeapon.invItemName == "TossItem")
					{
						this.agent.agentHitboxScript.heldItem2Renderer.sharedMaterial = this.gc.spawnerMain.objectRealsMaterial;
						this.agent.agentHitboxScript.heldItem2.scale = Vector3.one;
					}
					else
					{
						this.agent.agentHitboxScript.heldItem2Renderer.sharedMaterial = this.gc.spawnerMain.itemsMaterial;
						this.agent.agentHitboxScript.heldItem2.scale = this.heldItemScale;
					}
					try
					{
						if (this.agent.inventory.equippedWeapon.invItemName == "TossItem")
						{
							// A TossItem with no spriteName keeps whatever sprite heldItem2
							// already had.
							if (this.agent.inventory.equippedWeapon.spriteName != "" && this.agent.inventory.equippedWeapon.spriteName != null)
							{
								this.agent.agentHitboxScript.heldItem2.SetSprite(this.gc.spawnerMain.objectSprites, this.agent.inventory.equippedWeapon.spriteName);
							}
						}
						else
						{
							this.agent.agentHitboxScript.heldItem2.SetSprite(this.gc.spawnerMain.itemSprites, this.agent.inventory.equippedWeapon.spriteName);
						}
					}
					catch
					{
						Debug.LogError("Couldn't SetSprite for " + this.agent.inventory.equippedWeapon.spriteName);
					}
				}
				else
				{
					this.agent.agentHitboxScript.heldItem2Renderer.enabled = false;
				}
				// The main hand shows a melee weapon when no swing is running (or during a throw),
				// and a projectile weapon when no gun is shown or a special gun is in use.
				if ((this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponMelee && (!this.attackAnimPlaying || this.throwing)) || (this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile && (this.agent.gun.visibleGun == null || this.agent.gun.usingSpecialGun)))
				{
					if (this.agent.inventory.equippedWeapon.invItemName != "Fist")
					{
						this.agent.agentHitboxScript.heldItemRenderer.enabled = true;
						if (this.agent.agentHitboxScript.wholeBodyMode == 1 && !this.agent.dead)
						{
							this.agent.agentHitboxScript.heldItemWBRenderer.enabled = true;
						}
						if (this.agent.inventory.equippedWeapon.specialMeleeTexture)
						{
							// Sprites are set again only when the weapon's name differs from
							// specialEquippedName, so the same weapon on later frames skips
							// SetSprite.
							if (this.agent.inventory.equippedWeapon.invItemName != this.specialEquippedName)
							{
								this.specialEquippedName = this.agent.inventory.equippedWeapon.invItemName;
								this.realArm2Sprite.color = Color.white;
								this.realArm2Sprite.SetSprite(this.realArm2Sprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName + "Melee"));
								this.realArm2HSprite.SetSprite(this.realArm2HSprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName + "Melee"));
								if (this.agent.agentHitboxScript.wholeBodyMode == 1 && !this.agent.dead)
								{
									this.agent.agentHitboxScript.heldItemWB.SetSprite(this.meleeSprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName + "Melee"));
								}
							}
							// A special-texture weapon is drawn as a whole arm sprite, so the real
							// arm 1 is hidden. Other weapons are held in a visible arm 1.
							this.realArm1.enabled = false;
						}
						else
						{
							if (this.agent.inventory.equippedWeapon.invItemName != this.specialEquippedName)
							{
								this.specialEquippedName = this.agent.inventory.equippedWeapon.invItemName;
								this.agent.agentHitboxScript.heldItem.SetSprite(this.meleeSprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName));
								if (this.agent.agentHitboxScript.wholeBodyMode == 1)
								{
									this.agent.agentHitboxScript.heldItemWB.SetSprite(this.meleeSprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName));
								}
							}
							this.realArm1.enabled = true;
						}
						Transform heldItemTR = this.agent.agentHitboxScript.heldItemTR;
						// Guns are offset by type: Pistol by (0.12, −0.02), MachineGun by (0.08,
						// −0.02), and others by (0.16, −0.08). Facing W or SW mirrors the x offset
						// and scale and rotates the gun to 65° instead of 295°.
						if (this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile)
						{
							float offsetX;
							float offsetY;
							string weaponName = this.agent.inventory.equippedWeapon.invItemName;
							if (weaponName == "Pistol")
							{
								offsetX = 0.12f;
								offsetY = 0.02f;
							}
							else if (weaponName == "MachineGun")
							{
								offsetX = 0.08f;
								offsetY = 0.02f;
							}
							else
							{
								offsetX = 0.16f;
								offsetY = 0.08f;
							}
							if (this.agent.playerDir == "SW" || this.agent.playerDir == "W")
							{
								// The 0.00005 step from arm 1's z keeps the held item just beside
								// the arm in draw order.
								heldItemTR.localPosition = new Vector3(-offsetX, -offsetY, this.arm1Tr.localPosition.z + 0.00005f);
								heldItemTR.localEulerAngles = new Vector3(0f, 0f, 65f);
								heldItemTR.localScale = new Vector3(-1f, 1f, 1f);
							}
							else
							{
								heldItemTR.localPosition = new Vector3(offsetX, -offsetY, this.arm1Tr.localPosition.z + 0.00005f);
								heldItemTR.localEulerAngles = new Vector3(0f, 0f, 295f);
								heldItemTR.localScale = Vector3.one;
							}
						}
						else
						{
							// Melee weapons are held upright in world space. A special-texture
							// weapon sits at the arm origin at 1.5 scale, and others sit 0.16 up
							// the arm at scale 1.
							heldItemTR.eulerAngles = new Vector3(0f, 0f, 0f);
							if (this.agent.inventory.equippedWeapon.specialMeleeTexture)
							{
								heldItemTR.localPosition = new Vector3(0f, 0f, this.arm1Tr.localPosition.z + 0.00005f);
								heldItemTR.localScale = new Vector3(1.5f, 1.5f, 1f);
							}
							else
							{
								Vector3 localPosition = this.arm1Tr.localPosition;
								heldItemTR.localPosition = new Vector3(0f, 0.16f, localPosition.z + 0.00005f);
								heldItemTR.localScale = Vector3.one;
							}
						}
						Vector3 localScale = this.agent.agentSpriteTransform.localScale;
						// Small agents (sprite x scale between 0.65 and 0.67) get held items
						// scaled by 1.5. Melee items are also raised by 0.08.
						if (localScale.x > 0.65f && localScale.x < 0.67f)
						{
							Vector3 localScale2 = heldItemTR.localScale;
							heldItemTR.localScale = new Vector3(localScale2.x * this.diminutiveScale.x, localScale2.y * this.diminutiveScale.y, 1f);
							if (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponProjectile)
							{
								Vector3 localPosition2 = heldItemTR.localPosition;
								heldItemTR.localPosition = new Vector3(localPosition2.x, localPosition2.y + 0.08f, localPosition2.z);
							}
						}
					}
					else
					{
						this.agent.agentHitboxScript.heldItemRenderer.enabled = false;
						this.realArm1.enabled = true;
					}
				}
				else
				{
					// During a swing, the idle held item is hidden unless the stored swing item is
					// the special ability or is null. A projectile weapon also hides it.
					if (this.invItem != this.agent.inventory.equippedSpecialAbility && this.invItem != null)
					{
						this.agent.agentHitboxScript.heldItemRenderer.enabled = false;
					}
					if (this.agent.inventory.equippedWeapon != null && this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile)
					{
						this.agent.agentHitboxScript.heldItemRenderer.enabled = false;
					}
				}
			}
			// A thrown weapon sits on arm 2, 0.32 up for TossItem and 0.16 for others. It gets the
			// small-agent scale and hides the main-hand item.
			if (this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown)
			{
				Transform heldItem2TR = this.agent.agentHitboxScript.heldItem2TR;
				Vector3 localPosition3 = this.arm2Tr.localPosition;
				if (this.agent.inventory.equippedWeapon.invItemName == "TossItem")
				{
					heldItem2TR.localPosition = new Vector3(0f, 0.32f, localPosition3.z + 0.00005f);
				}
				else
				{
					heldItem2TR.localPosition = new Vector3(0f, 0.16f, localPosition3.z + 0.00005f);
				}
				heldItem2TR.localScale = Vector3.one;
				Vector3 localScale3 = this.agent.agentSpriteTransform.localScale;
				if (localScale3.x > 0.65f && localScale3.x < 0.67f)
				{
					heldItem2TR.localScale = new Vector3(this.diminutiveScale.x, this.diminutiveScale.y, 1f);
				}
				this.agent.agentHitboxScript.heldItemRenderer.enabled = false;
			}
			if (this.agent.inventory.equippedSpecialAbility != null)
			{
				// If the weapon block above did not set the container depth, it is set here with
				// the same 22.5°–202.5° rule.
				if (!containerPositioned)
				{
					Vector3 eulerAngles2 = this.meleeContainerTr.eulerAngles;
					Vector3 position2 = this.meleeContainerTr.position;
					if (eulerAngles2.z >= 22.5f && eulerAngles2.z < 202.5f)
					{
						this.meleeContainerTr.position = new Vector3(position2.x, position2.y, this.agent.objectSprite.tr.position.z + 0.0001f);
					}
					else
					{
						this.meleeContainerTr.position = new Vector3(this.meleeContainerTr.position.x, this.meleeContainerTr.position.y, this.agent.objectSprite.tr.position.z - 0.0001f);
					}
				}
				if (this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
				{
					// The special-ability arm is drawn only for a melee or projectile ability. It
					// needs the ability to be idle, a throw to be running, or another item
					// swinging one-handed. A shown gun for a projectile weapon, or a special gun
					// in use, prevents it.
					if ((this.agent.inventory.equippedSpecialAbility.weaponCode == weaponType.WeaponMelee || this.agent.inventory.equippedSpecialAbility.weaponCode == weaponType.WeaponProjectile) && (!this.attackAnimPlaying || (this.invItem != this.agent.inventory.equippedSpecialAbility && !this.twoHandSwing) || this.throwing) && (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponProjectile || this.agent.gun.visibleGun == null) && !this.agent.gun.usingSpecialGun)
					{
						// Sprite names are refreshed only when the equipped weapon's name changes.
						// With a thrown weapon the ability uses its "Melee2" sprite variant,
						// otherwise its "Melee" sprite.
						if (this.agent.inventory.equippedWeapon.invItemName != this.equippedItemName)
						{
							this.equippedItemName = this.agent.inventory.equippedWeapon.invItemName;
							this.specialAbilityName = this.agent.inventory.equippedSpecialAbility.invItemName;
							if (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponThrown)
							{
								this.realArm2Sprite.SetSprite(this.realArm2Sprite.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee"));
								this.realArm2HSprite.SetSprite(this.realArm2HSprite.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee"));
							}
							else
							{
								this.realArm2Sprite.SetSprite(this.realArm2Sprite.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee2"));
								this.realArm2HSprite.SetSprite(this.realArm2HSprite.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee2"));
							}
						}
						this.realArm2.enabled = true;
						if (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponThrown)
						{
							Transform heldItem2TR2 = this.agent.agentHitboxScript.heldItem2TR;
							heldItem2TR2.eulerAngles = Vector3.zero;
							heldItem2TR2.localPosition = new Vector3(0f, 0f, this.arm2Tr.localPosition.z + 0.00005f);
							heldItem2TR2.localScale = new Vector3(1.5f, 1.5f, 1f);
						}
					}
					else
					{
						this.agent.agentHitboxScript.heldItem2Renderer.enabled = false;
						this.realArm2.enabled = false;
					}
				}
				// A playing gun animation always hides the second-hand item.
				if (this.agent.gun.gunAnim.enabled)
				{
					this.agent.agentHitboxScript.heldItem2Renderer.enabled = false;
				}
			}
			// Cleared after one positioning pass, so a fist-equipped agent stops repositioning
			// until the next ShowMelee.
			this.refreshWeapon = false;
		}
	}
}
