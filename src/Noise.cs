/*
 * Models one sound in the world that agents can hear and react to, written to be reset and reused.
 * DoEnable, reached directly or through FakeSetActive, clears every field and registers the noise
 * with the GameController. Once type, volume and source are set, SetupNoise turns volume into a
 * hearing distance. On the server it also spreads the noise through nearby windows, wakes the
 * nearest agent for door and window helpers, and starts OwnCheck, which settles attached
 * NoiseCrime records once a victim sees the criminal. UpdateNoise ages the noise and destroys it
 * when no victim is still reacting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One pending crime tied to a noise. OwnCheck acts on it only when hasCriminal is true and also
/// tests criminal2 when hasCriminal2 is true. Strikes of 0 mean hate is set; above 0 mean strikes
/// are applied.
/// </summary>
[System.Serializable]
public class NoiseCrime
{
	public Agent criminal;
	public Agent criminal2;
	public Agent victim;
	public PlayfieldObject playfieldObject;
	public int strikes = 0;
	public bool hasCriminal;
	public bool hasCriminal2;
}

public class Noise : PlayfieldObject
{
	public int noiseID;
	public float standardInitialPause = 0;
	public float initialPause;
	public float timeTotal = 0;
	public float timeLeft = 0;
	public float volume = 0;
	public int state = 0;
	public float noiseDistance;
	public string type;
	public string type2;
	public List <NoiseCrime> noiseCrimes = new List<NoiseCrime>();
	public bool distraction = false;
	public Window closestWindow;
	public int numAgentsHeard;
	public int numPathsMade;
	public List <Agent> agentsHeard = new List<Agent>();
	public Movement movement;
	public PlayfieldObject playfieldObject;
	public Agent searchAgentSource;
	public Vector3 playfieldObjectPos;
	public bool dontAttract = false;
	public Agent targetAgent;
	public bool bulletMadeNoise;
	public Agent doorHelperAgent;
	public Agent windowHelperAgent;
	List <WindowHelper> windowHelpers = new List <WindowHelper> ();
	public Agent agent;
	public ObjectReal objectReal;
	public Item item;
	public Noise outsideWindowNoise;
	public Vector3 outsideWindowNoisePos;
	public bool stopInvoke = false;
	public TileData curTileData;

	/// <summary>
	/// Makes RealAwake run only once, even when it is called before or apart from Unity's Awake.
	/// </summary>
	private bool awoken;

	public Pathfinding.Seeker seeker;
	public Pathfinding.Path path;

	protected override void Awake ()
	{
		isNoise = true;
		if (awoken == false) {
			RealAwake ();
		}
	}

	public void RealAwake ()
	{
		if (awoken == true) {
			return;
		}

		base.Awake ();
		awoken = true;
	
		seeker = GetComponent <Pathfinding.Seeker> ();
		movement = GetComponent <Movement> ();
		standardInitialPause = 0.2f;
		playfieldObjectNoise = this;

		TempAwake ();
	}

	bool doTempAwake = false;
	/// <summary>
	/// While loading isn't complete, go is switched on for one frame by TempAwake2, and doTempAwake
	/// makes DoEnable return early during that frame.
	/// </summary>
	public void TempAwake ()
	{
		if (gc.loadComplete == false) {
			doTempAwake = true;
			go.SetActive (true);
			StartCoroutine (TempAwake2 ());
		}
	}

	IEnumerator TempAwake2 ()
	{
		yield return null; // This should make it wait a frame.
		go.SetActive (false);
		doTempAwake = false;
	}

	public void DoEnable ()
	{
		if (doTempAwake == true) {
			return;
		}

		gc = GameController.gameController;

		// With pooling active this registration is skipped here; FakeSetActive registers with its
		// own fresh ID before calling DoEnable.
		if (gc.activePooling == false) {
			// Post-increment: the noise takes the current count as its ID and the counter moves
			// on, so each call takes a new key for noiseDic.
			noiseID = gc.noiseCount++;
			gc.noiseDic.Add (noiseID, this);
			gc.noiseList.Add (this);
		}
		// Clears every per-use field so a reused noise carries nothing from its last use; 1.1 s is
		// the default lifetime that UpdateNoise counts down.
		timeTotal = 0;
		timeLeft = 1.1f;
		initialPause = standardInitialPause;
		volume = 1;
		type = "";
		type2 = "";
		distraction = false;
		state = 0;
		closestWindow = null;
		playfieldObject = null;
		searchAgentSource = null;
		playfieldObjectPos = Vector3.zero;
		dontAttract = false;
		targetAgent = null;
		bulletMadeNoise = false;
		doorHelperAgent = null;
		windowHelperAgent = null;
		agent = null;
		objectReal = null;
		item = null;
		outsideWindowNoise = null;
		outsideWindowNoisePos = Vector3.zero;
		stopInvoke = false;

		if (gc.showDebugInfo) {
			GetComponent <MeshRenderer> ().enabled = true;
			GetComponent <tk2dSprite> ().enabled = true;
		}

		path = null;

		numAgentsHeard = 0;
		numPathsMade = 0;
		noiseCrimes.Clear ();
		agentsHeard.Clear ();
	}

	void OnDisable ()
	{
	}

	public override void FakeSetActive ()
	{
		base.FakeSetActive ();

		noiseID = gc.noiseCount++;
		gc.noiseDic.Add (noiseID, this);
		gc.noiseList.Add (this);
	
		DoEnable ();
	}

	public override void FakeSetInactive ()
	{
		base.FakeSetInactive ();
		OnDisable ();
	}

	void Start ()
	{
		tr = transform;
	}

	/// <summary>
	/// Counts every finished path, successful or not, so the count can reach numAgentsHeard even
	/// when some paths fail; at that point state goes back to 0.
	/// </summary>
	public void OnPathComplete (Pathfinding.Path p)
	{
		if (!p.error) {
			path = p;
			Debug.Log ("FOUND PATH");
			numPathsMade++;
		} else {
			Debug.Log("NO PATH");
			numPathsMade++;
		}

		if (numPathsMade == numAgentsHeard) {
			state = 0;
		}
	}

	public void SetupNoise ()
	{
		curTileData = gc.tileInfo.GetTileData ((Vector3)curPosition);

		// Exact float matches only, and a volume not in this list keeps the previous
		// noiseDistance. Example: volume 1 gives 7.4 and volume 4 gives 24.
		if (volume == 0) {
			noiseDistance = 1.28f;
		}
		else if (volume == 0.2f) {
			noiseDistance = 1.92f;
		} 
		else if (volume == 0.5f) {
			noiseDistance = 1.92f;
		}
		else if (volume == 0.7f) {
			noiseDistance = 1.92f;
		}
		else if (volume == 0.8f) {
			noiseDistance = 4.7f;
		} 
		else if (volume == 1f) {
			noiseDistance = 7.4f;
		} 
		else if (volume == 2f) {
			noiseDistance = 10.8f;
		}
		else if (volume == 3f) {
			noiseDistance = 10.8f;
		} 
		else if (volume == 4f) {
			noiseDistance = 24;
		}
			
		// Clients stop here; window spreading, helper agents and OwnCheck are server only.
		if (gc.serverPlayer == false) {
			return;
		}

		if (type != "WindowHelper" && type != "DoorHelper") {
			bool checkForWindowNow = true;
			if (playfieldObject != null && playfieldObject.objectName == "Door") {
				checkForWindowNow = false;
			}

			if (checkForWindowNow) {
				float distanceBetween = 100000;
				closestWindow = null;
				windowHelpers.Clear ();
				List <Window> windowList = gc.windowList;
				for (int i = 0; i < windowList.Count; i++) {
					Window window = windowList [i];
					if (window.activeObject) {
						float distanceToNoise = Vector2.Distance (tr.position, window.tr.position);
						// A window counts when it is active, lies within noiseDistance, has a
						// helper whose go isn't null, and is nearer the noise than that helper is.
						// Example: 2 units to the window and 3 to the helper qualifies. The
						// nearest qualifying window becomes closestWindow.
						if (distanceToNoise <= noiseDistance && window.windowHelper.go != null) {
							float distanceToWindowHelper = Vector2.Distance (tr.position, window.windowHelper.tr.position);

							if (distanceToNoise < distanceToWindowHelper) {
								windowHelpers.Add (window.windowHelper);

								if (distanceBetween > distanceToNoise) {
									distanceBetween = distanceToNoise;
									closestWindow = window;
								}
							}
						}
					}
				}

				// Don't spawn window helper if its a joke. It could be a fall noise.
				if (type != "Joke") {
					// Each spawned WindowHelper noise links back to this noise and its position;
					// only the one at the closest window also gets closestWindow.
					if (closestWindow != null && closestWindow.prisonObject == 0 && gc.serverPlayer) {
						// Spawn WindowHelper
						Noise noise4 = gc.spawnerMain.SpawnNoise (closestWindow.windowHelper.tr.position, volume, (PlayfieldObject)closestWindow.windowHelper, "WindowHelper");

						noise4.outsideWindowNoise = this;
						noise4.outsideWindowNoisePos = tr.position;
						noise4.closestWindow = closestWindow;
					}

					// The closest window is skipped because it was handled above, and windows with
					// a nonzero prisonObject get no helper noise.
					for (int i = 0; i < windowHelpers.Count; i++) {
						WindowHelper windowHelper = windowHelpers [i];
						if (windowHelper.window != closestWindow && windowHelper.window.prisonObject == 0 && gc.serverPlayer) {
							// Spawn WindowHelper
							Noise noise4 = gc.spawnerMain.SpawnNoise (windowHelper.tr.position, volume, (PlayfieldObject)windowHelper, "WindowHelper");

							noise4.outsideWindowNoise = this;
							noise4.outsideWindowNoisePos = tr.position;
						}
					}
				}
			}
		}

		if (type == "DoorHelper") { // This code finds the closest agent to the door and sets its slow ai wait to 0 so it knows door was opened
			float distanceBetween = 100000;
			// Casts playfieldObject, so a DoorHelper noise needs a DoorHelper as its source or the
			// cast throws.
			Door door = ((DoorHelper)playfieldObject).door;

			List <Agent> activeBrainAgentList = gc.activeBrainAgentList;
			for (int i = 0; i < activeBrainAgentList.Count; i++) {
				Agent agentt = activeBrainAgentList [i];
				bool okToGo2 = true;
				// A mayor is passed over whenever any active agent is guardingMayor.
				if (agentt.isMayor) {
					for (int ii = 0; ii < activeBrainAgentList.Count; ii++) {
						if (activeBrainAgentList [ii].guardingMayor) {
							okToGo2 = false;
							break;
						}
					}
				}
				if (agentt.startingChunk == door.startingChunk && door.owner == agentt.ownerID && 
					agentt.dead == false && agentt.prisoner == 0 && agentt.curTileData.floorMaterial != floorMaterialType.None && okToGo2) {
					float newDistance = Vector2.Distance (agentt.tr.position, door.tr.position);
					// A quest giver or quest ender wins at once and ends the search. Otherwise the
					// nearest eligible agent wins, but never while the level feeling is
					// "Lockdown".
					if (agentt.questGiverQuest != null || agentt.questEnderQuest != null) {
						doorHelperAgent = agentt;
						break;
					} else if (newDistance < distanceBetween && gc.levelFeeling != "Lockdown") {
						doorHelperAgent = agentt;
						distanceBetween = newDistance;
					}
				}
			}
			if (doorHelperAgent != null) {
				doorHelperAgent.brainUpdate.slowAIWait = 0;
			}
		}

		if (type == "WindowHelper") {
			float distanceBetween = 100000;
			WindowHelper windowHelper = (WindowHelper)playfieldObject;
			Window window = windowHelper.window;

			bool hasWindowHelper = false;
			Agent closestAgent = null;
			List <Agent> activeBrainAgentList = gc.activeBrainAgentList;

			for (int i = 0; i < activeBrainAgentList.Count; i++) {
				closestAgent = activeBrainAgentList [i];
				// Candidates share the window's chunk, owner and prisoner value, are alive, stand
				// on a floor, and are nearer the helper than the window. A sleeping agent counts
				// only at volume 3 or more, or when type2 isn't "RapOnWindow".
				if (closestAgent.startingChunk == window.startingChunk && window.owner == closestAgent.ownerID && 
					window.prisonObject == closestAgent.prisoner && 
					(closestAgent.sleeping == false || volume >= 3 || type2 != "RapOnWindow") && 
					closestAgent.dead == false && closestAgent.curTileData.floorMaterial != floorMaterialType.None) {
					float newDistance = Vector2.Distance (closestAgent.tr.position, window.tr.position);
					float distToWindowHelper = Vector2.Distance (closestAgent.tr.position, windowHelper.tr.position);
					// Agents already marked hasWindow are skipped; among the rest, the one nearest
					// the window wins.
					if (newDistance < distanceBetween && distToWindowHelper < newDistance && closestAgent.hasWindow == false) {
						hasWindowHelper = true;
						windowHelperAgent = closestAgent;
						distanceBetween = newDistance;
					}
				}
			}

			if (hasWindowHelper) {
				windowHelperAgent.hasWindow = true;
				// The 0.5-second reset runs on gc, so it still completes if this noise is
				// deactivated first.
				gc.StartCoroutine (HasWindowFalse (windowHelperAgent));
				windowHelperAgent.brainUpdate.slowAIWait = 0;
			}
		}

		if (gameObject.activeSelf) {
			StartCoroutine (OwnCheck ());
		}
	}

	IEnumerator HasWindowFalse (Agent myAgent)
	{
		yield return new WaitForSeconds (0.5f);
		myAgent.hasWindow = false;
	}

	/// <summary>
	/// Every 0.1 s, settles and removes the first crime whose victim has line of sight and vision
	/// bounds on a visible criminal. The scan then restarts on the next tick because the list
	/// changed. The loop ends once the list is empty or stopInvoke is set, for example by
	/// DestroyMe.
	/// </summary>
	public IEnumerator OwnCheck () // Check if you have LOS to any agent that has a noise crime waiting to be checked. This clears some things up.
	{
		while (stopInvoke == false) {
			for (int i = 0; i < noiseCrimes.Count; i++) {
				NoiseCrime noiseCrime = noiseCrimes [i];
				if (noiseCrime.hasCriminal) {
					if (noiseCrime.hasCriminal2) {
						if ((noiseCrime.victim.relationships.GetRelationship (noiseCrime.criminal).HasLOS ("") && noiseCrime.victim.movement.InVisionBoundsAgent (noiseCrime.criminal) && noiseCrime.criminal.invisible == false) ||
						    (noiseCrime.victim.relationships.GetRelationship (noiseCrime.criminal2).HasLOS ("") && noiseCrime.victim.movement.InVisionBoundsAgent (noiseCrime.criminal2) && noiseCrime.criminal2.invisible == false)) {
							if (noiseCrime.strikes == 0) {
								// Criminals with the "NoOwnCheckOnBreak" trait are left alone, but
								// the crime is still removed.
								if (noiseCrime.criminal.statusEffects.hasTrait ("NoOwnCheckOnBreak") == false) {
									noiseCrime.victim.relationships.SetRelHate (noiseCrime.criminal, 5);
								}
								if (noiseCrime.criminal2.statusEffects.hasTrait ("NoOwnCheckOnBreak") == false) {
									noiseCrime.victim.relationships.SetRelHate (noiseCrime.criminal2, 5);
								}
							} else if (noiseCrime.strikes > 0) {
								if (noiseCrime.criminal.statusEffects.hasTrait ("NoOwnCheckOnBreak") == false) {
									// With two criminals the strike count is set, while the
									// single-criminal branch below adds to it.
									noiseCrime.victim.relationships.SetStrikes (noiseCrime.criminal, noiseCrime.strikes);
								}
								if (noiseCrime.criminal2.statusEffects.hasTrait ("NoOwnCheckOnBreak") == false) {
									noiseCrime.victim.relationships.SetStrikes (noiseCrime.criminal2, noiseCrime.strikes);
								}
							}
							noiseCrimes.Remove (noiseCrime);
							if (noiseCrimes.Count == 0) {
								stopInvoke = true;
							}
							break;
						}
					} else {
						if ((noiseCrime.victim.relationships.GetRelationship (noiseCrime.criminal).HasLOS ("") && noiseCrime.victim.movement.InVisionBoundsAgent (noiseCrime.criminal)) && noiseCrime.criminal.invisible == false) {
							if (noiseCrime.strikes == 0) {
								noiseCrime.victim.relationships.SetRelHate (noiseCrime.criminal, 5);
							} else if (noiseCrime.strikes > 0) {
								noiseCrime.victim.relationships.AddStrikes (noiseCrime.criminal, noiseCrime.strikes);
							}
							noiseCrimes.Remove (noiseCrime);
							if (noiseCrimes.Count == 0) {
								stopInvoke = true;
							}
							break;
						}
						// Single-criminal crimes are also dropped once the victim is dead or its
						// tr is null.
						if (noiseCrime.victim.dead || noiseCrime.victim.tr == null) {
							noiseCrimes.Remove (noiseCrime);
							if (noiseCrimes.Count == 0) {
								stopInvoke = true;
							}
						}
					}
				}
				if (stopInvoke) {
					break;
				}
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

	public override void DestroyMe ()
	{
		stopInvoke = true;
		base.DestroyMe ();
	}

	public void UpdateNoise ()
	{
		// timeLeft falls on every call. If nothing refreshes it, a noise enabled with 1.1 s is
		// destroyed at the first state-1 call after 1.1 s have passed.
		timeTotal += Time.deltaTime;
		timeLeft -= Time.deltaTime;
		if (state == 1) {
			bool found = false;
			for (int i = 0; i < noiseCrimes.Count; i++) {
				NoiseCrime noiseCrime = noiseCrimes [i];
				// A victim whose top goal reacts to this noise, or does a job, keeps the noise
				// alive. DoJob resets timeLeft to 1 only when the victim hasFollowing. Any other
				// top goal zeroes timeLeft unless an earlier victim already set found.
				if (noiseCrime.victim.dead == false && noiseCrime.victim.brain.Goals.Count > 0) {
					if (noiseCrime.victim.brain.Goals [0].goalCode == goalType.NoiseReact) {
						if (((GoalNoiseReact)noiseCrime.victim.brain.Goals [0]).noise == this) {
							timeLeft = 1f;
							found = true;
						}
					} else if (noiseCrime.victim.brain.Goals [0].goalCode == goalType.DoJob) {
						if (noiseCrime.victim.hasFollowing) {
							timeLeft = 1f;
						}
						found = true;
					} else {
						if (!found) {
							timeLeft = 0f;
						}
					}
				}
			}
			if (timeLeft <= 0f) {
				DestroyMe ();
			}
		} 

		// State 0 counts down initialPause and switches to 1 when it reaches zero; example: the
		// standard 0.2 s is about 12 frames at 60 fps.
		if (initialPause >= 0f && state == 0) {
			initialPause -= Time.deltaTime;
			if (initialPause <= 0f) {
				state = 1;
			}
		}
	}

}
