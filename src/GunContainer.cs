/*
 * Ends a gun's shooting animation: finds the Gun two children down, clears its playing and
 * first-shot flags, and switches its container animator to an idle clip.
 */
using UnityEngine;

public class GunContainer : MonoBehaviour
{
	public Gun gun;

	private void Start()
	{
		gun = transform.GetChild(0).transform.GetChild(0).GetComponent<Gun>();
	}

	public void stopShootAnim()
	{
		gun.shootAnimPlaying = false;
		if (gun.mostRecentGunUsed == "LaserGun")
		{
			gun.gunContainerAnim.Play("GunContainerNoAnimForward");
		}
		else
		{
			gun.gunContainerAnim.Play("GunContainerNoAnim");
		}
		gun.firstShotCompleted = false;
	}
}
