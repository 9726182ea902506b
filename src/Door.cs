/*
 * An interactable whose focus, unfocus and interact hooks all do nothing.
 */
using UnityEngine;

public class Door : Interactable
{
    public override void OnInteract()
    {
       
    }

    public override void OnLosefocus()
    {
      
    }

    public override void OnFocus()
    {
       
    }
}
