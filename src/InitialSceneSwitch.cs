/*
 * Loads the MainGame scene as soon as this component starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitialSceneSwitch : MonoBehaviour
{
	private void Start()
	{
		SceneManager.LoadScene("MainGame");
	}
}
