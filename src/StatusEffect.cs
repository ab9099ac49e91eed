using UnityEngine;

[System.Serializable]
public class StatusEffect
{
    public string statusEffectName;
    /// <summary>
    /// The display shows curTime + 1 and draws it red below 10.
    /// </summary>
    public int curTime;
    public int prevTime;	//used to update status effect display text
    public bool onDisplay;  //used to display this status effect
    public int startTime;   //used for some ones that deal damage, have to reapply certain amount of damage
    public bool keepBetweenLevels = true;	//sometimes we don't want it to reapply on a new level start, since the effect already happened
    public bool infiniteTime;	//if started with this, can wear off quick, but will keep going
    public bool dontRemoveOnDeath;	//if this is true, it will keep going after restarting level
    public bool removeOnKnockout;	//used for shock and digicounter, removes it as soon as you get knocked down

    public UnityEngine.Coroutine effectCoroutine;
    public Agent causingAgent;
}
