// One entry of the high score list that SessionDataBig keeps and UnlockSaveData saves.

[System.Serializable]
public class HighScore
{
}
