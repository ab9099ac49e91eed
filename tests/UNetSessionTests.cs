// The game's SyncListLongWrapper serialisation through the UNet stand-in's writer and reader
// (stubs/UnityEngine.Networking), as every game session sends it.
using UnityEngine.Networking;
using Xunit;

[Collection("Engine")]
public class UNetSessionTests
{
	[Fact]
	public void SyncListLongWrapperRoundTripsNegativeValues()
	{
		SyncListLongWrapper list = new SyncListLongWrapper();
		list.Add(new LongWrapper(-1));
		list.Add(new LongWrapper(long.MaxValue));
		list.Add(new LongWrapper(240));
		NetworkWriter writer = new NetworkWriter();
		list.OnSerializeAll(writer);
		SyncListLongWrapper copy = new SyncListLongWrapper();
		copy.OnDeserializeAll(new NetworkReader(writer.ToArray()));
		Assert.Equal(3, copy.Count);
		Assert.Equal(-1, copy[0].value);
		Assert.Equal(long.MaxValue, copy[1].value);
		Assert.Equal(240, copy[2].value);
	}
}
