/*
 * Trigger-stay handler that calls TouchMe once per agent sprite overlapping a real, non-factory
 * item, skipping agents that are dead, ghosts, jumping, beyond 0.4 units, or have
 * DontTriggerFloorHazards.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemHitboxStay : MonoBehaviour
{
	GameController gc;
	public Item item;
	public Animator animator;
	public List<GameObject> objectList = new List<GameObject>();

	void Awake()
	{
		gc = GameController.gameController;
		item = transform.parent.GetComponent<Item>();
		animator = GetComponent<Animator>();
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if (!gc.loadComplete)
		{
			return;
		}
		if (item.isRealItem)
		{
			if (!(item.isFactoryItem) && other.CompareTag("AgentSprite"))
			{
				// Runs when the item is not airborne, or when it is slower than 4 on the server
				// player.
				if ((item.rb.velocity.magnitude < 4f && item.gc.serverPlayer) || !(item.airborne))
				{
					Agent agent = other.GetComponent<AgentColliderBox>().objectSprite.agent;
					// The server handles non-player agents and its own local players; clients
					// handle only their local players.
					if (item.gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer)
					{
						return;
					}
					if (!item.gc.serverPlayer && !agent.localPlayer)
					{
						return;
					}
					if (item.owner == agent && item.rb.velocity.magnitude > 1f)
					{
						return;
					}
					if (agent.dead || agent.ghost || Vector2.Distance(agent.tr.position, transform.position) >= 0.4f)
					{
						return;
					}
					// Each agent sprite triggers at most once, since nothing here removes list
					// entries.
					if (objectList.Contains(other.gameObject))
					{
						return;
					}
					if (agent.statusEffects.hasTrait("DontTriggerFloorHazards"))
					{
						return;
					}
					if (agent.jumped)
					{
						return;
					}
					objectList.Add(other.gameObject);
					item.TouchMe(agent, "AgentSprite");
				}
			}
		}
	}
}
