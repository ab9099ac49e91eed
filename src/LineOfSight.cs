/*
 * Builds a list of agents seen from a trigger circle. Each Agent-tagged collider staying inside is
 * checked if it is not named Playerr and not yet listed. Its angle is tested against half the
 * parent agent's LOSCone, then a raycast runs along that direction up to the circle's radius, and
 * agent hits nearer than the nearest wall are added. Entries are only added here, never removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineOfSight : MonoBehaviour
{
	private void Start()
	{
		this.agent = base.transform.parent.GetComponent<Agent>();
		this.col = base.GetComponent<CircleCollider2D>();
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.CompareTag("Agent") && other.name != "Playerr"
		    && !this.LOSList.Contains(other.gameObject))
		{
			Vector2 vector = other.transform.position - base.transform.position;
			// E.g. a LOSCone of 90 accepts targets within 45 degrees either side of
			// transform.right.
			if (Vector2.Angle(vector, base.transform.right) < this.agent.LOSCone * 0.5f)
			{
				RaycastHit2D[] array = Physics2D.RaycastAll(base.transform.position, vector.normalized, this.col.radius, this.myLayerMask);
				// Distances are measured to each collider's transform position, not to the hit
				// point; with no wall hit, every agent hit counts.
				float num = 1000000f;
				for (int i = 0; i < array.Length; i++)
				{
					RaycastHit2D raycastHit2D = array[i];
					if (raycastHit2D.collider.CompareTag("Wall"))
					{
						if (Vector2.Distance(base.transform.position, raycastHit2D.collider.transform.position) < num)
						{
							num = Vector2.Distance(base.transform.position, raycastHit2D.collider.transform.position);
						}
					}
				}
				for (int j = 0; j < array.Length; j++)
				{
					RaycastHit2D raycastHit2D2 = array[j];
					if (raycastHit2D2.collider.CompareTag("Agent"))
					{
						if (Vector2.Distance(base.transform.position, raycastHit2D2.collider.transform.position) < num)
						{
							Debug.Log(raycastHit2D2.collider.name);
							if (!this.LOSList.Contains(raycastHit2D2.collider.gameObject))
							{
								this.LOSList.Add(raycastHit2D2.collider.gameObject);
							}
						}
					}
				}
			}
		}
	}

	private void Update()
	{
	}

	public List<GameObject> LOSList = new List<GameObject>();

	public Agent agent;

	private CircleCollider2D col;

	public LayerMask myLayerMask;
}
