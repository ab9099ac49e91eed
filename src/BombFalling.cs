/*
 * Shows a bomb falling onto a spot and then exploding. DoEnable resets the bomb image to 30 units
 * up, makes the light fully transparent, and adds the bomb to gc.bombsFallingList. OnDisable
 * removes it from that list again. The DropBomb coroutine lowers the image to ground level over
 * three seconds. The server then spawns an explosion, and the object destroys itself. Update fades
 * the light in and makes it pulse while the bomb falls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Light2D;

public class BombFalling : PlayfieldObject
{
    public int bombID;
    public Transform bombImageTr;
    public Transform shadowTr;
    public Light2D.LightSprite lightSprite;
    public float brightness;
    public float timePassed;

    /// <summary>
    /// lightSprite is assigned here, so DoEnable must run before Update, which writes its color
    /// every frame.
    /// </summary>
    public void DoEnable()
    {
        bombID = 0;
        bombImageTr = transform.Find("BombFallingImage").transform;
        bombImageTr.localPosition = new Vector3(0f, 30f, 0f);
        lightSprite = transform.GetComponentInChildren<Light2D.LightSprite>();
        lightSprite.Color = new Color32(255, 255, 255, 0);
        lightSprite.animatedLight = true;
        brightness = 0f;

        timePassed = 0f;

        gc.bombsFallingList.Add(this);
    }

    private void OnDisable()
    {
        gc.bombsFallingList.Remove(this);
    }

    void Start()
    {
        objectName = "BombFalling";
    }

    public void EnterRange(GameObject myObject)
    {
    }

    public IEnumerator DropBomb()
    {
        Vector3 originalPosition = bombImageTr.localPosition;
        Vector3 finalPosition = new Vector3(bombImageTr.localPosition.x, 0f, bombImageTr.localPosition.z);
        float totalTime = 3.0f;
        float elapsedTime = 0;
        // Time only advances while timeScale is nonzero, so a pause freezes the fall. For example,
        // at 1.5 s the lerp factor is 0.5 and the image y is 15.
        while (elapsedTime < totalTime)
        {
            bombImageTr.localPosition = Vector3.Lerp(originalPosition, finalPosition, (elapsedTime / totalTime));
            if (Time.timeScale != 0f)
            {
                elapsedTime += Time.deltaTime;
            }
            yield return null;
        }

        // The loop stops just short of factor 1, so the image is snapped to its final position.
        bombImageTr.localPosition = finalPosition;

        // Only the server player spawns the explosion, but every instance destroys itself.
        if (gc.serverPlayer)
        {
            gc.spawnerMain.SpawnExplosion(this, tr.position, "Normal");
        }

        DestroyMe();
    }

    // Update is called once per frame
    void Update()
    {
        // Brightness rises at 400 per second and is capped at 220, which it reaches after about
        // 0.55 s.
        if (brightness < 220f)
        {
            brightness += Time.deltaTime * 400f;

            if (brightness > 220f)
            {
                brightness = 220f;
            }
        }

        // The sine adds up to ±30 on top of brightness, repeating about every 0.52 s. At full
        // brightness the alpha swings between 190 and 250.
        lightSprite.Color = new Color32(255, 255, 255, (byte)((Mathf.Sin(12 * timePassed) * 30f) + brightness));
        timePassed += Time.deltaTime;
    }

    void FixedUpdate()
    {

    }
}
