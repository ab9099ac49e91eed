/*
 * Defines the serializable shape of saved world state, where SaveTileData maps string keys to
 * records for walls, floors, objects, agents, items and lights, and also keeps quest lights and an
 * int named streamingChunkObjectIDScattered. Each record class keeps its fields column-wise as
 * separate lists, such as xList, yList and destroyedList, rather than as a list of per-element
 * objects. Wall, floor and light positions are stored as ints, while object, agent and item
 * positions are floats.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SaveTileData
{

	/// <summary>
	/// All six dictionaries start as null, so each one must be assigned a new Dictionary before any
	/// key can be added or looked up.
	/// </summary>
	public Dictionary<string, WorldDataWall> saveWorldDataWall = null;       // these are used in conjunction w/ a class so that we don't have to save null fields WorldDataWall etc.
	public Dictionary<string, WorldDataFloor> saveWorldDataFloor = null;
	public Dictionary<string, WorldDataObject> saveWorldDataObject = null;
	public Dictionary<string, WorldDataAgent> saveWorldDataAgent = null;
	public Dictionary<string, WorldDataItem> saveWorldDataItem = null;
	public Dictionary<string, WorldDataLight> saveWorldDataLight = null;
	public int streamingChunkObjectIDScattered = 0;
	/// <summary>
	/// Unlike the dictionaries, questLights starts as an empty list, so entries can be appended to
	/// it directly.
	/// </summary>
	public List<QuestLight> questLights = new List<QuestLight>();

}

[System.Serializable]
public class WorldDataWall
{
	public List<int>   xList = new List<int>() ;
	public List<int>   yList = new List<int>() ;
	public List<bool>   destroyedList = new List<bool>() ;
	public List<wallMaterialType>   wallTypeList = new List<wallMaterialType>() ;

}

[System.Serializable]
public class WorldDataUnmodified
{
	/// <summary>
	/// Carries only a chunk ID, with no lists of per-element data.
	/// </summary>
	public int chunkID;
}

[System.Serializable]
public class WorldDataFloor
{
	public List<int>   xList = new List<int>() ;
	public List<int>   yList = new List<int>() ;
	public List<bool>   destroyedList = new List<bool>() ;
	public List<floorMaterialType>   floorTypeList = new List<floorMaterialType>() ;

}

[System.Serializable]
public class WorldDataObject
{
	public List<float> xList = new List<float>() ;
	public List<float> yList = new List<float>() ;
	public List<string> objectNameList = new List<string>();
	public List<int> wallDownListX = new List<int>() ;
	public List<int> wallDownListY = new List<int>() ;

	// int, string, bool stuff for specific objects that need to be saved
	public List<string>[] invItemList = new List<string>[3] ;
	/// <summary>
	/// Both inventory arrays are created with three null slots, so each slot needs its own List
	/// assigned before anything is added to it.
	/// </summary>
	public List<int>[] invItemCountList = new List<int>[3] ;
	public List<int> intList = new List<int>() ;
	public List<int> intList2 = new List<int>() ;
	public List<string> stringList = new List<string>() ;
	public List<string> stringList2 = new List<string>() ;
	public List<bool> boolList = new List<bool>() ;
	public List<bool> boolList2 = new List<bool>() ;
	public List<bool> boolList3 = new List<bool>() ;
	public List<bool> boolList4 = new List<bool>() ;

	public List<bool> destroyedList = new List<bool>() ;
	public List<bool> disappearedList = new List<bool>() ;
	public List<bool> functionalList = new List<bool>() ;
	public List<bool> playerAddedList = new List<bool>() ;
	public List<int> damageTotalList = new List<int>() ;
	public List<int> streamingChunkObjectIDList = new List<int>() ;
}

[System.Serializable]
public class WorldDataAgent
{
	public List<float> xList = new List<float>() ;
	public List<float> yList = new List<float>() ;
	public List<bool> saveToFile = new List<bool>();
	public List<string> agentNameList = new List<string>();
	public List<bool> deadList = new List<bool>();
	public List<bool> disappearedList = new List<bool>();
	public List<int> healthList = new List<int>();
	public List<bool> wandererList = new List<bool>();
	public List<int> angleList = new List<int>();

	public List<int> streamingChunkObjectIDList = new List<int>() ;
	public List<AgentRels> relsList = new List<AgentRels>();

	/// <summary>
	/// Agents keep two more positions besides xList and yList, the original and new positions, each
	/// split into separate X and Y float lists.
	/// </summary>
	public List<float> originalPosListX = new List<float>() ;
	public List<float> originalPosListY = new List<float>() ;
	public List<float> newPosListX = new List<float>() ;
	public List<float> newPosListY = new List<float>() ;

	// invitem counts
	public List<string>[] invItemList = new List<string>[5] ;
	/// <summary>
	/// Agent inventories use five null slots rather than the three used for objects, and each slot
	/// must likewise be given a List before use.
	/// </summary>
	public List<int>[] invItemCountList = new List<int>[5] ;

}

[System.Serializable]
public class WorldDataItem
{
	public List<float> xList = new List<float>() ;
	public List<float> yList = new List<float>() ;
	public List<string> itemNameList = new List<string>() ;
	public List<int> itemCountList = new List<int>() ;
	public List<int> streamingChunkObjectIDList = new List<int>() ;
}

[System.Serializable]
public class WorldDataLight
{
	/// <summary>
	/// Lights store only a grid position and a destroyed flag, with no material type list as walls
	/// and floors have.
	/// </summary>
	public List<int>   xList = new List<int>() ;
	public List<int>   yList = new List<int>() ;
	public List<bool>   destroyedList = new List<bool>() ;

}

[System.Serializable]
public class TestClass2
{
    public int posX;
    public int posY;
    public string testString;

}
