/*
 * Creates a chat client in Start from the Photon server settings, then on request lists one public
 * channel as sender and message lines, pairing each sender with the message at the same index.
 * ShowChannel reads chatClient, which stays null until Start has run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

namespace Photon.Chat.Demo
{
    public class ChatGui : MonoBehaviour
    {
        public Text CurrentChannelText;
        public string selectedChannelName;
        public ChatClient chatClient;

        public void Start()
        {
            chatClient = new ChatClient();
            chatClient.ConnectUsingSettings(PhotonNetwork.PhotonServerSettings.AppSettings.GetChatSettings());
        }

        public void ShowChannel(string channelName)
        {
            // An unknown or empty name leaves the text as it was.
            if (string.IsNullOrEmpty(channelName) || !chatClient.TryGetChannel(channelName, out ChatChannel channel))
            {
                return;
            }
            selectedChannelName = channelName;
            // Example: senders ann, bob with messages hi, gg give "ann: hi\nbob: gg".
            CurrentChannelText.text = string.Join("\n", channel.Senders.Select((sender, i) => sender + ": " + channel.Messages[i]));
        }
    }
}
