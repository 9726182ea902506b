using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs in-game pause handling and the settings screens reached from it.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    [SerializeField] private GameObject InGameUI;

    [Header("Menus")]
    [SerializeField] private GameObject pauseScreen;
    [SerializeField] private GameObject pauseSettingScreen;
    [SerializeField] private GameObject pauseMenuScreen;
    [SerializeField] private Controller controller;

    private bool isRunning = true;

    [Header("Settings Menu")]
    [SerializeField] private GameObject GamePlaySettings;
    [SerializeField] private GameObject CameraSettings;
    [SerializeField] private GameObject AudioSettings;
    [SerializeField] private GameObject VideoSettings;
    [SerializeField] private GameObject ControlSettings;

    [Header("Video Settings")]
    [SerializeField] private Dropdown TextureSize;
    [SerializeField] private Toggle ToggleVsync;

    [Header("Audio Settings")]
    [SerializeField] private Text TxtVolumeAmuont;

    void Start()
    {
        // All pause screens start hidden and the game starts running, so the first press pauses.
        pauseScreen.active = false;
        pauseSettingScreen.active = false;
        pauseMenuScreen.active = false;
    }

    void Update()
    {
        // Each press acts on the current flag and then flips it. While the game runs the press
        // pauses: time stops and the cursor is freed. While paused the press resumes.
        if (Input.GetKeyDown(controller.pauseKey))
        {
            if (isRunning)
            {
                Time.timeScale = 0;
                // GameisPaused reads isRunning before the flag flips below.
                GameisPaused();

                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;

                isRunning = false;
            }
            else if (!isRunning)
            {
                Time.timeScale = 1;
                GameisPaused();

                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;

                isRunning = true;
            }
        }

    }

    /// <summary>
    /// Called while still running, it shows the pause screen and hides the HUD; called while
    /// paused, it does the reverse. Callers flip the flag only after calling.
    /// </summary>
    public void GameisPaused()
    {
        if (isRunning)
        {
            pauseScreen.active = true;
            pauseMenuScreen.active = true;
            pauseSettingScreen.active = false;
            InGameUI.active = false;
        }

        else if (!isRunning)
        {
            pauseScreen.active = false;
            pauseMenuScreen.active = false;
            pauseSettingScreen.active = false;
            InGameUI.active = true;
        }

    }
    /// <summary>
    /// Called while paused, so the pause screens hide and the HUD shows. The game then runs
    /// again, so the next key press pauses.
    /// </summary>
    public void Resume()
    {
        Time.timeScale = 1;
        GameisPaused();

        Cursor.lockState = CursorLockMode.Locked;
        isRunning = true;

    }
    public void SaveGame()
    {
        // Takes the first active Controller found, so the scene is expected to hold one player.
        Controller player = FindObjectOfType<Controller>();
        
        //Saving Player Position
        PlayerPrefs.SetFloat("PlayerPositionX", player.transform.position.x);
        PlayerPrefs.SetFloat("PlayerPositionY", player.transform.position.y);
        PlayerPrefs.SetFloat("PlayerPositionZ", player.transform.position.z);

        //Saving Player health 
        PlayerPrefs.SetFloat("PlayerHealth", player.CurrentHealth);

        // Writes to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();

    }
    /// <summary>
    /// Settings opens on the Video tab.
    /// </summary>
    public void Setting()
    {
        pauseScreen.active = false;
        pauseSettingScreen.active = true;

        GamePlaySettings.SetActive(false);
        CameraSettings.SetActive(false);
        AudioSettings.SetActive(false);
        VideoSettings.SetActive(true);
        ControlSettings.SetActive(false);

    }
    public void MainMenu()
    {
        // Time runs again in the scenes that follow.
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");

    }
    public void QuitGame()
    {
        Application.Quit();

    }
    public void BackToPauseMenu()
    {
        pauseScreen.active = true;
        pauseSettingScreen.active = false;
    }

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

    public void SetVolume (float volume)
    {
        AudioListener.volume = volume;
        // Volume in 0..1 is shown as a truncated percent, so 0.5 shows "50".
        TxtVolumeAmuont.text = ((int)(volume * 100)).ToString(); 
    }

    /// <summary>
    /// The rule matches MainMenuUI: level 0 turns vsync off and higher levels set it to 1.
    /// </summary>
    public void SetQuality(int Quality)
    {
        QualitySettings.SetQualityLevel(Quality);

        //Set vsync
        if (Quality == 0)
        {
            QualitySettings.vSyncCount = 0;
        }
        else
        {
            QualitySettings.vSyncCount = 1;
        }
        // The toggle reads back the vSyncCount just set.
        ToggleVsync.isOn = QualitySettings.vSyncCount > 0;
    }
    
    public void SetFullScreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen; 
    }

    public void SetVsync(bool isVsync)
    {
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
