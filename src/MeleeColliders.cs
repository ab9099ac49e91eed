/*
 * Keeps a group of child hitbox objects lined up with a melee attack and sized to it. Awake finds
 * the anchors, the Melee component and twenty collider GameObjects purely by child index, so the
 * scene hierarchy order is a precondition for everything else. Each physics step, FixedUpdate
 * reads the horizontal local scale of the sibling melee transform and the attack kind string held
 * by Melee. It moves this object to the arm or to the melee hitbox, then switches colliders in the
 * fist, stab or swing group according to scale bands. Non-lunge kinds leave exactly one collider
 * of their group on, lunge kinds turn on a leading run of them, and OnDisable switches all twenty
 * off.
 */
using UnityEngine;

public class MeleeColliders : MonoBehaviour
{
	/// <summary>
	/// Set from the static GameController.gameController in Awake; FixedUpdate and OnDisable do not
	/// read it.
	/// </summary>
	public GameController gc;

	/// <summary>
	/// Cached own transform; writing its position in FixedUpdate carries all three collider groups
	/// along, since they sit beneath it.
	/// </summary>
	public Transform tr;

	public GameObject go;

	/// <summary>
	/// First child of this object's parent, found in Awake. Its localScale.x is the single input
	/// that picks scale bands, and it also carries the Melee component whose animClass selects the
	/// branch.
	/// </summary>
	public Transform meleeTr;

	/// <summary>
	/// First child of meleeTr. Fist, Claw, Swing and their lunge kinds snap this object to its
	/// position each physics step.
	/// </summary>
	public Transform arm1Tr;

	/// <summary>
	/// Transform of the MeleeHitbox found on arm1Tr's first child. Only Stab and StabLunge use it
	/// as the position anchor.
	/// </summary>
	public Transform meleeHitboxTr;

	/// <summary>
	/// Copy of meleeTr.localScale.x, refreshed at the start of every FixedUpdate before any band
	/// test. Any value below 1.3 for fist kinds, or below 1.15 for stab and swing kinds, falls into
	/// the first band, and that includes zero and negative values.
	/// </summary>
	public float myScale;

	/// <summary>
	/// First of ten fist-group colliders, children 0 to 9 of fistTr. Number n belongs to the n-th
	/// scale band, which is 0.2 wide and starts at 1.3 (fist and claw kinds). Claw kinds reuse this
	/// same group; the only difference is the rotation of fistTr.
	/// </summary>
	public GameObject fistCollider1;

	public GameObject fistCollider2;

	public GameObject fistCollider3;

	public GameObject fistCollider4;

	public GameObject fistCollider5;

	public GameObject fistCollider6;

	public GameObject fistCollider7;

	public GameObject fistCollider8;

	public GameObject fistCollider9;

	public GameObject fistCollider10;

	/// <summary>
	/// First of five stab-group colliders, children 0 to 4 of stabTr. Number n belongs to the n-th
	/// scale band, which is 0.1 wide and starts at 1.15.
	/// </summary>
	public GameObject stabCollider1;

	public GameObject stabCollider2;

	public GameObject stabCollider3;

	public GameObject stabCollider4;

	public GameObject stabCollider5;

	/// <summary>
	/// First of five swing-group colliders, children 0 to 4 of swingTr. They use the same 0.1-wide
	/// bands from 1.15 as the stab group.
	/// </summary>
	public GameObject swingCollider1;

	public GameObject swingCollider2;

	public GameObject swingCollider3;

	public GameObject swingCollider4;

	public GameObject swingCollider5;

	public BoxCollider2D boxCollider1;

	public BoxCollider2D boxCollider2;

	public BoxCollider2D boxCollider3;

	public BoxCollider2D boxCollider4;

	public BoxCollider2D boxCollider5;

	/// <summary>
	/// Child 0 of this object and parent of the ten fist colliders. Fist kinds keep its local z
	/// rotation at 0, and claw kinds keep it at 315.
	/// </summary>
	public Transform fistTr;

	/// <summary>
	/// Child 1 of this object and parent of the five stab colliders; nothing here rotates it.
	/// </summary>
	public Transform stabTr;

	/// <summary>
	/// Child 2 of this object and parent of the five swing colliders; nothing here rotates it.
	/// </summary>
	public Transform swingTr;

	/// <summary>
	/// Taken from meleeTr in Awake. FixedUpdate reads its animClass string every step.
	/// </summary>
	public Melee melee;

	public MeleeHitbox meleeHitbox;

	/// <summary>
	/// Runs once, before the first FixedUpdate or OnDisable, both of which dereference what it
	/// finds. Every lookup is by fixed child index, so reordering children in the hierarchy
	/// silently wires the wrong objects. Too few children makes GetChild throw.
	/// </summary>
	private void Awake()
	{
		// Read here rather than earlier, so the static instance has to be assigned by the time
		// this object wakes.
		gc = GameController.gameController;
		tr = base.transform;
		go = base.gameObject;
		// Reaches through the parent to a sibling. This object and the melee transform must share
		// a parent, and the melee transform must be that parent's first child.
		meleeTr = tr.parent.GetChild(0).transform;
		// Goes one level deeper than meleeTr: the arm is the first child of the melee transform.
		arm1Tr = tr.parent.GetChild(0).GetChild(0).transform;
		// Group order under this object is fixed: fist at index 0, stab at 1, swing at 2. The band
		// code relies on this mapping.
		fistTr = tr.GetChild(0).transform;
		stabTr = tr.GetChild(1).transform;
		swingTr = tr.GetChild(2).transform;
		// Fist colliders are stored in child order. FixedUpdate's band for scale s picks the
		// collider whose number matches the band, so child order must match increasing size.
		fistCollider1 = fistTr.GetChild(0).gameObject;
		fistCollider2 = fistTr.GetChild(1).gameObject;
		fistCollider3 = fistTr.GetChild(2).gameObject;
		fistCollider4 = fistTr.GetChild(3).gameObject;
		fistCollider5 = fistTr.GetChild(4).gameObject;
		fistCollider6 = fistTr.GetChild(5).gameObject;
		fistCollider7 = fistTr.GetChild(6).gameObject;
		fistCollider8 = fistTr.GetChild(7).gameObject;
		fistCollider9 = fistTr.GetChild(8).gameObject;
		fistCollider10 = fistTr.GetChild(9).gameObject;
		// Stab colliders use the same ordering rule, five children, matched against the 1.15 to
		// 1.45 bands.
		stabCollider1 = stabTr.GetChild(0).gameObject;
		stabCollider2 = stabTr.GetChild(1).gameObject;
		stabCollider3 = stabTr.GetChild(2).gameObject;
		stabCollider4 = stabTr.GetChild(3).gameObject;
		stabCollider5 = stabTr.GetChild(4).gameObject;
		// Swing colliders also follow child order, five children, matched against the same bands
		// as stab.
		swingCollider1 = swingTr.GetChild(0).gameObject;
		swingCollider2 = swingTr.GetChild(1).gameObject;
		swingCollider3 = swingTr.GetChild(2).gameObject;
		swingCollider4 = swingTr.GetChild(3).gameObject;
		swingCollider5 = swingTr.GetChild(4).gameObject;
		// The hitbox component sits on the first child of the arm. If that child lacks a
		// MeleeHitbox, GetComponent returns null and the next line throws.
		meleeHitbox = arm1Tr.GetChild(0).GetComponent<MeleeHitbox>();
		meleeHitboxTr = meleeHitbox.transform;
		// FixedUpdate reads animClass from this reference without a null check, so the melee
		// transform must carry a Melee component.
		melee = meleeTr.GetComponent<Melee>();
	}

	/// <summary>
	/// Switches off every collider in all three groups, so none stays live while this component is
	/// off. After re-enabling, nothing is on until the next FixedUpdate runs the branch for the
	/// current kind.
	/// </summary>
	private void OnDisable()
	{
		fistCollider1.SetActive(value: false);
		fistCollider2.SetActive(value: false);
		fistCollider3.SetActive(value: false);
		fistCollider4.SetActive(value: false);
		fistCollider5.SetActive(value: false);
		fistCollider6.SetActive(value: false);
		fistCollider7.SetActive(value: false);
		fistCollider8.SetActive(value: false);
		fistCollider9.SetActive(value: false);
		fistCollider10.SetActive(value: false);
		stabCollider1.SetActive(value: false);
		stabCollider2.SetActive(value: false);
		stabCollider3.SetActive(value: false);
		stabCollider4.SetActive(value: false);
		stabCollider5.SetActive(value: false);
		swingCollider1.SetActive(value: false);
		swingCollider2.SetActive(value: false);
		swingCollider3.SetActive(value: false);
		swingCollider4.SetActive(value: false);
		swingCollider5.SetActive(value: false);
	}

	/// <summary>
	/// Runs on the physics tick so collider state changes line up with physics contacts. An
	/// animClass that matches none of the seven exact, case-sensitive strings falls through the
	/// switch. In that case this object does not move and every collider keeps its previous state;
	/// only myScale is refreshed.
	/// </summary>
	private void FixedUpdate()
	{
		// Read once per step, so every band test in the chosen branch sees the same value. Worked
		// example: a scale of 1.62 selects fist band 3 (1.5 ≤ s < 1.7) and stab or swing band 5 (s
		// ≥ 1.45).
		myScale = meleeTr.localScale.x;
		// Each branch writes only its own group. Moving from Fist to Stab, for example, leaves the
		// fist colliders exactly as the last Fist step set them, until OnDisable runs.
		switch (melee.animClass)
		{
		case "Fist":
			// The fist group follows the arm rather than the melee hitbox.
			tr.position = arm1Tr.position;
			// Rotation is written only when it differs from the target, so a repeat step with the
			// same kind changes nothing. A step after a Claw kind resets the 315-degree tilt back
			// to 0.
			if (fistTr.localEulerAngles.z != 0f)
			{
				fistTr.localEulerAngles = Vector3.zero;
			}
			// Bands are 0.2 wide starting at 1.3, and the lower bound of each band is inclusive.
			// Worked example: s = 2.0 fails every test up to 1.9 ≤ s < 2.1, so collider 5 alone is
			// switched on. Exactly 1.3 lands in band 2 and exactly 2.9 in band 10. A NaN scale
			// fails every comparison, so no branch runs and the group keeps its last state.
			if (myScale < 1.3f)
			{
				// Each band writes all ten colliders, not only the chosen one. That is how the
				// collider from the previous band gets switched off when the scale moves across a
				// boundary.
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.3f && myScale < 1.5f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.5f && myScale < 1.7f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.7f && myScale < 1.9f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.9f && myScale < 2.1f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.1f && myScale < 2.3f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.3f && myScale < 2.5f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: true);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.5f && myScale < 2.7f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: true);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.7f && myScale < 2.9f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: true);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.9f)
			{
				// Top band with no upper limit: any scale of 2.9 or more, however large, uses
				// collider 10 alone.
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: true);
			}
			break;
		// Same position, bands and single-collider choice as Fist. The only difference is that the
		// fist group is tilted to 315 degrees about z.
		case "Claw":
			tr.position = arm1Tr.position;
			// Compared against 315 because reading localEulerAngles gives the rotation back as an
			// angle, and the value written below is 315. A mismatch on read-back would simply
			// rewrite the same rotation each step.
			if (fistTr.localEulerAngles.z != 315f)
			{
				fistTr.localEulerAngles = new Vector3(0f, 0f, 315f);
			}
			if (myScale < 1.3f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.3f && myScale < 1.5f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.5f && myScale < 1.7f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.7f && myScale < 1.9f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.9f && myScale < 2.1f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.1f && myScale < 2.3f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.3f && myScale < 2.5f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: true);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.5f && myScale < 2.7f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: true);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.7f && myScale < 2.9f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: true);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.9f)
			{
				fistCollider1.SetActive(value: false);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: true);
			}
			break;
		// The stab group is anchored at the melee hitbox, not at the arm. Bands are 0.1 wide:
		// below 1.15 gives collider 1, 1.15 to 1.25 gives 2, and so on, with 1.45 and above giving
		// 5. Worked example: s = 1.3 gives collider 3.
		case "Stab":
			tr.position = meleeHitboxTr.position;
			// Every band writes all five stab colliders, so a scale change clears the collider
			// from the previous band in the same step.
			if (myScale < 1.15f)
			{
				stabCollider1.SetActive(value: true);
				stabCollider2.SetActive(value: false);
				stabCollider3.SetActive(value: false);
				stabCollider4.SetActive(value: false);
				stabCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.15f && myScale < 1.25f)
			{
				stabCollider1.SetActive(value: false);
				stabCollider2.SetActive(value: true);
				stabCollider3.SetActive(value: false);
				stabCollider4.SetActive(value: false);
				stabCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.25f && myScale < 1.35f)
			{
				stabCollider1.SetActive(value: false);
				stabCollider2.SetActive(value: false);
				stabCollider3.SetActive(value: true);
				stabCollider4.SetActive(value: false);
				stabCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.35f && myScale < 1.45f)
			{
				stabCollider1.SetActive(value: false);
				stabCollider2.SetActive(value: false);
				stabCollider3.SetActive(value: false);
				stabCollider4.SetActive(value: true);
				stabCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.45f)
			{
				stabCollider1.SetActive(value: false);
				stabCollider2.SetActive(value: false);
				stabCollider3.SetActive(value: false);
				stabCollider4.SetActive(value: false);
				stabCollider5.SetActive(value: true);
			}
			break;
		// Uses the same thresholds as Stab, but the swing group follows the arm. Its group
		// transform is never rotated.
		case "Swing":
			tr.position = arm1Tr.position;
			// Worked example: s = 1.2 satisfies 1.15 ≤ s < 1.25, so swing collider 2 alone is on.
			if (myScale < 1.15f)
			{
				swingCollider1.SetActive(value: true);
				swingCollider2.SetActive(value: false);
				swingCollider3.SetActive(value: false);
				swingCollider4.SetActive(value: false);
				swingCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.15f && myScale < 1.25f)
			{
				swingCollider1.SetActive(value: false);
				swingCollider2.SetActive(value: true);
				swingCollider3.SetActive(value: false);
				swingCollider4.SetActive(value: false);
				swingCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.25f && myScale < 1.35f)
			{
				swingCollider1.SetActive(value: false);
				swingCollider2.SetActive(value: false);
				swingCollider3.SetActive(value: true);
				swingCollider4.SetActive(value: false);
				swingCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.35f && myScale < 1.45f)
			{
				swingCollider1.SetActive(value: false);
				swingCollider2.SetActive(value: false);
				swingCollider3.SetActive(value: false);
				swingCollider4.SetActive(value: true);
				swingCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.45f)
			{
				swingCollider1.SetActive(value: false);
				swingCollider2.SetActive(value: false);
				swingCollider3.SetActive(value: false);
				swingCollider4.SetActive(value: false);
				swingCollider5.SetActive(value: true);
			}
			break;
		// Position, 0-degree rotation and band edges match Fist. The difference is that colliders
		// are cumulative: band n turns on colliders 1 through n. Worked example: s = 2.0 is band
		// 5, so colliders 1 to 5 are on and 6 to 10 off. The covered area grows with scale instead
		// of being swapped for a single piece.
		case "FistLunge":
			tr.position = arm1Tr.position;
			if (fistTr.localEulerAngles.z != 0f)
			{
				fistTr.localEulerAngles = Vector3.zero;
			}
			if (myScale < 1.3f)
			{
				// Collider 1 is on in every band of the lunge kinds, so there is always at least
				// one live fist collider whenever a branch runs.
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.3f && myScale < 1.5f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.5f && myScale < 1.7f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.7f && myScale < 1.9f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.9f && myScale < 2.1f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.1f && myScale < 2.3f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.3f && myScale < 2.5f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: true);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.5f && myScale < 2.7f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: true);
				fistCollider8.SetActive(value: true);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.7f && myScale < 2.9f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: true);
				fistCollider8.SetActive(value: true);
				fistCollider9.SetActive(value: true);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.9f)
			{
				// At 2.9 or above, all ten fist colliders are on together.
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: true);
				fistCollider8.SetActive(value: true);
				fistCollider9.SetActive(value: true);
				fistCollider10.SetActive(value: true);
			}
			break;
		// Cumulative like FistLunge, but with the fist group held at 315 degrees as in Claw.
		// Worked example: s = 1.45 is band 2, so colliders 1 and 2 are on.
		case "ClawLunge":
			tr.position = arm1Tr.position;
			if (fistTr.localEulerAngles.z != 315f)
			{
				fistTr.localEulerAngles = new Vector3(0f, 0f, 315f);
			}
			if (myScale < 1.3f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: false);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.3f && myScale < 1.5f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: false);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.5f && myScale < 1.7f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: false);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.7f && myScale < 1.9f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: false);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 1.9f && myScale < 2.1f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: false);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.1f && myScale < 2.3f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: false);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.3f && myScale < 2.5f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: true);
				fistCollider8.SetActive(value: false);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.5f && myScale < 2.7f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: true);
				fistCollider8.SetActive(value: true);
				fistCollider9.SetActive(value: false);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.7f && myScale < 2.9f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: true);
				fistCollider8.SetActive(value: true);
				fistCollider9.SetActive(value: true);
				fistCollider10.SetActive(value: false);
			}
			else if (myScale >= 2.9f)
			{
				fistCollider1.SetActive(value: true);
				fistCollider2.SetActive(value: true);
				fistCollider3.SetActive(value: true);
				fistCollider4.SetActive(value: true);
				fistCollider5.SetActive(value: true);
				fistCollider6.SetActive(value: true);
				fistCollider7.SetActive(value: true);
				fistCollider8.SetActive(value: true);
				fistCollider9.SetActive(value: true);
				fistCollider10.SetActive(value: true);
			}
			break;
		// Cumulative version of Stab, still anchored at the melee hitbox. Band n of the 0.1-wide
		// bands from 1.15 turns on stab colliders 1 through n. Worked example: s = 1.4 gives
		// colliders 1 to 4.
		case "StabLunge":
			tr.position = meleeHitboxTr.position;
			if (myScale < 1.15f)
			{
				stabCollider1.SetActive(value: true);
				stabCollider2.SetActive(value: false);
				stabCollider3.SetActive(value: false);
				stabCollider4.SetActive(value: false);
				stabCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.15f && myScale < 1.25f)
			{
				stabCollider1.SetActive(value: true);
				stabCollider2.SetActive(value: true);
				stabCollider3.SetActive(value: false);
				stabCollider4.SetActive(value: false);
				stabCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.25f && myScale < 1.35f)
			{
				stabCollider1.SetActive(value: true);
				stabCollider2.SetActive(value: true);
				stabCollider3.SetActive(value: true);
				stabCollider4.SetActive(value: false);
				stabCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.35f && myScale < 1.45f)
			{
				stabCollider1.SetActive(value: true);
				stabCollider2.SetActive(value: true);
				stabCollider3.SetActive(value: true);
				stabCollider4.SetActive(value: true);
				stabCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.45f)
			{
				// Scale 1.45 or more turns on the whole stab group.
				stabCollider1.SetActive(value: true);
				stabCollider2.SetActive(value: true);
				stabCollider3.SetActive(value: true);
				stabCollider4.SetActive(value: true);
				stabCollider5.SetActive(value: true);
			}
			break;
		// Cumulative version of Swing, anchored at the arm. Band n turns on swing colliders 1
		// through n. Worked example: s = 1.3 gives colliders 1 to 3.
		case "SwingLunge":
			tr.position = arm1Tr.position;
			if (myScale < 1.15f)
			{
				swingCollider1.SetActive(value: true);
				swingCollider2.SetActive(value: false);
				swingCollider3.SetActive(value: false);
				swingCollider4.SetActive(value: false);
				swingCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.15f && myScale < 1.25f)
			{
				swingCollider1.SetActive(value: true);
				swingCollider2.SetActive(value: true);
				swingCollider3.SetActive(value: false);
				swingCollider4.SetActive(value: false);
				swingCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.25f && myScale < 1.35f)
			{
				swingCollider1.SetActive(value: true);
				swingCollider2.SetActive(value: true);
				swingCollider3.SetActive(value: true);
				swingCollider4.SetActive(value: false);
				swingCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.35f && myScale < 1.45f)
			{
				swingCollider1.SetActive(value: true);
				swingCollider2.SetActive(value: true);
				swingCollider3.SetActive(value: true);
				swingCollider4.SetActive(value: true);
				swingCollider5.SetActive(value: false);
			}
			else if (myScale >= 1.45f)
			{
				// Scale 1.45 or more turns on all five swing colliders.
				swingCollider1.SetActive(value: true);
				swingCollider2.SetActive(value: true);
				swingCollider3.SetActive(value: true);
				swingCollider4.SetActive(value: true);
				swingCollider5.SetActive(value: true);
			}
			break;
		}
	}
}
