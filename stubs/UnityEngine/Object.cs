// Stand-in for UnityEngine.Object (the engine is not here): see README.md.
namespace UnityEngine
{
	public class Object
	{
		public string name;
	}
}
