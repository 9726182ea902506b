/*
 * A pickup battery: focusing shows the interaction-key prompt, and interacting destroys the object
 * and adds a battery through the HandController taken from HandObject.
 */
using UnityEngine;

public class Battery : Collectable
{
    [SerializeField]
    private HandController HandController;
    [SerializeField]
    private GameObject HandObject;
    [SerializeField]
    private Controller controller;

    private void Start()
    {
        // Overrides the inspector value with HandObject's component.
        HandController = HandObject.GetComponent<HandController>();
    }

    public override void OnInteract()
    {
        Collect();
        HandController.AddBattery();
    }

    public override void OnFocus()
    {
        this.TxtMesaj.text = controller.interactionKey.ToString() + " tuşuna basarak pili alabilirsiniz.";
        this.TxtMesaj.enabled = true;
    }

    public override void OnLosefocus()
    {
        ToggleHighLight(false);
    }
}
