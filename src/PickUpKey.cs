/*
 * A key pickup: interacting marks it collected, runs Collect, unlocks the linked door and clears
 * the prompt.
 */
using UnityEngine;

public class PickUpKey : Collectable
{
    [Header("Door Script")]
    [SerializeField] private Kapi doorScript;
    public bool isCollected;

    public void UnLock()
    {
        doorScript.isLocked = false;
    }

    public override void OnInteract()
    {
        // UI polls isCollected to start its key dialogue.
        isCollected = true;
        Collect();
        UnLock();
        TxtMesaj.text = "";
    }

    public override void OnFocus()
    {
        ToggleHighLight(true);
        TxtMesaj.text = Controller.instance.interactionKey.ToString() + " tuşuna basarak anahtarı alabilirsiniz.";
    }

    public override void OnLosefocus()
    {
        ToggleHighLight(false);
    }
}
