/*
 * A barrier segment that can be raised and lowered. SetVars adds each instance to
 * gc.lockdownWallList, and each wall sets gc.lockdown when it goes up or down. Start marks its
 * tile as bars and removes itself if another LockdownWall already occupies the spot.
 * SetSpriteDelay then sizes the collider for its facing and applies the state in ora.bool1.
 * Raising and lowering come in instant forms, which toggle collider, hitbox, renderer and shadow
 * together, and animated forms, which step through three child sprites 0.05 seconds apart.
 * doingAnim makes a new animation wait until the current one ends, so up and down frames do not
 * interleave.
 */
using UnityEngine;
using System.Collections;

public class LockdownWall : ObjectReal
{
    /// <summary>
    /// Intermediate frames of the animation. Sprite1 is the lowered look and Sprite3 is the last
    /// frame before objectSprite.objectRenderer shows the full wall.
    /// </summary>
    private MeshRenderer meshRendererSprite1;
    private MeshRenderer meshRendererSprite2;
    private MeshRenderer meshRendererSprite3;
    public bool wallUp
    {
        get { return ora.bool1; }

        set { ora.bool1 = value; }
    }
    /// <summary>
    /// Set while SetWallUpAnim2 or SetWallDownAnim2 is stepping frames, and the other coroutine
    /// spins until it clears. RevertAllVars clears it as it stops coroutines, since a stopped
    /// animation would otherwise leave it stuck true.
    /// </summary>
    public bool doingAnim;

    public GameObject lightObstacle;


    /// <summary>
    /// Runs from Awake and from RecycleAwake, adding this wall to gc.lockdownWallList each time.
    /// </summary>
    public void SetVars()
    {
        colliderSize = "Wide";

        noLight = true;

        interactable = false;

        blocksView = true;
        damageAccumulates = false;

        // With a threshold of 50, DamagedObject destroys the wall only on a single hit of at least
        // 50.
        damageThreshold = 50;
        cantMakeFollowersAttack = true;

        fireProof = true;
        collidersDontDisappear = true;

        customShadow = true;
        noShadow = true;

        mouseable = false;
        simpleObject = true;

        objectWall = true;
        noStrikesIfDestroyed = true;
        alwaysVisibleRogueVision = true;
        gc.lockdownWallList.Add(this);
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();

        if (wallUp)
        {
            wallUp = false;
        }

        doingAnim = false;

        // Stops any pending animation or just-went-up coroutine so none keeps running against the
        // recycled wall.
        StopAllCoroutines();
    }

    protected override void Awake()
    {
        base.Awake();
        SetVars();

        meshRendererSprite1 = tr.Find("Sprite1").GetComponent<MeshRenderer>();
        meshRendererSprite2 = tr.Find("Sprite2").GetComponent<MeshRenderer>();
        meshRendererSprite3 = tr.Find("Sprite3").GetComponent<MeshRenderer>();
        lightObstacle = tr.Find("LightObstacle").gameObject;
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
    }

    protected override void Start()
    {
        base.Start();
        // The tile is marked as bars before the duplicate check, so it is marked even if this wall
        // removes itself just below.
        gc.tileInfo.GetTileData(tr.position).wallSide = wallSideType.Bars;

        GameObject colliderObject = gc.tileInfo.IsOverlappingObject(tr.position, "ObjectReal", "LockdownWall");

        bool destroyed = false;

        // Another LockdownWall overlapping this position makes this instance remove itself and
        // skip the rest of setup.
        if (colliderObject != null && colliderObject != this.gameObject)
        {
            destroyed = true;

            RemoveMe();
        }

        if (destroyed == false)
        {
            // Outside a streaming world the collider is narrowed and the wall is lifted by 0.24
            // units. SetLockdownSprite resizes the collider again for its facing.
            if (gc.streamingWorld == false)
            {
                objectCollider.offset = new Vector2(0, -0.08f);
                objectCollider.size = new Vector2(0.24f, 0.88f);

                transform.position = new Vector3(transform.position.x, transform.position.y + 0.24f, transform.position.z);
            }

            

            StartCoroutine(SetSpriteDelay());
        }
    }

    /// <summary>
    /// Clients wait for the level or their streaming chunk before sizing, while the server skips
    /// the wait. Single-frame yields separate sizing from applying state. Only a client with wallUp
    /// set raises the wall here; on the server this always lowers it.
    /// </summary>
    IEnumerator SetSpriteDelay()
    { 
        if (gc.serverPlayer == false)
        {
            if (gc.streamingWorld)
            {
                while (gc.streamingWorldController.StreamingLoaded(startingChunk, startingChunkReal) == false)
                {
                    yield return null;
                }
            }
            else
            {
                while (gc.loadComplete == false)
                {
                    yield return null;
                }
            }
        }

        yield return null;

        SetLockdownSprite();

        yield return null;

        if (gc.serverPlayer == false  && wallUp)
        {
            SetWallUp();
        }
        else
        { 
            SetWallDown();
        }
    }

    /// <summary>
    /// E and W walls get a 0.64 by 0.88 collider and other facings a 0.96 by 0.4 one offset up
    /// 0.02, but only outside a streaming world. Whatever the collider holds afterward, resized or
    /// not, is stored as the starting offset and size.
    /// </summary>
    public void SetLockdownSprite()
    {
        if (direction == "E" || direction == "W")
        {
            if (gc.streamingWorld == false)
            {
                objectCollider.offset = new Vector2(0, -0.08f);
                objectCollider.size = new Vector2(0.64f, 0.88f);

                objectSprite.objectHitbox.size = new Vector2(0.4f, 0.64f);
            }
        }
        else
        {
            if (gc.streamingWorld == false)
            {
                objectCollider.size = new Vector2(0.96f, 0.4f);
                objectCollider.offset = new Vector2(0f, 0.02f);

                objectSprite.objectHitbox.size = new Vector2(0.64f, 0.52f);
            }
        }
        startingBoxColliderOffset = objectCollider.offset;
        startingBoxColliderSize = objectCollider.size;

        if (gc.streamingWorld == false)
        {
            AdjustZ();
        }
    }

    /// <summary>
    /// The guard stops a destroyed or dying wall from setting gc.lockdown. graphUpdateScene.Apply
    /// refreshes the pathfinding graph for the wall's area so routes account for the raised wall.
    /// </summary>
    public void SetWallUp()
    {
        if (destroyed == true || destroying == true)
        {
            return;
        }

        gc.lockdown = true;

        objectCollider.enabled = true;
        objectSprite.objectHitbox.enabled = true;
        objectSprite.objectRenderer.enabled = true;

        graphUpdateScene.Apply();

        if (objectShadowCustom != null)
        {
            objectShadowCustom.gameObject.SetActive(true);
        }

        StartCoroutine(SetWallJustWentUp());
    }

    /// <summary>
    /// Collision and hitbox turn on at once so the wall blocks immediately, while the full renderer
    /// only appears at the end of SetWallUpAnim2, about 0.1 seconds later. A failure enabling the
    /// collider is logged instead of aborting the raise.
    /// </summary>
    public void SetWallUpAnim()
    {
        if (destroyed == true || destroying == true)
        {
            return;
        }

        gc.lockdown = true;

        try
        {
            objectCollider.enabled = true;
        }
        catch
        {
            Debug.LogError("GRR: " + this);
        }

        objectSprite.objectHitbox.enabled = true;

        graphUpdateScene.Apply();

        StartCoroutine(SetWallJustWentUp());
        StartCoroutine(SetWallUpAnim2());
    }
    private IEnumerator SetWallUpAnim2()
    {
        while (doingAnim == true)
        {
            yield return null;
        }

        // Each frame step re-checks destroyed and destroying, since the wall can be destroyed
        // during the 0.05 second waits; doingAnim is cleared at the end either way.
        if (destroyed == false && destroying == false)
        {
            doingAnim = true;

            if (objectShadowCustom != null)
            {
                objectShadowCustom.gameObject.SetActive(true);
            }

            meshRendererSprite1.enabled = false;
            meshRendererSprite2.enabled = true;
        }

        yield return new WaitForSeconds(0.05f);

        if (destroyed == false && destroying == false)
        {
            meshRendererSprite2.enabled = false;
            meshRendererSprite3.enabled = true;
        }

        yield return new WaitForSeconds(0.05f);

        if (destroyed == false && destroying == false)
        {
            meshRendererSprite3.enabled = false;
            objectSprite.objectRenderer.enabled = true;
        }

        doingAnim = false;
    }

    /// <summary>
    /// Both raise paths start this, flagging the wall's tile for six frames before clearing it.
    /// </summary>
    IEnumerator SetWallJustWentUp()
    {
        curTileData.lockdownWallJustWentUp = true;

        int frameCountToWait = 6;

        for (int i = 0; i < frameCountToWait; i++)
        {
            yield return null;
        }

        curTileData.lockdownWallJustWentUp = false;
    }

    /// <summary>
    /// The instant lower returns the visuals to Sprite1 alone, with renderer, shadow, collider and
    /// hitbox off.
    /// </summary>
    public void SetWallDown()
    {
        if (destroyed == true || destroying == true)
        {
            return;
        }

        gc.lockdown = false;

        graphUpdateScene.Apply();

        objectCollider.enabled = false;
        objectSprite.objectHitbox.enabled = false;

        objectSprite.objectRenderer.enabled = false;

        meshRendererSprite1.enabled = true;
        meshRendererSprite2.enabled = false;
        meshRendererSprite3.enabled = false;

        if (objectShadowCustom != null)
        {
            objectShadowCustom.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Collision goes off at once so agents can pass. SetWallDownAnim2 then plays the frames in
    /// reverse: renderer off, then Sprite3, Sprite2 and Sprite1 at 0.05 second steps, hiding the
    /// shadow on the last one.
    /// </summary>
    public void SetWallDownAnim()
    {
        if (destroyed == true || destroying == true)
        {
            return;
        }

        gc.lockdown = false;

        graphUpdateScene.Apply();

        objectCollider.enabled = false;

        objectSprite.objectHitbox.enabled = false;

        StartCoroutine(SetWallDownAnim2());
    }

    private IEnumerator SetWallDownAnim2()
    {
        while (doingAnim == true)
        {
            yield return null;
        }

        if (destroyed == false && destroying == false)
        {
            doingAnim = true;

            objectSprite.objectRenderer.enabled = false;
            meshRendererSprite3.enabled = true;
        }

        yield return new WaitForSeconds(0.05f);

        if (destroyed == false && destroying == false)
        {
            meshRendererSprite3.enabled = false;
            meshRendererSprite2.enabled = true;
        }

        yield return new WaitForSeconds(0.05f);

        if (destroyed == false && destroying == false)
        {
            meshRendererSprite2.enabled = false;
            meshRendererSprite1.enabled = true;

            if (objectShadowCustom != null)
            {
                objectShadowCustom.gameObject.SetActive(false);
            }
        }

        doingAnim = false;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    /// <summary>
    /// The tile cleanup runs only while the wall is not already being destroyed. The tile loses its
    /// wall material, the minimap redraws that tile, and doors or windows by walls there are
    /// destroyed with lastHitByAgent passed along, before base destruction.
    /// </summary>
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        if (destroying == false)
        {
            TileData curTileData = gc.tileInfo.GetTileData(tr.position);
            curTileData.wallMaterial = wallMaterialType.None;
            gc.minimap.UpdateMiniMapTile(curTileData.posX, curTileData.posY);

            gc.tileInfo.DestroyDoorsWindowsNearWalls(tr.position.x, tr.position.y, lastHitByAgent);

            base.DestroyMe(damagerObject);
        }
    }
}
