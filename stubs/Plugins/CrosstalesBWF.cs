// Stand-in for Crosstales' Bad Word Filter (BWFManager, ManagerMask; not here). Without its word
// lists nothing is recognised as a bad word, so text comes back as it went in.
namespace Crosstales.BWF.Model
{
	[System.Flags]
	public enum ManagerMask
	{
		None = 0,
		BadWord = 1,
		Domain = 2,
		Capitalization = 4,
		Punctuation = 8,
		All = 15
	}
}

namespace Crosstales.BWF
{
	using Crosstales.BWF.Model;

	public static class BWFManager
	{
		public static string ReplaceAll(string text, ManagerMask mask, params string[] sources)
		{
			return text;
		}
	}
}
