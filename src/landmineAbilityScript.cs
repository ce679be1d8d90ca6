/*
 * Ability asset that network-spawns the landmine prefab, by name, at the activator's gunPoint and
 * stores the activator as the mine's owner.
 */
using UnityEngine;

[CreateAssetMenu]
public class landmineAbilityScript : Ability
{
    public GameObject landmine;
    public override void Activate(GameObject parent)
    {
        GameObject g = Photon.Pun.PhotonNetwork.Instantiate(landmine.name, parent.GetComponent<Tonkmovement>().gunPoint.position, parent.GetComponent<Tonkmovement>().gunPoint.rotation, 0);
        g.GetComponent<mineObjScript>().owner = parent;
    }
}
