// Stand-in for Photon PUN: one client, no server; prefabs are built as the host registers them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Photon.Realtime;

namespace Photon.Pun
{
    public class PunRPC : Attribute { }

    public enum RpcTarget { All }

    public class PhotonView : Component
    {
        public bool IsMine = true;

        /// <summary>
        /// Invokes the first [PunRPC] method of that name on this object, on this client only; PUN
        /// sends the call over the network to the targets.
        /// </summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            MonoBehaviour b = gameObject.components.OfType<MonoBehaviour>().First(c => c.GetType().GetMethod(methodName)?.IsDefined(typeof(PunRPC), true) == true);
            b.GetType().GetMethod(methodName).Invoke(b, parameters);
        }
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class ServerSettings : ScriptableObject
    {
        public AppSettings AppSettings = new();
    }

    public static class PhotonNetwork
    {
        public static ServerSettings PhotonServerSettings = new();
        public static readonly Dictionary<string, Action<GameObject>> prefabs = new();
        public static int? levelToLoad;
        public static bool leftRoom;

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
        {
            Action<GameObject> build = prefabs[prefabName];
            GameObject g = new GameObject(prefabName);
            build(g);
            g.transform.position = position;
            g.transform.rotation = rotation;
            (g.GetComponent<PhotonView>() ?? g.AddComponent<PhotonView>()).IsMine = true;
            return g;
        }

        /// <summary>
        /// These only record the level and the flag; PUN loads the scene and leaves the room.
        /// </summary>
        public static void LoadLevel(int levelNumber) => levelToLoad = levelNumber;
        public static void LeaveRoom() => leftRoom = true;
    }
}

namespace Photon.Realtime
{
    public class AppSettings
    {
        public string AppIdChat, AppVersion, FixedRegion, Server;
        public int Port, NetworkLogging, Protocol;
        public bool EnableProtocolFallback;
        public bool IsBestRegion => string.IsNullOrEmpty(FixedRegion);
        public bool IsDefaultNameServer => string.IsNullOrEmpty(Server);
    }
}
