/*
 * Boots the game from the start scene. Start finds or creates the GameResources, ChunkLoad and
 * AudioHandler objects and calls RealAwake on each. When consoleVersion is set, it also creates
 * and initialises ConsoleFunctions. Update then loads the MainGame scene asynchronously, exactly
 * once, as soon as console setup is reported through SetConsoleInitialized (or immediately
 * otherwise), while animating loading dots.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour
{
    private void Start()
    {
        Debug.Log("Instantiate GameResources");
        // Reuses an existing object found by its exact name. Otherwise it instantiates the prefab
        // and gives it that name, so later Find calls locate it. RealAwake runs in both cases.
        if (GameObject.Find("GameResources") == null)
        {
            this.gameResources = UnityEngine.Object.Instantiate<GameResources>(this.gameResourcesPrefab);
            this.gameResources.name = "GameResources";
        }
        else
        {
            this.gameResources = GameObject.Find("GameResources").GetComponent<GameResources>();
        }
        this.gameResources.RealAwake();
        Debug.Log("Instantiate ChunkLoad");
        if (GameObject.Find("ChunkLoad") == null)
        {
            this.chunkLoad = UnityEngine.Object.Instantiate<ChunkLoad>(this.chunkLoadPrefab);
            this.chunkLoad.name = "ChunkLoad";
        }
        else
        {
            this.chunkLoad = GameObject.Find("ChunkLoad").GetComponent<ChunkLoad>();
        }
        this.chunkLoad.RealAwake();
        Debug.Log("Instantiate AudioHandler");
        if (GameObject.Find("AudioHandler") == null)
        {
            this.audioHandler = UnityEngine.Object.Instantiate<AudioHandler>(this.audioHandlerPrefab);
            this.audioHandler.name = "AudioHandler";
        }
        else
        {
            this.audioHandler = GameObject.Find("AudioHandler").GetComponent<AudioHandler>();
        }
        this.audioHandler.RealAwake();
        if (this.consoleVersion)
        {
            Debug.Log("Instantiate ConsoleFunctions (StartScreen)");
            this.consoleFunctions = UnityEngine.Object.Instantiate<ConsoleFunctions>(this.consoleFunctionsPrefab);
            this.consoleFunctions.name = "ConsoleFunctions";
            this.consoleFunctions.InitializeConsole();
        }
        this.loadText.text = ". ";
    }

    public void CreateXboxFunctionsObject()
    {
    }

    public void InitializeXbox()
    {
    }

    /// <summary>
    /// Sets this screen's flag, which lets Update start loading, and the ConsoleFunctions copy. It
    /// needs consoleFunctions, so it works only after Start has run with consoleVersion set.
    /// </summary>
    public void SetConsoleInitialized()
    {
        this.consoleInitialized = true;
        this.consoleFunctions.consoleInitialized = true;
    }

    private void Update()
    {
        // timeUntilStart starts at 0, so its first increment already passes >= 0. startedGame
        // stops the scene from being loaded more than once.
        if ((this.consoleInitialized || !this.consoleVersion) && (this.timeUntilStart += 1f) >= 0f && !this.startedGame)
        {
            this.startedGame = true;
            Debug.Log("STARTING GAME");
            SceneManager.LoadSceneAsync("MainGame");
        }
        // Dots are counted in frames: one ". " is added every 30 frames. After frame 330 the text
        // resets to a single dot, so it grows to twelve dots and then starts over.
        this.loadTextCount += 1f;
        if (this.loadTextCount > 330f)
        {
            this.loadTextCount = 1f;
            this.loadText.text = "";
            Text text = this.loadText;
            text.text += ". ";
        }
        if (this.loadTextCount % 30f == 0f)
        {
            Text text2 = this.loadText;
            text2.text += ". ";
        }
    }

    public ConsoleFunctions consoleFunctionsPrefab;

    public XboxFunctions xboxFunctionsPrefab;

    public SwitchFunctions switchFunctionsPrefab;

    public PS4Functions PS4FunctionsPrefab;

    public GameResources gameResourcesPrefab;

    public ChunkLoad chunkLoadPrefab;

    public AudioHandler audioHandlerPrefab;

    public ConsoleFunctions consoleFunctions;

    public GameResources gameResources;

    public ChunkLoad chunkLoad;

    public AudioHandler audioHandler;

    public Text loadText;

    public float loadTextCount;

    public bool consoleInitialized;

    public bool consoleVersion;

    private float timeUntilStart;

    private bool startedGame;
}
