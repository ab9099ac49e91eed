// Stand-in for the engine's coroutine and yield types (the engine is not here): Coroutine, YieldInstruction,
// WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil, WaitWhile,
// CustomYieldInstruction, AsyncOperation. Engine runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Yield;
		internal Engine.Phase m_Phase;
		internal float m_WaitTime;
		internal int m_LastFrame;
		internal bool m_Done;
		internal List<Coroutine> m_Waiters;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_WaitUntil;

		public WaitForSecondsRealtime(float time)
		{
			waitTime = time;
			m_WaitUntil = Time.realtimeSinceStartup + time;
		}

		public float waitTime { get; set; }

		/// <summary>
		/// In this stub realtimeSinceStartup sums the stepped frame times, so this wait ends after
		/// enough frames have been stepped, not after wall-clock time as in Unity.
		/// </summary>
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_WaitUntil; } }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;

		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }

		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;

		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }

		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;

		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_Progress; } }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }

		public event Action<AsyncOperation> completed;

		internal void Complete()
		{
			m_IsDone = true;
			m_Progress = 1f;
			if (completed != null) completed(this);
		}
	}
}
