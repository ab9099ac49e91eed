/*
 * Keeps a text indicator positioned above an agent. Awake caches the GameObject and turns the
 * Animator off, Start caches components and sets the draw order, and Update does nothing until an
 * agent is assigned. In co-op on a shared screen the indicator eases toward a point above the
 * agent's sprite and is held inside the agent camera's view. Otherwise it snaps 0.64 units above
 * the agent each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIndicator:MonoBehaviour{

	public GameController gc;
	public GameObject go;
	public Transform tr;
	public PlayfieldObject playfieldObject;
	public Agent agent;
	public CanvasGroup canvasGroup;
	public Canvas canvas;
	public Transform dTr;
	public bool isActive;
	public float curPosY;
	public float curScale;
	public RectTransform rectTransform;
	public float activeTime;
	public float defaultActiveTime;
	public Text myText;
	public Animator animator;
	public float standardLerp;
	public float lerpAmount;
	private float myWidth, myHeight;
	private float cameraRight, cameraLeft, cameraUp, cameraDown;

	void Awake(){
		go = gameObject;
		animator = GetComponent<Animator>();
		animator.enabled = false;
	}
	// Use this for initialization
	void Start () {
		gc = GameController.gameController;
		tr = transform;
		canvasGroup = GetComponent<CanvasGroup>();
		canvas = GetComponent<Canvas>();
		rectTransform = GetComponent<RectTransform>();
		myText = transform.Find("Text").GetComponent<Text>();
		defaultActiveTime = 5f;
		curScale = 0.72f;
		tr.localScale = Vector3.one;
		standardLerp = 0.02f;
		lerpAmount = standardLerp;

		// Sorting override makes this canvas draw at its own order 3 instead of its parent's
		// order.
		canvas.overrideSorting = true;
		canvas.sortingOrder = 3;
	}
	
	// Update is called once per frame
	void Update () {
		if(agent == null){
			return;
		}
		if(gc.coopMode && !gc.splitScreen){
			tr.position = Vector3.Lerp(tr.position, new Vector3(agent.tr.position.x, agent.objectSprite.tr.position.y + 0.64f, 0f), lerpAmount);
			// View size comes from the orthographic camera; for example, size 5 and aspect 16/9
			// give 10 by about 17.78, so the x bounds are camera x ± 8.89 pulled in by 2.5 to ±
			// 6.39.
			myHeight = 2f * agent.agentCamera.originalCamera.orthographicSize;
			myWidth = myHeight * agent.agentCamera.originalCamera.aspect;
			cameraRight = agent.agentCamera.originalCamera.transform.position.x + myWidth / 2f - 2.5f;
			cameraLeft = agent.agentCamera.originalCamera.transform.position.x - myWidth / 2f + 2.5f;
			cameraUp = agent.agentCamera.originalCamera.transform.position.y + myHeight / 2f - 2.5f;
			cameraDown = agent.agentCamera.originalCamera.transform.position.y - myHeight / 2f + 2.5f;
			// A horizontal clamp also drops the position by 0.48 on every frame it is past an
			// edge.
			if(agent.playerIndicator.tr.position.x > cameraRight){ agent.playerIndicator.tr.position = new Vector3(cameraRight, agent.playerIndicator.tr.position.y - 0.48f, 0f);
			}else if(agent.playerIndicator.tr.position.x < cameraLeft){ agent.playerIndicator.tr.position = new Vector3(cameraLeft, agent.playerIndicator.tr.position.y - 0.48f, 0f);}
			// The top limit sits 1.44 above cameraUp, and the bottom limit 0.48 below cameraDown.
			if(agent.playerIndicator.tr.position.y > cameraUp - 0.48f + 1.92f){ agent.playerIndicator.tr.position = new Vector3(agent.playerIndicator.tr.position.x, cameraUp - 0.48f + 1.92f, 0f);
			}else if(agent.playerIndicator.tr.position.y < cameraDown - 0.48f){ agent.playerIndicator.tr.position = new Vector3(agent.playerIndicator.tr.position.x, cameraDown - 0.48f, 0f);}

			// Starting at 0.02 and rising 0.01 per frame, the weight reaches about 1 after roughly
			// 98 frames, after which the indicator follows the target exactly.
			if(lerpAmount < 1f){ lerpAmount += 0.01f;
			}
		}else{
			tr.position = new Vector3(agent.tr.position.x, agent.tr.position.y + 0.64f, 0f);
		}
	}
}
