/*
 * Hands a quest's links from one playfield object to its replacement, so the quest follows the
 * live object. The public method rewrites the giver, ender and matching target slot, moves the
 * quest marker over, and copies quest-related state according to the new object's kind. On a
 * multiplayer server it then starts a coroutine that, one frame later, sends both objects' network
 * IDs in an RPC.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class StreamingWorld : MonoBehaviour
{

	//This is a nice way to swap an object without wrecking quest links
	public void QuestObjectStreamingSwap( Quest myQuest, PlayfieldObject questTargetObject, PlayfieldObject myObject )
	{
		 //Transfer all relevant quest info and references		
		if (myQuest.questGiver == questTargetObject)
		{ myQuest.questGiver = myObject.GetComponent<Agent>(); }
		// Giver and ender are checked separately, so one agent that is both gets both links moved.
		if (myQuest.questEnder == questTargetObject)
		{ myQuest.questEnder = myObject.GetComponent<Agent>(); }
		// Because of the else-if chain, only the first target slot holding the old object is
		// replaced, checked in order 1, 2, 3.
		if (myQuest.questTarget1 == questTargetObject)
		{ myQuest.questTarget1 = myObject; }
		else if (myQuest.questTarget2 == questTargetObject)
		{ myQuest.questTarget2 = myObject; }
		else if (myQuest.questTarget3 == questTargetObject)
		{ myQuest.questTarget3 = myObject; }
		if (questTargetObject.questObjectMarker != null)
		{
			questTargetObject.questObjectMarker.myObject = myObject;
			myObject.questObjectMarker = questTargetObject.questObjectMarker;
			// Parenting the marker's transform to the new object makes it move with that object
			// rather than the old one.
			myObject.questObjectMarker.tr.SetParent(myObject.tr);
			if (questTargetObject.questObjectMarker.questMarkerText != null)
			{
				questTargetObject.questObjectMarker.questMarkerText.playfieldObject = myObject;
			}
		}		
		myObject.cameFromFakeStreaming = true;
		// Only the first matching kind among agent, real object and item gets its fields copied,
		// and the old object must carry the same component.
		if (myObject.isAgent)
		{
			Agent myAgent = myObject.GetComponent<Agent>();
			Agent origAgent = questTargetObject.GetComponent<Agent>();
			myAgent.hasQuestGiverQuest = origAgent.hasQuestGiverQuest;
			myAgent.hasQuestEnderQuest = origAgent.hasQuestEnderQuest;
			myAgent.questGiverQuest = origAgent.questGiverQuest;
			myAgent.questEnderQuest = origAgent.questEnderQuest;
			myAgent.killForQuest = origAgent.killForQuest;
			myAgent.rescueForQuest = origAgent.rescueForQuest;
			myAgent.isQuestObject = origAgent.isQuestObject;
			myAgent.dead = origAgent.dead;
			myAgent.zombified = origAgent.zombified;
		}
		else if (myObject.isObjectReal)
		{
			ObjectReal myObjectReal = myObject.GetComponent<ObjectReal>();
			ObjectReal origObjectReal = questTargetObject.GetComponent<ObjectReal>();
			myObjectReal.useForQuest = origObjectReal.useForQuest;
			myObjectReal.destroyForQuest = origObjectReal.destroyForQuest;
			myObjectReal.questChest = origObjectReal.questChest;
			myObjectReal.isQuestObject = origObjectReal.isQuestObject;
			myObjectReal.destroyed = origObjectReal.destroyed;
			myObjectReal.destroying = origObjectReal.destroying;
		}
		else if (myObject.isItem)
		{
			Item myItem = myObject.GetComponent<Item>();
			Item origItem = questTargetObject.GetComponent<Item>();
			myItem.isQuestObject = origItem.isQuestObject;
		}
		myQuest.createdLists = false;
		if ( gc.multiplayerMode && gc.serverPlayer )
		{
			StartCoroutine( this.QuestObjectStreamingSwap2( questTargetObject, myObject ) );
		}
	}

	System.Collections.IEnumerator QuestObjectStreamingSwap2( PlayfieldObject questTargetObject, PlayfieldObject myObject )
	{
		// Yielding once delays the RPC until a later frame instead of sending it during the swap
		// call.
		yield return null;
		gc.playerAgent.objectMult.CallRpcUpdateQuestObjectStreamingSwap( questTargetObject.objectNetID, myObject.objectNetID );
	}
}
