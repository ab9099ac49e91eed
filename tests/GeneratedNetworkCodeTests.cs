// Round trips through the UNet weaver's array serialisers in src/GeneratedNetworkCode.cs: what a
// sender writes with a plain or a per-call writer, the receiver's plain reader gets back.
using Unity;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class GeneratedNetworkCodeTests
{
	[Fact]
	public void ArraysComeBackInOrder()
	{
		NetworkWriter writer = new NetworkWriter();
		GeneratedNetworkCode._WriteArrayInt32_None(writer, new int[] { -1, 5, 300 });
		// Every write appends to the same writer, so the reads below must follow the same order,
		// and a length mismatch in any one serialiser shifts every later read.
		GeneratedNetworkCode._WriteArrayString_ChestContents(writer, new string[] { "a", "bc" });
		GeneratedNetworkCode._WriteArrayBoolean_None(writer, new bool[] { true, false });
		// WriteWallPositions is read back with _ReadArrayVector2_None, so its format must match a
		// plain Vector2 array.
		GeneratedNetworkCode.WriteWallPositions(writer, new Vector2[] { new Vector2(1.5f, -2f) });
		GeneratedNetworkCode._WriteArraywallMaterialType_None(writer, new wallMaterialType[] { wallMaterialType.Steel, wallMaterialType.None });
		GeneratedNetworkCode._WriteArrayInt16_None(writer, new short[] { -3, 7 });
		GeneratedNetworkCode._WriteArrayNetworkInstanceId_SlaveOwners(writer, new NetworkInstanceId[] { new NetworkInstanceId(9) });
		GeneratedNetworkCode._WriteArraySingle_None(writer, new float[] { 0.25f });

		NetworkReader reader = new NetworkReader(writer.ToArray());
		Assert.Equal(new int[] { -1, 5, 300 }, GeneratedNetworkCode._ReadArrayInt32_None(reader));
		Assert.Equal(new string[] { "a", "bc" }, GeneratedNetworkCode._ReadArrayString_None(reader));
		Assert.Equal(new bool[] { true, false }, GeneratedNetworkCode._ReadArrayBoolean_None(reader));
		Assert.Equal(new Vector2(1.5f, -2f), GeneratedNetworkCode._ReadArrayVector2_None(reader)[0]);
		Assert.Equal(new wallMaterialType[] { wallMaterialType.Steel, wallMaterialType.None }, GeneratedNetworkCode._ReadArraywallMaterialType_None(reader));
		Assert.Equal(new short[] { -3, 7 }, GeneratedNetworkCode._ReadArrayInt16_None(reader));
		// The NetworkInstanceId built from 9 must come back with Value 9u, an unsigned value.
		Assert.Equal(9u, GeneratedNetworkCode._ReadArrayNetworkInstanceId_None(reader)[0].Value);
		Assert.Equal(new float[] { 0.25f }, GeneratedNetworkCode._ReadArraySingle_None(reader));
	}

	[Fact]
	public void NullArrayArrivesEmpty()
	{
		NetworkWriter writer = new NetworkWriter();
		GeneratedNetworkCode._WriteArrayString_None(writer, null);
		// The string written after the null array shows that the reader consumes exactly the bytes
		// the null array wrote.
		writer.Write("after");

		NetworkReader reader = new NetworkReader(writer.ToArray());
		Assert.Empty(GeneratedNetworkCode._ReadArrayString_None(reader));
		Assert.Equal("after", reader.ReadString());
	}
}
