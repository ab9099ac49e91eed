/*
 * Turns arrays of booleans, shorts, ints, network instance ids, floats, strings, Vector2 values
 * and the two material enums into bytes on a NetworkWriter, and back again from a NetworkReader.
 * Each _WriteArray…_None method writes a ushort element count and then every element. The matching
 * _ReadArray…_None method reads the count, allocates an array of that size and fills it in the
 * same order, so a writer and its reader must always be used as a pair. Every other writer here
 * only forwards to one of these plain writers, so the bytes are the same whichever of them is
 * called.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
	/// <summary>
	/// The UNet weaver's serialisers for the arrays that ObjectMult sends in its commands and RPCs. An
	/// array goes out as a ushort count followed by each element with the element's own encoding
	/// (ints, shorts and enums packed, the rest written as is); null goes out as an empty array. The
	/// named writers belong to single calls and hand over to the plain writer of their element type,
	/// so they put the same bytes on the wire and the plain readers read them back.
	/// </summary>
	public class GeneratedNetworkCode
	{
		/// <summary>
		/// For a three-element array such as {true, false, true}, the output is the count 3 as a
		/// ushort, then the three booleans in index order, each through the writer's own bool
		/// encoding.
		/// </summary>
		public static void _WriteArrayBoolean_None(NetworkWriter writer, bool[] value)
		{
			// Null and empty arrays both produce only the count 0, so the reader cannot tell them
			// apart and returns an empty array in either case.
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			// The count takes two bytes, which gives a range of 0 to 65535 elements per array.
			ushort num = (ushort)value.Length;
			writer.Write(num);
			// Elements go out in ascending index order, the same order in which the reader fills
			// its array.
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.Write(value[i]);
			}
		}

		/// <summary>
		/// Reads what _WriteArrayBoolean_None wrote: first the count, then exactly that many
		/// booleans. It never returns null.
		/// </summary>
		public static bool[] _ReadArrayBoolean_None(NetworkReader reader)
		{
			ushort num = reader.ReadUInt16();
			// A count of 0 returns a fresh empty array without reading anything more from the
			// stream, which mirrors the writer's null and empty cases.
			if (num == 0)
			{
				return new bool[0];
			}
			bool[] array = new bool[num];
			for (ushort i = 0; i < num; i++)
			{
				array[i] = reader.ReadBoolean();
			}
			return array;
		}

		/// <summary>
		/// Shorts are widened and sent through the packed encoding instead of as a fixed two bytes;
		/// the reader below shows how the sign survives the trip.
		/// </summary>
		public static void _WriteArrayInt16_None(NetworkWriter writer, short[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort i = 0; i < value.Length; i++)
			{
				// A negative value such as -1 becomes 4294967295 after the cast to uint, so it
				// takes the longest packed form, while small non-negative values stay short.
				writer.WritePackedUInt32((uint)value[i]);
			}
		}

		public static short[] _ReadArrayInt16_None(NetworkReader reader)
		{
			ushort num = reader.ReadUInt16();
			if (num == 0)
			{
				return new short[0];
			}
			short[] array = new short[num];
			for (ushort i = 0; i < num; i++)
			{
				// The cast back to short keeps the low 16 bits, so 4294967295 read from the stream
				// becomes -1 again and negative shorts round-trip intact.
				array[i] = (short)reader.ReadPackedUInt32();
			}
			return array;
		}

		public static void _WriteArrayInt32_None(NetworkWriter writer, int[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort i = 0; i < value.Length; i++)
			{
				// This uses the same cast as for shorts: -5 goes out as 4294967291, and the (int)
				// cast in _ReadArrayInt32_None turns it back into -5.
				writer.WritePackedUInt32((uint)value[i]);
			}
		}

		public static int[] _ReadArrayInt32_None(NetworkReader reader)
		{
			ushort num = reader.ReadUInt16();
			if (num == 0)
			{
				return new int[0];
			}
			int[] array = new int[num];
			for (ushort i = 0; i < num; i++)
			{
				// The int is read with the packed decoding because the writer packed it; reading a
				// fixed four-byte int here would misalign every later field in the message.
				array[i] = (int)reader.ReadPackedUInt32();
			}
			return array;
		}

		public static void _WriteArrayNetworkInstanceId_None(NetworkWriter writer, NetworkInstanceId[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort i = 0; i < value.Length; i++)
			{
				// Each id goes through the writer's NetworkInstanceId overload, and ReadNetworkId
				// in the reader below undoes it.
				writer.Write(value[i]);
			}
		}

		public static NetworkInstanceId[] _ReadArrayNetworkInstanceId_None(NetworkReader reader)
		{
			ushort num = reader.ReadUInt16();
			if (num == 0)
			{
				return new NetworkInstanceId[0];
			}
			NetworkInstanceId[] array = new NetworkInstanceId[num];
			for (ushort i = 0; i < num; i++)
			{
				array[i] = reader.ReadNetworkId();
			}
			return array;
		}

		public static void _WriteArraySingle_None(NetworkWriter writer, float[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort i = 0; i < value.Length; i++)
			{
				// Floats are written as is, with no packing, and come back through ReadSingle.
				writer.Write(value[i]);
			}
		}

		public static float[] _ReadArraySingle_None(NetworkReader reader)
		{
			ushort num = reader.ReadUInt16();
			if (num == 0)
			{
				return new float[0];
			}
			float[] array = new float[num];
			for (ushort i = 0; i < num; i++)
			{
				array[i] = reader.ReadSingle();
			}
			return array;
		}

		public static void _WriteArrayString_None(NetworkWriter writer, string[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort i = 0; i < value.Length; i++)
			{
				// Each string is written with the writer's string overload, and ReadString in
				// _ReadArrayString_None reads them back in the same order.
				writer.Write(value[i]);
			}
		}

		public static string[] _ReadArrayString_None(NetworkReader reader)
		{
			ushort num = reader.ReadUInt16();
			if (num == 0)
			{
				return new string[0];
			}
			string[] array = new string[num];
			for (ushort i = 0; i < num; i++)
			{
				array[i] = reader.ReadString();
			}
			return array;
		}

		public static void _WriteArrayVector2_None(NetworkWriter writer, Vector2[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort i = 0; i < value.Length; i++)
			{
				// Each Vector2 is written as is and read back with ReadVector2.
				writer.Write(value[i]);
			}
		}

		public static Vector2[] _ReadArrayVector2_None(NetworkReader reader)
		{
			ushort num = reader.ReadUInt16();
			if (num == 0)
			{
				return new Vector2[0];
			}
			Vector2[] array = new Vector2[num];
			for (ushort i = 0; i < num; i++)
			{
				array[i] = reader.ReadVector2();
			}
			return array;
		}

		/// <summary>
		/// The material enum values go out as their underlying numbers in packed form, just like
		/// the ints.
		/// </summary>
		public static void _WriteArrayfloorMaterialType_None(NetworkWriter writer, floorMaterialType[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.WritePackedUInt32((uint)value[i]);
			}
		}

		public static floorMaterialType[] _ReadArrayfloorMaterialType_None(NetworkReader reader)
		{
			ushort num = reader.ReadUInt16();
			if (num == 0)
			{
				return new floorMaterialType[0];
			}
			floorMaterialType[] array = new floorMaterialType[num];
			for (ushort i = 0; i < num; i++)
			{
				// Whatever number is read is cast back to floorMaterialType as is, whether or not
				// the enum names it.
				array[i] = (floorMaterialType)reader.ReadPackedUInt32();
			}
			return array;
		}

		public static void _WriteArraywallMaterialType_None(NetworkWriter writer, wallMaterialType[] value)
		{
			if (value == null)
			{
				writer.Write((ushort)0);
				return;
			}
			ushort num = (ushort)value.Length;
			writer.Write(num);
			for (ushort i = 0; i < value.Length; i++)
			{
				writer.WritePackedUInt32((uint)value[i]);
			}
		}

		public static wallMaterialType[] _ReadArraywallMaterialType_None(NetworkReader reader)
		{
			ushort num = reader.ReadUInt16();
			if (num == 0)
			{
				return new wallMaterialType[0];
			}
			wallMaterialType[] array = new wallMaterialType[num];
			for (ushort i = 0; i < num; i++)
			{
				// The values are read in packed form to match the writer above, and the cast back
				// to wallMaterialType likewise keeps whatever number arrived.
				array[i] = (wallMaterialType)reader.ReadPackedUInt32();
			}
			return array;
		}

		/// <summary>
		/// The named writers add nothing of their own: each passes its array unchanged to the plain
		/// writer of its element type, so the plain reader of that type decodes their output.
		/// </summary>
		public static void WriteCustomStatusEffectArray(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void WriteCustomTraitArray(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void WriteInitialCustomTraitArray(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void WriteObjectPositions(NetworkWriter writer, Vector2[] value)
		{
			_WriteArrayVector2_None(writer, value);
		}

		public static void WriteSavedInvItemArray(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void WriteSavedStatusEffectArray(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void WriteSavedTraitArray(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void WriteWallPositions(NetworkWriter writer, Vector2[] value)
		{
			_WriteArrayVector2_None(writer, value);
		}

		/// <summary>
		/// The boolean, int, instance-id and string writers below follow the same rule: only the
		/// suffix after the element type tells them apart, and their bytes equal those of the _None
		/// writer they call.
		/// </summary>
		public static void _WriteArrayBoolean_BothInvQuestItems(NetworkWriter writer, bool[] value)
		{
			_WriteArrayBoolean_None(writer, value);
		}

		public static void _WriteArrayBoolean_BothInvStealable(NetworkWriter writer, bool[] value)
		{
			_WriteArrayBoolean_None(writer, value);
		}

		public static void _WriteArrayBoolean_BothQuestItems(NetworkWriter writer, bool[] value)
		{
			_WriteArrayBoolean_None(writer, value);
		}

		public static void _WriteArrayBoolean_BothStealable(NetworkWriter writer, bool[] value)
		{
			_WriteArrayBoolean_None(writer, value);
		}

		public static void _WriteArrayBoolean_ChestQuestItems(NetworkWriter writer, bool[] value)
		{
			_WriteArrayBoolean_None(writer, value);
		}

		public static void _WriteArrayBoolean_InventoryQuestItems(NetworkWriter writer, bool[] value)
		{
			_WriteArrayBoolean_None(writer, value);
		}

		public static void _WriteArrayBoolean_InventoryStealable(NetworkWriter writer, bool[] value)
		{
			_WriteArrayBoolean_None(writer, value);
		}

		public static void _WriteArrayInt32_AddItemChunks(NetworkWriter writer, int[] value)
		{
			_WriteArrayInt32_None(writer, value);
		}

		public static void _WriteArrayInt32_AddItemSectors(NetworkWriter writer, int[] value)
		{
			_WriteArrayInt32_None(writer, value);
		}

		public static void _WriteArrayInt32_BothInvItemCounts(NetworkWriter writer, int[] value)
		{
			_WriteArrayInt32_None(writer, value);
		}

		public static void _WriteArrayInt32_ChestInvItemCounts(NetworkWriter writer, int[] value)
		{
			_WriteArrayInt32_None(writer, value);
		}

		public static void _WriteArrayInt32_InventoryInvItemCounts(NetworkWriter writer, int[] value)
		{
			_WriteArrayInt32_None(writer, value);
		}

		public static void _WriteArrayInt32_TakeItemChunks(NetworkWriter writer, int[] value)
		{
			_WriteArrayInt32_None(writer, value);
		}

		public static void _WriteArrayInt32_TakeItemSectors(NetworkWriter writer, int[] value)
		{
			_WriteArrayInt32_None(writer, value);
		}

		public static void _WriteArrayNetworkInstanceId_SlaveOwners(NetworkWriter writer, NetworkInstanceId[] value)
		{
			_WriteArrayNetworkInstanceId_None(writer, value);
		}

		/// <summary>
		/// Takes a flat string[] and writes exactly what _WriteArrayString_None writes, so
		/// _ReadArrayString_None reads it back.
		/// </summary>
		public static void _WriteArrayStringArray_None(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_AddItemContents(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_BothContents(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_BothInvContents(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_BothInvItems(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_BothItems(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_ChestContents(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_ChestInvContents(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_EquipItemContent(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_InventoryContents(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_InventoryInvContents(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_InventoryItems(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		public static void _WriteArrayString_TakeItemContents(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}

		/// <summary>
		/// These last three forward to the boolean, int and string writers in the same way, so the
		/// matching _ReadArray…_None method reads their output.
		/// </summary>
		public static void _Write_System_002EBoolean_005B_005D(NetworkWriter writer, bool[] value)
		{
			_WriteArrayBoolean_None(writer, value);
		}

		public static void _Write_System_002EInt32_005B_005D(NetworkWriter writer, int[] value)
		{
			_WriteArrayInt32_None(writer, value);
		}

		public static void _Write_System_002EString_005B_005D(NetworkWriter writer, string[] value)
		{
			_WriteArrayString_None(writer, value);
		}
	}
}
