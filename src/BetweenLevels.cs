/*
 * Acts as a transit step between levels. It forces a garbage collection and unloads unused assets,
 * then loads MainGame right away unless a SessionDataBig object exists with multiplayerMode set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;

public class BetweenLevels : MonoBehaviour
{
    private void Awake()
    {
        Debug.Log("In Between");

        // Memory is freed before the next scene loads, so assets from the old level are released
        // first.
        GC.Collect();
        Resources.UnloadUnusedAssets();

        GameObject temp = GameObject.Find("SessionDataBig");

        if (temp != null)
        {
            if (temp.GetComponent<SessionDataBig>().multiplayerMode == false)
            {
                SceneManager.LoadScene("MainGame");
            }
            else
            {
                // In multiplayer mode no scene is loaded here; this coroutine only yields one
                // frame.
                StartCoroutine(Testt());
            }
        }
        else
        {
            SceneManager.LoadScene("MainGame");
        }
    }

    private IEnumerator Testt()
    {
        yield return null;
    }

    void Update()
    {
    }
}
