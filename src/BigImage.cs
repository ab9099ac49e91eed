/*
 * Lays out a large image-and-text panel for either split-screen or single-view play. Awake caches
 * the child Text, Image, Background and PanelEdges components and records their original sizes,
 * positions and pivot. RealStart then either switches to the scroll-view layout or restores those
 * cached values. Awake must therefore run before RealStart. RealStartB only refreshes the agent
 * reference.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;

public class BigImage : MonoBehaviour
{
    public GameController gc;
    public Image myImage;
    public Text myText;
    public PlayfieldObject otherObject;
    public RectTransform rectTransform;
    public Agent agent;

    Image backgroundImage;
    Image panelEdges;
    Vector2 backgroundImageSize;
    Vector2 panelEdgesSize;
    Vector2 backgroundImagePos;
    Vector2 textPos;
    Vector2 textPivot;
    Vector2 panelEdgesPos;
    Vector2 originalPos;

    /// <summary>
    /// The cached values are the layout as authored in the scene, so they are only correct if read
    /// before RealStart changes anything.
    /// </summary>
    void Awake()
    {
        gc = GameController.gameController;
        myText = transform.Find("Text").GetComponent<Text>();
        myImage = transform.Find("Image").GetComponent<Image>();

        myText.text = "";

        backgroundImage = transform.Find("Background").GetComponent<Image>();
        panelEdges = transform.Find("PanelEdges").GetComponent<Image>();

        backgroundImageSize = backgroundImage.GetComponent<RectTransform>().sizeDelta;
        panelEdgesSize = panelEdges.GetComponent<RectTransform>().sizeDelta;
        backgroundImagePos = backgroundImage.GetComponent<RectTransform>().localPosition;
        textPos = myText.transform.localPosition;
        textPivot = myText.GetComponent<RectTransform>().pivot;
        backgroundImagePos = backgroundImage.GetComponent<RectTransform>().localPosition;
        panelEdgesPos = panelEdges.GetComponent<RectTransform>().localPosition;
        originalPos = transform.localPosition;
    }

    public void RealStart()
    {
        // The owning agent comes from the MainGUI above this panel, so the panel must sit under a
        // MainGUI that already has its agent.
        agent = transform.GetComponentInParent<MainGUI>().agent;

        if (gc.fourPlayerMode)
        {
            transform.Find("ScrollViewBigImage").gameObject.SetActive(true);
            transform.Find("ScrollbarBigImage").gameObject.SetActive(true);
            myText.text = "";
            // From here on, myText points at DetailsText inside the scroll view, so any later text
            // writes go into the scrollable area.
            myText = transform.Find("ScrollViewBigImage").transform.Find("DetailsText").GetComponent<Text>();

            // In four-player mode the heights are fixed and the y positions are set directly
            // instead of scaling the cached values.
            backgroundImage.GetComponent<RectTransform>().sizeDelta = new Vector2(backgroundImage.GetComponent<RectTransform>().sizeDelta.x, 504f);
            panelEdges.GetComponent<RectTransform>().sizeDelta = new Vector2(panelEdges.GetComponent<RectTransform>().sizeDelta.x, 504f);
            backgroundImage.GetComponent<RectTransform>().localPosition = new Vector2(backgroundImage.GetComponent<RectTransform>().localPosition.x, 210f);
            myText.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1f);

            backgroundImage.rectTransform.localPosition = new Vector2(backgroundImage.rectTransform.localPosition.x, 210f);
            panelEdges.rectTransform.localPosition = new Vector2(panelEdges.rectTransform.localPosition.x, 210f);

            // Players 1 and 2 get y 60 and players 3 and 4 get y -464, which places the panel for
            // their half of the split screen. Any other isPlayer value leaves the position
            // unchanged.
            if (agent.isPlayer == 1 || agent.isPlayer == 2)
            {
                transform.localPosition = new Vector2(transform.localPosition.x, 60f);
            }
            else if (agent.isPlayer == 3 || agent.isPlayer == 4)
            {
                transform.localPosition = new Vector2(transform.localPosition.x, -464f);
            }
        }
        else
        {
            transform.Find("ScrollViewBigImage").gameObject.SetActive(false);
            transform.Find("ScrollbarBigImage").gameObject.SetActive(false);
            myText.text = "";
            // Pointing myText back at the plain Text child, and restoring every cached value, lets
            // RealStart be called again after the mode changes.
            myText = transform.Find("Text").GetComponent<Text>();

            backgroundImage.GetComponent<RectTransform>().sizeDelta = backgroundImageSize;
            panelEdges.GetComponent<RectTransform>().sizeDelta = panelEdgesSize;
            backgroundImage.GetComponent<RectTransform>().localPosition = backgroundImagePos;
            myText.transform.localPosition = textPos;
            myText.GetComponent<RectTransform>().pivot = textPivot;

            backgroundImage.rectTransform.localPosition = backgroundImagePos;
            panelEdges.rectTransform.localPosition = panelEdgesPos;
            transform.localPosition = originalPos;
        }

        // This turns off best-fit sizing on whichever text field myText currently points to, for
        // Simplified Chinese or when special character fitting is on.
        if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting)
        {
            myText.resizeTextForBestFit = false;
        }
    }

    /// <summary>
    /// Use this instead of RealStart when only the agent needs updating and the layout should stay
    /// as it is.
    /// </summary>
    public void RealStartB()
    {
        agent = transform.GetComponentInParent<MainGUI>().agent;
    }
}
