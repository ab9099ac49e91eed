/*
 * Reads the player agent's frozen flag ten thousand times per frame once GameController has a
 * player agent; TestC repeats this as a coroutine through oma.frozen.
 */
using System.Collections;
using UnityEngine;

public class Test1 : MonoBehaviour
{
    private GameController gc;

    private void Start()
    {
        gc = GameController.gameController;
    }

    private IEnumerator TestC()
    {
        while (gc.playerAgent == null)
        {
            yield return null;
        }
        while (true)
        {
            for (int i = 0; i < 10000; i++)
            {
                bool testB2 = gc.playerAgent.oma.frozen;
            }
            yield return null;
        }
    }

    private void Update()
    {
        // Waits for the player agent to exist, since the loop dereferences it.
        if (gc.playerAgent == null) return;
        for(int i = 0; i < 10000; i++)
        {
            bool testB = gc.playerAgent.frozen;
        }
    }
}
