/*
 * Drives a seed-entry panel. Awake caches the child widgets found by name and records their
 * original layout, and RealStart restores that layout and sets the localized instruction text.
 * SetSeedCoroutine runs each frame while the main GUI reports the panel open and opens a virtual
 * keyboard on submit. FinishedEntry hands closing back to myMainGUI, and TextChanged rewrites
 * input on Linux builds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SetSeed : MonoBehaviour
{
	/// <summary>
	/// Children are looked up by exact name, so renaming Text, SetSeedEntryField, Background,
	/// PanelEdges or the InstructionText entries makes Find return null and this method throw. The
	/// sizes, positions and pivot captured here are what RealStart restores.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		myText = transform.Find("Text").GetComponent<Text>();
		myText.text = "";
		setSeedInputField = transform.Find("SetSeedEntryField").GetComponent<InputField>();
		backgroundImage = transform.Find("Background").GetComponent<Image>();
		panelEdges = transform.Find("PanelEdges").GetComponent<Image>();
		backgroundImageSize = backgroundImage.GetComponent<RectTransform>().sizeDelta;
		panelEdgesSize = panelEdges.GetComponent<RectTransform>().sizeDelta;
		backgroundImagePos = backgroundImage.GetComponent<RectTransform>().localPosition;
		textPos = myText.transform.localPosition;
		textPivot = myText.GetComponent<RectTransform>().pivot;
		backgroundImagePos = backgroundImage.rectTransform.localPosition;
		panelEdgesPos = panelEdges.rectTransform.localPosition;
		originalPos = base.transform.localPosition;
		instructionText1 = base.transform.Find("InstructionText").transform.Find("InstructionText1").GetComponent<Text>();
		instructionText2 = base.transform.Find("InstructionText").transform.Find("InstructionText2").GetComponent<Text>();
		instructionTextImage1 = base.transform.Find("InstructionText").transform.Find("InstructionTextImage1").GetComponent<Image>();
		instructionTextImage2 = base.transform.Find("InstructionText").transform.Find("InstructionTextImage2").GetComponent<Image>();
	}

	/// <summary>
	/// Resets the panel to the layout captured in Awake, undoing any changes made since, before
	/// filling in the instruction text.
	/// </summary>
	public void RealStart()
	{
		agent = GetComponentInParent<MainGUI>().agent;
		myText.text = "";
		myText = transform.Find("Text").GetComponent<Text>();
		backgroundImage.GetComponent<RectTransform>().sizeDelta = backgroundImageSize;
		panelEdges.GetComponent<RectTransform>().sizeDelta = panelEdgesSize;
		backgroundImage.GetComponent<RectTransform>().localPosition = backgroundImagePos;
		myText.transform.localPosition = textPos;
		myText.GetComponent<RectTransform>().pivot = textPivot;
		backgroundImage.rectTransform.localPosition = backgroundImagePos;
		panelEdges.rectTransform.localPosition = panelEdgesPos;
		base.transform.localPosition = originalPos;
		myText.text = gc.nameDB.GetName("SetSeedInstr", "Interface");
		// Best-fit text sizing is switched off for the "schinese" language or when
		// specialCharacterSizeFitting is set, and this class never switches it back on.
		if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting)
		{
			myText.resizeTextForBestFit = false;
		}
	}

	public void FinishedEntry()
	{
		myMainGUI.HideSetSeed();
	}

	/// <summary>
	/// Only refreshes the agent reference, without restoring layout or text.
	/// </summary>
	public void RealStartB()
	{
		agent = GetComponentInParent<MainGUI>().agent;
	}

	public IEnumerator SetSeedCoroutine()
	{
		// Console builds show the two button prompts with the buttonA and buttonB sprites; other
		// builds hide the prompt group.
		if (gc.consoleVersion)
		{
			base.transform.Find("InstructionText").gameObject.SetActive(true);
			instructionText1.text = gc.nameDB.GetName("SetSeed", "Interface");
			instructionText2.text = gc.nameDB.GetName("Close", "Interface");
			instructionTextImage1.sprite = gc.playerControl.buttonA;
			instructionTextImage2.sprite = gc.playerControl.buttonB;
		}
		else
		{
			base.transform.Find("InstructionText").gameObject.SetActive(false);
		}
		// Submit is ignored on the loop's first frame, so a press still registering when the
		// coroutine starts does not open the keyboard at once. Only player 1's input is checked,
		// and the loop ends once openedSetSeed turns false.
		bool justStarted = true;
		while (gc.mainGUI.openedSetSeed)
		{
			if (gc.playerControl.pressButtonDown("UISubmit", gc.playerAgent) && !justStarted)
			{
				gc.menuGUI.virtualKeyboardType = "SetSeed";
				gc.menuGUI.AccessVirtualKeyboard();
			}
			justStarted = false;
			yield return null;
		}
		yield break;
	}

	public void TextChanged()
	{
		// On Linux builds every change to the field is passed through linuxFixString and written
		// back.
		if (gc.linuxVersion)
		{
			setSeedInputField.text = gc.linuxFixString(setSeedInputField.text);
		}
	}

	public GameController gc;

	public Text myText;

	public PlayfieldObject otherObject;

	public RectTransform rectTransform;

	public Agent agent;

	private Image backgroundImage;

	private Image panelEdges;

	private Vector2 backgroundImageSize;

	private Vector2 panelEdgesSize;

	private Vector2 backgroundImagePos;

	private Vector2 textPos;

	private Vector2 textPivot;

	private Vector2 panelEdgesPos;

	private Vector2 originalPos;

	public InputField setSeedInputField;

	public MainGUI myMainGUI;

	private Text instructionText1;

	private Text instructionText2;

	private Image instructionTextImage1;

	private Image instructionTextImage2;
}
