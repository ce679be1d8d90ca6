using UnityEngine;
using Photon.Pun;

// The player's tank, on its root object.
public class Tonkmovement : MonoBehaviourPun
{
    public int HP;
    public Transform gunPoint;
    public Transform turretSpawn;
    public Rigidbody rb;
    public Ability ability;
    public KeyCode abilityKey = KeyCode.E;

    public void Update()
    {
        // Only the owning client activates the ability.
        if (photonView.IsMine && Input.GetKeyDown(abilityKey))
        {
            ability.Activate(gameObject);
        }
    }

    public void UseJumpPad(float jumpStrength)
    {
        rb.AddForce(new Vector3(0, jumpStrength, 0), ForceMode.Impulse);
    }
}
