/*
 * On Awake, logs an error-level marker and keeps its GameObject across scene loads.
 */
using UnityEngine;
public class XboxFunctions : MonoBehaviour
{
	private void Awake()
	{
		Debug.LogError("XBOXFUNCTIONS AWAKE");
		Object.DontDestroyOnLoad(base.gameObject);
	}
}
