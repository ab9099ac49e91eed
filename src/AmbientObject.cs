/*
 * Gives an invisible, non-interactive object an ambient sound whose name is stored in
 * ora.objectString1. The server starts the audio in Start. A client waits until the string is
 * filled before copying it into ambientAudio and starting the audio.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class AmbientObject : ObjectReal
{

	public string ambientAudioForObject
	{
		get
		{
			return ora.objectString1;
		}
		set
		{
			ora.NetworkobjectString1 = value;
		}
	}

	public void SetVars()
	{
		notRealObject = true;
		interactable = false;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noInterest = true;
		noShadow = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		// Cleared so a recycled object does not keep the previous sound name.
		if (ambientAudioForObject != "")
		{
			ambientAudioForObject = "";
		}
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	protected override void Start()
	{
		base.Start();
		ambientAudio = ambientAudioForObject;
		if (!gc.serverPlayer)
		{
			StartCoroutine(WaitForAmbientAudio());
		}
		else
		{
			StartCoroutine(WaitToStartAmbientAudio());
		}
	}

	IEnumerator WaitForAmbientAudio()
	{
		// Both an empty and a null string count as not yet received, so the client keeps waiting
		// frame by frame.
		while (ambientAudioForObject == "" || ambientAudioForObject == null)
		{
			yield return null;
		}
		ambientAudio = ambientAudioForObject;
		StartCoroutine(WaitToStartAmbientAudio());
	}
}
