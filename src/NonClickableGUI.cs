/*
 * Flags the owning agent's main GUI as being over a non-clickable panel while the pointer is
 * inside this element, and clears the flag when the pointer leaves. Owners are assigned from a
 * creation-order counter kept on the game controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NonClickableGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	GameController gc;
	public Agent agent;
	public GameObject go;
	public int nonClickableGUIID;
	// Use this for initialization
	void Awake () {
		gc = GameController.gameController;
		go = this.gameObject;
		// IDs follow Awake order. In co-op, ID 0 goes to playerAgent2 and ID 1 to playerAgent. Any
		// ID still without an agent falls back to playerAgent in Start.
		nonClickableGUIID = gc.nonClickableGUICount;
		gc.nonClickableGUICount += 1;
		if (gc.coopMode) {
			if (nonClickableGUIID == 0) {
				agent = gc.playerAgent2;
			} else if (nonClickableGUIID == 1) {
				agent = gc.playerAgent;
			} else if (nonClickableGUIID == 2) {
				agent = gc.playerAgent3;
			} else if (nonClickableGUIID == 3) {
				agent = gc.playerAgent4;
			}
		}
	}
	
	void Start() {
		if (agent == null)
			agent = gc.playerAgent;
	}
	
	public void RealStartB() {
		
	}
	
	public void OnPointerEnter(PointerEventData data) {
		agent.mainGUI.overNonClickableGUI = true;
	}
	
	public void OnPointerExit(PointerEventData data) {
		agent.mainGUI.overNonClickableGUI = false;
	}
	
	public void HideGUI() {
		go.SetActive(false);
	}
	
	public void ShowGUI() {
		go.SetActive(true);
	}
}
