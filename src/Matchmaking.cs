/*
 * Holds legacy Unity matchmaking state. Awake caches the game controller and sets
 * usingNATTraversal true. Start adds a NetworkMatch component only if that flag was set false
 * between Awake and Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.Networking;

public class Matchmaking : MonoBehaviour
{
	#region Properties
	private GameController gc;
	public bool matchCreated;
	public NetworkMatch networkMatch;
	public MatchInfo currentCreatedMatchInfo;
	public bool usingNATTraversal;
	private List<MatchInfoSnapshot> matchList = new List<MatchInfoSnapshot>();
	#endregion

	private void Awake()
	{
		gc = GameController.gameController;

		currentCreatedMatchInfo = null;

		usingNATTraversal = true;
	}
	private void Start()
	{
		if (usingNATTraversal == false)
		{
			networkMatch = gameObject.AddComponent<NetworkMatch>();
		}
	}
	public void StartNewLevel()
	{
		// Re-fetches the controller reference for the new level.
		gc = GameController.gameController;
	}
	private void Update()
	{
	}
}
