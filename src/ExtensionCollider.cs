using UnityEngine;

/// <summary>
/// Turns the colliders on a component's object on or off.
/// </summary>
public static class ExtensionCollider
{
    public static void SetCollider(this Component comp, bool enable)
    {
        foreach (Collider2D collider in comp.GetComponents<Collider2D>())
        {
            collider.enabled = enable;
        }
        foreach (Collider collider in comp.GetComponents<Collider>())
        {
            collider.enabled = enable;
        }
    }
}
