/*
 * Keeps a pooled status label above a tracked playfield object each frame, following its sprite
 * and shifting the label per player once the level is finished. Pooled labels are switched with
 * FakeSetActive and FakeSetInactive, which set fakeActive and rerun the enable and disable
 * handlers directly. LateUpdate does nothing while fakeActive is false. DestroyMe clears the text,
 * removes the label from the controller's statusTextList and hands the object back through
 * Recycle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StatusText : MonoBehaviour
{
    public GameController gc;
    public Transform tr;
    public GameObject go;
    public Text myText;
    public PlayfieldObject playfieldObject;
    public int textOffset;
    public Animator animator;
    public Canvas canvas;
	/// <summary>
	/// Gates LateUpdate and DestroyMe; Start turns the animator off only while this is false.
	/// </summary>
	public bool fakeActive = false;

    public bool hasSetParent = false;


    void OnEnable()
    {
        gc = GameController.gameController;

        myText = GetComponentInChildren<Text>();
        tr = transform;
        go = gameObject;
        animator = GetComponent<Animator>();
        canvas = GetComponent<Canvas>();
        animator.enabled = true;
    }




    void OnDisable()
    {
        // Undoes the 0.8 shrink that LateUpdate applies in four-player split screen, so a recycled
        // label starts at unit scale.
        tr.localScale = new Vector3(1f, 1f, 1f);
    }

    public void FakeSetActive()
    {
        fakeActive = true;
        // Running the handler directly refreshes the cached references and turns the animator on.
        OnEnable();
    }

    public void FakeSetInactive()
    {
        fakeActive = false;
        OnDisable();
    }




	void Start ()
	{
        if (gc.changeFont)
        {
            gc.SetFont(myText);
        }
        if (!fakeActive)
        {
            animator.enabled = false;
        }
	}

	public void DestroyMe ()
	{
        // A label that is not fake-active is left untouched, so a second call after recycling does
        // nothing.
        if (fakeActive)
        {
            animator.enabled = false;
            myText.text = "";

            gc.statusTextList.Remove(this);

            if (gameObject)
            {
                FakeSetInactive();
                gameObject.Recycle();
            }
        }
	}

	void LateUpdate ()
	{
        if (!fakeActive)
        {
            return;
        }

		if (playfieldObject == null)
		{
			return;
		}

        if (playfieldObject.tr == null)
        {
            return;
        }

        Vector3 textPosition = Vector3.zero;
        // With the sprite at scale 1 the term x / 1.6 - 0.625 is 0, so it only lifts scaled
        // sprites: scale 1.6 adds 0.375.
        if (playfieldObject.objectSprite.tr.localScale.x > 1f)
        {
            textPosition = new Vector3(playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y +0.9f + (playfieldObject.objectSprite.tr.localScale.x / 1.6f - 0.625f), playfieldObject.tr.position.z);
        }
        else
        {
            // textOffset stacks labels 0.52 apart, so offset 2 sits 1.04 above the 0.12 base.
            textPosition = new Vector3(playfieldObject.tr.position.x, playfieldObject.objectSprite.tr.position.y +0.12f + .52f * textOffset + (playfieldObject.objectSprite.tr.localScale.x / 1.6f - 0.625f), playfieldObject.tr.position.z);
        }
		
            if (gc.finishedLevel)
            {
                if (gc.coopMode || gc.fourPlayerMode)
                {
                    if (playfieldObject.playfieldObjectAgent != null)
                    {
                        if (playfieldObject.playfieldObjectAgent.isPlayer != 0)
                        {
                            // Players 1 and 3 move 3 left and players 2 and 4 move 3 right, while
                            // 3 and 4 also drop 6.
                            if (playfieldObject.playfieldObjectAgent.isPlayer == 1)
                            {
                                textPosition = new Vector3(textPosition.x - 3f, textPosition.y + 0.0f, textPosition.z);
                            }
                            else if (playfieldObject.playfieldObjectAgent.isPlayer == 2)
                            {
                                textPosition = new Vector3(textPosition.x + 3f, textPosition.y + 0.0f, textPosition.z);
                            }
                            else if (playfieldObject.playfieldObjectAgent.isPlayer == 3)
                            {
                                textPosition = new Vector3(textPosition.x - 3f, textPosition.y - 6.0f, textPosition.z);
                            }
                            else if (playfieldObject.playfieldObjectAgent.isPlayer == 4)
                            {
                                textPosition = new Vector3(textPosition.x + 3f, textPosition.y - 6.0f, textPosition.z);
                            }
                        }
                    }
                }

            }
            tr.position = textPosition;

            if (gc.fourPlayerMode && gc.splitScreen)
            {
                tr.localScale = new Vector3(0.8f, 0.8f, 1f);
            }
            

        
	}
}
