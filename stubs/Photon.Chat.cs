// Stand-in for Photon Chat's client: no server; the host fills its channels.
using System.Collections.Generic;

namespace Photon.Chat
{
    public class ChatAppSettings
    {
        public string AppIdChat, AppVersion, FixedRegion, Server;
        public int NetworkLogging, Protocol;
        public bool EnableProtocolFallback;
        public ushort Port;
    }

    public class ChatChannel
    {
        public readonly List<string> Senders = new();
        public readonly List<object> Messages = new();
    }

    public class ChatClient
    {
        public ChatAppSettings AppSettings;
        public readonly Dictionary<string, ChatChannel> PublicChannels = new();

        /// <summary>
        /// Stores the settings and returns true; unlike Photon Chat's client, it opens no
        /// connection.
        /// </summary>
        public bool ConnectUsingSettings(ChatAppSettings appSettings)
        {
            AppSettings = appSettings;
            return true;
        }

        public bool TryGetChannel(string channelName, out ChatChannel channel) => PublicChannels.TryGetValue(channelName, out channel);
    }
}
