/*
 * A readable note: interacting copies noteText into the shared panel and shows it, and the
 * interaction key closes the panel while it is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoteItem : Interactable
{
    [SerializeField] private Controller Controller;
    [SerializeField] private Text NoteText;
    [TextArea , SerializeField] private string noteText;
    public GameObject NoteUI;
    [SerializeField] private bool NoteActive = false;


    private void Update()
    {
        // Uses the serialized Controller reference, unlike OnFocus, which reads
        // Controller.instance.
        if (NoteActive && Input.GetKeyDown(Controller.interactionKey))
        {
            CloseNote();
        }
    }

    public void CloseNote()
    {
        NoteUI.SetActive(false);
        NoteActive = false;
    }

    public override void OnInteract()
    {
        // Clears the focus prompt so it does not show over the open note.
        TxtMesaj.text = "";
        NoteText.text = noteText;
        NoteUI.SetActive(true);
        NoteActive = true;
    }

    public override void OnFocus()
    {
        ToggleHighLight(true);
        TxtMesaj.text = "Notu okumak için " + global::Controller.instance.interactionKey.ToString() + " tuşuna bas.";
    }

    public override void OnLosefocus()
    {
        ToggleHighLight(false);
    }
    
    
}
