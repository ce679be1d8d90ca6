using UnityEngine;

// An ability asset; activeTime is a turret's lifetime.
public abstract class Ability : ScriptableObject
{
    public float activeTime;

    public abstract void Activate(GameObject parent);
}
