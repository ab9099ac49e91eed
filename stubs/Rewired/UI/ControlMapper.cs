// Stand-in for Rewired.UI.ControlMapper (the input plug-in's remapping screen is not here): it keeps
// whether it is open; closing with save stores the maps in the user data store.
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
