// Stand-in for the engine's WWW, Ping and UnityEngine.Analytics (the engine is not here). No network:
// a web request fails at once and a ping ends at once with no time; a file:// request reads the file
// from disk. Analytics logs each event and its data, sends nothing and answers not initialised.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly byte[] m_Bytes;

		public WWW(string url)
		{
			this.url = url;
			m_Bytes = new byte[0];
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = Uri.UnescapeDataString(url.Substring("file://".Length));
				try { m_Bytes = File.ReadAllBytes(path); }
				catch (Exception e) { error = "Couldn't open file " + path + ": " + e.Message; }
			}
			else error = "Cannot connect to destination host (no network)";
		}

		/// <summary>
		/// postData and headers are ignored in this stub, so each request is made as a plain GET of
		/// the url, unlike Unity, where postData turns it into a POST that sends those bytes and
		/// headers.
		/// </summary>
		public WWW(string url, byte[] postData) : this(url) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url) { }

		public string url { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// isDone is true and progress is 1 from construction in this stub, so a coroutine never
		/// waits, unlike Unity, where they report the download as it runs.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return error != null ? "" : Encoding.UTF8.GetString(StripBom(m_Bytes)); } }
		public override bool keepWaiting { get { return false; } }

		static byte[] StripBom(byte[] b)
		{
			if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF)
			{
				byte[] r = new byte[b.Length - 3];
				Array.Copy(b, 3, r, 0, r.Length);
				return r;
			}
			return b;
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }

		public AudioClip GetAudioClip() { return GetAudioClip(true, false, AudioType.UNKNOWN); }
		public AudioClip GetAudioClip(bool threeD) { return GetAudioClip(threeD, false, AudioType.UNKNOWN); }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD, stream, AudioType.UNKNOWN); }

		// A clip named after the file, as long as its WAV header says (no samples are kept).
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			int channels = 1, rate = 44100, bits = 16, dataBytes = 0;
			byte[] b = m_Bytes;
			if (b.Length >= 12 && Encoding.ASCII.GetString(b, 0, 4) == "RIFF" && Encoding.ASCII.GetString(b, 8, 4) == "WAVE")
			{
				int pos = 12;
				while (pos + 8 <= b.Length)
				{
					string id = Encoding.ASCII.GetString(b, pos, 4);
					int size = BitConverter.ToInt32(b, pos + 4);
					if (id == "fmt " && pos + 24 <= b.Length)
					{
						channels = Math.Max(1, (int)BitConverter.ToInt16(b, pos + 10));
						rate = Math.Max(1, BitConverter.ToInt32(b, pos + 12));
						bits = Math.Max(8, (int)BitConverter.ToInt16(b, pos + 22));
					}
					else if (id == "data") { dataBytes = Math.Min(size, b.Length - pos - 8); break; }
					if (size < 0) break;
					pos += 8 + size + (size & 1);
				}
			}
			string name = Path.GetFileNameWithoutExtension(url ?? "");
			return AudioClip.Create(name, dataBytes / (channels * (bits / 8)), channels, rate, stream);
		}

		public void Dispose() { }
	}

	public sealed class Ping
	{
		public Ping(string address) { ip = address; }

		public string ip { get; private set; }
		public bool isDone { get { return true; } }
		public int time { get { return -1; } }

		public void DestroyPing() { }
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok,
		NotInitialized,
		AnalyticsDisabled,
		TooManyItems,
		SizeLimitReached,
		TooManyRequests,
		InvalidData,
		UnsupportedPlatform
	}

	public static class Analytics
	{
		public static bool enabled { get; set; }

		// The analytics service is not reached from here: the event is not sent.
		public static AnalyticsResult CustomEvent(string customEventName) { return CustomEvent(customEventName, null); }
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("Analytics: the service is not reached from here, not sent: " + customEventName);
			if (eventData != null)
				Debug.Log("Analytics: " + customEventName + " data: " + string.Join(", ", System.Linq.Enumerable.Select(eventData, p => p.Key + "=" + p.Value)));
			return AnalyticsResult.NotInitialized;
		}
	}
}
