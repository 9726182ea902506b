using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * \brief Custom class data type to be stored as list items inside the scriptable object.
 */
[System.Serializable]
public class WorldConnectionCredentials
{
	//The server address of the catalogue file is stored in this scriptable object.
	public Texture2D m_previewImageTexture;
	/// <summary>
	/// Each entry added in the Inspector starts with these field values.
	/// </summary>
	public String m_displayname = "New World";
	public String m_description = "World Description";
	public String m_catalogueURL = "http://example.com/SomeFolder/MyCatalogueFile.json";
	/// <summary>
	/// The start scene is referenced by asset path. The entry UI passes it, with the catalogue URL,
	/// to WorldSelectionUI.LoadWorld.
	/// </summary>
	public String m_startSceneAddress = "Assets/SceneFolder/MyStartScene.unity";
}

//Must be like this for the Asset creation UI menu. Otherwise can't create via right click --> Asset
[System.Serializable]
[CreateAssetMenu(menuName = "Procedural Worlds/World Selection Configuration")]
public class WorldSelectionConfiguration : ScriptableObject
{
	//List of worlds which is accessible from within the world selection UI.
	public List<WorldConnectionCredentials> m_worldConnectionCredentials = new List<WorldConnectionCredentials>();
}
