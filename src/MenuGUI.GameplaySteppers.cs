/*
 * Handles the left and right stepper presses in the gameplay and graphics settings menus, and
 * writes each setting's label. Most Pressed handlers play a menu sound, then flip or cycle a value
 * stored on gc, gc.sessionDataBig or this menu (lightingType, saveSlotSetting). Each then calls
 * the matching Set...Text method. The Set...Text methods find the "Text2" child of the setting's
 * button under a content panel and write a label, mostly a localized one from gc.nameDB. Several
 * also push the new value into the running game, such as camera positions, object and item glow,
 * the minimap and inventory sorting. The label methods read the stored value rather than taking a
 * parameter, so each handler changes the value first and refreshes the label last.
 */
using Rewired;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Steps the two-player split-screen mode backward through the cycle FullAndSplit → Split →
    /// Full → FullAndSplit. Each branch matches one exact string, so a stored value outside these
    /// three is left unchanged. The label call still runs in that case.
    /// </summary>
    public void PressedDecrease2PlayerCamera()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.splitScreenMode == "FullAndSplit")
        {
            this.gc.sessionDataBig.splitScreenMode = "Split";
        }
        else if (this.gc.sessionDataBig.splitScreenMode == "Split")
        {
            this.gc.sessionDataBig.splitScreenMode = "Full";
        }
        else if (this.gc.sessionDataBig.splitScreenMode == "Full")
        {
            this.gc.sessionDataBig.splitScreenMode = "FullAndSplit";
        }
        // Clears gc.noCameraSwitch on every press, whichever mode was stored, before the label is
        // refreshed.
        this.gc.noCameraSwitch = false;
        this.Set2PlayerCameraText();
    }

    /// <summary>
    /// Writes the four-player camera label from sessionDataBig.splitScreenModeFourPlayer. "Full"
    /// writes the Full label and returns. "Split" writes the Split label and then repositions
    /// cameras. Any other value returns at once, leaving the label text as it was and moving no
    /// camera.
    /// </summary>
    public void Set4PlayerCameraText()
    {
        Text component = settingsGameplayContent.transform.Find("FourPlayerCameraButton").transform.Find("Text2").GetComponent<Text>();
        string splitScreenModeFourPlayer = this.gc.sessionDataBig.splitScreenModeFourPlayer;
        if (!(splitScreenModeFourPlayer == "Full"))
        {
            if (!(splitScreenModeFourPlayer == "Split"))
            {
                return;
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Full", "Interface");
            return;
        }
        component.text = this.gc.nameDB.GetName("Split", "Interface");
        // Outside four-player mode the Split case only changes the label. Inside it, each camera
        // container is placed on its player so every split view opens centered on its own agent.
        if (this.gc.fourPlayerMode)
        {
            // Each container takes its player's x and y from tr.position, with z fixed at -10.
            this.gc.cameraContainerS1.transform.position = new Vector3(this.gc.playerAgent.tr.position.x, this.gc.playerAgent.tr.position.y, -10f);
            this.gc.cameraContainerS2.transform.position = new Vector3(this.gc.playerAgent2.tr.position.x, this.gc.playerAgent2.tr.position.y, -10f);
            this.gc.cameraContainerS3.transform.position = new Vector3(this.gc.playerAgent3.tr.position.x, this.gc.playerAgent3.tr.position.y, -10f);
            // When sessionDataBig.threePlayer is set, only three containers are moved and the
            // fourth container is left where it is.
            if (!this.gc.sessionDataBig.threePlayer)
            {
                this.gc.cameraContainerS4.transform.position = new Vector3(this.gc.playerAgent4.tr.position.x, this.gc.playerAgent4.tr.position.y, -10f);
            }
        }
    }

    /// <summary>
    /// There are only two four-player modes, so this simply flips Full and Split. Any other stored
    /// string stays as is, and Set4PlayerCameraText then returns without writing the label.
    /// </summary>
    public void PressedIncrease4PlayerCamera()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.splitScreenModeFourPlayer == "Full")
        {
            this.gc.sessionDataBig.splitScreenModeFourPlayer = "Split";
        }
        else if (this.gc.sessionDataBig.splitScreenModeFourPlayer == "Split")
        {
            this.gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
        }
        this.gc.noCameraSwitch = false;
        this.Set4PlayerCameraText();
    }

    /// <summary>
    /// Performs the same Full/Split flip as PressedIncrease4PlayerCamera; a two-value setting ends
    /// up the same whichever stepper direction is pressed.
    /// </summary>
    public void PressedDecrease4PlayerCamera()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.splitScreenModeFourPlayer == "Split")
        {
            this.gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
        }
        else if (this.gc.sessionDataBig.splitScreenModeFourPlayer == "Full")
        {
            this.gc.sessionDataBig.splitScreenModeFourPlayer = "Split";
        }
        this.gc.noCameraSwitch = false;
        this.Set4PlayerCameraText();
    }

    /// <summary>
    /// The label is inverted against the live gc.freezeFramesDisabled flag: true shows "Off" and
    /// false shows "On". The inner comparison with flag, which is true, always holds when it is
    /// reached, so the result is an ordinary two-way choice.
    /// </summary>
    public void SetFreezeFrameText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("FreezeFrameButton").transform.Find("Text2").GetComponent<Text>();
        bool freezeFramesDisabled = this.gc.freezeFramesDisabled;
        if (freezeFramesDisabled)
        {
            if (freezeFramesDisabled == flag)
            {
                component.text = this.gc.nameDB.GetName("Off", "Interface");
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Toggles the live gc flag and copies it into sessionDataBig, so the running value and the
    /// session value match before the label reads the live one.
    /// </summary>
    public void PressedIncreaseFreezeFrame()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.freezeFramesDisabled)
        {
            this.gc.freezeFramesDisabled = false;
        }
        else
        {
            this.gc.freezeFramesDisabled = true;
        }
        this.gc.sessionDataBig.freezeFramesDisabled = this.gc.freezeFramesDisabled;
        this.SetFreezeFrameText();
    }

    /// <summary>
    /// Identical to PressedIncreaseFreezeFrame, because a toggle has no direction.
    /// </summary>
    public void PressedDecreaseFreezeFrames()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.freezeFramesDisabled)
        {
            this.gc.freezeFramesDisabled = false;
        }
        else
        {
            this.gc.freezeFramesDisabled = true;
        }
        this.gc.sessionDataBig.freezeFramesDisabled = this.gc.freezeFramesDisabled;
        this.SetFreezeFrameText();
    }

    /// <summary>
    /// Uses the same inverted pattern as freeze frames: gc.damageNumbersDisabled true shows "Off",
    /// false shows "On".
    /// </summary>
    public void SetDamageNumbersText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("DamageNumbersButton").transform.Find("Text2").GetComponent<Text>();
        bool damageNumbersDisabled = this.gc.damageNumbersDisabled;
        if (damageNumbersDisabled)
        {
            if (damageNumbersDisabled == flag)
            {
                component.text = this.gc.nameDB.GetName("Off", "Interface");
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Flips gc.damageNumbersDisabled, mirrors it into sessionDataBig, then refreshes the label
    /// from the gc value.
    /// </summary>
    public void PressedIncreaseDamageNumbers()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.damageNumbersDisabled)
        {
            this.gc.damageNumbersDisabled = false;
        }
        else
        {
            this.gc.damageNumbersDisabled = true;
        }
        this.gc.sessionDataBig.damageNumbersDisabled = this.gc.damageNumbersDisabled;
        this.SetDamageNumbersText();
    }

    /// <summary>
    /// Same toggle and mirror as PressedIncreaseDamageNumbers.
    /// </summary>
    public void PressedDecreaseDamageNumbers()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.damageNumbersDisabled)
        {
            this.gc.damageNumbersDisabled = false;
        }
        else
        {
            this.gc.damageNumbersDisabled = true;
        }
        this.gc.sessionDataBig.damageNumbersDisabled = this.gc.damageNumbersDisabled;
        this.SetDamageNumbersText();
    }

    /// <summary>
    /// Besides writing the label, this applies the glow setting to the world. The label is inverted
    /// against gc.objectGlowDisabled. Disabling clears use-with-item highlights on objects and
    /// items; enabling only marks items that can be picked up. PressedIncreaseObjectGlow and
    /// PressedDecreaseObjectGlow both end here, so this is where the setting takes effect.
    /// </summary>
    public void SetObjectGlowText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("ObjectGlowButton").transform.Find("Text2").GetComponent<Text>();
        bool objectGlowDisabled = this.gc.objectGlowDisabled;
        if (objectGlowDisabled)
        {
            if (objectGlowDisabled == flag)
            {
                component.text = this.gc.nameDB.GetName("Off", "Interface");
                // Sets checkUseWithItemsAgain on the player agent before the highlights below are
                // cleared.
                this.gc.playerAgent.checkUseWithItemsAgain = true;
                // Objects are only walked once gc.loadComplete is true, so a change made while a
                // level is still loading skips this pass.
                if (this.gc.loadComplete)
                {
                    // For each object with a non-null sprite that is not destroyed, all four slots
                    // of useWithItem and useWithItemB are cleared. Any curShader slot still set to
                    // "UseWithItem" or "UseWithItemB" becomes "Off". RefreshRenderer runs once per
                    // slot that changed: for example, slots 0 and 2 holding glow shaders give two
                    // refresh calls, and an object with no glow shader gets none.
                    for (int i = 0; i < this.gc.objectRealList.Count; i++)
                    {
                        if (this.gc.objectRealList[i].objectSprite != null && !this.gc.objectRealList[i].destroyed)
                        {
                            this.gc.objectRealList[i].objectSprite.useWithItem[0] = false;
                            this.gc.objectRealList[i].objectSprite.useWithItemB[0] = false;
                            this.gc.objectRealList[i].objectSprite.useWithItem[1] = false;
                            this.gc.objectRealList[i].objectSprite.useWithItemB[1] = false;
                            this.gc.objectRealList[i].objectSprite.useWithItem[2] = false;
                            this.gc.objectRealList[i].objectSprite.useWithItemB[2] = false;
                            this.gc.objectRealList[i].objectSprite.useWithItem[3] = false;
                            this.gc.objectRealList[i].objectSprite.useWithItemB[3] = false;
                            if (this.gc.objectRealList[i].objectSprite.curShader[0] == "UseWithItem" || this.gc.objectRealList[i].objectSprite.curShader[0] == "UseWithItemB")
                            {
                                this.gc.objectRealList[i].objectSprite.curShader[0] = "Off";
                                this.gc.objectRealList[i].objectSprite.RefreshRenderer();
                            }
                            if (this.gc.objectRealList[i].objectSprite.curShader[1] == "UseWithItem" || this.gc.objectRealList[i].objectSprite.curShader[1] == "UseWithItemB")
                            {
                                this.gc.objectRealList[i].objectSprite.curShader[1] = "Off";
                                this.gc.objectRealList[i].objectSprite.RefreshRenderer();
                            }
                            if (this.gc.objectRealList[i].objectSprite.curShader[2] == "UseWithItem" || this.gc.objectRealList[i].objectSprite.curShader[2] == "UseWithItemB")
                            {
                                this.gc.objectRealList[i].objectSprite.curShader[2] = "Off";
                                this.gc.objectRealList[i].objectSprite.RefreshRenderer();
                            }
                            if (this.gc.objectRealList[i].objectSprite.curShader[3] == "UseWithItem" || this.gc.objectRealList[i].objectSprite.curShader[3] == "UseWithItemB")
                            {
                                this.gc.objectRealList[i].objectSprite.curShader[3] = "Off";
                                this.gc.objectRealList[i].objectSprite.RefreshRenderer();
                            }
                        }
                    }
                }
                // Items are processed whether or not loading is complete. All four useWithItemB
                // slots are cleared, and curShader[0] is set to "Off" and refreshed for every
                // item. The other shader slots and useWithItem are not touched here.
                for (int j = 0; j < this.gc.itemList.Count; j++)
                {
                    this.gc.itemList[j].objectSprite.useWithItemB[0] = false;
                    this.gc.itemList[j].objectSprite.useWithItemB[1] = false;
                    this.gc.itemList[j].objectSprite.useWithItemB[2] = false;
                    this.gc.itemList[j].objectSprite.useWithItemB[3] = false;
                    this.gc.itemList[j].objectSprite.curShader[0] = "Off";
                    this.gc.itemList[j].objectSprite.RefreshRenderer();
                }
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("On", "Interface");
            // Turning glow on only sets useWithItemB in all four slots for items whose cantPickUp
            // is false. No shader is changed and no renderer is refreshed here, and world objects
            // are not touched at all.
            for (int k = 0; k < this.gc.itemList.Count; k++)
            {
                if (!this.gc.itemList[k].cantPickUp)
                {
                    this.gc.itemList[k].objectSprite.useWithItemB[0] = true;
                    this.gc.itemList[k].objectSprite.useWithItemB[1] = true;
                    this.gc.itemList[k].objectSprite.useWithItemB[2] = true;
                    this.gc.itemList[k].objectSprite.useWithItemB[3] = true;
                }
            }
        }
    }

    /// <summary>
    /// Flips gc.objectGlowDisabled and mirrors it into sessionDataBig. SetObjectGlowText then both
    /// writes the label and applies the change to objects and items.
    /// </summary>
    public void PressedIncreaseObjectGlow()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.objectGlowDisabled)
        {
            this.gc.objectGlowDisabled = false;
        }
        else
        {
            this.gc.objectGlowDisabled = true;
        }
        this.gc.sessionDataBig.objectGlowDisabled = this.gc.objectGlowDisabled;
        this.SetObjectGlowText();
    }

    /// <summary>
    /// Same toggle as PressedIncreaseObjectGlow; both directions call the same apply path.
    /// </summary>
    public void PressedDecreaseObjectGlow()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.objectGlowDisabled)
        {
            this.gc.objectGlowDisabled = false;
        }
        else
        {
            this.gc.objectGlowDisabled = true;
        }
        this.gc.sessionDataBig.objectGlowDisabled = this.gc.objectGlowDisabled;
        this.SetObjectGlowText();
    }

    /// <summary>
    /// Reads sessionDataBig.minimapSetting. "AlwaysOn" shows the On label, "Off" shows the Off
    /// label, and any other string returns without touching the label or the minimap.
    /// </summary>
    public void SetMinimapText()
    {
        Text component = this.settingsGameplayContent.transform.Find("MinimapButton").transform.Find("Text2").GetComponent<Text>();
        string minimapSetting = this.gc.sessionDataBig.minimapSetting;
        if (!(minimapSetting == "AlwaysOn"))
        {
            if (!(minimapSetting == "Off"))
            {
                return;
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("On", "Interface");
            // The minimap is only opened with a level loaded and in neither coop nor four-player
            // mode. In those other cases only the label changes. When it opens, openedMinimap is
            // set, the minimap object is activated, and the show animation is started as a
            // coroutine on mainGUI.
            if (this.gc.loadComplete && !this.gc.coopMode && !this.gc.fourPlayerMode)
            {
                this.gc.mainGUI.openedMinimap = true;
                this.gc.minimap.go.SetActive(true);
                this.gc.mainGUI.StartCoroutine(this.gc.mainGUI.ShowInterfaceAnim("Minimap"));
            }
            return;
        }
        component.text = this.gc.nameDB.GetName("Off", "Interface");
        // Hiding only needs a loaded level, so it applies in coop and four-player too. It clears
        // openedMinimap, deactivates the minimap object and starts the hide animation coroutine.
        if (this.gc.loadComplete)
        {
            this.gc.mainGUI.openedMinimap = false;
            this.gc.minimap.go.SetActive(false);
            this.gc.mainGUI.StartCoroutine(this.gc.mainGUI.HideInterfaceAnim("Minimap"));
        }
    }

    /// <summary>
    /// Only "AlwaysOn" turns into "Off". Every other value, an unexpected string included, becomes
    /// "AlwaysOn", so the setting always ends up in one of the two states the label method handles.
    /// </summary>
    public void PressedIncreaseMinimap()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.minimapSetting == "AlwaysOn")
        {
            this.gc.sessionDataBig.minimapSetting = "Off";
        }
        else
        {
            this.gc.sessionDataBig.minimapSetting = "AlwaysOn";
        }
        this.SetMinimapText();
    }

    /// <summary>
    /// Same two-state flip as PressedIncreaseMinimap.
    /// </summary>
    public void PressedDecreaseMinimap()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.minimapSetting == "AlwaysOn")
        {
            this.gc.sessionDataBig.minimapSetting = "Off";
        }
        else
        {
            this.gc.sessionDataBig.minimapSetting = "AlwaysOn";
        }
        this.SetMinimapText();
    }

    /// <summary>
    /// Besides the label, this writes gc.autoSortInventory into the static InvSlot.autoSort, which
    /// is shared by every InvSlot. The change only reaches inventory slots when this method runs.
    /// </summary>
    public void SetAutoSortInventoryText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("AutoSortInventoryButton").transform.Find("Text2").GetComponent<Text>();
        bool autoSortInventory = this.gc.autoSortInventory;
        if (autoSortInventory)
        {
            if (autoSortInventory == flag)
            {
                component.text = this.gc.nameDB.GetName("On", "Interface");
                InvSlot.autoSort = true;
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
            InvSlot.autoSort = false;
        }
    }

    /// <summary>
    /// While a game has started and the current level is not "HomeBase", the setting is locked:
    /// notificationType is set to "CantChangeAutoSort" and the notification opens, with nothing
    /// toggled. The MenuMove sound plays before this check.
    /// </summary>
    public void PressedIncreaseAutoSortInventory()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.startedGame && this.gc.levelType != "HomeBase")
        {
            this.notificationType = "CantChangeAutoSort";
            this.OpenNotification();
        }
        else
        {
            // Flips gc.autoSortInventory, copies it into sessionDataBig, then lets
            // SetAutoSortInventoryText push it to InvSlot.
            if (this.gc.autoSortInventory)
            {
                this.gc.autoSortInventory = false;
            }
            else
            {
                this.gc.autoSortInventory = true;
            }
            this.gc.sessionDataBig.autoSortInventory = this.gc.autoSortInventory;
            this.SetAutoSortInventoryText();
        }
    }

    /// <summary>
    /// Applies the same lock as PressedIncreaseAutoSortInventory. Here the MenuMove sound plays
    /// only in the allowed branch, so a blocked press gives only the notification.
    /// </summary>
    public void PressedDecreaseAutoSortInventory()
    {
        if (this.gc.sessionDataBig.startedGame && this.gc.levelType != "HomeBase")
        {
            this.notificationType = "CantChangeAutoSort";
            this.OpenNotification();
        }
        else
        {
            this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
            if (this.gc.autoSortInventory)
            {
                this.gc.autoSortInventory = false;
            }
            else
            {
                this.gc.autoSortInventory = true;
            }
            this.gc.sessionDataBig.autoSortInventory = this.gc.autoSortInventory;
            this.SetAutoSortInventoryText();
        }
    }

    /// <summary>
    /// Reads sessionDataBig.autoAim as a string: "On" shows On, "Off" shows Off, and any other
    /// value returns with the label unchanged.
    /// </summary>
    public void SetAutoAimText()
    {
        Text component = this.settingsGameplayContent.transform.Find("AutoAimButton").transform.Find("Text2").GetComponent<Text>();
        string autoAim = this.gc.sessionDataBig.autoAim;
        if (!(autoAim == "On"))
        {
            if (!(autoAim == "Off"))
            {
                return;
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("On", "Interface");
            return;
        }
        component.text = this.gc.nameDB.GetName("Off", "Interface");
    }

    /// <summary>
    /// Only "On" turns into "Off"; any other value, including an unexpected one, becomes "On".
    /// </summary>
    public void PressedIncreaseAutoAim()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.autoAim == "On")
        {
            this.gc.sessionDataBig.autoAim = "Off";
        }
        else
        {
            this.gc.sessionDataBig.autoAim = "On";
        }
        this.SetAutoAimText();
    }

    /// <summary>
    /// Unlike freeze frames, this value lives only in sessionDataBig.autoEquipWeapons with no gc
    /// copy, and the label is not inverted: true shows "On".
    /// </summary>
    public void SetAutoEquipWeaponsText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("AutoEquipWeaponsButton").transform.Find("Text2").GetComponent<Text>();
        bool autoEquipWeapons = this.gc.sessionDataBig.autoEquipWeapons;
        if (autoEquipWeapons)
        {
            if (autoEquipWeapons == flag)
            {
                component.text = this.gc.nameDB.GetName("On", "Interface");
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Flips the session flag and refreshes its label; no other state is touched.
    /// </summary>
    public void PressedIncreaseAutoEquipWeapons()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.autoEquipWeapons)
        {
            this.gc.sessionDataBig.autoEquipWeapons = false;
        }
        else
        {
            this.gc.sessionDataBig.autoEquipWeapons = true;
        }
        this.SetAutoEquipWeaponsText();
    }

    /// <summary>
    /// Shows sessionDataBig.pvp, which is the stored preference. The value actually in play is
    /// gc.pvp, set in PressedIncreasePvp.
    /// </summary>
    public void SetPvpText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("PvpButton").transform.Find("Text2").GetComponent<Text>();
        bool pvp = this.gc.sessionDataBig.pvp;
        if (pvp)
        {
            if (pvp == flag)
            {
                component.text = this.gc.nameDB.GetName("On", "Interface");
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// The session value and the label are always updated. The live gc.pvp only changes when the
    /// game is offline or this player is the server, so a multiplayer client only changes its
    /// stored preference.
    /// </summary>
    public void PressedIncreasePvp()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.pvp)
        {
            this.gc.sessionDataBig.pvp = false;
        }
        else
        {
            this.gc.sessionDataBig.pvp = true;
        }
        // The label is written before the announcement below, because the server sends the label's
        // current text as the announcement argument.
        this.SetPvpText();
        if ((this.gc.multiplayerMode && this.gc.serverPlayer) || !this.gc.multiplayerMode)
        {
            this.gc.pvp = this.gc.sessionDataBig.pvp;
            // Only the server announces the change, using its objectMult to send "ChangedPVPMode"
            // together with the freshly written On/Off label text.
            if (this.gc.multiplayerMode && this.gc.serverPlayer)
            {
                Text component = this.settingsGameplayContent.transform.Find("PvpButton").transform.Find("Text2").GetComponent<Text>();
                this.gc.playerAgent.objectMult.SendChatAnnouncement("ChangedPVPMode", component.text, "");
            }
        }
    }

    /// <summary>
    /// Label for sessionDataBig.slowMotionMenus, shown on the button named SlowMotionMenus1PButton.
    /// </summary>
    public void SetSlowMotionMenusText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("SlowMotionMenus1PButton").transform.Find("Text2").GetComponent<Text>();
        bool slowMotionMenus = this.gc.sessionDataBig.slowMotionMenus;
        if (slowMotionMenus)
        {
            if (slowMotionMenus == flag)
            {
                component.text = this.gc.nameDB.GetName("On", "Interface");
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Flips the session flag and refreshes its label.
    /// </summary>
    public void PressedIncreaseSlowMotionMenus()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.slowMotionMenus)
        {
            this.gc.sessionDataBig.slowMotionMenus = false;
        }
        else
        {
            this.gc.sessionDataBig.slowMotionMenus = true;
        }
        this.SetSlowMotionMenusText();
    }

    /// <summary>
    /// Label for sessionDataBig.slowMotionCinematic, shown on SlowMotionCinematic1PButton.
    /// </summary>
    public void SetSlowMotionCinematicText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("SlowMotionCinematic1PButton").transform.Find("Text2").GetComponent<Text>();
        bool slowMotionCinematic = this.gc.sessionDataBig.slowMotionCinematic;
        if (slowMotionCinematic)
        {
            if (slowMotionCinematic == flag)
            {
                component.text = this.gc.nameDB.GetName("On", "Interface");
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Flips the session flag and refreshes its label.
    /// </summary>
    public void PressedIncreaseSlowMotionCinematic()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.slowMotionCinematic)
        {
            this.gc.sessionDataBig.slowMotionCinematic = false;
        }
        else
        {
            this.gc.sessionDataBig.slowMotionCinematic = true;
        }
        this.SetSlowMotionCinematicText();
    }

    /// <summary>
    /// Shows the save slot as a plain number with no localization. Concatenating with "" turns the
    /// int into its decimal string, so 3 shows as "3".
    /// </summary>
    public void SetSaveSlotText()
    {
        Text component = this.settingsGameplayContent.transform.Find("ChangeSaveSlotButton").transform.Find("Text2").GetComponent<Text>();
        component.text = "" + this.saveSlotSetting;
    }

    /// <summary>
    /// The slot can only change on the title screen and wraps within 1 to 5: 3 becomes 4, and 5
    /// becomes 1. Elsewhere the press opens the "SaveSlotCantChange" notification and the slot
    /// stays put.
    /// </summary>
    public void PressedIncreaseSaveSlot()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.titleScreen)
        {
            if (this.saveSlotSetting < 5)
            {
                this.saveSlotSetting++;
            }
            else
            {
                this.saveSlotSetting = 1;
            }
            this.SetSaveSlotText();
        }
        else
        {
            this.notificationType = "SaveSlotCantChange";
            this.OpenNotification();
        }
    }

    /// <summary>
    /// Steps downward with the same 1 to 5 wrap: 2 becomes 1, and 1 becomes 5. It is also limited
    /// to the title screen.
    /// </summary>
    public void PressedDecreaseSaveSlot()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.titleScreen)
        {
            if (this.saveSlotSetting > 1)
            {
                this.saveSlotSetting--;
            }
            else
            {
                this.saveSlotSetting = 5;
            }
            this.SetSaveSlotText();
        }
        else
        {
            this.notificationType = "SaveSlotCantChange";
            this.OpenNotification();
        }
    }

    /// <summary>
    /// Label for sessionDataBig.showPlayerIdentifier; true shows "On".
    /// </summary>
    public void SetShowPlayerIdentifierText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("ShowPlayerIdentifierButton").transform.Find("Text2").GetComponent<Text>();
        bool showPlayerIdentifier = this.gc.sessionDataBig.showPlayerIdentifier;
        if (showPlayerIdentifier)
        {
            if (showPlayerIdentifier == flag)
            {
                component.text = this.gc.nameDB.GetName("On", "Interface");
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// The identifier sprite is only shown or hidden directly when in a level (not the title
    /// screen) and in a single-player session: not coop, four-player or multiplayer. In other cases
    /// only the stored flag changes.
    /// </summary>
    public void PressedIncreaseShowPlayerIdentifier()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.showPlayerIdentifier)
        {
            this.gc.sessionDataBig.showPlayerIdentifier = false;
            if (!this.titleScreen && !this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode)
            {
                this.gc.playerAgent.playerIdentifier.GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }
        }
        else
        {
            // Turning the identifier on also activates its object and sets its sprite to
            // "PlayerIdentifier1", so the player agent's identifier gets that sprite whatever it
            // showed before.
            this.gc.sessionDataBig.showPlayerIdentifier = true;
            if (!this.titleScreen && !this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode)
            {
                tk2dSprite component = this.gc.playerAgent.playerIdentifier.GetComponent<tk2dSprite>();
                component.gameObject.SetActive(true);
                component.SetSprite(component.GetSpriteIdByName("PlayerIdentifier1"));
            }
        }
        this.SetShowPlayerIdentifierText();
    }

    /// <summary>
    /// The setting is stored negated as noShowNPCIdentifier, so the label is inverted: false shows
    /// "On" and true shows "Off".
    /// </summary>
    public void SetShowNPCIdentifierText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("ShowNPCIdentifierButton").transform.Find("Text2").GetComponent<Text>();
        bool noShowNPCIdentifier = this.gc.sessionDataBig.noShowNPCIdentifier;
        if (!noShowNPCIdentifier)
        {
            component.text = this.gc.nameDB.GetName("On", "Interface");
            return;
        }
        else if (noShowNPCIdentifier == flag)
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
            return;
        }
    }

    /// <summary>
    /// Turning NPC identifiers off hides those currently shown at once. Turning them back on only
    /// clears the flag; no identifier is reactivated here.
    /// </summary>
    public void PressedIncreaseShowNPCIdentifier()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (!this.gc.sessionDataBig.noShowNPCIdentifier)
        {
            this.gc.sessionDataBig.noShowNPCIdentifier = true;
            for (int i = 0; i < this.gc.agentList.Count; i++)
            {
                Agent agent = this.gc.agentList[i];
                // Only agents with isPlayer equal to 0 that are not object agents are considered.
                // Each one whose identifier is active has identifierRel reset to Neutral and the
                // identifier hidden.
                if (agent.isPlayer == 0 && !agent.objectAgent)
                {
                    // Any exception thrown while handling one agent is discarded, and the loop
                    // goes on to the next agent.
                    try
                    {
                        if (agent.playerIdentifier.activeSelf)
                        {
                            agent.identifierRel = relStatus.Neutral;
                            agent.playerIdentifier.SetActive(false);
                        }
                    }
                    catch { }
                }
            }
        }
        else
        {
            this.gc.sessionDataBig.noShowNPCIdentifier = false;
        }
        this.SetShowNPCIdentifierText();
    }

    /// <summary>
    /// Label for sessionDataBig.timerOn; true shows "On".
    /// </summary>
    public void SetTimerOnText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("TimerOnButton").transform.Find("Text2").GetComponent<Text>();
        bool timerOn = this.gc.sessionDataBig.timerOn;
        if (timerOn)
        {
            if (timerOn == flag)
            {
                component.text = this.gc.nameDB.GetName("On", "Interface");
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Turning the timer off also blanks the timer text right away, but only in a "Normal" level
    /// and not on the title screen. Turning it on only sets the flag and writes nothing to the
    /// timer.
    /// </summary>
    public void PressedIncreaseTimerOn()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.timerOn)
        {
            this.gc.sessionDataBig.timerOn = false;
            if (this.gc.levelType == "Normal" && !this.titleScreen)
            {
                this.gc.timer.myText.text = "";
            }
        }
        else
        {
            this.gc.sessionDataBig.timerOn = true;
        }
        this.SetTimerOnText();
    }

    /// <summary>
    /// Label for sessionDataBig.profanityFilter; true shows "On".
    /// </summary>
    public void SetProfanityFilterText()
    {
        bool flag = true;
        Text component = this.settingsGameplayContent.transform.Find("ProfanityFilterButton").transform.Find("Text2").GetComponent<Text>();
        bool profanityFilter = this.gc.sessionDataBig.profanityFilter;
        if (profanityFilter)
        {
            if (profanityFilter == flag)
            {
                component.text = this.gc.nameDB.GetName("On", "Interface");
            }
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Flips the session flag and refreshes its label.
    /// </summary>
    public void PressedIncreaseProfanityFilter()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.gc.sessionDataBig.profanityFilter)
        {
            this.gc.sessionDataBig.profanityFilter = false;
        }
        else
        {
            this.gc.sessionDataBig.profanityFilter = true;
        }
        this.SetProfanityFilterText();
    }

    /// <summary>
    /// Reads this menu's lightingType field rather than session data. "Med" maps to the "Medium"
    /// name key. An unmatched value leaves the label unchanged, yet lightingType is still copied
    /// into sessionDataBig afterwards. This copy is how a stepper press gets stored.
    /// </summary>
    public void SetLightingTypeText()
    {
        Text component = this.settingsGraphicsContent.transform.Find("LightingButton").transform.Find("Text2").GetComponent<Text>();
        string text = this.lightingType;
        switch (text)
        {
            case "Full":
                component.text = this.gc.nameDB.GetName("Full", "Interface");
                break;
            case "Med":
                component.text = this.gc.nameDB.GetName("Medium", "Interface");
                break;
            case "None":
                component.text = this.gc.nameDB.GetName("None", "Interface");
                break;
        }
        this.gc.sessionDataBig.lightingType = this.lightingType;
    }

    /// <summary>
    /// Steps forward through Full → Med → None → Full; for example Med becomes None. An
    /// unrecognized value is left as is, but is still written to session data by
    /// SetLightingTypeText.
    /// </summary>
    public void PressedIncreaseLightingType()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.lightingType == "Full")
        {
            this.lightingType = "Med";
        }
        else if (this.lightingType == "Med")
        {
            this.lightingType = "None";
        }
        else if (this.lightingType == "None")
        {
            this.lightingType = "Full";
        }
        this.SetLightingTypeText();
    }

    /// <summary>
    /// Steps in the reverse order, Full → None → Med → Full; for example Full becomes None.
    /// </summary>
    public void PressedDecreaseLightingType()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (this.lightingType == "Full")
        {
            this.lightingType = "None";
        }
        else if (this.lightingType == "Med")
        {
            this.lightingType = "Full";
        }
        else if (this.lightingType == "None")
        {
            this.lightingType = "Med";
        }
        this.SetLightingTypeText();
    }

    /// <summary>
    /// Reads the engine's QualitySettings.vSyncCount directly. Only 0 (Off) and 1 (On) get a label;
    /// other counts such as 2 leave the text unchanged.
    /// </summary>
    public void SetVSyncText()
    {
        Text component = this.settingsGraphicsContent.transform.Find("VSyncButton").transform.Find("Text2").GetComponent<Text>();
        switch (QualitySettings.vSyncCount)
        {
            case 0:
                component.text = this.gc.nameDB.GetName("Off", "Interface");
                break;
            case 1:
                component.text = this.gc.nameDB.GetName("On", "Interface");
                break;
        }
    }

    /// <summary>
    /// Only a count of exactly 1 turns VSync off. Any other count, 0 or 2 alike, sets it to 1.
    /// sessionDataBig.vSyncEnabled records the result alongside the engine setting.
    /// </summary>
    public void PressedIncreaseVSync()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (QualitySettings.vSyncCount == 1)
        {
            QualitySettings.vSyncCount = 0;
            this.gc.sessionDataBig.vSyncEnabled = false;
        }
        else
        {
            QualitySettings.vSyncCount = 1;
            this.gc.sessionDataBig.vSyncEnabled = true;
        }
        this.SetVSyncText();
    }

    /// <summary>
    /// Label for sessionDataBig.softwareCursor; true shows "On".
    /// </summary>
    public void SetSoftwareCursorText()
    {
        Text component = this.settingsGraphicsContent.transform.Find("SoftwareCursorButton").transform.Find("Text2").GetComponent<Text>();
        if (this.gc.sessionDataBig.softwareCursor)
        {
            component.text = this.gc.nameDB.GetName("On", "Interface");
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// When gc.usingUWP is set, the press plays "CantDo" and nothing changes. Otherwise the flag
    /// flips, the label updates, and SetupCursors is called last so it sees the new flag.
    /// </summary>
    public void PressedIncreaseSoftwareCursor()
    {
        if (this.gc.usingUWP)
        {
            this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo");
        }
        else
        {
            this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
            if (this.gc.sessionDataBig.softwareCursor)
            {
                this.gc.sessionDataBig.softwareCursor = false;
            }
            else
            {
                this.gc.sessionDataBig.softwareCursor = true;
            }
            this.SetSoftwareCursorText();
            this.gc.mouseCursorSet.SetupCursors();
        }
    }

    /// <summary>
    /// Shows the zero-based monitorNum as a one-based number, so 0 displays as "1". While
    /// firstGraphicsSelect is active, the label inside that panel is written instead of the one on
    /// the settings panel.
    /// </summary>
    public void SetMonitorNumText()
    {
        Text component = this.settingsGraphicsContent.transform.Find("MonitorNumButton").transform.Find("Text2").GetComponent<Text>();
        if (this.firstGraphicsSelect.activeSelf)
        {
            component = this.firstGraphicsSelect.transform.Find("MonitorNumButton").transform.Find("Text2").GetComponent<Text>();
        }
        component.text = "" + (this.gc.sessionDataBig.monitorNum + 1);
    }

    /// <summary>
    /// Only acts when more than one display exists, and wraps past the last index: with 3 displays,
    /// 2 steps to 3, which wraps to 0. With a single display only the label is refreshed.
    /// </summary>
    public void PressedIncreaseMonitorNum()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (Display.displays.Length > 1)
        {
            this.gc.sessionDataBig.monitorNum++;
            if (this.gc.sessionDataBig.monitorNum > Display.displays.Length - 1)
            {
                this.gc.sessionDataBig.monitorNum = 0;
            }
            // Settings, tech settings and the "UnitySelectMonitor" player pref are written before
            // the switch, so the chosen monitor is stored even if the resolution change that
            // follows misbehaves.
            this.gc.saveLoad.SaveSettings();
            this.gc.saveLoad.SaveTechSettings();
            PlayerPrefs.SetInt("UnitySelectMonitor", this.gc.sessionDataBig.monitorNum);
            // The target display's systemWidth and systemHeight are read now and passed to the
            // coroutine as numbers.
            Display display = Display.displays[this.gc.sessionDataBig.monitorNum];
            int systemWidth = display.systemWidth;
            int systemHeight = display.systemHeight;
            // The resolution is first passed to SetResolution as 800x600 with the current
            // fullscreen state. SwitchMonitor then applies the target display's size one frame
            // later.
            this.SetResolution(800, 600, Screen.fullScreen);
            this.StartCoroutine(this.SwitchMonitor(systemWidth, systemHeight));
        }
        this.SetMonitorNumText();
    }

    /// <summary>
    /// Steps downward with a wrap to the last display: with 3 displays, 0 goes to -1 and becomes 2.
    /// It then saves and switches exactly as PressedIncreaseMonitorNum does.
    /// </summary>
    public void PressedDecreaseMonitorNum()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
        if (Display.displays.Length > 1)
        {
            this.gc.sessionDataBig.monitorNum--;
            if (this.gc.sessionDataBig.monitorNum < 0)
            {
                this.gc.sessionDataBig.monitorNum = Display.displays.Length - 1;
            }
            this.gc.saveLoad.SaveSettings();
            this.gc.saveLoad.SaveTechSettings();
            PlayerPrefs.SetInt("UnitySelectMonitor", this.gc.sessionDataBig.monitorNum);
            Display display = Display.displays[this.gc.sessionDataBig.monitorNum];
            int systemWidth = display.systemWidth;
            int systemHeight = display.systemHeight;
            this.SetResolution(800, 600, Screen.fullScreen);
            this.StartCoroutine(this.SwitchMonitor(systemWidth, systemHeight));
        }
        this.SetMonitorNumText();
    }

    /// <summary>
    /// Waits one frame with yield return null, then calls SetResolution with the captured size,
    /// keeping the fullscreen state current at that moment. It is started on this MonoBehaviour, so
    /// the switch only completes if the coroutine runs on.
    /// </summary>
    private IEnumerator SwitchMonitor(int resWidth, int resHeight)
    {
        yield return null;
        this.SetResolution(resWidth, resHeight, Screen.fullScreen);
        yield break;
    }

    /// <summary>
    /// Writes the chunk pack mode label under chunkPackMenuContent. When
    /// customContentFromMultiplayer is set it shows chunkPackModeMult; otherwise it shows
    /// chunkPackMode. Both show "On" when true.
    /// </summary>
    public void SetChunkPackModeText()
    {
        Text component = this.chunkPackMenuContent.transform.Find("ChunkPackModeButton").transform.Find("Text2").GetComponent<Text>();
        if (this.customContentFromMultiplayer)
        {
            if (this.chunkPackModeMult)
            {
                component.text = this.gc.nameDB.GetName("On", "Interface");
            }
            else
            {
                component.text = this.gc.nameDB.GetName("Off", "Interface");
            }
        }
        else if (this.chunkPackMode)
        {
            component.text = this.gc.nameDB.GetName("On", "Interface");
        }
        else
        {
            component.text = this.gc.nameDB.GetName("Off", "Interface");
        }
    }
}
