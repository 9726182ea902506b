using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

/// <summary>
/// Lists the worlds of a WorldSelectionConfiguration, one WorldSelectionEntryUI each, and loads the
/// world whose entry is clicked: its content catalogue first, then its start scene by address.
/// </summary>
public class WorldSelectionUI : MonoBehaviour
{
    [SerializeField] private WorldSelectionConfiguration m_worldSelectionConfiguration;
    [SerializeField] private Transform m_entryParent;
    [SerializeField] private Text m_loadingText;

    private void Start()
    {
        foreach (WorldConnectionCredentials world in m_worldSelectionConfiguration.m_worldConnectionCredentials)
        {
            GameObject entryObject = new GameObject(world.m_displayname);
            entryObject.transform.parent = m_entryParent;

            WorldSelectionEntryUI entry = entryObject.AddComponent<WorldSelectionEntryUI>();
            entry.m_worldSelectionUI = this;
            entry.m_worldNameText = CreateText("Name", entryObject.transform, world.m_displayname);
            entry.m_worldDescriptionText = CreateText("Description", entryObject.transform, world.m_description);
            entry.m_previewImage = new GameObject("Preview").AddComponent<RawImage>();
            entry.m_previewImage.transform.parent = entryObject.transform;
            entry.m_previewImage.texture = world.m_previewImageTexture;
            entry.m_catalogueURL = world.m_catalogueURL;
            entry.m_startSceneAddress = world.m_startSceneAddress;
        }
    }

    private static Text CreateText(string name, Transform parent, string value)
    {
        Text text = new GameObject(name).AddComponent<Text>();
        text.transform.parent = parent;
        text.text = value;
        return text;
    }

    public void LoadWorld(string catalogueURL, string startSceneAddress, string worldName)
    {
        m_loadingText.text = worldName + " yükleniyor...";

        Addressables.LoadContentCatalogAsync(catalogueURL).Completed += catalogue =>
        {
            if (catalogue.Status == AsyncOperationStatus.Succeeded)
            {
                Addressables.LoadSceneAsync(startSceneAddress);
            }
        };
    }
}
