/*
 * Sets the starting values for part of the Agent class: numeric stats and counters, many per-agent
 * lists of related agents, objects, dangers, goals and quests, and a set of fixed leg colours.
 * Every list is created where it is declared, so each new Agent gets its own empty list rather
 * than null, and code can add to it without a null check.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Agent : PlayfieldObject
{
   /// <summary>
   /// Health is a float, while the strength fields are ints; AgentHealthBar divides health by
   /// healthMax to size its bar.
   /// </summary>
   public float health = 100f;
    public int strength = 20;
    /// <summary>
    /// strengthMax starts equal to strength.
    /// </summary>
    public int strengthMax = 20;
	public int critChance = 2;
    public int modLeashes = 99;
    public int moneyTier = 1;
    /// <summary>
    /// curPatrolPoint, laserAmmo, doingMugging and copBotAccosting start at -1 rather than 0, a
    /// value below any valid list index.
    /// </summary>
    public int curPatrolPoint = -1;
    public int laserAmmo = -1;
	public List<string> bodyguardedCompleted = new List<string>();
	public float distanceFromMayor = 99f;
	public List<Agent> losCheckAtIntervalsList = new List<Agent>();
	public List<Agent> slaveOwners = new List<Agent>();
	public List<Agent> formerSlaveOwners = new List<Agent>();
	public List<Agent> slavesOwned = new List<Agent>();
	public List<Agent> gangMembers = new List<Agent>();
	public List<Agent> playersReceivedPoints = new List<Agent>();
	/// <summary>
	/// Unlike the lists around it, hectoredAgents holds ints rather than Agent references.
	/// </summary>
	public List<int> hectoredAgents = new List<int>();
	public int doingMugging = -1;
	public int copBotAccosting = -1;
	public Vector3 hitByRocket = Vector3.zero;
	public List<Agent> freedAgents = new List<Agent>();
	public List<Agent> tattledOnAgents = new List<Agent>();
	public List<Agent> sawBiteList = new List<Agent>();
	public List<ObjectReal> arsonTargets = new List<ObjectReal>();
	public List<Desire> Desires = new List<Desire>();
	public List<Job> Jobs = new List<Job>();
	public List<Interest> interests = new List<Interest>();
	public List<PatrolPointInterest> patrolPointInterests = new List<PatrolPointInterest>();
	public List<DangerRel> dangerRels = new List<DangerRel>();
	public List<Danger> dangers = new List<Danger>();
	public List<Danger> dangersAvoid = new List<Danger>();
	public List<string> categories = new List<string>();
	public List<int> nearbyChunks = new List<int>();
	public List<string> agentCategories = new List<string>();
	public List<Vector3> streamingLoadChunkWorldDataList = new List<Vector3>();
	public List<Quest> myQuests = new List<Quest>();
	/// <summary>
	/// The empty collection-initializer braces give the same empty list as a plain constructor
	/// call.
	/// </summary>
	private List<string> myDialogueList = new List<string>{};
	private List<string> myDialogueType = new List<string>{};
	/// <summary>
	/// The leg colours are fixed RGBA values, all fully opaque (alpha 255), and private, so only
	/// Agent code reads them.
	/// </summary>
	private Color32 legsColorSoldier = new Color32(66, 101, 61, 255);
	private Color32 legsColorGrey = new Color32(96, 96, 96, 255);
	private Color32 legsColorDarkGrey = new Color32(81, 81, 81, 255);
	private Color32 legsColorBlue = new Color32(47, 95, 173, 255);
	private Color32 legsColorDarkBlue = new Color32(0, 73, 190, 255);
	private Color32 legsColorBrown = new Color32(82, 74, 35, 255);
	private Color32 legsColorLightBrown = new Color32(99, 87, 38, 255);
	private Color32 legsColorRed = new Color32(142, 31, 31, 255);
	private Color32 legsColorZombie = new Color32(71, 82, 35, 255);
	private Color32 legsColorPurple = new Color32(94, 0, 94, 255);
	private Color32 legsColorCyan = new Color32(33, 106, 100, 255);
	public List<ObjectReal> objectRealCheckList = new List<ObjectReal>();
	/// <summary>
	/// Each of the four previous-item lists is a separate list, starting empty.
	/// </summary>
	public List<InvItem> prevItemList = new List<InvItem>();
	public List<InvItem> prevItemList2 = new List<InvItem>();
	public List<InvItem> prevItemList3 = new List<InvItem>();
	public List<InvItem> prevItemList4 = new List<InvItem>();
}
