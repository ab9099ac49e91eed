// Stand-in for the Xbox GDK helper component Microsoft.Xbox.XboxSdk (the Xbox services are not
// here; this is not the real service). No user signs in (myGamerTag stays null), game saves never
// initialise, nothing is stored or loaded, no privilege is granted and no DLC is owned.
using UnityEngine;

namespace Microsoft.Xbox
{
	public class XboxSdk : MonoBehaviour
	{
		public delegate void OnGameSaveLoadedHandler(object sender, byte[] saveData);

		/// <summary>The helper component in the scene, set when it wakes.</summary>
		public static XboxSdk Helpers { get; private set; }

		public bool gameSaveInitialized;

		public string myGamerTag;

		private OnGameSaveLoadedHandler gameSaveLoaded;

		/// <summary>Kept, but never raised: no save is ever loaded.</summary>
		public event OnGameSaveLoadedHandler OnGameSaveLoaded
		{
			add { gameSaveLoaded += value; }
			remove { gameSaveLoaded -= value; }
		}

		private void Awake()
		{
			Helpers = this;
		}

		/// <summary>No connected storage: the data is not kept.</summary>
		public void Save(byte[] data, string fileName, string containerName)
		{
			Debug.Log("XboxSdk: no Xbox storage here, not saved: " + containerName + "/" + fileName);
		}

		/// <summary>No connected storage: nothing loads, so OnGameSaveLoaded is not raised.</summary>
		public void LoadSaveData(string fileName, string containerName)
		{
			Debug.Log("XboxSdk: no Xbox storage here, nothing to load: " + containerName + "/" + fileName);
		}

		/// <summary>No Xbox Live user: achievements are not kept.</summary>
		public void UnlockAchievement(string achievementId)
		{
		}

		/// <summary>No connected storage: there are no containers to list.</summary>
		public void GetContainerInfo(string containerName)
		{
		}

		/// <summary>No connected storage: nothing is stored, so nothing is deleted.</summary>
		public void DeleteSaveData(string containerName)
		{
		}

		/// <summary>No connected storage: nothing is stored, so nothing is deleted.</summary>
		public void DeleteIndividualSaveData(string fileName, string containerName)
		{
		}

		/// <summary>No signed-in user: the privilege is not granted.</summary>
		public void CheckMultiplayerPrivilege(ulong userID)
		{
		}

		/// <summary>No signed-in user: the privilege is not granted.</summary>
		public void CheckCommunicationsPrivilege(ulong userID)
		{
		}

		/// <summary>No signed-in user: id 0.</summary>
		public ulong GetUserID()
		{
			return 0uL;
		}

		/// <summary>No signed-in user: no mute list.</summary>
		public void GetMuteList()
		{
		}

		/// <summary>No store: no DLC is owned.</summary>
		public void CheckForDLC()
		{
		}
	}
}
