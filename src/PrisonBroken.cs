/// <summary>
/// Plain data pairing a chunkID with a prisonID; it has no methods.
/// </summary>
public class PrisonBroken
{
    public int chunkID;
    public int prisonID;
}
