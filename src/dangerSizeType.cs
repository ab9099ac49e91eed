// The size of a Danger's area.

public enum dangerSizeType
{
	None,
	Normal,
	Medium,
	Large,
	Huge,
	Varied,
	ChunkSize,
	ChunkSizePlus,
	ConveyorBeltSize,
	HoleSize,
	AnnoyedAgent,
	Spooked
}
