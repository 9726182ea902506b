/*
 * Drives the main menu. Start shows only the main screen, frees the cursor, hooks the resolution
 * dropdown and applies the "Medium" quality level. Public methods, meant for UI controls, switch
 * between the main, settings and credits screens and show one settings tab at a time. They also
 * pass volume, quality, VSync, resolution and screen mode straight to the engine. Quality changes
 * set VSync and the VSync toggle as well, so SetQuality and SetVsync share one rule: level 0 means
 * no VSync.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour
{
    [Header("Menus")]
    [SerializeField] private GameObject SettingsScreen;
    [SerializeField] private GameObject CreditsScreen;
    [SerializeField] private GameObject MainMenuScreen;

    [Header("Settings Menu")]
    [SerializeField] private GameObject GamePlaySettings;
    [SerializeField] private GameObject CameraSettings;
    [SerializeField] private GameObject AudioSettings;
    [SerializeField] private GameObject VideoSettings;
    [SerializeField] private GameObject ControlSettings;

    [Header("Video Settings")]
    [SerializeField] private Dropdown TextureSize;
    [SerializeField] private Toggle ToggleVsync;
    [SerializeField] private Dropdown resolutionDropdown;
    [SerializeField] private Dropdown qualityDropdown;

    [Header("Audio Settings")]
    [SerializeField] private Text TxtVolumeAmuont;

    /// <summary>
    /// Screens start in the same state BackToMenu leaves them in.
    /// </summary>
    void Start()
    {
        SettingsScreen.SetActive(false);
        CreditsScreen.SetActive(false);
        MainMenuScreen.SetActive(true);

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

       // Any change of the resolution dropdown now calls OnResolutionDropdownChanged, which reads
       // the new caption rather than the index.
       resolutionDropdown.onValueChanged.AddListener(delegate { OnResolutionDropdownChanged (); });

        // Runs last, so the quality dropdown opens on "Medium" when a level has that name. If no
        // level has that name, the current level stays.
        SetDefaultQuality();
    }

    void Update()
    {
     
        
    }

    /// <summary>
    /// Loads by scene name, so a scene named "InGame" must be in the build's scene list.
    /// </summary>
    public void StartGame()
    {
        SceneManager.LoadScene("InGame");
    }
                    
    /// <summary>
    /// Settings open on the Video tab. The other four tabs are hidden so that only one shows.
    /// </summary>
    public void Settings()
    {
        MainMenuScreen.SetActive(false);
        SettingsScreen.SetActive(true);

        GamePlaySettings.SetActive(false);
        CameraSettings.SetActive(false);
        AudioSettings.SetActive(false);
        VideoSettings.SetActive(true);
        ControlSettings.SetActive(false);
    }

    /// <summary>
    /// Hides both settings and credits, so it serves as the back action from either screen.
    /// </summary>
    public void BackToMenu()
    {
        SettingsScreen.SetActive(false);
        CreditsScreen.SetActive(false);
        MainMenuScreen.SetActive(true);
    }

    public void Credits()
    {
        MainMenuScreen.SetActive(false);
        CreditsScreen.SetActive(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Each Select method shows its own tab and hides the other four. All five objects must be
    /// assigned, or SetActive fails on a missing one.
    /// </summary>
    public void SelectGamePlay()
    {
        GamePlaySettings.SetActive(true);
        CameraSettings.SetActive(false);
        AudioSettings.SetActive(false);
        VideoSettings.SetActive(false);
        ControlSettings.SetActive(false);
    }

    public void SelectCamera()
    {
        GamePlaySettings.SetActive(false);
        CameraSettings.SetActive(true);
        AudioSettings.SetActive(false);
        VideoSettings.SetActive(false);
        ControlSettings.SetActive(false);
    }

    public void SelectAudio()
    {
        GamePlaySettings.SetActive(false);
        CameraSettings.SetActive(false);
        AudioSettings.SetActive(true);
        VideoSettings.SetActive(false);
        ControlSettings.SetActive(false);
    }

    public void SelectVideo()
    {
        GamePlaySettings.SetActive(false);
        CameraSettings.SetActive(false);
        AudioSettings.SetActive(false);
        VideoSettings.SetActive(true);
        ControlSettings.SetActive(false);
    }

    public void SelectControl()
    {
        GamePlaySettings.SetActive(false);
        CameraSettings.SetActive(false);
        AudioSettings.SetActive(false);
        VideoSettings.SetActive(false);
        ControlSettings.SetActive(true);
    }

    /// <summary>
    /// Expects a value from 0 to 1, as from a slider. The label shows a truncated whole percent, so
    /// 0.456 shows 45.
    /// </summary>
    public void SetVolume(float volume)
    {
        AudioListener.volume = volume;
        TxtVolumeAmuont.text = ((int)(volume * 100)).ToString();
    }

    /// <summary>
    /// The index is a position in QualitySettings.names. Level 0 turns VSync off. Any higher level
    /// syncs once per vertical blank, and the toggle is set to match.
    /// </summary>
    public void SetQuality(int qualityIndex)
    {
        QualitySettings.SetQualityLevel(qualityIndex);

        // Set VSync based on quality
        QualitySettings.vSyncCount = qualityIndex > 0 ? 1 : 0;
        ToggleVsync.isOn = qualityIndex > 0; // Set the VSync toggle based on the quality
    }

    /// <summary>
    /// Matches the caption text, not the option index, to a level name, so the dropdown's order
    /// need not follow the project's levels. A caption with no matching name changes nothing.
    /// </summary>
    public void OnQualityDropdownChanged()
    {
        if (qualityDropdown != null && qualityDropdown.value != -1)
        {
            string selectedQuality = qualityDropdown.captionText.text;
            int qualityIndex = QualitySettings.names.ToList().IndexOf(selectedQuality);

            if (qualityIndex != -1)
            {
                SetQuality(qualityIndex);
            }
        }
    }

    private void SetDefaultQuality()
    {
        int mediumQualityIndex = QualitySettings.names.ToList().IndexOf("Medium");

        if (mediumQualityIndex != -1)
        {
            // The level index is used as the option index here, so the right option is selected
            // only when the options are listed in the project's level order.
            qualityDropdown.value = mediumQualityIndex;
            SetQuality(mediumQualityIndex);
        }
    }

    public void SetResolution(int width, int height)
    {
        foreach (Resolution res in Screen.resolutions)
        {
            if (res.width == width && res.height == height)
            {
                break;
            }
        }

        // Keeps the current full-screen setting and changes only the width and height.
        Screen.SetResolution(width, height, Screen.fullScreen);
    }

    public void OnResolutionDropdownChanged()
    {
        string selectedResolution = resolutionDropdown.captionText.text;
        // Expects captions such as "1920x1080", which split into width 1920 and height 1080.
        // Captions that do not split into exactly two parts are ignored. int.Parse throws on a
        // part that is not a whole number, such as "1080 @ 60Hz".
        string[] resolutionParts = selectedResolution.Split('x');

        if (resolutionParts.Length == 2)
        {
            int width = int.Parse(resolutionParts[0]);
            int height = int.Parse(resolutionParts[1]);
            SetResolution(width, height);
        }
    }

    public void SetFullScreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
    }

    public void SetScreenMode(int mode)
    {
        // Maps a dropdown index to a mode: 0 is a borderless full-screen window, 1 is exclusive
        // full screen and 2 is windowed. Any other value leaves the mode unchanged.
        switch (mode)
        {
            case 0:
                Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
                break;
            case 1:
                Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
                break;
            case 2:
                Screen.fullScreenMode = FullScreenMode.Windowed;
                break;
        }
    }

    public void SetVsync(bool isVsync)
    {
        // Reads the level that is currently applied, so SetQuality's level-0 rule holds even when
        // the toggle is turned on.
        int qualityLevel = QualitySettings.GetQualityLevel();

        if (isVsync)
        {
            // If the quality is set to the minimum, disable VSync
            if (qualityLevel == 0)
            {
                QualitySettings.vSyncCount = 0; // 0 disables VSync
            }
            else
            {
                QualitySettings.vSyncCount = 1; // 1 enables VSync
            }
        }
        else
        {
            // If VSync is toggled off, set it to 0 regardless of quality
            QualitySettings.vSyncCount = 0; 
        }
    }
}
