/*
 * Lets a long be stored in a networked SyncListStruct. Items are written as packed unsigned 64-bit
 * values and cast back, so the bit pattern round-trips, with negatives becoming large unsigned
 * numbers on the wire.
 */
using UnityEngine;
using UnityEngine.Networking;

public struct LongWrapper
{
    public LongWrapper(long value)
    {
        this.value = value;
    }
    
    public long value;
}

public class SyncListLongWrapper : SyncListStruct<LongWrapper>
{
    public override void SerializeItem(NetworkWriter writer, LongWrapper item)
    {
        writer.WritePackedUInt64((ulong)item.value);
    }
    
    public override LongWrapper DeserializeItem(NetworkReader reader)
    {
        LongWrapper returnMe;
        
        returnMe.value = (long)reader.ReadPackedUInt64();
        
        return returnMe;
    }
}
