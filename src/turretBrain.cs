/*
 * Networked turret whose lifetime comes from its Ability asset. It is destroyed on all clients
 * when that time runs out or its HP reaches zero. On the owning client it raycasts for a visible
 * Player other than its owner, keeps aiming while line of sight holds, and fires through an RPC
 * whenever its countdown ends.
 */
using UnityEngine;
using Photon.Pun;

public class turretBrain : MonoBehaviourPun
{
   
    /// <summary>
    /// fireRate is the delay between shots. _fireRate is the live countdown, which each Shoot
    /// resets to fireRate.
    /// </summary>
    public float fireRate;
    public float _fireRate;
    public float activeTime;
    public Ability turretScripObj;
    public int damage;
    public int HP;
    /// <summary>
    /// Set by turretScript when the turret is spawned; the targeting rays skip this object.
    /// </summary>
    public GameObject owner;
    public GameObject targ;
    public GameObject turretPivot;
    public GameObject muzzleFlash;
    public Transform gunPoint;
    public Transform visibilityPoint;

    public void Start()
    {
       
            // Lifetime is read from the Ability asset in turretScripObj and counts down in Update.
            activeTime = turretScripObj.activeTime;

    }

    [PunRPC]
    public void DestroyTurret()
    {
        Destroy(gameObject);
    }

    public void Update()
    {
        if (HP <= 0)
        {
            activeTime = 0;
            photonView.RPC("DestroyTurret", RpcTarget.All);
        }
        // The lifetime countdown runs on every client, outside the ownership check below.
        activeTime -= Time.deltaTime;
        if (activeTime < 0)
        {

            photonView.RPC("DestroyTurret", RpcTarget.All);

        }

        if (photonView.IsMine)
        {

            // With no target, every Player-tagged object except the owner is checked by a ray from
            // visibilityPoint; the first hit on a non-owner Player root becomes the target.
            if (targ == null)
            {
                // The loop ends as soon as targ is set, so Player objects earlier in the search
                // order win.
                for (int i = 0; targ == null && i < GameObject.FindGameObjectsWithTag("Player").Length; i++)
                {
                    Debug.Log("Checking");
                    if (GameObject.FindGameObjectsWithTag("Player")[i] == owner)
                    {

                        Debug.Log("breaKING");
                    }

                    if (GameObject.FindGameObjectsWithTag("Player")[i] != owner)
                    {
                        Debug.Log("Raycasting");
                        visibilityPoint.LookAt(GameObject.FindGameObjectsWithTag("Player")[i].transform);
                        RaycastHit hit;
                        if (Physics.Raycast(visibilityPoint.position, visibilityPoint.forward, out hit))
                        {
                            Debug.Log(hit.transform.name);
                            if (hit.transform.root.tag == "Player" && hit.transform.root.gameObject != owner)
                            {
                                targ = hit.transform.root.gameObject;

                            }
                            else
                            {
                                targ = null;
                                turretPivot.transform.LookAt(transform.position + transform.forward);
                            }

                        }
                    }
                }

            }





            if (targ != null)
            {
                // Line of sight is checked again each frame; a hit on the owner or a non-Player root
                // drops the target and resets the pivot.
                turretPivot.transform.LookAt(targ.transform);

                RaycastHit hit;
                if (Physics.Raycast(visibilityPoint.position, visibilityPoint.forward, out hit))
                {
                    if (hit.transform.root.tag != "Player" || hit.transform.root.gameObject == owner)
                    {
                        targ = null;
                        turretPivot.transform.rotation = Quaternion.identity;
                    }
                }
            }





            // Example: with fireRate 0.5 and a held target, the countdown reaches zero about half
            // a second after each Shoot resets it.
            if (targ != null)
            {
                _fireRate -= Time.deltaTime;
            }
            if (_fireRate <= 0)
            {


                PhotonNetwork.Instantiate(muzzleFlash.name, gunPoint.position, gunPoint.rotation, 0);

                // The owner spawns a single networked muzzle flash. The Shoot RPC then resets the
                // countdown and casts the hit ray on every client.
                photonView.RPC("Shoot", RpcTarget.All);



            }
        }
    }

    [PunRPC]
    public void Shoot()
    {
        Debug.Log("shoot");
        _fireRate = fireRate;
        RaycastHit hit;
        // Each client raycasts from its own copy of gunPoint, so each works out the hit and damage
        // locally.
        if (Physics.Raycast(gunPoint.position, gunPoint.forward, out hit))
        {
            Debug.Log(hit.transform.name);
            if (hit.transform.root.tag == "Player")
            {
                // A hit on a Player root also becomes the target.
                targ = hit.transform.root.gameObject;

                if (hit.transform.root.GetComponent<Tonkmovement>() != null)
                {
                    hit.transform.root.GetComponent<Tonkmovement>().HP -= damage;
                }


            }
        }
    }
    
}
