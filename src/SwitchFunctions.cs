/*
 * On Awake, logs an error-level marker and keeps its GameObject across scene loads.
 */
using UnityEngine;
public class SwitchFunctions : MonoBehaviour
{
	private void Awake()
	{
		Debug.LogError("SWITCHFUNCTIONS AWAKE");
		Object.DontDestroyOnLoad(base.gameObject);
	}
}
