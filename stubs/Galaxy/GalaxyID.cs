// Stand-in for GOG Galaxy's Galaxy.Api.GalaxyID (GOG Galaxy is not here; this is not the real
// service). An id keeps its 64-bit value, the top byte telling its type, and compares by value.
namespace Galaxy.Api
{
	public class GalaxyID
	{
		public enum IDType
		{
			ID_TYPE_LOBBY = 1,
		}

		private const ulong RealIDMask = 0x00FFFFFFFFFFFFFFuL;

		private readonly ulong value;

		public GalaxyID(ulong id)
		{
			value = id;
		}

		public static GalaxyID FromRealID(IDType type, ulong id)
		{
			return new GalaxyID(((ulong)type << 56) | (id & RealIDMask));
		}

		public ulong GetRealID()
		{
			return value & RealIDMask;
		}

		public static bool operator ==(GalaxyID x, GalaxyID y)
		{
			if (ReferenceEquals(x, y))
			{
				return true;
			}
			if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
			{
				return false;
			}
			return x.value == y.value;
		}

		public static bool operator !=(GalaxyID x, GalaxyID y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return this == other as GalaxyID;
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
