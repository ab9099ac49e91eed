/*
 * Shows the session's nugget count in a child Text. The text is rewritten only when the count
 * changes, and only once game events have started.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NuggetSlot : MonoBehaviour {
	GameController gc;
	public InvItem item;
	public InvInterface invInterface;
	private Image itemImage;
	
	private Text nuggetText;
	
	public int previousNuggetCount;
	// Use this for initialization
	void Awake () {
		gc = GameController.gameController;
		// Child order matters: child 0 must hold the icon Image and child 1 the count Text.
		itemImage = this.gameObject.transform.GetChild(0).GetComponent<Image>();
		nuggetText = this.gameObject.transform.GetChild(1).GetComponent<Text>();
		// Unless the count is exactly 99999, the first UpdateNuggetText call sees a difference and
		// writes the text.
		previousNuggetCount = 99999;
	}
	
	void Start () {
		
	}
	
	public void RealStart() {
		invInterface = gc.mainGUI.invInterface;
	}
	
	public void UpdateNuggetText() {
		if (gc.sessionDataBig.nuggets != previousNuggetCount) {
			nuggetText.text = gc.sessionDataBig.nuggets.ToString();
			previousNuggetCount = gc.sessionDataBig.nuggets;
		}
	}
	
	void Update() {
		if (!gc.gameEventsStarted)
			return; //also don't update text
		UpdateNuggetText();
	}
}
