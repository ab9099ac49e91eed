// Stand-in for Rewired.UI.ControlMapper.LanguageData (the remapping screen's text asset for one
// language). src/ only holds references to these assets, one per language, in GameController.
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
	public class LanguageData : ScriptableObject
	{
	}
}
