public enum relStatus
{
	Neutral,
	Friendly,
	Loyal,
	Aligned,
	Submissive,
	Annoyed,
	Hostile
}
