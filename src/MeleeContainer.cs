/*
 * Passes state changes to a Melee component and its collider object, both found under the second
 * child. Each public method sets flags on that Melee, so callers control the attack's damage
 * window, movement and cooldown through it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class MeleeContainer : MonoBehaviour {
    public Melee melee;
    public MeleeColliders meleeColliders;

    void Awake(){
        // Depends on the hierarchy order: child 1 must hold the Melee at its child 0 and the
        // MeleeColliders at its child 1.
        melee = transform.GetChild(1).transform.GetChild(0).GetComponent<Melee>();
        meleeColliders = transform.GetChild(1).transform.GetChild(1).GetComponent<MeleeColliders>();
    }

    public void stopMeleeAnim(){
        // Camouflage ends only after an attack that neither backstabbed nor sleep-killed. It also
        // ends only for non-player or local-player agents that lack both the ability and the
        // trait.
        if (!melee.successfullyBackstabbed && !melee.successfullySleepKilled){
            if (melee.agent.isPlayer == 0 || melee.agent.localPlayer) {
                if(!melee.agent.oma.superSpecialAbility && !melee.agent.statusEffects.hasTrait("FailedAttacksDontEndCamouflage")){
                    melee.agent.statusEffects.RemoveInvisibleLimited();
                }
            }
        }
        melee.meleeHitbox.SetDisabled();
    }

    public void SetCanDamage(){
        // While throwing, the damage window stays closed and the colliders stay inactive.
        if(!melee.throwing){
            melee.canDamage = true;
            meleeColliders.go.SetActive(true);
        }
    }

    public void SetCantDamage(){
        melee.canDamage = false;
        melee.canMove = true; //just making sure
        melee.specialLunge = false;
    }

    public void SetCanAttackAgain(){
        // Clearing the cooldown together with the flag lets the next attack start at once.
        melee.agent.weaponCooldown = 0;
        melee.canAttackAgain = true;
    }

    public void SetCanMove(){
        melee.canMove = true;
    }
}
