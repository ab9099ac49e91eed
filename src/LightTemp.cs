/*
 * Drives a pooled temporary light, such as a bullet glow, explosion or lamp, built around a child
 * LightSprite and its renderer. RealAwake caches references once and hides the renderer.
 * SetupLight then configures the sprite flags, the animation and wall blocking for the current
 * lightType, and picks one of two materials that every instance shares, built once in
 * SetupMaterials. OnEnable and OnDisable show and hide the renderer, and FakeSetActive and
 * FakeSetInactive do the same without changing the object's active state. LightFade ends the light
 * by fading its alpha before RecycleMe, which is skipped once destroying is set.
 */
using System;
using System.Collections;
using Light2D;
using UnityEngine;

public class LightTemp : MonoBehaviour
{
	public GameController gc;

	public Transform tr;

	public GameObject go;

	public Agent playerAgent;

	public Agent playerAgent2;

	public Agent playerAgent3;

	public Agent playerAgent4;

	public Light myLight;

	public Light mySpriteLight;

	public int lightRange;

	public LightSprite fancyLight;

	public GameObject fancyLightGo;

	public Renderer fancyLightRenderer;

	public bool wallsBlock;

	public string lightType;

	public Animator animator;

	/// <summary>
	/// Static, so shared by all instances; setMaterials records that SetupMaterials has already
	/// built them.
	/// </summary>
	public static Material wallCollisionMaterial;

	public static Material noWallCollisionMaterial;

	public static bool setMaterials;

	public Sprite pointLight6;

	public Material light60Points;

	public Material light60PointsDupe;

	public bool fakeActive;

	public bool destroying;

	/// <summary>
	/// Set by RealAwake so that it can be called before Unity's Awake without repeating the setup.
	/// </summary>
	private bool awoken;

	/// <summary>
	/// True during the one-frame TempAwake activation, so OnEnable leaves the renderer and
	/// destroying alone.
	/// </summary>
	private bool doTempAwake;

	private void Awake()
	{
		if (!this.awoken)
		{
			this.RealAwake();
		}
	}

	public void RealAwake()
	{
		if (this.awoken)
		{
			return;
		}
		this.awoken = true;
		this.gc = GameController.gameController;
		this.go = base.gameObject;
		this.tr = base.transform;
		this.playerAgent = this.gc.playerAgent;
		this.playerAgent2 = this.gc.playerAgent2;
		this.playerAgent3 = this.gc.playerAgent3;
		this.playerAgent4 = this.gc.playerAgent4;
		this.myLight = base.GetComponent<Light>();
		this.animator = base.GetComponent<Animator>();
		try
		{
			this.fancyLight = this.tr.GetComponentInChildren<LightSprite>();
			this.fancyLightGo = this.fancyLight.gameObject;
			this.fancyLightRenderer = this.fancyLight.GetComponent<Renderer>();
			// The sprite stays hidden until OnEnable or FakeSetActive turns it on.
			this.fancyLightRenderer.enabled = false;
		}
		catch
		{
		}
		if (this.animator != null)
		{
			this.animator.enabled = false;
		}
	}

	/// <summary>
	/// Acts only before gc.loadComplete: it activates the object, and TempAwake2 deactivates it
	/// again on the next frame.
	/// </summary>
	public void TempAwake()
	{
		if (!this.gc.loadComplete)
		{
			this.doTempAwake = true;
			this.go.SetActive(true);
			base.StartCoroutine(this.TempAwake2());
		}
	}

	private IEnumerator TempAwake2()
	{
		yield return null;
		this.go.SetActive(false);
		this.doTempAwake = false;
		yield break;
	}

	private void OnEnable()
	{
		if (this.doTempAwake)
		{
			return;
		}
		// Re-enabling clears destroying, so fading and recycling work again for the reused light.
		this.destroying = false;
		this.fancyLightRenderer.enabled = true;
	}

	private void OnDisable()
	{
		this.fancyLightRenderer.enabled = false;
	}

	public void FakeSetActive()
	{
		this.fakeActive = true;
		this.OnEnable();
	}

	/// <summary>
	/// Marks the light as destroying, which blocks later recycling from RecycleMe and LightFade,
	/// and hides the renderer while the object stays active.
	/// </summary>
	public void FakeSetInactive()
	{
		this.fakeActive = false;
		this.destroying = true;
		this.animator.enabled = false;
		this.OnDisable();
	}

	/// <summary>
	/// Any exception thrown by Recycle is caught and ignored.
	/// </summary>
	public void RecycleMe()
	{
		try
		{
			if (!this.destroying)
			{
				this.gameObject.Recycle();
			}
		}
		catch
		{
		}
	}

	public void SetupLight()
	{
		this.wallsBlock = false;
		// flag records whether a LightSprite exists, and every sprite change below depends on it;
		// the sprite flags left from a previous use are cleared first.
		bool flag = false;
		if (this.animator != null)
		{
			this.animator.enabled = true;
		}
		if (this.fancyLight != null)
		{
			flag = true;
			this.fancyLight.transform.localPosition = Vector3.zero;
			this.fancyLight.mustForceUpdate = false;
			this.fancyLight.animatedLight = false;
			this.fancyLight.animatedSimple = false;
			this.fancyLight.alphaChanged = false;
			this.fancyLight.rogueLight = false;
			this.fancyLight.bulletChanges = false;
		}
		// Each type picks an animator state. Lamp, Explosion, PowerSap and GunFlash also make
		// walls block, and most other types mark the sprite as animated. Item and any unlisted
		// type play nothing.
		string text = this.lightType;
		switch (text)
		{
		case "Lamp":
			if (flag)
			{
				this.wallsBlock = true;
			}
			this.animator.Play("Lamp");
			break;
		case "BulletNormal":
			this.animator.Play("Bullet");
			break;
		case "BulletShotgun":
			this.animator.Play("ShotgunBullet");
			break;
		case "BulletRocket":
			this.animator.Play("Bullet");
			break;
		case "BulletFire":
			this.animator.Play("FlamethrowerLight");
			break;
		case "BulletGhostBlaster":
			this.animator.Play("GhostBlasterLight");
			if (flag)
			{
				this.fancyLight.animatedLight = true;
			}
			break;
		case "Explosion":
			if (flag)
			{
				this.wallsBlock = true;
				this.fancyLight.animatedLight = true;
			}
			this.animator.Play("Explosion");
			break;
		case "PowerSap":
			// PowerSap also copies intensity 2 to the Light on the first child.
			this.myLight.intensity = 2f;
			this.tr.GetChild(0).GetComponent<Light>().intensity = this.myLight.intensity;
			if (flag)
			{
				this.wallsBlock = true;
				this.fancyLight.animatedLight = true;
			}
			this.animator.Play("PowerSap");
			break;
		case "GunFlash":
			if (flag)
			{
				this.wallsBlock = true;
				this.fancyLight.animatedLight = true;
			}
			this.animator.Play("GunFlash");
			break;
		case "Fire":
			this.animator.Play("FireStart");
			if (flag)
			{
				this.fancyLight.animatedLight = true;
			}
			break;
		case "BulletTranquilizer":
			this.animator.Play("ShotgunBullet");
			if (flag)
			{
				this.fancyLight.animatedLight = true;
			}
			break;
		case "BulletDart":
			this.animator.Play("ShotgunBullet");
			if (flag)
			{
				this.fancyLight.animatedLight = true;
			}
			break;
		case "BulletShrink":
			this.animator.Play("Bullet");
			if (flag)
			{
				this.fancyLight.animatedLight = true;
			}
			break;
		case "BulletFreezeRay":
			this.animator.Play("Bullet");
			if (flag)
			{
				this.fancyLight.animatedLight = true;
			}
			break;
		case "BulletLaser":
			this.animator.Play("Bullet");
			if (flag)
			{
				this.fancyLight.animatedLight = true;
			}
			break;
		case "BulletTaser":
			this.animator.Play("ShotgunBullet");
			if (flag)
			{
				this.fancyLight.animatedLight = true;
			}
			break;
		case "BulletWaterPistol":
			this.animator.Play("ShotgunBullet");
			if (flag)
			{
				this.fancyLight.animatedLight = true;
			}
			break;
		case "Item":
			break;
		}
		// Scale is reset to one on every setup, whatever a previous use left.
		this.tr.localScale = Vector3.one;
		if (flag)
		{
			base.StartCoroutine(this.LateLight());
		}
		// Non-short-circuit &: the light gets the material with _ObstacleMul 0 only when a
		// LightSprite exists and wallsBlock is false; every other case takes the material with
		// 500. Both coroutines wait one frame before assigning.
		if (!this.wallsBlock & flag)
		{
			base.StartCoroutine(this.SetNoWallCollisions());
		}
		else
		{
			base.StartCoroutine(this.SetWallCollisions());
		}
	}

	public void StartFireAnim()
	{
		this.animator.Play("Fire");
	}

	/// <summary>
	/// Shows the duplicate material until gc.loadComplete, then, at the end of that frame, switches
	/// to light60Points, forcing a sprite update at each swap.
	/// </summary>
	private IEnumerator LateLight()
	{
		this.fancyLight.mustForceUpdate = true;
		this.fancyLight.Material = this.light60PointsDupe;
		while (!this.gc.loadComplete)
		{
			yield return null;
		}
		yield return new WaitForEndOfFrame();
		this.fancyLight.Material = this.light60Points;
		this.fancyLight.mustForceUpdate = true;
		yield break;
	}

	/// <summary>
	/// Moves the light under gc.lightsNest, then fades it if it is active; an inactive light is
	/// recycled at once unless destroying is set.
	/// </summary>
	public void LightFade()
	{
		this.tr.SetParent(this.gc.lightsNest.transform);
		this.animator.enabled = false;
		if (this.go.activeSelf)
		{
			base.StartCoroutine(this.LightFade2());
		}
		else if (!this.destroying)
		{
			this.RecycleMe();
		}
	}

	private IEnumerator LightFade2()
	{
		// Alpha drops by 0.05 per physics step, so a fully opaque light needs about 20 steps to
		// reach zero.
		while (this.fancyLight.Color.a > 0f)
		{
			yield return new WaitForFixedUpdate();
			this.fancyLight.Color = new Color(this.fancyLight.Color.r, this.fancyLight.Color.g, this.fancyLight.Color.b, this.fancyLight.Color.a - 0.05f);
		}
		if (!this.destroying)
		{
			this.RecycleMe();
		}
		yield break;
	}

	public IEnumerator SetNoWallCollisions()
	{
		yield return null;
		this.SetupMaterials();
		this.fancyLightRenderer.sharedMaterial = LightTemp.noWallCollisionMaterial;
		yield break;
	}

	public IEnumerator SetWallCollisions()
	{
		yield return null;
		this.SetupMaterials();
		this.fancyLightRenderer.sharedMaterial = LightTemp.wallCollisionMaterial;
		yield break;
	}

	/// <summary>
	/// The first caller's renderer material becomes the wall material with _ObstacleMul 500, and a
	/// copy of it set to 0 becomes the no-wall material.
	/// </summary>
	public void SetupMaterials()
	{
		if (!LightTemp.setMaterials)
		{
			LightTemp.wallCollisionMaterial = this.fancyLight.GetComponent<Renderer>().material;
			LightTemp.wallCollisionMaterial.SetFloat("_ObstacleMul", 500f);
			LightTemp.noWallCollisionMaterial = UnityEngine.Object.Instantiate<Material>(LightTemp.wallCollisionMaterial);
			LightTemp.noWallCollisionMaterial.SetFloat("_ObstacleMul", 0f);
			LightTemp.setMaterials = true;
		}
	}
}
