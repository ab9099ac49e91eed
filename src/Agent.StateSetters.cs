/*
 * Keeps an agent's own state in step with the rest of the game: where it should move, who it is
 * fighting, following, working for or biting, which quest it belongs to, whether its brain is
 * active and whether it is on a camera. Most setters write a reference together with a matching
 * has-flag or id field, so other code can test the flag or send the id without touching the
 * reference. Short coroutines raise a flag, wait a fixed time and lower it again. Teleport, exit,
 * trip, jump and suicide handling send their changes to clients through objectMult where the game
 * is networked, and also update the shared lists and session data held on gc.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Networking;
using UnityEngine.UI;

public partial class Agent : PlayfieldObject
{
    /// <summary>
    /// Pulls the other players to a spot near myLocation. In two-player co-op the partner is moved
    /// when the split-screen mode is "Full" or when the partner is a ghost. In four-player mode
    /// each other player is moved on the same terms. FindLocationNearLocation is called again for
    /// each player moved, so every one gets its own free spot. With neither co-op nor four-player
    /// mode set, nothing happens.
    /// </summary>
    public void TeleportMultiple(Vector2 myLocation)
    {
        // The co-op checks run in order and each ends with a return, so at most one partner is
        // moved. A "Full" match wins before the ghost check is reached.
        if (this.gc.coopMode)
        {
            if (this.isPlayer == 1 && this.gc.splitScreenMode == "Full")
            {
                this.gc.playerAgent2.Teleport(this.gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true, false, true), true, false);
                return;
            }
            if (this.isPlayer == 2 && this.gc.splitScreenMode == "Full")
            {
                this.gc.playerAgent.Teleport(this.gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true, false, true), true, false);
                return;
            }
            if (this.isPlayer == 1 && this.gc.playerAgent2.ghost)
            {
                this.gc.playerAgent2.Teleport(this.gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true, false, true), true, false);
                return;
            }
            if (this.isPlayer == 2 && this.gc.playerAgent.ghost)
            {
                this.gc.playerAgent.Teleport(this.gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true, false, true), true, false);
                return;
            }
        }
        else if (this.gc.fourPlayerMode)
        {
            // Skips the calling agent, so the player who triggered the teleport is never moved by
            // this loop.
            for (int i = 0; i < this.gc.playerAgentList.Count; i++)
            {
                Agent agent = this.gc.playerAgentList[i];
                if (agent != this)
                {
                    if (this.gc.splitScreenModeFourPlayer == "Full")
                    {
                        agent.Teleport(this.gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true, false, true), true, false);
                    }
                    else if (agent.ghost)
                    {
                        agent.Teleport(this.gc.tileInfo.FindLocationNearLocation(myLocation, null, 0.32f, 1.28f, true, true, false, true), true, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the index of myQuest in the main quest list so a later teleport can find it. The loop
    /// does not break, so with duplicate entries the last matching index wins. If the quest is not
    /// in the list, teleportQuestNum keeps its old value.
    /// </summary>
    public void SetTeleportQuest(Quest myQuest)
    {
        for (int i = 0; i < this.gc.quests.mainQuestList.Count; i++)
        {
            if (myQuest == this.gc.quests.mainQuestList[i])
            {
                this.teleportQuestNum = i;
                // The optional-quest flag is only ever set to true here; neither this method nor
                // ResetTeleportQuest clears it.
                if (myQuest.questGiver != null)
                {
                    this.teleportToOptionalQuest = true;
                }
            }
        }
    }

    /// <summary>
    /// Only the index is reset to 0; teleportToOptionalQuest keeps whatever value it had.
    /// </summary>
    public void ResetTeleportQuest()
    {
        this.teleportQuestNum = 0;
    }

    /// <summary>
    /// Removes an NPC from the level through the exit. It drops quest items and the named key-like
    /// items so they stay in the level, credits a delivered slave's first owner, removes the NPC's
    /// marker, and makes it disappear. Finally it is marked fakeDead rather than killed.
    /// </summary>
    public void ExitLevelNPC()
    {
        for (int i = 0; i < this.inventory.InvItemList.Count; i++)
        {
            InvItem invItem = this.inventory.InvItemList[i];
            if (invItem.questItem || invItem.invItemName == "Key" || invItem.invItemName == "KeyCard" || invItem.invItemName == "SafeCombination")
            {
                this.inventory.DropItem(invItem);
            }
        }
        this.reachedExit = true;
        // Only the first owner in slaveOwners gets the "DeliverSlave" points, even when the slave
        // has several owners.
        if (this.slaveWantsToExit && this.slaveOwners.Count > 0)
        {
            this.gc.quests.AddBigQuestPoints(this.slaveOwners[0], "DeliverSlave");
        }
        if (this.nonQuestObjectMarker != null)
        {
            UnityEngine.Object.Destroy(this.nonQuestObjectMarker.gameObject);
            // The marker is destroyed locally first. The server also tells the clients to destroy
            // their copy, identified by objectNetID.
            if (this.gc.serverPlayer && this.gc.multiplayerMode)
            {
                this.gc.playerAgent.objectMult.CallRpcDestroyQuestMarker(this.objectNetID);
            }
        }
        this.statusEffects.RemoveAllStatusEffectsNotBetweenLevels();
        this.SpawnParticleEffect("Spawn", this.tr.position);
        this.gc.audioHandler.Play(this, "SpawnOnClients");
        // Turning the collider off keeps the agent from being hit or blocking others while it
        // plays the spawn effect and disappears.
        base.GetComponent<CircleCollider2D>().enabled = false;
        this.statusEffects.FreeSlavesOnDeath();
        this.statusEffects.Disappear();
        this.objectMult.Disappear();
        this.gc.exitPoint.EmployeesExit(this);
        // Only the server disposes of the agent's danger object.
        if (this.gc.serverPlayer && this.danger != null)
        {
            this.danger.DestroyLate();
        }
        this.fakeDead = true;
    }

    /// <summary>
    /// Records a fixed destination point. newTargetPosition is raised only when the point differs
    /// from the last one stored. For example, calling twice with (3, 4, 0) raises the flag once, on
    /// the first call.
    /// </summary>
    public void SetFinalDestPosition(Vector3 myPos)
    {
        this.hasFinalDestPosition = true;
        this.finalDestPosition = myPos;
        if (this.previousFinalDestPosition != myPos)
        {
            this.previousFinalDestPosition = this.finalDestPosition;
            this.newTargetPosition = true;
        }
    }

    /// <summary>
    /// Sets or clears the destination object. Passing null only lowers hasFinalDestObject;
    /// previousFinalDestPosition is left alone.
    /// </summary>
    public void SetFinalDestObject(PlayfieldObject myObject)
    {
        this.finalDestObject = myObject;
        if (myObject == null)
        {
            this.hasFinalDestObject = false;
            return;
        }
        this.hasFinalDestObject = true;
        // Only x and y are compared, so a change in z alone never counts as a new target. The
        // object's current position becomes the reference point for the next call.
        if (this.previousFinalDestPosition.x != myObject.curPosition.x || this.previousFinalDestPosition.y != myObject.curPosition.y)
        {
            this.previousFinalDestPosition = myObject.curPosition;
            this.newTargetPosition = true;
        }
    }

    /// <summary>
    /// Player agents always get path smoothing. An NPC has it turned off while it is a war-zone
    /// agent, in combat or following someone, and on otherwise. The component is written only when
    /// its state actually changes.
    /// </summary>
    public void SetSimpleSmoothModifier()
    {
        bool flag = true;
        if (this.warZoneAgent || this.inCombat || this.hasFollowing)
        {
            flag = false;
        }
        if (this.isPlayer != 0)
        {
            flag = true;
        }
        if (flag)
        {
            if (!this.simpleSmoothModifier.enabled)
            {
                this.simpleSmoothModifier.enabled = true;
                return;
            }
        }
        else if (this.simpleSmoothModifier.enabled)
        {
            this.simpleSmoothModifier.enabled = false;
        }
    }

    /// <summary>
    /// Silences flee noises for a short time. The flag is raised at once and cleared 0.2 s later by
    /// the coroutine.
    /// </summary>
    public void SetFleeDontMakeNoise()
    {
        base.StartCoroutine(this.SetFleeDontMakeNoise2());
    }

    private IEnumerator SetFleeDontMakeNoise2()
    {
        this.fleeDontMakeNoise = true;
        yield return new WaitForSeconds(0.2f);
        this.fleeDontMakeNoise = false;
        yield break;
    }

    /// <summary>
    /// After a 0.1 s delay, shows the player indicator for 3 s so a player who was just moved can
    /// find themselves on screen.
    /// </summary>
    public IEnumerator JustTeleportedToOtherPlayer()
    {
        yield return new WaitForSeconds(0.1f);
        base.StartCoroutine(this.DisplayPlayerIndicator(3f));
        yield break;
    }

    /// <summary>
    /// justSpawned is true for 0.2 s after the coroutine starts. A second start while the first is
    /// still waiting is cleared by whichever coroutine finishes first.
    /// </summary>
    public IEnumerator JustSpawned()
    {
        this.justSpawned = true;
        yield return new WaitForSeconds(0.2f);
        this.justSpawned = false;
        yield break;
    }

    public IEnumerator JustSpawnedFourPlayer()
    {
        this.justSpawnedFourPlayer = true;
        yield return new WaitForSeconds(0.2f);
        this.justSpawnedFourPlayer = false;
        yield break;
    }

    /// <summary>
    /// Hitboxes stay off for 0.3 s after spawning, then are turned back on whatever else changed in
    /// the meantime.
    /// </summary>
    public IEnumerator JustSpawnedNoHitbox()
    {
        this.EnableHitboxes(false);
        yield return new WaitForSeconds(0.3f);
        this.EnableHitboxes(true);
        yield break;
    }

    /// <summary>
    /// Zeroes timeSinceLastExtendedFire at the start of a burst and checks it again after 0.15 s.
    /// If the timer then reads above the limit, or the agent has disappeared or is teleporting,
    /// every looping weapon sound is faded.
    /// </summary>
    public IEnumerator StartedFire(bulletStatus bulletType)
    {
        this.gun.timeSinceLastExtendedFire = 0f;
        yield return new WaitForSeconds(0.15f);
        float num = 0.1f;
        // A remote agent firing a GhostBlaster on a machine that is not simulating it as server
        // gets 0.2 s of slack instead of 0.1 s. The server still uses 0.1 s for remote NPCs but
        // 0.2 s for remote players.
        if (!this.localPlayer && (!this.gc.serverPlayer || this.isPlayer != 0) && bulletType == bulletStatus.GhostBlaster)
        {
            num = 0.2f;
        }
        // The fade list does not depend on bulletType, so all twelve fire and loop sounds are
        // faded together.
        if (this.gun.timeSinceLastExtendedFire > num || this.disappeared || this.teleporting)
        {
            this.gc.audioHandler.Fade(this, "FlamethrowerFire");
            this.gc.audioHandler.Fade(this, "FlamethrowerLoop");
            this.gc.audioHandler.Fade(this, "GhostGibberFire");
            this.gc.audioHandler.Fade(this, "GhostGibberLoop");
            this.gc.audioHandler.Fade(this, "LeafBlowerFire");
            this.gc.audioHandler.Fade(this, "LeafBlowerLoop");
            this.gc.audioHandler.Fade(this, "FireExtinguisherFire");
            this.gc.audioHandler.Fade(this, "FireExtinguisherLoop");
            this.gc.audioHandler.Fade(this, "WaterCannonFire");
            this.gc.audioHandler.Fade(this, "WaterCannonLoop");
            this.gc.audioHandler.Fade(this, "ResearchGunFire");
            this.gc.audioHandler.Fade(this, "ResearchGunLoop");
        }
        yield break;
    }

    /// <summary>
    /// Copies a job into jobBig after 0.3 s. With no argument the job is read after the wait, so a
    /// change to job during those 0.3 s is picked up. jobBigCode is derived from the same string so
    /// the two always agree.
    /// </summary>
    public IEnumerator ChangeJobBig(string newJob = null)
    {
        yield return new WaitForSeconds(0.3f);
        this.jobBig = newJob ?? this.job;
        this.jobBigCode = this.GetJobCode(this.jobBig);
        yield break;
    }

    /// <summary>
    /// Turns a job name into its jobType value. Both "" and any unrecognised name, including
    /// "None", fall through to jobType.None. For example, GetJobCode("Ruckus") gives
    /// jobType.Ruckus, and GetJobCode("Sleep") gives jobType.None.
    /// </summary>
    public global::jobType GetJobCode(string jobString)
    {
        global::jobType result = global::jobType.None;
        switch (jobString)
        {
            case "":
                result = global::jobType.None;
                break;
            case "Follow":
                result = global::jobType.Follow;
                break;
            case "GoHere":
                result = global::jobType.GoHere;
                break;
            case "Ruckus":
                result = global::jobType.Ruckus;
                break;
            case "Attack":
                result = global::jobType.Attack;
                break;
            case "LockpickDoor":
                result = global::jobType.LockpickDoor;
                break;
            case "HackSomething":
                result = global::jobType.HackSomething;
                break;
            case "UseToilet":
                result = global::jobType.UseToilet;
                break;
            case "GetSupplies":
                result = global::jobType.GetSupplies;
                break;
            case "GetDrugs":
                result = global::jobType.GetDrugs;
                break;
            case "GetDrink":
                result = global::jobType.GetDrink;
                break;
            case "UseATM":
                result = global::jobType.UseATM;
                break;
        }
        return result;
    }

    /// <summary>
    /// Reverse lookup from an integer job code to its name. It uses "None" for 0 and returns "" for
    /// any number outside 0 to 11. Passing the result back to GetJobCode gives the same job for
    /// every listed code, since "None" falls through to jobType.None there.
    /// </summary>
    public string GetCodeFromJob(int jobInt)
    {
        string result = "";
        switch (jobInt)
        {
            case 0:
                result = "None";
                break;
            case 1:
                result = "Follow";
                break;
            case 2:
                result = "GoHere";
                break;
            case 3:
                result = "Ruckus";
                break;
            case 4:
                result = "Attack";
                break;
            case 5:
                result = "LockpickDoor";
                break;
            case 6:
                result = "HackSomething";
                break;
            case 7:
                result = "UseToilet";
                break;
            case 8:
                result = "GetSupplies";
                break;
            case 9:
                result = "GetDrugs";
                break;
            case 10:
                result = "GetDrink";
                break;
            case 11:
                result = "UseATM";
                break;
        }
        return result;
    }

    /// <summary>
    /// Breaks the link in both directions before clearing, so no owner keeps this agent in its
    /// slavesOwned list. Null entries are skipped but are still removed by Clear.
    /// </summary>
    public void ClearSlaveOwners()
    {
        for (int i = 0; i < this.slaveOwners.Count; i++)
        {
            if (this.slaveOwners[i] != null)
            {
                this.slaveOwners[i].slavesOwned.Remove(this);
            }
        }
        this.slaveOwners.Clear();
    }

    /// <summary>
    /// Finds the nearest alarm button, counting destroyed objects too, and starts its lockdown.
    /// Buttons flagged noLockdown are ignored. The starting distance of 99999 means a button
    /// farther away than that is never chosen. If no button qualifies, no lockdown starts.
    /// </summary>
    public void CauseLockdown()
    {
        float num = 99999f;
        AlarmButton alarmButton = null;
        for (int i = 0; i < this.gc.objectRealListWithDestroyed.Count; i++)
        {
            ObjectReal objectReal = this.gc.objectRealListWithDestroyed[i];
            if (objectReal.objectName == "AlarmButton" && objectReal != null)
            {
                // The cast relies on every object named "AlarmButton" actually being an
                // AlarmButton; a different type would throw here.
                AlarmButton alarmButton2 = (AlarmButton)objectReal;
                float num2 = Vector2.Distance(this.curPosition, objectReal.curPosition);
                if (num2 < num && !alarmButton2.noLockdown)
                {
                    alarmButton = alarmButton2;
                    num = num2;
                }
            }
        }
        if (alarmButton != null)
        {
            alarmButton.DoLockdown(false);
        }
    }

    /// <summary>
    /// Marks that myPlayer's action should change this agent's election points. The server first
    /// forwards the change to a remote player. In multiplayer every player uses the first slot,
    /// because each machine tracks only its own player. Local play keeps one slot per player
    /// number, 1 to 4. Any other isPlayer value sets nothing locally.
    /// </summary>
    public void SetChangeElectionPoints(Agent myPlayer)
    {
        if (this.gc.serverPlayer && !myPlayer.localPlayer)
        {
            myPlayer.objectMult.CallRpcChangeElectionPoints(this.objectNetID);
        }
        if (this.gc.multiplayerMode)
        {
            this.changeElectionPoints = 1;
            return;
        }
        if (myPlayer.isPlayer == 1)
        {
            this.changeElectionPoints = 1;
            return;
        }
        if (myPlayer.isPlayer == 2)
        {
            this.changeElectionPoints2 = 1;
            return;
        }
        if (myPlayer.isPlayer == 3)
        {
            this.changeElectionPoints3 = 1;
            return;
        }
        if (myPlayer.isPlayer == 4)
        {
            this.changeElectionPoints4 = 1;
        }
    }

    /// <summary>
    /// Adds numPoints to the election score of this agent's player number. The server first sends
    /// the change to the owning client when the agent is not local. isPlayer is used directly as
    /// the array index, so the array must be large enough for it.
    /// </summary>
    public void ChangeMainElectionScore(int numPoints)
    {
        if (this.gc.serverPlayer && !this.localPlayer)
        {
            this.objectMult.CallRpcChangeMainElectionScore(numPoints);
        }
        this.gc.sessionData.electionScore[this.isPlayer] += numPoints;
    }

    /// <summary>
    /// Finds the quest this agent belongs to. A starting chunk's final quest wins outright, even
    /// when that quest is null. Otherwise the agent's own links are checked in order: kill, rescue,
    /// quest giver, quest ender. Only if all are empty are its gang members checked.
    /// </summary>
    public Quest GetCurrentQuest()
    {
        Quest result = null;
        if (this.startingChunkReal != null)
        {
            result = this.startingChunkReal.finalQuest;
        }
        else
        {
            if (this.killForQuest != null)
            {
                result = this.killForQuest;
            }
            else if (this.rescueForQuest != null)
            {
                result = this.rescueForQuest;
            }
            else if (this.questGiverQuest != null)
            {
                result = this.questGiverQuest;
            }
            else if (this.questEnderQuest != null)
            {
                result = this.questEnderQuest;
            }
            if (result == null)
            {
                // The loop does not stop at the first match, so the last gang member with any
                // quest link decides the result. For example, if gang member 0 has a kill quest
                // and member 2 a rescue quest, member 2's rescue quest is returned.
                for (int i = 0; i < this.gangMembers.Count; i++)
                {
                    Agent agent = this.gangMembers[i];
                    if (agent.killForQuest != null)
                    {
                        result = agent.killForQuest;
                    }
                    else if (agent.rescueForQuest != null)
                    {
                        result = agent.rescueForQuest;
                    }
                    else if (agent.questGiverQuest != null)
                    {
                        result = agent.questGiverQuest;
                    }
                    else if (agent.questEnderQuest != null)
                    {
                        result = agent.questEnderQuest;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// True when any of the four direct quest links is set. Unlike GetCurrentQuest it ignores the
    /// starting chunk and gang members.
    /// </summary>
    public bool QuestInvolvementFull()
    {
        return this.questGiverQuest != null || this.questEnderQuest != null || this.rescueForQuest != null || this.killForQuest != null;
    }

    /// <summary>
    /// Decides whether streaming must keep this agent loaded. Quest objects, quest givers, quest
    /// enders and hired agents are always kept. On the first pass an agent is also kept when any
    /// gang member, slave owner or owned slave must be kept for its own reasons. The base result is
    /// ignored, so only the rules here decide.
    /// </summary>
    public override bool StreamingDontDisappear(bool secondPass)
    {
        base.StreamingDontDisappear(secondPass);
        if (this.isQuestObject || this.hasQuestGiverQuest || this.hasQuestEnderQuest || this.hasEmployer)
        {
            return true;
        }
        if (!secondPass)
        {
            // Linked agents are asked with secondPass true, so they check only their own flags and
            // never follow their links. This limits the search to one step and stops endless
            // mutual recursion.
            for (int i = 0; i < this.gangMembers.Count; i++)
            {
                if (this.gangMembers[i].StreamingDontDisappear(true))
                {
                    return true;
                }
            }
            for (int j = 0; j < this.slaveOwners.Count; j++)
            {
                if (this.slaveOwners[j].StreamingDontDisappear(true))
                {
                    return true;
                }
            }
            for (int k = 0; k < this.slavesOwned.Count; k++)
            {
                if (this.slavesOwned[k].StreamingDontDisappear(true))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Knocks the agent down, caused by causerObject. It does nothing if the agent is already
    /// tripped, its whole-body mode is not 0, or it is a butler bot or an empty mech. Whole-body
    /// mode 2 is set after refreshing the hitbox, and the agent is pulled out of any box and off
    /// any biting target first.
    /// </summary>
    public void Trip(Item causerObject)
    {
        if (!this.Tripped() && this.agentHitboxScript.wholeBodyMode == 0 && !this.butlerBot && !this.mechEmpty)
        {
            this.agentHitboxScript.MustRefresh();
            this.statusEffects.ExitBox(false);
            this.SetBitingAgent(null);
            this.agentHitboxScript.wholeBodyMode = 2;
            this.movement.StopChargingForward();
            this.tripped = true;
            this.trippedLocal = true;
            this.wholeBody.damagerItem = causerObject;
            if (this.isPlayer > 0)
            {
                // A local player loses gameplay buttons under the "Trip" key until UnTrip gives
                // them back; player numbers 1 to 4 map to control slots 0 to 3.
                if (this.localPlayer)
                {
                    this.gc.playerControl.SetCantPressGameplayButtons("Trip", 1, this.isPlayer - 1);
                    return;
                }
            }
            else if (this.mostRecentGoal == "Battle")
            {
                this.battlingBeforeTrip = true;
            }
        }
    }

    /// <summary>
    /// The button release runs even when the agent was not tripped, so calling UnTrip on a local
    /// player always frees the "Trip" lock.
    /// </summary>
    public void UnTrip()
    {
        if (this.Tripped())
        {
            this.tripped = false;
            this.trippedLocal = false;
        }
        if (this.isPlayer > 0 && this.localPlayer)
        {
            this.gc.playerControl.SetCantPressGameplayButtons("Trip", 0, this.isPlayer - 1);
        }
    }

    /// <summary>
    /// Clears the jump and both stomp flags together. As with UnTrip, a local player's "Jump"
    /// button lock is released even if no jump was active.
    /// </summary>
    public void UnJump()
    {
        if (this.jumped)
        {
            this.jumped = false;
            this.stomping = false;
            this.stomping2 = false;
        }
        if (this.isPlayer > 0 && this.localPlayer)
        {
            this.gc.playerControl.SetCantPressGameplayButtons("Jump", 0, this.isPlayer - 1);
        }
    }

    /// <summary>
    /// Ignored while already jumping. The jump is sent through objectMult before local state
    /// changes, and it reads stomping before anything here can change it. A stomping jump also
    /// hides the gun. Leaving water at the end means a jump started in water ends the swim state.
    /// </summary>
    public void Jump()
    {
        if (this.jumped)
        {
            return;
        }
        this.agentHitboxScript.MustRefresh();
        this.objectMult.Jump(this.stomping);
        if (this.stomping)
        {
            this.gun.HideGun();
        }
        this.statusEffects.ExitBox(false);
        this.SetBitingAgent(null);
        this.movement.StopChargingForward();
        this.jumped = true;
        this.agentHitboxScript.ExitWater();
    }

    /// <summary>
    /// Kills the player or players on purpose. In multiplayer only the server acts: it tells every
    /// other player to die through an RPC and then kills its own player through SuicideMult; a
    /// client calling this does nothing here. In local play it kills playerAgent, then in co-op or
    /// four-player mode it kills players 2 and up. A player who cannot die yet because they are
    /// dead, a ghost or teleporting gets a SuicideWhenPossible wait instead.
    /// </summary>
    public void Suicide()
    {
        Debug.Log("Suicide " + this.gc.playerAgent.dead.ToString() + " - " + this.gc.playerAgent.finishedLevelImmediate.ToString() + " - " + this.gc.playerAgent.suicided.ToString());
        if (this.gc.multiplayerMode)
        {
            if (this.gc.serverPlayer)
            {
                // A player may die now if they are alive and not teleporting, or if they have
                // already finished the level. suicided stops a second run from doing it all again.
                if ((!this.gc.playerAgent.dead && !this.gc.playerAgent.teleporting) || this.gc.playerAgent.finishedLevelImmediate)
                {
                    if (!this.gc.playerAgent.suicided)
                    {
                        this.gc.playerAgent.objectMult.SendChatAnnouncement("Suicided", "", "");
                        for (int i = 0; i < this.gc.playerAgentList.Count; i++)
                        {
                            if (this.gc.playerAgentList[i] != this.gc.playerAgent)
                            {
                                // Each remote player's level-finished and fakeDead flags are reset
                                // and suicided is set on the server copy, so the server does not
                                // treat them as having left the level.
                                this.gc.playerAgentList[i].objectMult.CallRpcSuicide(this.gc.menuGUI.demoOver);
                                this.gc.playerAgentList[i].finishedLevel = false;
                                this.gc.playerAgentList[i].finishedLevelImmediate = false;
                                this.gc.playerAgentList[i].finishedLevelImmediateMult = false;
                                this.gc.playerAgentList[i].fakeDead = false;
                                this.gc.playerAgentList[i].suicided = true;
                            }
                        }
                        this.SuicideMult();
                        return;
                    }
                }
                // If the host is teleporting, the suicide is retried after the teleport. If the
                // host is dead but not teleporting, or has already suicided, nothing more happens.
                if (!this.gc.playerAgent.suiciding && this.gc.playerAgent.teleporting)
                {
                    this.gc.playerAgent.StartCoroutine(this.gc.playerAgent.SuicideWhenPossible());
                    return;
                }
            }
        }
        else
        {
            if (((!this.gc.playerAgent.dead && !this.gc.playerAgent.teleporting) || this.gc.playerAgent.finishedLevelImmediate) && !this.gc.playerAgent.suicided)
            {
                this.gc.playerAgent.finishedLevel = false;
                this.gc.playerAgent.finishedLevelImmediate = false;
                this.gc.playerAgent.fakeDead = false;
                // The game-wide finishedLevel flag is cleared too, so the death is not counted as
                // finishing the level.
                this.gc.finishedLevel = false;
                this.gc.playerAgent.suicided = true;
                // Invincibility is removed first; otherwise the health loss below could be
                // blocked.
                this.gc.playerAgent.statusEffects.RemoveStatusEffect("Invincible", false);
                if (!this.gc.playerAgent.ghost)
                {
                    if (this.gc.levelFeelingsScript.giantBombsExploded)
                    {
                        this.gc.playerAgent.deathMethod = "GiantBomb";
                        this.gc.playerAgent.deathKiller = "Self";
                    }
                    else
                    {
                        this.gc.playerAgent.deathMethod = "Suicide";
                        this.gc.playerAgent.deathKiller = "Self";
                    }
                }
                // The 200 health loss is what kills the player; death method and killer were set
                // just before, so the death is recorded as self-caused. A ghost keeps its earlier
                // death fields.
                this.gc.playerAgent.statusEffects.ChangeHealth(-200f);
                this.gc.ScreenShake(0.5f, 40f, this.gc.playerAgent.tr.position, null);
                this.gc.spawnerMain.SpawnNoise(this.tr.position, 3f, null, null, this);
            }
            else if (!this.gc.playerAgent.suiciding)
            {
                this.gc.playerAgent.StartCoroutine(this.gc.playerAgent.SuicideWhenPossible());
            }
            if (this.gc.coopMode || this.gc.fourPlayerMode)
            {
                for (int j = 0; j < this.gc.playerAgentList.Count; j++)
                {
                    Agent agent = this.gc.playerAgentList[j];
                    Debug.Log(string.Concat(new string[]
                    {
                        "Suicide Coop: ",
                        agent.ToString(),
                        " - ",
                        agent.dead.ToString(),
                        " - ",
                        agent.finishedLevelImmediate.ToString(),
                        " - ",
                        agent.suicided.ToString(),
                        " - ",
                        agent.isPlayer.ToString()
                    }));
                    if ((!agent.dead && !agent.teleporting) || agent.finishedLevelImmediate)
                    {
                        if (!agent.suicided)
                        {
                            agent.finishedLevel = false;
                            agent.finishedLevelImmediate = false;
                            agent.fakeDead = false;
                            this.gc.finishedLevel = false;
                            agent.suicided = true;
                            // Player 1 was handled above, so here only its flags are touched; the
                            // killing and the waiting below run only for players 2 and up.
                            if (agent.isPlayer <= 1)
                            {
                                continue;
                            }
                            agent.statusEffects.RemoveStatusEffect("Invincible", false);
                            if (!agent.ghost)
                            {
                                if (this.gc.levelFeelingsScript.giantBombsExploded)
                                {
                                    agent.deathMethod = "GiantBomb";
                                    agent.deathKiller = "Self";
                                }
                                else
                                {
                                    agent.deathMethod = "Suicide";
                                    agent.deathKiller = "Self";
                                }
                            }
                            agent.statusEffects.ChangeHealth(-200f);
                            this.gc.ScreenShake(0.5f, 40f, agent.tr.position, null);
                            this.gc.spawnerMain.SpawnNoise(agent.tr.position, 3f, null, null, agent);
                            continue;
                        }
                    }
                    // Reached when a player cannot die yet or has already suicided. A wait is
                    // started only if none is running, so repeated calls do not stack coroutines.
                    if (!agent.suiciding && agent.isPlayer > 1)
                    {
                        agent.StartCoroutine(agent.SuicideWhenPossible());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Kills the local player in a networked game; it runs on the server and is also what clients
    /// call when told to suicide. It follows the same steps as local suicide, and also clears
    /// resurrect and the networked level-finish flag so the player stays dead. The server then
    /// reports that all players are dead, and a fail-safe makes sure the death screen appears.
    /// </summary>
    public void SuicideMult()
    {
        Debug.Log("SuicideMult " + this.gc.playerAgent.suicided.ToString() + " - " + this.gc.playerAgent.suiciding.ToString());
        if (!this.gc.playerAgent.suicided)
        {
            this.gc.playerAgent.finishedLevel = false;
            this.gc.playerAgent.finishedLevelImmediate = false;
            this.gc.playerAgent.finishedLevelImmediateMult = false;
            this.gc.playerAgent.fakeDead = false;
            this.gc.finishedLevel = false;
            this.gc.playerAgent.suicided = true;
            this.gc.playerAgent.statusEffects.RemoveStatusEffect("Invincible", false);
            this.gc.playerAgent.resurrect = false;
            if (!this.gc.playerAgent.ghost)
            {
                if (this.gc.levelFeelingsScript.giantBombsExploded)
                {
                    this.gc.playerAgent.deathMethod = "GiantBomb";
                    this.gc.playerAgent.deathKiller = "Self";
                }
                else
                {
                    this.gc.playerAgent.deathMethod = "Suicide";
                    this.gc.playerAgent.deathKiller = "Self";
                }
            }
            this.gc.playerAgent.statusEffects.ChangeHealth(-200f);
            this.gc.ScreenShake(0.5f, 40f, this.gc.playerAgent.tr.position, null);
            this.gc.spawnerMain.SpawnNoise(this.tr.position, 3f, null, null, this);
            if (this.gc.serverPlayer)
            {
                this.objectMult.AllDead(true);
            }
            base.StartCoroutine(this.QuestNotificationFailSafe());
            return;
        }
        // When the player has already suicided, a wait is queued only if none is running; with
        // suiciding already set nothing happens.
        if (!this.gc.playerAgent.suiciding)
        {
            this.gc.playerAgent.StartCoroutine(this.gc.playerAgent.SuicideWhenPossible());
        }
    }

    /// <summary>
    /// If, 3 s after the suicide, the quest notification still does not report game over, its death
    /// sequence is started directly, so the game cannot stay stuck without an end screen.
    /// </summary>
    private IEnumerator QuestNotificationFailSafe()
    {
        yield return new WaitForSeconds(3f);
        if (!this.mainGUI.questNotification.gameIsOver)
        {
            base.StartCoroutine(this.gc.mainGUI.questNotification.Dead());
        }
        yield break;
    }

    /// <summary>
    /// suiciding is set at once and is not cleared here, which is what stops callers from starting
    /// a second wait. The loop checks once per frame until the agent is neither dead nor a ghost,
    /// then calls Suicide again unless the game has ended meanwhile.
    /// </summary>
    private IEnumerator SuicideWhenPossible()
    {
        this.suiciding = true;
        while (this.dead || this.ghost)
        {
            yield return null;
        }
        if (!this.gc.mainGUI.questNotification.gameIsOver)
        {
            this.Suicide();
        }
        yield break;
    }

    /// <summary>
    /// Turns an agent's AI on or off and keeps the gc lists that drive AI updates in step. Each
    /// branch runs only when the state actually changes, which stops an agent from being added
    /// twice to the lists that are not checked for duplicates. Turning on needs a live game object.
    /// </summary>
    public void SetBrainActive(bool isActive)
    {
        if (isActive)
        {
            if (!this.brain.active && this.go != null)
            {
                this.brain.active = true;
                this.gc.activeBrainAgentListIDs.Add(this.agentID);
                this.gc.activeBrainAgentList.Add(this);
                if (!this.gc.agentFixedUpdateList.Contains(this))
                {
                    this.gc.agentFixedUpdateList.Add(this);
                }
                this.gc.lastSawAgentList.Add(this);
                return;
            }
        }
        else if (this.brain.active)
        {
            this.brain.active = false;
            this.gc.activeBrainAgentListIDs.Remove(this.agentID);
            this.gc.activeBrainAgentList.Remove(this);
            // A dead agent stays in the fixed-update list after its brain stops, unless it has
            // been dead five seconds or is a war-zone agent.
            if (!this.dead || this.deadFiveSeconds || this.warZoneAgent)
            {
                this.gc.agentFixedUpdateList.Remove(this);
            }
            // The agent leaves lastSawAgentList only when it is alive, teleporting or has fallen
            // in a hole, and is not frozen. So an ordinary corpse or a frozen agent stays
            // remembered by the game.
            if ((!this.dead || this.teleporting || this.FellInHole()) && !this.frozen)
            {
                this.gc.lastSawAgentList.Remove(this);
            }
            List<Relationship> relList = this.relationships.RelList;
            // Line of sight is cleared on every relationship so an inactive agent does not keep
            // stale sight of anyone.
            for (int i = 0; i < relList.Count; i++)
            {
                relList[i].hasLOS = false;
                relList[i].hasLOS360 = false;
            }
        }
    }

    /// <summary>
    /// Records that this agent has informed on myAgent. The entry is removed 30 s later, or once
    /// any lockdown running at that time has ended.
    /// </summary>
    public void TattleOnAgent(Agent myAgent)
    {
        base.StartCoroutine(this.TattleOnAgent2(myAgent));
    }

    private IEnumerator TattleOnAgent2(Agent myAgent)
    {
        this.tattledOnAgents.Add(myAgent);
        yield return new WaitForSeconds(30f);
        while (this.gc.lockdown)
        {
            yield return null;
        }
        this.tattledOnAgents.Remove(myAgent);
        yield break;
    }

    /// <summary>
    /// Setting an opponent marks both agents as recently in combat and stores the opponent's
    /// agentID, which is -1 when there is none.
    /// </summary>
    public void SetOpponent(Agent myOpponent)
    {
        if (myOpponent == null)
        {
            this.hasOpponent = false;
            this.opponentID = -1;
        }
        else
        {
            this.hasOpponent = true;
            this.SetInCombatRecently();
            myOpponent.SetInCombatRecently();
            this.opponentID = myOpponent.agentID;
        }
        this.opponent = myOpponent;
    }

    public void SetPreviousOpponent(Agent myPreviousOpponent)
    {
        if (myPreviousOpponent == null)
        {
            this.hasPreviousOpponent = false;
        }
        else
        {
            this.hasPreviousOpponent = true;
        }
        this.previousOpponent = myPreviousOpponent;
    }

    /// <summary>
    /// A non-null employer is accepted only if the relationship rules let this agent join their
    /// party. Otherwise the call does nothing and any current employer stays. Passing null always
    /// clears the employer.
    /// </summary>
    public void SetEmployer(Agent myEmployer)
    {
        if (myEmployer == null)
        {
            this.hasEmployer = false;
            this.employer = null;
        }
        else if (this.relationships.CanJoinParty(myEmployer))
        {
            this.hasEmployer = true;
            this.employer = myEmployer;
        }
    }

    /// <summary>
    /// Clears the employer one frame later rather than at once, so code still running this frame
    /// still sees the old employer.
    /// </summary>
    public void SetEmployerNullLate()
    {
        base.StartCoroutine(this.SetEmployerNullLate2());
    }

    private IEnumerator SetEmployerNullLate2()
    {
        yield return null;
        this.SetEmployer(null);
        yield break;
    }

    public void SetPreviousEmployer(Agent myPreviousEmployer)
    {
        if (myPreviousEmployer == null)
        {
            this.hasPreviousEmployer = false;
        }
        else
        {
            this.hasPreviousEmployer = true;
        }
        this.previousEmployer = myPreviousEmployer;
    }

    public void SetFormerEmployer(Agent myFormerEmployer)
    {
        if (myFormerEmployer == null)
        {
            this.hasFormerEmployer = false;
        }
        else
        {
            this.hasFormerEmployer = true;
        }
        this.formerEmployer = myFormerEmployer;
    }

    /// <summary>
    /// justHitByAgent is never left null: null is replaced by gc.dummyAgent. Both null and the
    /// dummy leave hasJustHitByAgent false, so the flag, not the reference, shows whether a real
    /// attacker exists.
    /// </summary>
    public void SetJustHitByAgent(Agent myJustHitByAgent)
    {
        if (myJustHitByAgent == null)
        {
            this.hasJustHitByAgent = false;
            myJustHitByAgent = this.gc.dummyAgent;
        }
        else if (myJustHitByAgent == this.gc.dummyAgent)
        {
            this.hasJustHitByAgent = false;
        }
        else
        {
            this.hasJustHitByAgent = true;
        }
        this.justHitByAgent = myJustHitByAgent;
    }

    public void SetArrestingAgent(Agent myArrestingAgent)
    {
        if (myArrestingAgent == null)
        {
            this.hasArrestingAgent = false;
        }
        else
        {
            this.hasArrestingAgent = true;
        }
        this.arrestingAgent = myArrestingAgent;
    }

    public void SetBitingAgent(Agent myBitingAgent)
    {
        if (myBitingAgent == null)
        {
            this.hasBitingAgent = false;
        }
        else
        {
            this.hasBitingAgent = true;
        }
        this.bitingAgent = myBitingAgent;
    }

    /// <summary>
    /// The melee container's animator runs only while the agent is being arrested and is switched
    /// off again when the arrester is cleared.
    /// </summary>
    public void SetGettingArrestedByAgent(Agent myGettingArrestedByAgent)
    {
        if (myGettingArrestedByAgent == null)
        {
            this.hasGettingArrestedByAgent = false;
            this.melee.meleeContainerAnim.enabled = false;
        }
        else
        {
            this.hasGettingArrestedByAgent = true;
            this.melee.meleeContainerAnim.enabled = true;
        }
        this.gettingArrestedByAgent = myGettingArrestedByAgent;
    }

    /// <summary>
    /// The reference itself is kept on objectMult, not on the agent, while the has-flag stays here.
    /// </summary>
    public void SetGettingBitByAgent(Agent myGettingBitByAgent)
    {
        if (myGettingBitByAgent == null)
        {
            this.hasGettingBitByAgent = false;
        }
        else
        {
            this.hasGettingBitByAgent = true;
        }
        this.objectMult.gettingBitByAgent = myGettingBitByAgent;
    }

    public void SetStealingFromAgent(Agent myStealingFromAgent)
    {
        if (myStealingFromAgent == null)
        {
            this.hasStealingFromAgent = false;
        }
        else
        {
            this.hasStealingFromAgent = true;
        }
        this.stealingFromAgent = myStealingFromAgent;
    }

    public void SetBitingTarget(Agent myBitingTarget)
    {
        if (myBitingTarget == null)
        {
            this.hasBitingTarget = false;
        }
        else
        {
            this.hasBitingTarget = true;
        }
        this.bitingTarget = myBitingTarget;
    }

    public void SetCannibalizingTarget(Agent myCannibalizingTarget)
    {
        if (myCannibalizingTarget == null)
        {
            this.hasCannibalizingTarget = false;
        }
        else
        {
            this.hasCannibalizingTarget = true;
        }
        this.cannibalizingTarget = myCannibalizingTarget;
    }

    public void SetGoGettingTarget(Item myGoGettingTarget)
    {
        if (myGoGettingTarget == null)
        {
            this.hasGoGettingTarget = false;
        }
        else
        {
            this.hasGoGettingTarget = true;
        }
        this.goGettingTarget = myGoGettingTarget;
    }

    /// <summary>
    /// followingNum mirrors the followed agent's agentID and falls back to 0 when no one is
    /// followed, unlike opponentID, which uses -1.
    /// </summary>
    public void SetFollowing(Agent myFollowing)
    {
        if (myFollowing == null)
        {
            this.hasFollowing = false;
            this.followingNum = 0;
        }
        else
        {
            this.hasFollowing = true;
            this.followingNum = myFollowing.agentID;
        }
        this.following = myFollowing;
    }

    /// <summary>
    /// Turns temporary running on or off. A timer is started only when switching on from off with a
    /// non-zero runTime. Turning it off does not cancel that timer. For example, SetTempRun(true,
    /// 2f), then SetTempRun(false), then SetTempRun(true) still ends the run 2 s after the first
    /// call. Turning on with runTime 0 lasts until turned off by hand.
    /// </summary>
    public void SetTempRun(bool isOn, float runTime = 0f)
    {
        if ((runTime != 0f && !this.tempRun) && isOn)
        {
            base.StartCoroutine(this.SetTempRun2(runTime));
        }
        this.tempRun = isOn;
    }

    private IEnumerator SetTempRun2(float runTime)
    {
        yield return new WaitForSeconds(runTime);
        this.tempRun = false;
        yield break;
    }

    /// <summary>
    /// Reports, and stores in onCamera, whether any player's camera can see this agent. Player
    /// agents always count as seen. An agent with objectAgent set and isPlayer 0 is always reported
    /// off camera. An inactive, ordinary NPC is reported off camera without a viewport check.
    /// Otherwise the agent's position is tested against each active player's camera in turn.
    /// </summary>
    public bool AgentOnCamera()
    {
        if (this.isPlayer != 0)
        {
            this.onCamera = true;
            return true;
        }
        if (this.gc.serverPlayer)
        {
            // The server reads the dead and mind-control state from oma; other machines read dead
            // directly. The level must be fully loaded, and not just started, before this early
            // exit applies.
            if (((!this.brain.active && !this.oma._dead) && !this.frozen) && !this.wasPossessed2 && this.gc.serverPlayer && this.gc.loadCompleteReally && !this.gc.loadLevel.recentlyStartedLevel && !this.oma.mindControlled || this.objectAgent)
            {
                this.onCamera = false;
                return false;
            }
        }
        else if (((!this.brain.active && !this.dead) && !this.frozen) && !this.wasPossessed2 && this.gc.serverPlayer && this.gc.loadCompleteReally && !this.gc.loadLevel.recentlyStartedLevel || this.objectAgent)
        {
            this.onCamera = false;
            return false;
        }
        Vector2 vector = this.tr.position;
        Vector2 vector2 = this.gc.playerAgent.agentCamera.originalCamera.WorldToViewportPoint(vector);
        // The viewport test allows a 10% border beyond each screen edge, so an agent just off
        // screen still counts. For example, viewport x = 1.05 and y = 0.5 passes, while x = 1.15
        // fails.
        if (vector2.x > -0.1f && vector2.x < 1.1f && vector2.y > -0.1f && vector2.y < 1.1f)
        {
            this.onCamera = true;
            return true;
        }
        if (this.gc.coopMode || this.gc.fourPlayerMode)
        {
            vector2 = this.gc.playerAgent2.agentCamera.originalCamera.WorldToViewportPoint(vector);
            if (vector2.x > -0.1f && vector2.x < 1.1f && vector2.y > -0.1f && vector2.y < 1.1f)
            {
                this.onCamera = true;
                return true;
            }
            if (this.gc.fourPlayerMode)
            {
                vector2 = this.gc.playerAgent3.agentCamera.originalCamera.WorldToViewportPoint(vector);
                if (vector2.x > -0.1f && vector2.x < 1.1f && vector2.y > -0.1f && vector2.y < 1.1f)
                {
                    this.onCamera = true;
                    return true;
                }
                // In four-player mode, player 4's camera is skipped in a three-player session.
                if (!this.gc.sessionDataBig.threePlayer)
                {
                    vector2 = this.gc.playerAgent4.agentCamera.originalCamera.WorldToViewportPoint(vector);
                    if (vector2.x > -0.1f && vector2.x < 1.1f && vector2.y > -0.1f && vector2.y < 1.1f)
                    {
                        this.onCamera = true;
                        return true;
                    }
                }
            }
        }
        this.onCamera = false;
        return false;
    }
}
