/*
 * Builds a ChatAppSettings for the chat client from the shared realtime AppSettings, copying the
 * chat app id, version, protocol, fallback, logging and port.
 */
using Photon.Realtime;

namespace Photon.Chat.Demo
{
    public static class AppSettingsExtensions
    {
        public static ChatAppSettings GetChatSettings(this AppSettings appSettings)
        {
            // FixedRegion becomes null when best region is chosen, and Server becomes null for the
            // default name server. Port is cast down to ushort.
            return new ChatAppSettings
            {
                AppIdChat = appSettings.AppIdChat,
                AppVersion = appSettings.AppVersion,
                FixedRegion = appSettings.IsBestRegion ? null : appSettings.FixedRegion,
                NetworkLogging = appSettings.NetworkLogging,
                Protocol = appSettings.Protocol,
                EnableProtocolFallback = appSettings.EnableProtocolFallback,
                Server = appSettings.IsDefaultNameServer ? null : appSettings.Server,
                Port = (ushort)appSettings.Port,
            };
        }
    }
}
