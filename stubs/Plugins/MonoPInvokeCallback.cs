// Stand-in for AOT.MonoPInvokeCallbackAttribute (Unity's AOT marker for native callbacks; not here).
using System;

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}
}
