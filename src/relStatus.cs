// How one agent stands toward another (Relationships' relTypeCode); Neutral is where a relationship starts.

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
