/// <summary>
/// Sets up item lists for many kinds of agent: fillAgentItems gets the RandomSelection component
/// from the scene object named ScriptObject and then works through one block per list. Each block
/// calls CreateRandomList with an agent name, the group Agents and an empty third argument, then
/// calls CreateRandomElement one or more times to add named entries with an integer number to that
/// list. Names mostly come in families with a 1, 2 or 3 suffix. Most level-one lists use literal
/// numbers, while level-two and level-three lists take numbers from the component's emptyStandard2
/// and emptyStandard3 fields, and often give the remainder of 10 to other entries. The method keeps
/// no state of its own: one local variable carries each new list to the element calls under it, and
/// everything it creates goes through the shared component.
/// </summary>
public class RandomAgentItems {
    /// <summary>
    /// Takes no input and returns nothing. Each run makes every CreateRandomList and
    /// CreateRandomElement call again with the same names and numbers. What a repeated run does to
    /// lists that already exist depends on RandomSelection.
    /// </summary>
    public void fillAgentItems() {
        // Reassigned at the start of each block. Element calls always go to the list from the most
        // recent assignment above them, so moving an element call across an assignment moves that
        // entry to another agent's list.
        RandomList list;
        // GameObject.Find only finds active objects and returns null when none has this name, so
        // the GetComponent call would then fail on a null reference. If the object has no
        // RandomSelection, the calls on selection below fail instead. The lookup runs once, and
        // every list below reuses the result.
        RandomSelection selection = UnityEngine.GameObject.Find("ScriptObject").GetComponent<RandomSelection>();
        // Alien1 shows the simplest level-one shape: a single Empty entry with the literal 3.
        list = selection.CreateRandomList("Alien1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("Alien2", "Agents", "");
        // Level-two lists read emptyStandard2 when this line runs, so a new value set on the
        // component before fillAgentItems is called changes every list that reads it.
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Alien3", "Agents", "");
        // Level three follows the same pattern through emptyStandard3.
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Assassin1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("Assassin2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Assassin3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Athlete1", "Agents", "");
        // Athlete1 gives Empty 6 and Steroids 3, so Empty's number is twice that of Steroids.
        selection.CreateRandomElement(list, "Empty", 6);
        selection.CreateRandomElement(list, "Steroids", 3);
        list = selection.CreateRandomList("Athlete2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // The remainder, 10 minus emptyStandard2, is split between Drugs and Food with integer
        // division. If emptyStandard2 were 4, each gets 3 and the three numbers sum to 10. If it
        // were 5, each gets 5 / 2 = 2 and the sum is 9, because the half of an odd remainder is
        // truncated.
        selection.CreateRandomElement(list, "Drugs", (10 - selection.emptyStandard2) / 2);
        selection.CreateRandomElement(list, "Food", (10 - selection.emptyStandard2) / 2);
        list = selection.CreateRandomList("Athlete3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // With one other entry taking the whole remainder, Empty and Food always sum to exactly
        // 10. For example, if emptyStandard3 were 7, Food gets 3.
        selection.CreateRandomElement(list, "Food", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("Bartender1", "Agents", "");
        // Bartender1 adds only Alcohol, so this list has no Empty entry.
        selection.CreateRandomElement(list, "Alcohol", 3);
        list = selection.CreateRandomList("Bartender2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // The remainder is zero or positive only while emptyStandard2 is at most 10. Above that,
        // the second call receives a negative number, and the same holds for every 10-minus term
        // below.
        selection.CreateRandomElement(list, "Alcohol", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Bartender3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        selection.CreateRandomElement(list, "Drugs", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("Bouncer1", "Agents", "");
        // Bouncer1 has two entries with 3 each and no Empty entry.
        selection.CreateRandomElement(list, "Alcohol", 3);
        selection.CreateRandomElement(list, "Food", 3);
        list = selection.CreateRandomList("Bouncer2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        selection.CreateRandomElement(list, "Alcohol", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Bouncer3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        selection.CreateRandomElement(list, "Food", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("Businessman1", "Agents", "");
        // Businessman1 pairs Drugs and Food at 3 each, with no Empty entry.
        selection.CreateRandomElement(list, "Drugs", 3);
        selection.CreateRandomElement(list, "Food", 3);
        list = selection.CreateRandomList("Businessman2", "Agents", "");
        // Businessman2 adds a single Food entry whose number is emptyStandard2 itself rather than
        // a remainder, and it adds no Empty entry.
        selection.CreateRandomElement(list, "Food", selection.emptyStandard2);
        list = selection.CreateRandomList("Businessman3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        selection.CreateRandomElement(list, "Food", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("ButlerBot1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("ButlerBot2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("ButlerBot3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Cannibal1", "Agents", "");
        // Cannibal1 holds only Rock with 3, while the next two Cannibal levels hold only Empty.
        selection.CreateRandomElement(list, "Rock", 3);
        list = selection.CreateRandomList("Cannibal2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Cannibal3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Caveman1", "Agents", "");
        selection.CreateRandomElement(list, "Rock", 3);
        list = selection.CreateRandomList("Caveman2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // Caveman2 fills the remainder with Food, but Caveman3 below has only Empty.
        selection.CreateRandomElement(list, "Food", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Caveman3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Cop1", "Agents", "");
        // Cop1 gets only Empty with the literal 10, the same total that the level-two and
        // level-three remainders are measured against.
        selection.CreateRandomElement(list, "Empty", 10);
        list = selection.CreateRandomList("Cop2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        selection.CreateRandomElement(list, "Food", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Cop3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        selection.CreateRandomElement(list, "Food", 10 - selection.emptyStandard3);
        // Cop21 to Cop23 repeat the Cop1 to Cop3 entries and numbers under their own list names,
        // so either family can be changed without touching the other.
        list = selection.CreateRandomList("Cop21", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 10);

        list = selection.CreateRandomList("Cop22", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        selection.CreateRandomElement(list, "Food", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Cop23", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        selection.CreateRandomElement(list, "Food", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("CopBot1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("CopBot2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("CopBot3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Courier1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("Courier2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Courier3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Demolitionist1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("Demolitionist2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Demolitionist3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Doctor1", "Agents", "");
        // Doctor1 uses the same 6 and 3 shape as Athlete1, with Medical in place of Steroids.
        selection.CreateRandomElement(list, "Empty", 6);
        selection.CreateRandomElement(list, "Medical", 3);
        list = selection.CreateRandomList("Doctor2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // Doctor2 splits the remainder between Medical and Science with the same truncating halves
        // as Athlete2.
        selection.CreateRandomElement(list, "Medical", (10 - selection.emptyStandard2) / 2);
        selection.CreateRandomElement(list, "Science", (10 - selection.emptyStandard2) / 2);
        list = selection.CreateRandomList("Doctor3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // Doctor3 halves the level-three remainder between Science and Tech. If emptyStandard3
        // were 6, each gets 2 and the total is 10.
        selection.CreateRandomElement(list, "Science", (10 - selection.emptyStandard3) / 2);
        selection.CreateRandomElement(list, "Tech", (10 - selection.emptyStandard3) / 2);
        list = selection.CreateRandomList("DrugDealer1", "Agents", "");
        selection.CreateRandomElement(list, "Drugs", 3);
        list = selection.CreateRandomList("DrugDealer2", "Agents", "");
        // DrugDealer2 uses the literal 3 with Drugs only, as DrugDealer1 does, and has no
        // emptyStandard2 term.
        selection.CreateRandomElement(list, "Drugs", 3);
        list = selection.CreateRandomList("DrugDealer3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // DrugDealer3 is the first level of this family with an Empty entry.
        selection.CreateRandomElement(list, "Drugs", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("Firefighter1", "Agents", "");
        // Firefighter1 has Empty only, with 10.
        selection.CreateRandomElement(list, "Empty", 10);
        list = selection.CreateRandomList("Firefighter2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // FireproofSuit takes the whole remainder, so Empty and FireproofSuit sum to 10.
        selection.CreateRandomElement(list, "FireproofSuit", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Firefighter3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        selection.CreateRandomElement(list, "Medical", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("Gangbanger1", "Agents", "");
        // Gangbanger1 has Alcohol and Drugs at 3 each and no Empty entry.
        selection.CreateRandomElement(list, "Alcohol", 3);
        selection.CreateRandomElement(list, "Drugs", 3);
        list = selection.CreateRandomList("Gangbanger2", "Agents", "");
        // Gangbanger2 has only Empty, even though levels one and three carry Alcohol and Drugs.
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Gangbanger3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // Gangbanger3 halves the remainder between Alcohol and Drugs. When 10 minus emptyStandard3
        // is odd, the pair comes to one less than the remainder.
        selection.CreateRandomElement(list, "Alcohol", (10 - selection.emptyStandard3) / 2);
        selection.CreateRandomElement(list, "Drugs", (10 - selection.emptyStandard3) / 2);
        // The GangbangerB family repeats the Gangbanger numbers entry for entry under its own
        // names.
        list = selection.CreateRandomList("GangbangerB1", "Agents", "");
        selection.CreateRandomElement(list, "Alcohol", 3);
        selection.CreateRandomElement(list, "Drugs", 3);
        list = selection.CreateRandomList("GangbangerB2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("GangbangerB3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        selection.CreateRandomElement(list, "Alcohol", (10 - selection.emptyStandard3) / 2);
        selection.CreateRandomElement(list, "Drugs", (10 - selection.emptyStandard3) / 2);
        list = selection.CreateRandomList("Ghost1", "Agents", "");
        // Ghost1 reads emptyStandard2 rather than a literal, so it changes together with the
        // level-two lists.
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Ghost2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Ghost3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Gorilla1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 6);
        // Gorilla1 uses the 6 and 3 shape with Banana, while both higher Gorilla levels hold only
        // Empty.
        selection.CreateRandomElement(list, "Banana", 3);
        list = selection.CreateRandomList("Gorilla2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Gorilla3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Guard1", "Agents", "");
        // Guard1 holds only Food with 3 and no Empty entry.
        selection.CreateRandomElement(list, "Food", 3);
        list = selection.CreateRandomList("Guard2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Guard3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // Tool takes the full level-three remainder, so Guard3's two numbers sum to 10.
        selection.CreateRandomElement(list, "Tool", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("Hacker1", "Agents", "");
        selection.CreateRandomElement(list, "Tech", 3);
        list = selection.CreateRandomList("Hacker2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // Hacker2 gives the whole remainder to Science. Hacker3 below gives it to Tool instead.
        selection.CreateRandomElement(list, "Science", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Hacker3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        selection.CreateRandomElement(list, "Tool", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("Hobo1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        selection.CreateRandomElement(list, "Alcohol", 3);
        // Hobo1 has three entries numbered 3, 3 and 1, which sum to 7 rather than 10.
        selection.CreateRandomElement(list, "Everyday", 1);
        list = selection.CreateRandomList("Hobo2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Hobo3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("MechPilot1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("MechPilot2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("MechPilot3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // The MechFilled and MechEmpty families repeat the MechPilot pattern of Empty only, with
        // 3, emptyStandard2 and emptyStandard3. The unsuffixed names stand in for level one here.
        list = selection.CreateRandomList("MechFilled", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("MechFilled2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("MechFilled3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("MechEmpty", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("MechEmpty2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("MechEmpty3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Musician1", "Agents", "");
        selection.CreateRandomElement(list, "Food", 3);
        selection.CreateRandomElement(list, "Drugs", 3);
        // Musician1 has three non-Empty entries at 3 each, summing to 9, and no Empty entry.
        selection.CreateRandomElement(list, "Everyday", 3);
        list = selection.CreateRandomList("Musician2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // Drugs takes the level-two remainder, while Musician3 below keeps Empty alone.
        selection.CreateRandomElement(list, "Drugs", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Musician3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("OfficeDrone1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        selection.CreateRandomElement(list, "Alcohol", 3);
        // OfficeDrone1 spreads 3 each over Empty, Alcohol and Food, giving the three equal
        // numbers.
        selection.CreateRandomElement(list, "Food", 3);
        list = selection.CreateRandomList("OfficeDrone2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // Tech fills the level-two remainder, so Empty plus Tech is 10.
        selection.CreateRandomElement(list, "Tech", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("OfficeDrone3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // All three ResistanceLeader lists read emptyStandard3, so none of them uses
        // emptyStandard2 or a literal.
        list = selection.CreateRandomList("ResistanceLeader1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("ResistanceLeader2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("ResistanceLeader3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Robot1", "Agents", "");
        // Each Robot list holds a single non-Empty entry: RocketLauncher with 3, then TimeBomb and
        // Giantizer with the level-two and level-three fields as their numbers. None of the Robot
        // lists gets an Empty entry.
        selection.CreateRandomElement(list, "RocketLauncher", 3);
        list = selection.CreateRandomList("Robot2", "Agents", "");
        selection.CreateRandomElement(list, "TimeBomb", selection.emptyStandard2);
        list = selection.CreateRandomList("Robot3", "Agents", "");
        selection.CreateRandomElement(list, "Giantizer", selection.emptyStandard3);
        list = selection.CreateRandomList("RobotPlayer1", "Agents", "");
        // The RobotPlayer lists use the plain Empty-only pattern, unlike the Robot lists above.
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("RobotPlayer2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("RobotPlayer3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Scientist1", "Agents", "");
        selection.CreateRandomElement(list, "Science", 3);
        list = selection.CreateRandomList("Scientist2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // Scientist2 splits the remainder between Science and Tech in truncated halves, as Doctor2
        // does.
        selection.CreateRandomElement(list, "Science", (10 - selection.emptyStandard2) / 2);
        selection.CreateRandomElement(list, "Tech", (10 - selection.emptyStandard2) / 2);
        list = selection.CreateRandomList("Scientist3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // Scientist3 gives the full remainder to Tech alone.
        selection.CreateRandomElement(list, "Tech", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("Shopkeeper1", "Agents", "");
        // Shopkeeper1 has Empty only, with 10.
        selection.CreateRandomElement(list, "Empty", 10);
        list = selection.CreateRandomList("Shopkeeper2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Shopkeeper3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Slave1", "Agents", "");
        selection.CreateRandomElement(list, "Rock", 3);
        selection.CreateRandomElement(list, "Food", 3);
        // Slave1 has Rock, Food and Lockpick at 3 each, summing to 9, with no Empty entry.
        selection.CreateRandomElement(list, "Lockpick", 3);
        list = selection.CreateRandomList("Slave2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Slave3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Slavemaster1", "Agents", "");
        // Slavemaster1 has Empty only, with 10, and the higher levels use the plain field pattern.
        selection.CreateRandomElement(list, "Empty", 10);
        list = selection.CreateRandomList("Slavemaster2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Slavemaster3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Soldier1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        // Soldier1 gives Empty and Grenade equal numbers of 3.
        selection.CreateRandomElement(list, "Grenade", 3);
        list = selection.CreateRandomList("Soldier2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // Grenade takes the level-two remainder, while Soldier3 gives its remainder to Medical.
        selection.CreateRandomElement(list, "Grenade", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Soldier3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        selection.CreateRandomElement(list, "Medical", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("Thief1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        // Thief1 gives Empty and Lockpick 3 each. Thief2 below drops Lockpick.
        selection.CreateRandomElement(list, "Lockpick", 3);
        list = selection.CreateRandomList("Thief2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Thief3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // SafeCrackingTool takes the whole level-three remainder, so the pair sums to 10.
        selection.CreateRandomElement(list, "SafeCrackingTool", 10 - selection.emptyStandard3);
        list = selection.CreateRandomList("Mafia1", "Agents", "");
        // The Mafia family repeats the Gangbanger numbers: Alcohol and Drugs at 3, then Empty
        // only, then a truncated split of the level-three remainder.
        selection.CreateRandomElement(list, "Alcohol", 3);
        selection.CreateRandomElement(list, "Drugs", 3);
        list = selection.CreateRandomList("Mafia2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Mafia3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        selection.CreateRandomElement(list, "Alcohol", (10 - selection.emptyStandard3) / 2);
        selection.CreateRandomElement(list, "Drugs", (10 - selection.emptyStandard3) / 2);
        list = selection.CreateRandomList("Mayor1", "Agents", "");
        // The Mayor lists use the plain Empty-only pattern with 3, emptyStandard2 and
        // emptyStandard3.
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("Mayor2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Mayor3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("UpperCruster1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        selection.CreateRandomElement(list, "Food", 3);
        // UpperCruster1 adds Empty 3, Food 3 and Everyday 1, the same shape and total of 7 as
        // Hobo1.
        selection.CreateRandomElement(list, "Everyday", 1);
        list = selection.CreateRandomList("UpperCruster2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // Tool fills the level-two remainder, while UpperCruster3 keeps Empty alone.
        selection.CreateRandomElement(list, "Tool", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("UpperCruster3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Vampire1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("Vampire2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        // Vampire2 gives the remainder to Weird, so Empty and Weird sum to 10.
        selection.CreateRandomElement(list, "Weird", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Vampire3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Werewolf1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("Werewolf2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Werewolf3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // The WerewolfB family repeats the Werewolf numbers under its own names.
        list = selection.CreateRandomList("WerewolfB1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("WerewolfB2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("WerewolfB3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        list = selection.CreateRandomList("Worker1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 10);
        // Worker1 pairs Empty 10 with Wrench 3. It is the only level-one list here that uses the
        // literal 10 alongside another entry.
        selection.CreateRandomElement(list, "Wrench", 3);
        list = selection.CreateRandomList("Worker2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        selection.CreateRandomElement(list, "Tool", 10 - selection.emptyStandard2);
        list = selection.CreateRandomList("Worker3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
        // Worker3 gives the level-three remainder to Medical, while Worker2 above gives its
        // remainder to Tool.
        selection.CreateRandomElement(list, "Medical", 10 - selection.emptyStandard3);
        // The Zombie family ends the method with the plain pattern of Empty only, with 3,
        // emptyStandard2 and emptyStandard3. Nothing is returned, so callers see only what these
        // calls did through the component.
        list = selection.CreateRandomList("Zombie1", "Agents", "");
        selection.CreateRandomElement(list, "Empty", 3);
        list = selection.CreateRandomList("Zombie2", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard2);
        list = selection.CreateRandomList("Zombie3", "Agents", "");
        selection.CreateRandomElement(list, "Empty", selection.emptyStandard3);
    }
}
