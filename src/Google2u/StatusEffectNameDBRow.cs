using System;
using UnityEngine;

namespace Google2u
{
#region StatusEffectNameDBRow
#if !UNITY_METRO && !NETFX_CORE
[Serializable]
#endif
public class StatusEffectNameDBRow : Google2u.IGoogle2uRow
{
	public string _English;
	public string _Translation;
	public string _Spanish;
	public string _Chinese;
	public string _German;
	public string _Brazilian;
	public string _French;
	public string _Russian;
	public string _Korean;
	
	#region Constructor
	public StatusEffectNameDBRow(string __STRING_ID, string __English, string __Translation, string __Spanish, string __Chinese, string __German, string __Brazilian, string __French, string __Russian, string __Korean)
	{
		
		this._English = __English.Trim();
		this._Translation = __Translation.Trim();
		this._Spanish = __Spanish.Trim();
		this._Chinese = __Chinese.Trim();
		this._German = __German.Trim();
		this._Brazilian = __Brazilian.Trim();
		this._French = __French.Trim();
		this._Russian = __Russian.Trim();
		this._Korean = __Korean.Trim();
	}
	#endregion
	
	public int Length 
	{
		get
		{
			
			return 9;
		}
	}
	public string this [int i] 
	{
		get
		{
			return (GetStringDataByIndex(i));
		}
	}
	
	public string GetStringDataByIndex (int index)
	{
		string _Return = string.Empty;
		switch (index)
		{
		case 0:
			_Return = _English.ToString();
			break;
		case 1:
			_Return = _Translation.ToString();
			break;
		case 2:
			_Return = _Spanish.ToString();
			break;
		case 3:
			_Return = _Chinese.ToString();
			break;
		case 4:
			_Return = _German.ToString();
			break;
		case 5:
			_Return = _Brazilian.ToString();
			break;
		case 6:
			_Return = _French.ToString();
			break;
		case 7:
			_Return = _Russian.ToString();
			break;
		case 8:
			_Return = _Korean.ToString();
			break;
		}
		return _Return;
	}
	
	public string GetStringData (string colID)
	{
		string _Return = string.Empty;
		switch (colID)
		{
		case "_English":
			_Return = _English.ToString();
			break;
		case "_Translation":
			_Return = _Translation.ToString();
			break;
		case "_Spanish":
			_Return = _Spanish.ToString();
			break;
		case "_Chinese":
			_Return = _Chinese.ToString();
			break;
		case "_German":
			_Return = _German.ToString();
			break;
		case "_Brazilian":
			_Return = _Brazilian.ToString();
			break;
		case "_French":
			_Return = _French.ToString();
			break;
		case "_Russian":
			_Return = _Russian.ToString();
			break;
		case "_Korean":
			_Return = _Korean.ToString();
			break;
		}
		return _Return;
	}
	
	
	#region ToString()
	public override string ToString()
	{
		return(string.Empty
			+ "{_English : " + _English.ToString() + "} "
			+ "{_Translation : " + _Translation.ToString() + "} "
			+ "{_Spanish : " + _Spanish.ToString() + "} "
			+ "{_Chinese : " + _Chinese.ToString() + "} "
			+ "{_German : " + _German.ToString() + "} "
			+ "{_Brazilian : " + _Brazilian.ToString() + "} "
			+ "{_French : " + _French.ToString() + "} "
			+ "{_Russian : " + _Russian.ToString() + "} "
			+ "{_Korean : " + _Korean.ToString() + "} "
			);
	}
	#endregion
}
#endregion //StatusEffectNameDBRow
} // namespace Google2u
