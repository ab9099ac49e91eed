// A saved custom character: CharacterCreation writes and reads it, ObjectMult sends it to the
// other players, Agent builds an agent from it.
using System.Collections.Generic;
using Steamworks;

[System.Serializable]
public class SaveCharacterData
{
	public int accuracy;
	public string bigQuest;
	public string bodyColorName;
	public string bodyType;
	public string characterDescription;
	public string characterName;
	public int endurance;
	public bool exceededPoints;
	public string eyesColorName;
	public string eyesType;
	public string facialHair;
	public string hairColorName;
	public string hairType;
	public List<string> items = new List<string>();
	public string legsColorName;
	public Steamworks.PublishedFileId_t publishedFileID;
	public string skinColorName;
	public string specialAbility;
	public int speed;
	public string startingHeadPiece;
	public int strength;
	public List<string> traits = new List<string>();
}
