/*
 * Keeps the curtain Animator off from Awake; StopAnim disables both the Animator and the Canvas to
 * hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Curtains : MonoBehaviour
{
    GameController gc;
    public Image myImage;
    void Awake()
    {
        GetComponent<Animator>().enabled = false;
    }

    public void StopAnim()
    {
        GetComponent<Animator>().enabled = false;
        GetComponent<Canvas>().enabled = false;
    }
}
