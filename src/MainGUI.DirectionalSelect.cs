using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// True when this player's stick or d-pad points in the compass direction given ("N", "S",
	/// "E" or "W") this frame.
	/// </summary>
	public bool dPadDir(string dir)
	{
		return gc.playerControl.GetAnalogNEWS(agent.isPlayer) == dir;
	}

	/// <summary>
	/// The nearest active, interactable Selectable from curSelected in the compass direction
	/// given, among those under the same root object (the slots switch Unity's own navigation
	/// off for gamepads). A candidate scores by how far it lies along the direction over its
	/// squared distance, so near and straight ahead wins. With none that way, curSelected comes
	/// back unchanged.
	/// </summary>
	public Selectable findSelectable(string dir)
	{
		Vector3 direction = Vector3.zero;
		switch (dir)
		{
			case "N":
				direction = Vector3.up;
				break;
			case "S":
				direction = Vector3.down;
				break;
			case "E":
				direction = Vector3.right;
				break;
			case "W":
				direction = Vector3.left;
				break;
		}
		Selectable bestSelectable = curSelected;
		float bestScore = 0f;
		Vector3 myPos = curSelected.transform.position;
		foreach (Selectable selectable in curSelected.transform.root.GetComponentsInChildren<Selectable>())
		{
			if (selectable == curSelected || !selectable.IsInteractable() || !selectable.gameObject.activeInHierarchy)
			{
				continue;
			}
			Vector3 offset = selectable.transform.position - myPos;
			float along = Vector3.Dot(direction, offset);
			if (along <= 0f)
			{
				continue;
			}
			float score = along / offset.sqrMagnitude;
			if (score > bestScore)
			{
				bestScore = score;
				bestSelectable = selectable;
			}
		}
		return bestSelectable;
	}
}
