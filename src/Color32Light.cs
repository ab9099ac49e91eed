// The serialisable copy of a Color32 that saves hold (SaveGame.GetColor32Light / GetColor32).

[System.Serializable]
public class Color32Light
{
	public byte r;
	public byte g;
	public byte b;
	public byte a;
}
