/*
 * Registers named floor and wall lists with the RandomSelection component, which it looks up on
 * "ScriptObject" the same way RandomAgents does. fillFloorsWalls fetches the component once. Then,
 * list by list, it calls CreateRandomList and adds entries to the RandomList it got back through
 * CreateRandomElement, each entry a string and an integer. Every list uses category
 * "RandomFloorWall" and third argument "RandomFloorsWalls", where the agent lists pass "Agents"
 * and an empty string. Most entries are digit strings passed as text rather than numbers, but the
 * last two lists use words instead.
 */
using UnityEngine;

public class RandomFloorsWalls
{
    /// <summary>
    /// This method has the same precondition as fillAgents: an active GameObject named
    /// "ScriptObject" must exist. Otherwise GameObject.Find yields null and the GetComponent call
    /// throws before any list is created. Nothing is returned, and every effect comes from the
    /// calls on the component.
    /// </summary>
    public void fillFloorsWalls()
    {
        var RandomSelection1 = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();

        // tempRandomList1 always holds the list created last, so each block of CreateRandomElement
        // calls belongs to the CreateRandomList just above it. A string such as "0", which appears
        // in WallTiles, HoleTiles, WaterTiles, IceTiles, FloorTiles and FloorTilesMain, is passed
        // again for each list.
        RandomList tempRandomList1 = RandomSelection1.CreateRandomList("WallTiles", "RandomFloorWall", "RandomFloorsWalls");
        // WallTiles holds "0" and "3" through "6", each at 5, so its five entries split a total of
        // 25 evenly.
        RandomSelection1.CreateRandomElement(tempRandomList1, "0", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "3", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "4", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "5", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "6", 5);

        // HoleTiles and FloorTiles share "0", "15", "16" and "17"; beyond those, HoleTiles adds
        // "14" and FloorTiles adds "18". All ten entries carry 5.
        tempRandomList1 = RandomSelection1.CreateRandomList("HoleTiles", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "0", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "14", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "15", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "16", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "17", 5);

        // WaterTiles and IceTiles pass identical entries, "0" through "4" at 5 each, so only the
        // list name tells them apart.
        tempRandomList1 = RandomSelection1.CreateRandomList("WaterTiles", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "0", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "2", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "3", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "4", 5);

        tempRandomList1 = RandomSelection1.CreateRandomList("IceTiles", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "0", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "2", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "3", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "4", 5);

        tempRandomList1 = RandomSelection1.CreateRandomList("FloorTiles", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "0", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "15", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "16", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "17", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "18", 5);

        // FloorTilesMain sets up the 16-entry pattern that FloorTilesDowntown, FloorTilesWealthy
        // and FloorTilesMayor repeat. Positions 0–4, 8 and 12 get 5 and the other nine positions
        // get 1, for a total of 44. Its strings run from "0" to "13" and are followed by "130" and
        // "131".
        tempRandomList1 = RandomSelection1.CreateRandomList("FloorTilesMain", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "0", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "2", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "3", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "4", 5);
        // From "5" onward, runs of 1 alternate with single 5s: "5"–"7" get 1, "8" gets 5, "9"–"11"
        // get 1, "12" gets 5, then "13", "130" and "131" get 1.
        RandomSelection1.CreateRandomElement(tempRandomList1, "5", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "6", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "7", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "8", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "9", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "10", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "11", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "12", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "13", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "130", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "131", 1);

        // FloorTilesIndustrial works on a much larger scale. Twelve entries get 20, "293", "301"
        // and "303" get 2 each and "294" gets 1. The total is 247, of which the four small entries
        // make up just 7.
        tempRandomList1 = RandomSelection1.CreateRandomList("FloorTilesIndustrial", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "292", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "293", 2);
        RandomSelection1.CreateRandomElement(tempRandomList1, "294", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "295", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "296", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "297", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "298", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "299", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "300", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "301", 2);
        RandomSelection1.CreateRandomElement(tempRandomList1, "302", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "303", 2);
        RandomSelection1.CreateRandomElement(tempRandomList1, "304", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "305", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "306", 20);
        RandomSelection1.CreateRandomElement(tempRandomList1, "307", 20);

        // FloorTilesOutdoor covers the 16 consecutive strings "328" to "343", all at 5, for a
        // total of 80.
        tempRandomList1 = RandomSelection1.CreateRandomList("FloorTilesOutdoor", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "328", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "329", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "330", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "331", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "332", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "333", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "334", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "335", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "336", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "337", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "338", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "339", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "340", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "341", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "342", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "343", 5);

        // FloorTilesDowntown repeats the FloorTilesMain pattern over "364" to "379": "364"–"368",
        // "372" and "376" get 5, the other nine get 1, and the total is 44.
        tempRandomList1 = RandomSelection1.CreateRandomList("FloorTilesDowntown", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "364", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "365", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "366", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "367", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "368", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "369", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "370", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "371", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "372", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "373", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "374", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "375", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "376", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "377", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "378", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "379", 1);

        // FloorTilesWealthy follows the same pattern over "400" to "415": "400"–"404", "408" and
        // "412" get 5, the rest get 1, and the total is 44.
        tempRandomList1 = RandomSelection1.CreateRandomList("FloorTilesWealthy", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "400", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "401", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "402", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "403", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "404", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "405", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "406", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "407", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "408", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "409", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "410", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "411", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "412", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "413", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "414", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "415", 1);

        // FloorTilesMayor follows the pattern again over the four-digit strings "1320" to "1335",
        // also for a total of 44; these are passed as plain text like the shorter ones.
        tempRandomList1 = RandomSelection1.CreateRandomList("FloorTilesMayor", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "1320", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1321", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1322", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1323", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1324", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1325", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1326", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1327", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1328", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1329", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1330", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1331", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1332", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1333", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1334", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "1335", 1);

        // FloorTilesBuilding gives five strings, "111" and "126" through "129", the same 5 each,
        // for a total of 25.
        tempRandomList1 = RandomSelection1.CreateRandomList("FloorTilesBuilding", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "111", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "126", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "127", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "128", 5);
        RandomSelection1.CreateRandomElement(tempRandomList1, "129", 5);

        // Rug switches from digit strings to names. Its four entries each carry 1, so no entry's
        // integer is larger than another's and the total is 4.
        tempRandomList1 = RandomSelection1.CreateRandomList("Rug", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "PurpleRug", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "BlueRug", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "DarkBlueRug", 1);
        RandomSelection1.CreateRandomElement(tempRandomList1, "RedRug", 1);

        // Disposal is the last list registered. Hole and FlamePit both get 3, so the total is 6,
        // split evenly between the two entries.
        tempRandomList1 = RandomSelection1.CreateRandomList("Disposal", "RandomFloorWall", "RandomFloorsWalls");
        RandomSelection1.CreateRandomElement(tempRandomList1, "Hole", 3);
        RandomSelection1.CreateRandomElement(tempRandomList1, "FlamePit", 3);


    }

}
