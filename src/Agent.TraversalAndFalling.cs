/*
 * Agent behaviour for camera visibility, lighting, pathfinding permissions and falling into holes.
 * SetTraversable builds a tag bitmask for the path seeker from the agent's goal, ownership and
 * employer state; RetreatIndoors and SetWalkingToPlayerFirstTime change that state and then depend
 * on the mask being recomputed. AgentFell is a coroutine that either respawns a player, returns an
 * NPC through FellInHoleReturnNPC, or kills the NPC and re-drops its keys. Several getters return
 * local copies of the knocked-out, tripped and fell-in-hole flags for a client's own player, and
 * the authoritative fields otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Agent : PlayfieldObject
{
	/// <summary>
	/// Tests whether this agent's position, projected into the given player's camera viewport, lies
	/// within a 0.1 margin around the screen. For example, a viewport x of 1.05 still counts as on
	/// camera, while 1.15 does not.
	/// </summary>
	public bool AgentOnCameraQuick(Agent playerAgent)
	{
		// Object agents always report off camera. On the server, an agent whose brain is inactive
		// and which is not dead (per oma._dead), frozen or previously possessed does too.
		if (gc.serverPlayer)
		{
			if (brain.active == false && oma._dead == false && frozen == false && wasPossessed2 == false && gc.serverPlayer || objectAgent)
			{
				return false;
			}
		}
		else
		{
			// In this branch gc.serverPlayer is false, so only objectAgent can cause the early
			// return.
			if (brain.active == false && dead == false && frozen == false && wasPossessed2 == false && gc.serverPlayer || objectAgent)
			{
				return false;
			}
		}

		Vector2 v = tr.position;
		switch (playerAgent.isPlayer)
		{
			case 2:
				v = (Vector2)playerAgent.agentCamera.originalCamera.WorldToViewportPoint(v);
				break;

			case 3:
				v = (Vector2)playerAgent.agentCamera.originalCamera.WorldToViewportPoint(v);
				break;

			case 4:
				v = (Vector2)playerAgent.agentCamera.originalCamera.WorldToViewportPoint(v);
				break;

			// Any isPlayer value other than 2, 3 or 4, including 0 and 1, projects through
			// gc.playerAgent's camera rather than through the argument's camera.
			default:
				v = (Vector2)gc.playerAgent.agentCamera.originalCamera.WorldToViewportPoint(v);
				break;
		}

		if (v.x > -0.1f && v.x < 1.1f && v.y > -0.1f && v.y < 1.1f)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Sets onCameraOnce before the coroutine starts, so the flag is already true when this method
	/// returns.
	/// </summary>
	public void OnCameraFirstTime()
	{
		onCameraOnce = true;
		StartCoroutine(OnCameraFirstTime2());
	}

	/// <summary>
	/// Forces the body-part animators to animate while culled, waits one frame before setting
	/// onCameraOnce2, then waits until the level has finished loading. After that it switches the
	/// animators to full culling, so they stop updating while off screen.
	/// </summary>
	private IEnumerator OnCameraFirstTime2()
	{
		agentHitboxScript.headAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		agentHitboxScript.armsAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		agentHitboxScript.legsAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		agentHitboxScript.legsAnim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		objectSprite.MouseOrTargetExit(this);
		yield return null;
		onCameraOnce2 = true;
		yield return null;
		while (gc.loadComplete == false)
		{
			yield return null;
		}

		agentHitboxScript.headAnim.cullingMode = AnimatorCullingMode.CullCompletely;
		agentHitboxScript.armsAnim.cullingMode = AnimatorCullingMode.CullCompletely;
		agentHitboxScript.legsAnim.cullingMode = AnimatorCullingMode.CullCompletely;
		agentHitboxScript.legsAnim.cullingMode = AnimatorCullingMode.CullCompletely;
	}

	/// <summary>
	/// Computes the alpha for this agent's own light, starting from 96 and lowering it for each
	/// nearby ambient light and each nearby visible agent. The result is also used to set the
	/// rogue-vision light's alpha.
	/// </summary>
	public void SetLightBrightness(bool isDead)
	{
		if ((brain.active || isDead) && !isDummy && onCamera)
		{
			int num = 96;
			Vector2 position = curPosLateUpdate;
			List<LightReal> lightRealsAmbientList = gc.lightRealsAmbientList;
			int count = lightRealsAmbientList.Count;
			for (int i = 0; i < count; i++)
			{
				LightReal lightReal = lightRealsAmbientList[i];
				// Uses a 12-unit box and a same-chunk check to reject lights cheaply before
				// computing the real distance.
				if ((float)lightReal.startingChunk == curTileData.chunkID && curPosX - 12f < lightReal.curPosX && curPosX + 12f > lightReal.curPosX && curPosY - 12f < lightReal.curPosY && curPosY + 12f > lightReal.curPosY)
				{
					float num2 = Vector2.Distance(position, lightReal.curPosition);
					if (num2 < 12f)
					{
						float num3 = 0f;
						// Lights with a local x scale of 6 use a 2.5 divisor instead of 5, so they
						// only affect agents within 2.4 units rather than 4.8.
						num3 = ((!(lightReal.tr.localScale.x == 6f)) ? Mathf.Clamp(num2 / 5f * 100f, 0f, 96f) : Mathf.Clamp(num2 / 2.5f * 100f, 0f, 96f));
						// Closer lights subtract more. Example with the 5 divisor at distance 2:
						// 2/5*100 = 40, |40-96| = 56, and num goes from 96 to 40. At distance 4.8
						// or more the term is 96, so nothing is subtracted.
						num3 = Mathf.Clamp((float)num - Mathf.Abs(num3 - 96f), 0f, 96f);
						num = (int)num3;
					}
				}
			}

			int num4 = 0;
			List<Agent> agentList = gc.agentList;
			int count2 = agentList.Count;
			for (int j = 0; j < count2; j++)
			{
				Agent agent = agentList[j];
				// Only other visible, non-object agents on camera and inside a 3.2-unit box are
				// considered. The real distance must then be under 2.56.
				if (!agent.invisible && !agent.objectAgent && agentID != agent.agentID && agent.onCamera && curPosX - 3.2f < agent.curPosX && curPosX + 3.2f > agent.curPosX && curPosY - 3.2f < agent.curPosY && curPosY + 3.2f > agent.curPosY)
				{
					float num5 = Vector2.Distance(position, agent.curPosLateUpdate);
					if (num5 < 2.56f)
					{
						num4++;
						float num6 = 0f;
						num6 = Mathf.Clamp(num5 / 2f * 100f, 0f, num);
						// The floor num - num4*6 caps the total drop. For example, from 96 with
						// one agent at distance 0.5: the term is 25, but the clamp floor is 90, so
						// num becomes 90. A second agent at the same distance lowers the floor to
						// 78.
						num6 = Mathf.Clamp((float)num - Mathf.Abs(num6 - (float)num), num - num4 * 6, num);
						num = (int)num6;
					}
				}
			}

			if (isPlayer != 0 && localPlayer)
			{
				// Reads the challenge list only once, after loading has finished. The
				// checkedRogueVision flag stops the lookup from running every call.
				if (checkedRogueVision == false && gc.loadComplete)
				{
					if (gc.challenges.Contains("RogueVision") && gc.levelType != "HomeBase")
					{
						hasRogueVision = true;
					}

					checkedRogueVision = true;
				}

				if (hasRogueVision)
				{
					// Maps the light value into the 0.175 to 0.25 alpha range. For example, num 96
					// gives 96/255*0.75 ≈ 0.28, which is clamped to 0.25.
					rogueLight.Color = new Color(rogueLight.Color.r, rogueLight.Color.g, rogueLight.Color.b, Mathf.Clamp((float)num / 255f * 0.75f, 0.175f, 0.25f));
				}
			}

			// Caching the alpha in oldLightAlpha means the light is only rewritten, and
			// alphaChanged only raised, when the value actually changes.
			if (oldLightAlpha != num)
			{
				lightReal.fancyLight.alphaChanged = true;
				oldLightAlpha = num;
				Color32 color = lightReal.fancyLight.Color;
				lightReal.fancyLight.Color = new Color32(color.r, color.g, color.b, (byte)num);
			}
		}
	}

	public override void FinishedOperating()
	{
		base.FinishedOperating();
		agentInteractions.FinishedOperating(this);
	}

	/// <summary>
	/// Moves the agent's home to an indoor chunk so that its default goal keeps it inside. The
	/// search runs FindSafeIndoorChunk with mode 0 (owned agents only), then modes 1, 2 and 3. A
	/// Vector2.zero result means the search failed.
	/// </summary>
	public void RetreatIndoors()
	{
		if (zombified || ghost || inhuman)
		{
			return;
		}

		// Keeps the old position and chunk so that the ownership checks further down can compare
		// against them.
		Vector3 vector = startingPosition;
		bool flag = false;
		int num = startingChunk;
		if (ownerID != 0)
		{
			startingPosition = gc.tileInfo.FindSafeIndoorChunk(this, 0);
			if (startingPosition != Vector2.zero)
			{
				flag = true;
			}
		}

		if (!flag)
		{
			startingPosition = gc.tileInfo.FindSafeIndoorChunk(this, 1);
		}

		if (startingPosition == Vector2.zero)
		{
			startingPosition = gc.tileInfo.FindSafeIndoorChunk(this, 2);
		}

		if (startingPosition == Vector2.zero)
		{
			startingPosition = gc.tileInfo.FindSafeIndoorChunk(this, 3);
			if (startingPosition != Vector2.zero)
			{
				// Only a success in the last-resort mode marks the retreat as desperate. That flag
				// widens the traversable tags in SetTraversable.
				retreatedDesperate = true;
			}
		}

		// If every mode fails, the agent wanders far and is still marked as retreated, so it will
		// not try again.
		if (startingPosition == Vector2.zero)
		{
			retreatedIndoors = true;
			retreatIndoorsCheck = false;
			SetDefaultGoal("WanderFar");
			return;
		}

		initialStartingChunk = startingChunk;
		startingChunk = gc.tileInfo.GetTileData(startingPosition).chunkID;
		SetDefaultGoal("WanderInOwnedProperty");
		spawnedInChunk = true;
		retreatedIndoors = true;
		retreatIndoorsCheck = false;
		// An owner in a hedge maze whose old position was outdoors gives up ownership, with
		// initialOwnerID keeping the old value. Pathing is set to 2 if its current goal is
		// wandering in owned property.
		if (ownerID != 0 && startingChunkRealDescription == "HedgeMaze" && !gc.tileInfo.IsIndoors(vector))
		{
			if (ownerID != 0)
			{
				initialOwnerID = ownerID;
			}

			ownerID = 0;
			if (mostRecentGoalCode == goalType.WanderInOwnedProperty)
			{
				pathing = 2;
			}
		}

		// Moving to a different chunk also drops ownership, since the new chunk is not the one the
		// agent owned.
		if (ownerID != 0 && startingChunk != num)
		{
			initialOwnerID = ownerID;
			ownerID = 0;
		}

		prisoner = 0;
		if (gang == 0)
		{
			return;
		}

		// Every agent in the same gang, including this one, is given the same chunk, position and
		// goal, so the gang retreats together.
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (agent.gang == gang)
			{
				agent.initialStartingChunk = agent.startingChunk;
				agent.startingChunk = startingChunk;
				agent.startingPosition = startingPosition;
				agent.SetDefaultGoal("WanderInOwnedProperty");
				agent.spawnedInChunk = true;
				agent.retreatedIndoors = true;
				agent.retreatIndoorsCheck = false;
			}
		}
	}

	/// <summary>
	/// Passing true always enables running back. Otherwise, on a HarmAtIntervals level, a non-ghost
	/// runs back only while it is outdoors.
	/// </summary>
	public void SetRunBackToPosition(bool runBack)
	{
		if (runBack)
		{
			runBackToPosition = true;
		}
		else if (gc.levelFeeling == "HarmAtIntervals" && !ghost)
		{
			if (!gc.tileInfo.IsIndoors(tr.position))
			{
				runBackToPosition = true;
			}
			else
			{
				runBackToPosition = false;
			}
		}
		else
		{
			runBackToPosition = false;
		}
	}

	/// <summary>
	/// Builds the path seeker's traversableTags bitmask. Each local from num to num12 is one bit,
	/// for tags 0 through 11. Every mask includes tags 0 to 2, which sum to 7. An unrecognised type
	/// leaves the mask at 0.
	/// </summary>
	public void SetTraversable(string type)
	{
		int num = 1;
		int num2 = 2;
		int num3 = 4;
		int num4 = 8;
		int num5 = 16;
		int num6 = 32;
		int num7 = 64;
		int num8 = 128;
		int num9 = 256;
		int num10 = 512;
		int num11 = 1024;
		int num12 = 2048;
		int num13 = 0;
		// An empty type reuses the current setting, falling back to "Normal" when none has been
		// set yet. That is how callers re-apply the current mode.
		if (type == "" && (curTraversable == "" || curTraversable == null))
		{
			type = "Normal";
		}
		if (type == "")
		{
			type = curTraversable;
		}

		curTraversable = type;
		switch (type)
		{
			case "Normal":
				// Walking to the exit takes priority over every other case. An enforcer gets
				// 1+2+4+256+16+32+1024 = 1335, and anyone else gets 7.
				if (mostRecentGoalCode == goalType.WalkToExit)
				{
					if (enforcer)
					{
						num13 = num + num2 + num3 + num9 + num5 + num6 + num11;
					}
					else
					{
						num13 = num + num2 + num3;
					}

					break;
				}

				if (walkingToPlayerFirstTime)
				{
					num13 = num + num2 + num3 + num9 + num5 + num7 + num8 + num10 + num11;
					break;
				}

				// Unowned, unemployed, non-zombie agents that are prisoners, spawned in a chunk,
				// on the home base or standing on owned tiles. The mask widens for firefighters or
				// desperate retreats, then plain retreats, then swimmers.
				if (ownerID == 0 && employer == null && !zombified && (prisoner != 0 || spawnedInChunk || gc.levelType == "HomeBase" || curTileData.owner != 0))
				{
					if (firefighter || retreatedDesperate)
					{
						num13 = num + num2 + num3 + num9 + num5 + num6 + num11 + num10;
					}
					else if (retreatedIndoors)
					{
						num13 = num + num2 + num3 + num9 + num5 + num11 + num10;
					}
					else if (defaultGoalCode == goalType.Swim)
					{
						num13 = num + num2 + num3 + num11 + num10;
					}
					else
					{
						num13 = num + num2 + num3 + num11;
					}

					break;
				}

				// Only reached when the previous case failed, so this covers the remaining free
				// agents that are neither the mayor nor guarding the mayor.
				if (ownerID == 0 && employer == null && !zombified && !isMayor && !guardingMayor)
				{
					if (firefighter && mostRecentGoalCode == goalType.FindFire)
					{
						num13 = num + num2 + num3 + num9 + num5 + num6 + num11;
					}
					else if (defaultGoalCode == goalType.Swim)
					{
						num13 = num + num2 + num3 + num10;
					}
					else
					{
						num13 = num + num2 + num3;
					}

					break;
				}

				// The zombified clause adds nothing, so any agent with an employer takes this
				// branch.
				if (employer != null || (zombified && employer != null))
				{
					if (enforcer)
					{
						num13 = num + num2 + num3 + num9 + num5 + num6 + num8 + num10 + num11;
					}
					else
					{
						num13 = num + num2 + num3 + num9 + num8 + num10 + num11;
					}

					break;
				}

				// At this point the agent has no employer. Only unemployed zombies and ghosts get
				// tag 11 under "Normal".
				if ((zombified && employer == null) || ghost)
				{
					num13 = num + num2 + num3 + num9 + num8 + num10 + num11 + num12;
					break;
				}

				if (defaultGoalCode == goalType.Swim)
				{
					num13 = num + num2 + num3 + num9 + num5 + num11 + num10;
					break;
				}

				// The remaining agents are owners, the mayor and the mayor's guards.
				num13 = num + num2 + num3 + num9 + num5 + num11;
				break;
			case "IgnoreFireSpewer":
				if (ownerID == 0 && employer == null)
				{
					num13 = num + num2 + num3 + num9 + num8 + num10 + num11;
				}
				else
				{
					num13 = num + num2 + num3 + num9 + num5 + num8 + num10 + num11;
				}

				break;
			case "AttackFlee":
				num13 = num + num2 + num3 + num9 + num5 + num7 + num8 + num10 + num11;
				break;
			case "NoLasers":
				if (ownerID == 0 && employer == null)
				{
					num13 = num + num2 + num3 + num9 + num4 + num7 + num8 + num10 + num11 + num12;
				}
				else
				{
					num13 = num + num2 + num3 + num9 + num5 + num6 + num4 + num7 + num8 + num10 + num11 + num12;
				}

				break;
			case "NoDoors":
				num13 = num + num2 + num3 + num9 + num5 + num7 + num8 + num10 + num11;
				break;
			case "AttackingDangerousObject":
				num13 = num + num2 + num3 + num9 + num5 + num7 + num8 + num10 + num11 + num12;
				break;
			case "TraverseAll":
				// Sets all twelve bits, for a mask of 4095.
				num13 = num + num2 + num3 + num9 + num5 + num4 + num7 + num8 + num6 + num10 + num11 + num12;
				break;
			case "AvoidFireSpewer":
				if (ownerID == 0 && employer == null)
				{
					num13 = num + num2 + num3 + num9 + num4 + num7 + num10 + num11 + num12;
				}
				else
				{
					num13 = num + num2 + num3 + num9 + num5 + num4 + num7 + num10 + num11 + num12;
				}

				break;
		}

		pathSeeker.traversableTags = num13;
	}

	public void EnableColliderIfPossible()
	{
		// The host enables colliders for its local players and for NPCs. A client enables them
		// only for its own local player.
		if ((gc.serverPlayer && (localPlayer || isPlayer == 0)) || (!gc.serverPlayer && localPlayer))
		{
			agentCollider.enabled = true;
		}
	}

	public void SetInvisible(bool isInvisible)
	{
		invisible = isInvisible;
		// Marking the sprite colour dirty makes the new visibility show up, which object agents
		// skip.
		if (!objectAgent)
		{
			objectSprite.agentColorDirty = true;
		}
	}

	public void SetRogueVisionInvisible(bool isInvisible)
	{
		rogueVisionInvisible = isInvisible;
		if (!objectAgent)
		{
			objectSprite.agentColorDirty = true;
		}
	}

	public void SetInCombatRecently()
	{
		inCombatRecently = true;
		inCombatRecentlyTime = 6f;
	}

	public void SetOverHole(bool isOver)
	{
		if (isOver)
		{
			overHole = true;
		}
		else
		{
			overHole = false;
		}
	}

	/// <summary>
	/// A client's own player reads the locally predicted flag. The server and remote agents read
	/// the authoritative field. Tripped and FellInHole below follow the same rule.
	/// </summary>
	public bool KnockedOut()
	{
		if (!gc.serverPlayer && localPlayer)
		{
			return knockedOutLocal;
		}

		return knockedOut;
	}

	public bool Tripped()
	{
		if (!gc.serverPlayer && localPlayer)
		{
			return trippedLocal;
		}

		return tripped;
	}

	public bool FellInHole()
	{
		if (!gc.serverPlayer && localPlayer)
		{
			return fellInHoleLocal;
		}

		return fellInHole;
	}

	/// <summary>
	/// Sets the flag that widens the "Normal" mask for 8 seconds. Afterwards it re-applies
	/// curTraversable so the mask is rebuilt without the wider set.
	/// </summary>
	public IEnumerator SetWalkingToPlayerFirstTime()
	{
		walkingToPlayerFirstTime = true;
		yield return new WaitForSeconds(8f);
		walkingToPlayerFirstTime = false;
		SetTraversable(curTraversable);
	}

	/// <summary>
	/// Runs 1.5 seconds after an agent drops into a hole or trap door. Players who have not
	/// finished the level are respawned at their last landing spot. Bodyguarded NPCs and empty
	/// mechs are returned there. Any other active NPC is killed.
	/// </summary>
	public IEnumerator AgentFell(Hole myHole, TrapDoor trapDoor)
	{
		if (isPlayer > 0)
		{
			Debug.Log("AgentFell: " + this + " - " + health);
		}

		bool canTakeHealth = true;
		// An agent that is already dead and due to resurrect takes no further damage and gets no
		// spawn effect.
		if (health <= 0f && resurrect)
		{
			canTakeHealth = false;
		}

		yield return new WaitForSeconds(1.5f);
		if (myHole != null)
		{
			// Decrementing here, before the trap-door checks, lets agentsInHole reach 0 so the
			// doors can close.
			myHole.agentsInHole--;
		}

		if (isPlayer > 0 && !finishedLevel)
		{
			Debug.Log("AgentFell2: " + this + " - " + health);
			if (health > 0f)
			{
				deathMethod = "FellInHole";
				deathKiller = "Self";
			}
			// A fall costs 30 health, or 15 under the LowHealth challenge.
			if (canTakeHealth)
			{
				if (gc.challenges.Contains("LowHealth"))
				{
					statusEffects.ChangeHealth(-15f);
				}
				else
				{
					statusEffects.ChangeHealth(-30f);
				}
			}
			fakeDead = false;
			if (ghost)
			{
				SetOverHole(isOver: false);
				fellInHole = (fellInHoleLocal = (fellInHoleWhileDead = false));
			}
			// A player left at zero health, unless inside a mech, or any player once the game is
			// over, stays fallen. The coroutine ends without restoring them.
			if (!(health > 0f) && !mechFilled || gc.mainGUI.questNotification.gameIsOver)
			{
				yield break;
			}
			bulletsCanPass = (meleeCanPass = false);
			GetComponent<Rigidbody2D>().isKinematic = false;
			EnableColliderIfPossible();
			EnableHitboxes(isEnabled: true);
			agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
			if (!gc.consoleVersion)
			{
				EnableMouseboxes(isEnabled: true);
			}
			disappeared = false;
			agentSpriteTransform.gameObject.SetActive(value: true);
			agentHitboxScript.wholeBodyAnim.gameObject.SetActive(value: false);
			agentHitboxScript.shadowGO.SetActive(value: true);
			if ((gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode) && isPlayer > 0 && playerIdentifier != null)
			{
				playerIdentifier.SetActive(value: true);
			}
			if (lightReal != null)
			{
				lightReal.gameObject.SetActive(value: true);
			}
			gun.enabled = true;
			melee.enabled = true;
			dead = false;
			bodyVanished = false;
			wholeBody.transform.Find("WholeBodyContainer").transform.localScale = Vector3.one;
			melee.meleeHitbox.SetDisabled();
			SetOverHole(isOver: false);
			fellInHole = (fellInHoleLocal = false);
			movement.SetPhysics("Normal");
			try
			{
				// Closes open trap doors only once nobody is left in the hole. The server walks
				// the switch floor's own traps, while a client scans every TrapDoor object. Any
				// exception is logged and the respawn continues.
				if (trapDoor != null && myHole != null)
				{
					if (gc.serverPlayer)
					{
						for (int i = 0; i < trapDoor.switchFloor.myTraps.Count; i++)
						{
							TrapDoor trapDoor2 = (TrapDoor)trapDoor.switchFloor.myTraps[i];
							if (trapDoor2.opened && myHole.agentsInHole == 0)
							{
								trapDoor2.CloseTrapDoor();
							}
						}
					}
					else
					{
						for (int j = 0; j < gc.objectRealList.Count; j++)
						{
							if (gc.objectRealList[j].objectName == "TrapDoor")
							{
								TrapDoor trapDoor3 = (TrapDoor)gc.objectRealList[j];
								if (trapDoor3.opened && myHole.agentsInHole == 0)
								{
									trapDoor3.CloseTrapDoor();
								}
							}
						}
					}
				}
			}
			catch
			{
				Debug.LogError((object)"Trap Door FellInHole Error");
			}
			// If the last landing spot is itself a hole, the agent is placed 2 to 5 units away
			// from it instead.
			if (gc.tileInfo.GetTileData(mostRecentLandPos2).hole || (bool)gc.tileInfo.IsOverlapping(mostRecentLandPos2, "Hole"))
			{
				tr.position = gc.tileInfo.FindLocationNearLocation(mostRecentLandPos2, this, 2f, 5f);
			}
			else
			{
				tr.position = mostRecentLandPos2;
			}
			// A mech reaching zero health after the fall transforms back. The server starts this
			// directly, while a client asks through objectMult.
			if (mechFilled && health <= 0f)
			{
				if (gc.serverPlayer)
				{
					statusEffects.MechTransformBackStart(transformBack: true);
					objectMult.SpecialAbility("MechTransformBackDead");
				}
				else
				{
					objectMult.SpecialAbility("MechTransformBackStartDead");
				}
			}
			curPosLateUpdate = tr.position;
			// Refreshes the tile data at the new position, so ice physics are switched on or off
			// to match where the agent lands.
			curTileData = gc.tileInfo.GetTileDataAndNearWater(this, curPosLateUpdate);
			if (curTileData.ice)
			{
				onIce = true;
				movement.SetPhysics("Ice");
			}
			else if ((!curTileData.ice || ghost) && onIce)
			{
				onIce = false;
				movement.SetPhysics("Normal");
			}
			if (canTakeHealth)
			{
				gc.spawnerMain.SpawnParticleEffect("Spawn", tr.position);
				gc.audioHandler.Play(this, "SpawnOnClients");
			}
			yield break;
		}

		if (isPlayer == 0 && ((oma.bodyGuarded || mechEmpty) && !finishedLevel))
		{
			if (gc.multiplayerMode)
			{
				objectMult.CallRpcFellInHoleReturnNPC();
			}
			if (health > 0f)
			{
				deathMethod = "FellInHole";
				deathKiller = "Self";
			}
			if (canTakeHealth)
			{
				if (gc.challenges.Contains("LowHealth"))
				{
					statusEffects.ChangeHealth(-15f);
				}
				else
				{
					statusEffects.ChangeHealth(-30f);
				}
			}
			FellInHoleReturnNPC();
			try
			{
				if (trapDoor != null && myHole != null)
				{
					if (gc.serverPlayer)
					{
						for (int k = 0; k < trapDoor.switchFloor.myTraps.Count; k++)
						{
							TrapDoor trapDoor4 = (TrapDoor)trapDoor.switchFloor.myTraps[k];
							if (trapDoor4.opened && myHole.agentsInHole == 0)
							{
								trapDoor4.CloseTrapDoor();
							}
						}
					}
					else
					{
						for (int l = 0; l < gc.objectRealList.Count; l++)
						{
							if (gc.objectRealList[l].objectName == "TrapDoor")
							{
								TrapDoor trapDoor5 = (TrapDoor)gc.objectRealList[l];
								if (trapDoor5.opened && myHole.agentsInHole == 0)
								{
									trapDoor5.CloseTrapDoor();
								}
							}
						}
					}
				}
			}
			catch
			{
				Debug.LogError((object)"Trap Door FellInHole Error");
			}
			if (gc.tileInfo.GetTileData(mostRecentLandPos2).hole || (bool)gc.tileInfo.IsOverlapping(mostRecentLandPos2, "Hole"))
			{
				// An empty mech with no recorded landing spot, still at the origin, is placed near
				// the closest player instead. The initial distance of 9999 means any player wins.
				if (mechEmpty && mostRecentLandPos2 == Vector3.zero)
				{
					Agent agent = null;
					float num = 9999f;
					for (int m = 0; m < gc.playerAgentList.Count; m++)
					{
						float num2 = Vector2.Distance(tr.position, gc.playerAgentList[m].tr.position);
						if (num2 < num)
						{
							agent = gc.playerAgentList[m];
							num = num2;
						}
					}
					if (agent != null)
					{
						tr.position = gc.tileInfo.FindLocationNearLocation(agent.tr.position, this, 2f, 5f);
					}
				}
				else
				{
					tr.position = gc.tileInfo.FindLocationNearLocation(mostRecentLandPos2, this, 2f, 5f);
				}
			}
			else
			{
				tr.position = mostRecentLandPos2;
			}
			curPosLateUpdate = tr.position;
			curTileData = gc.tileInfo.GetTileDataAndNearWater(this, curPosLateUpdate);
			if (curTileData.ice)
			{
				onIce = true;
				movement.SetPhysics("Ice");
			}
			else if ((!curTileData.ice || ghost) && onIce)
			{
				onIce = false;
				movement.SetPhysics("Normal");
			}
			if (canTakeHealth)
			{
				gc.spawnerMain.SpawnParticleEffect("Spawn", tr.position);
				gc.audioHandler.Play(this, "SpawnOnClients");
			}
		}
		else if (go != null && go.activeSelf)
		{
			if (health > 0f)
			{
				deathMethod = "FellInHole";
				deathKiller = "Self";
			}
			justHitByAgent2 = lastHitByAgent;
			if (health > 0f)
			{
				statusEffects.ChangeHealth(-2000f);
			}
			fakeDead = false;
			dead = true;
			agentHitboxScript.headAnim.gameObject.SetActive(value: false);
			agentHitboxScript.bodyAnim.gameObject.SetActive(value: false);
			agentHitboxScript.armsAnim.gameObject.SetActive(value: false);
			agentHitboxScript.legsAnim.gameObject.SetActive(value: false);
			agentHitboxScript.bodyH.gameObject.SetActive(value: false);
			// A fallen butler bot is removed from the list and replaced with a new one.
			if (butlerBot)
			{
				gc.butlerBotList.Remove(this);
				gc.spawnerMain.SpawnButlerBot();
			}
			for (int n = 0; n < inventory.InvItemList.Count; n++)
			{
				InvItem invItem = inventory.InvItemList[n];
				// Only Key, KeyCard and SafeCombination items are re-dropped. Each one spawns 0.32
				// to 0.96 units from the nearest living non-ghost player, or from gc.playerAgent
				// if no such player is found.
				if (!(invItem.invItemName == "Key") && !(invItem.invItemName == "KeyCard") && !(invItem.invItemName == "SafeCombination"))
				{
					continue;
				}
				float num3 = 1000000f;
				Agent agent2 = gc.playerAgent;
				for (int num4 = 0; num4 < gc.playerAgentList.Count; num4++)
				{
					if (Vector2.Distance(gc.playerAgentList[num4].tr.position, tr.position) < num3 && !gc.playerAgentList[num4].dead && !gc.playerAgentList[num4].ghost)
					{
						agent2 = gc.playerAgentList[num4];
						num3 = Vector2.Distance(agent2.tr.position, tr.position);
					}
				}
				Item item = gc.spawnerMain.SpawnItem(gc.tileInfo.FindLocationNearLocation(agent2.tr.position, agent2, 0.32f, 0.96f), invItem);
				item.SetCantPickUp(false);
				gc.spawnerMain.SpawnParticleEffect("Spawn", item.tr.position);
				gc.audioHandler.Play(item, "Spawn");
				item.StartCoroutine(item.EnableCollidersAgain());
			}
		}
	}

	/// <summary>
	/// Restores a fallen NPC's physics, colliders and visuals. A living NPC also gets its weapons
	/// back and is marked alive. A dead one stays dead, and if it can resurrect, it is flagged to
	/// do so quickly. Both paths clear every hole flag.
	/// </summary>
	public void FellInHoleReturnNPC()
	{
		fakeDead = false;
		if (health > 0f)
		{
			bulletsCanPass = (meleeCanPass = false);
			GetComponent<Rigidbody2D>().isKinematic = false;
			EnableColliderIfPossible();
			EnableHitboxes(isEnabled: true);
			agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
			if (!gc.consoleVersion)
			{
				EnableMouseboxes(isEnabled: true);
			}
			disappeared = false;
			agentSpriteTransform.gameObject.SetActive(value: true);
			agentHitboxScript.wholeBodyAnim.gameObject.SetActive(value: false);
			agentHitboxScript.shadowGO.SetActive(value: true);
			if (lightReal != null)
			{
				lightReal.gameObject.SetActive(value: true);
			}
			gun.enabled = true;
			melee.enabled = true;
			dead = false;
			bodyVanished = false;
			wholeBody.transform.Find("WholeBodyContainer").transform.localScale = Vector3.one;
			melee.meleeHitbox.SetDisabled();
		}
		else
		{
			GetComponent<Rigidbody2D>().isKinematic = false;
			EnableColliderIfPossible();
			EnableHitboxes(isEnabled: true);
			agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
			if (!gc.consoleVersion)
			{
				EnableMouseboxes(isEnabled: true);
			}
			disappeared = false;
			agentSpriteTransform.gameObject.SetActive(value: true);
			agentHitboxScript.wholeBodyAnim.gameObject.SetActive(value: false);
			agentHitboxScript.shadowGO.SetActive(value: true);
			if (lightReal != null)
			{
				lightReal.gameObject.SetActive(value: true);
			}
			bodyVanished = false;
			wholeBody.transform.Find("WholeBodyContainer").transform.localScale = Vector3.one;
			if (resurrect)
			{
				quickResurrect = true;
			}
		}
		SetOverHole(isOver: false);
		fellInHole = (fellInHoleLocal = false);
		fellInHoleWhileDead = false;
	}

	public void ResetBodyguarded()
	{
		// Resets the needs state only while needs remain. Once the need number reaches the total,
		// the state is kept.
		if (bodyguardedNeedNumber < bodyguardedNeedsTotal)
		{
			bodyguardedNeedTime = 0f;
			bodyguardedAnnoyThresholdTime = 0f;
			bodyguardedNeed = "";
			bodyguardedFilledNeed = false;
			bodyguardedWantsRevenge = false;
			bodyguardedSecondWarning = false;
			bodyguardedNeedNumber = 0;
			bodyguardedDisobey = 0;
		}
	}

	/// <summary>
	/// Ends a bodyguard mutiny. This agent and its own employees become Aligned with the employer.
	/// Players become Aligned with this agent, and agents that are Aligned or Loyal to the employer
	/// are made at least Loyal or Neutral toward it in both directions, with hate cleared.
	/// </summary>
	public void BodyguardedSorryMutiny()
	{
		relationships.SetRel(employer, "Aligned");
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (agent.hasEmployer && agent.employer == this)
			{
				agent.relationships.SetRel(employer, "Aligned");
				agent.relationships.SetRelHate(employer, 0);
			}
		}
		for (int j = 0; j < gc.agentList.Count; j++)
		{
			Agent agent2 = gc.agentList[j];
			_ = agent2.relationships.GetRelCode(this);
			relStatus relCode = agent2.relationships.GetRelCode(employer);
			if (agent2.isPlayer != 0)
			{
				relationships.SetRel(agent2, "Aligned");
				relationships.SetRelHate(agent2, 0);
			}
			else if (relCode == relStatus.Aligned || relCode == relStatus.Loyal)
			{
				if (relationships.GetRelCode(agent2) != relStatus.Aligned)
				{
					if (agent2.hasEmployer)
					{
						relationships.SetRel(agent2, "Loyal");
					}
					else
					{
						relationships.SetRel(agent2, "Neutral");
					}
				}
				relationships.SetRelHate(agent2, 0);
				if (agent2.relationships.GetRelCode(this) != relStatus.Aligned && agent2.relationships.GetRelCode(this) != relStatus.Loyal)
				{
					if (agent2.hasEmployer)
					{
						agent2.relationships.SetRel(this, "Loyal");
					}
					else
					{
						agent2.relationships.SetRel(this, "Neutral");
					}
				}
				agent2.relationships.SetRelHate(this, 0);
			}
		}
		// The apology line and the needs reset only happen if the agent actually wanted revenge.
		if (bodyguardedWantsRevenge)
		{
			bodyguardedWantsRevenge = false;
			SayDialogue("BodyguardedSorryMutiny", importantText: true);
			ResetBodyguarded();
		}
	}

	/// <summary>
	/// Sets jobTransitioning for exactly one frame.
	/// </summary>
	public IEnumerator JobTransition()
	{
		jobTransitioning = true;
		yield return null;
		jobTransitioning = false;
	}

	/// <summary>
	/// Decides whether property protection applies to otherAgent. Mod level 2 always applies it.
	/// Level 1 applies it when the other agent or its employer has ownersNotHostile. Otherwise it
	/// applies between agents from different chunks who are both in a prison area, with panic-room,
	/// hostility and mayor exceptions.
	/// </summary>
	public bool ModProtectsProperty2Check(Agent otherAgent)
	{
		bool flag = false;
		if (otherAgent.hasEmployer && otherAgent.employer.ownersNotHostile)
		{
			flag = true;
		}
		if (oma.modProtectsProperty == 2)
		{
			return true;
		}
		if (oma.modProtectsProperty == 1 && (otherAgent.ownersNotHostile || flag))
		{
			return true;
		}
		if (curTileData.prison > 0 && otherAgent.curTileData.prison > 0 && (!curTileData.panicRoom || otherAgent.mostRecentGoalCode == goalType.Follow) && startingChunk != otherAgent.startingChunk && ((!ownersNotHostile && !flag) || otherAgent.startingChunk == 0) && !guardingMayor && !isMayor)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks with no bullet type and an empty string, delegating to the full overload.
	/// </summary>
	public bool DontHitAlignedCheck(Agent otherAgent)
	{
		return DontHitAlignedCheck(otherAgent, bulletStatus.None);
	}

	public bool DontHitAlignedCheck(Agent otherAgent, bulletStatus bulletType)
	{
		return DontHitAlignedCheck(otherAgent, bulletType, "");
	}
}
