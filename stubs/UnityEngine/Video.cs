// Stand-in for UnityEngine.Video (the engine is not here; no video is decoded): VideoPlayer keeps what is set on it.
namespace UnityEngine.Video
{
	public sealed class VideoClip : Object
	{
		public double length { get; set; }
	}

	public sealed class VideoPlayer : Behaviour
	{
		bool m_Playing;
		bool m_Paused;

		public VideoClip clip { get; set; }
		public string url { get; set; }
		public bool isLooping { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }
		public double time { get; set; }

		public void Play() { m_Playing = true; m_Paused = false; }
		public void Pause() { if (m_Playing) m_Paused = true; }
		public void Stop() { m_Playing = false; m_Paused = false; time = 0; }
	}
}
