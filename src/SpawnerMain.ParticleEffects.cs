/*
 * Picks display colours and ranges for scene lights, spawns pooled particle effects and UI
 * animations, tests whether a world point is in view of any active player camera, and supplies
 * shorthand overloads for status text. Light colours come from a name switch over this component's
 * colour fields, with a few names also depending on gc.levelTheme. Particle effects are taken from
 * object pools, flattened to z = 0, registered in gc.particleEffectsList and parented under
 * particleEffectTransform or a caller-given transform. The in-view test uses a fixed world-space
 * box around each camera position in single-player or split-screen mode, and a viewport test
 * otherwise. Every SpawnStatusText overload shown here fills its missing arguments with "" or
 * NetworkInstanceId.Invalid and forwards to the seven-argument overload.
 */
using Rewired;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Serialization;
using UnityEngine.UI;

public partial class SpawnerMain : MonoBehaviour
{
	/// <summary>
	/// Maps a light name to one of this component's colour fields. Several names share a colour:
	/// Kitchen, Office and Bank use whiteColor, Farm uses homeColor, and TVStation uses mallColor.
	/// Home, Hospital, Pool and LightBlue also branch on gc.levelTheme, so the result for these
	/// names can change between levels.
	/// </summary>
	public Color GetLightColor(string lightRealName)
	{
		// The new LightReal serves only as a holder for the chosen colour and is discarded once
		// its lightReal2Color field is returned.
		LightReal lightReal = new LightReal();
		// Matching is exact and case-sensitive. A name that matches no case falls through and
		// returns whatever lightReal2Color holds on a newly constructed LightReal.
		switch (lightRealName)
		{
		case "DefaultLight":
			lightReal.lightReal2Color = this.defaultColor;
			break;
		case "RedLight":
			lightReal.lightReal2Color = this.redColor;
			break;
		case "WhiteLight":
			lightReal.lightReal2Color = this.whiteColor;
			break;
		case "PinkLight":
			lightReal.lightReal2Color = this.pinkColor;
			break;
		case "PinkWhiteLight":
			lightReal.lightReal2Color = this.pinkWhiteColor;
			break;
		case "BlueLight":
			lightReal.lightReal2Color = this.blueColor;
			break;
		case "PurpleLight":
			lightReal.lightReal2Color = this.purpleColor;
			break;
		case "CyanLight":
			lightReal.lightReal2Color = this.cyanColor;
			break;
		case "GreenLight":
			lightReal.lightReal2Color = this.greenColor;
			break;
		case "CyanGreenLight":
			lightReal.lightReal2Color = this.cyanGreenColor;
			break;
		case "LabLight":
			lightReal.lightReal2Color = this.labColor;
			break;
		case "HomeLight":
			// Theme 4 picks homeColorUptown, theme 5 picks homeColorMayorVillage, and any other
			// theme falls back to homeColor.
			if (this.gc.levelTheme == 4)
			{
				lightReal.lightReal2Color = this.homeColorUptown;
			}
			else if (this.gc.levelTheme == 5)
			{
				lightReal.lightReal2Color = this.homeColorMayorVillage;
			}
			else
			{
				lightReal.lightReal2Color = this.homeColor;
			}
			break;
		case "KitchenLight":
			lightReal.lightReal2Color = this.whiteColor;
			break;
		case "OfficeLight":
			lightReal.lightReal2Color = this.whiteColor;
			break;
		case "HospitalLight":
			// Only theme 5 swaps the hospital colour, and it reuses homeColorMayorVillage rather
			// than a hospital-specific field. Every other theme gives whiteColor.
			if (this.gc.levelTheme == 5)
			{
				lightReal.lightReal2Color = this.homeColorMayorVillage;
			}
			else
			{
				lightReal.lightReal2Color = this.whiteColor;
			}
			break;
		case "BankLight":
			lightReal.lightReal2Color = this.whiteColor;
			break;
		case "GraveyardLight":
			lightReal.lightReal2Color = this.cyanColor;
			break;
		case "FarmLight":
			lightReal.lightReal2Color = this.homeColor;
			break;
		case "PoolLight":
			// Theme 5 uses poolColorLighter. All other themes use poolColor.
			if (this.gc.levelTheme == 5)
			{
				lightReal.lightReal2Color = this.poolColorLighter;
			}
			else
			{
				lightReal.lightReal2Color = this.poolColor;
			}
			break;
		case "ZooLight":
			lightReal.lightReal2Color = this.zooColor;
			break;
		case "PrivateClubLight":
			lightReal.lightReal2Color = this.privateClubColor;
			break;
		case "LightBlueLight":
			// Theme 5 uses lightBlueColorMayorVillage. All other themes use lightBlueColor.
			if (this.gc.levelTheme == 5)
			{
				lightReal.lightReal2Color = this.lightBlueColorMayorVillage;
			}
			else
			{
				lightReal.lightReal2Color = this.lightBlueColor;
			}
			break;
		case "FireStationLight":
			lightReal.lightReal2Color = this.fireStationColor;
			break;
		case "ArenaRingLight":
			lightReal.lightReal2Color = this.arenaRingColor;
			break;
		case "LakeLight":
			lightReal.lightReal2Color = this.lakeColor;
			break;
		case "MallLight":
			lightReal.lightReal2Color = this.mallColor;
			break;
		case "TVStationLight":
			lightReal.lightReal2Color = this.mallColor;
			break;
		}
		return lightReal.lightReal2Color;
	}

	/// <summary>
	/// Sets the light's range from a small code: 0 gives 5 units and 1 gives 10 units. Any other
	/// value leaves myLight.range as it was. The fancyLight argument is not read by this body.
	/// </summary>
	public void SetLightRange(Light myLight, int lightRange, bool fancyLight)
	{
		switch (lightRange)
		{
		case 0:
			myLight.range = 5f;
			break;
		case 1:
			myLight.range = 10f;
			break;
		}
	}

	/// <summary>
	/// Convenience overload that spawns with no parent, so the effect ends up under
	/// particleEffectTransform. The angle defaults to 0 degrees.
	/// </summary>
	public GameObject SpawnParticleEffect(string effectType, Vector3 particleEffectPos, float angle = 0f)
	{
		return this.SpawnParticleEffect(effectType, particleEffectPos, angle, null);
	}

	/// <summary>
	/// Looks up the pooled prefab for effectType, spawns it at the given x and y, then registers,
	/// parents and scales the result. It returns the spawned object, or null when the name matches
	/// no case or the blood setting blocks the effect. Callers must handle that null.
	/// </summary>
	public GameObject SpawnParticleEffect(string effectType, Vector3 particleEffectPos, float angle, Transform myParent)
	{
		GameObject gameObject = null;
		// flag and text together rename the spawned object. Only the bullet-trail cases set them,
		// and every trail variant gets the same name, "BulletTrail".
		bool flag = false;
		string text = "";
		// The z coordinate for every effect. The caller's z is always discarded, so all particles
		// sit on the z = 0 plane.
		float num = 0f;
		Vector3 v;
		// Only the hit, trail, BloodTrail, Electrocution and MeleeTrail cases rotate by angle
		// around z. Explosions, fire, smoke and the other area effects always spawn with zero
		// rotation, whatever angle is passed.
		switch (effectType)
		{
		case "AirParticles":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleAirParticlesPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "BloodExplosion":
			// With gc.bloodEnabled false the case breaks before spawning, so gameObject stays null
			// and nothing is registered or returned. This gate applies to BloodExplosion and the
			// BloodHit variants, but not to BloodExplosionGhost or BloodTrail.
			if (!this.gc.bloodEnabled)
			{
				break;
			}
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBloodExplosionPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "BloodExplosionGhost":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBloodExplosionGhostPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "BloodHit":
			if (!this.gc.bloodEnabled)
			{
				break;
			}
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBloodHitPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BloodHitMed":
			if (!this.gc.bloodEnabled)
			{
				break;
			}
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBloodHitMedPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BloodHitLarge":
			if (!this.gc.bloodEnabled)
			{
				break;
			}
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBloodHitLargePrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BloodHitYellow":
			if (!this.gc.bloodEnabled)
			{
				break;
			}
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBloodHitYellowPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BloodHitYellowMed":
			if (!this.gc.bloodEnabled)
			{
				break;
			}
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBloodHitYellowMedPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BloodHitYellowLarge":
			if (!this.gc.bloodEnabled)
			{
				break;
			}
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBloodHitYellowLargePrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BloodTrail":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBloodTrailPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BulletHit":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletHitPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BulletHitTranquilizer":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletHitTranquilizerPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BulletHitTaser":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletHitTaserPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BulletHitShrinkRay":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletHitShrinkRayPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BulletHitFreezeRay":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletHitFreezeRayPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BulletHitLaser":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletHitLaserPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BulletHitZombieSpit":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletHitZombieSpitPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BulletHitMindControl":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletHitMindControlPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "BulletTrail":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletTrailPrefab, v, Quaternion.Euler(0f, 0f, angle));
			// Marks this object for the rename step after the switch, where it is named
			// "BulletTrail".
			flag = true;
			text = "BulletTrail";
			break;
		case "BulletTrailTranquilizer":
			Debug.LogError("TRANQ");
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletTrailTranquilizerPrefab, v, Quaternion.Euler(0f, 0f, angle));
			flag = true;
			text = "BulletTrail";
			break;
		case "BulletTrailTaser":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletTrailTaserPrefab, v, Quaternion.Euler(0f, 0f, angle));
			flag = true;
			text = "BulletTrail";
			break;
		case "BulletTrailShrinkRay":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletTrailShrinkRayPrefab, v, Quaternion.Euler(0f, 0f, angle));
			flag = true;
			text = "BulletTrail";
			break;
		case "BulletTrailFreezeRay":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletTrailFreezeRayPrefab, v, Quaternion.Euler(0f, 0f, angle));
			flag = true;
			text = "BulletTrail";
			break;
		case "BulletTrailLaser":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletTrailLaserPrefab, v, Quaternion.Euler(0f, 0f, angle));
			flag = true;
			text = "BulletTrail";
			break;
		case "BulletTrailZombieSpit":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletTrailZombieSpitPrefab, v, Quaternion.Euler(0f, 0f, angle));
			flag = true;
			text = "BulletTrail";
			break;
		case "BulletTrailMindControl":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletTrailMindControlPrefab, v, Quaternion.Euler(0f, 0f, angle));
			flag = true;
			text = "BulletTrail";
			break;
		case "BulletTrailGhostBlaster":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletTrailGhostBlasterPrefab, v, Quaternion.Euler(0f, 0f, angle));
			flag = true;
			text = "BulletTrail";
			break;
		case "BulletTrailClear":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleBulletTrailClearPrefab, v, Quaternion.Euler(0f, 0f, angle));
			flag = true;
			text = "BulletTrail";
			break;
		case "Electrocution":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleElectrocutionPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "Explosion":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleExplosionPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ExplosionBig":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleExplosionBigPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ExplosionHuge":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleExplosionHugePrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ExplosionRidiculous":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleExplosionRidiculousPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ExplosionEMP":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleExplosionEMPPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ExplosionDizzy":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleExplosionDizzyPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ExplosionWarp":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleExplosionWarpPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ExplosionPowerSap":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleExplosionPowerSapPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ExplosionStomp":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleExplosionStompPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ExplosionMindControl":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleExplosionMindControlPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "Fire":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleFirePrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "FireBarrel":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleFireBarrelPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "FireExtinguisher":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleFireExtinguisherPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "Flamethrower":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleFlamethrowerPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "Gas":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleGasPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "LeafBlower":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleLeafBlowerPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ResearchGun":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleResearchGunPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "MeleeTrail":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleMeleeTrailPrefab, v, Quaternion.Euler(0f, 0f, angle));
			break;
		case "MusicNotes":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleMusicNotesPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ObjectDestroyed":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleObjectDestroyedPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "ObjectDestroyedSmoke":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleObjectDestroyedSmokePrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "SecurityCamBeam":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleSecurityCamBeamPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "SecurityCamBeam2":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleSecurityCamBeam2Prefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "SecurityCamBeam3":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleSecurityCamBeam3Prefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "SecurityCamBeam4":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleSecurityCamBeam4Prefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "SecurityCamBeam5":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleSecurityCamBeam5Prefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "SecurityCamBeam6":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleSecurityCamBeam6Prefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "SlimeExplosion":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleSlimeExplosionPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "OozeExplosion":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleOozeExplosionPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "WaterSpray":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleWaterSprayPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "WaterExplosion":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleWaterExplosionPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "Smoke":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleSmokePrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "SmokePuffs":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleSmokePuffsPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "Hack":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleHackPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "Hack2":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleHack2Prefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "Spawn":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleSpawnPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		case "WallDestroyed":
			v = new Vector3(particleEffectPos.x, particleEffectPos.y, num);
			gameObject = ObjectPoolExtensions.Spawn(this.particleWallDestroyedPrefab, v, Quaternion.Euler(0f, 0f, 0f));
			break;
		}
		// All post-spawn setup is skipped when nothing was spawned, which keeps a null out of
		// gc.particleEffectsList.
		if (gameObject != null)
		{
			// Every spawned effect's ParticleEffect component is appended to the shared
			// gc.particleEffectsList. This happens before parenting, so the list entry exists
			// whichever parent is chosen.
			this.gc.particleEffectsList.Add(gameObject.GetComponent<ParticleEffect>());
			// Without a caller-given parent the effect goes under the shared
			// particleEffectTransform. With one, hasParent is set on the ParticleEffect so that
			// component can tell it is attached to something else.
			if (myParent == null)
			{
				gameObject.transform.parent = this.particleEffectTransform;
			}
			else
			{
				gameObject.GetComponent<ParticleEffect>().hasParent = true;
				gameObject.transform.parent = myParent;
			}
			// Setting transform.parent keeps the world transform in Unity, which can leave a
			// non-unit local scale. Resetting it here gives each spawn, including a reused pooled
			// object, the same starting scale.
			gameObject.transform.localScale = Vector3.one;
			if (flag)
			{
				gameObject.name = text;
			}
			// In scaled-down mode x and y are shrunk to 0.666 while z stays 1. This runs after the
			// reset above, so the two scales are never compounded.
			if (this.gc.scaledDown)
			{
				gameObject.transform.localScale = new Vector3(0.666f, 0.666f, 1f);
			}
		}
		return gameObject;
	}

	/// <summary>
	/// Spawns a pooled UI animation at animPos with z forced to 1, attaches it once to
	/// UIAnimTransform, configures it by animType, and plays the animator state whose name equals
	/// animType. myMainGUI is not read by this body.
	/// </summary>
	public UIAnim SpawnUIAnim(string animType, Vector3 animPos, Sprite mySprite, MainGUI myMainGUI)
	{
		Vector3 position = new Vector3(animPos.x, animPos.y, 1f);
		// The caller's z is ignored: the spawn position always uses z = 1.
		UIAnim uianim = this.uiAnimPrefab.Spawn(position);
		// hasSetParent lives on the pooled UIAnim, so each instance is reparented only on its
		// first use. Later reuses skip this step.
		if (!uianim.hasSetParent)
		{
			uianim.tr.SetParent(this.UIAnimTransform);
			uianim.hasSetParent = true;
		}
		string text = animType;
		// Only "UseItem" and "EquipItem" change the image and speed. UseItem shows mySprite at
		// animator speed 4, and EquipItem clears the sprite at speed 5. Any other type leaves the
		// sprite and speed as they already are on the instance.
		if (text != null)
		{
			if (text == "UseItem")
			{
				uianim.image.sprite = mySprite;
				uianim.animator.speed = 4f;
			}
			else if (text == "EquipItem")
			{
				uianim.image.sprite = null;
				uianim.animator.speed = 5f;
			}
		}
		// The animator state is played by the same name as animType, so a type string needs a
		// matching state name to show anything.
		uianim.animator.Play(animType);
		return uianim;
	}

	/// <summary>
	/// Returns true when pos is near any relevant player's camera, checking players 1 to 4 in order
	/// and returning at the first hit. Which players are checked follows coopMode, fourPlayerMode
	/// and sessionDataBig.threePlayer.
	/// </summary>
	public bool PositionOnCamera(Vector2 pos)
	{
		// The world-box branch runs when there is only one player or in split screen.
		// Shared-screen coop or four-player mode uses the viewport branch below. Inside this
		// branch the extra-player checks can therefore only run when splitScreen is true.
		if ((!this.gc.coopMode && !this.gc.fourPlayerMode) || this.gc.splitScreen)
		{
			// The box is 13 world units to each side horizontally and 8 units vertically, measured
			// around pos.
			float num = 13f;
			float num2 = 8f;
			Vector2 curPosition = this.gc.playerAgent.agentCamera.curPosition;
			// All four bounds are strict. For example, with pos (10, 5), a camera at (22, 5)
			// passes because 22 < 23, but a camera at (23, 5) fails. A camera at (10, 12.9) passes
			// and one at (10, 13) fails.
			if (curPosition.x > pos.x - num && curPosition.x < pos.x + num && curPosition.y > pos.y - num2 && curPosition.y < pos.y + num2)
			{
				return true;
			}
			// A second player is checked only in coop or four-player mode. Players 3 and 4 are
			// checked only in four-player mode.
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				curPosition = this.gc.playerAgent2.agentCamera.curPosition;
				if (curPosition.x > pos.x - num && curPosition.x < pos.x + num && curPosition.y > pos.y - num2 && curPosition.y < pos.y + num2)
				{
					return true;
				}
				if (this.gc.fourPlayerMode)
				{
					curPosition = this.gc.playerAgent3.agentCamera.curPosition;
					if (curPosition.x > pos.x - num && curPosition.x < pos.x + num && curPosition.y > pos.y - num2 && curPosition.y < pos.y + num2)
					{
						return true;
					}
					// In four-player mode with threePlayer set, player 4's camera is skipped, so
					// playerAgent4 is not read.
					if (!this.gc.sessionDataBig.threePlayer)
					{
						curPosition = this.gc.playerAgent4.agentCamera.curPosition;
						if (curPosition.x > pos.x - num && curPosition.x < pos.x + num && curPosition.y > pos.y - num2 && curPosition.y < pos.y + num2)
						{
							return true;
						}
					}
				}
			}
		}
		else
		{
			// The point is projected into player 1's viewport, where 0 to 1 on each axis spans the
			// visible screen.
			Vector2 vector = this.gc.playerAgent.agentCamera.originalCamera.WorldToViewportPoint(pos);
			// The test allows a 0.1 margin beyond each edge. For example, viewport x = 1.05 still
			// counts as on camera, while 1.1 does not because the bound is strict.
			if (vector.x > -0.1f && vector.x < 1.1f && vector.y > -0.1f && vector.y < 1.1f)
			{
				return true;
			}
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				vector = this.gc.playerAgent2.agentCamera.originalCamera.WorldToViewportPoint(pos);
				if (vector.x > -0.1f && vector.x < 1.1f && vector.y > -0.1f && vector.y < 1.1f)
				{
					return true;
				}
				if (this.gc.fourPlayerMode)
				{
					vector = this.gc.playerAgent3.agentCamera.originalCamera.WorldToViewportPoint(pos);
					if (vector.x > -0.1f && vector.x < 1.1f && vector.y > -0.1f && vector.y < 1.1f)
					{
						return true;
					}
					if (!this.gc.sessionDataBig.threePlayer)
					{
						vector = this.gc.playerAgent4.agentCamera.originalCamera.WorldToViewportPoint(pos);
						if (vector.x > -0.1f && vector.x < 1.1f && vector.y > -0.1f && vector.y < 1.1f)
						{
							return true;
						}
					}
				}
			}
		}
		// Reached only when no checked camera contained the point.
		return false;
	}

	/// <summary>
	/// This and the following overloads differ only in which of textDB, cameFromClient and the two
	/// extra texts they accept. Each substitutes "" for any missing string and
	/// NetworkInstanceId.Invalid for a missing cameFromClient, then forwards to the seven-argument
	/// overload.
	/// </summary>
	public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText)
	{
		return this.SpawnStatusText(myPlayfieldObject, textType, myText, "", NetworkInstanceId.Invalid, "", "");
	}

	public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, string extraText1, string extraText2)
	{
		return this.SpawnStatusText(myPlayfieldObject, textType, myText, "", NetworkInstanceId.Invalid, extraText1, extraText2);
	}

	public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, string textDB)
	{
		return this.SpawnStatusText(myPlayfieldObject, textType, myText, textDB, NetworkInstanceId.Invalid, "", "");
	}

	public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, string textDB, string extraText1, string extraText2)
	{
		return this.SpawnStatusText(myPlayfieldObject, textType, myText, textDB, NetworkInstanceId.Invalid, extraText1, extraText2);
	}

	/// <summary>
	/// The only short overloads that pass a real network id are this one and the two below it that
	/// also take cameFromClient. All the others send NetworkInstanceId.Invalid.
	/// </summary>
	public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, NetworkInstanceId cameFromClient)
	{
		return this.SpawnStatusText(myPlayfieldObject, textType, myText, "", cameFromClient, "", "");
	}

	public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
	{
		return this.SpawnStatusText(myPlayfieldObject, textType, myText, "", cameFromClient, extraText1, extraText2);
	}

	public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, string textDB, NetworkInstanceId cameFromClient)
	{
		return this.SpawnStatusText(myPlayfieldObject, textType, myText, textDB, cameFromClient, "", "");
	}
}
