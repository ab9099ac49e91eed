// Stand-in for the engine's audio (the engine is not here; no sound is played): AudioSource, AudioClip,
// AudioListener, UnityEngine.Audio's AudioMixer and AudioMixerGroup. They keep what is set on them; a
// source "plays" for its clip's length in unscaled time (or until stopped when looping).
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public enum AudioType
	{
		UNKNOWN = 0,
		ACC = 1,
		AIFF = 2,
		IT = 10,
		MOD = 12,
		MPEG = 13,
		OGGVORBIS = 14,
		S3M = 17,
		WAV = 20,
		XM = 21,
		XMA = 22,
		VAG = 23,
		AUDIOQUEUE = 24
	}

	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; } = 44100;
		public int channels { get; private set; } = 1;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		/// <summary>
		/// This is always true here, and LoadAudioData and UnloadAudioData only return true; no
		/// sample data is held.
		/// </summary>
		public bool preloadAudioData { get { return true; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.samples = lengthSamples;
			c.channels = channels;
			c.frequency = frequency;
			return c;
		}

		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public sealed class AudioSource : Behaviour
	{
		bool m_Playing;
		bool m_Paused;
		float m_StartedAt;
		float m_PausedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public float dopplerLevel { get; set; } = 1f;
		public float panStereo { get; set; }
		public int priority { get; set; } = 128;
		public bool ignoreListenerPause { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public bool bypassEffects { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		float Elapsed { get { return ((m_Paused ? m_PausedAt : Time.unscaledTime) - m_StartedAt) * Math.Abs(pitch); } }

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Paused) return false;
				if (loop) return true;
				if (clip == null || Elapsed >= clip.length) { m_Playing = false; return false; }
				return true;
			}
		}

		public float time
		{
			get { if (!m_Playing || clip == null || clip.length <= 0f) return 0f; float e = Elapsed; return loop ? e % clip.length : Math.Min(e, clip.length); }
			set { m_StartedAt = Time.unscaledTime - value / Math.Max(Math.Abs(pitch), 1E-06f); }
		}

		public void Play() { m_Playing = clip != null; m_Paused = false; m_StartedAt = Time.unscaledTime; }
		/// <summary>
		/// The delay is ignored here; Unity waits that many samples at 44.1 kHz before starting.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); m_StartedAt += delay; }
		public void Stop() { m_Playing = false; m_Paused = false; }
		public void Pause() { if (m_Playing && !m_Paused) { m_Paused = true; m_PausedAt = Time.unscaledTime; } }
		public void UnPause() { if (m_Paused) { m_Paused = false; m_StartedAt += Time.unscaledTime - m_PausedAt; } }
		/// <summary>
		/// Both overloads do nothing here; Unity plays the clip on this source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		/// <summary>
		/// Both overloads do nothing here; Unity creates a temporary GameObject with an AudioSource
		/// at the position and plays the clip there.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		public bool SetFloat(string name, float value) { m_Values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return m_Values.TryGetValue(name, out value); }
		public bool ClearFloat(string name) { return m_Values.Remove(name); }

		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			List<AudioMixerGroup> l = new List<AudioMixerGroup>();
			foreach (AudioMixerGroup g in groups) if (g.name.Contains(subPath ?? "")) l.Add(g);
			return l.ToArray();
		}

		public List<AudioMixerGroup> groups { get; } = new List<AudioMixerGroup>();
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; set; }
	}
}
