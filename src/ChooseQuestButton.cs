/*
 * Caches its text, image, button and the Quests component in Awake. The text must be on the first
 * child, and Quests is read from gc.scriptObject. Start and PressedChoose do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseQuestButton : MonoBehaviour {
    public GameController gc;
    public GameObject go;
    public Quests quests;
    public Quest quest;
    public Image myImage;
    public Text myText;
    public QuestSheet questSheet;
    public Button button;

    // Use this for initialization
    void Awake () {
        myText = transform.GetChild (0).GetComponent<Text> ();
        gc = GameController.gameController;
        go = this.gameObject;
        quests = gc.scriptObject.GetComponent<Quests>();
        myImage = this.GetComponent<Image> ();
        button = this.GetComponent<Button> ();
    }

    void Start () {

    }

    public void PressedChoose() {
        
    }
}
