/*
 * A clickable UI entry that holds a channel name, shows it in its child Text, and asks the scene's
 * ChatGui to show that channel when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Photon.Chat;

namespace Photon.Chat.Demo
{
    public class ChannelSelector : MonoBehaviour, IPointerClickHandler
    {
        public string Channel;

        public void SetChannel(string channel)
        {
            Channel = channel;
            this.GetComponentInChildren<Text>().text = Channel;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            FindObjectOfType<ChatGui>().ShowChannel(this.Channel);
        }
    }
}
