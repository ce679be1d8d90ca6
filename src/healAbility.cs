/*
 * Ability asset that adds 50 HP to the activating object's Tonkmovement.
 */
using UnityEngine;

[CreateAssetMenu]
public class healAbility : Ability
{
    public override void Activate(GameObject parent)
    {
        parent.GetComponent<Tonkmovement>().HP += 50;
        Debug.Log("Heal");
    }
}
