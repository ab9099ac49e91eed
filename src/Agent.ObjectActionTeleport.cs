/*
 * Dispatches named object actions on an agent to its interaction handlers, spawns particle
 * effects, and moves an agent to a new position with teleport effects around the move. Teleport
 * either relocates the agent at once or starts the Teleport2 coroutine. That coroutine first hides
 * the agent through TeleportEffects, then waits, moves it (loading streaming-world chunks and
 * running screen fades where needed), and finally restores it through TeleportReturnEffects. The
 * teleporting flag links these steps: TeleportEffects sets it, TeleportReturnEffects clears it,
 * and Teleport ignores any call made while it is set. In multiplayer, particle spawns and teleport
 * effects are also forwarded through objectMult or objectMultPlayfield.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public partial class Agent : PlayfieldObject
{
	/// <summary>
	/// The base action always runs first. The agent-specific switch runs only when
	/// noMoreObjectActions is false. An action name with no matching case does nothing here.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// This check comes after the base call, so a set noMoreObjectActions suppresses only the
		// switch below and not the base behaviour.
		if (!this.noMoreObjectActions)
		{
			string text = myAction;
			switch (text)
			{
				case "AlignWithMe":
					this.agentInteractions.AlignWithMe(this, causerAgent);
					break;
				case "AlignWithMeAndFriends":
					this.agentInteractions.AlignWithMeAndFriends(this, causerAgent, true, false);
					break;
				case "FollowMe":
					this.agentInteractions.FollowMe(this, causerAgent);
					break;
				case "AllFollow":
					this.agentInteractions.AllFollow(this, causerAgent);
					break;
				case "BorrowMoney":
					this.agentInteractions.BorrowMoney(this, causerAgent);
					break;
				case "PayBackDebt":
					this.agentInteractions.PayBackDebt(this, causerAgent);
					break;
				case "GiveMeQuestItem":
					this.agentInteractions.GiveMeQuestItem(this, causerAgent);
					break;
				case "GiveMeKeyAndSafeCombination":
					this.agentInteractions.GiveMeKeyAndSafeCombination(this, causerAgent);
					break;
				case "GiveMeKey":
					this.agentInteractions.GiveMeKey(this, causerAgent);
					break;
				case "GiveMeSafeCombination":
					this.agentInteractions.GiveMeSafeCombination(this, causerAgent);
					break;
				case "BuyKeyAndSafeCombination":
					this.agentInteractions.BuyKeyAndSafeCombination(this, causerAgent);
					break;
				case "BuyKey":
					this.agentInteractions.BuyKey(this, causerAgent);
					break;
				case "BuySafeCombination":
					this.agentInteractions.BuySafeCombination(this, causerAgent);
					break;
				case "SuccessfulBribe":
					this.agentInteractions.SuccessfulBribe(this, causerAgent);
					break;
				case "BribeQuestMoney":
					this.agentInteractions.BribeQuestMoney(this, causerAgent);
					break;
				case "MugMoney":
					this.agentInteractions.MugMoney(this, causerAgent);
					break;
				case "ElectionBribe":
					this.agentInteractions.ElectionBribe(this, causerAgent);
					break;
				case "MugSlave":
					this.agentInteractions.MugSlave(this, causerAgent);
					break;
				case "BribeCops":
					this.agentInteractions.BribeCops(this, causerAgent);
					break;
				case "BecomeUpperCruster":
					this.agentInteractions.BecomeUpperCruster(this, causerAgent);
					break;
				case "Threaten":
					this.agentInteractions.Threaten(this, causerAgent);
					break;
				case "ThreatenLeaveTown":
					this.agentInteractions.ThreatenLeaveTown(this, causerAgent);
					break;
				case "AskLeaveTown":
					this.agentInteractions.AskLeaveTown(this, causerAgent);
					break;
				case "AskMayorHat":
					this.agentInteractions.AskMayorHat(this, causerAgent);
					break;
				case "AssistMe":
					this.agentInteractions.AssistMe(this, causerAgent);
					break;
				case "SignUpToFight":
					this.agentInteractions.SignUpToFight(this, causerAgent);
					break;
				case "PayOutFight":
					this.agentInteractions.PayOutFight(this, causerAgent);
					break;
				case "PayOutFightClient":
					this.agentInteractions.PayOutFightClient(this, causerAgent);
					break;
				case "HireAsProtection":
					this.agentInteractions.HireAsProtection(this, causerAgent);
					break;
				case "HireUnofficially":
					this.agentInteractions.HireUnofficially(this, causerAgent);
					break;
				case "GetSlave":
					this.agentInteractions.GetSlave(this, causerAgent);
					break;
				case "YoureFree":
					this.agentInteractions.YoureFree(this, causerAgent);
					break;
				case "YouCanGo":
					this.agentInteractions.YouCanGo(this, causerAgent);
					break;
				case "OfferDrink":
					this.agentInteractions.OfferDrink(this, extraString, causerAgent);
					break;
				case "BribeQuestItem":
					this.agentInteractions.BribeQuestItem(this, causerAgent);
					break;
				case "MugItem":
					this.agentInteractions.MugItem(this, causerAgent);
					break;
				case "UseHypnotizer":
					this.agentInteractions.UseHypnotizer(this, causerAgent);
					break;
				case "UseHypnotizer2":
					this.agentInteractions.UseHypnotizer2(this, causerAgent);
					break;
				case "UseHaterator":
					this.agentInteractions.UseHaterator(this, causerAgent);
					break;
				case "UseAmmoStealer":
					this.agentInteractions.UseAmmoStealer(this, causerAgent);
					break;
				case "UseAmmoStealer2":
					// The raw float is passed on here, while TransfuseBlood and RunForOffice cast
					// it to int.
					this.agentInteractions.UseAmmoStealer2(this, causerAgent, extraFloat);
					break;
				case "TransfuseBlood":
					// The cast truncates toward zero, so an extraFloat of 2.9 becomes 2.
					this.agentInteractions.TransfuseBlood(this, causerAgent, (int)extraFloat);
					break;
				// These four arrest and enslave actions take only the target agent, so causerAgent
				// is ignored for them.
				case "ArrestAgent":
					this.agentInteractions.ArrestAgent(this);
					break;
				case "CancelArrest":
					this.agentInteractions.CancelArrest(this);
					break;
				case "EnslaveAgent":
					this.agentInteractions.EnslaveAgent(this);
					break;
				case "CancelEnslave":
					this.agentInteractions.CancelEnslave(this);
					break;
				case "FinishedRemovingSlaveHelmet":
					this.agentInteractions.FinishedRemovingSlaveHelmet(this, causerAgent);
					break;
				case "FinishedHackingSlave":
					this.agentInteractions.FinishedHackingSlave(this, causerAgent);
					break;
				case "TieSlaveHelmetToRemote":
					this.agentInteractions.TieSlaveHelmetToRemote(this, causerAgent, extraFloat);
					break;
				case "PlayBadMusic":
					this.agentInteractions.PlayBadMusic(this, causerAgent);
					break;
				case "PlayMayorEvidence":
					this.agentInteractions.PlayMayorEvidence(this, causerAgent);
					break;
				case "LaptopHack":
					this.agentInteractions.LaptopHack(this, causerAgent);
					break;
				case "HackingToolHack":
					this.agentInteractions.HackingToolHack(this, causerAgent);
					break;
				case "RemoveSlaveHelmetHack":
					this.agentInteractions.RemoveSlaveHelmetHack(this, causerAgent);
					break;
				case "BlowUpHelmet":
					this.agentInteractions.BlowUpHelmet(this, causerAgent);
					break;
				case "FinishedHackingKillerRobot":
					this.agentInteractions.FinishedHackingKillerRobot(this, causerAgent);
					break;
				case "TamperRobotAim":
					this.agentInteractions.TamperRobotAim(this, causerAgent);
					break;
				case "RobotEnrage":
					this.agentInteractions.RobotEnrage(this, causerAgent);
					break;
				case "AdministerTreatment":
					this.agentInteractions.AdministerTreatment(this, causerAgent);
					break;
				case "MugDrugsAlcohol":
					this.agentInteractions.MugDrugsAlcohol(this, causerAgent);
					break;
				case "MugWeapons":
					this.agentInteractions.MugWeapons(this, causerAgent);
					break;
				case "MugID":
					this.agentInteractions.MugID(this, causerAgent);
					break;
				// The three security-beam cases go to agentSecurityBeams rather than
				// agentInteractions, and none of them uses causerAgent.
				case "SecurityBeamSpawnParticles":
					this.agentSecurityBeams.SpawnParticles(false);
					break;
				case "SecurityBeamRemoveParticles":
					this.agentSecurityBeams.RemoveParticles(true, false);
					break;
				case "SecurityBeamRemoveThenSpawnParticles":
					this.agentSecurityBeams.RemoveThenSpawnParticles(extraString);
					break;
				case "FundResearch":
					this.agentInteractions.FundResearch(this, causerAgent);
					break;
				case "PutMoneyTowardHome":
					this.agentInteractions.PutMoneyTowardHome(this, causerAgent);
					break;
				case "PromoteMeToSupercop":
					this.agentInteractions.PromoteMeToSupercop(this, causerAgent);
					break;
				case "CureAddiction":
					this.agentInteractions.CureAddiction(this, causerAgent);
					break;
				case "ChallengeToFight":
					this.agentInteractions.ChallengeToFight(this, causerAgent);
					break;
				case "GiveMeMayorBadge":
					this.agentInteractions.GiveMeMayorBadge(this, causerAgent);
					break;
				case "BribeMayorBadgeMoney":
					this.agentInteractions.BribeMayorBadgeMoney(this, causerAgent);
					break;
				case "ThreatenMayorBadge":
					this.agentInteractions.ThreatenMayorBadge(this, causerAgent);
					break;
				case "BribeMayorBadge":
					this.agentInteractions.BribeMayorBadge(this, causerAgent);
					break;
				case "ThreatenMayor":
					this.agentInteractions.ThreatenMayor(this, causerAgent);
					break;
				case "RunForOffice":
					this.agentInteractions.RunForOffice(this, causerAgent, (int)extraFloat);
					break;
				case "GetElectionResults":
					this.agentInteractions.GetElectionResults(this, causerAgent);
					break;
				case "LockpickDoor":
					this.agentInteractions.LockpickDoor(this, causerAgent, extraObject);
					break;
				case "HackSomething":
					this.agentInteractions.HackSomething(this, causerAgent, extraObject);
					break;
				case "OfferOfficeDrone":
					this.agentInteractions.OfferOfficeDrone(this, causerAgent);
					break;
				case "BribeMayorElevator":
					this.agentInteractions.BribeMayorElevator(this, causerAgent);
					break;
				case "MayorGiveHat":
					this.agentInteractions.MayorGiveHat(this, causerAgent);
					break;
				case "UseBodySwapper":
					this.agentInteractions.UseBodySwapper(this, causerAgent);
					break;
				case "UseWalkieTalkie":
					this.agentInteractions.UseWalkieTalkie(this, causerAgent);
					break;
				// This case and the next call the same handler and differ only in the final bool.
				case "BouncerTurnOffLaserEmitter":
					this.agentInteractions.BouncerTurnOffLaserEmitter(this, causerAgent, true);
					break;
				case "BouncerTurnOffLaserEmitter2":
					this.agentInteractions.BouncerTurnOffLaserEmitter(this, causerAgent, false);
					break;
				case "BuyRound":
					this.agentInteractions.BuyRound(this, causerAgent);
					break;
				case "ThreatenMoney":
					this.agentInteractions.ThreatenMoney(this, causerAgent);
					break;
				case "ThreatenKeyAndSafeCombination":
					this.agentInteractions.ThreatenKeyAndSafeCombination(this, causerAgent);
					break;
				case "ThreatenKey":
					this.agentInteractions.ThreatenKey(this, causerAgent);
					break;
				case "ThreatenSafeCombination":
					this.agentInteractions.ThreatenSafeCombination(this, causerAgent);
					break;
				case "Shakedown":
					this.agentInteractions.Shakedown(this, causerAgent);
					break;
				case "PayCops":
					this.agentInteractions.PayCops(this, causerAgent);
					break;
				case "ReviveBodyguard":
					this.agentInteractions.ReviveBodyguard(this, causerAgent);
					break;
				// The normal and broken courier-package actions share one handler, which is told
				// apart by its last argument.
				case "GetCourierPackage":
					this.agentInteractions.GetCourierPackage(this, causerAgent, (int)extraFloat, false);
					break;
				case "GetCourierPackageBroken":
					this.agentInteractions.GetCourierPackage(this, causerAgent, (int)extraFloat, true);
					break;
				case "DeliverPackageBroken":
					this.agentInteractions.DeliverPackageBroken(this, causerAgent);
					break;
				case "GuardSequence":
					this.agentInteractions.GuardSequence(this, causerAgent);
					break;
			}
		}
		// The reset happens whether or not the switch ran, so setting the flag only skips the next
		// single call.
		this.noMoreObjectActions = false;
	}

	/// <summary>
	/// These shorter overloads fill in an angle of 0 and doParent true before calling the full
	/// version.
	/// </summary>
	public GameObject SpawnParticleEffect(string effectType, UnityEngine.Vector3 particlePosition)
	{
		return this.SpawnParticleEffect(effectType, particlePosition, 0f, true);
	}

	public GameObject SpawnParticleEffect(string effectType, UnityEngine.Vector3 particlePosition, float myAngle)
	{
		return this.SpawnParticleEffect(effectType, particlePosition, myAngle, true);
	}

	public GameObject SpawnParticleEffect(string effectType, UnityEngine.Vector3 particlePosition, bool doParent)
	{
		return this.SpawnParticleEffect(effectType, particlePosition, 0f, doParent);
	}

	/// <summary>
	/// The effect is always spawned locally, and that local object is what gets returned. doParent
	/// is used only when the spawn is forwarded to other clients in multiplayer.
	/// </summary>
	public GameObject SpawnParticleEffect(string effectType, UnityEngine.Vector3 particlePosition, float myAngle, bool doParent)
	{
		GameObject result = this.gc.spawnerMain.SpawnParticleEffect(effectType, particlePosition, myAngle);
		if (this.gc.multiplayerMode)
		{
			this.objectMultPlayfield.SpawnParticleEffect(effectType, particlePosition, myAngle, doParent, this);
		}
		return result;
	}

	/// <summary>
	/// Defaults to a deferred teleport that brings no followers.
	/// </summary>
	public void Teleport(UnityEngine.Vector3 pos)
	{
		this.Teleport(pos, false, false);
	}

	/// <summary>
	/// The immediate path moves the agent in this same call. The deferred path leaves the move to
	/// Teleport2. Both paths then break any carried courier package, end mind control, and on the
	/// server bring employed followers along when bringOthers is set.
	/// </summary>
	public void Teleport(UnityEngine.Vector3 pos, bool bringOthers, bool immediate)
	{
		// Once the level has finished in any of these three ways, teleport requests are dropped.
		if (this.finishedLevel || this.finishedLevelImmediate || this.finishedLevelImmediateMult)
		{
			return;
		}
		if (!this.teleporting)
		{
			if (immediate)
			{
				// For a toilet teleport the departure sound is skipped, but the arrival sound
				// further down still plays.
				if (!this.toiletTeleporting)
				{
					this.gc.audioHandler.Play(this, "Spawn");
				}
				// One particle burst is spawned at the old position before the move and another at
				// the new one after it.
				this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.tr.position, 0f);
				this.tr.position = pos;
				// Clearing velocity and charging stops the agent carrying old momentum into the
				// new spot.
				this.rb.velocity = UnityEngine.Vector2.zero;
				this.movement.StopChargingForward();
				this.SetBitingAgent(null);
				this.gc.audioHandler.Play(this, "Spawn");
				this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.tr.position, 0f);
				this.gc.tileInfo.DirtyWalls();
				this.mainGUI.invInterface.HideTarget();
				// Keyboard users get their dragged item returned to the inventory. Other
				// controllers have the thrown-item display hidden instead.
				if (this.controllerType == "Keyboard")
				{
					this.mainGUI.invInterface.PutDraggedItemBack();
				}
				else
				{
					this.mainGUI.invInterface.HideThrownItem();
				}
			}
			else
			{
				// On the deferred path, a local player's GUI is hidden for the duration of the
				// teleport.
				if (this.isPlayer > 0 && this.localPlayer)
				{
					this.mainGUI.HideEverything();
					this.mainGUI.invInterface.HideTarget();
					this.worldSpaceGUI.HideEverything();
					this.mainGUI.invInterface.HideDraggedItem();
				}
				if (this.gc.multiplayerMode)
				{
					// This branch covers remote players, and also every non-local agent when this
					// machine is not the server. For these agents no coroutine is started here,
					// and only the streaming chunks are prepared. The owning side sends the
					// teleport over the network and runs Teleport2 itself.
					if ((this.isPlayer > 0 || !this.gc.serverPlayer) && !this.localPlayer)
					{
						// The chunks are prepared only for a streaming world, while entering a
						// building, and only if the test map has not yet been filled.
						if (this.gc.streamingWorld && this.enteringBuilding && !this.gc.streamingGen.filledMapChunksTest)
						{
							this.gc.streamingGen.CreateTestTeleportMap();
							// The old position comes from objectMult.tempTeleportOldPos, because
							// this agent's own transform is not the one being moved here.
							this.gc.streamingWorldController.RemoveChunksAroundPosition(this.objectMult.tempTeleportOldPos);
							this.gc.streamingWorldController.SetupChunksAroundPosition(null, pos, false);
						}
					}
					else
					{
						this.objectMult.Teleport(pos, this.tr.position, bringOthers, this.enteringBuilding);
						base.StartCoroutine(this.Teleport2(pos));
					}
				}
				else
				{
					base.StartCoroutine(this.Teleport2(pos));
				}
			}
			// A courier package carried by a local player becomes a CourierPackageBroken item on
			// every teleport. Pickup sounds are muted only around the AddItemOrDrop call, so the
			// break sound plays alone.
			if (this.localPlayer && this.inventory.HasItem("CourierPackage"))
			{
				this.inventory.DestroyItem(this.inventory.FindItem("CourierPackage"));
				InvItem invItem = new InvItem();
				invItem.invItemName = "CourierPackageBroken";
				invItem.SetupDetails(false);
				this.gc.audioHandler.Play(this, "CourierPackageBreak");
				this.gc.spawnerMain.SpawnStatusText(this, "OutOfAmmo", "CourierPackage", "Item");
				this.inventory.DontPlayPickupSounds(true);
				this.inventory.AddItemOrDrop(invItem);
				this.inventory.DontPlayPickupSounds(false);
			}
			this.relationships.StopAgentsUnderMindControl();
			// Only the server gathers followers. In immediate mode the agent has already moved, so
			// distances are measured from pos. On the deferred path the coroutine has not moved
			// the agent yet, so they are measured from the old spot.
			if (bringOthers && this.gc.serverPlayer)
			{
				for (int i = 0; i < this.gc.agentList.Count; i++)
				{
					Agent agent = this.gc.agentList[i];
					// A bodyguarded agent qualifies at any distance, while other agents must be
					// within 6 units. Both must still pass the alive, not-self and employer checks
					// below.
					if (UnityEngine.Vector2.Distance(this.tr.position, agent.tr.position) < 6f || agent.oma.bodyGuarded)
					{
						if (!agent.dead && agent != this)
						{
							bool flag = false;
							if (agent.employer == this)
							{
								flag = true;
								// An employee busy with a job other than Follow is left behind,
								// for example one whose last goal is DoJob with a non-Follow
								// jobCode.
								if (agent.mostRecentGoalCode == goalType.DoJob && agent.jobCode != jobType.None && agent.jobCode != jobType.Follow)
								{
									flag = false;
								}
							}
							if (flag)
							{
								// Each follower lands at a free spot near the destination, found
								// with the 0.32 and 1.28 parameters. Because the follower's own
								// call also has bringOthers set, the follower's own employees come
								// along too.
								agent.Teleport(this.gc.tileInfo.FindLocationNearLocation(pos, null, 0.32f, 1.28f, true, true, false, true), true, false);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Puts the agent into its hidden teleporting state. It stops movement and pathing, switches
	/// off hit detection and the collider, blanks line of sight, and, for server-side AI, shuts
	/// down the brain. It ends by setting teleporting and justTeleportedLonger, which
	/// TeleportReturnEffects and Teleport2 later clear.
	/// </summary>
	public void TeleportEffects(UnityEngine.Vector3 pos)
	{
		if (this.gc.multiplayerMode)
		{
			this.objectMult.TeleportEffects(pos);
		}
		// Saying an empty line clears any speech the agent is currently showing.
		this.Say("");
		if (!this.toiletTeleporting)
		{
			this.gc.audioHandler.Play(this, "Spawn");
		}
		this.gc.spawnerMain.SpawnParticleEffect("Spawn", pos, 0f);
		this.rb.velocity = UnityEngine.Vector2.zero;
		this.movement.StopChargingForward();
		if (this.stateIndicator != null)
		{
			this.stateIndicator.StateIndicatorDisappear();
		}
		this.gc.tileInfo.DirtyWalls();
		this.mainGUI.invInterface.justClosedInterface = false;
		this.mainGUI.invInterface.justPressedInteract = false;
		this.pathing = 0;
		this.movement.PathStop();
		// Only local players get their inventory GUI tidied here. The else branch applies to AI
		// agents and runs only on the server.
		if (this.isPlayer > 0)
		{
			if (this.localPlayer)
			{
				this.mainGUI.invInterface.HideTarget();
				if (this.controllerType == "Keyboard")
				{
					this.mainGUI.invInterface.PutDraggedItemBack();
				}
				else
				{
					this.mainGUI.invInterface.HideThrownItem();
				}
			}
		}
		else if (this.gc.serverPlayer)
		{
			this.SetBrainActive(false);
			// The count is checked before each step. Subgoals of the first goal are removed before
			// that goal is terminated, and the list is then emptied.
			if (this.brain.Goals.Count > 0)
			{
				this.brain.RemoveAllSubgoals(this.brain.Goals[0]);
			}
			if (this.brain.Goals.Count > 0)
			{
				this.brain.Goals[0].Terminate();
			}
			this.brain.Goals.Clear();
			this.inCombat = false;
			this.inFleeCombat = false;
		}
		// Setting wholeBodyMode to 0 here, with bullets and melee allowed to pass below, keeps the
		// hidden agent from being hit. TeleportReturnEffects sets these back to 1 and false.
		this.agentHitboxScript.wholeBodyMode = 0;
		base.GetComponent<CircleCollider2D>().enabled = false;
		this.statusEffects.Disappear();
		base.GetComponent<Rigidbody2D>().isKinematic = false;
		if (this.isPlayer != 0 && this.localPlayer)
		{
			this.mainGUI.invInterface.PutDraggedItemBack();
		}
		// Every other agent's relationship to this one loses both line-of-sight flags, so the
		// hidden agent stops being seen at once.
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent agent = this.gc.agentList[i];
			if (agent != this)
			{
				Relationship relationship = agent.relationships.GetRelationship(this);
				relationship.hasLOS = false;
				relationship.hasLOS360 = false;
			}
		}
		this.justDied = true;
		this.justDied2 = true;
		// The coroutine runs on the statusEffects component rather than on this agent.
		this.statusEffects.StartCoroutine(this.statusEffects.JustDiedChange());
		// Resets the inner gun container to its parent's origin, and hides the gun only if one is
		// currently visible.
		this.gun.gunContainerTr.transform.Find("GunContainer2").transform.localPosition = UnityEngine.Vector3.zero;
		if (this.gun.visibleGun != null)
		{
			this.gun.HideGun();
		}
		this.statusEffects.ExitBox(false);
		this.statusEffects.RemoveInvisibleLimited();
		this.melee.meleeHitbox.SetDisabled();
		this.bulletsCanPass = true;
		this.meleeCanPass = true;
		this.fakeDead = true;
		this.agentSpriteTransform.gameObject.SetActive(true);
		// While this flag stays set, any further Teleport call is ignored.
		this.teleporting = true;
		this.justTeleportedLonger = true;
	}

	/// <summary>
	/// Reverses the hiding done by TeleportEffects at the arrival point. It plays the arrival sound
	/// and effect, makes the agent hittable again, cancels trip, jump and hole states, and clears
	/// teleporting.
	/// </summary>
	public void TeleportReturnEffects(UnityEngine.Vector3 pos)
	{
		if (this.gc.multiplayerMode)
		{
			this.objectMult.TeleportReturnEffects(pos);
		}
		// toiletTeleporting stays set for the whole teleport and is cleared here, which picks the
		// toilet exit sound instead of the normal spawn sound.
		if (this.toiletTeleporting)
		{
			this.gc.audioHandler.Play(this, "ToiletTeleportOut");
			this.toiletTeleporting = false;
		}
		else
		{
			this.gc.audioHandler.Play(this, "Spawn");
		}
		this.gc.spawnerMain.SpawnParticleEffect("Spawn", pos, 0f);
		if (this.stateIndicator != null)
		{
			this.stateIndicator.StateIndicatorReappear();
		}
		this.gc.tileInfo.DirtyWalls();
		this.bulletsCanPass = false;
		this.meleeCanPass = false;
		this.statusEffects.Reappear();
		this.gun.enabled = true;
		this.melee.enabled = true;
		this.bodyVanished = false;
		this.agentHitboxScript.wholeBodyMode = 1;
		this.wholeBody.transform.Find("WholeBodyContainer").transform.localScale = UnityEngine.Vector3.one;
		// Players are always turned to face 270 degrees on arrival.
		if (this.isPlayer != 0)
		{
			this.tr.eulerAngles = new UnityEngine.Vector3(0f, 0f, 270f);
		}
		this.fakeDead = false;
		this.teleporting = false;
		this.UnTrip();
		this.UnJump();
		this.SetOverHole(false);
		this.movement.SetPhysics("Normal");
		this.fellInHole = false;
		this.fellInHoleLocal = false;
		this.fellInHoleWhileDead = false;
		this.overWall = false;
		// Teleport2 has already moved the transform before calling this, so the water check uses
		// the destination tile.
		if (this.gc.tileInfo.GetTileData(this.tr.position).water)
		{
			this.agentHitboxScript.EnterWater(false);
		}
	}

	/// <summary>
	/// TeleportEffects runs at the current, old position, so the disappearing effect marks the
	/// departure point. For players in coop, four-player or multiplayer mode, the first wait is two
	/// frames plus 0.5 × timeScale seconds. Because WaitForSeconds uses scaled time, a timeScale of
	/// 0.5 gives a 0.25 scaled-second wait that still lasts 0.5 real seconds.
	/// </summary>
	private IEnumerator Teleport2(UnityEngine.Vector3 pos)
	{
		UnityEngine.Debug.Log("Teleport");
		this.TeleportEffects(this.tr.position);
		if ((this.gc.coopMode || this.gc.fourPlayerMode || this.gc.multiplayerMode) && this.isPlayer > 0)
		{
			yield return null;
			yield return null;
			if (UnityEngine.Time.timeScale != 0f)
			{
				yield return new UnityEngine.WaitForSeconds(0.5f * UnityEngine.Time.timeScale);
			}
			else
			{
				yield return new UnityEngine.WaitForSeconds(0.5f);
			}
		}
		else
		{
			yield return new UnityEngine.WaitForSeconds(0.5f);
		}
		this.melee.meleeHitbox.SetDisabled();
		// In a streaming world there are three cases: non-player agents, a single-player player,
		// and coop or four-player players. Otherwise the agent just moves.
		if (this.gc.streamingWorld)
		{
			if (this.isPlayer == 0)
			{
				// An AI agent moves straight away. If it has an employer, it waits for the P1
				// fader to start and then finish fading in, and is then placed near that employer.
				// Inside this branch faderReal is always replaced by faderP1Real.
				this.tr.position = pos;
				if (this.employer != null)
				{
					Fader myFader = this.gc.mainGUI.faderReal;
					if (this.gc.streamingWorld)
					{
						myFader = this.gc.mainGUI.faderP1Real;
					}
					while (!myFader.fadingInStreaming)
					{
						yield return null;
					}
					while (myFader.fadingInStreaming)
					{
						yield return null;
					}
					// The employer is checked again because it may have been cleared while the
					// coroutine was waiting on the fade.
					if (this.employer != null)
					{
						this.tr.position = this.gc.tileInfo.FindLocationNearLocation(this.employer.tr.position, this.employer, 0.32f, 0.96f, true, false);
					}
				}
			}
			else if (!this.gc.coopMode && !this.gc.fourPlayerMode)
			{
				// For a single-player player the order is: fade out, build the test map if
				// entering a building, move, swap the loaded chunks, wait for the fast load to
				// finish, pause 0.2 seconds, then fade back in.
				Fader myFader = this.gc.mainGUI.faderP1Real;
				myFader.FadeOutStreaming();
				while (myFader.fadingOutStreaming)
				{
					yield return null;
				}
				this.justTeleported = true;
				if (this.enteringBuilding)
				{
					this.gc.streamingGen.CreateTestTeleportMap();
					while (this.gc.streamingGen.fillingMapChunks)
					{
						yield return null;
					}
					this.enteringBuilding = false;
				}
				Vector3 oldPosition = this.tr.position;
				this.tr.position = pos;
				// Chunks around the old position are removed before chunks around the new one are
				// set up. The true argument here contrasts with false in the coop branch.
				this.gc.streamingWorldController.RemoveChunksAroundPosition(oldPosition);
				this.gc.streamingWorldController.SetupChunksAroundPosition(this, this.tr.position, true);
				while (this.gc.streamingWorldController.quickLoadChunks)
				{
					yield return null;
				}
				yield return new UnityEngine.WaitForSeconds(0.2f);
				myFader.FadeInStreaming();
				while (myFader.fadingInStreaming)
				{
					yield return null;
				}
				myFader = null;
			}
			else if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				// Coop picks the P1 fader for player 1 and the P2 fader for anyone else.
				// Four-player mode maps players 1 to 4 to their own faders. Any other number
				// leaves myFader null.
				Fader myFader = null;
				if (this.gc.coopMode)
				{
					if (this.isPlayer == 1)
					{
						myFader = this.gc.mainGUI.faderP1CoopReal;
					}
					else
					{
						myFader = this.gc.mainGUI.faderP2CoopReal;
					}
				}
				else if (this.isPlayer == 1)
				{
					myFader = this.gc.mainGUI.faderP1FourPlayerReal;
				}
				else if (this.isPlayer == 2)
				{
					myFader = this.gc.mainGUI.faderP2FourPlayerReal;
				}
				else if (this.isPlayer == 3)
				{
					myFader = this.gc.mainGUI.faderP3FourPlayerReal;
				}
				else if (this.isPlayer == 4)
				{
					myFader = this.gc.mainGUI.faderP4FourPlayerReal;
				}
				// Only split screen fades this player's own view out. Shared-screen coop keeps
				// playing while the move happens.
				if (this.gc.splitScreen)
				{
					myFader.FadeOutStreaming();
					while (myFader.fadingOutStreaming)
					{
						yield return null;
					}
				}
				this.justTeleported = true;
				// Unlike the single-player branch, the test map is built only if it has not been
				// filled already.
				if (this.enteringBuilding && !this.gc.streamingGen.filledMapChunksTest)
				{
					this.gc.streamingGen.CreateTestTeleportMap();
					while (this.gc.streamingGen.fillingMapChunks)
					{
						yield return null;
					}
					this.enteringBuilding = false;
				}
				Vector3 oldPosition = this.tr.position;
				this.tr.position = pos;
				this.gc.streamingWorldController.RemoveChunksAroundPosition(oldPosition);
				this.gc.streamingWorldController.SetupChunksAroundPosition(this, this.tr.position, false);
				yield return null;
				// In split screen the fader is marked fully faded out, and the camera container,
				// helper and bump helper are snapped to the new x and y while keeping cameraZPos.
				// Otherwise the fader is marked faded in.
				if (this.gc.splitScreen)
				{
					myFader.FadedOutStreaming();
					this.agentCamera.cameraHelperMovement.SetPositionToObject(base.gameObject);
					this.agentCamera.containerTr.position = new Vector3(this.tr.position.x, this.tr.position.y, this.agentCamera.cameraZPos);
					this.agentCamera.cameraHelper.transform.position = new Vector3(this.tr.position.x, this.tr.position.y, this.agentCamera.cameraZPos);
					this.agentCamera.bumpHelper.transform.position = new Vector3(this.tr.position.x, this.tr.position.y, this.agentCamera.cameraZPos);
				}
				else
				{
					myFader.FadedInStreaming();
				}
				// While chunks remain queued, quickLoadChunks is switched on only when there is no
				// split screen or every player's fader in the current mode is faded out. For
				// example, in four-player split screen all four faders must be faded out.
				while (this.gc.streamingWorldController.loadChunksAroundPositionQueue.Count > 0)
				{
					if (!this.gc.splitScreen || (this.gc.coopMode && this.gc.mainGUI.faderP1CoopReal.fadedOutStreaming && this.gc.mainGUI.faderP2CoopReal.fadedOutStreaming) || (this.gc.fourPlayerMode && this.gc.mainGUI.faderP1FourPlayerReal.fadedOutStreaming && this.gc.mainGUI.faderP2FourPlayerReal.fadedOutStreaming && this.gc.mainGUI.faderP3FourPlayerReal.fadedOutStreaming && this.gc.mainGUI.faderP4FourPlayerReal.fadedOutStreaming))
					{
						if (!this.gc.streamingWorldController.quickLoadChunks)
						{
							this.gc.streamingWorldController.quickLoadChunks = true;
						}
					}
					yield return null;
				}
				yield return new UnityEngine.WaitForSeconds(0.2f);
				// This logs the player number and the new position through the error log.
				UnityEngine.Debug.LogError(string.Concat(new object[]
				{
					"GO ",
					this.isPlayer,
					" - ",
					this.tr.position
				}));
				// In split screen the player's own fader fades back in. Otherwise the shared P1
				// fader is faded in if it was left faded out.
				if (this.gc.splitScreen)
				{
					if (myFader.fadedOutStreaming)
					{
						myFader.FadeInStreaming();
						while (myFader.fadingInStreaming)
						{
							yield return null;
						}
					}
				}
				else if (this.gc.mainGUI.faderP1Real.fadedOutStreaming)
				{
					this.gc.mainGUI.faderP1Real.FadeInStreaming();
					while (this.gc.mainGUI.faderP1Real.fadingInStreaming)
					{
						yield return null;
					}
				}
				myFader = null;
			}
		}
		else
		{
			this.tr.position = pos;
		}
		// Co-op and four-player games show a player indicator for 3 seconds once loading is
		// complete.
		if (this.gc.loadComplete && (this.gc.coopMode || this.gc.fourPlayerMode))
		{
			base.StartCoroutine(this.DisplayPlayerIndicator(3f));
		}
		// This second wait is 0.7 seconds with the same timeScale scaling as the first. The
		// condition here leaves out four-player mode, so four-player players get a plain
		// 0.7-second wait.
		if ((this.gc.coopMode || this.gc.multiplayerMode) && this.isPlayer > 0)
		{
			yield return null;
			yield return null;
			if (UnityEngine.Time.timeScale != 0f)
			{
				yield return new UnityEngine.WaitForSeconds(0.7f * UnityEngine.Time.timeScale);
			}
			else
			{
				yield return new UnityEngine.WaitForSeconds(0.7f);
			}
		}
		else
		{
			yield return new UnityEngine.WaitForSeconds(0.7f);
		}
		this.justTeleported = false;
		// In coop with streaming, the coroutine also waits until the P1 fader is completely idle,
		// then waits two more frames and another 0.7 seconds before restoring the agent.
		if (this.gc.streamingWorld && this.gc.coopMode && (this.gc.mainGUI.faderP1Real.fadingOutStreaming || this.gc.mainGUI.faderP1Real.fadedOutStreaming || this.gc.mainGUI.faderP1Real.fadingInStreaming))
		{
			while (this.gc.mainGUI.faderP1Real.fadingOutStreaming || this.gc.mainGUI.faderP1Real.fadedOutStreaming || this.gc.mainGUI.faderP1Real.fadingInStreaming)
			{
				yield return null;
			}
			yield return null;
			yield return null;
			if (UnityEngine.Time.timeScale != 0f)
			{
				yield return new UnityEngine.WaitForSeconds(0.7f * UnityEngine.Time.timeScale);
			}
			else
			{
				yield return new UnityEngine.WaitForSeconds(0.7f);
			}
		}
		// If the level finished during the waits, the agent is left in its hidden teleporting
		// state.
		if (!this.finishedLevel)
		{
			this.TeleportReturnEffects(pos);
			if (this.isPlayer > 0 && this.localPlayer)
			{
				this.RemoveTypicalCantPressGameplayButtons();
			}
			base.StartCoroutine(this.TeleportEndFailSafe());
			// The minimap is hidden after 2 more seconds. For player 2 this happens only when
			// player 1 is dead or a ghost and not teleporting. The teleporting check skips this if
			// a new teleport began after the return effects.
			if (this.localPlayer)
			{
				if (this.isPlayer == 1 && !this.teleporting)
				{
					yield return new UnityEngine.WaitForSeconds(2f);
					this.gc.mainGUI.HideMinimap(true);
				}
				else if (this.isPlayer == 2 && !this.teleporting && (this.gc.playerAgent.dead || this.gc.playerAgent.ghost) && !this.gc.playerAgent.teleporting)
				{
					yield return new UnityEngine.WaitForSeconds(2f);
					this.gc.mainGUI.HideMinimap(true);
				}
			}
			// An AI agent's brain is switched back on for the next update, and its camera and
			// late-update logic are refreshed at once.
			if (this.isPlayer == 0)
			{
				this.brainUpdate.activeNextUpdate = true;
				this.SetBrainActive(true);
				this.AgentOnCamera();
				this.AgentLateUpdate();
			}
			// A teleport that started during the 2-second minimap wait sets justTeleportedLonger
			// again, so it is cleared only if no new teleport is in progress.
			if (!this.teleporting)
			{
				this.justTeleportedLonger = false;
			}
		}
		yield break;
	}

	/// <summary>
	/// Sets ten gameplay-button lock reasons to 0 for this player. The slot index is isPlayer minus
	/// 1, so player 2 uses slot 1. It is called only for local players.
	/// </summary>
	public void RemoveTypicalCantPressGameplayButtons()
	{
		this.gc.playerControl.SetCantPressGameplayButtons("Teleport", 0, this.isPlayer - 1);
		this.gc.playerControl.SetCantPressGameplayButtons("Trip", 0, this.isPlayer - 1);
		this.gc.playerControl.SetCantPressGameplayButtons("Jump", 0, this.isPlayer - 1);
		this.gc.playerControl.SetCantPressGameplayButtons("FellInHole", 0, this.isPlayer - 1);
		this.gc.playerControl.SetCantPressGameplayButtons("Charge", 0, this.isPlayer - 1);
		this.gc.playerControl.SetCantPressGameplayButtons("Bite", 0, this.isPlayer - 1);
		this.gc.playerControl.SetCantPressGameplayButtons("Frozen", 0, this.isPlayer - 1);
		this.gc.playerControl.SetCantPressGameplayButtons("Electrocuted", 0, this.isPlayer - 1);
		this.gc.playerControl.SetCantPressGameplayButtons("Dizzy", 0, this.isPlayer - 1);
		this.gc.playerControl.SetCantPressGameplayButtons("All", 0, this.isPlayer - 1);
	}
}
