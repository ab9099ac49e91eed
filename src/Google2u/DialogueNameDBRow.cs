/*
 * Holds one row of localized dialogue name text as nine trimmed string columns, set once by the
 * constructor and read back by position, by column name, or as one combined string. The indexer
 * and GetStringDataByIndex share one column order, 0 for English through 8 for Korean, which
 * matches Length. GetStringData maps field names to the same values. An unknown index or name
 * yields an empty string rather than an error.
 */
using System;

namespace Google2u
{
	/*******************************************************************
    *	Do not modify the contents of classes within this file
    *	as it is used for deserializing and serializing data.
    *   Any changes will be lost when refreshing the data.
    *******************************************************************/

	[System.Serializable]
	public class DialogueNameDBRow : IGoogle2uRow
	{
				public string _English; // _English (Auto-Generated DB Column)
				public string _Translation; // _Translation (Auto-Generated DB Column)
				public string _Spanish; // _Spanish (Auto-Generated DB Column)
				public string _Chinese; // _Chinese (Auto-Generated DB Column)
				public string _German; // _German (Auto-Generated DB Column)
				public string _Brazilian; // _Brazilian (Auto-Generated DB Column)
				public string _French; // _French (Auto-Generated DB Column)
				public string _Russian; // _Russian (Auto-Generated DB Column)
				public string _Korean; // _Korean (Auto-Generated DB Column)

		/// <summary>
		/// The __STRING_ID argument is accepted but not stored, so a row keeps no key of its own.
		/// Each text argument is trimmed, so a null argument throws NullReferenceException here.
		/// </summary>
		public DialogueNameDBRow(
						string __STRING_ID
						, string __English
						, string __Translation
						, string __Spanish
						, string __Chinese
						, string __German
						, string __Brazilian
						, string __French
						, string __Russian
						, string __Korean						) 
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
    	/// The fixed count of text columns, so valid indexes are 0 through 8.
    	/// </summary>
    	public int Length
		{
			get { return 9; }
		}
		
		public string this[int i] {
		  get{
		  	return GetStringDataByIndex(i);
		  }
		}

		public string GetStringDataByIndex(int index) 
		{
			string col = string.Empty;
			// Indexes follow the field declaration order; for example, index 4 returns _German. A
			// negative index or one of 9 or more matches no case, so col stays empty.
			switch (index)
			{
				case 0:
					col = _English.ToString();
				break;
				case 1:
					col = _Translation.ToString();
				break;
				case 2:
					col = _Spanish.ToString();
				break;
				case 3:
					col = _Chinese.ToString();
				break;
				case 4:
					col = _German.ToString();
				break;
				case 5:
					col = _Brazilian.ToString();
				break;
				case 6:
					col = _French.ToString();
				break;
				case 7:
					col = _Russian.ToString();
				break;
				case 8:
					col = _Korean.ToString();
				break;
			}
			return col;			
		}

		public string GetStringData(string colID) 
		{
			string col = string.Empty;
			// Matching is exact and case-sensitive on the field name, including the leading
			// underscore, so "English" or "_english" returns an empty string.
			switch (colID)
			{
				case "_English":
					col = _English.ToString();
				break;
				case "_Translation":
					col = _Translation.ToString();
				break;
				case "_Spanish":
					col = _Spanish.ToString();
				break;
				case "_Chinese":
					col = _Chinese.ToString();
				break;
				case "_German":
					col = _German.ToString();
				break;
				case "_Brazilian":
					col = _Brazilian.ToString();
				break;
				case "_French":
					col = _French.ToString();
				break;
				case "_Russian":
					col = _Russian.ToString();
				break;
				case "_Korean":
					col = _Korean.ToString();
				break;
			}
			return col;
		}

		public override string ToString()
		{
			// Each column is appended as a "{_Name : value} " pair with a trailing space; for
			// example, a row whose English is "Guard" begins with "{_English : Guard} ".
			string json = string.Empty;
			json += "{_English : " + _English.ToString() +"} ";
			json += "{_Translation : " + _Translation.ToString() +"} ";
			json += "{_Spanish : " + _Spanish.ToString() +"} ";
			json += "{_Chinese : " + _Chinese.ToString() +"} ";
			json += "{_German : " + _German.ToString() +"} ";
			json += "{_Brazilian : " + _Brazilian.ToString() +"} ";
			json += "{_French : " + _French.ToString() +"} ";
			json += "{_Russian : " + _Russian.ToString() +"} ";
			json += "{_Korean : " + _Korean.ToString() +"} ";
			return json;
		}
	}
}
