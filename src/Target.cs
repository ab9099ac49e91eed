/*
 * Holds targeting data for an object: its transform and Movement, cached in Awake, plus distances,
 * offset and magnitude.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
	public Transform tr;

	public Movement movement;

	public float curTargetDistance;

	public float curTargetDistanceItem;

	public float targetOffset;

	public float magnitude;

	public PlayfieldObject playfieldObject;

	public string targetType;

	private void Awake()
	{
		tr = base.transform;
		movement = GetComponent<Movement>();
	}

	private void Start()
	{
	}

	/// <summary>
	/// True only when magnitude is positive.
	/// </summary>
	public bool AttackTowardTarget()
	{
		if (magnitude > 0f)
		{
			return true;
		}
		return false;
	}
}
