using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;
using System;
using Steamworks;
#if UNITY_PS4
using SCE.PS4.Core;
using SCE.PS4.SaveData;
using SCE.PS4.Singleton;
#endif
#if UNITY_PS5
using SCE.PS5.Core;
using SCE.PS5.SaveData;
using SCE.PS5.Singleton;
#endif
#if SONY_PSN && !UNITY_SWITCH
using Sony.NP;
#endif
#if GALAXY && !UNITY_PS4 && !UNITY_PS5 && !UNITY_SWITCH && !UNITY_XBOXONE && !UNITY_XBOXSERIES
using GalaxyCSharp;
using GalaxyCSharp.ClientC;
using GalaxyCSharp.TypesC;
#endif
#if (UNITY_XBOXONE || UNITY_GAMECORE || UNITY_XBOXSERIES) && !UNITY_PS4 && !UNITY_PS5 && !UNITY_SWITCH
using XGamingRuntime;
using XGamingRuntime.Interop;
#endif

[System.Serializable]
public class LevelEditorTile
{
	public Image icon;
	Image selectionBox;
	public Image selectionIcon;
	Text text1;
	Text text2;
	public bool tileFilled;
	public string tileType;
	public string tileTypeSpecific;
	public float posX;
	public float posY;
	public int totalNum;
	public tk2dTileMap tileMap;
	public tk2dSpriteCollectionData spriteCollectionData;
	public string tileName;
	public int spawnChance;
	public int spawnChance2;
	public int spawnChance3;
	public int important;
	public int ownedByID;
	public int ownerID;
	public int extraVar;
	public string extraVarString;
	public string extraVarString2;
	public string extraVarString3;
	public string extraVarString4;
	public int multipleInChunk;
	public int prison;
	public int floorLayer;
	public int protectsProperty;
	public int patrolNum;
	public int pointNum;
	public int objectCount;
	public string oneOfEachScene;
	public string direction;
	public string defaultGoal;
	public int lightSize;
	public int lightSizeMedX;
	public int lightSizeMedY;
	public int onlyFull;
	public int onlyMed;
	public int rotation;
	public int directionX;
	public int directionY;
	public string scenarioChunk;
	public string scenarioChoice;
	public bool spawnDifficulty1;
	public int chunkID;
	public int chunkShape;
	public bool chunkMainTile;
	public string description;
	public string specificQuest;
	public int groupNum;
}

[System.Serializable]
public class LevelEditorTileChunk
{
	public bool tileFilled;
	public float posX;
	public float posY;
	public string tileName;
	public int rotation;
	public int directionX;
	public int directionY;
	public int chunkID;
	public int chunkShape;
	public bool chunkMainTile;
	public string description;
	public string specificQuest;
}

[System.Serializable]
public class CampaignData
{
	public string campaignName;
	public string campaignDescription;
	public int numLevels;
	public bool useOnlyChunkPacks;
	public string character;
	public string character2;
	public string character3;
	public string character4;
	public SaveCharacterData customCharacterData;
	public SaveCharacterData customCharacterData2;
	public SaveCharacterData customCharacterData3;
	public SaveCharacterData customCharacterData4;
	public List<string> levelNameList = new List<string>();
	public List<int> levelThemeList = new List<int>();
	public List<LevelData> levelList = new List<LevelData>();
	public List<ChunkPackData> chunkPackToCampaignList = new List<ChunkPackData>();
	public List<string> mutatorList = new List<string>();
	public PublishedFileId_t publishedFileID;
	public string publishedFileName;
	public int versionNum;
}

[System.Serializable]
public class LevelData
{
	public string levelName;
	public string levelTitle;
	public string levelDisaster;
	public string levelMusic;
	public int levelDifficulty;
	public bool randomizeLevelContent;
	public bool randomizeQuests;
	public bool allowTeleport;
	public int levelTheme;
	public List<ChunkData> chunkList = new List<ChunkData>();
	public List<LevelEditorTileChunk> chunkTiles = new List<LevelEditorTileChunk>();
	public List<string> levelFeatures = new List<string>();
	public List<string> levelMutators = new List<string>();
}

[System.Serializable]
public class ChunkPackData
{
	public string chunkPackName;
	public string chunkPackDescription;
	public PublishedFileId_t publishedFileID;
	public string publishedFileName;
	public int versionNum;
	public List<ChunkData> chunkList = new List<ChunkData>();
}
