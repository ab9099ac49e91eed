using UnityEngine;

public class AnimatedLogo : MonoBehaviour {
	private GameController gc;

	public Sprite logoChinese;

	// Use this for initialization
	void Start () {
		gc = GameController.gameController;
	}
	
	/// <summary>
	/// Uses gc from Start, so it must not run before Start.
	/// </summary>
	public void FinishedAnimating(){
		gc.tutorial.LogoFinished();
	}

	// Update is called once per frame
	void Update () {

	}
}
