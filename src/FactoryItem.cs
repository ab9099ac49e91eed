/*
 * On Awake, caches the controller, its own transform, the controller's conveyor belt list and its
 * Item component, then registers itself in the controller's factoryItemList.
 */
using System.Collections.Generic;
using UnityEngine;

public class FactoryItem : MonoBehaviour
{
    private GameController gc;

    private List<ConveyorBelt> conveyorBeltList;

    private Transform tr;

    private Item item;

    private void Awake()
    {
        gc = GameController.gameController;

        tr = transform;

        conveyorBeltList = gc.conveyorBeltList;
        item = GetComponent<Item>();

        gc.factoryItemList.Add(this);
    }

}
