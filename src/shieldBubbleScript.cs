/*
 * Ability asset that network-spawns the shield prefab, by name, at the activator's gunPoint
 * position and rotation.
 */
using UnityEngine;

[CreateAssetMenu]
public class shieldBubbleScript : Ability
{
    public GameObject shield;
    public override void Activate(GameObject parent)
    {
        Photon.Pun.PhotonNetwork.Instantiate(shield.name, parent.GetComponent<Tonkmovement>().gunPoint.position, parent.GetComponent<Tonkmovement>().gunPoint.rotation, 0);
    }
}
