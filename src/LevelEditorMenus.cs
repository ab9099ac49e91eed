/*
 * Drives the editor's campaign and level-settings panels. Awake caches the input fields and labels
 * found under the "Unused" child. The Pressed… handlers are button callbacks that either reset the
 * campaign fields or pass the request to the LevelEditor on the same GameObject. The Set… methods
 * keep each public field and its on-screen text in step, and the level theme is an index that
 * wraps over six values and is shown through gc.nameDB.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelEditorMenus : MonoBehaviour
{
    /// <summary>
    /// Read from the static GameController.gameController in Awake, so that static must already be
    /// assigned when this component wakes.
    /// </summary>
    private GameController gc;
    private LevelEditor levelEditor;
    private GameObject campaignEditor;
    private InputField campaignNameField;
    private InputField campaignDescriptionField;
    private InputField numLevelsField;
    private GameObject levelSettings;
    private Text levelRandomizedText;
    private Text selectUserLevelText;
    private Text levelThemeText;
    public string campaignName;
    public string campaignDescription;
    public int numLevels;
    /// <summary>
    /// These three lists are always emptied together when a new campaign is started.
    /// </summary>
    public List<string> levelNameList = new List<string>();
    public List<int> levelThemeList = new List<int>();
    public List<LevelData> levelList = new List<LevelData>();
    private bool userCreated;
    private int levelTheme;

    private void Awake()
    {
        gc = GameController.gameController;
        levelEditor = GetComponent<LevelEditor>();
        // Each lookup assumes children named exactly as given; a missing child makes Find return
        // null and Awake throws on the next member access.
        campaignEditor = transform.Find("Unused").transform.Find("CampaignEditor").gameObject;
        campaignNameField = campaignEditor.transform.Find("CampaignName").GetComponent<InputField>();
        campaignDescriptionField = campaignEditor.transform.Find("CampaignDescription").GetComponent<InputField>();
        numLevelsField = campaignEditor.transform.Find("NumLevels").GetComponent<InputField>();
        levelSettings = transform.Find("Unused").transform.Find("LevelSettings").gameObject;
        levelRandomizedText = levelSettings.transform.Find("LevelRandomized").transform.Find("Text2").GetComponent<Text>();
        selectUserLevelText = levelSettings.transform.Find("SelectUserLevel").transform.Find("Text2").GetComponent<Text>();
        levelThemeText = levelSettings.transform.Find("LevelTheme").transform.Find("Text2").GetComponent<Text>();
    }

    public void PressedChunkEditorButton()
    {

    }

    public void PressedLevelEditorButton()
    {

    }

    public void PressedCampaignEditorButton()
    {
        // Resetting through the setters clears the stored values and the visible fields at once,
        // so the level-count field shows "0".
        SetCampaignName("");
        SetCampaignDescription("");
        SetNumLevels(0);
        levelNameList.Clear();
        levelThemeList.Clear();
        levelList.Clear();
    }

    /// <summary>
    /// Stores the value first and then mirrors it into the InputField, so the public field and the
    /// text always match after a call.
    /// </summary>
    public void SetCampaignName(string newName)
    {
        campaignName = newName;
        campaignNameField.text = campaignName;
    }

    public void SetCampaignDescription(string newName)
    {
        campaignDescription = newName;
        campaignDescriptionField.text = campaignDescription;
    }

    public void SetNumLevels(int newNum)
    {
        numLevels = newNum;
        numLevelsField.text = newNum.ToString();
    }

    public void EnteredNumLevels()
    {
        SetNumLevels(0);
        if (numLevelsField.text != "")
        {
            SetNumLevels(int.Parse(numLevelsField.text));
        }
    }

    public void PressedLevelListButton()
    {
        levelEditor.PressedLoadLevelListCampaign();
    }

    public void PressedCampaignSaveButton()
    {
        levelEditor.SaveCampaign(true);
    }

    public void PressedCampaignLoadButton()
    {
        levelEditor.PressedLoadCampaigns();
    }

    /// <summary>
    /// Flips userCreated, so the increase and decrease buttons both act as the same two-state
    /// toggle.
    /// </summary>
    public void PressedIncreaseLevelRandomized()
    {
        if (userCreated)
        {
            userCreated = false;
            return;
        }
        userCreated = true;
    }

    public void PressedDecreaseLevelRandomized()
    {
        PressedIncreaseLevelRandomized();
    }

    public void PressedSelectUserLevel()
    {
        levelEditor.PressedLoadLevels();
    }

    public void SetLevelThemeText()
    {
        // The index is 0-based but the keys are 1-based: levelTheme 0 looks up "Floor1Name" and 5
        // looks up "Floor6Name", both in the "Interface" group.
        levelThemeText.text = gc.nameDB.GetName("Floor" + (levelTheme + 1) + "Name", "Interface");
    }

    public void PressedIncreaseLevelTheme()
    {
        // Wraps over 0..5: from 5 the index becomes 6, which exceeds 5 and resets to 0.
        levelTheme++;
        if (levelTheme > 5)
        {
            levelTheme = 0;
        }
        SetLevelThemeText();
    }

    public void PressedDecreaseLevelTheme()
    {
        // From 0 the index becomes -1 and wraps to 5, the reverse of the increase handler.
        levelTheme--;
        if (levelTheme < 0)
        {
            levelTheme = 5;
        }
        SetLevelThemeText();
    }

    public void PressedLevelSettingsOKButton()
    {

    }
}
