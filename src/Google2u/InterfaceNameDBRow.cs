/*
 * Holds one row of nine trimmed strings, one per language column, and returns them by column
 * position or by column name. The constructor fills every field. Length, the indexer and
 * GetStringDataByIndex share one order: English, Translation, Spanish, Chinese, German, Brazilian,
 * French, Russian, Korean. GetStringData reaches the same fields by their field names. A lookup
 * that matches no column returns an empty string instead of throwing.
 */
namespace Google2u {
	using System; 
	using UnityEngine;
	
	[Serializable]
	public class InterfaceNameDBRow : IGoogle2uRow
	{
		public System.String _English;
		public System.String _Translation;
		public System.String _Spanish;
		public System.String _Chinese;
		public System.String _German;
		public System.String _Brazilian;
		public System.String _French;
		public System.String _Russian;
		public System.String _Korean;
		
		/// <summary>
		/// Every text argument must be non-null, because Trim is called on each one. Surrounding
		/// whitespace is stripped once here, so later lookups return the stored values unchanged.
		/// </summary>
		public InterfaceNameDBRow(System.String __STRING_ID, System.String __English, System.String __Translation, System.String __Spanish, System.String __Chinese, System.String __German, System.String __Brazilian, System.String __French, System.String __Russian, System.String __Korean)
		{
			_English = __English.Trim();
			_Translation = __Translation.Trim();
			_Spanish = __Spanish.Trim();
			_Chinese = __Chinese.Trim();
			_German = __German.Trim();
			_Brazilian = __Brazilian.Trim();
			_French = __French.Trim();
			_Russian = __Russian.Trim();
			_Korean = __Korean.Trim();
		}
		
		/// <summary>
		/// Fixed at 9, the number of positions GetStringDataByIndex answers, 0 through 8.
		/// </summary>
		public int Length {
			get {
				return 9;
			}
		}
		
		public String this[int i] {
			get {
				return GetStringDataByIndex(i);
			}
		}
		
		public String GetStringDataByIndex(int index)
		{
			String ret = string.Empty;
			// Any index outside 0 to 8, including a negative one, falls through and returns the
			// empty string.
			switch (index) {
				case 0:
					ret = _English.ToString();
					break;
				case 1:
					ret = _Translation.ToString();
					break;
				case 2:
					ret = _Spanish.ToString();
					break;
				case 3:
					ret = _Chinese.ToString();
					break;
				case 4:
					ret = _German.ToString();
					break;
				case 5:
					ret = _Brazilian.ToString();
					break;
				case 6:
					ret = _French.ToString();
					break;
				case 7:
					ret = _Russian.ToString();
					break;
				case 8:
					ret = _Korean.ToString();
					break;
			}
			return ret;
		}

		public String GetStringData(string colID)
		{
			String ret = string.Empty;
			// Matching is exact and case-sensitive on the field name with its leading underscore,
			// so "_German" matches but "German" returns empty.
			switch (colID) {
				case "_English":
					ret = _English.ToString();
					break;
				case "_Translation":
					ret = _Translation.ToString();
					break;
				case "_Spanish":
					ret = _Spanish.ToString();
					break;
				case "_Chinese":
					ret = _Chinese.ToString();
					break;
				case "_German":
					ret = _German.ToString();
					break;
				case "_Brazilian":
					ret = _Brazilian.ToString();
					break;
				case "_French":
					ret = _French.ToString();
					break;
				case "_Russian":
					ret = _Russian.ToString();
					break;
				case "_Korean":
					ret = _Korean.ToString();
					break;
			}
			return ret;
		}
		
		public override string ToString()
		{
			// Builds pairs like "{_English : Hello} " in index order, each followed by a space, so
			// the result ends with a trailing space.
			String retValue = string.Empty;
			retValue += "{_English : " + _English.ToString() + "} ";
			retValue += "{_Translation : " + _Translation.ToString() + "} ";
			retValue += "{_Spanish : " + _Spanish.ToString() + "} ";
			retValue += "{_Chinese : " + _Chinese.ToString() + "} ";
			retValue += "{_German : " + _German.ToString() + "} ";
			retValue += "{_Brazilian : " + _Brazilian.ToString() + "} ";
			retValue += "{_French : " + _French.ToString() + "} ";
			retValue += "{_Russian : " + _Russian.ToString() + "} ";
			retValue += "{_Korean : " + _Korean.ToString() + "} ";
			return retValue;
		}
	}
}
