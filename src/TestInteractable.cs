/// <summary>
/// Interactable that only prints its focus, interact and lose-focus events, with the object's name,
/// to the console.
/// </summary>
public class TestInteractable : Interactable
{
    public override void OnFocus()
    {
        print("LOOKING AT "+ gameObject.name);
    }

    public override void OnInteract()
    {
        print("INTERACT WITH "+ gameObject.name);
    }

    public override void OnLosefocus()
    {
        print("STOPPED LOOKING AT "+ gameObject.name);
    }
}
