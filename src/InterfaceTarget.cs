using System.Collections;
using UnityEngine;

/// <summary>
/// The on-screen pointer that a gamepad player moves over an open quest sheet. InvInterface
/// places its labels and tooltip at tr; MainGUI shows it and starts UpdateCoroutine when a
/// gamepad player opens the sheet, and hides it when the sheet closes.
/// </summary>
public class InterfaceTarget : MonoBehaviour
{
	private GameController gc;
	private MainGUI mainGUI;
	public Transform tr;
	public float moveSpeed = 800f;

	void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
		mainGUI = GetComponentInParent<MainGUI>();
	}

	/// <summary>
	/// Starts the pointer at the middle of the screen and moves it with the player's UI stick
	/// every frame while it is shown. It runs on unscaled time, since an open sheet may pause the
	/// game, and stays on screen.
	/// </summary>
	public IEnumerator UpdateCoroutine()
	{
		tr.position = new Vector3(Screen.width / 2f, Screen.height / 2f, tr.position.z);
		while (gameObject.activeSelf)
		{
			Agent agent = mainGUI != null ? mainGUI.agent : gc.playerAgent;
			if (agent != null && agent.isPlayer > 0 && gc.playerControl.rewiredPlayer != null && agent.isPlayer <= gc.playerControl.rewiredPlayer.Length)
			{
				Rewired.Player player = gc.playerControl.rewiredPlayer[agent.isPlayer - 1];
				if (player != null)
				{
					Vector2 move = new Vector2(player.GetAxis("UIHorizontal2"), player.GetAxis("UIVertical2"));
					Vector3 pos = tr.position + (Vector3)(move * moveSpeed * Time.unscaledDeltaTime);
					pos.x = Mathf.Clamp(pos.x, 0f, Screen.width);
					pos.y = Mathf.Clamp(pos.y, 0f, Screen.height);
					tr.position = pos;
				}
			}
			yield return null;
		}
	}
}
