/*
 * Draws a 160 by 160 pixel map of the level's tiles into a texture and shows it on two instances
 * of this component: a small map and a big map. Awake finds the canvases and player markers. Start
 * creates the texture and, on the small instance only, starts a coroutine that lays the map out
 * for the current co-op or split-screen mode once loading finishes. UpdateMiniMap repaints every
 * pixel from wall and tile data, gives the same new sprite to both instances and places the start
 * and end markers on both. Update converts agent world positions to marker positions each frame,
 * and in a streaming world the small instance also scrolls both maps with the player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Minimap : MonoBehaviour
{
    private GameController gc;
    public GameResources gr;
    public GameObject go;
    private TileInfo tileInfo;
    public LoadLevel loadLevel;
    public Image image;
    public RectTransform playerMarker;
    public RectTransform playerMarker2;
    public RectTransform playerMarker3;
    public RectTransform playerMarker4;
    public RectTransform playerMarker5;
    public Agent playerMarkerAgent;
    public Agent playerMarker2Agent;
    public Agent playerMarker3Agent;
    public Agent playerMarker4Agent;
    public Agent playerMarker5Agent;
    public Image startingChunk;
    public Image endingChunk;
    /// <summary>
    /// Big map instance, taken from the game controller in Start. UpdateMiniMap and the texture
    /// methods also write the sprite and the start and end markers to it, so they need Start to
    /// have run first.
    /// </summary>
    private Minimap minimapBig;
    /// <summary>
    /// True only on the instance the game controller names as its big map. It selects the 5x marker
    /// scale in Update and skips the layout coroutine in Start.
    /// </summary>
    public bool isMinimapBig;

    /// <summary>
    /// Created in Start. Pixel (x, y) is tile (x, y) in a fixed level, or a tile in the 10 by 10
    /// chunk window around the player in a streaming world.
    /// </summary>
    private Texture2D texture;

    public Color waterColor;
    public Color windowColor;
    public Color blackColor;
    public Color grayColor;

    public Canvas canvas;
    public CanvasGroup canvasGroup;

    public Vector3 originalPosition;
    public Transform tr;
    /// <summary>
    /// Chunk offset of the streaming window, seeded in Awake. UpdateMiniMap moves it opposite to
    /// the player's chunk steps, so moving two chunks right lowers x by 2.
    /// </summary>
    public Vector2 streamingPos;
    /// <summary>
    /// Last player position scaled by 1.5 for the small map and by 5 for the big one. Update keeps
    /// these so each frame scrolls the maps only by the change since the previous frame. Both start
    /// at zero.
    /// </summary>
    Vector2 previousStreamingPos;
    Vector2 previousStreamingPosBig;
    /// <summary>
    /// Player chunk coordinates seen by the previous UpdateMiniMap call, used to count how many
    /// chunks the player crossed.
    /// </summary>
    int previousPlayerWorldPosX;
    int previousPlayerWorldPosY;

    void Awake()
    {
        gc = GameController.gameController;
        gr = gc.gameResources;
        go = gameObject;

        // Only an object named exactly Minimap holds its own Canvas and CanvasGroup. Any other
        // name reads them from the parent, and Update and the layout coroutine then use them for
        // visibility.
        if (name == "Minimap")
        {
            canvas = GetComponent<Canvas>();
            canvasGroup = GetComponent<CanvasGroup>();
        }
        else//this.gameObject.name == "MinimapBig"
        {
            canvas = this.transform.parent.GetComponent<Canvas>();
            canvasGroup = this.transform.parent.GetComponent<CanvasGroup>();
        }
        tileInfo = gc.scriptObject.GetComponent<TileInfo>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();

        // Dividing by 256 gives channel values of 0.25 and 0.375. Water and barrier tiles
        // therefore draw darker than windows, and both fall between black walls and the 0.5 gray
        // floor.
        waterColor = new Color(64f / 256f, 64f / 256f, 64f / 256f, 1);
        windowColor = new Color(96f / 256f, 96f / 256f, 96f / 256f, 1);
        blackColor = Color.black;
        grayColor = Color.gray;

        tr = transform;
        // The editor position is kept so the layout modes that reuse it, or negate its y, all
        // start from the same point.
        originalPosition = tr.localPosition;

        // In a streaming world the map starts shifted 120 units down and left. UpdateMiniMap and
        // Update then move it relative to this point.
        if (gc.streamingWorld)
        {
            tr.localPosition = new Vector2(tr.localPosition.x - 120f, tr.localPosition.y - 120f);
        }

        // Markers are looked up in Awake so that Start, which rescales them, can rely on the
        // fields being set.
        SetupPlayerMarkers();

        streamingPos = new Vector2(gc.streamingWorldController.GetWorldChunkPos(4), gc.streamingWorldController.GetWorldChunkPos(4));
    }

    /// <summary>
    /// Finds the marker children by name and hides those the current mode does not use. Outside
    /// multiplayer, markers 1 to 4 are found, markers 3 and 4 get the third and fourth minimap
    /// images, and solo play hides marker 2.
    /// </summary>
    public void SetupPlayerMarkers()
    {
        if (!gc.multiplayerMode)
        {
            playerMarker = transform.Find("PlayerMarker").GetComponent<RectTransform>();
            playerMarker2 = transform.Find("PlayerMarker2").GetComponent<RectTransform>();
            playerMarker3 = transform.Find("PlayerMarker3").GetComponent<RectTransform>();
            playerMarker4 = transform.Find("PlayerMarker4").GetComponent<RectTransform>();
            // On the big map each marker's sprite sits on an Image1 child instead of on the marker
            // itself.
            if (name.Contains("Big"))
            {
                playerMarker3.transform.Find("Image1").GetComponent<Image>().sprite = gr.minimapImages[2];
                playerMarker4.transform.Find("Image1").GetComponent<Image>().sprite = gr.minimapImages[3];
            }
            else
            {
                playerMarker3.GetComponent<Image>().sprite = gr.minimapImages[2];
                playerMarker4.GetComponent<Image>().sprite = gr.minimapImages[3];
            }

            if (!gc.coopMode && !gc.fourPlayerMode)
            {
                playerMarker2 = transform.Find("PlayerMarker2").GetComponent<RectTransform>();
                playerMarker2.gameObject.SetActive(false);
            }
        }

        // Multiplayer, or a local game with no session data, no debug mode and no started game,
        // begins with only marker 1 visible. Markers 3 to 5 are shown later by
        // SetPlayerMarkerActive as agents are bound. Otherwise four-player mode hides marker 5 and
        // every other mode hides markers 3, 4 and 5.
        if (gc.multiplayerMode || (!gc.sessionData.gotData && !gc.debugMode && !gc.sessionDataBig.startedGame))
        {
            playerMarker = transform.Find("PlayerMarker").GetComponent<RectTransform>();
            playerMarker3 = transform.Find("PlayerMarker3").GetComponent<RectTransform>();
            playerMarker4 = transform.Find("PlayerMarker4").GetComponent<RectTransform>();
            playerMarker5 = transform.Find("PlayerMarker5").GetComponent<RectTransform>();
            playerMarker3.gameObject.SetActive(false);
            playerMarker4.gameObject.SetActive(false);
            playerMarker5.gameObject.SetActive(false);

            playerMarker2 = transform.Find("PlayerMarker2").GetComponent<RectTransform>();
            playerMarker2.gameObject.SetActive(false);

            // In multiplayer, markers 3 and 4 use images one index lower than in local play.
            if (gc.multiplayerMode)
            {
                if (name.Contains("Big"))
                {
                    playerMarker3.transform.Find("Image1").GetComponent<Image>().sprite = gr.minimapImages[1];
                    playerMarker4.transform.Find("Image1").GetComponent<Image>().sprite = gr.minimapImages[2];
                }
                else
                {
                    playerMarker3.GetComponent<Image>().sprite = gr.minimapImages[1];
                    playerMarker4.GetComponent<Image>().sprite = gr.minimapImages[2];
                }
            }
        }
        else
        {
            if (gc.fourPlayerMode)
            {
                transform.Find("PlayerMarker5").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("PlayerMarker3").gameObject.SetActive(false);
                transform.Find("PlayerMarker4").gameObject.SetActive(false);
                transform.Find("PlayerMarker5").gameObject.SetActive(false);
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        minimapBig = gc.minimapBig;
        if (minimapBig == this)
        {
            isMinimapBig = true;
        }

        // The small map draws into a child named MinimapImage, while the big map shows the texture
        // on its own Image.
        if (!isMinimapBig)
        {
            image = transform.Find("MinimapImage").GetComponent<Image>();
        }
        else//isMinimapBig = true
        {
            image = GetComponent<Image>();
        }

        // Point filtering keeps each tile pixel a hard-edged square when the 160 pixel texture is
        // stretched over the map.
        texture = new Texture2D(160, 160);
        texture.filterMode = FilterMode.Point;
        
        startingChunk = transform.Find("StartingChunk").GetComponent<Image>();
        endingChunk = transform.Find("EndingChunk").GetComponent<Image>();

        // The start and end markers stay hidden until UpdateMiniMap or the late coroutines place
        // them. Their QuestMarkerSmall labels come from the name database, keyed by each object's
        // own name.
        startingChunk.gameObject.SetActive(false);
        endingChunk.gameObject.SetActive(false);
        startingChunk.GetComponent<QuestMarkerSmall>().NetworkmarkerName = gc.nameDB.GetName(startingChunk.name, "Interface");
        endingChunk.GetComponent<QuestMarkerSmall>().NetworkmarkerName = gc.nameDB.GetName(endingChunk.name, "Interface");

        // The big map enlarges its markers 1.5 times. Only the markers the mode uses are scaled,
        // the same ones SetupPlayerMarkers keeps.
        if (isMinimapBig)
        {
            float playerMarkerScale = 1.5f;
            playerMarker.localScale = new Vector3(playerMarkerScale, playerMarkerScale, 1f);
            startingChunk.transform.localScale = new Vector3(playerMarkerScale, playerMarkerScale, 1f);
            endingChunk.transform.localScale = new Vector3(playerMarkerScale, playerMarkerScale, 1f);

            if (gc.coopMode || gc.fourPlayerMode)
            {
                playerMarker2.localScale = new Vector3(playerMarkerScale, playerMarkerScale, 1f);
                if (gc.fourPlayerMode)
                {
                    playerMarker3.localScale = new Vector3(playerMarkerScale, playerMarkerScale, 1f);
                    playerMarker4.localScale = new Vector3(playerMarkerScale, playerMarkerScale, 1f);
                }
            }

            if (gc.multiplayerMode)
            {
                playerMarker3.localScale = new Vector3(playerMarkerScale, playerMarkerScale, 1f);
                playerMarker4.localScale = new Vector3(playerMarkerScale, playerMarkerScale, 1f);
                playerMarker5.localScale = new Vector3(playerMarkerScale, playerMarkerScale, 1f);
            }
        }
        else
        {
            // Only the small map runs the layout coroutine. The big map keeps its editor position.
            SetMinimapPosition();
        }
    }

    public void SetMinimapPosition()
    {
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject.
        go.SetActive(true);
        StartCoroutine(SetMinimapPosition2());
    }
    /// <summary>
    /// Lays out the small map for the current mode. If the level is still loading it waits until
    /// loading completes, otherwise it waits one frame, so layout always happens after the frame of
    /// the call. The branch is chosen by level type, then by the four-player, three-player and
    /// split-screen settings. The map is opened only when the minimap setting is AlwaysOn, but
    /// co-op or four-player games without a split layout close it.
    /// </summary>
    public IEnumerator SetMinimapPosition2()
    {
        //wait for loadcomplete
        if (!gc.loadComplete)
        {
            while (!gc.loadComplete)
            {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }

        if (gc.levelType == "Normal")
        {
            // On the title screen the map takes its editor position at normal size.
            if (gc.menuGUI.titleScreen)
            {
                transform.localPosition = originalPosition;
                transform.localScale = new Vector3(1f, 1f, 1f);
                if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    gc.mainGUI.openedMinimap = true;
                    go.SetActive(true);
                    gc.mainGUI.SetInterfaceActive("Minimap", true);
                    canvasGroup.alpha = 1f;
                }
            }
            else if (gc.fourPlayerMode && gc.sessionDataBig.threePlayer && gc.splitScreenModeFourPlayer == "Split")
            {
                // Three players in split screen: the map is placed at (480, -270) and drawn at
                // double size.
                transform.localPosition = new Vector3(480f, -270f, originalPosition.z);
                transform.localScale = new Vector3(2f, 2f, 1f);
                if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    gc.mainGUI.openedMinimap = true;
                    if (!gc.cinematic)
                    {
                        go.SetActive(true);
                    }
                    gc.mainGUI.SetInterfaceActive("Minimap", true);
                    canvasGroup.alpha = 1f;
                }
            }
            else if (gc.fourPlayerMode && gc.sessionDataBig.threePlayer && gc.splitScreenModeFourPlayer != "Split")
            {
                // Three players without split screen: the editor y position is negated and the map
                // is drawn at normal size.
                transform.localPosition = new Vector3(originalPosition.x, -originalPosition.y, originalPosition.z);
                transform.localScale = new Vector3(1f, 1f, 1f);
                if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    gc.mainGUI.openedMinimap = true;
                    if (!gc.cinematic)
                    {
                        go.SetActive(true);
                    }
                    gc.mainGUI.SetInterfaceActive("Minimap", true);
                    canvasGroup.alpha = 1f;
                }
            }
            else if (gc.fourPlayerMode && gc.splitScreenModeFourPlayer == "Split")
            {
                // Four players in split screen: the map is centered at the origin.
                transform.localPosition = new Vector3(0f, 0f, originalPosition.z);
                transform.localScale = new Vector3(1f, 1f, 1f);
                if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    gc.mainGUI.openedMinimap = true;
                    if (!gc.cinematic)
                    {
                        go.SetActive(true);
                    }
                    gc.mainGUI.SetInterfaceActive("Minimap", true);
                    canvasGroup.alpha = 1f;
                }
            }
            else
            {
                // This branch is taken in co-op when the split-screen setting is Split and there
                // is no ghost player, or when the splitScreen flag is set. The map is centered
                // horizontally and keeps its editor height.
                if (gc.coopMode && ((gc.splitScreenMode == "Split" && gc.ghostPlayer == null) || gc.splitScreen))
                {
                    transform.localPosition = new Vector3(0f, originalPosition.y, originalPosition.z);
                    transform.localScale = new Vector3(1f, 1f, 1f);
                    if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                    {
                        gc.mainGUI.openedMinimap = true;
                        if (!gc.cinematic)
                        {
                            go.SetActive(true);
                        }
                        gc.mainGUI.SetInterfaceActive("Minimap", true);
                        canvasGroup.alpha = 1f;
                    }
                }
                else
                {
                    // Co-op or four-player games without a split layout close the map whatever the
                    // minimap setting is.
                    if (gc.coopMode || gc.fourPlayerMode)
                    {
                        transform.localPosition = new Vector3(0f, originalPosition.y, originalPosition.z);
                        transform.localScale = new Vector3(1f, 1f, 1f);
                        gc.mainGUI.openedMinimap = false;
                        go.SetActive(false);
                        gc.mainGUI.SetInterfaceActive("Minimap", false);
                    }
                }
            }
        }
        else if (gc.levelType != "Tutorial")
        {
            // Levels other than Normal and Tutorial: solo play uses the editor position, while
            // co-op and four-player games close the map. Tutorial levels keep whatever layout they
            // already had.
            if (!gc.coopMode && !gc.fourPlayerMode)
            {
                transform.localPosition = originalPosition;
                transform.localScale = new Vector3(1f, 1f, 1f);
                if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    gc.mainGUI.openedMinimap = true;
                    go.SetActive(true);
                    gc.mainGUI.SetInterfaceActive("Minimap", true);
                    canvasGroup.alpha = 1f;
                }
            }
            else
            {
                transform.localPosition = new Vector3(0f, originalPosition.y, originalPosition.z);
                transform.localScale = new Vector3(1f, 1f, 1f);
                gc.mainGUI.openedMinimap = false;
                go.SetActive(false);
                gc.mainGUI.SetInterfaceActive("Minimap", false);
            }
        }

        // A running cinematic hides the map after any branch above, including branches that just
        // showed it.
        if (gc.cinematic)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the agent for slot 1 to 4 and hides its marker. Slots map directly to markers 1 to 4,
    /// and any other number does nothing. A marker field that was never found is skipped.
    /// </summary>
    public void SetPlayerMarkerInactiveLocal(int playerMarkerNum)
    {
        switch (playerMarkerNum)
        {
            case 1:
                playerMarkerAgent = null;
                if (playerMarker != null)
                {
                    playerMarker.gameObject.SetActive(false);
                }
                break;
            case 2:
                playerMarker2Agent = null;
                if (playerMarker2 != null)
                {
                    playerMarker2.gameObject.SetActive(false);
                }
                break;
            case 3:
                playerMarker3Agent = null;
                if (playerMarker3 != null)
                {
                    playerMarker3.gameObject.SetActive(false);
                }
                break;
            case 4:
                playerMarker4Agent = null;
                if (playerMarker4 != null)
                {
                    playerMarker4.gameObject.SetActive(false);
                }
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Binds an agent to a marker and shows that marker, labelled with the agent's unique ID. Slots
    /// 1 to 4 map to markers 1, 3, 4 and 5, so marker 2 is not used, and other numbers are ignored.
    /// An agent whose oma reports a finished level gets no marker. The chosen marker field must
    /// already be set by SetupPlayerMarkers, since it is used without a null check.
    /// </summary>
    public void SetPlayerMarkerActive(Agent myAgent, int playerMarkerNum)
    {
        if (myAgent.oma.finishedLevel)
        {
            return;
        }
        switch (playerMarkerNum)
        {
            case 1:
                playerMarkerAgent = myAgent;
                playerMarker.gameObject.SetActive(true);
                Debug.Log("SetPlayerMarkerActive(PM1)", gameObject);
                playerMarker.GetComponent<QuestMarkerSmall>().NetworkmarkerName = myAgent.playerUniqueID;
                break;
            case 2:
                playerMarker3Agent = myAgent;
                playerMarker3.gameObject.SetActive(true);
                Debug.Log("SetPlayerMarkerActive(PM3)", gameObject);
                playerMarker3.GetComponent<QuestMarkerSmall>().NetworkmarkerName = myAgent.playerUniqueID;
                break;
            case 3:
                playerMarker4Agent = myAgent;
                playerMarker4.gameObject.SetActive(true);
                Debug.Log("SetPlayerMarkerActive(PM4)", gameObject);
                playerMarker4.GetComponent<QuestMarkerSmall>().NetworkmarkerName = myAgent.playerUniqueID;
                break;
            case 4:
                playerMarker5Agent = myAgent;
                playerMarker5.gameObject.SetActive(true);
                Debug.Log("SetPlayerMarkerActive(PM5)", gameObject);
                playerMarker5.GetComponent<QuestMarkerSmall>().NetworkmarkerName = myAgent.playerUniqueID;
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Reverses SetPlayerMarkerActive with the same slot mapping (1, 3, 4, 5). Clearing the agent
    /// stops Update from moving the marker, and marker fields that are not set are skipped.
    /// </summary>
    public void SetPlayerMarkerInactive(int playerMarkerNum)
    {
        switch (playerMarkerNum)
        {
            case 1:
                playerMarkerAgent = null;
                if (playerMarker != null)
                {
                    playerMarker.gameObject.SetActive(false);
                }
                break;
            case 2:
                playerMarker3Agent = null;
                if (playerMarker3 != null)
                {
                    playerMarker3.gameObject.SetActive(false);
                }
                break;
            case 3:
                playerMarker4Agent = null;
                if (playerMarker4 != null)
                {
                    playerMarker4.gameObject.SetActive(false);
                }
                break;
            case 4:
                playerMarker5Agent = null;
                if (playerMarker5 != null)
                {
                    playerMarker5.gameObject.SetActive(false);
                }
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Rebuilds the whole texture, puts a new sprite on both maps and places the start and end
    /// markers. A fixed level reads tiles 0 to 159 directly. A streaming world first scrolls both
    /// maps by the chunks the player crossed, then paints each loaded chunk into the window around
    /// the player.
    /// </summary>
    public void UpdateMiniMap()
    {
        if (gc.streamingWorld)
        {
            // Every pixel is first reset to gray so that pixels no loaded chunk covers show floor
            // color instead of what the last rebuild left.
            for (int i = 0; i < 160; i++)
            {
                for (int j = 0; j < 160; j++)
                {
                    texture.SetPixel(i, j, grayColor);
                }
            }

            // Truncating to int gives the player's chunk coordinates. The difference from the last
            // call counts the whole chunks crossed.
            int playerWorldPosX = (int)gc.streamingWorldController.playerCurWorldPos.x;
            int playerWorldPosY = (int)gc.streamingWorldController.playerCurWorldPos.y;
            float curPosDiffX = Mathf.Abs(playerWorldPosX - previousPlayerWorldPosX);
            float curPosDiffY = Mathf.Abs(playerWorldPosY - previousPlayerWorldPosY);

            // One chunk is 16 tiles, so a chunk step moves the small map 16 x 1.5 = 24 units and
            // the big map 16 x 5 = 80. Example: moving from chunk x 3 to chunk x 5 gives a
            // difference of 2, which shifts the small map 48 units right, shifts the big map 160
            // units right and lowers streamingPos.x by 2.
            float miniScale = 1.5f;
            float miniScaleBig = 5f;
            float scaleFactorX = 16 * miniScale;
            float scaleFactorXBig = 16 * miniScaleBig;
            float scaleFactorY = 16 * miniScale;
            float scaleFactorYBig = 16 * miniScaleBig;
            if (playerWorldPosX > previousPlayerWorldPosX)
            {
                tr.localPosition = new Vector2(tr.localPosition.x + (scaleFactorX * curPosDiffX), tr.localPosition.y);
                gc.minimapBig.tr.localPosition = new Vector2(gc.minimapBig.tr.localPosition.x + (scaleFactorXBig * curPosDiffX), gc.minimapBig.tr.localPosition.y);
                streamingPos = new Vector2(streamingPos.x - curPosDiffX, streamingPos.y);
            }
            else if (playerWorldPosX < previousPlayerWorldPosX)
            {
                tr.localPosition = new Vector2(tr.localPosition.x - (scaleFactorX * curPosDiffX), tr.localPosition.y);
                gc.minimapBig.tr.localPosition = new Vector2(gc.minimapBig.tr.localPosition.x - (scaleFactorXBig * curPosDiffX), gc.minimapBig.tr.localPosition.y);
                streamingPos = new Vector2(streamingPos.x + curPosDiffX, streamingPos.y);
            }

            if (playerWorldPosY > previousPlayerWorldPosY)
            {
                tr.localPosition = new Vector2(tr.localPosition.x, tr.localPosition.y + (scaleFactorY * curPosDiffY));
                gc.minimapBig.tr.localPosition = new Vector2(gc.minimapBig.tr.localPosition.x, gc.minimapBig.tr.localPosition.y + (scaleFactorYBig * curPosDiffY));
                streamingPos = new Vector2(streamingPos.x, streamingPos.y - curPosDiffY);
            }
            else if (playerWorldPosY < previousPlayerWorldPosY)
            {
                tr.localPosition = new Vector2(tr.localPosition.x, tr.localPosition.y - (scaleFactorY * curPosDiffY));
                gc.minimapBig.tr.localPosition = new Vector2(gc.minimapBig.tr.localPosition.x, gc.minimapBig.tr.localPosition.y - (scaleFactorYBig * curPosDiffY));
                streamingPos = new Vector2(streamingPos.x, streamingPos.y + curPosDiffY);
            }

            // These are stored only after both axes are handled, so the next call measures from
            // this chunk.
            previousPlayerWorldPosX = playerWorldPosX;
            previousPlayerWorldPosY = playerWorldPosY;

            // Each loaded chunk is painted at an offset of its chunk distance from the player plus
            // 4. Example: the player's own chunk lands on pixels 64 to 79, a chunk 4 to the left
            // on 0 to 15, and a chunk 5 to the right on 144 to 159.
            for (int k = 0; k < gc.streamingWorldController.tilemaps.Count; k++)
            {
                StreamingTilemaps tilemapComponent = gc.streamingWorldController.tilemaps[k];
                tk2dTileMap tilemapWalls = tilemapComponent.tilemapWalls;
                TileData[,] tileArray = tilemapComponent.streamingTileArray.tileArray;
                int myWorldPosX = (int)tilemapComponent.worldChunkPos.x;
                int myWorldPosY = (int)tilemapComponent.worldChunkPos.y;

                for (int x = 0; x < 16; x++)
                {
                    for (int y = 0; y < 16; y++)
                    {
                        int obsTileX = x + (4 + myWorldPosX - playerWorldPosX) * 16;
                        int obsTileY = y + (4 + myWorldPosY - playerWorldPosY) * 16;
                        // Any entry other than -1 on layer 0 of the wall tilemap paints black and
                        // takes priority over the tile data checks.
                        if (tilemapWalls.GetTile(x, y, 0) != -1)
                        {
                            texture.SetPixel(obsTileX, obsTileY, blackColor);
                        }
                        else
                        {
                            TileData td = tileArray[x, y];
                            wallMaterialType wallMaterial = td.wallMaterial;
                            // Bars, barbed wire and lockdown walls share the water color, and
                            // windows get their own shade. Water, ice and ooze also use the water
                            // color, and every other tile is gray.
                            if (wallMaterial == wallMaterialType.Bars || wallMaterial == wallMaterialType.BarbedWire || wallMaterial == wallMaterialType.LockdownWall)
                            {
                                texture.SetPixel(obsTileX, obsTileY, waterColor);
                            }
                            else if (wallMaterial == wallMaterialType.Window)
                            {
                                texture.SetPixel(obsTileX, obsTileY, windowColor);
                            }
                            else if (td.water || td.ice || td.spillOoze)
                            {
                                texture.SetPixel(obsTileX, obsTileY, waterColor);
                            }
                            else
                            {
                                texture.SetPixel(obsTileX, obsTileY, grayColor);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // A fixed level maps tile (i, j) to pixel (i, j), so the texture covers the first 160
            // by 160 tiles. The color rules are the same as in the streaming branch.
            for (int i = 0; i < 160; i++)
            {
                for (int j = 0; j < 160; j++)
                {
                    if (tileInfo.tilemapWalls.GetTile(i, j, 0) != -1)
                    {
                        texture.SetPixel(i, j, blackColor);
                    }
                    else
                    {
                        TileData td = tileInfo.tileArray[i, j];
                        wallMaterialType wallMaterial = td.wallMaterial;
                        if (wallMaterial == wallMaterialType.Bars || wallMaterial == wallMaterialType.BarbedWire || wallMaterial == wallMaterialType.LockdownWall)
                        {
                            texture.SetPixel(i, j, waterColor);
                        }
                        else if (wallMaterial == wallMaterialType.Window)
                        {
                            texture.SetPixel(i, j, windowColor);
                        }
                        else if (td.water || td.ice || td.spillOoze)
                        {
                            texture.SetPixel(i, j, waterColor);
                        }
                        else
                        {
                            texture.SetPixel(i, j, grayColor);
                        }
                    }
                }
            }
        }

        // Apply uploads the pixel changes to the GPU. The new sprite spans the whole texture with
        // a bottom-left pivot at 0.1 pixels per unit, and the big map gets the same sprite.
        texture.Apply();

        Sprite mySprite = Sprite.Create(texture, new Rect(0f, 0f, 160f, 160f), new Vector2(0f, 0f), 0.1f);
        image.sprite = mySprite;
        minimapBig.image.sprite = mySprite;

        // Walks the 10 by 10 chunk grid. Tutorial levels place the start marker from the starting
        // point's world position and hide the end marker, and HomeBase hides both markers. Other
        // levels put each marker at the center of the chunk tagged LevelStart or LevelEnd, with
        // rows counted from the top.
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                if (gc.levelType == "Tutorial" || gc.levelType == "HomeBase")
                {
                    if (gc.levelType == "HomeBase")
                    {
                        startingChunk.gameObject.SetActive(false);
                        minimapBig.startingChunk.gameObject.SetActive(false);
                    }
                    else
                    {
                        startingChunk.gameObject.SetActive(true);
                        minimapBig.startingChunk.gameObject.SetActive(true);

                        // The world coordinate is divided by 0.64 and scaled by 1.5 on the small
                        // map or 5 on the big map. For example, x = 6.4 gives 15 on the small map
                        // and 50 on the big map.
                        startingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2((gc.startingPoint.transform.position.x / 0.64f) * 1.5f, (gc.startingPoint.transform.position.y / 0.64f) * 1.5f);
                        minimapBig.startingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2((gc.startingPoint.transform.position.x / 0.64f) * 5f, (gc.startingPoint.transform.position.y / 0.64f) * 5f);
                    }
                    endingChunk.gameObject.SetActive(false);
                    minimapBig.endingChunk.gameObject.SetActive(false);
                }
                else
                {
                    if (loadLevel.mapChunkArray[i, j].special == "LevelStart")
                    {
                        // A chunk cell is 24 units on the small map and 80 on the big map, offset
                        // by half a cell to reach its center, and y is measured down from the top
                        // edge. Example: chunk (2, 3) gives (60, 156) on the small map and (200,
                        // 520) on the big map.
                        startingChunk.rectTransform.anchoredPosition = new Vector2(i * 24 + 12, 240 - (j * 24) - 12);
                        minimapBig.startingChunk.rectTransform.anchoredPosition = new Vector2(i * 80 + 40, 800 - (j * 80) - 40);
                        if (!startingChunk.gameObject.activeSelf)
                        {
                            startingChunk.gameObject.SetActive(true);
                            minimapBig.startingChunk.gameObject.SetActive(true);
                        }

                    }
                    if (loadLevel.mapChunkArray[i, j].special == "LevelEnd")
                    {
                        endingChunk.rectTransform.anchoredPosition = new Vector2(i * 24 + 12, 240 - (j * 24) - 12);
                        minimapBig.endingChunk.rectTransform.anchoredPosition = new Vector2(i * 80 + 40, 800 - (j * 80) - 40);
                        if (!endingChunk.gameObject.activeSelf)
                        {
                            endingChunk.gameObject.SetActive(true);
                            minimapBig.endingChunk.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        // In fixed levels the chunk-center positions are then replaced by the exact starting point
        // and exit point positions once those objects exist.
        if (!gc.streamingWorld)
        {
            StartCoroutine(SetStartingChunkLate());
            StartCoroutine(SetEndingChunkLate());
        }

        // When the level contains a mayor, the end marker is hidden at the end of this call.
        if (gc.loadLevel.LevelContainsMayor())
        {
            endingChunk.gameObject.SetActive(false);
            minimapBig.endingChunk.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits frame by frame until the starting point exists, then places the start marker on both
    /// maps with the same scaling Update uses, and shows the marker if it is hidden.
    /// </summary>
    IEnumerator SetStartingChunkLate()
    {
        int myNum = 0;
        while (gc.startingPoint == null)
        {
            myNum++;
            yield return null;
        }

        float miniScale = 1.5f;
        float miniScaleBig = 5f;
        startingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2((gc.startingPoint.tr.position.x / 0.64f) * miniScale, (gc.startingPoint.tr.position.y / 0.64f) * miniScale);
        minimapBig.startingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2((gc.startingPoint.tr.position.x / 0.64f) * miniScaleBig, (gc.startingPoint.tr.position.y / 0.64f) * miniScaleBig);
        if (!startingChunk.gameObject.activeSelf)
        {
            startingChunk.gameObject.SetActive(true);
            minimapBig.startingChunk.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Works like SetStartingChunkLate but for the exit point, except that the marker is not shown
    /// in Tutorial levels.
    /// </summary>
    IEnumerator SetEndingChunkLate()
    {
        int myNum = 0;
        while (gc.exitPoint == null)
        {
            myNum++;
            yield return null;
        }

        float miniScale = 1.5f;
        float miniScaleBig = 5f;
        endingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2((gc.exitPoint.tr.position.x / 0.64f) * miniScale, (gc.exitPoint.tr.position.y / 0.64f) * miniScale);
        minimapBig.endingChunk.GetComponent<RectTransform>().anchoredPosition = new Vector2((gc.exitPoint.tr.position.x / 0.64f) * miniScaleBig, (gc.exitPoint.tr.position.y / 0.64f) * miniScaleBig);
        if (!endingChunk.gameObject.activeSelf && gc.levelType != "Tutorial")
        {
            endingChunk.gameObject.SetActive(true);
            minimapBig.endingChunk.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// In a fixed level, repaints one pixel as floor without applying it. The change becomes
    /// visible only after ApplyMinimapTexture or another call that applies the texture. Streaming
    /// worlds ignore the call because UpdateMiniMap repaints everything there.
    /// </summary>
    public void UpdateMiniMapTileLight(int x, int y)
    {
        if (!gc.streamingWorld)
        {
            texture.SetPixel(x, y, grayColor);
        }
    }
    /// <summary>
    /// Same as UpdateMiniMapTileLight but paints the water color.
    /// </summary>
    public void UpdateMiniMapTileOozeLight(int x, int y)
    {
        if (!gc.streamingWorld)
        {
            texture.SetPixel(x, y, waterColor);
        }
    }
    /// <summary>
    /// In a fixed level, repaints one pixel as floor and applies it at once. In a streaming world
    /// it rebuilds the whole map instead.
    /// </summary>
    public void UpdateMiniMapTile(int x, int y)
    {
        if (!gc.streamingWorld)
        {
            texture.SetPixel(x, y, grayColor);
            ApplyMinimapTexture();
        }
        else
        {
            UpdateMiniMap();
        }
    }

    /// <summary>
    /// Uploads the batched pixel changes and creates a new sprite for both maps. In a streaming
    /// world it runs a full rebuild instead.
    /// </summary>
    public void ApplyMinimapTexture()
    {
        if (!gc.streamingWorld)
        {
            texture.Apply();

            Sprite mySprite = Sprite.Create(texture, new Rect(0f, 0f, 160f, 160f), new Vector2(0f, 0f), 0.1f);
            image.sprite = mySprite;
            minimapBig.image.sprite = mySprite;
        }
        else
        {
            UpdateMiniMap();
        }
    }

    /// <summary>
    /// Runs only after game events start and while the canvas is enabled. Marker positions are
    /// world units divided by 0.64 and scaled by 1.5 on the small map or 5 on the big map.
    /// </summary>
    public void Update()
    {
        if (gc.gameEventsStarted && canvas.enabled)
        {
            float miniScale = 1.5f;
            float miniScaleBig = 5f;
            // Only the small instance scrolls. It moves both maps opposite to the player's scaled
            // movement since the last frame, which keeps the big map from being moved twice.
            // Example: player x going from 0.64 to 1.28 scales from 1.5 to 3, so the small map
            // moves 1.5 left and the big map 5 left.
            if (gc.streamingWorld && !isMinimapBig)
            {
                tr.localPosition = new Vector2(tr.localPosition.x - ((gc.playerAgent.tr.position.x / 0.64f) * miniScale - previousStreamingPos.x), tr.localPosition.y - ((gc.playerAgent.tr.position.y / 0.64f) * miniScale - previousStreamingPos.y));
                previousStreamingPos = (gc.playerAgent.tr.position / 0.64f) * miniScale;

                gc.minimapBig.tr.localPosition = new Vector2(gc.minimapBig.tr.localPosition.x - ((gc.playerAgent.tr.position.x / 0.64f) * 5f - previousStreamingPosBig.x), gc.minimapBig.tr.localPosition.y - ((gc.playerAgent.tr.position.y / 0.64f) * miniScaleBig - previousStreamingPosBig.y));
                previousStreamingPosBig = (gc.playerAgent.tr.position / 0.64f) * miniScaleBig;
            }

            // The big map reuses the marker code below with its larger scale.
            if (isMinimapBig)
            {
                miniScale = miniScaleBig;
            }

            // Local play follows the controller's fixed player agents. Partner markers are hidden
            // while their agent has finished the level or disappeared.
            if (!gc.multiplayerMode && gc.playerAgent != null)
            {
                playerMarker.anchoredPosition = new Vector2((gc.playerAgent.tr.position.x / 0.64f) * miniScale, (gc.playerAgent.tr.position.y / 0.64f) * miniScale);

                if (gc.coopMode || gc.fourPlayerMode)
                {
                    playerMarker2.anchoredPosition = new Vector2((gc.playerAgent2.tr.position.x / 0.64f) * miniScale, (gc.playerAgent2.tr.position.y / 0.64f) * miniScale);

                    if (gc.playerAgent2.finishedLevel || gc.playerAgent2.disappearedArcade)
                    {
                        playerMarker2.gameObject.SetActive(false);
                    }
                    else
                    {
                        playerMarker2.gameObject.SetActive(true);
                    }

                    if (gc.fourPlayerMode)
                    {
                        playerMarker3.anchoredPosition = new Vector2((gc.playerAgent3.tr.position.x / 0.64f) * miniScale, (gc.playerAgent3.tr.position.y / 0.64f) * miniScale);
                        playerMarker4.anchoredPosition = new Vector2((gc.playerAgent4.tr.position.x / 0.64f) * miniScale, (gc.playerAgent4.tr.position.y / 0.64f) * miniScale);

                        if (gc.playerAgent3.finishedLevel || gc.playerAgent3.disappearedArcade)
                        {
                            playerMarker3.gameObject.SetActive(false);
                        }
                        else
                        {
                            playerMarker3.gameObject.SetActive(true);
                        }

                        if (gc.playerAgent4.finishedLevel || gc.playerAgent4.disappearedArcade)
                        {
                            playerMarker4.gameObject.SetActive(false);
                        }
                        else
                        {
                            playerMarker4.gameObject.SetActive(true);
                        }
                    }
                }
            }

            // Multiplayer follows agents bound through SetPlayerMarkerActive. A slot with no agent
            // leaves its marker where it is.
            if (gc.multiplayerMode)
            {
                if (playerMarkerAgent != null)
                {
                    playerMarker.anchoredPosition = new Vector2((playerMarkerAgent.tr.position.x / 0.64f) * miniScale, (playerMarkerAgent.tr.position.y / 0.64f) * miniScale);
                }
                if (playerMarker3Agent != null)
                {
                    playerMarker3.anchoredPosition = new Vector2((playerMarker3Agent.tr.position.x / 0.64f) * miniScale, (playerMarker3Agent.tr.position.y / 0.64f) * miniScale);
                }
                if (playerMarker4Agent != null)
                {
                    playerMarker4.anchoredPosition = new Vector2((playerMarker4Agent.tr.position.x / 0.64f) * miniScale, (playerMarker4Agent.tr.position.y / 0.64f) * miniScale);
                }
                if (playerMarker5Agent != null)
                {
                    playerMarker5.anchoredPosition = new Vector2((playerMarker5Agent.tr.position.x / 0.64f) * miniScale, (playerMarker5Agent.tr.position.y / 0.64f) * miniScale);
                }
            }
        }
    }

}
