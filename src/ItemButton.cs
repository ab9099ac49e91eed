/// <summary>
/// What one of the inventory's four item action buttons does: InvInterface.ShowItemButtons sets
/// the action name (EquipWeapon, Drop, Throw, Combine ...) and the inventory slot it acts on, and
/// PressedItemButton reads them back.
/// </summary>
public class ItemButton
{
	public string buttonName = "";
	public int slotNum;
}
