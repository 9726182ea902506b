/// <summary>
/// Targetable that also responds to an interact action.
/// </summary>
public abstract class Interactable : Targetable
{
    public abstract void OnInteract();
}
