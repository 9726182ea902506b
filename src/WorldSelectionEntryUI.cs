/*
 * Holds one world's display text, preview image and addresses. A click passes the catalogue
 * address, the start scene address and the shown name to the owning selection UI, and does nothing
 * if no owner is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WorldSelectionEntryUI : MonoBehaviour {

    public WorldSelectionUI m_worldSelectionUI;
    public Text m_worldNameText;
    public Text m_worldDescriptionText;
    public RawImage m_previewImage;

    public string m_catalogueURL;
    public string m_startSceneAddress;

    public void OnButtonClicked()
    {
        if(m_worldSelectionUI != null)
            m_worldSelectionUI.LoadWorld(m_catalogueURL, m_startSceneAddress, m_worldNameText.text);
    }
}
