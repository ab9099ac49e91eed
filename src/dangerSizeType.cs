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
	HoleSize,
	ConveyorBeltSize,
	AnnoyedAgent,
	Spooked
}
