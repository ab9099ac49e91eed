// Stand-in for Steamworks.NET's id and handle types (Steam is not here; this is not the real
// service). They keep their values and compare by value, as the real ones do.
using System;

namespace Steamworks
{
	public struct AppId_t
	{
		public uint m_AppId;

		public AppId_t(uint value)
		{
			m_AppId = value;
		}

		public override string ToString()
		{
			return m_AppId.ToString();
		}
	}

	[Serializable]
	public struct CSteamID : IEquatable<CSteamID>
	{
		public static readonly CSteamID Nil = new CSteamID(0uL);

		public ulong m_SteamID;

		public CSteamID(ulong ulSteamID)
		{
			m_SteamID = ulSteamID;
		}

		public static bool operator ==(CSteamID x, CSteamID y)
		{
			return x.m_SteamID == y.m_SteamID;
		}

		public static bool operator !=(CSteamID x, CSteamID y)
		{
			return !(x == y);
		}

		public bool Equals(CSteamID other)
		{
			return m_SteamID == other.m_SteamID;
		}

		public override bool Equals(object other)
		{
			return other is CSteamID && Equals((CSteamID)other);
		}

		public override int GetHashCode()
		{
			return m_SteamID.GetHashCode();
		}

		public override string ToString()
		{
			return m_SteamID.ToString();
		}
	}

	[Serializable]
	public struct PublishedFileId_t : IEquatable<PublishedFileId_t>
	{
		public static readonly PublishedFileId_t Invalid = new PublishedFileId_t(0xFFFFFFFFFFFFFFFFuL);

		public ulong m_PublishedFileId;

		public PublishedFileId_t(ulong value)
		{
			m_PublishedFileId = value;
		}

		public static bool operator ==(PublishedFileId_t x, PublishedFileId_t y)
		{
			return x.m_PublishedFileId == y.m_PublishedFileId;
		}

		public static bool operator !=(PublishedFileId_t x, PublishedFileId_t y)
		{
			return !(x == y);
		}

		public bool Equals(PublishedFileId_t other)
		{
			return m_PublishedFileId == other.m_PublishedFileId;
		}

		public override bool Equals(object other)
		{
			return other is PublishedFileId_t && Equals((PublishedFileId_t)other);
		}

		public override int GetHashCode()
		{
			return m_PublishedFileId.GetHashCode();
		}

		public override string ToString()
		{
			return m_PublishedFileId.ToString();
		}
	}

	/// <summary>A handle of an asynchronous call; 0 when the call was not made.</summary>
	public struct SteamAPICall_t
	{
		internal static readonly SteamAPICall_t Invalid = new SteamAPICall_t { m_SteamAPICall = 0uL };

		public ulong m_SteamAPICall;

		public override string ToString()
		{
			return m_SteamAPICall.ToString();
		}
	}

	/// <summary>A handle of a workshop item update; 0 when no update was started.</summary>
	public struct UGCUpdateHandle_t
	{
		public ulong m_UGCUpdateHandle;

		public override string ToString()
		{
			return m_UGCUpdateHandle.ToString();
		}
	}
}
