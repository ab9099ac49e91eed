/*
 * Sets up a UI bar that belongs to an agent. Start finds the static and dynamic bar images, the
 * panel edges and a text label under the first child. It tints the three images by the owning
 * agent's player number and makes the canvas draw with its own sorting order. The agent field must
 * be assigned before Start runs, because Start reads it with no null check.
 */
using UnityEngine;
using UnityEngine.UI;

public class OperatingBar : MonoBehaviour
{
	public GameController gc;
	public GameObject go;
	public Transform tr;
	public Transform tr2;
	public PlayfieldObject playfieldObject;
	public Agent agent;
	public CanvasGroup canvasGroup;
	public Canvas canvas;
	public GameObject operatingBarDynamic;
	public GameObject operatingBarStatic;
	public Image operatingBarStaticImage;
	public Image operatingBarDynamicImage;
	public Image panelEdgesImage;
	public Transform dTr;
	public bool isActive;
	public float curPosY;
	public float curScale;
	public RectTransform rectTransform;
	public float activeTime;
	public float defaultActiveTime;
	public Text myText;

	private void Awake ()
	{
		this.go = base.gameObject;
	}

	private void Start ()
	{
		this.gc = GameController.gameController;
		this.tr = base.transform;
		// Every lookup below goes through the first child, so OperatingBarStatic,
		// OperatingBarDynamic, Text and PanelEdges must sit directly under child 0; if a name is
		// missing, Find returns null and the next member access throws.
		this.tr2 = base.transform.GetChild(0).transform;
		this.operatingBarStatic = this.tr2.Find("OperatingBarStatic").gameObject;
		this.operatingBarDynamic = this.tr2.Find("OperatingBarDynamic").gameObject;
		this.dTr = this.operatingBarDynamic.transform;
		this.canvasGroup = base.GetComponent<CanvasGroup>();
		this.canvas = base.GetComponent<Canvas>();
		this.rectTransform = base.GetComponent<RectTransform>();
		this.myText = this.tr2.Find("Text").GetComponent<Text>();
		this.defaultActiveTime = 5f;
		this.curScale = 0.72f;
		this.tr2.localScale = Vector3.one;
		this.operatingBarStaticImage = this.tr2.Find("OperatingBarStatic").GetComponent<Image>();
		this.operatingBarDynamicImage = this.tr2.Find("OperatingBarDynamic").GetComponent<Image>();
		this.panelEdgesImage = this.tr2.Find("PanelEdges").GetComponent<Image>();
		// Player 2 is tinted in any mode, but players 3 and 4 are tinted only in four-player mode;
		// in every other case the images keep the colours set on the prefab.
		if (this.agent.isPlayer == 2)
		{
			this.operatingBarStaticImage.color = new Color32(0, 0x54, 0x4d, 0x80);
			this.operatingBarDynamicImage.color = new Color32(0x32, 0xce, 0, 0x80);
			this.panelEdgesImage.color = new Color32(0xa1, 0xff, 0xaa, 0xff);
		}
		else if (this.gc.fourPlayerMode)
		{
			if (this.agent.isPlayer == 3)
			{
				this.operatingBarStaticImage.color = new Color32(0x34, 0, 0x54, 0x80);
				this.operatingBarDynamicImage.color = new Color32(0xeb, 0x19, 0xee, 0x80);
				this.panelEdgesImage.color = new Color32(0xff, 0xa1, 0xfc, 0xff);
			}
			else if (this.agent.isPlayer == 4)
			{
				this.operatingBarStaticImage.color = new Color32(0x54, 0x24, 0, 0x80);
				this.operatingBarDynamicImage.color = new Color32(0xe3, 0xb9, 0x32, 0x80);
				this.panelEdgesImage.color = new Color32(0xff, 0xe5, 0xa1, 0xff);
			}
		}
		// overrideSorting lets this canvas use its own sortingOrder of 3 instead of the order it
		// would inherit from a parent canvas.
		this.canvas.overrideSorting = true;
		this.canvas.sortingOrder = 3;
		// The GameController font is applied only when changeFont is set; otherwise the label
		// keeps its prefab font.
		if (this.gc.changeFont)
		{
			this.gc.SetFont(this.myText);
		}
	}
}
