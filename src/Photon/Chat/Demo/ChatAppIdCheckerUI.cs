/*
 * Shows a red warning in a Text while the Chat AppId in PhotonServerSettings is empty, and clears
 * the text once it is set. ExecuteInEditMode lets Update run in the editor, so the warning also
 * appears outside play mode.
 */
using UnityEngine;
using UnityEngine.UI;

using Photon.Pun;

namespace Photon.Chat.Demo
{
    [ExecuteInEditMode]
    #pragma warning disable 618
    public class ChatAppIdCheckerUI : MonoBehaviour
    {
        public Text Description;

        public void Update()
        {
            if (string.IsNullOrEmpty(PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat))
            {
                // With no Description assigned, both branches do nothing.
                if (this.Description != null)
                {
                    this.Description.text = "<Color=Red>WARNING:</Color>\nPlease setup a Chat AppId in the PhotonServerSettings file.";
                }
            }
            else
            {
                if (this.Description != null)
                {
                    this.Description.text = string.Empty;
                }
            }
        }
    }
    #pragma warning restore 618
}
