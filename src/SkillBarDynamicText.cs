/*
 * Relays the end of the floating-text animation to the parent SkillBar, and keeps its Animator
 * disabled until StartAnim enables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillBarDynamicText : MonoBehaviour {

    SkillBar skillBar;
    Animator animator;

    // Use this for initialization
    public void Awake () {

        skillBar = transform.parent.transform.parent.GetComponent<SkillBar>();
        animator = GetComponent<Animator>();
        animator.enabled = false;
	}
	
	public void EndText() {
        skillBar.TextAnimationEnded();
    }

}
