/*
 * When spawned, takes 30 HP from each Tonkmovement and each turretBrain whose collider lies within
 * explosionSize of this object.
 */
using UnityEngine;

public class explosionScript : MonoBehaviour
{

    public void Start()
    {
        // Damage is applied once, in Start, and only to components on the collider's own
        // GameObject, not on its parents.
        Collider[] hits = Physics.OverlapSphere(transform.position, explosionSize);
        foreach (Collider hit in hits)
        {

            Tonkmovement player = hit.GetComponent<Tonkmovement>();
            if (player != null)
            {
                player.HP -= 30;
            }

            turretBrain turr = hit.GetComponent<turretBrain>();
            if (turr != null)
            {
                turr.HP -= 30;
            }

        }

    }
    public LayerMask playerLayer;
    public float explosionSize;
    public float force;
}
