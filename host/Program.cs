// The start: does the engine's part (builds the scene's objects in code and runs frames).
public static class Program
{
	public static int Main(string[] args)
	{
		System.Console.WriteLine("Host: no scene yet");
		return 0;
	}
}
