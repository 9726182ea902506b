/*
 * A note panel: Awake stores the newest instance in Instance, SetText fills the text and shows the
 * paper, and CloseNote hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoteUIControl : MonoBehaviour
{

    [SerializeField] private GameObject PaperObject;
    [SerializeField] private Text NoteText;
    public static NoteUIControl Instance;

    void Awake()
    {
        Instance = this;
    }

    public void SetText(string NoteStr)
    {
        NoteText.text = NoteStr;
        PaperObject.SetActive(true);
    }

    public void CloseNote()
    {
        PaperObject.SetActive(false);
    }
}
