/*
 * Moves an agent along paths returned by the Seeker component. UpdateTargetPosition runs on a
 * repeating invoke and asks for a path to the agent's final destination, which is either a
 * position or an object. OnPathComplete stores the result, and FixedUpdatePathfindingAI follows it
 * by pushing the rigidbody toward the current waypoint. UpdatePathfindingAI turns the body toward
 * the move direction and handles door blocking and confusion. FindPathDist is a separate one-shot
 * search whose path length goes to agentInteractions; while it is pending, UpdateTargetPosition
 * does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class PathfindingAI : MonoBehaviour
{
	public Vector3 targetPosition;
	public GameController gc;
	public Agent agent;
	public Rigidbody2D rb;
	public Transform tr;
	public Vector2 myFinalDestPosition;
	public PlayfieldObject myFinalDestObject;
	public bool rePath;
	public Vector3 myPosition;
	private Seeker seeker;
	private CharacterController controller;
	public Path path;
	public bool hasPath;
	public float confusedDirTime;
	public Vector2 confusedDir;
	public float waypointDist;
	public bool pathNull;
	public float previousRot_z;
	public bool previousOnCamera;
	public bool mustChangeDirection;
	public int currentWaypoint;
	private Agent pathDistAgent;
	private string curSpecialFindDist;
	private int effectTime;
	private bool findingCourierPath;
	private Vector3 curMyPos;
	private bool brokenPackage;
	private bool hasThisPosition;
	public Vector2 lastFoundWaypointPosition;
	public Vector2 dir;
	public Vector3 myVectorPath;
	public Vector2 dirTest;
	public Vector2 lastAddForce;
	private int offscreenTimer;
	public float pickNextWaypointDist = 0.32f;
	public float lastFoundWaypointTime = -9999f;

	/// <summary>
	/// Returns the component to a fresh state for reuse. The -9999 matches the field's initial
	/// value, and setting pathNull to true makes FixedUpdatePathfindingAI treat the agent as having
	/// no path.
	/// </summary>
	public void RevertAllVars ()
	{
		this.targetPosition = Vector2.zero;
		this.myFinalDestPosition = Vector2.zero;
		this.myFinalDestObject = null;
		this.rePath = false;
		this.myPosition = Vector3.zero;
		this.path = null;
		this.hasPath = false;
		this.confusedDirTime = 0f;
		this.confusedDir = Vector2.zero;
		this.pathNull = true;
		this.previousRot_z = 0f;
		this.previousOnCamera = false;
		this.mustChangeDirection = false;
		this.findingCourierPath = false;
		this.currentWaypoint = 0;
		this.lastFoundWaypointTime = -9999f;
		this.lastFoundWaypointPosition = Vector2.zero;
		base.StopAllCoroutines();
	}

	public void Awake ()
	{
		this.gc = GameController.gameController;
		// waypointDist is compared with a squared distance, so a waypoint counts as reached within
		// 0.32 units, since 0.32 squared is 0.1024.
		this.waypointDist = 0.1024f;
		this.path = null;
		this.pathNull = true;
		this.targetPosition = Vector2.zero;
		this.rePath = false;
		this.seeker = base.GetComponent<Seeker>();
		this.agent = base.GetComponent<Agent>();
		this.rb = base.GetComponent<Rigidbody2D>();
		this.tr = base.transform;
	}

	/// <summary>
	/// Checks the target ten times a second; UpdateTargetPosition asks the Seeker for a path only
	/// when the target changed or rePath is set.
	/// </summary>
	public void Start ()
	{
		base.InvokeRepeating("UpdateTargetPosition", 0.01f, 0.1f);
	}

	/// <summary>
	/// RevertAllVars stops the coroutines but not the repeating update, which starts over here.
	/// </summary>
	public void RecycleStart ()
	{
		base.CancelInvoke();
		this.Start();
	}

	public void DoMustChangeDirection ()
	{
		base.StartCoroutine(this.DoMustChangeDirection2());
	}

	/// <summary>
	/// Sets mustChangeDirection for half a second. If DoMustChangeDirection is called again while a
	/// coroutine is running, a second one starts, and whichever finishes first clears the flag.
	/// </summary>
	private IEnumerator DoMustChangeDirection2 ()
	{
		this.mustChangeDirection = true;
		yield return new WaitForSeconds(0.5f);
		this.mustChangeDirection = false;
		yield break;
	}

	/// <summary>
	/// Works only for agents whose isPlayer is positive: it asks for a path from the transform to
	/// the mouse cursor's world point, and the result is handled by OnPathComplete.
	/// </summary>
	public void Blah ()
	{
		if (this.agent.isPlayer > 0)
		{
			this.targetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			this.seeker.StartPath(base.transform.position, this.targetPosition, new OnPathDelegate(this.OnPathComplete));
		}
	}

	/// <summary>
	/// Picks the grid graph whose center is nearest the agent in XY and returns the mask at the
	/// same index, so graphMaskList must line up with gridGraphList. For example, with the agent at
	/// (0,0) and centers at (10,0) and (3,4), the distances are 10 and 5, so index 1 is chosen.
	/// With no graphs, index 0 is returned.
	/// </summary>
	public GraphMask GetNavGraphStreaming ()
	{
		float num = 99999f;
		int index = 0;
		for (int i = 0; i < this.gc.pathStreaming.gridGraphList.Count; i++)
		{
			GridGraph gridGraph = this.gc.pathStreaming.gridGraphList[i];
			float num2 = Vector2.Distance(this.agent.tr.position, gridGraph.center);
			if (num2 < num)
			{
				num = num2;
				index = i;
			}
		}
		return this.gc.pathStreaming.graphMaskList[index];
	}

	/// <summary>
	/// Saves the request's context in fields that OnPathCompleteFindDist reads later, so a second
	/// call before the callback overwrites them. It also sets findingCourierPath and switches the
	/// agent's traversability to "AttackFlee" before searching.
	/// </summary>
	public void FindPathDist (Vector3 myPos, Agent otherAgent, string specialFindDist, int myEffectTime, bool myBrokenPackage)
	{
		this.findingCourierPath = true;
		this.pathDistAgent = otherAgent;
		this.curSpecialFindDist = specialFindDist;
		this.effectTime = myEffectTime;
		this.brokenPackage = myBrokenPackage;
		this.agent.SetTraversable("AttackFlee");
		this.curMyPos = myPos;
		if (this.gc.streamingWorld)
		{
			// In a streaming world, only server, co-op or four-player play limits the search to
			// the nearest graph; other cases use the Seeker's default graph selection.
			if ((this.gc.multiplayerMode && this.gc.serverPlayer) || this.gc.coopMode || this.gc.fourPlayerMode)
			{
				GraphMask navGraphMask = this.GetNavGraphStreaming();
				this.seeker.StartPath(this.tr.position, myPos, new OnPathDelegate(this.OnPathCompleteFindDist), navGraphMask);
			}
			else
			{
				this.seeker.StartPath(this.tr.position, myPos, new OnPathDelegate(this.OnPathCompleteFindDist));
			}
		}
		else
		{
			this.seeker.StartPath(this.tr.position, myPos, new OnPathDelegate(this.OnPathCompleteFindDist));
		}
	}

	/// <summary>
	/// If the search fails, the straight-line distance to the requested position is used instead.
	/// Either result goes to FoundCourierPackageDistance, with the flag true only for "AtATM". Any
	/// other specialFindDist reports nothing but still clears findingCourierPath.
	/// </summary>
	public void OnPathCompleteFindDist (Path p)
	{
		if (p.error)
		{
			Debug.LogError("OnPathCompleteFindDist Error");
			float dist = Vector3.Distance(this.tr.position, this.curMyPos);
			if (this.curSpecialFindDist == "AtDeliveryAgent")
			{
				this.agent.agentInteractions.FoundCourierPackageDistance(dist, this.pathDistAgent, false, this.effectTime, this.brokenPackage);
			}
			else if (this.curSpecialFindDist == "AtATM")
			{
				this.agent.agentInteractions.FoundCourierPackageDistance(dist, this.pathDistAgent, true, this.effectTime, this.brokenPackage);
			}
		}
		else if (this.curSpecialFindDist == "AtDeliveryAgent")
		{
			this.agent.agentInteractions.FoundCourierPackageDistance(p.GetTotalLength(), this.pathDistAgent, false, this.effectTime, this.brokenPackage);
		}
		else if (this.curSpecialFindDist == "AtATM")
		{
			this.agent.agentInteractions.FoundCourierPackageDistance(p.GetTotalLength(), this.pathDistAgent, true, this.effectTime, this.brokenPackage);
		}
		this.findingCourierPath = false;
	}

	/// <summary>
	/// A successful path replaces the old one from waypoint 0, which FixedUpdatePathfindingAI then
	/// raises to 1. On error, pathing is set to 2 and movement stops.
	/// </summary>
	public void OnPathComplete (Path p)
	{
		if (!p.error)
		{
			this.path = p;
			this.pathNull = false;
			this.currentWaypoint = 0;
		}
		else
		{
			this.pathNull = true;
			this.agent.pathing = 2;
			this.agent.movement.PathStop();
		}
	}

	/// <summary>
	/// Runs every 0.1 s. A search starts only when the agent has flagged a new target or rePath is
	/// set, and a position target is used before an object target. With neither target, the path is
	/// dropped. rePath is cleared on every pass where the brain is active and no courier search is
	/// pending.
	/// </summary>
	public void UpdateTargetPosition ()
	{
		if (this.agent.brain.active && !this.findingCourierPath)
		{
			if (this.agent.hasFinalDestPosition)
			{
				if (this.agent.newTargetPosition || this.rePath)
				{
					this.agent.SetSimpleSmoothModifier();
					this.targetPosition = this.agent.finalDestPosition;
					if (this.gc.streamingWorld)
					{
						if ((this.gc.multiplayerMode && this.gc.serverPlayer) || this.gc.coopMode || this.gc.fourPlayerMode)
						{
							GraphMask navGraphMask = this.GetNavGraphStreaming();
							this.seeker.StartPath(this.tr.position, this.targetPosition, new OnPathDelegate(this.OnPathComplete), navGraphMask);
						}
						else
						{
							this.seeker.StartPath(this.tr.position, this.targetPosition, new OnPathDelegate(this.OnPathComplete));
						}
					}
					else
					{
						this.seeker.StartPath(this.tr.position, this.targetPosition, new OnPathDelegate(this.OnPathComplete));
					}
				}
				this.agent.newTargetPosition = false;
			}
			else if (this.agent.hasFinalDestObject)
			{
				if (this.agent.newTargetPosition || this.rePath)
				{
					this.agent.SetSimpleSmoothModifier();
					// The object's curPosition is read only when the request is made; later
					// movement of the object is picked up only when a new target is flagged or
					// rePath is set.
					this.targetPosition = (Vector3)this.agent.finalDestObject.curPosition;
					if (this.gc.streamingWorld)
					{
						if ((this.gc.multiplayerMode && this.gc.serverPlayer) || this.gc.coopMode || this.gc.fourPlayerMode)
						{
							GraphMask navGraphMask2 = this.GetNavGraphStreaming();
							// Object targets path from the live transform position.
							this.seeker.StartPath(this.tr.position, this.targetPosition, new OnPathDelegate(this.OnPathComplete), navGraphMask2);
						}
						else
						{
							this.seeker.StartPath(this.tr.position, this.targetPosition, new OnPathDelegate(this.OnPathComplete));
						}
					}
					else
					{
						this.seeker.StartPath(this.tr.position, this.targetPosition, new OnPathDelegate(this.OnPathComplete));
					}
				}
				this.agent.newTargetPosition = false;
			}
			else
			{
				this.path = null;
				this.pathNull = true;
				this.targetPosition = Vector2.zero;
			}
			this.rePath = false;
		}
	}

	/// <summary>
	/// Returns at once unless this is the server or a client-control flag is set. Only the server
	/// counts time blocked by a door: after more than 10 s, the agent drops the subgoals of its
	/// first goal, takes a random far-wander destination and forgets the door.
	/// </summary>
	public void UpdatePathfindingAI ()
	{
		if (!this.gc.serverPlayer && !this.agent.combat.clientBattle && !this.gc.clientControlling && !this.agent.clientOutOfControl)
		{
			return;
		}
		if (this.agent.isBlockedByDoor && this.gc.serverPlayer)
		{
			this.agent.blockedByDoorTime += Time.deltaTime;
			if (this.agent.blockedByDoorTime > 10f)
			{
				this.agent.brain.RemoveAllSubgoals(this.agent.brain.Goals[0]);
				this.agent.wanderFarDest = (Vector3)this.agent.gc.tileInfo.FindRandLocation(this.agent, false);
				this.agent.blockedByDoor = null;
				this.agent.isBlockedByDoor = false;
			}
		}
		// The confused direction is re-rolled every 1 to 2.5 s, with each component in [-1, 1]. It
		// is not normalized, so the confused push varies in strength.
		if (this.agent.confused && (this.gc.serverPlayer || (!this.gc.serverPlayer && (this.agent.combat.clientBattle || this.gc.clientControlling || this.agent.clientOutOfControl))))
		{
			this.confusedDirTime -= Time.deltaTime;
			if (this.confusedDirTime <= 0f)
			{
				this.confusedDir = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
				this.confusedDirTime = UnityEngine.Random.Range(1f, 2.5f);
			}
		}
		if (this.hasPath && !this.agent.jumped && (this.agent.onCamera || this.gc.multiplayerMode))
		{
			// 57.29578 converts radians to degrees; for example, dir (0,1) gives 90. The body
			// eases toward that angle at ten times deltaTime, unless the agent is turning or
			// mind-controlled.
			float f = Mathf.Atan2(this.dir.y, this.dir.x) * 57.29578f;
			this.previousRot_z = f;
			Quaternion rotation = Quaternion.Euler(0f, 0f, f);
			if (!this.agent.turning && !this.agent.oma.mindControlled)
			{
				this.rb.rotation = Mathf.LerpAngle(this.rb.rotation, f, Time.deltaTime * 10f);
			}
		}
	}

	/// <summary>
	/// Squared distance in XY only, ignoring z and skipping the square root; callers compare it
	/// with squared thresholds such as waypointDist.
	/// </summary>
	protected float XYSqrMagnitude (Vector2 a, Vector2 b)
	{
		float num = b.x - a.x;
		float num2 = b.y - a.y;
		return num * num + num2 * num2;
	}

	/// <summary>
	/// Physics-step movement. With no usable path (pathing 0, blocked by a door, no path, or
	/// dontWalkGang), it clears hasPath and stops a non-player agent from walking if it is out of
	/// combat and neither dizzy nor mind-controlled. It keeps colliding with a blocking door, and
	/// if that throws, the door block is dropped.
	/// </summary>
	public void FixedUpdatePathfindingAI ()
	{
		if (!this.gc.loadComplete)
		{
			return;
		}
		if ((!this.gc.serverPlayer && !this.agent.combat.clientBattle && !this.gc.clientControlling && !this.agent.clientOutOfControl) || !this.agent.brain.active || this.agent.chargingForward)
		{
			return;
		}
		if (this.agent.pathing == 0 || this.agent.isBlockedByDoor || this.pathNull || this.agent.dontWalkGang)
		{
			this.hasPath = false;
			if (this.agent.isPlayer == 0 && !this.agent.inCombat && !this.agent.dizzy && !this.agent.oma.mindControlled && this.agent.walking)
			{
				this.agent.walking = false;
			}
			if (this.agent.isBlockedByDoor)
			{
				try
				{
					this.agent.blockedByDoor.ObjectCollide(this.agent, false);
				}
				catch
				{
					this.agent.isBlockedByDoor = false;
				}
			}
		}
		else
		{
			this.hasPath = true;
			// Clamps currentWaypoint to at least 1 and at most Count-1. For example, with Count 5,
			// a value of 7 becomes 4 and a value of 0 becomes 1.
			if (this.currentWaypoint >= this.path.vectorPath.Count)
			{
				this.currentWaypoint = this.path.vectorPath.Count - 1;
			}
			if (this.currentWaypoint <= 1)
			{
				this.currentWaypoint = 1;
			}
			this.myPosition = this.agent.tr.position;
			List<Vector3> vectorPath = this.path.vectorPath;
			// Skips each waypoint already within range but stops before the last one, so the final
			// point stays the goal; every skip records the time and position.
			while (this.currentWaypoint < vectorPath.Count - 1 && this.XYSqrMagnitude(vectorPath[this.currentWaypoint], this.myPosition) < this.waypointDist)
			{
				this.lastFoundWaypointPosition = this.myPosition;
				this.lastFoundWaypointTime = Time.time;
				this.currentWaypoint++;
			}
			if (!this.agent.dizzy && !this.agent.oma.mindControlled && this.agent.walking)
			{
				this.agent.walking = false;
			}
			// While jumping, the stored jump direction and speed are applied instead of steering,
			// and the method returns before the jump values are refreshed.
			if (this.agent.jumped)
			{
				this.lastAddForce = this.agent.jumpDirection * this.agent.jumpSpeed;
				this.rb.AddForce(this.lastAddForce);
				return;
			}
			this.dirTest = (Vector2)(this.path.vectorPath[this.currentWaypoint] - this.myPosition);
			this.dirTest = new Vector2(this.dirTest.x, this.dirTest.y);
			this.dir = this.dirTest.normalized;
			this.myVectorPath = this.path.vectorPath[this.currentWaypoint];
			if (!this.agent.bouncy && !this.agent.objectMultAgent._dead && this.agent.melee.canMove)
			{
				// flag is a temporary run that counts: tempRun, except when patrolling without
				// going back to position, or when zombified with no employer.
				goalType myGoalCode = this.agent.mostRecentGoalCode;
				bool flag = false;
				if (this.agent.tempRun)
				{
					if (myGoalCode == goalType.Patrol && !this.agent.runBackToPosition && !this.agent.goBackToPosition)
					{
						flag = false;
					}
					else if (this.agent.zombified && !this.agent.hasEmployer)
					{
						flag = false;
					}
					else
					{
						flag = true;
					}
				}
				if (this.agent.confused)
				{
					this.dir = new Vector2(this.confusedDir.x, this.confusedDir.y);
				}
				// A follower within 2.56 units that is faster than the agent it follows moves at
				// that agent's current speed so it does not overrun it; otherwise it uses its own
				// speed.
				if (myGoalCode == goalType.Follow && this.agent.hasFollowing)
				{
					if (Vector2.Distance(this.agent.curPosition, this.agent.following.curPosition) < 2.56f && this.agent.speedMax > this.agent.following.speedMax)
					{
						this.lastAddForce = this.dir * this.agent.following.GetCurSpeed();
						this.rb.AddForce(this.lastAddForce);
					}
					else
					{
						this.lastAddForce = this.dir * this.agent.GetCurSpeed();
						this.rb.AddForce(this.lastAddForce);
					}
				}
				else
				{
					// Relaxed goals move at half speed unless the agent always runs, is enraged or
					// has a counting temporary run. For example, a GetCurSpeed of 10 gives a force
					// of 5 along dir.
					if (!this.agent.alwaysRun && !this.agent.enraged && !flag && (myGoalCode == goalType.Patrol && !this.agent.runBackToPosition || (myGoalCode == goalType.CuriousObject && (!this.agent.runBackToPosition || (this.agent.ownerID <= 0 && !this.agent.guardingMayor))) || (myGoalCode == goalType.Wander && !this.agent.runBackToPosition) || (myGoalCode == goalType.WanderFar && !this.agent.warZoneAgent) || myGoalCode == goalType.WanderInOwnedProperty || myGoalCode == goalType.GetElectionResults))
					{
						this.lastAddForce = this.dir * (this.agent.GetCurSpeed() / 2f);
						this.rb.AddForce(this.lastAddForce);
					}
					else
					{
						this.lastAddForce = this.dir * this.agent.GetCurSpeed();
						this.rb.AddForce(this.lastAddForce);
					}
				}
			}
			if (!this.agent.walking)
			{
				this.agent.walking = true;
			}
			// Saves the latest direction and speed for the next jump: charging uses a fixed 54,
			// bouncy agents use 0, and all others use their current speed.
			if (!this.agent.jumped)
			{
				this.agent.jumpDirection = this.dir;
				if (this.agent.chargingForward)
				{
					this.agent.jumpSpeed = 54f;
				}
				else if (this.agent.bouncy)
				{
					this.agent.jumpSpeed = 0f;
				}
				else
				{
					this.agent.jumpSpeed = this.agent.GetCurSpeed(true);
				}
			}
			// The path ends only at the last waypoint and within 0.32 units of targetPosition in
			// XY; pathNull then halts movement on the next physics step.
			if (this.currentWaypoint >= this.path.vectorPath.Count - 1 && Vector2.Distance(this.myPosition, this.targetPosition) < 0.32f)
			{
				this.path = null;
				this.pathNull = true;
				if (!this.agent.dizzy && !this.agent.oma.mindControlled && this.agent.walking)
				{
					this.agent.walking = false;
				}
			}
		}
	}
}
