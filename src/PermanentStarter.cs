/*
 * On Awake, exposes itself through the static field and makes the scene named MainGame active; an
 * instance that wakes later overwrites the reference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PermanentStarter : MonoBehaviour
{

    public static PermanentStarter permanentStarter;
    public MainGUI mainGUI;
    private void Awake()
    {
        Debug.LogError("PERMANENT STARTER");
        permanentStarter = this;
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("MainGame"));
    }

}
