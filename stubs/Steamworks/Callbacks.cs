// Stand-in for Steamworks.NET's Callback<T> and CallResult<T> (Steam is not here; this is not the
// real service). They keep the delegate and the call handle they are given; Steam never answers,
// so they never fire.
namespace Steamworks
{
	public sealed class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		private DispatchDelegate m_Func;

		private Callback(DispatchDelegate func)
		{
			m_Func = func;
		}

		public static Callback<T> Create(DispatchDelegate func)
		{
			return new Callback<T>(func);
		}
	}

	public sealed class CallResult<T>
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);

		private APIDispatchDelegate m_Func;

		private SteamAPICall_t m_hAPICall = SteamAPICall_t.Invalid;

		private CallResult(APIDispatchDelegate func)
		{
			m_Func = func;
		}

		public static CallResult<T> Create(APIDispatchDelegate func = null)
		{
			return new CallResult<T>(func);
		}

		/// <summary>Waits for the call's result; an Invalid handle (a call that was not made) waits for nothing.</summary>
		public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
		{
			if (func != null)
			{
				m_Func = func;
			}
			m_hAPICall = hAPICall;
		}
	}
}
