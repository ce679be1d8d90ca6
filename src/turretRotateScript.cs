/*
 * On the owning client, copies targ's rotation onto this object every frame.
 */
using UnityEngine;
using Photon.Pun;

public class turretRotateScript : MonoBehaviourPun
{
    public Transform targ;
    public void Update()
    {

        if (photonView.IsMine)
        {
            transform.rotation = targ.rotation;
        }
        
    }
}
