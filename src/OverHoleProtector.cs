/*
 * Marks agents inside this trigger as over a hole once loading has completed, and clears the mark
 * when they leave unless the agent has already fallen in.
 */
using UnityEngine;

public class OverHoleProtector : MonoBehaviour {
	GameController gc;

    void Awake(){
        gc = GameController.gameController;
    }

	void OnTriggerEnter2D(Collider2D other){
		EnterRange (other.gameObject);
	}

	/// <summary>
	/// Stay repeats the enter check, so agents already inside when loading completes still get
	/// flagged.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		EnterRange (other.gameObject);
	}

	void OnTriggerExit2D(Collider2D other){
		ExitRange (other.gameObject);
	}

	public void EnterRange(GameObject myObject){
        if (gc.loadComplete && myObject.CompareTag("Agent")) {
			myObject.GetComponent<Agent>().SetOverHole (true);
		}
	}

	public void ExitRange(GameObject myObject){
		if (myObject.CompareTag("Agent")) {
			Agent myAgent = myObject.GetComponent<Agent> ();
			if (!myAgent.FellInHole ()) {
				myAgent.SetOverHole (false);
			}
		}
	}
}
