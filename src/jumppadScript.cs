using UnityEngine;

public class jumppadScript : MonoBehaviour
{
    public float jumpStrength;
    public void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            // Only Player-tagged colliders with a Tonkmovement on the same object are launched;
            // others are ignored.
            other.transform.TryGetComponent<Tonkmovement>(out Tonkmovement other1);
            if (other1 == null)
            {
                return;
            }
            other1.UseJumpPad(jumpStrength);
        }
    }
}
