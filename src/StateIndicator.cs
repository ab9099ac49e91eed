/*
 * Shows a small animated icon above a playfield object to signal its current state, such as battle
 * start, search, flee, sleep, noise or dizziness. PlayAnim is the entry point: it picks a sprite
 * cached by SetupStateIndicator, restarts the Animator on a matching state, and for dizzy or
 * electrocuted states spawns extra objects that it keeps in fields. Each frame, LateUpdate keeps
 * the icon above its object and hides or shows it as the object leaves or enters the camera view.
 * StateIndicatorOff undoes PlayAnim, cleans up spawned effects, notifies peers when hosting, and
 * recycles the object. SetupStateIndicator must run before PlayAnim, because the sprites, image
 * and animator come from it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StateIndicator : MonoBehaviour
{
    private GameController gc;
    public GameObject go;
    public GameResources gr;
    public PlayfieldObject playfieldObject;
    public tk2dSprite spr;
    public SpriteRenderer spriteRenderer;
    public MeshRenderer meshRenderer;
    public Image image;
    public Animator animator;
    public Animation myAnimation;
    public Transform tr;
    public Canvas canvas;
    public CanvasGroup canvasGroup;
    public Sprite startBattleSpr;
    public Sprite searchSpr;
    public Sprite fleeSpr;
    public Sprite sleepSpr;
    public Sprite musicNotesSpr;
    public Sprite highVolumeSpr;
    public Sprite werewolfAwarenessSpr;
    /// <summary>
    /// Holds the animation name that was current when StateIndicatorOff last ran; the multiplayer
    /// notification there tests this value.
    /// </summary>
    public string prevAnim;
    /// <summary>
    /// While set, PlayAnim turns any request into "NoAnim" if "Search" is current, and the flag
    /// clears itself on the first request not named "Search".
    /// </summary>
    public bool setSearchToNoAnim;
    /// <summary>
    /// Guard so the setup body runs only once; DoEnable also checks it before fetching the
    /// CanvasGroup itself.
    /// </summary>
    public bool setupStateIndicator;
    public GameObject dizzyStars1;
    public GameObject dizzyStars2;
    public ParticleEffect particleEffect;
    /// <summary>
    /// This flag and useElectrocuted make LateUpdate keep tracking the object even when it is off
    /// camera.
    /// </summary>
    public bool useDizzyStars;
    public bool useElectrocuted;
    public bool fakeActive;
    /// <summary>
    /// Edge detector for LateUpdate, so image and animator are toggled only when camera visibility
    /// changes; DoEnable clears it so the next visible frame re-enables them.
    /// </summary>
    public bool previouslyOnCamera;
    public bool hasSetParent;
    /// <summary>
    /// Set by PlayAnim when the RogueVision challenge applies, making LateUpdate call
    /// RogueVisionCheck every frame; DoEnable clears it.
    /// </summary>
    public bool rogueVision;
    private bool awoken;
    /// <summary>
    /// True only for the single frame between TempAwake activating the object and TempAwake2
    /// deactivating it.
    /// </summary>
    private bool doTempAwake;

    /// <summary>
    /// "NoAnim" is the idle value that PlayAnim and StateIndicatorOff both test for.
    /// </summary>
    public string curAnim = "NoAnim";

    /// <summary>
    /// RealAwake can also be called directly before Unity's Awake; the awoken flag makes either
    /// path run setup only once.
    /// </summary>
    private void Awake()
    {
        if (!awoken)
        {
            RealAwake();
        }
    }

    public void RealAwake()
    {
        if (!awoken)
        {
            awoken = true;
            go = base.gameObject;
            SetupStateIndicator();
            TempAwake();
        }
    }

    /// <summary>
    /// Only while loading is incomplete: turns the object on, then TempAwake2 turns it off again
    /// one frame later, so an indicator awoken during loading ends up inactive.
    /// </summary>
    public void TempAwake()
    {
        if (!gc.loadComplete)
        {
            doTempAwake = true;
            go.SetActive(true);
            StartCoroutine(TempAwake2());
        }
    }

    private IEnumerator TempAwake2()
    {
        // Waits exactly one frame before deactivating.
        yield return null;
        go.SetActive(false);
        doTempAwake = false;
    }

    /// <summary>
    /// Resets per-use flags and restores full opacity, undoing any alpha 0 left by
    /// RogueVisionCheck. If setup has not run, the CanvasGroup is fetched here, because the field
    /// would otherwise be null.
    /// </summary>
    public void DoEnable()
    {
        previouslyOnCamera = false;
        rogueVision = false;
        if (!setupStateIndicator)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 1f;
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Marks the indicator active and runs the same reset as enabling, without changing the
    /// GameObject's active state.
    /// </summary>
    public void FakeSetActive()
    {
        fakeActive = true;
        DoEnable();
    }

    public void FakeSetInactive()
    {
        fakeActive = false;
        OnDisable();
    }

    /// <summary>
    /// Reads sprites by fixed positions in the resource list, so that list needs at least ten
    /// entries (index 9 is the highest read). Child 0 must carry an Image, which starts hidden so
    /// nothing shows before PlayAnim.
    /// </summary>
    public void SetupStateIndicator()
    {
        if (!setupStateIndicator)
        {
            gc = GameController.gameController;
            gr = gc.gameResources;
            animator = GetComponent<Animator>();
            startBattleSpr = gr.stateIndicators[1];
            searchSpr = gr.stateIndicators[4];
            fleeSpr = gr.stateIndicators[5];
            sleepSpr = gr.stateIndicators[6];
            musicNotesSpr = gr.stateIndicators[8];
            highVolumeSpr = gr.stateIndicators[7];
            werewolfAwarenessSpr = gr.stateIndicators[9];
            tr = base.transform;
            image = base.transform.GetChild(0).GetComponent<Image>();
            canvasGroup = GetComponent<CanvasGroup>();
            image.enabled = false;
            setupStateIndicator = true;
        }
    }

    public void PlayAnim(string myAnim)
    {
        if (setSearchToNoAnim)
        {
            if (myAnim != "Search")
            {
                setSearchToNoAnim = false;
            }
            if (curAnim == "Search")
            {
                myAnim = "NoAnim";
            }
        }
        // Initial visibility follows the owner's onCamera; an indicator with no owner is always
        // shown.
        if (playfieldObject != null)
        {
            if (playfieldObject.onCamera)
            {
                image.enabled = true;
            }
            else
            {
                image.enabled = false;
            }
        }
        else
        {
            image.enabled = true;
        }
        // Resetting to NoAnim first means a new state starts from its first frame even when the
        // same state was already playing.
        animator.Play("NoAnim", -1, 0f);
        curAnim = myAnim;
        // The server forwards every state except WerewolfAwareness through objectMultPlayfield, so
        // it needs a non-null playfieldObject here; a client asked for "NoAnim" turns off directly
        // and stops.
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                if (myAnim != "WerewolfAwareness")
                {
                    playfieldObject.objectMultPlayfield.SpawnStateIndicator(myAnim);
                }
            }
            else if (myAnim == "NoAnim")
            {
                StateIndicatorOff();
                return;
            }
        }
        // Only real state names reactivate the object; "NoAnim" or "" leave an inactive object
        // inactive.
        if (myAnim != "NoAnim" && myAnim != "" && !base.gameObject.activeSelf)
        {
            base.gameObject.SetActive(true);
        }
        // Effect flags are cleared on every call, so only the case chosen below sets them again.
        useDizzyStars = false;
        useElectrocuted = false;
        particleEffect = null;
        // Destroys an existing pair of star objects before a dizzy case spawns a new pair, so
        // repeated calls do not stack them.
        if (myAnim.StartsWith("Dizzy") && dizzyStars1 != null)
        {
            Destroy(dizzyStars1);
            Destroy(dizzyStars2);
        }
        // A name matching no case leaves the animator on NoAnim, and only the shared steps above
        // apply.
        switch (myAnim)
        {
            case "NoAnim":
                animator.Play("NoAnim", -1, 0f);
                break;
            case "StartBattle":
                image.sprite = startBattleSpr;
                image.color = Color.white;
                animator.speed = 2f;
                animator.Play("StartBattle", -1, 0f);
                break;
            case "Flee":
                image.sprite = fleeSpr;
                image.color = Color.white;
                animator.speed = 4f;
                animator.Play("Flee", -1, 0f);
                break;
            // Reuses the SleepZAnim clip with the music-notes sprite at speed 2, while Sleep plays
            // it at speed 1.
            case "MusicNotes":
                image.sprite = musicNotesSpr;
                image.color = Color.white;
                animator.speed = 2f;
                animator.Play("SleepZAnim", -1, 0f);
                break;
            case "HighVolume":
                image.sprite = highVolumeSpr;
                image.color = Color.white;
                animator.speed = 2f;
                animator.Play("HighVolume", -1, 0f);
                break;
            case "HighVolumeRepeating":
                image.sprite = highVolumeSpr;
                image.color = Color.white;
                animator.speed = 2f;
                animator.Play("HighVolumeRepeating", -1, 0f);
                break;
            case "Search":
                image.sprite = searchSpr;
                image.color = Color.white;
                animator.speed = 2f;
                animator.Play("Search", -1, 0f);
                break;
            case "SearchStatic":
                image.sprite = searchSpr;
                image.color = Color.white;
                animator.speed = 2f;
                animator.Play("SearchStatic", -1, 0f);
                break;
            case "Sleep":
                image.sprite = sleepSpr;
                image.color = Color.white;
                animator.speed = 1f;
                animator.Play("SleepZAnim", -1, 0f);
                break;
            // Spawns two star objects parented to tr. The second starts at normalized time 0.25,
            // so the two cycles are a quarter apart. The first pair's children spread ±30
            // horizontally and the second's ±10 vertically. The "High" variants sit at local y -10
            // instead of -40, and the "B" variants use dizzyBStarsPrefab.
            case "DizzyStars":
                useDizzyStars = true;
                dizzyStars1 = Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
                dizzyStars1.transform.localScale = Vector3.one;
                dizzyStars1.transform.localPosition = new Vector3(0f, -40f, 0f);
                dizzyStars1.transform.GetChild(0).localPosition = new Vector3(30f, 0f, 0f);
                dizzyStars1.transform.GetChild(1).localPosition = new Vector3(-30f, 0f, 0f);
                dizzyStars1.GetComponent<Animator>().Play("DizzyStars", -1, 0f);
                dizzyStars2 = Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
                dizzyStars2.transform.localScale = Vector3.one;
                dizzyStars2.transform.localPosition = new Vector3(0f, -40f, 0f);
                dizzyStars2.GetComponent<Animator>().Play("DizzyStars", -1, 0.25f);
                dizzyStars2.transform.GetChild(0).localPosition = new Vector3(0f, 10f, 0f);
                dizzyStars2.transform.GetChild(1).localPosition = new Vector3(0f, -10f, 0f);
                image.enabled = true;
                break;
            case "DizzyStarsHigh":
                useDizzyStars = true;
                dizzyStars1 = Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
                dizzyStars1.transform.localScale = Vector3.one;
                dizzyStars1.transform.localPosition = new Vector3(0f, -10f, 0f);
                dizzyStars1.GetComponent<Animator>().Play("DizzyStars", -1, 0f);
                dizzyStars1.transform.GetChild(0).localPosition = new Vector3(30f, 0f, 0f);
                dizzyStars1.transform.GetChild(1).localPosition = new Vector3(-30f, 0f, 0f);
                dizzyStars2 = Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
                dizzyStars2.transform.localScale = Vector3.one;
                dizzyStars2.transform.localPosition = new Vector3(0f, -10f, 0f);
                dizzyStars2.GetComponent<Animator>().Play("DizzyStars", -1, 0.25f);
                dizzyStars2.transform.GetChild(0).localPosition = new Vector3(0f, 10f, 0f);
                dizzyStars2.transform.GetChild(1).localPosition = new Vector3(0f, -10f, 0f);
                image.enabled = true;
                break;
            case "DizzyBStars":
                useDizzyStars = true;
                dizzyStars1 = Instantiate(gc.spawnerMain.dizzyBStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
                dizzyStars1.transform.localScale = Vector3.one;
                dizzyStars1.transform.localPosition = new Vector3(0f, -40f, 0f);
                dizzyStars1.GetComponent<Animator>().Play("DizzyStars", -1, 0f);
                dizzyStars1.transform.GetChild(0).localPosition = new Vector3(30f, 0f, 0f);
                dizzyStars1.transform.GetChild(1).localPosition = new Vector3(-30f, 0f, 0f);
                dizzyStars2 = Instantiate(gc.spawnerMain.dizzyBStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
                dizzyStars2.transform.localScale = Vector3.one;
                dizzyStars2.transform.localPosition = new Vector3(0f, -40f, 0f);
                dizzyStars2.GetComponent<Animator>().Play("DizzyStars", -1, 0.25f);
                dizzyStars2.transform.GetChild(0).localPosition = new Vector3(0f, 10f, 0f);
                dizzyStars2.transform.GetChild(1).localPosition = new Vector3(0f, -10f, 0f);
                image.enabled = true;
                break;
            case "DizzyBStarsHigh":
                useDizzyStars = true;
                dizzyStars1 = Instantiate(gc.spawnerMain.dizzyBStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
                dizzyStars1.transform.localScale = Vector3.one;
                dizzyStars1.transform.localPosition = new Vector3(0f, -10f, 0f);
                dizzyStars1.GetComponent<Animator>().Play("DizzyStars", -1, 0f);
                dizzyStars1.transform.GetChild(0).localPosition = new Vector3(30f, 0f, 0f);
                dizzyStars1.transform.GetChild(1).localPosition = new Vector3(-30f, 0f, 0f);
                dizzyStars2 = Instantiate(gc.spawnerMain.dizzyBStarsPrefab, tr.position, Quaternion.Euler(0f, 0f, 0f), tr);
                dizzyStars2.transform.localScale = Vector3.one;
                dizzyStars2.transform.localPosition = new Vector3(0f, -10f, 0f);
                dizzyStars2.GetComponent<Animator>().Play("DizzyStars", -1, 0.25f);
                dizzyStars2.transform.GetChild(0).localPosition = new Vector3(0f, 10f, 0f);
                dizzyStars2.transform.GetChild(1).localPosition = new Vector3(0f, -10f, 0f);
                image.enabled = true;
                break;
            // Reuses the HighVolume clip with its own sprite.
            case "WerewolfAwareness":
                image.sprite = werewolfAwarenessSpr;
                image.color = Color.white;
                animator.speed = 2f;
                animator.Play("HighVolume", -1, 0f);
                break;
            // Needs an Agent on playfieldObject. It spawns the particle effect 0.1 units above the
            // agent and keeps the reference, so LateUpdate can move it and StateIndicatorOff can
            // stop it. No sprite is set here.
            case "Electrocuted":
                {
                    useElectrocuted = true;
                    Agent shockedAgent = playfieldObject.GetComponent<Agent>();
                    particleEffect = shockedAgent.SpawnParticleEffect("Electrocution", new Vector3(shockedAgent.tr.position.x, shockedAgent.tr.position.y + 0.1f, shockedAgent.tr.position.z)).GetComponent<ParticleEffect>();
                    break;
                }
        }
        // Applies only to agent owners and skips idle, Sleep and StartBattle states; it runs once
        // now, and LateUpdate repeats it every frame.
        if (gc.challenges.Contains("RogueVision") && playfieldObject != null && playfieldObject.playfieldObjectAgent != null && curAnim != "NoAnim" && curAnim != "" && curAnim != "Sleep" && curAnim != "StartBattle")
        {
            rogueVision = true;
            RogueVisionCheck();
        }
    }

    /// <summary>
    /// Changes only the star objects' CanvasGroup alpha, so each star prefab needs a CanvasGroup;
    /// the main image is untouched, as it is in StateIndicatorReappear.
    /// </summary>
    public void StateIndicatorDisappear()
    {
        if (dizzyStars1 != null)
        {
            dizzyStars1.GetComponent<CanvasGroup>().alpha = 0f;
        }
        if (dizzyStars2 != null)
        {
            dizzyStars2.GetComponent<CanvasGroup>().alpha = 0f;
        }
    }

    public void StateIndicatorReappear()
    {
        if (dizzyStars1 != null)
        {
            dizzyStars1.GetComponent<CanvasGroup>().alpha = 1f;
        }
        if (dizzyStars2 != null)
        {
            dizzyStars2.GetComponent<CanvasGroup>().alpha = 1f;
        }
    }

    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine; it turns the indicator off after one
    /// second.
    /// </summary>
    public IEnumerator Wait1Second()
    {
        yield return new WaitForSeconds(1f);
        StateIndicatorOff();
    }

    /// <summary>
    /// Clears the owner's stateIndicator reference so the owner stops pointing at this recycled
    /// object. prevAnim must be saved before curAnim is reset, because the network check below
    /// reads it.
    /// </summary>
    public void StateIndicatorOff()
    {
        image.enabled = false;
        animator.Play("NoAnim", -1, 0f);
        if (playfieldObject != null)
        {
            playfieldObject.stateIndicator = null;
        }
        prevAnim = curAnim;
        curAnim = "NoAnim";
        if (particleEffect != null)
        {
            particleEffect.GetComponent<ParticleSystem>().Stop();
            particleEffect = null;
        }
        if (dizzyStars1 != null)
        {
            Destroy(dizzyStars1);
            Destroy(dizzyStars2);
        }
        // The host notifies peers only when the state that just ended is not one of the listed
        // names.
        if (gc.multiplayerMode && gc.serverPlayer && prevAnim != "" && prevAnim != "NoAnim" && prevAnim != "StartBattle" && prevAnim != "Flee" && prevAnim != "HighVolume" && prevAnim != "WerewolfAwareness")
        {
            playfieldObject.objectMultPlayfield.StateIndicatorOff();
        }
        DestroyMe();
    }

    /// <summary>
    /// Makes alpha follow the agent's rogueVisionInvisible, switching only between exactly 0 and 1;
    /// any other alpha is left as it is.
    /// </summary>
    public void RogueVisionCheck()
    {
        if (playfieldObject.playfieldObjectAgent.rogueVisionInvisible)
        {
            if (canvasGroup.alpha == 1f)
            {
                canvasGroup.alpha = 0f;
            }
        }
        else if (canvasGroup.alpha == 0f)
        {
            canvasGroup.alpha = 1f;
        }
    }

    public void DestroyMe()
    {
        base.gameObject.Recycle();
    }

    /// <summary>
    /// Runs after objects have moved this frame, so the icon follows the owner's final position.
    /// </summary>
    private void LateUpdate()
    {
        if (playfieldObject == null)
        {
            return;
        }
        // Dizzy and electrocuted states keep tracking off camera, so their spawned children and
        // particles stay with the owner.
        if (playfieldObject.onCamera || useDizzyStars || useElectrocuted)
        {
            if (!previouslyOnCamera)
            {
                // Electrocuted sets no sprite, so the image and animator stay off for it.
                if (!useElectrocuted)
                {
                    image.enabled = true;
                    animator.enabled = true;
                }
                previouslyOnCamera = true;
            }
            if (useElectrocuted && particleEffect != null)
            {
                particleEffect.tr.position = new Vector3(playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y, 0f);
            }
            // Height scales with the sprite's x scale: at scale 1.5 the icon sits 0.64 × 1.5 =
            // 0.96 units above the object.
            tr.position = new Vector3(playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y + 0.64f * playfieldObject.objectSprite.tr.localScale.x, playfieldObject.tr.position.z);
            if (gc.fourPlayerMode && gc.splitScreen)
            {
                tr.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            else
            {
                tr.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else if (previouslyOnCamera)
        {
            image.enabled = false;
            animator.enabled = false;
            previouslyOnCamera = false;
        }
        if (rogueVision)
        {
            RogueVisionCheck();
        }
    }
}
