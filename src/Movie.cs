/*
 * Caches the shared game controller and this object's VideoPlayer in Awake, then in Start switches
 * the whole object off unless the level type is "Attract".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class Movie : MonoBehaviour
{
    GameController gc;
    public VideoPlayer videoPlayer;

    public AudioSource myAudio;

    // Use this for initialization
    void Awake()
    {
        gc = GameController.gameController;

        videoPlayer = GetComponent<VideoPlayer>();
    }

    void Start()
    {
        // gc was set in this object's Awake, which Unity runs before Start.
        if (gc.levelType != "Attract")
        {
            gameObject.SetActive(false);
        }
    }

    public void PlayMovie()
    {
    }

    public void PauseMovie()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
