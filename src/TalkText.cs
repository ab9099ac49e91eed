/*
 * Shows a speech bubble that follows a playfield object, fades and grows in, counts down, then
 * fades out and returns itself to the pool. OnEnable caches the bubble's parts and resets it to
 * hidden. LateUpdate does nothing until fakeActive is true. It then calls UpdateStuff, places the
 * bubble above the owner and runs the display timer. On the first frame after new text it sizes
 * the panel to fit. When the timer ends, isActive is cleared, and UpdateStuff fades the bubble out
 * and calls DestroyMe.
 */
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class TalkText : MonoBehaviour
{
	private GameController gc;

	public Text myText;

	public PlayfieldObject playfieldObject;

	public Transform tr;

	public Transform tr2;

	public GameObject go;

	public float textTimer;

	public bool setTalkTextTime;

	public CanvasGroup canvasGroup;

	public CanvasGroup textCanvasGroup;

	public Canvas canvas;

	public bool isActive;

	public RectTransform rectTransform;

	public RectTransform myTextRect;

	public RectTransform panelEdgesRect;

	public RectTransform backgroundRect;

	public float curPosY;

	public float curScale;

	public bool importantText;

	public Transform panelEdgesTr;

	public GameObject backgroundGo;

	public Transform backgroundTr;

	public ContentSizeFitter contentSizeFitter;

	public bool justSpawnedNewText;

	public bool fakeActive;

	public bool hasSetParent;

	/// <summary>
	/// Finds the parts by name under the first child, so a renamed child throws here. Also sets the
	/// start pose (curPosY -0.14, curScale 0.72) that the fade-in grows from.
	/// </summary>
	private void OnEnable()
	{
		gc = GameController.gameController;
		tr = base.transform;
		tr2 = base.transform.GetChild(0).transform;
		go = base.gameObject;
		myText = GetComponentInChildren<Text>();
		contentSizeFitter = GetComponentInChildren<ContentSizeFitter>();
		rectTransform = GetComponent<RectTransform>();
		myTextRect = myText.GetComponent<RectTransform>();
		textTimer = 3f;
		setTalkTextTime = false;
		canvasGroup = GetComponent<CanvasGroup>();
		canvas = GetComponent<Canvas>();
		textCanvasGroup = tr2.Find("TalkTextReal").GetComponent<CanvasGroup>();
		panelEdgesTr = tr2.Find("PanelEdges").transform;
		backgroundTr = tr2.Find("Background").transform;
		backgroundGo = backgroundTr.gameObject;
		panelEdgesRect = panelEdgesTr.GetComponent<RectTransform>();
		backgroundRect = backgroundTr.GetComponent<RectTransform>();
		isActive = false;
		canvasGroup.alpha = 0f;
		textCanvasGroup.alpha = 0f;
		rectTransform.localScale = new Vector3(0.0072f, 0.0072f, 0.0072f);
		curPosY = -0.14f;
		curScale = 0.72f;
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
		canvas.overrideSorting = true;
		canvas.sortingOrder = 0;
		if (gc.changeFont)
		{
			gc.SetFont(myText);
		}
	}

	/// <summary>
	/// Clears the owner's link before recycling, so the owner never keeps a reference to a pooled
	/// bubble.
	/// </summary>
	public void DestroyMe()
	{
		playfieldObject.talkText = null;
		playfieldObject.hasTalkText = false;
		base.gameObject.Recycle();
	}

	private void LateUpdate()
	{
		if (!fakeActive)
		{
			return;
		}
		UpdateStuff();
		if (playfieldObject == null)
		{
			return;
		}
		if (playfieldObject.tr == null)
		{
			return;
		}
		// Example: a sprite x scale of 1 gives 1/1.6 - 0.625 = 0, so y is the owner's y + 0.9 +
		// curPosY. A larger sprite raises the bubble.
		tr.position = new Vector3(playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y + 0.9f + (playfieldObject.objectSprite.tr.localScale.x / 1.6f - 0.625f) + curPosY, -8f);
		tr.localScale = new Vector3(curScale, curScale, curScale);
		if (textTimer > 0f)
		{
			// Skipped while paused, which also avoids dividing by a zero timeScale.
			if (Time.timeScale > 0f)
			{
				// Dividing by timeScale turns the countdown into real time: at timeScale 0.5,
				// deltaTime halves and is doubled back.
				textTimer -= Time.deltaTime * (1f / Time.timeScale);
			}
		}
		else
		{
			// Expiry only clears isActive; the fade-out and recycling happen in UpdateStuff.
			isActive = false;
		}
		if (!justSpawnedNewText)
		{
			return;
		}
		if (!contentSizeFitter.enabled)
		{
			contentSizeFitter.enabled = true;
		}
		contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
		// Forces layout now, so the width read below matches the new text this frame.
		LayoutRebuilder.ForceRebuildLayoutImmediate(myTextRect);
		justSpawnedNewText = false;
		float textWidth = myTextRect.rect.width;
		float panelHeight = 55f;
		// Text wider than 1400 wraps at a fixed width of 1400. The panel height is then picked by
		// the wrapped text height, for example 250 gives offset 48 and panel 143.
		if (textWidth > 1400f)
		{
			textWidth = 1400f;
			contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
			myTextRect.sizeDelta = new Vector2(1400f, 1080f);
			int textOffsetY = 0;
			LayoutRebuilder.ForceRebuildLayoutImmediate(myTextRect);
			if (myTextRect.rect.height >= 320f)
			{
				textOffsetY = 72;
				panelHeight = 184f;
				backgroundTr.localPosition = new Vector2(0f, 71f);
			}
			else if (myTextRect.rect.height >= 240f)
			{
				textOffsetY = 48;
				panelHeight = 143f;
				backgroundTr.localPosition = new Vector2(0f, 49f);
			}
			else if (myTextRect.rect.height >= 160f)
			{
				textOffsetY = 24;
				panelHeight = 99f;
				backgroundTr.localPosition = new Vector2(0f, 27f);
			}
			myTextRect.localPosition = new Vector2(myTextRect.localPosition.x, textOffsetY);
			// setTalkTextTime makes the timer set only once per new text.
			if (!setTalkTextTime)
			{
				textTimer = 5f;
				setTalkTextTime = true;
			}
		}
		else
		{
			myTextRect.localPosition = Vector2.zero;
			backgroundTr.localPosition = new Vector2(0f, 5f);
			if (!setTalkTextTime)
			{
				if (gc.cinematic)
				{
					textTimer = 5f;
				}
				else
				{
					textTimer = 3f;
				}
				setTalkTextTime = true;
			}
		}
		// The panel is half the text width plus 50, so text 800 wide gives a panel 450 wide.
		panelEdgesRect.sizeDelta = new Vector2(textWidth * 0.5f + 50f, panelHeight);
		backgroundRect.sizeDelta = new Vector2(textWidth * 0.5f + 50f, panelHeight);
	}

	/// <summary>
	/// Steps alpha, scale and rise per frame, scaled to 60 fps in real time. Fade-in adds 0.25
	/// alpha per frame-equivalent (about 4 frames); fade-out removes 0.15 (about 7). Values snap at
	/// the ends. Nothing moves while timeScale is 0.
	/// </summary>
	public void UpdateStuff()
	{
		float scaleStep = 0.04f;
		float fullScale = 1f;
		if (gc.fourPlayerMode && gc.splitScreen)
		{
			scaleStep = 0.03f;
			fullScale = 0.8f;
		}
		if (!isActive && Time.timeScale > 0f)
		{
			if (canvasGroup.alpha > 0f)
			{
				canvasGroup.alpha -= 0.15f * Time.deltaTime * 60f * (1f / Time.timeScale);
				textCanvasGroup.alpha -= 0.15f * Time.deltaTime * 60f * (1f / Time.timeScale);
				curScale -= scaleStep * Time.deltaTime * 60f * (1f / Time.timeScale);
				curPosY -= 0.02f * Time.deltaTime * 60f * (1f / Time.timeScale);
			}
			if (canvasGroup.alpha <= 0f)
			{
				canvasGroup.alpha = 0f;
				textCanvasGroup.alpha = 0f;
				curScale -= 0f;
				curPosY = -0.14f;
				// Runs once the bubble is fully faded while inactive.
				DestroyMe();
			}
		}
		else if (Time.timeScale > 0f)
		{
			if (canvasGroup.alpha < 1f)
			{
				canvasGroup.alpha += 0.25f * Time.deltaTime * 60f * (1f / Time.timeScale);
				textCanvasGroup.alpha += 0.25f * Time.deltaTime * 60f * (1f / Time.timeScale);
				curScale += scaleStep * Time.deltaTime * 60f * (1f / Time.timeScale);
				curPosY += 0.02f * Time.deltaTime * 60f * (1f / Time.timeScale);
			}
			if (canvasGroup.alpha >= 1f)
			{
				canvasGroup.alpha = 1f;
				textCanvasGroup.alpha = 1f;
				curScale = fullScale;
				curPosY = 0f;
			}
		}
	}
}
