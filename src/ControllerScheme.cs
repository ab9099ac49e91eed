/*
 * Holds one set of input bindings as plain strings, one per game action, covering movement,
 * aiming, menu selection, combat, panels, item slots and chat; it has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// Serializable lets Unity save and show these public string fields when the class is a field of a
/// serialized object.
/// </summary>
[System.Serializable]
public class ControllerScheme
{
    public string leftKey;
    public string rightKey;
    public string downKey;
    public string upKey;
    public string aimLeftKey;
    public string aimRightKey;
    public string aimDownKey;
    public string aimUpKey;
    public string selectLeftKey;
    public string selectRightKey;
    public string selectDownKey;
    public string selectUpKey;
    public string selectNext;
    public string selectPrev;
    public string attack;
    public string cancel;
    public string specialAbility;
    public string interact;
    public string inventory;
    public string quests;
    public string stats;
    public string useItem;
    public string useHealth;
    public string itemA;
    public string itemB;
    public string itemX;
    public string itemY;
    public string item1;
    public string item2;
    public string item3;
    public string item4;
    public string item5;
    public string menu;
    public string chat;
    public string chatA;
}
