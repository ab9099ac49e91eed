/*
 * Holds one row of localized strings, one per language, built from sheet cell values with
 * surrounding whitespace trimmed. A value can be read by column position through the indexer or
 * GetStringDataByIndex, by field name through GetStringData, or all together through ToString.
 */
using System;
using UnityEngine;
using Google2u;

namespace Google2u {
[Serializable]
public class UnlockNameDBRow : IGoogle2uRow {
	public string _English = "";
	public string _Translation = "";
	public string _Spanish = "";
	public string _Chinese = "";
	public string _German = "";
	public string _Brazilian = "";
	public string _French = "";
	public string _Russian = "";
	public string _Korean = "";
	/// <summary>
	/// __STRING_ID is accepted but not stored. Every other argument must be non-null, because Trim
	/// is called on it.
	/// </summary>
	public UnlockNameDBRow(string __STRING_ID, string __English, string __Translation, string __Spanish, string __Chinese, string __German, string __Brazilian, string __French, string __Russian, string __Korean) {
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
	/// Nine matches the number of cases that GetStringDataByIndex handles.
	/// </summary>
	public int Length { get  { return 9; }}
	public string this[int i]{ get { return GetStringDataByIndex(i); } }
	
	public string GetStringDataByIndex (int index ){
		string ret = String.Empty; 
		// Positions follow the order the fields are declared in, so 4 returns _German. A negative
		// index, or one of 9 or more, returns an empty string instead of throwing.
		switch(index){
		case 0: ret = _English.ToString(); break;
		case 1: ret = _Translation.ToString(); break;
		case 2: ret = _Spanish.ToString(); break;
		case 3: ret = _Chinese.ToString(); break;
		case 4: ret = _German.ToString(); break;
		case 5: ret = _Brazilian.ToString(); break;
		case 6: ret = _French.ToString(); break;
		case 7: ret = _Russian.ToString(); break;
		case 8: ret = _Korean.ToString(); break;
		}
		return ret;
	}

	public string GetStringData(string colID){
		string ret = String.Empty; 
		// The name must match exactly, including the leading underscore and letter case, so
		// "English" returns an empty string.
		switch(colID){
		case "_English": ret = _English.ToString(); break;
		case "_Translation": ret = _Translation.ToString(); break;
		case "_Spanish": ret = _Spanish.ToString(); break;
		case "_Chinese": ret = _Chinese.ToString(); break;
		case "_German": ret = _German.ToString(); break;
		case "_Brazilian": ret = _Brazilian.ToString(); break;
		case "_French": ret = _French.ToString(); break;
		case "_Russian": ret = _Russian.ToString(); break;
		case "_Korean": ret = _Korean.ToString(); break;
		}
		return ret;
	}
	
	/// <summary>
	/// For example, the result begins "{_English : Hello} " and ends with a trailing space.
	/// </summary>
	public override string ToString(){
		string ret = string.Empty;

		ret += "{_English : " + _English.ToString() + "} ";
		ret += "{_Translation : " + _Translation.ToString() + "} ";
		ret += "{_Spanish : " + _Spanish.ToString() + "} ";
		ret += "{_Chinese : " + _Chinese.ToString() + "} ";
		ret += "{_German : " + _German.ToString() + "} ";
		ret += "{_Brazilian : " + _Brazilian.ToString() + "} ";
		ret += "{_French : " + _French.ToString() + "} ";
		ret += "{_Russian : " + _Russian.ToString() + "} ";
		ret += "{_Korean : " + _Korean.ToString() + "} ";
		return ret;
	}
}
}
