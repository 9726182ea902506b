/*
 * Base for pickups: Collect destroys the host object, and the interaction hooks do nothing unless
 * overridden.
 */
using UnityEngine;

public class Collectable : Interactable
{
    public virtual void Collect()
    {
        Destroy(gameObject);
    }

    public override void OnInteract() { }

    public override void OnFocus() { }

    public override void OnLosefocus() { }
}
