/*
 * Plays music from a decorative speaker. Once its chunk or the level has loaded, it shows floating
 * music notes, except in the MayorHouse chunk. Damage takes the notes away, and a hit at or above
 * the threshold destroys it. When a speaker is destroyed, the server checks whether any speaker is
 * left in that starting chunk. If none is, dancers and musicians from that chunk go back to
 * wandering.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Speaker : ObjectReal
{
	public void SetVars()
	{
		shiftTowardWalls = true;
		interactable = false;
		pickUppable = true;
		damageThreshold = 15;
		customShadow = true;
		fourDirection = true;
		electronic = true;
		canChargeRobot = true;
		canExplosiveStimulate = true;
		faceAwayFromWalls = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		// Stops a pending StartSpeakerPlayLate, so a recycled speaker does not show notes for its
		// old placement.
		StopAllCoroutines();
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	protected override void Start()
	{
		base.Start();
		StartCoroutine(StartSpeakerPlayLate());
	}

	private IEnumerator StartSpeakerPlayLate()
	{
		if (gc.streamingWorld)
		{
			while (!gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal))
            {
				yield return null;
			}
		}
		else
        {
			while (!gc.loadComplete)
            {
				yield return null;
			}
        }
		if (startingChunkRealDescription != "MayorHouse")
		{
			SpeakerPlay();
		}
	}

	public void SpeakerPlay()
	{
		gc.spawnerMain.SpawnStateIndicator(this, "MusicNotes");
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		// Runs once: later calls find functional already false and leave the notes alone.
		if (functional)
		{
			functional = false;
			TurnOffMusicNotes();
		}
	}

	public void TurnOffMusicNotes()
	{
		if (stateIndicator != null)
		{
			stateIndicator.StateIndicatorOff();
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (!destroying && !destroying)
		{
			base.DestroyMe(damagerObject);
			// Destroying a speaker may end the music for its whole chunk.
			CheckMusicOff();
		}
	}

	public void CheckMusicOff()
	{
		if (!gc.serverPlayer)
		{
			return;
		}
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			// Any speaker in the same starting chunk that is neither destroyed nor destroying
			// keeps the music going and ends the check.
			if (objectReal.startingChunk == startingChunk && !objectReal.destroyed && !objectReal.destroying && objectReal.objectRealRealName == "Speaker")
			{
				return;
			}
		}
		List<Agent> agentList = gc.agentList;
		foreach (Agent a in agentList)
		{
			// Agents whose default goal is Dance, or whose name is Musician, in that chunk are
			// switched to WanderFar.
			if (a.defaultGoalCode == goalType.Dance || a.agentName == "Musician")
			{
				if (a.startingChunk == startingChunk)
				{
					a.SetDefaultGoal("WanderFar");
				}
			}
		}
	}
}
