/*
 * Base for things the player can look at: it hides TxtMesaj at start and ToggleHighLight shows or
 * hides it, while subclasses define OnFocus and OnLosefocus.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class Targetable : MonoBehaviour
{
   public Text TxtMesaj;
   private void Start()
   {
      TxtMesaj.enabled = false;
   }

   public void ToggleHighLight(bool Status) => TxtMesaj.enabled = Status;
   public virtual void awake()
   {
      gameObject.layer = 6;
   }
   public abstract void OnFocus();
   public abstract void OnLosefocus();
    
}
