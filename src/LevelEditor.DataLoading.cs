/*
 * Reads level, campaign and chunk-pack save files with BinaryFormatter and stamps chunk contents
 * onto the editor's tile lists. LoadLevelData either adds a level to curLevelList (light load) or
 * rebuilds chunkTiles and places each saved chunk through CreateRandomizedChunk or LoadChunkData,
 * then calls BuildAllTiles once at the end. LoadChunkData clears the target area with
 * ClearTileRanges, converts each spawner's position into tile indices, mirrors and rotates in
 * level mode, offsets by the chunk's grid position and writes through FillTile. The rotationChunk,
 * directionXChunk and directionYChunk text fields act as shared orientation state: LoadChunkData
 * falls back to them when no tile is given, CreateRandomizedChunk and FillChunkPreviewWindow
 * always read them, and LoadLevelData overwrites them around each placeholder chunk and then
 * restores them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Steamworks;

public partial class LevelEditor : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{

/// <summary>
/// With lightLoad set, only appends the deserialized level to curLevelList, and only when no listed
/// level has the same levelName. Otherwise it replaces the editor's level state with the file's
/// contents and redraws every chunk. Nothing happens if no matching file exists.
/// </summary>
public void LoadLevelData(string myFileName, bool lightLoad)
	{
		string dataPath = Application.persistentDataPath;
		// The Documents folder is used only when usingMyDocuments is set and none of the Mac,
		// Linux or UWP flags is set; every other case keeps Application.persistentDataPath.
		if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
		{
			dataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
		}
		// Name fallback: "My_Level" is tried first, then "My Level"; if neither exists the spaces
		// are turned back into underscores. A name that mixes both, such as "A B_C", ends up as
		// "A_B_C", so the name that is finally checked can differ from the argument.
		if (!File.Exists(dataPath + "/Levels/" + myFileName + ".dat"))
		{
			myFileName = myFileName.Replace("_", " ");
			if (!File.Exists(dataPath + "/Levels/" + myFileName + ".dat"))
			{
				myFileName = myFileName.Replace(" ", "_");
			}
		}
		// This second check decides whether anything loads; if no variant of the name exists the
		// method returns with all state untouched.
		if (File.Exists(dataPath + "/Levels/" + myFileName + ".dat"))
		{
			LevelData levelData = null;
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			// Deserialization resolves stored type names through SaveDataBinder rather than the
			// formatter's default binding.
			binaryFormatter.Binder = new SaveDataBinder();
			FileStream fileStream = File.Open(dataPath + "/Levels/" + myFileName + ".dat", FileMode.Open);
			levelData = (LevelData)binaryFormatter.Deserialize(fileStream);
			fileStream.Close();
			if (lightLoad)
			{
				// Deduplication is by levelName only, so a second file with the same levelName is
				// ignored on light loads.
				bool notYetListed = true;
				using (List<LevelData>.Enumerator levelEnumerator = curLevelList.GetEnumerator())
				{
					while (levelEnumerator.MoveNext())
					{
						if (levelEnumerator.Current.levelName == levelData.levelName)
						{
							notYetListed = false;
							break;
						}
					}
				}
				if (notYetListed)
				{
					curLevelList.Add(levelData);
				}
			}
			else
			{
				chunkNameField.text = levelData.levelName;
				// The empty catch leaves levelTitleField showing its previous text if this
				// assignment throws.
				try
				{
					levelTitleField.text = levelData.levelTitle;
				}
				catch
				{
				}
				// chunkTiles is rebuilt from scratch by copying each saved LevelEditorTileChunk
				// field by field into a new LevelEditorTile.
				chunkTiles.Clear();
				foreach (LevelEditorTileChunk levelEditorTileChunk in levelData.chunkTiles)
				{
					LevelEditorTile editorTile = new LevelEditorTile
					{
						tileName = levelEditorTileChunk.tileName,
						chunkID = levelEditorTileChunk.chunkID,
						rotation = levelEditorTileChunk.rotation,
						directionX = levelEditorTileChunk.directionX,
						directionY = levelEditorTileChunk.directionY,
						specificQuest = levelEditorTileChunk.specificQuest,
						chunkMainTile = levelEditorTileChunk.chunkMainTile
					};
					// If reading chunkShape throws, the tile keeps LevelEditorTile's default
					// chunkShape.
					try
					{
						editorTile.chunkShape = levelEditorTileChunk.chunkShape;
					}
					catch
					{
					}
					editorTile.description = levelEditorTileChunk.description;
					editorTile.posX = levelEditorTileChunk.posX;
					editorTile.posY = levelEditorTileChunk.posY;
					editorTile.tileFilled = levelEditorTileChunk.tileFilled;
					chunkTiles.Add(editorTile);
				}
				SetQuests();
				// chunkDataLevelList becomes the same list object the file supplied; the placement
				// loop below appends built-in chunks to it.
				chunkDataLevelList = levelData.chunkList;
				curLevelFeatures = levelData.levelFeatures;
				curLevelMutators = levelData.levelMutators;
				curLevelDisaster = levelData.levelDisaster;
				curLevelMusic = levelData.levelMusic;
				curLevelDifficulty = levelData.levelDifficulty;
				curRandomizeLevelContent = levelData.randomizeLevelContent;
				curRandomizeQuests = levelData.randomizeQuests;
				try
				{
					curAllowTeleport = levelData.allowTeleport;
				}
				catch
				{
				}
				curLevelTheme = levelData.levelTheme;
				// Reset before the second pass below, which raises it to the highest chunkID among
				// the loaded tiles.
				chunkIDCount = 0;
				using (List<LevelEditorTile>.Enumerator tileEnumerator = chunkTiles.GetEnumerator())
				{
					while (tileEnumerator.MoveNext())
					{
						LevelEditorTile chunkTile = tileEnumerator.Current;
						// The six Empty and Randomized names are placeholder chunks.
						// CreateRandomizedChunk reads its orientation from the three text fields,
						// so the tile's rotation and directions are written there for the call and
						// the user's values are put back afterwards.
						if (chunkTile.tileName == "Empty11" || chunkTile.tileName == "Randomized11" || chunkTile.tileName == "Empty12" || chunkTile.tileName == "Randomized12" || chunkTile.tileName == "Empty22" || chunkTile.tileName == "Randomized22")
						{
							Debug.Log("LOAD: " + chunkTile.tileName + " - " + chunkTile.posX.ToString() + " - " + chunkTile.posY.ToString());
							string savedRotation = rotationChunk.text;
							string savedDirectionX = directionXChunk.text;
							string savedDirectionY = directionYChunk.text;
							rotationChunk.text = chunkTile.rotation.ToString();
							directionXChunk.text = chunkTile.directionX.ToString();
							directionYChunk.text = chunkTile.directionY.ToString();
							CreateRandomizedChunk(chunkTile.tileName, chunkTile.chunkShape, (int)chunkTile.posX, (int)chunkTile.posY, false);
							rotationChunk.text = savedRotation;
							directionXChunk.text = savedDirectionX;
							directionYChunk.text = savedDirectionY;
						}
						else
						{
							// Other tiles are looked up by name in chunkListBasic, then
							// chunkListBasic2, then the level's own chunkDataLevelList, stopping
							// at the first hit. Tiles without chunkMainTile never match in any
							// stage, so they are never stamped on their own.
							bool chunkFound = false;
							for (int i = 0; i < chunkLoadBasic.chunkListBasic.Count; i++)
							{
								if (chunkLoadBasic.chunkListBasic[i].chunkName == chunkTile.tileName && chunkTile.chunkMainTile)
								{
									LoadChunkData(chunkLoadBasic.chunkListBasic[i], (int)chunkTile.posX, (int)chunkTile.posY, false, chunkTile);
									chunkFound = true;
									// A built-in chunk is appended once per placed tile with no
									// duplicate check, so a chunk used several times appears
									// several times in chunkDataLevelList.
									chunkDataLevelList.Add(chunkLoadBasic.chunkListBasic[i]);
									break;
								}
							}
							if (!chunkFound)
							{
								for (int j = 0; j < chunkLoadBasic.chunkListBasic2.Count; j++)
								{
									if (chunkLoadBasic.chunkListBasic2[j].chunkName == chunkTile.tileName && chunkTile.chunkMainTile)
									{
										LoadChunkData(chunkLoadBasic.chunkListBasic2[j], (int)chunkTile.posX, (int)chunkTile.posY, false, chunkTile);
										chunkFound = true;
										chunkDataLevelList.Add(chunkLoadBasic.chunkListBasic2[j]);
										break;
									}
								}
							}
							if (!chunkFound)
							{
								// This stage also sees entries appended by earlier tiles in this
								// same loop. The editor fields are reset before each call.
								foreach (ChunkData chunkData in chunkDataLevelList)
								{
									if (chunkData.chunkName == chunkTile.tileName && chunkTile.chunkMainTile)
									{
										Debug.Log("LOAD: " + chunkData.chunkName + " - " + chunkTile.posX.ToString() + " - " + chunkTile.posY.ToString());
										chunkShapelevelMode = 0;
										loadedChunkData = null;
										tileNameChunk.text = "";
										LoadChunkData(chunkData, (int)chunkTile.posX, (int)chunkTile.posY, false, chunkTile);
										break;
									}
								}
							}
						}
					}
				}
				// Example: chunkIDs 0, 3 and 2 leave chunkIDCount at 3; an empty chunkTiles leaves
				// it at 0.
				using (List<LevelEditorTile>.Enumerator tileEnumerator = chunkTiles.GetEnumerator())
				{
					while (tileEnumerator.MoveNext())
					{
						LevelEditorTile levelEditorTile = tileEnumerator.Current;
						if (levelEditorTile.chunkID > chunkIDCount)
						{
							chunkIDCount = levelEditorTile.chunkID;
						}
					}
				}
				Debug.Log("CHUNKIDCOUNT: " + chunkIDCount.ToString());
				// Every LoadChunkData and CreateRandomizedChunk call above passed doBuildAll
				// false, so this single rebuild makes all stamped tiles visible.
				BuildAllTiles();
			}
		}
	}

	/// <summary>
	/// Reads &lt;data&gt;/Campaigns/&lt;name&gt;/&lt;name&gt;.dat, or the CampaignDownloads folder
	/// when the scrolling menu is LoadCampaignDownloads. The same Documents-folder and
	/// underscore/space fallback rules as LoadLevelData apply, and a missing file leaves all state
	/// unchanged.
	/// </summary>
	public void LoadCampaignData(string myFileName)
	{
		string text = Application.persistentDataPath;
		string text2 = "/Campaigns/";
		bool flag = false;
		if (scrollingMenuType == "LoadCampaignDownloads")
		{
			text2 = "/CampaignDownloads/";
			flag = true;
		}
		if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
		{
			text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
		}
		if (!File.Exists(text + text2 + myFileName + "/" + myFileName + ".dat"))
		{
			myFileName = myFileName.Replace("_", " ");
			if (!File.Exists(text + text2 + myFileName + "/" + myFileName + ".dat"))
			{
				myFileName = myFileName.Replace(" ", "_");
			}
		}
		if (File.Exists(text + text2 + myFileName + "/" + myFileName + ".dat"))
		{
			CampaignData campaignData = null;
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new SaveDataBinder();
			FileStream fileStream = File.Open(text + text2 + myFileName + "/" + myFileName + ".dat", FileMode.Open);
			campaignData = (CampaignData)binaryFormatter.Deserialize(fileStream);
			fileStream.Close();
			chunkNameField.text = campaignData.campaignName;
			curLevelNameList = campaignData.levelNameList;
			// Pads the level name list to at least 100 entries; a campaign saved with 3 names
			// gains 97 "None" entries, and longer lists are left as they are. The list object is
			// the one from the file, so the padding happens in place.
			while (curLevelNameList.Count < 100)
			{
				curLevelNameList.Add("None");
			}
			curLevelList = campaignData.levelList;
			// If this read throws the previous list is kept; a null result is replaced with an
			// empty list because LoadChunkPack's light load calls Add on it.
			try
			{
				curChunkPackToCampaignList = campaignData.chunkPackToCampaignList;
			}
			catch
			{
			}
			if (curChunkPackToCampaignList == null)
			{
				curChunkPackToCampaignList = new List<ChunkPackData>();
			}
			curCampaignMutatorList = campaignData.mutatorList;
			curCampaignCharacter = campaignData.character;
			curCampaignCharacter2 = campaignData.character2;
			curCampaignCharacter3 = campaignData.character3;
			curCampaignCharacter4 = campaignData.character4;
			curCustomCharacterData = campaignData.customCharacterData;
			curCustomCharacterData2 = campaignData.customCharacterData2;
			curCustomCharacterData3 = campaignData.customCharacterData3;
			curCustomCharacterData4 = campaignData.customCharacterData4;
			try
			{
				curUseOnlyChunkPacks = campaignData.useOnlyChunkPacks;
			}
			catch
			{
			}
			// Campaigns opened from the downloads folder get PublishedFileId_t.Invalid and an
			// empty published name; only campaigns from the local folder keep the stored published
			// ID and name.
			if (flag)
			{
				curPublishedFileID = PublishedFileId_t.Invalid;
				curPublishedFileName = "";
			}
			else
			{
				curPublishedFileID = campaignData.publishedFileID;
				curPublishedFileName = campaignData.publishedFileName;
			}
			curVersionNum = campaignData.versionNum;
		}
	}

	/// <summary>
	/// Reads &lt;data&gt;/ChunkPacks/&lt;name&gt;/&lt;name&gt;.dat, or the ChunkPackDownloads
	/// folder when the scrolling menu is LoadChunkPackDownloads, using the same name fallback as
	/// the other loaders. With lightLoad set it only appends the pack to curChunkPackToCampaignList
	/// and returns, so that list must not be null; LoadCampaignData leaves it non-null.
	/// </summary>
	public void LoadChunkPack(string myFileName, bool lightLoad)
	{
		string dataPath = Application.persistentDataPath;
		string packFolder = "/ChunkPacks/";
		bool fromDownloads = false;
		if (scrollingMenuType == "LoadChunkPackDownloads")
		{
			packFolder = "/ChunkPackDownloads/";
			fromDownloads = true;
		}
		if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion && !gc.usingUWP)
		{
			dataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
		}
		if (!File.Exists(dataPath + packFolder + myFileName + "/" + myFileName + ".dat"))
		{
			myFileName = myFileName.Replace("_", " ");
			if (!File.Exists(dataPath + packFolder + myFileName + "/" + myFileName + ".dat"))
			{
				myFileName = myFileName.Replace(" ", "_");
			}
		}
		Debug.Log(dataPath + packFolder + myFileName + "/" + myFileName + ".dat");
		if (File.Exists(dataPath + packFolder + myFileName + "/" + myFileName + ".dat"))
		{
			ChunkPackData chunkPackData = null;
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new SaveDataBinder();
			FileStream fileStream = File.Open(dataPath + packFolder + myFileName + "/" + myFileName + ".dat", FileMode.Open);
			chunkPackData = (ChunkPackData)binaryFormatter.Deserialize(fileStream);
			fileStream.Close();
			if (lightLoad)
			{
				curChunkPackToCampaignList.Add(chunkPackData);
				return;
			}
			chunkNameField.text = chunkPackData.chunkPackName;
			curChunkPackList = chunkPackData.chunkList;
			curVersionNum = chunkPackData.versionNum;
			// As for campaigns, packs from the downloads folder get an invalid published ID and an
			// empty published name.
			if (fromDownloads)
			{
				curPublishedFileID = PublishedFileId_t.Invalid;
				curPublishedFileName = "";
			}
			else
			{
				curPublishedFileID = chunkPackData.publishedFileID;
				curPublishedFileName = chunkPackData.publishedFileName;
			}
		}
	}

/// <summary>
/// Clears one chunk's area in all nine tile lists. Wall and floor lists are addressed at 16 tiles
/// per chunk; object, agent, light, patrol point and item lists pass true so their bounds are
/// doubled, matching the half-tile grid LoadChunkData uses for them.
/// </summary>
public void ClearTileRanges(int xPos, int yPos, int myShape, int myRotation, bool reallyClearing)
	{
		ClearTileRange(wallTiles, false, xPos, yPos, myShape, myRotation, reallyClearing);
		ClearTileRange(floorTiles, false, xPos, yPos, myShape, myRotation, reallyClearing);
		ClearTileRange(floorTiles2, false, xPos, yPos, myShape, myRotation, reallyClearing);
		ClearTileRange(floorTiles3, false, xPos, yPos, myShape, myRotation, reallyClearing);
		ClearTileRange(objectTiles, true, xPos, yPos, myShape, myRotation, reallyClearing);
		ClearTileRange(agentTiles, true, xPos, yPos, myShape, myRotation, reallyClearing);
		ClearTileRange(lightTiles, true, xPos, yPos, myShape, myRotation, reallyClearing);
		ClearTileRange(patrolPointTiles, true, xPos, yPos, myShape, myRotation, reallyClearing);
		ClearTileRange(itemTiles, true, xPos, yPos, myShape, myRotation, reallyClearing);
	}

/// <summary>
/// The bounds start as a 16 by 16 square (0 to 15). Shape 5 stretches the y range to 0..31 when
/// rotation is 0 and the x range otherwise; shape 6 is 32 by 32. Example: shape 0 at chunk (2,1)
/// gives x 32..47 and y 16..31, and the doubled grid gives x 64..94 and y 32..62.
/// </summary>
public void ClearTileRange(List<LevelEditorTile> tileList, bool inBetweenTiles, int xPos, int yPos, int myShape, int myRotation, bool reallyClearing)
	{
		int num = 0;
		int num2 = 15;
		int num3 = 0;
		int num4 = 15;
		if (myShape == 5)
		{
			if (myRotation == 0)
			{
				num4 = 31;
			}
			else
			{
				num2 = 31;
			}
		}
		else if (myShape == 6)
		{
			num2 = 31;
			num4 = 31;
		}
		num += 16 * xPos;
		num2 += 16 * xPos;
		num3 += 16 * yPos;
		num4 += 16 * yPos;
		if (inBetweenTiles)
		{
			num *= 2;
			num2 *= 2;
			num3 *= 2;
			num4 *= 2;
		}
		// Looked up once per call; wall tiles that are really being cleared get this sprite
		// instead of being emptied.
		int spriteIdByName = wallSprites.GetSpriteIdByName("NewWallsBorder/1");
		// The whole list is scanned on each call, testing every tile against the bounds.
		for (int i = 0; i < tileList.Count; i++)
		{
			LevelEditorTile levelEditorTile = tileList[i];
			// Tiles whose tileType is "Level" are never touched. Every other tile in range loses
			// its name and filled flag, even when its tilemap call fails.
			if (levelEditorTile.posX >= num && levelEditorTile.posX <= num2 && levelEditorTile.posY >= num3 && levelEditorTile.posY <= num4 && levelEditorTile.tileType != "Level")
			{
				levelEditorTile.tileFilled = false;
				levelEditorTile.tileName = "";
				// With reallyClearing false, as in LoadChunkData and CreateRandomizedChunk, wall
				// tiles are emptied like every other type. Exceptions from the tilemap are
				// swallowed in both branches.
				if (levelEditorTile.tileType == "Walls" && reallyClearing)
				{
					try
					{
						levelEditorTile.tileMap.SetTile((int)levelEditorTile.posX, (int)levelEditorTile.posY, 0, spriteIdByName);
					}
					catch
					{
					}
				}
				else
				{
					try
					{
						levelEditorTile.tileMap.ClearTile((int)levelEditorTile.posX, (int)levelEditorTile.posY, 0);
					}
					catch
					{
					}
				}
			}
		}
	}

/// <summary>
/// Rebuilds all ten tilemaps and then refreshes the interface. The stamping methods only change
/// tile data, so changes stay invisible until this runs.
/// </summary>
public void BuildAllTiles()
	{
		tilemapFloor.Build();
		tilemapFloor2.Build();
		tilemapFloor3.Build();
		tilemapWall.Build();
		tilemapPatrolPoint.Build();
		tilemapItem.Build();
		tilemapLight.Build();
		tilemapObject.Build();
		tilemapAgent.Build();
		tilemapSelectionBox.Build();
		UpdateInterface(false);
	}

	/// <summary>
	/// A null chunk hides the chosen preview. Otherwise the chunk's walls are drawn black on grey
	/// into a 16 by 16 texture, or 32 by 32 for shapes 5 and 6, and the result is assigned to the
	/// ChunkPreviewImageMap child. Only the editor preview is set active here; the other preview is
	/// only ever hidden.
	/// </summary>
	public void FillChunkPreviewWindow(ChunkData chunkData, bool editorPreview)
	{
		if (chunkData == null)
		{
			if (editorPreview)
			{
				chunkPreviewImageEditor.SetActive(false);
				return;
			}
			chunkPreviewImage.SetActive(false);
			return;
		}
		else
		{
			if (editorPreview)
			{
				chunkPreviewImageEditor.SetActive(true);
			}
			int num = 16;
			int num2 = 16;
			if (chunkData.shape == 5)
			{
				num = 32;
				num2 = 32;
			}
			else if (chunkData.shape == 6)
			{
				num = 32;
				num2 = 32;
			}
			Texture2D texture2D = new Texture2D(num, num2);
			texture2D.filterMode = FilterMode.Point;
			Color color = Color.black;
			Color color2 = Color.gray;
			// Maps a spawner position onto tile columns: simple = (pos + half) / (2 * half) * span
			// + offset. With the defaults (480, 15, 0), a position of -480 maps to 0, 0 maps to
			// 7.5 and 480 maps to 15. A doubled axis uses 960, 30 and 1, so 0 maps to 16.
			int num3 = 480;
			int num4 = 15;
			int num5 = 0;
			int num6 = 480;
			int num7 = 15;
			int num8 = 0;
			if (chunkData.shape == 5)
			{
				num6 *= 2;
				num7 *= 2;
				num8 = 1;
			}
			else if (chunkData.shape == 6)
			{
				num3 *= 2;
				num4 *= 2;
				num5 = 1;
				num6 *= 2;
				num7 *= 2;
				num8 = 1;
			}
			// Shape 5 draws a 16-wide chunk into a 32-wide texture, so its walls are shifted 8
			// pixels to the right when drawn.
			int num9 = 0;
			if (chunkData.shape == 5)
			{
				num9 = 8;
			}
			int num10 = 0;
			int num11 = 0;
			int num12 = 0;
			// int.Parse throws on non-numeric text in these fields; an empty field counts as 0.
			if (rotationChunk.text != "")
			{
				num10 = int.Parse(rotationChunk.text);
			}
			if (directionXChunk.text != "")
			{
				num11 = int.Parse(directionXChunk.text);
			}
			if (directionYChunk.text != "")
			{
				num12 = int.Parse(directionYChunk.text);
			}
			for (int i = 0; i < num; i++)
			{
				for (int j = 0; j < num2; j++)
				{
					texture2D.SetPixel(i, j, color2);
				}
			}
			using (List<SpawnerBasic>.Enumerator enumerator = chunkData.spawnerList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SpawnerBasic spawnerBasic = enumerator.Current;
					// Only Wall spawners are drawn. The computed positions are written back into
					// the chunk's spawner objects, so the chunk data itself is changed.
					if (!(spawnerBasic.spawnerType != "Wall"))
					{
						spawnerBasic.simplePosX = (float)(spawnerBasic.myPosX + num3) / ((float)num3 * 2f) * (float)num4 + (float)num5;
						spawnerBasic.simplePosY = (float)(spawnerBasic.myPosY + num6) / ((float)num6 * 2f) * (float)num7 + (float)num8;
						// Turns the centre and scale into an inclusive tile range. Example: centre
						// 7.5 with scale 3 gives left (int)6.5 = 6 and right (int)8.5 = 8; scale 1
						// gives 7..7.
						spawnerBasic.leftPos = (int)(spawnerBasic.simplePosX - spawnerBasic.myScaleX / 2f + 0.5f);
						spawnerBasic.rightPos = (int)(spawnerBasic.simplePosX + spawnerBasic.myScaleX / 2f - 0.5f);
						spawnerBasic.topPos = (int)(spawnerBasic.simplePosY - spawnerBasic.myScaleY / 2f + 0.5f);
						spawnerBasic.bottomPos = (int)(spawnerBasic.simplePosY + spawnerBasic.myScaleY / 2f - 0.5f);
						// The order is mirror x, mirror y, then a quarter turn. The turn maps
						// (left, top) to (size-1-top, left); for a 16-tile chunk a wall at left 2,
						// top 5 moves to left 10, top 2.
						if (editorPreview)
						{
							if (num11 == 1)
							{
								if (chunkData.shape == 5 || chunkData.shape == 6)
								{
									if (chunkData.shape == 5)
									{
										spawnerBasic.leftPos = 15 - spawnerBasic.leftPos;
										spawnerBasic.rightPos = 15 - spawnerBasic.rightPos;
									}
									else if (chunkData.shape == 6)
									{
										spawnerBasic.leftPos = 31 - spawnerBasic.leftPos;
										spawnerBasic.rightPos = 31 - spawnerBasic.rightPos;
									}
								}
								else
								{
									spawnerBasic.leftPos = 15 - spawnerBasic.leftPos;
									spawnerBasic.rightPos = 15 - spawnerBasic.rightPos;
								}
							}
							if (num12 == 1)
							{
								if (chunkData.shape == 5 || chunkData.shape == 6)
								{
									if (chunkData.shape == 5)
									{
										spawnerBasic.topPos = 31 - spawnerBasic.topPos;
										spawnerBasic.bottomPos = 31 - spawnerBasic.bottomPos;
									}
									else if (chunkData.shape == 6)
									{
										spawnerBasic.topPos = 31 - spawnerBasic.topPos;
										spawnerBasic.bottomPos = 31 - spawnerBasic.bottomPos;
									}
								}
								else
								{
									spawnerBasic.topPos = 15 - spawnerBasic.topPos;
									spawnerBasic.bottomPos = 15 - spawnerBasic.bottomPos;
								}
							}
							if (num10 == 1)
							{
								int leftPos = spawnerBasic.leftPos;
								if (chunkData.shape == 5 || chunkData.shape == 6)
								{
									if (chunkData.shape == 5)
									{
										spawnerBasic.leftPos = 31 - spawnerBasic.topPos - 8;
									}
									else if (chunkData.shape == 6)
									{
										spawnerBasic.leftPos = 31 - spawnerBasic.topPos;
									}
								}
								else
								{
									spawnerBasic.leftPos = 15 - spawnerBasic.topPos;
								}
								spawnerBasic.topPos = leftPos;
								int rightPos = spawnerBasic.rightPos;
								if (chunkData.shape == 5 || chunkData.shape == 6)
								{
									if (chunkData.shape == 5)
									{
										spawnerBasic.rightPos = 31 - spawnerBasic.bottomPos - 8;
									}
									else if (chunkData.shape == 6)
									{
										spawnerBasic.rightPos = 31 - spawnerBasic.bottomPos;
									}
								}
								else
								{
									spawnerBasic.rightPos = 15 - spawnerBasic.bottomPos;
								}
								spawnerBasic.bottomPos = rightPos;
							}
							// Mirroring and turning can reverse a range; with a 16-tile chunk,
							// left 2 and right 4 mirror to 13 and 11 and are swapped back to
							// 11..13 so the fill loops run.
							if (spawnerBasic.leftPos > spawnerBasic.rightPos)
							{
								int leftPos2 = spawnerBasic.leftPos;
								spawnerBasic.leftPos = spawnerBasic.rightPos;
								spawnerBasic.rightPos = leftPos2;
							}
							if (spawnerBasic.topPos > spawnerBasic.bottomPos)
							{
								int topPos = spawnerBasic.topPos;
								spawnerBasic.topPos = spawnerBasic.bottomPos;
								spawnerBasic.bottomPos = topPos;
							}
							// For a rotated shape 5 chunk the rows are shifted down 8, which pairs
							// with the minus 8 applied to columns in the turn above.
							if (num10 == 1 && chunkData.shape == 5)
							{
								spawnerBasic.topPos += 8;
								spawnerBasic.bottomPos += 8;
							}
						}
						for (int leftPos3 = spawnerBasic.leftPos; leftPos3 <= spawnerBasic.rightPos; leftPos3++)
						{
							for (int topPos2 = spawnerBasic.topPos; topPos2 <= spawnerBasic.bottomPos; topPos2++)
							{
								texture2D.SetPixel(leftPos3 + num9, topPos2, color);
							}
						}
					}
				}
			}
			texture2D.Apply();
			// Pivot at the bottom-left corner and 0.1 pixels per unit.
			Sprite sprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)num, (float)num2), new Vector2(0f, 0f), 0.1f);
			if (editorPreview)
			{
				chunkPreviewImageEditor.transform.Find("ChunkPreviewImageMap").GetComponent<Image>().sprite = sprite;
				return;
			}
			chunkPreviewImage.transform.Find("ChunkPreviewImageMap").GetComponent<Image>().sprite = sprite;
			return;
		}
	}

	/// <summary>
	/// Stamps one chunk onto the tile lists at chunk grid position (xPos, yPos). Orientation comes
	/// from myTile when given, otherwise from the three text fields. Grid positions and mirroring
	/// are applied only in levelMode; in other modes spawners land at chunk-local positions. The
	/// chunk's spawner objects are changed in place.
	/// </summary>
	public void LoadChunkData(ChunkData data, int xPos, int yPos, bool doBuildAll, LevelEditorTile myTile)
	{
		chunkName = data.chunkName;
		chunkShape = data.shape;
		chunkSpecialTypeField.text = chunkShape.ToString();
		SetNameText(chunkSpecialTypeField, chunkShape.ToString(), "Interface");
		chunkDescription = data.description;
		// The name and description fields are filled only outside level, campaign and chunk-pack
		// modes.
		if (!(levelMode || campaignMode || chunkPacksMode))
		{
			chunkNameField.text = chunkName;
			chunkDescriptionField.text = chunkDescription;
			SetNameText(chunkDescriptionField, chunkDescription, "Object");
		}
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		if (myTile != null)
		{
			num = myTile.rotation;
			num2 = myTile.directionX;
			num3 = myTile.directionY;
		}
		else
		{
			if (rotationChunk.text != "")
			{
				num = int.Parse(rotationChunk.text);
			}
			if (directionXChunk.text != "")
			{
				num2 = int.Parse(directionXChunk.text);
			}
			if (directionYChunk.text != "")
			{
				num3 = int.Parse(directionYChunk.text);
			}
		}
		// Five floor types stored on layer 0 are moved to layer 1 first, which changes the chunk
		// data. The distinct nonzero layers are then collected in first-seen order.
		List<int> list = new List<int>();
		for (int i = 0; i < data.spawnerList.Count; i++)
		{
			SpawnerBasic spawnerBasic = data.spawnerList[i];
			if (spawnerBasic.spawnerType == "Floor" && spawnerBasic.floorLayer == 0 && (spawnerBasic.spawnerName == "Disposal" || spawnerBasic.spawnerName == "ConveyorBelt" || spawnerBasic.spawnerName == "Hole" || spawnerBasic.spawnerName == "Water" || spawnerBasic.spawnerName == "Pool"))
			{
				spawnerBasic.floorLayer = 1;
			}
		}
		for (int j = 0; j < data.spawnerList.Count; j++)
		{
			SpawnerBasic spawnerBasic2 = data.spawnerList[j];
			if (spawnerBasic2.spawnerType == "Floor" && spawnerBasic2.floorLayer != 0 && !list.Contains(spawnerBasic2.floorLayer))
			{
				list.Add(spawnerBasic2.floorLayer);
			}
		}
		// The area is emptied before stamping; passing false means walls are erased rather than
		// bordered.
		ClearTileRanges(xPos, yPos, data.shape, num, false);
		for (int k = 0; k < data.spawnerList.Count; k++)
		{
			SpawnerBasic spawnerBasic3 = data.spawnerList[k];
			List<LevelEditorTile> list2 = new List<LevelEditorTile>();
			switch (spawnerBasic3.spawnerType)
			{
			case "Wall":
				list2 = wallTiles;
				break;
			// Layer 0 goes to floorTiles, the first distinct layer to floorTiles2, and any other
			// nonzero layer to floorTiles3. Example: layers seen in the order 0, 3, 1 give the
			// list [3, 1], so layer 3 uses floorTiles2 and layer 1 uses floorTiles3.
			case "Floor":
				if (spawnerBasic3.floorLayer == 0)
				{
					list2 = floorTiles;
				}
				if (list.Count > 0 && spawnerBasic3.floorLayer == list[0])
				{
					list2 = floorTiles2;
				}
				if (list.Count > 1 && spawnerBasic3.floorLayer != 0 && spawnerBasic3.floorLayer != list[0])
				{
					list2 = floorTiles3;
				}
				break;
			case "Object":
				list2 = objectTiles;
				break;
			case "Agent":
				list2 = agentTiles;
				break;
			case "Light":
				list2 = lightTiles;
				break;
			case "PatrolPoint":
				list2 = patrolPointTiles;
				break;
			case "Item":
				list2 = itemTiles;
				break;
			}
			// Same position mapping as the preview. The -1 values apply only to the half-tile
			// object grid below, where together with twice the +1 they give a net shift of +1 on
			// doubled axes.
			int num4 = 480;
			int num5 = 15;
			int num6 = 0;
			int num7 = 0;
			int num8 = 480;
			int num9 = 15;
			int num10 = 0;
			int num11 = 0;
			if (chunkShape == 5)
			{
				num8 *= 2;
				num9 *= 2;
				num10 = -1;
				num11 = 1;
			}
			else if (chunkShape == 6)
			{
				num4 *= 2;
				num5 *= 2;
				num6 = -1;
				num7 = 1;
				num8 *= 2;
				num9 *= 2;
				num10 = -1;
				num11 = 1;
			}
			if (spawnerBasic3.spawnerType == "Wall" || spawnerBasic3.spawnerType == "Floor")
			{
				// num12 is always 1, so the range computation always runs.
				int num12 = 1;
				spawnerBasic3.simplePosX = (float)(spawnerBasic3.myPosX + num4) / ((float)num4 * 2f) * (float)num5 + (float)num7;
				spawnerBasic3.simplePosY = (float)(spawnerBasic3.myPosY + num8) / ((float)num8 * 2f) * (float)num9 + (float)num11;
				if (num12 != 0)
				{
					spawnerBasic3.leftPos = (int)(spawnerBasic3.simplePosX - spawnerBasic3.myScaleX / 2f + 0.5f);
					spawnerBasic3.rightPos = (int)(spawnerBasic3.simplePosX + spawnerBasic3.myScaleX / 2f - 0.5f);
					spawnerBasic3.topPos = (int)(spawnerBasic3.simplePosY - spawnerBasic3.myScaleY / 2f + 0.5f);
					spawnerBasic3.bottomPos = (int)(spawnerBasic3.simplePosY + spawnerBasic3.myScaleY / 2f - 0.5f);
					// In level mode the range is mirrored and turned as in the preview, without
					// the 8-tile shift for shape 5, and then offset by 16 tiles per chunk.
					// Example: chunk (2,1) moves tile (3,4) to (35,20).
					if (levelMode)
					{
						if (num2 == 1)
						{
							if (chunkShape == 5 || chunkShape == 6)
							{
								if (chunkShape == 5)
								{
									spawnerBasic3.leftPos = 15 - spawnerBasic3.leftPos;
									spawnerBasic3.rightPos = 15 - spawnerBasic3.rightPos;
								}
								else if (chunkShape == 6)
								{
									spawnerBasic3.leftPos = 31 - spawnerBasic3.leftPos;
									spawnerBasic3.rightPos = 31 - spawnerBasic3.rightPos;
								}
							}
							else
							{
								spawnerBasic3.leftPos = 15 - spawnerBasic3.leftPos;
								spawnerBasic3.rightPos = 15 - spawnerBasic3.rightPos;
							}
						}
						if (num3 == 1)
						{
							if (chunkShape == 5 || chunkShape == 6)
							{
								if (chunkShape == 5)
								{
									spawnerBasic3.topPos = 31 - spawnerBasic3.topPos;
									spawnerBasic3.bottomPos = 31 - spawnerBasic3.bottomPos;
								}
								else if (chunkShape == 6)
								{
									spawnerBasic3.topPos = 31 - spawnerBasic3.topPos;
									spawnerBasic3.bottomPos = 31 - spawnerBasic3.bottomPos;
								}
							}
							else
							{
								spawnerBasic3.topPos = 15 - spawnerBasic3.topPos;
								spawnerBasic3.bottomPos = 15 - spawnerBasic3.bottomPos;
							}
						}
						if (num == 1)
						{
							int leftPos = spawnerBasic3.leftPos;
							if (chunkShape == 5 || chunkShape == 6)
							{
								if (chunkShape == 5)
								{
									spawnerBasic3.leftPos = 31 - spawnerBasic3.topPos;
								}
								else if (chunkShape == 6)
								{
									spawnerBasic3.leftPos = 31 - spawnerBasic3.topPos;
								}
							}
							else
							{
								spawnerBasic3.leftPos = 15 - spawnerBasic3.topPos;
							}
							spawnerBasic3.topPos = leftPos;
							int rightPos = spawnerBasic3.rightPos;
							if (chunkShape == 5 || chunkShape == 6)
							{
								if (chunkShape == 5)
								{
									spawnerBasic3.rightPos = 31 - spawnerBasic3.bottomPos;
								}
								else if (chunkShape == 6)
								{
									spawnerBasic3.rightPos = 31 - spawnerBasic3.bottomPos;
								}
							}
							else
							{
								spawnerBasic3.rightPos = 15 - spawnerBasic3.bottomPos;
							}
							spawnerBasic3.bottomPos = rightPos;
						}
						if (spawnerBasic3.leftPos > spawnerBasic3.rightPos)
						{
							int leftPos2 = spawnerBasic3.leftPos;
							spawnerBasic3.leftPos = spawnerBasic3.rightPos;
							spawnerBasic3.rightPos = leftPos2;
						}
						if (spawnerBasic3.topPos > spawnerBasic3.bottomPos)
						{
							int topPos = spawnerBasic3.topPos;
							spawnerBasic3.topPos = spawnerBasic3.bottomPos;
							spawnerBasic3.bottomPos = topPos;
						}
						spawnerBasic3.leftPos += 16 * xPos;
						spawnerBasic3.rightPos += 16 * xPos;
						spawnerBasic3.topPos += 16 * yPos;
						spawnerBasic3.bottomPos += 16 * yPos;
					}
				}
				// Row stride of the target list: 160 in level mode, 32 for shape 6 otherwise, else
				// 16. In level mode tile (34,17) lands at index 34 + 17*160 = 2754. The clamp
				// sends out-of-range positions to the first or last entry instead of past the
				// list.
				int num13 = 16;
				if (levelMode)
				{
					num13 = 160;
				}
				else if (chunkShape == 6)
				{
					num13 = 32;
				}
				for (int leftPos3 = spawnerBasic3.leftPos; leftPos3 <= spawnerBasic3.rightPos; leftPos3++)
				{
					for (int topPos2 = spawnerBasic3.topPos; topPos2 <= spawnerBasic3.bottomPos; topPos2++)
					{
						int index = Mathf.Clamp(leftPos3 + topPos2 * num13, 0, list2.Count - 1);
						list2[index] = FillTile(list2[index], spawnerBasic3);
					}
				}
				continue;
			}
			// Spawners other than walls and floors are skipped when their name is empty, except
			// patrol points; FakeObject spawners are skipped in every case.
			if (!(spawnerBasic3.spawnerName != "") && !(spawnerBasic3.spawnerType == "PatrolPoint"))
			{
				continue;
			}
			if (!(spawnerBasic3.spawnerName == "FakeObject"))
			{
				// Other spawners use a half-tile grid: with the defaults, position 0 rounds to 15
				// and position 480 to 30. Mirroring subtracts from 30 or 62, the turn swaps the
				// axes the same way, and level mode adds 32 per chunk.
				spawnerBasic3.simplePosX = Mathf.Round((float)(spawnerBasic3.myPosX + num4) / ((float)num4 * 2f) * (float)num5 * 2f + (float)num6 + (float)(num7 * 2));
				spawnerBasic3.simplePosY = Mathf.Round((float)(spawnerBasic3.myPosY + num8) / ((float)num8 * 2f) * (float)num9 * 2f + (float)num10 + (float)(num11 * 2));
				if (levelMode)
				{
					if (num2 == 1)
					{
						if (chunkShape == 5 || chunkShape == 6)
						{
							if (chunkShape == 5)
							{
								spawnerBasic3.simplePosX = 30f - spawnerBasic3.simplePosX;
							}
							else if (chunkShape == 6)
							{
								spawnerBasic3.simplePosX = 62f - spawnerBasic3.simplePosX;
							}
						}
						else
						{
							spawnerBasic3.simplePosX = 30f - spawnerBasic3.simplePosX;
						}
					}
					if (num3 == 1)
					{
						if (chunkShape == 5 || chunkShape == 6)
						{
							if (chunkShape == 5)
							{
								spawnerBasic3.simplePosY = 62f - spawnerBasic3.simplePosY;
							}
							else if (chunkShape == 6)
							{
								spawnerBasic3.simplePosY = 62f - spawnerBasic3.simplePosY;
							}
						}
						else
						{
							spawnerBasic3.simplePosY = 30f - spawnerBasic3.simplePosY;
						}
					}
					if (num == 1)
					{
						float simplePosX = spawnerBasic3.simplePosX;
						if (chunkShape == 5 || chunkShape == 6)
						{
							if (chunkShape == 5)
							{
								spawnerBasic3.simplePosX = 62f - spawnerBasic3.simplePosY;
							}
							else if (chunkShape == 6)
							{
								spawnerBasic3.simplePosX = 62f - spawnerBasic3.simplePosY;
							}
						}
						else
						{
							spawnerBasic3.simplePosX = 30f - spawnerBasic3.simplePosY;
						}
						spawnerBasic3.simplePosY = simplePosX;
					}
					spawnerBasic3.simplePosX += 32 * xPos;
					spawnerBasic3.simplePosY += 32 * yPos;
				}
				// Stride 320 in level mode, 64 for shape 6 otherwise, else 32. Example: point
				// (15,15) in chunk (1,2) becomes (47,79) at index 47 + 79*320 = 25327. Unlike the
				// wall and floor path, this index is not clamped.
				int num14 = 32;
				if (levelMode)
				{
					num14 = 320;
				}
				else if (chunkShape == 6)
				{
					num14 = 64;
				}
				list2[(int)spawnerBasic3.simplePosX + (int)spawnerBasic3.simplePosY * num14] = FillTile(list2[(int)spawnerBasic3.simplePosX + (int)spawnerBasic3.simplePosY * num14], spawnerBasic3);
			}
		}
		if (doBuildAll)
		{
			BuildAllTiles();
		}
		// The chunk's custom characters are merged into customCharacterList, skipping names that
		// are already present.
		if (data.customCharacterList != null)
		{
			for (int l = 0; l < data.customCharacterList.Count; l++)
			{
				bool flag = true;
				for (int m = 0; m < customCharacterList.Count; m++)
				{
					if (customCharacterList[m].characterName == data.customCharacterList[l].characterName)
					{
						flag = false;
						break;
					}
				}
				if (flag)
				{
					customCharacterList.Add(data.customCharacterList[l]);
				}
			}
		}
	}

	/// <summary>
	/// Draws a rug rectangle over a placeholder chunk's floor area. Orientation always comes from
	/// the text fields, which is why LoadLevelData fills them before calling this.
	/// </summary>
	public void CreateRandomizedChunk(string myName, int myShape, int xPos, int yPos, bool doBuildAll)
	{
		chunkName = myName;
		chunkShape = myShape;
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		if (rotationChunk.text != "")
		{
			num = int.Parse(rotationChunk.text);
		}
		if (directionXChunk.text != "")
		{
			num2 = int.Parse(directionXChunk.text);
		}
		if (directionYChunk.text != "")
		{
			num3 = int.Parse(directionYChunk.text);
		}
		ClearTileRanges(xPos, yPos, myShape, num, false);
		// Local bounds start at 0..15 on both axes; shape 5 extends y to 0..31 and shape 6 extends
		// both axes.
		int num8 = 0;
		int num9 = 15;
		int num10 = 0;
		int num11 = 15;
		if (chunkShape == 5)
		{
			num11 = 31;
		}
		else if (chunkShape == 6)
		{
			num9 = 31;
			num11 = 31;
		}
		if (num2 == 1)
		{
			if (chunkShape == 5 || chunkShape == 6)
			{
				if (chunkShape == 5)
				{
					num8 = 15 - num8;
					num9 = 15 - num9;
				}
				else if (chunkShape == 6)
				{
					num8 = 31 - num8;
					num9 = 31 - num9;
				}
			}
			else
			{
				num8 = 15 - num8;
				num9 = 15 - num9;
			}
		}
		if (num3 == 1)
		{
			if (chunkShape == 5 || chunkShape == 6)
			{
				if (chunkShape == 5)
				{
					num10 = 31 - num10;
					num11 = 31 - num11;
				}
				else if (chunkShape == 6)
				{
					num10 = 31 - num10;
					num11 = 31 - num11;
				}
			}
			else
			{
				num10 = 15 - num10;
				num11 = 15 - num11;
			}
		}
		// Same quarter turn as LoadChunkData. Example: a shape 5 chunk spanning x 0..15 and y
		// 0..31 becomes x 31..0 and y 0..15, which the swaps below turn into x 0..31 and y 0..15.
		if (num == 1)
		{
			int num12 = num8;
			if (chunkShape == 5 || chunkShape == 6)
			{
				if (chunkShape == 5)
				{
					num8 = 31 - num10;
				}
				else if (chunkShape == 6)
				{
					num8 = 31 - num10;
				}
			}
			else
			{
				num8 = 15 - num10;
			}
			num10 = num12;
			int num13 = num9;
			if (chunkShape == 5 || chunkShape == 6)
			{
				if (chunkShape == 5)
				{
					num9 = 31 - num11;
				}
				else if (chunkShape == 6)
				{
					num9 = 31 - num11;
				}
			}
			else
			{
				num9 = 15 - num11;
			}
			num11 = num13;
		}
		if (num8 > num9)
		{
			int num14 = num8;
			num8 = num9;
			num9 = num14;
		}
		if (num10 > num11)
		{
			int num15 = num10;
			num10 = num11;
			num11 = num15;
		}
		// The chunk offset is applied after the bounds are put in order, so a chunk at (1,0) with
		// shape 0 covers x 16..31 and y 0..15.
		num8 += 16 * xPos;
		num9 += 16 * xPos;
		num10 += 16 * yPos;
		num11 += 16 * yPos;
		for (int i = num8; i <= num9; i++)
		{
			for (int j = num10; j <= num11; j++)
			{
				// Each cell is found by a linear search of floorTiles by position; a cell with no
				// matching floor tile gets no rug.
				for (int k = 0; k < floorTiles.Count; k++)
				{
					if (floorTiles[k].posX == (float)i && floorTiles[k].posY == (float)j)
					{
						SpawnerBasic spawnerBasic = new SpawnerBasic();
						// Edge cells get the border colour and inner cells the fill colour: red
						// and green for names containing "Empty", dark blue and purple for any
						// other name. In the example above, the cells with x 16 or 31, or with y 0
						// or 15, are border cells.
						if (myName.Contains("Empty"))
						{
							if (i == num8 || i == num9 || j == num10 || j == num11)
							{
								spawnerBasic.spawnerName = "RedRug";
							}
							else
							{
								spawnerBasic.spawnerName = "GreenRug";
							}
						}
						else if (i == num8 || i == num9 || j == num10 || j == num11)
						{
							spawnerBasic.spawnerName = "DarkBlueRug";
						}
						else
						{
							spawnerBasic.spawnerName = "PurpleRug";
						}
						floorTiles[k] = FillTile(floorTiles[k], spawnerBasic);
						break;
					}
				}
			}
		}
		// Callers that place several chunks pass false and rebuild once at the end.
		if (doBuildAll)
		{
			BuildAllTiles();
		}
	}
}
