/*
 * Keeps an agent's local state and its networked oma copy in step, but only while
 * gc.multiplayerMode is set. Whichever side owns an agent (the server for NPCs and its own player,
 * a client for its own player) detects changes by comparing values with previous* copies and sends
 * them as indexed bools or strings through CallRpcSetBool, CallCmdSetBool and CallCmdSetString.
 * The server also copies its agent fields into oma and decides when a client gets melee control of
 * an NPC, using the GiveClientControl coroutine and StopGiveClientControl. Receiving sides apply
 * oma back onto the agent: equipment, linked agents, appearance and, for a client's local player,
 * the host player's quest statuses.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public partial class ObjectMult : ObjectMultPlayfield {
	/// <summary>
	/// Has three parts: the owner pushes its changes, the server or receiving side applies oma
	/// fields, and clients rebuild equipment and appearance of remote agents. A previous* field is
	/// updated only when its value is applied or sent, so a skipped value is checked again on the
	/// next call.
	/// </summary>
	public void UpdateObjectMult ()
	{
		if (gc.multiplayerMode) {
			if (isAgent) {
				// A dummy agent leaves the whole method here, so none of the later parts run for
				// it either.
				if (agent.isDummy) {
					return;
				}
				// Because && binds tighter than ||, this reads (server and (NPC or local player))
				// or (client and local player): the server pushes for NPCs and its own player, and
				// a client pushes only for its own player.
				if (gc.serverPlayer && (agent.isPlayer == 0 || agent.localPlayer) || (!gc.serverPlayer && agent.localPlayer)) {
					// Index 0 to 4 tells the receiver which flag changed. The server uses an Rpc
					// and a client a Cmd, and comparing with the previous copy means a flag is
					// sent only on the call where it changes.
					if (chargingSpecialLunge != previousChargingSpecialLunge) {
						previousChargingSpecialLunge = chargingSpecialLunge;
						if (gc.serverPlayer) {
							CallRpcSetBool (0, chargingSpecialLunge);
						} else {
							CallCmdSetBool (0, chargingSpecialLunge);
						}
					}
					if (chargingSpecialCharge != previousChargingSpecialCharge) {
						previousChargingSpecialCharge = chargingSpecialCharge;
						if (gc.serverPlayer) {
							CallRpcSetBool (1, chargingSpecialCharge);
						} else {
							CallCmdSetBool (1, chargingSpecialCharge);
						}
					}
					// The comparison calls agent.Tripped(), but the stored and sent value is the
					// agent.tripped field.
					if (agent.Tripped () != previousTripped) {
						previousTripped = agent.tripped;
						if (gc.serverPlayer) {
							CallRpcSetBool (2, agent.tripped);
						} else {
							CallCmdSetBool (2, agent.tripped);
						}
					}
					if (agent.FellInHole () != previousFellInHole) {
						previousFellInHole = agent.FellInHole ();
						if (gc.serverPlayer) {
							CallRpcSetBool (3, agent.FellInHole ());
						} else {
							CallCmdSetBool (3, agent.FellInHole ());
						}
					}
					// Besides being sent, a knocked-out change resets wholeBodyMode to 0 and
					// rebuilds the whole-body sprites on the owner.
					if (agent.KnockedOut () != previousKnockedOut) {
						previousKnockedOut = agent.knockedOut;
						if (gc.serverPlayer) {
							CallRpcSetBool (4, agent.knockedOut);
						} else {
							CallCmdSetBool (4, agent.knockedOut);
						}
						agent.agentHitboxScript.wholeBodyMode = 0;
						agent.agentHitboxScript.SetWBSprites ();
					}
					// oma stores appearance as ints. The hitbox name is compared with the int
					// converted back to a string, an empty name is ignored so oma keeps its last
					// value, and only a client sends a Cmd because on the server oma is written
					// directly. String slots are 0 skin, 1 hair colour, 2 hair type, 3 facial
					// hair, 4 body colour, 5 body type, 6 legs colour, 7 eyes type, 8 eyes colour,
					// 9 head piece and 10 real name.
					if (agent.agentHitboxScript.skinColorName != oma.convertIntToColor (oma.skinColor)) {
						if (agent.agentHitboxScript.skinColorName != "") {
							oma.skinColor = oma.convertColorToInt (agent.agentHitboxScript.skinColorName);
							if (!gc.serverPlayer) {
								CallCmdSetString (0, oma.convertIntToColor (oma.skinColor));
							}
						}
					}
					// Converts through agent.oma rather than oma, but compares and writes
					// oma.hairColor.
					if (agent.agentHitboxScript.hairColorName != agent.oma.convertIntToColor (oma.hairColor)) {
						if (agent.agentHitboxScript.hairColorName != "") {
							oma.hairColor = agent.oma.convertColorToInt (agent.agentHitboxScript.hairColorName);
							if (!gc.serverPlayer) {
								CallCmdSetString (1, agent.oma.convertIntToColor (oma.hairColor));
							}
						}
					}
					if (agent.agentHitboxScript.hairType != oma.convertIntToHairType (oma.hairType)) {
						if (agent.agentHitboxScript.hairType != "") {
							oma.hairType = oma.convertHairTypeToInt (agent.agentHitboxScript.hairType);
							if (!gc.serverPlayer) {
								CallCmdSetString (2, oma.convertIntToHairType (oma.hairType));
							}
						}
					}
					if (agent.agentHitboxScript.facialHairType != oma.convertIntToFacialHairType (oma.facialHairType)) {
						if (agent.agentHitboxScript.facialHairType != "") {
							oma.facialHairType = oma.convertFacialHairTypeToInt (agent.agentHitboxScript.facialHairType);
							if (!gc.serverPlayer) {
								CallCmdSetString (3, oma.convertIntToFacialHairType (oma.facialHairType));
							}
						}
					}
					// Custom characters also push body, legs, eyes, head piece and name, all read
					// from customCharacterData rather than from the hitbox.
					if (agent.agentName == "Custom") {
						if (agent.customCharacterData.bodyColorName != oma.convertIntToColor (oma.bodyColor)) {
							if (agent.customCharacterData.bodyColorName != "") {
								oma.bodyColor = oma.convertColorToInt (agent.customCharacterData.bodyColorName);
								if (!gc.serverPlayer) {
									CallCmdSetString (4, oma.convertIntToColor (oma.bodyColor));
								}
							}
						}
						// Body type is kept as a raw string, not an int. It is written through the
						// NetworkbodyType setter and then read back from oma.bodyType for the Cmd.
						if (agent.customCharacterData.bodyType != oma.bodyType) {
							if (agent.customCharacterData.bodyType != "") {
								oma.NetworkbodyType = agent.customCharacterData.bodyType;
								if (!gc.serverPlayer) {
									CallCmdSetString (5, oma.bodyType);
								}
							}
						}
						if (agent.customCharacterData.legsColorName != oma.convertIntToColor (oma.legsColor)) {
							if (agent.customCharacterData.legsColorName != "") {
								oma.legsColor = oma.convertColorToInt (agent.customCharacterData.legsColorName);
								if (!gc.serverPlayer) {
									CallCmdSetString (6, oma.convertIntToColor (oma.legsColor));
								}
							}
						}
						if (agent.customCharacterData.eyesType != oma.convertIntToEyesType (oma.eyesType)) {
							if (agent.customCharacterData.eyesType != "") {
								oma.eyesType = oma.convertEyesTypeToInt (agent.customCharacterData.eyesType);
								if (!gc.serverPlayer) {
									CallCmdSetString (7, oma.convertIntToEyesType (oma.eyesType));
								}
							}
						}
						if (agent.customCharacterData.eyesColorName != oma.convertIntToColor (oma.eyesColor)) {
							if (agent.customCharacterData.eyesColorName != "") {
								oma.eyesColor = oma.convertColorToInt (agent.customCharacterData.eyesColorName);
								if (!gc.serverPlayer) {
									CallCmdSetString (8, oma.convertIntToColor (oma.eyesColor));
								}
							}
						}
						// This check has no empty-string guard, so an empty head piece is
						// converted and sent like any other value.
						if (agent.customCharacterData.startingHeadPiece != oma.convertIntToArmorHead (agent.oma.startingHeadPiece)) {
							agent.oma.startingHeadPiece = oma.convertArmorHeadToInt (agent.customCharacterData.startingHeadPiece);
							if (!gc.serverPlayer) {
								CallCmdSetString (9, oma.convertIntToArmorHead (agent.oma.startingHeadPiece));
							}
						}
						// The name goes through NetworkrealName, like body type. An empty name is
						// not pushed, so the receiving side keeps the last one it had.
						if (agent.customCharacterData.characterName != oma.realName) {
							if (agent.customCharacterData.characterName != "") {
								oma.NetworkrealName = agent.customCharacterData.characterName;
								if (!gc.serverPlayer) {
									CallCmdSetString (10, oma.realName);
								}
							}
						}
					} else {
						// A non-custom shape shifter still syncs its head piece, taken from the
						// hitbox's headPieceType, on slot 9.
						if (agent.shapeShifter) {
							if (agent.agentHitboxScript.headPieceType != oma.convertIntToArmorHead (agent.oma.startingHeadPiece)) {
								oma.startingHeadPiece = oma.convertArmorHeadToInt (agent.agentHitboxScript.headPieceType);
								if (!gc.serverPlayer) {
									CallCmdSetString (9, oma.convertIntToArmorHead (agent.oma.startingHeadPiece));
								}
							}
						}
					}
				}
				// Server-only mirror of agent state into oma. Each field is written only when it
				// differs, and receiving code later picks these up through its previous*
				// comparisons.
				if (gc.serverPlayer) {
					if (oma.ownerID != agent.ownerID) {
						oma.ownerID = agent.ownerID;
					}
					if (oma.frozen != agent.frozen) {
						oma.frozen = agent.frozen;
					}
					if (oma.ghost != agent.ghost) {
						oma.ghost = agent.ghost;
					}
					if (oma.job != (int)agent.jobCode) {
						oma.job = (int)agent.jobCode;
					}
					if (oma.burnt != agent.objectSprite.burnt) {
						oma.burnt = agent.objectSprite.burnt;
					}
					if (oma.shrunk != agent.shrunk) {
						oma.shrunk = agent.shrunk;
					}
					// num is the dead grace window in deadTime units. A dead NPC keeps or can get
					// client control while deadTime < 1.5; for example, at deadTime 1.2 it still
					// qualifies, and at 1.6 control is released by the check at the end of this
					// block.
					float num = 1.5f;
					// NPC branch: decides whether a client takes melee authority over this agent,
					// and sets combatMeleeOpponentNum, which clients read further down.
					if (agent.isPlayer == 0) {
						bool flag = false;
						// If the NPC is mind-controlled by a remote player and oma.multPos is
						// within 5 units of the real transform, control goes to that controller.
						// flag then stops the opponent-based release paths below from clearing
						// combatMeleeOpponentNum.
						if (agent.oma.mindControlled) {
							if (!agent.mindControlAgent.localPlayer) {
								if (Vector2.Distance (agent.oma.multPos, agent.tr.position) < 5f) {
									flag = true;
									if (!clientHasControl && !givingClientControl) {
										giveClientControlCoroutine = StartCoroutine (GiveClientControl (agent.mindControlAgent));
									}
								}
							}
						}
						if (agent.opponent != null && !flag) {
							Agent agent2 = null;
							// agent2 is set when the opponent is itself mind-controlled by a
							// remote player; control then goes to that player instead of the
							// opponent.
							if (agent.opponent.oma.mindControlled && agent.opponent.mindControlAgent != null && !agent.opponent.mindControlAgent.localPlayer) {
								agent2 = agent.opponent;
							}
							if (!agent.opponent.localPlayer) {
								if (agent.opponent.isPlayer != 0 || agent2 != null) {
									// Handoff applies only with a melee weapon, while the combat
									// is not on search and the opponent is visible. Any other case
									// drops to the reset branch below.
									if (agent.inventory.equippedWeapon.itemType == "WeaponMelee" && !agent.combat.onSearch && !agent.opponent.invisible) {
										// -1 marks an NPC opponent. Otherwise the opponent's
										// playerColor is stored, which the client at 323 compares
										// with its own playerColor.
										if (agent.opponent.isPlayer == 0) {
											agent.oma.combatMeleeOpponentNum = -1;
										} else {
											agent.oma.combatMeleeOpponentNum = agent.opponent.playerColor;
										}
										// A handoff starts only when no control is held or pending
										// and the NPC is battling or died less than num ago. The
										// 5-unit check on multPos against the transform must also
										// pass before the coroutine starts.
										if (!clientHasControl && !givingClientControl && (agent.mostRecentGoalCode == goalType.Battle || (agent.dead && agent.deadTime < num))) {
											if (agent2 != null) {
												if (Vector2.Distance (agent.oma.multPos, agent.tr.position) < 5f) {
													// The Rpc first tells clients which mind-controlled
													// agent is the opponent, and the same agent is kept
													// in mindControlOpponent so the release paths can
													// clear it.
													CallRpcSetMindControlOpponent (agent2.objectNetID);
													mindControlOpponent = agent2;
													giveClientControlCoroutine = StartCoroutine (GiveClientControl (agent2.mindControlAgent));
												}
											} else {
												if (Vector2.Distance (agent.oma.multPos, agent.tr.position) < 5f) {
													giveClientControlCoroutine = StartCoroutine (GiveClientControl (agent.opponent));
												}
											}
										} else {
											// Control is released once the NPC stops battling and
											// is outside the dead grace window. Each release path
											// also clears the mind-control opponent on clients
											// first.
											if (clientHasControl && agent.mostRecentGoalCode != goalType.Battle && (!agent.dead || agent.deadTime >= num)) {
												if (mindControlOpponent != null) {
													CallRpcSetMindControlOpponentNull ();
													mindControlOpponent = null;
												}
												StopGiveClientControl (false);
											} else {
												if (agent.dead && agent.deadTime >= num && clientHasControl) {
													if (mindControlOpponent != null) {
														CallRpcSetMindControlOpponentNull ();
														mindControlOpponent = null;
													}
													StopGiveClientControl (false);
												}
											}
										}
									} else {
										// Resetting to 0 is held back while the NPC is dead and
										// deadTime < num, so a just-killed NPC keeps its assigned
										// opponent during the grace window.
										if (agent.oma.combatMeleeOpponentNum != 0) {
											if (!agent.dead || agent.deadTime >= num) {
												agent.oma.combatMeleeOpponentNum = 0;
												if (clientHasControl) {
													if (mindControlOpponent != null) {
														CallRpcSetMindControlOpponentNull ();
														mindControlOpponent = null;
													}
													StopGiveClientControl (false);
												}
											}
										}
									}
								} else {
									// Same reset for an opponent that is an NPC and not
									// mind-controlled by a remote player, skipped while flag is
									// set.
									if (agent.oma.combatMeleeOpponentNum != 0) {
										if (!agent.dead || agent.deadTime >= num) {
											if (!flag) {
												agent.oma.combatMeleeOpponentNum = 0;
												if (clientHasControl) {
													if (mindControlOpponent != null) {
														CallRpcSetMindControlOpponentNull ();
														mindControlOpponent = null;
													}
													StopGiveClientControl (false);
												}
											}
										}
									}
								}
							} else {
								// Same reset when the opponent is this server's own local player.
								if (agent.oma.combatMeleeOpponentNum != 0) {
									if (!agent.dead || agent.deadTime >= num) {
										if (!flag) {
											agent.oma.combatMeleeOpponentNum = 0;
											if (clientHasControl) {
												if (mindControlOpponent != null) {
													CallRpcSetMindControlOpponentNull ();
													mindControlOpponent = null;
												}
												StopGiveClientControl (false);
											}
										}
									}
								}
							}
						} else {
							// Same reset when the NPC has no opponent.
							if (agent.oma.combatMeleeOpponentNum != 0) {
								if (!agent.dead || agent.deadTime >= num) {
									if (!flag) {
										agent.oma.combatMeleeOpponentNum = 0;
										if (clientHasControl) {
											if (mindControlOpponent != null) {
												CallRpcSetMindControlOpponentNull ();
												mindControlOpponent = null;
											}
											StopGiveClientControl (false);
										}
									}
								}
							}
						}
						// Once the grace window has passed, any control still held is released,
						// whichever branch ran above.
						if (agent.dead && agent.deadTime >= num && clientHasControl) {
							if (mindControlOpponent != null) {
								CallRpcSetMindControlOpponentNull ();
								mindControlOpponent = null;
							}
							StopGiveClientControl (false);
						}
					} else {
						// For player agents on the server, counts the calls made while
						// destroyingWallsEndOfFrame stays set.
						if (destroyingWallsEndOfFrame) {
							timeDestroyingWallsEndOfFrame++;
						}
					}
				} else {
					// Client side for an NPC that this client's player mind-controls. While it is
					// alive and on a tile with no wall or a destroyed wall, the networkTransform
					// is turned off and its position is reported through the player's
					// CallCmdSetMultPosAndAngle. Inside an intact wall nothing is sent and the
					// transform is left as it was. A dead agent always reports.
					if (agent.oma.mindControlled && agent.mindControlAgent == gc.playerAgent) {
						TileData tileData = gc.tileInfo.GetTileData (agent.tr.position);
						bool flag2 = true;
						if (!agent.dead) {
							if (tileData.wallMaterial == wallMaterialType.None || tileData.destroyedWall) {
								agent.networkTransform.enabled = false;
							} else {
								flag2 = false;
							}
						}
						if (flag2) {
							gc.playerAgent.objectMultPlayfield.CallCmdSetMultPosAndAngle (agent.objectNetID, agent.curPosLateUpdate, agent.movement.mostRecentTargetRot);
						}
						agent.agentCollider.enabled = true;
					}
					// combatMeleeOpponentNum equal to this client's playerColor means the server
					// gave this client the fight, so the agent targets the local player and runs
					// ClientMelee, unless it is mind-controlled.
					if (gc.playerAgent != null && gc.loadComplete) {
						if (agent.oma.combatMeleeOpponentNum == gc.playerAgent.playerColor) {
							if (!agent.oma.mindControlled) {
								agent.SetOpponent (gc.playerAgent);
								agent.combat.ClientMelee ();
								if (agent.combat.clientBattle) {
									agent.agentCollider.enabled = true;
								}
							}
						} else {
							// When the fight is no longer this client's, the agent drops the local
							// player as target and its collider is disabled. Otherwise the
							// opponent set by the mind-control Rpc is used if there is one.
							if (agent.opponent == gc.playerAgent) {
								agent.SetOpponent (null);
								agent.agentCollider.enabled = false;
							} else {
								if (mindControlOpponent != null) {
									agent.SetOpponent (mindControlOpponent);
									agent.combat.ClientMelee ();
									if (agent.combat.clientBattle) {
										agent.agentCollider.enabled = true;
									}
								}
							}
						}
					}
					// Turning the networkTransform back on applies at once. Turning it off waits
					// until the NPC is not inside an intact wall, and because
					// previousNetworkTransformOff is copied only when applied, the change is
					// retried on later calls.
					if (oma.networkTransformOff != oma.previousNetworkTransformOff) {
						if (gc.loadComplete && agent.isPlayer == 0) {
							TileData tileData2 = gc.tileInfo.GetTileData (agent.tr.position);
							if (tileData2.wallMaterial == wallMaterialType.None || tileData2.destroyedWall || !oma.networkTransformOff) {
								oma.previousNetworkTransformOff = oma.networkTransformOff;
								agent.networkTransform.enabled = !oma.networkTransformOff;
							}
						}
					}
				}
				// Runs on the server for every agent and on clients for remote agents, applying
				// oma values onto the agent.
				if (gc.serverPlayer || !agent.localPlayer) {
					if (oma.ghost != oma.previousGhost) {
						oma.previousGhost = oma.ghost;
						agent.ghost = oma.ghost;
						if (oma.ghost) {
                            // Layer 17 goes with ghost and 20 without. The check below forces 17
                            // again if anything else changed the layer while oma.ghost stays set.
                            agent.go.layer = 17;
                        } else {
                            agent.go.layer = 20;
                        }
					}
					if (oma.ghost && agent.go.layer != 17) {
						agent.go.layer = 17;
					}
					if (oma.healthMax != oma.previousHealthMax) {
						// Max health is applied only on clients, before load completes or in a
						// streaming world while the agent's healthMax is still 0. Killer robots
						// and agents with the ActualGiant trait keep their own value.
						if (!gc.loadComplete || (gc.streamingWorld && agent.healthMax == 0f)) {
							if (!gc.serverPlayer && !agent.killerRobot && !agent.statusEffects.hasTrait ("ActualGiant")) {
								oma.previousHealthMax = oma.healthMax;
								agent.healthMax = oma.healthMax;
								if (agent.agentHealthBar != null) {
									agent.agentHealthBar.ChangeHealth ();
								}
							}
						}
					}
					if (currentHealth != previousHealth) {
						// A client takes currentHealth at any time for player agents, but for NPCs
						// only before load completes or in a streaming world while health is still
						// 0.
						if (!gc.loadComplete || agent.isPlayer != 0 || (gc.streamingWorld && agent.health == 0f)) {
							if (!gc.serverPlayer) {
								previousHealth = currentHealth;
								agent.health = currentHealth;
								if (agent.agentHealthBar != null) {
									agent.agentHealthBar.ChangeHealth ();
								}
							}
						}
					}
					// Runs after the block above, which has already set previousHealth, so a value
					// just applied does not fire twice. On the server, health is truncated into
					// currentHealth; for example, 37.8 becomes 37.
					if (agent.health != previousHealth) {
						if (gc.serverPlayer) {
							agent.currentHealth = (int)agent.health;
						}
						previousHealth = agent.health;
						if (agent.agentHealthBar != null) {
							agent.agentHealthBar.ChangeHealth ();
						}
						if (agent.localPlayer || gc.serverPlayer && agent.isPlayer == 0) {
							ChangePlayerHealthBar ();
						}
					}
					// Before load completes, a secret shape shifter flagged in oma gets the flag
					// and red eyes once.
					if (!gc.loadComplete && oma.secretShapeShifter && !agent.secretShapeShifter) {
						agent.secretShapeShifter = true;
						agent.agentHitboxScript.GetColorFromString ("Red", "Eyes");
					}
					// Clients apply these only to agents on camera; the server applies them
					// always. Each one is a change check against its previous* copy.
					if (agent.onCamera || gc.serverPlayer) {
						if (!gc.serverPlayer) {
							// Hiding is applied only on clients. An NPC also turns off its light
							// object, and unhiding goes through BecomeNotHidden rather than
							// SetInvisible(false).
							if (oma.hidden != previousHidden) {
								previousHidden = oma.hidden;
								if (oma.hidden) {
									agent.SetInvisible (true);
									if (agent.lightReal != null && agent.isPlayer == 0) {
										agent.lightReal.gameObject.SetActive (false);
									}
								} else {
									agent.statusEffects.BecomeNotHidden ();
								}
							}
						}
						if (oma.frozen != oma.previousFrozen) {
							oma.previousFrozen = oma.frozen;
							agent.frozen = oma.frozen;
							// Both directions mark agentColorDirty; unfreezing also switches the
							// renderer off.
							if (oma.frozen) {
								agent.objectSprite.frozen = true;
							} else {
								agent.objectSprite.frozen = false;
								agent.objectSprite.SetRenderer ("Off");
							}
							agent.objectSprite.agentColorDirty = true;
						}
						if (oma.burnt != oma.previousBurnt) {
							oma.previousBurnt = oma.burnt;
							agent.objectSprite.burnt = oma.burnt;
							agent.objectSprite.agentColorDirty = true;
						}
						if (oma.shrunk != oma.previousShrunk) {
							oma.previousShrunk = oma.shrunk;
							agent.shrunk = oma.shrunk;
						}
						if (oma.diminutive != oma.previousDiminutive) {
							oma.previousDiminutive = oma.diminutive;
							agent.diminutive = oma.diminutive;
							if (agent.diminutive) {
								// Diminutive scales x and y to two thirds and keeps z, while the
								// normal case sets Vector3.one, which also resets z.
								agent.agentSpriteTransform.localScale = new Vector3 (0.666666f, 0.666666f, agent.agentSpriteTransform.localScale.z);
							} else {
								agent.agentSpriteTransform.localScale = Vector3.one;
							}
						}
						if (oma.shirtless != oma.previousShirtless) {
							oma.previousShirtless = oma.shirtless;
							agent.shirtless = oma.shirtless;
						}
						if (oma.pantsless != oma.previousPantsless) {
							oma.previousPantsless = oma.pantsless;
							agent.pantsless = oma.pantsless;
						}
					}
					if (gc.serverPlayer) {
						if (oma.prisoner != agent.prisoner) {
							oma.prisoner = agent.prisoner;
						}
					} else {
						if (!gc.serverPlayer) {
							// oma holds the job as an int. The agent's job value is rebuilt with
							// GetCodeFromJob and then GetJobCode, and previousJob keeps the int
							// cast to jobType.
							if (oma.job != (int)oma.previousJob) {
								oma.previousJob = (jobType)oma.job;
								agent.job = agent.GetCodeFromJob (oma.job);
								agent.jobCode = agent.GetJobCode (agent.job);
							}
							if (oma.prisoner != oma.previousPrisoner) {
								oma.previousPrisoner = oma.prisoner;
								agent.prisoner = oma.prisoner;
							}
							if (agent.mostRecentGoalByte != agent.previousMostRecentGoalByte) {
								// Leaving goal byte 4 or 8 cancels the search indicator before the
								// new goal is read through RetrieveMostRecentGoalByte.
								if (agent.previousMostRecentGoalByte == 4 || agent.previousMostRecentGoalByte == 8) {
									agent.brainUpdate.CancelSearchStaticStateIndicator ();
								}
								agent.previousMostRecentGoalByte = agent.mostRecentGoalByte;
								agent.brainUpdate.RetrieveMostRecentGoalByte ();
							}
						}
					}
				}
			}
			// Client-only rebuild of remote agents once early loading is done. While
			// gc.clientControlling is set, only agents with a nonzero playerColor are handled.
			if (!gc.serverPlayer && isAgent && gc.loadCompleteEarly) {
				if (!agent.localPlayer) {
					if (!gc.clientControlling || agent.playerColor != 0) {
						// A weapon is equipped only when its name differs and the oma value is
						// neither empty nor null. An empty value leaves the current weapon in
						// place.
						if (agent.inventory.equippedWeapon.invItemName != oma.equippedWeapon && oma.equippedWeapon != "" && oma.equippedWeapon != null) {
							EquipItem2 (oma.equippedWeapon, null, "", NetworkInstanceId.Invalid, false);
						}
						// The ability is given when the agent has none or a different one. An
						// empty or null name leaves the existing ability.
						string weaponName = oma.convertIntToSpecialAbility (oma.equippedSpecialAbility);
						if (weaponName != "" && weaponName != null) {
							if (agent.inventory.equippedSpecialAbility == null) {
								agent.statusEffects.GiveSpecialAbility (weaponName);
							} else {
								if (agent.inventory.equippedSpecialAbility.invItemName != weaponName) {
									agent.statusEffects.GiveSpecialAbility (weaponName);
								}
							}
						}
						string text;
						// For armour, an empty or null oma value unequips whatever is worn, and
						// any other differing name is equipped.
						if (agent.inventory.equippedArmor == null) {
							text = oma.convertIntToArmor (oma.equippedArmor);
							if (text != "" && text != null) {
								EquipItem2 (text, null, "", NetworkInstanceId.Invalid, false);
							}
						} else {
							text = oma.convertIntToArmor (oma.equippedArmor);
							if (text == "" || text == null) {
								agent.inventory.UnequipArmor ();
							} else {
								if (agent.inventory.equippedArmor.invItemName != text && text != "" && text != null) {
									EquipItem2 (text, null, "", NetworkInstanceId.Invalid, false);
								}
							}
						}
						string text2;
						if (agent.inventory.equippedArmorHead == null) {
							text2 = oma.convertIntToArmorHead (oma.equippedArmorHead);
							if (text2 != "" && text2 != null) {
								EquipItem2 (text2, null, "", NetworkInstanceId.Invalid, false);
							}
						} else {
							text2 = oma.convertIntToArmorHead (oma.equippedArmorHead);
							if (text2 == "" || text2 == null) {
								// Head armour follows the same rule, except that unequipping is
								// skipped while justEquippedSlaveHelmet is set.
								if (!agent.inventory.justEquippedSlaveHelmet) {
									agent.inventory.UnequipArmorHead ();
								}
							} else {
								if (agent.inventory.equippedArmorHead.invItemName != text2 && text2 != "" && text2 != null) {
									EquipItem2 (text2, null, "", NetworkInstanceId.Invalid, false);
								}
							}
						}
						// The ID is resolved through ClientScene.FindLocalObject and a missing
						// object clears the link. previousOpponentID is updated first, so an
						// object not spawned yet is not looked up again until the ID changes.
						// Employer and following work the same way.
						if (oma.opponentID != oma.previousOpponentID) {
							oma.previousOpponentID = oma.opponentID;
							if (oma.opponentID == NetworkInstanceId.Invalid) {
								agent.SetOpponent (null);
							} else {
								GameObject gameObject = ClientScene.FindLocalObject (oma.opponentID);
								if (gameObject != null) {
									agent.SetOpponent (gameObject.GetComponent<Agent> ());
								} else {
									agent.SetOpponent (null);
								}
							}
						}
						if (oma.employerID != oma.previousEmployerID) {
							oma.previousEmployerID = oma.employerID;
							if (oma.employerID == NetworkInstanceId.Invalid) {
								agent.SetEmployer (null);
							} else {
								GameObject gameObject2 = ClientScene.FindLocalObject (oma.employerID);
								if (gameObject2 != null) {
									agent.SetEmployer (gameObject2.GetComponent<Agent> ());
								} else {
									agent.SetEmployer (null);
								}
							}
						}
						if (oma.followingID != oma.previousFollowingID) {
							oma.previousFollowingID = oma.followingID;
							if (oma.followingID == NetworkInstanceId.Invalid) {
								agent.SetFollowing (null);
							} else {
								GameObject gameObject3 = ClientScene.FindLocalObject (oma.followingID);
								if (gameObject3 != null) {
									agent.SetFollowing (gameObject3.GetComponent<Agent> ());
								} else {
									agent.SetFollowing (null);
								}
							}
						}
						if (oma.ownerID != oma.previousOwnerID) {
							oma.previousOwnerID = oma.ownerID;
							agent.ownerID = oma.ownerID;
						}
						// On-camera remote agents rebuild their whole-body sprites when
						// knocked-out or arrested state changes. Clients that own the agent did
						// this at 50.
						if (agent.onCamera) {
							if (previousKnockedOut != agent.KnockedOut ()) {
								previousKnockedOut = agent.knockedOut;
								agent.agentHitboxScript.wholeBodyMode = 0;
								agent.agentHitboxScript.SetWBSprites ();
							}
							if (previousArrested != agent.arrested) {
								previousArrested = agent.arrested;
								agent.agentHitboxScript.wholeBodyMode = 0;
								agent.agentHitboxScript.SetWBSprites ();
							}
						}
						// Appearance is applied only to on-camera agents that are not backups or
						// dummies. flag3 collects every change so the hitbox refresh at 678 runs
						// at most once per call.
						if (!agent.isBackup && !agent.isDummy && agent.onCamera) {
							bool flag3 = false;
							if (agent.agentHitboxScript.skinColorName != oma.convertIntToColor (oma.skinColor) && oma.convertIntToColor (oma.skinColor) != "") {
								agent.agentHitboxScript.skinColorName = oma.convertIntToColor (oma.skinColor);
								if (agent.agentName == "Custom") {
									agent.customCharacterData.skinColorName = oma.convertIntToColor (oma.skinColor);
								}
								agent.agentHitboxScript.GetColorFromString (oma.convertIntToColor (oma.skinColor), "Skin");
								flag3 = true;
							}
							// Hair colour also sets the facial hair colour name and copies the
							// computed hair colour into facialHairColor.
							if (agent.agentHitboxScript.hairColorName != agent.oma.convertIntToColor (oma.hairColor) && agent.oma.convertIntToColor (oma.hairColor) != "") {
								agent.agentHitboxScript.hairColorName = agent.oma.convertIntToColor (oma.hairColor);
								agent.agentHitboxScript.facialHairColorName = agent.oma.convertIntToColor (oma.hairColor);
								if (agent.agentName == "Custom") {
									agent.customCharacterData.hairColorName = agent.oma.convertIntToColor (oma.hairColor);
								}
								agent.agentHitboxScript.GetColorFromString (agent.oma.convertIntToColor (oma.hairColor), "Hair");
								agent.agentHitboxScript.facialHairColor = agent.agentHitboxScript.hairColor;
								flag3 = true;
							}
							// A hair type change marks the sprite renderer dirty, switches it off
							// and refreshes it so the new head is drawn.
							if (agent.agentHitboxScript.hairType != oma.convertIntToHairType (oma.hairType) && oma.convertIntToHairType (oma.hairType) != "") {
								agent.agentHitboxScript.hairType = oma.convertIntToHairType (oma.hairType);
								if (agent.agentName == "Custom") {
									agent.customCharacterData.hairType = oma.convertIntToHairType (oma.hairType);
								}
								agent.objectSprite.spriteRendererDirty = true;
								agent.agentHitboxScript.SetUsesNewHead ();
								agent.objectSprite.SetRenderer ("Off");
								agent.objectSprite.RefreshRenderer ();
								flag3 = true;
							}
							if (agent.agentHitboxScript.facialHairType != oma.convertIntToFacialHairType (oma.facialHairType) && oma.convertIntToFacialHairType (oma.facialHairType) != "") {
								agent.agentHitboxScript.facialHairType = oma.convertIntToFacialHairType (oma.facialHairType);
								if (agent.agentName == "Custom") {
									agent.customCharacterData.facialHair = oma.convertIntToFacialHairType (oma.facialHairType);
								}
								flag3 = true;
								// A value matching the int for "None" hides both facial hair
								// objects; any other value shows them.
								if (oma.facialHairType == oma.convertFacialHairTypeToInt("None")) {
									agent.agentHitboxScript.facialHair.gameObject.SetActive (false);
									agent.agentHitboxScript.facialHairWB.gameObject.SetActive (false);
								} else {
									agent.agentHitboxScript.facialHair.gameObject.SetActive (true);
									agent.agentHitboxScript.facialHairWB.gameObject.SetActive (true);
								}
							}
							// The starting head piece is applied for every agent, not only Custom
							// ones.
							string text3 = oma.convertIntToArmorHead (oma.startingHeadPiece);
							if (agent.inventory.startingHeadPiece != text3) {
								agent.inventory.startingHeadPiece = text3;
								if (agent.agentName == "Custom") {
									agent.customCharacterData.startingHeadPiece = text3;
								}
								agent.inventory.AddStartingHeadPiece (agent.inventory.startingHeadPiece);
							}
							if (agent.agentName == "Custom") {
								if (agent.customCharacterData.bodyColorName != oma.convertIntToColor (oma.bodyColor) && oma.convertIntToColor (oma.bodyColor) != "") {
									agent.customCharacterData.bodyColorName = oma.convertIntToColor (oma.bodyColor);
									agent.agentHitboxScript.GetColorFromString (oma.convertIntToColor (oma.bodyColor), "Body");
									flag3 = true;
								}
								if (agent.customCharacterData.bodyType != oma.bodyType && oma.bodyType != "") {
									agent.customCharacterData.bodyType = oma.bodyType;
									agent.agentHitboxScript.SetupBodyStrings ();
									agent.objectSprite.SetRenderer ("Off");
									agent.objectSprite.RefreshRenderer ();
									flag3 = true;
								}
								if (agent.customCharacterData.legsColorName != oma.convertIntToColor (oma.legsColor) && oma.convertIntToColor (oma.legsColor) != "") {
									agent.customCharacterData.legsColorName = oma.convertIntToColor (oma.legsColor);
									agent.agentHitboxScript.GetColorFromString (oma.convertIntToColor (oma.legsColor), "Legs");
									flag3 = true;
								}
								if (agent.customCharacterData.eyesType != oma.convertIntToEyesType (oma.eyesType) && oma.convertIntToEyesType (oma.eyesType) != "") {
									agent.customCharacterData.eyesType = oma.convertIntToEyesType (oma.eyesType);
									agent.agentHitboxScript.SetupBodyStrings ();
									flag3 = true;
								}
								if (agent.customCharacterData.eyesColorName != oma.convertIntToColor (oma.eyesColor) && oma.convertIntToColor (oma.eyesColor) != "") {
									agent.customCharacterData.eyesColorName = oma.convertIntToColor (oma.eyesColor);
									agent.agentHitboxScript.GetColorFromString (oma.convertIntToColor (oma.eyesColor), "Eyes");
									flag3 = true;
								}
								// Uses the same head-piece conversion as 635 but compares with
								// customCharacterData, so a Custom agent can call
								// AddStartingHeadPiece twice in one call.
								string text4 = oma.convertIntToArmorHead (agent.oma.startingHeadPiece);
								if (agent.customCharacterData.startingHeadPiece != text4) {
									agent.customCharacterData.startingHeadPiece = text4;
									agent.inventory.AddStartingHeadPiece (text4);
									flag3 = true;
								}
							}
							if (flag3) {
								agent.objectSprite.agentColorDirty = true;
								agent.agentHitboxScript.MustRefresh ();
								agent.agentHitboxScript.UpdateAnim ();
							}
							// An NPC copies custom data from the first player agent with the same
							// character name. A player agent fills its customCharacterData from
							// live stats, ability and traits, adding each trait name only if it is
							// not listed yet.
							if (agent.customCharacterData.characterName != oma.realName && oma.realName != "") {
								agent.customCharacterData.characterName = oma.realName;
								agent.agentRealName = oma.realName;
								if (agent.isPlayer == 0 && !agent.isDummy) {
									for (int i = 0; i < gc.playerAgentList.Count; i++) {
										if (gc.playerAgentList[i].customCharacterData != null) {
											if (gc.playerAgentList[i].customCharacterData.characterName == agent.customCharacterData.characterName) {
												SetCustomAgentData (gc.playerAgentList[i]);
												break;
											}
										}
									}
								} else {
									if (agent.isPlayer != 0 && !agent.isDummy) {
										if (agent.inventory.equippedSpecialAbility != null) {
											agent.customCharacterData.specialAbility = agent.inventory.equippedSpecialAbility.invItemName;
										}
										agent.customCharacterData.bigQuest = agent.bigQuest;
										agent.customCharacterData.strength = agent.strengthStatMod;
										agent.customCharacterData.endurance = agent.enduranceStatMod;
										agent.customCharacterData.accuracy = agent.accuracyStatMod;
										agent.customCharacterData.speed = agent.speedStatMod;
										foreach (Trait trait in agent.statusEffects.TraitList) {
											if (!agent.customCharacterData.traits.Contains (trait.traitName)) {
												agent.customCharacterData.traits.Add (trait.traitName);
											}
										}
									}
								}
							}
						}
					}
				} else {
					// The local player on a client finds the host player once, as the first agent
					// whose oma.hostPlayer is set. The empty catch swallows any error, leaving
					// hostPlayer null for the next call.
					if (agent.localPlayer) {
						try
						{
							if (gc.hostPlayer == null) {
								for (int j = 0; j < gc.playerAgentList.Count; j++) {
									if (gc.playerAgentList [j].oma.hostPlayer) {
										gc.hostPlayer = gc.playerAgentList [j];
										break;
									}
								}
							}
						}
						catch
						{
						}
						if (gc.hostPlayer != null) {
							// The host player's four quest status ints are turned into strings,
							// and each is applied to slot 0 to 3 of unchangingQuestList in its own
							// try. If the list has only two entries, slots 2 and 3 throw and are
							// skipped. Their previous copies are already set by then, so they are
							// retried only when the status changes again.
							string text5 = oma.convertIntToQuestStatus (gc.hostPlayer.oma.questStatus1);
							string text6 = oma.convertIntToQuestStatus (gc.hostPlayer.oma.questStatus2);
							string text7 = oma.convertIntToQuestStatus (gc.hostPlayer.oma.questStatus3);
							string text8 = oma.convertIntToQuestStatus (gc.hostPlayer.oma.questStatus4);
							try
							{
								if (text5 != oma.previousQuestStatus1 && text5 != "" && text5 != null) {
									oma.previousQuestStatus1 = text5;
									gc.quests.unchangingQuestList [0].questStatus = text5;
									gc.quests.unchangingQuestList [0].questStatusCode = gc.quests.GetQuestStatusCode (text5);
								}
							}
							catch
							{
							}
							try
							{
								if (text6 != oma.previousQuestStatus2 && text6 != "" && text6 != null) {
									oma.previousQuestStatus2 = text6;
									gc.quests.unchangingQuestList [1].questStatus = text6;
									gc.quests.unchangingQuestList [1].questStatusCode = gc.quests.GetQuestStatusCode (text6);
								}
							}
							catch
							{
							}
							try
							{
								if (text7 != oma.previousQuestStatus3 && text7 != "" && text7 != null) {
									oma.previousQuestStatus3 = text7;
									gc.quests.unchangingQuestList [2].questStatus = text7;
									gc.quests.unchangingQuestList [2].questStatusCode = gc.quests.GetQuestStatusCode (text7);
								}
							}
							catch
							{
							}
							try
							{
								if (text8 != oma.previousQuestStatus4 && text8 != "" && text8 != null) {
									oma.previousQuestStatus4 = text8;
									gc.quests.unchangingQuestList [3].questStatus = text8;
									gc.quests.unchangingQuestList [3].questStatusCode = gc.quests.GetQuestStatusCode (text8);
								}
							}
							catch
							{
							}
						}
					}
				}
			}
		}
	}
}
