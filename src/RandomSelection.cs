/*
 * Keeps named lists of weighted names and draws from them. A RandomList holds a working pool with
 * one entry per unit of weight in random order, plus definitions used to rebuild the pool once it
 * empties. RandomSelection stores lists by name in randomListTable, fills its tables through
 * helper classes in LoadRandomnessEarly and LoadRandomness (reusing session tables when present),
 * and RandomSelect draws a name, following it into another list whenever the drawn name is itself
 * a list name.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class RandomList {
    public string rName;
    public string rCategory;
    public string rObjectType;
    public List<RandomElement> elementList = new List<RandomElement>();
    public List<RandomElement> elementListDefinition = new List<RandomElement>();
}
[System.Serializable]
public class RandomElement {
    public string rName;
    public int rChance;
}
public class RandomSelection : MonoBehaviour {
    public GameController gc;
    public bool setupRandomness;
    public int tier1Standard;
    public int tier2Standard;
    public int tier3Standard;
    public int emptyStandard2;
    public int emptyStandard3;
    public Dictionary<string, RandomList> randomListTable = new Dictionary<string, RandomList>();
    public Dictionary<string, RandomList> randomListTableStatic = new Dictionary<string, RandomList>();
    public bool loadedRandomnessEarly;
    public bool loadedRandomness;
    /// <summary>
    /// Set when a multiplayer session's tables are adopted, so later CreateRandomElement calls stop
    /// appending to the static lists.
    /// </summary>
    public bool dontAddToStatic;
    void Awake() {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        tier1Standard = 10;
        tier2Standard = 7;
        tier3Standard = 3;
        emptyStandard2 = 5;
        emptyStandard3 = 8;
    }
    /// <summary>
    /// Calling this twice throws, because CreateRandomList registers names with Dictionary.Add.
    /// </summary>
    public void LoadRandomnessEarly() {
        loadedRandomnessEarly = true;
        RandomFloorsWalls randomFloorWall = new RandomFloorsWalls();
        RandomScenarios randomscenario = new RandomScenarios();
        RandomWalls randomWall = new RandomWalls();
        randomFloorWall.fillFloorsWalls();
        randomscenario.fillScenarios();
        randomWall.fillWalls();
        fillObjects();
    }
    public void LoadRandomness() {
        loadedRandomness = true;
        // In single-player with non-empty session tables, the session's dictionaries are taken
        // over and no fill runs.
        if(gc.sessionData.gotData && !gc.multiplayerMode && gc.sessionData.randomListTable.Count != 0) {
            this.randomListTable = (gc.sessionData.randomListTable);
            this.randomListTableStatic = (gc.sessionData.randomListTableStatic);
        } else {
            // setupRandomness blocks a second fill, which would throw on duplicate list names.
            if(!setupRandomness) {
                // In multiplayer the session tables are adopted but the fills still run;
                // CreateRandomList then stores only lists in its four listed categories, so the
                // other lists stay detached from the adopted tables.
                if(gc.sessionData.gotData && gc.multiplayerMode && gc.sessionData.randomListTable.Count != 0) {
                    this.randomListTable = (gc.sessionData.randomListTable);
                    this.randomListTableStatic = (gc.sessionData.randomListTableStatic);
                    dontAddToStatic = true;
                }
                RandomItems randomItems = new RandomItems();
                RandomObjectItems randomObjectItems = new RandomObjectItems();
                RandomAgentItems randomAgentItems = new RandomAgentItems();
                RandomAgentWeapons randomAgentWeapons = new RandomAgentWeapons();
                RandomAgents randomAgents = new RandomAgents();
                RandomObjects randomObjects = new RandomObjects();
                RandomQuests randomQuests = new RandomQuests();
                RandomSkinHair randomSkinHair = new RandomSkinHair();
                RandomLights randomLights = new RandomLights();
                RandomOther randomOther = new RandomOther();
                randomItems.fillItems();
                randomObjectItems.fillObjectItems();
                randomAgentItems.fillAgentItems();
                randomAgentWeapons.fillAgentWeapons();
                randomAgents.fillAgents();
                randomObjects.fillObjects();
                randomQuests.fillQuests();
                randomSkinHair.fillSkinHair();
                randomLights.fillLights();
                randomOther.fillOther();
                setupRandomness = true;
            }
        }
    }
    // Use this for initialization
    void Start() {
    }
    public string RandomSelect(string rName, string rCategory) {
        string rResultName = "";
        string rObject = "";
        RandomList randomList = randomListTable[rName];
        // A request for a non-"Items" category that lands on an "Items" list whose object type
        // isn't "Item" returns the list's own name without drawing.
        if(rCategory != "Items" && randomList.rCategory == "Items" && randomList.rObjectType != "Item") {
            rResultName = rName;
        } else {
            bool gotAllChildren = false;
            // With gc.streamingWorld set, a uniform random index is read and the pool is left
            // intact, so each name's chance is its copy count over the pool size, e.g. 2 of 20.
            if(gc.streamingWorld) {
                gotAllChildren = true;
            }
            if(gotAllChildren) {
                int rNumber = Random.Range(0, randomList.elementList.Count);
                rResultName = randomList.elementList[rNumber].rName;
                rObject = randomList.elementList[rNumber].rName;
                try {
                    rResultName = RandomSelect(rObject, rCategory);
                } catch {
                }
            } else {
                // Otherwise the first entry is removed, so over one full pool each name comes out
                // exactly as often as its weight.
                rResultName = randomList.elementList[0].rName;
                rObject = randomList.elementList[0].rName;
                randomList.elementList.RemoveAt(0);
                // After the last entry is taken, the pool is rebuilt from the definitions at
                // random positions, as CreateRandomElement first built it.
                if(randomList.elementList.Count == 0) {
                    foreach(RandomElement randomElement in randomList.elementListDefinition) {
                        for(int n = 0; n < (randomElement.rChance); n++) {
                            randomList.elementList.Insert(Random.Range(0, randomList.elementList.Count + 1), randomElement);
                        }
                    }
                }
                // The drawn name is tried as a list name; if no such list exists the lookup
                // throws, the catch swallows it, and the drawn name stands.
                try {
                    rResultName = RandomSelect(rObject, rCategory);
                } catch {
                }
            }
        }
        // rObject is left unset only by the "Items" shortcut, which therefore returns rName.
        if(rObject == "") {
            rResultName = rName;
        }
        return rResultName;
    }
    public RandomList CreateRandomList(string rName, string rCategory, string rObjectType) {
        RandomList newList = new RandomList();
        RandomList newStaticList = new RandomList();
        // A list is stored outside multiplayer, without session data, with an empty session table,
        // or for the four listed categories; otherwise the returned list is never stored.
        if(!gc.multiplayerMode || !gc.sessionData.gotData || gc.sessionData.randomListTable.Count == 0 || (rCategory == "RandomFloorWall" || rCategory == "Scenarios" || rCategory == "Walls" || rCategory == "Basic")) {
            // Dictionary.Add throws on a repeated name, while the static table keeps its first
            // list for a name.
            randomListTable.Add(rName, newList);
            if(!randomListTableStatic.ContainsKey(rName)) {
                randomListTableStatic.Add(rName, newStaticList);
            }
        }
        newList.rName = rName;
        newList.rCategory = rCategory;
        newList.rObjectType = rObjectType;
        newStaticList.rName = rName;
        newStaticList.rCategory = rCategory;
        newStaticList.rObjectType = rObjectType;
        return newList;
    }
    public RandomElement CreateRandomElement(RandomList rList, string rName, int rChance) {
        RandomElement newElement = new RandomElement();
        newElement.rName = rName;
        newElement.rChance = rChance;
        if(!rList.elementListDefinition.Contains(newElement)) {
            rList.elementListDefinition.Add(newElement);
        }
        for(int n = 0; n < (rChance); n++) {
            // Each copy goes to a random slot from 0 to Count inclusive, so the pool ends up
            // shuffled; weights 2 and 18 give 20 entries in random order.
            rList.elementList.Insert(Random.Range(0, rList.elementList.Count + 1), newElement);
        }
        if(!dontAddToStatic) {
            // Needs a list of this name in gc.rnd's randomListTableStatic, or the indexer throws
            // KeyNotFoundException.
            gc.rnd.randomListTableStatic[rList.rName].elementList.Add(newElement);
        }
        return newElement;
    }
    /// <summary>
    /// Registers a "Test" list with two equal-weight names and a list under the empty name, both in
    /// the always-stored "Basic" category.
    /// </summary>
    public void fillObjects() {
        RandomList rList;
        rList = CreateRandomList("Test", "Basic", "Object");
        CreateRandomElement(rList, "TrashCan", 30);
        CreateRandomElement(rList, "Computer", 30);
        rList = CreateRandomList("", "Basic", "Object");
        CreateRandomElement(rList, "Normal", 30);
    }
}
