/*
 * On copies owned by another client, swaps the renderer's second material for redMat. The local
 * player's own object keeps its materials.
 */
using UnityEngine;
using Photon.Pun;

public class materialSwap : MonoBehaviourPun
{
    public MeshRenderer mr;
    public Material redMat;

    public void Start()
    {

        if (photonView.IsMine)
        {
            return;
        }


        Material[] mats = mr.materials;
        mats[1] = redMat;
        mr.materials = mats;

    }
}
