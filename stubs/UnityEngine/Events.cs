// Stand-in for UnityEngine.Events (the engine is not here): UnityEvent calls the listeners added to it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized]
		internal List<Delegate> m_Listeners = new List<Delegate>();

		public void RemoveAllListeners() { m_Listeners.Clear(); }
		/// <summary>
		/// Always 0 here, while Unity counts the listeners set up in the Inspector; this stub keeps
		/// only the ones added at run time.
		/// </summary>
		public int GetPersistentEventCount() { return 0; }

		protected void Add(Delegate d) { if (d != null) m_Listeners.Add(d); }
		protected void Remove(Delegate d) { m_Listeners.Remove(d); }
		protected Delegate[] Snapshot() { return m_Listeners.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { foreach (Delegate d in Snapshot()) ((UnityAction)d)(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
	}
}
