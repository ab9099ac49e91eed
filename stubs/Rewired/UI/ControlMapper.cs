// Stand-in for Rewired.UI.ControlMapper (the input plug-in's remapping screen is not here): it keeps
// whether it is open, binds an action to the key the user gives it while open; closing with save stores
// the maps in the user data store.
using UnityEngine;
using UnityEngine.UI;

namespace Rewired.UI.ControlMapper
{
	public class ControlMapper : MonoBehaviour
	{
		private bool open;

		public bool isOpen
		{
			get { return open; }
		}

		public void Open()
		{
			open = true;
		}

		public void Close(bool save)
		{
			if (save && open)
			{
				ReInput.userDataStore.Save();
			}
			open = false;
		}

		// The user's remapping, as the host or a test gives it: the field of an action chosen on the open
		// screen, then the new key or button pressed for it. That binding of the player's map is changed.
		public void Remap(Player player, ControllerType controllerType, int controllerId, string categoryName, string actionName, string elementIdentifierName)
		{
			if (!open)
			{
				return;
			}
			ActionElementMap element = player.controllers.maps.GetFirstMapInCategory(controllerType, controllerId, categoryName).GetFirstElementMapWithAction(actionName);
			if (element != null)
			{
				element.elementIdentifierName = elementIdentifierName;
			}
		}

		// The name shown for a controller element; without glyph tables it is the element's own name.
		public string GetIdentifierName(string elementIdentifierName, bool shortName)
		{
			return elementIdentifierName;
		}
	}

	public class CustomButton : Button
	{
	}
}
