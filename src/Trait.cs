using UnityEngine;

[System.Serializable]
public class Trait
{
    public string traitName;
    public bool requiresUpdates; //determines whether we have to continually change this trait with changes to the game (for optimization purposes)
    /// <summary>
    /// The trait display shows this trait only when this is true and no status effect shares its
    /// name.
    /// </summary>
    public bool addedInGame = false; //added after starting game (so don't display right now)
    public bool upgradedOriginalTrait = false; //no longer the original, so no longer display in character sheet - replaced with an upgraded version
    public bool justAddedForNewCharacterEveryLevel = false; //if this is true, we activate this trait at startup, but then release it for future characters
}
