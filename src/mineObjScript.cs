/*
 * Networked mine that is pushed forward when spawned. When a Player-tagged collider touches it on
 * the owning client, it is destroyed on every client, and the owner spawns exploEffect where it
 * was.
 */
using UnityEngine;
using Photon.Pun;

public class mineObjScript : MonoBehaviourPun
{
    public GameObject owner;
    public GameObject exploEffect;
    public float speed;
    public float explosionSize;
    public int damage;
    public Rigidbody rb;

    public void Start()
    {
        rb.AddForce(transform.forward * speed * Time.deltaTime, ForceMode.Impulse);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player" && photonView.IsMine)
        {
            // A Player-tagged contact on the owner's client makes every client run explode.
            photonView.RPC("explode", RpcTarget.All);
        }
    }

    [PunRPC]
    public void explode()
    {
        // Only the owner spawns the effect, so it is instantiated once rather than once per
        // client.
        if (photonView.IsMine)
        {
            PhotonNetwork.Instantiate(exploEffect.name, transform.position, Quaternion.identity, 0);
        }

        Destroy(gameObject);
    }
}
