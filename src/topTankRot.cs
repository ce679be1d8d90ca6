/*
 * Holds a target Transform; its Update does nothing.
 */
using Photon.Pun;
using UnityEngine;

public class topTankRot : MonoBehaviourPun
{
    public Transform targ;
    public void Update()
    {
    
    }
}
