/*
 * Ability asset that network-spawns the turret prefab at the activator's turretSpawn, and sets the
 * activator as the owner that the turret will not target.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

[CreateAssetMenu]
public class turretScript : Ability
{
    public GameObject turret;
    public override void Activate(GameObject parent)
    {
        GameObject g = PhotonNetwork.Instantiate(turret.name, parent.GetComponent<Tonkmovement>().turretSpawn.position, parent.GetComponent<Tonkmovement>().turretSpawn.rotation, 0);
        g.GetComponent<turretBrain>().owner = parent;
    }
}
