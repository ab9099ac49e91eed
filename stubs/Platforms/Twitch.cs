// Stand-in for the TwitchChatter plug-in: TwitchChatter.TwitchChatClient and TwitchChatter.TwitchChatMessage
// (Twitch is not reached from here; this is not the real service). The client keeps its settings
// and listeners, but it opens no connection: joining a channel joins nothing, messages are not
// sent and no chat message ever arrives.
using System.Collections.Generic;
using UnityEngine;

namespace TwitchChatter
{
	public class TwitchChatMessage
	{
		public string userName;
		public string chatMessagePlainText;
	}

	public delegate void ChatMessageNotificationDelegate(ref TwitchChatMessage message);

	public class TwitchChatClient : MonoBehaviour
	{
		/// <summary>The client in the scene, set when it wakes; null when the scene has none.</summary>
		public static TwitchChatClient singleton;

		public string userName;

		public string oAuthPassword;

		private readonly List<TwitchChatter.ChatMessageNotificationDelegate> chatListeners = new List<TwitchChatter.ChatMessageNotificationDelegate>();

		private readonly List<string> joinedChannels = new List<string>();

		private void Awake()
		{
			singleton = this;
		}

		public void AddChatListener(TwitchChatter.ChatMessageNotificationDelegate listener)
		{
			if (!chatListeners.Contains(listener))
			{
				chatListeners.Add(listener);
			}
		}

		/// <summary>Records the channel; with no connection to Twitch, nothing arrives from it.</summary>
		public void JoinChannel(string channelName)
		{
			Debug.Log("TwitchChatClient: Twitch is not reached from here, channel not joined: " + channelName);
			if (!joinedChannels.Contains(channelName))
			{
				joinedChannels.Add(channelName);
			}
		}

		/// <summary>With no connection to Twitch, the message is not sent.</summary>
		public void SendMessage(string channelName, string message)
		{
			Debug.Log("TwitchChatClient: Twitch is not reached from here, not sent to " + channelName + ": " + message);
		}
	}
}
