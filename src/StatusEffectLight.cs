// The serialisable copy of a StatusEffect that saves hold (SaveGame.GetStatusEffectLight /
// GetStatusEffect copy field by field).

[System.Serializable]
public class StatusEffectLight
{
	public int curTime;
	public bool dontRemoveOnDeath;
	public bool infiniteTime;
	public bool keepBetweenLevels;
	public bool onDisplay;
	public int prevTime;
	public bool removeOnKnockout;
	public int startTime;
	public string statusEffectName;
}
