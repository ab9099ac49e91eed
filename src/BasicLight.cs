/*
 * Places a light for a spawner according to the game's lighting setting. GetInfo caches references
 * and fills a palette of colours, and must run before Spawn, which reads gc. Spawn skips lights
 * meant for the other lighting level, swaps the medium-light width and height when the chunk is
 * rotated, then either takes a light from a reusable pool in a streaming world or instantiates
 * one, and hands it to SetLightRealDetails.
 */
using UnityEngine;

public class BasicLight : MonoBehaviour
{
    GameController gc;
    GameResources gr;
    public RandomSelection rnd;
    public GameObject chunkPrefab;
    public LoadLevel loadLevel;
    public TileInfo tileInfo;
    public tk2dTileMap tilemapWalls;
    Color32 defaultColor;
    Color32 labColor;
    Color32 homeColor;
    Color32 whiteColor;
    Color32 redColor;
    Color32 pinkColor;
    Color32 pinkWhiteColor;
    Color32 purpleColor;
    Color32 blueColor;
    Color32 cyanColor;
    Color32 greenColor;
    Color32 cyanGreenColor;
    Color32 poolColor;
    Color32 zooColor;
    Color32 lightBlueColor;
    Color32 homeColorUptown;
    Color32 fireStationColor;

    public void GetInfo()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();
        tilemapWalls = tileInfo.tilemapWalls;
        defaultColor = new Color32(161, 161, 161, 105);
        labColor = new Color32(0, 213, 255, 105);
        labColor = new Color32(0, 213, 255, 64);
        labColor = new Color32(64, 224, 255, 180);
        homeColor = new Color32(129, 67, 0, 149);
        homeColor = new Color32(227, 163, 23, 149);
        homeColor = new Color32(199, 174, 120, 60);
        homeColor = new Color32(199, 174, 120, 160);
        whiteColor = new Color32(255, 255, 255, 120);
        redColor = new Color32(159, 0, 0, 200);
        pinkColor = new Color32(159, 0, 148, 200);
        pinkWhiteColor = new Color32(208, 163, 255, 120);
        purpleColor = new Color32(111, 0, 159, 200);
        blueColor = new Color32(62, 62, 255, 200);
        cyanColor = new Color32(0, 113, 159, 200);
        greenColor = new Color32(0, 159, 60, 200);
        cyanGreenColor = new Color32(00, 180, 143, 200);
        poolColor = new Color32(0, 213, 255, 85);
        zooColor = new Color32(0, 255, 181, 85);
        lightBlueColor = new Color32(124, 151, 189, 180);
        homeColorUptown = new Color32(205, 173, 219, 85);
        fireStationColor = new Color32(125, 87, 248, 111);
    }

    public void Spawn(SpawnerBasic spawner, string lightRealName, Vector2 myPos, Vector2 myScale, Chunk startingChunkReal)
    {
        Chunk startingChunk = startingChunkReal;

        // A client marks the spawner as spawned but still places the light locally, unless level
        // setup has reached startedSetupMore outside a streaming world.
        if (!gc.serverPlayer)
        {
            spawner.spawned = true;

            if (gc.loadLevel.startedSetupMore && !gc.streamingWorld)
            {
                return;
            }
        }

        if (gc.streamingWorld)
        {
            myPos = new Vector2(myPos.x - 0.64f, myPos.y - 0.64f);
        }

        Vector3 newPos = new Vector3(myPos.x, myPos.y, -0.5f);
        GameObject newlight = null;

        //Don't spawn high def lights in medium lighting, and vice versa
        if ((gc.lightingType == "Med" && spawner.onlyFull == true) || (gc.lightingType == "Full" && spawner.onlyMed == true))
        {
            return;
        }

        //Use separate light X/Y sizes for medium-sized light
        if (gc.lightingType == "Med" && spawner.lightSizeMedX != 0 && spawner.lightSizeMedY != 0)
        {
            // The direction starts at N, so the X mirror never changes it. After the Y mirror and
            // rotation it ends as E or W only when chunkRotate is 1 and skipRotations is off.
            // Example: a Y-mirrored, rotated chunk goes N to S to E.
            string thisDir = "N";

            if (startingChunk.chunkDirX == "Reverse" && !spawner.skipRotations)
            {
                switch (thisDir)
                {
                    case "N":
                        thisDir = "N";
                        break;
                    case "S":
                        thisDir = "S";
                        break;
                    case "E":
                        thisDir = "W";
                        break;
                    case "W":
                        thisDir = "E";
                        break;
                }
            }

            if (startingChunk.chunkDirY == "Reverse" && !spawner.skipRotations)
            {
                switch (thisDir)
                {
                    case "N":
                        thisDir = "S";
                        break;
                    case "S":
                        thisDir = "N";
                        break;
                    case "E":
                        thisDir = "E";
                        break;
                    case "W":
                        thisDir = "W";
                        break;
                }
            }

            if (startingChunk.chunkRotate == 1 && !spawner.skipRotations)
            {
                switch (thisDir)
                {
                    case "N":
                        thisDir = "W";
                        break;
                    case "S":
                        thisDir = "E";
                        break;
                    case "E":
                        thisDir = "N";
                        break;
                    case "W":
                        thisDir = "S";
                        break;
                }
            }

            if (thisDir == "E" || thisDir == "W")
            {
                // The swap is written back into the spawner's fields, so the sizes stay swapped
                // for anything that reads them later.
                int tempX = spawner.lightSizeMedX;
                spawner.lightSizeMedX = spawner.lightSizeMedY;
                spawner.lightSizeMedY = tempX;
            }
        }

        // Any other lighting type creates no light, but the spawner is still marked as spawned.
        if (gc.lightingType == "Full" || gc.lightingType == "Med")
        {
            if (gc.streamingWorld)
            {
                // Lights are pooled in lightReal2List, with the iterator counting how many have
                // been used so far. When it reaches the count a new light is added; then the entry
                // at the iterator is activated, moved and the iterator advanced. Example: count 3
                // and iterator 3 add a fourth light, count becomes 4, index 3 is used, iterator
                // becomes 4.
                if (gc.streamingWorldController.lightReal2Iterator >= gc.streamingWorldController.lightReal2Count)
                {
                    newlight = Instantiate(gc.spawnerMain.lightReal2Prefab, newPos, Quaternion.Euler(0, 0, 0));
                    gc.streamingWorldController.lightReal2List.Add(newlight);
                    gc.streamingWorldController.lightReal2Count++;
                }


                gc.streamingWorldController.lightReal2List[gc.streamingWorldController.lightReal2Iterator].SetActive(true);
                newlight = gc.streamingWorldController.lightReal2List[gc.streamingWorldController.lightReal2Iterator];

                if (newlight.transform.position != newPos)
                {
                    newlight.transform.position = newPos;
                }

                gc.streamingWorldController.lightReal2Iterator++;
            }
            else
            {
                newlight = Instantiate(gc.spawnerMain.lightReal2Prefab, newPos, Quaternion.Euler(0, 0, 0));
            }

            LightReal lightScript = newlight.GetComponent<LightReal>();

            // Both the spawner's startingChunk and the chunk object are passed, along with the
            // medium sizes as possibly swapped above.
            gc.spawnerMain.SetLightRealDetails(lightScript, newlight, spawner.startingChunk, startingChunk, spawner.lightSize, spawner.lightSizeMedX, spawner.lightSizeMedY, lightRealName);

            // Only lights placed in a streaming world are started explicitly here.
            if (gc.streamingWorld)
            {
                lightScript.StartLight();
            }
        }

        spawner.spawned = true;
    }
}
