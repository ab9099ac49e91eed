// Stand-in for the engine's animation (the engine is not here; nothing is animated): Animator, Animation,
// AnimatorStateInfo, ParticleSystem. They keep what is set on them: the state last played, the
// parameters, the emission and shape settings. The clips' key frames (assets, not in the sources) are
// the Animator's clipEvents, which the host sets: the engine's animation update (after Update) sends
// them to the animator's object once the state played has run that long.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum AnimatorUpdateMode
	{
		Normal = 0,
		AnimatePhysics = 1,
		UnscaledTime = 2
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0,
		CullUpdateTransforms = 1,
		CullCompletely = 2,
		BasedOnRenderers = 1
	}

	public struct AnimatorStateInfo
	{
		internal int m_NameHash;
		internal float m_NormalizedTime;

		public int shortNameHash { get { return m_NameHash; } }
		public int fullPathHash { get { return m_NameHash; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		/// <summary>
		/// The length is always 0 in this stub, unlike Unity, which gives the current state's
		/// length in seconds; normalizedTime also stays at the value Play set and never advances.
		/// </summary>
		public float length { get { return 0f; } }

		public bool IsName(string name) { return Animator.StringToHash(name) == m_NameHash; }
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
		readonly Dictionary<int, AnimatorStateInfo> m_States = new Dictionary<int, AnimatorStateInfo>();
		static readonly List<Animator> s_Playing = new List<Animator>();
		List<KeyValuePair<float, string[]>> m_Events;
		float m_ClipTime;

		/// <summary>The key frames of the controller's clips, in clip order: "State:seconds:Method" or "State:seconds:Method:text", Method sent (with the event's text) when State has played that many seconds of its clip.</summary>
		public List<string> clipEvents = new List<string>();

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		/// <summary>An inspector value: with UnscaledTime the clips play on while the game's time is stopped.</summary>
		public AnimatorUpdateMode updateMode { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public bool isInitialized { get { return isActiveAndEnabled; } }
		/// <summary>
		/// Always 1 in this stub, unlike Unity, which counts the layers of the assigned controller.
		/// </summary>
		public int layerCount { get { return 1; } }

		public static int StringToHash(string name)
		{
			// a stable string hash (the engine uses CRC32 of the name)
			unchecked
			{
				uint crc = 0xFFFFFFFF;
				foreach (char ch in name ?? "")
				{
					crc ^= (byte)ch;
					for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
				}
				return (int)~crc;
			}
		}

		public void Play(string stateName) { Play(StringToHash(stateName), -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			int l = layer < 0 ? 0 : layer;
			bool same = m_States.ContainsKey(l) && m_States[l].m_NameHash == stateNameHash;
			m_States[l] = new AnimatorStateInfo { m_NameHash = stateNameHash, m_NormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime };
			// The state playing goes on unless a time is given; another state starts its clip from the beginning.
			if (clipEvents.Count == 0 || (same && float.IsNegativeInfinity(normalizedTime))) return;
			m_ClipTime = 0f;
			m_Events = new List<KeyValuePair<float, string[]>>();
			foreach (string e in clipEvents)
			{
				string[] f = e.Split(':');
				if (StringToHash(f[0]) == stateNameHash) m_Events.Add(new KeyValuePair<float, string[]>(float.Parse(f[1], CultureInfo.InvariantCulture), f));
			}
			if (m_Events.Count > 0 && !s_Playing.Contains(this)) s_Playing.Add(this);
		}

		// The engine's animation update: the states playing move on by the frame's time at their speed and send their key
		// frames' methods to the object. A disabled or inactive animator drops its state, as the engine resets it.
		internal static void UpdateAll()
		{
			foreach (Animator a in s_Playing.ToArray())
			{
				List<KeyValuePair<float, string[]>> events = a.m_Events;
				if (!a.isActiveAndEnabled) events.Clear();
				a.m_ClipTime += (a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * a.speed;
				while (events == a.m_Events && events.Count > 0 && events[0].Key <= a.m_ClipTime && a.isActiveAndEnabled)
				{
					string[] f = events[0].Value;
					events.RemoveAt(0);
					a.gameObject.SendMessage(f[2], f.Length > 3 ? f[3] : null);
				}
				if (a.m_Events.Count == 0) s_Playing.Remove(a);
			}
		}

		internal static void Reset() { s_Playing.Clear(); }

		/// <summary>
		/// The transition duration is ignored in this stub, which switches state at once, unlike
		/// Unity, which blends into the new state over that time.
		/// </summary>
		public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName, layer); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo s;
			return m_States.TryGetValue(layerIndex, out s) ? s : new AnimatorStateInfo();
		}

		public void SetBool(string name, bool value) { m_Params[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { m_Params[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { object v; return m_Params.TryGetValue(id, out v) && v is bool && (bool)v; }
		public void SetFloat(string name, float value) { m_Params[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { m_Params[id] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { object v; return m_Params.TryGetValue(id, out v) && v is float ? (float)v : 0f; }
		public void SetInteger(string name, int value) { m_Params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { m_Params[id] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { object v; return m_Params.TryGetValue(id, out v) && v is int ? (int)v : 0; }
		/// <summary>
		/// The trigger stays set until ResetTrigger or Rebind in this stub, unlike Unity, where a
		/// transition that uses a trigger consumes it.
		/// </summary>
		public void SetTrigger(string name) { m_Params[StringToHash(name)] = true; }
		public void ResetTrigger(string name) { m_Params.Remove(StringToHash(name)); }

		public void Rebind() { m_States.Clear(); m_Params.Clear(); m_Events?.Clear(); }
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public sealed class Animation : Behaviour
	{
		string m_Playing;

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public bool isPlaying { get { return m_Playing != null; } }

		/// <summary>
		/// With no clip this stub records an empty name and returns true, unlike Unity, which
		/// returns false when there is nothing to play; isPlaying also stays true until Stop,
		/// whereas in Unity it ends with the clip.
		/// </summary>
		public bool Play() { m_Playing = clip != null ? clip.name : ""; return true; }
		public bool Play(string animation) { m_Playing = animation; return true; }
		public void Stop() { m_Playing = null; }
		public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
		public bool IsPlaying(string name) { return m_Playing == name; }
	}

	public enum ParticleSystemCurveMode
	{
		Constant,
		Curve,
		TwoCurves,
		TwoConstants
	}

	public enum ParticleSystemStopBehavior
	{
		StopEmittingAndClear,
		StopEmitting
	}

	public sealed class ParticleSystem : Component
	{
		bool m_Playing;
		bool m_Paused;
		internal bool m_EmissionEnabled = true;
		internal MinMaxCurve m_RateOverTime = 10f;
		internal float m_Duration = 5f;
		internal bool m_Loop = true;
		internal float m_ShapeLength = 5f;
		internal float m_ShapeRadius = 1f;
		internal float m_ShapeAngle = 25f;
		internal bool m_ShapeEnabled = true;

		public struct MinMaxCurve
		{
			public ParticleSystemCurveMode mode { get; set; }
			public float constant { get; set; }
			public float constantMin { get; set; }
			public float constantMax { get; set; }

			public MinMaxCurve(float constant) : this() { this.constant = constant; mode = ParticleSystemCurveMode.Constant; }
			public MinMaxCurve(float min, float max) : this() { constantMin = min; constantMax = max; mode = ParticleSystemCurveMode.TwoConstants; }

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		public struct EmissionModule
		{
			internal ParticleSystem m_System;

			public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
			public MinMaxCurve rateOverTime { get { return m_System.m_RateOverTime; } set { m_System.m_RateOverTime = value; } }
			/// <summary>
			/// Setting the multiplier replaces the whole curve with a constant in this stub, unlike
			/// Unity, which scales the existing curve.
			/// </summary>
			public float rateOverTimeMultiplier { get { return m_System.m_RateOverTime.constant; } set { m_System.m_RateOverTime = value; } }
		}

		public struct MainModule
		{
			internal ParticleSystem m_System;

			public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
			public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
		}

		public struct ShapeModule
		{
			internal ParticleSystem m_System;

			public bool enabled { get { return m_System.m_ShapeEnabled; } set { m_System.m_ShapeEnabled = value; } }
			public float length { get { return m_System.m_ShapeLength; } set { m_System.m_ShapeLength = value; } }
			public float radius { get { return m_System.m_ShapeRadius; } set { m_System.m_ShapeRadius = value; } }
			public float angle { get { return m_System.m_ShapeAngle; } set { m_System.m_ShapeAngle = value; } }
		}

		public EmissionModule emission { get { return new EmissionModule { m_System = this }; } }
		public MainModule main { get { return new MainModule { m_System = this }; } }
		public ShapeModule shape { get { return new ShapeModule { m_System = this }; } }

		public float emissionRate { get { return m_RateOverTime.constant; } set { m_RateOverTime = value; } }
		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !m_Playing; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { m_Playing = true; m_Paused = false; if (withChildren) ForChildren(p => p.Play(false)); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { m_Playing = false; m_Paused = false; if (withChildren) ForChildren(p => p.Stop(false)); }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { Stop(withChildren); }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { if (m_Playing) m_Paused = true; if (withChildren) ForChildren(p => p.Pause(false)); }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		/// <summary>
		/// No particles are emitted in this stub, unlike Unity, which emits count particles at
		/// once.
		/// </summary>
		public void Emit(int count) { }
		public bool IsAlive() { return IsAlive(true); }
		/// <summary>
		/// Only the playing flags count in this stub, unlike Unity, where a stopped system also
		/// stays alive while its particles live.
		/// </summary>
		public bool IsAlive(bool withChildren)
		{
			if (m_Playing) return true;
			if (!withChildren) return false;
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
				if (p != this && p.m_Playing) return true;
			return false;
		}

		void ForChildren(Action<ParticleSystem> act)
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
				if (p != this) act(p);
		}
	}
}
