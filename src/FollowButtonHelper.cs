/*
 * Plays the "MenuMove" sound for the player agent whenever the pointer enters this UI element.
 * Leaving it does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FollowButtonHelper : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	public GameController gc;

	private void Awake()
	{
		gc = GameController.gameController;
	}

	public void OnPointerEnter(PointerEventData data)
	{
		gc.audioHandler.Play(gc.playerAgent, "MenuMove");
	}

	public void OnPointerExit(PointerEventData data)
	{
	}
}
