/*
 * Trigger that passes jumpStrength to UseJumpPad when a Player-tagged object with a Tonkmovement
 * enters it.
 */
using UnityEngine;

public class jumppadScript : MonoBehaviour
{
    public float jumpStrength;
    public void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            other.transform.TryGetComponent<Tonkmovement>(out Tonkmovement tank);
            if (tank == null)
            {
                return;
            }
            tank.UseJumpPad(jumpStrength);
        }
    }
}
