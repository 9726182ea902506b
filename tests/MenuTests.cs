using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuSwitchesScreensAndTabsStartsAndQuits()
    {
        Play.Start("MainMenu");
        Play.Run("click MainMenuUI Settings");
        Assert.False(Play.Object("MainMenuScreen").activeSelf);
        Assert.True(Play.Object("VideoSettings").activeSelf);

        Play.Run("click MainMenuUI SelectAudio");
        string[] tabs = { "GamePlaySettings", "CameraSettings", "AudioSettings", "VideoSettings", "ControlSettings" };
        Assert.Equal(new[] { "AudioSettings" }, tabs.Where(tab => Play.Object(tab).activeSelf));

        Play.Run("click MainMenuUI BackToMenu", "click MainMenuUI Credits");
        Assert.True(Play.Object("CreditsScreen").activeSelf);
        Assert.False(Play.Object("MainMenuScreen").activeSelf);

        Assert.Contains("quit", Play.Run("click MainMenuUI QuitGame"));
        Assert.Contains("scene: InGame", Play.Run("click MainMenuUI StartGame"));
    }

    [Fact]
    public void MainMenuAppliesVideoAndAudioSettings()
    {
        QualitySettings.SetQualityLevel(5);
        Play.Start("MainMenu");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(1, QualitySettings.vSyncCount);

        Assert.Contains("TxtVolumeAmuont: 75", Play.Run("click MainMenuUI SetVolume 0.755"));
        Assert.Equal(0.755f, AudioListener.volume);

        Play.Run("select qualityDropdown 0");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.False(Play.Get<Toggle>("ToggleVsync").isOn);

        Play.Run("select resolutionDropdown 2", "click MainMenuUI SetFullScreen false", "click MainMenuUI SetScreenMode 2");
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);

        Play.Run("click MainMenuUI SetQuality 3", "click MainMenuUI SetVsync false");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Play.Run("click MainMenuUI SetVsync true");
        Assert.Equal(1, QualitySettings.vSyncCount);
    }

    [Fact]
    public void MainMenuIgnoresWhatItCannotApply()
    {
        Play.Start("MainMenu");
        Play.Run("select qualityDropdown 6");
        Assert.Equal(2, QualitySettings.GetQualityLevel());

        Play.Run("select resolutionDropdown 1");
        Assert.EndsWith("resolutionDropdown/Caption: Yerel" + System.Environment.NewLine, Play.Run("select resolutionDropdown 3"));
        Assert.Equal((1600, 900), (Screen.width, Screen.height));

        Play.Run("click MainMenuUI SetScreenMode 1", "click MainMenuUI SetScreenMode 3");
        Assert.Equal(FullScreenMode.ExclusiveFullScreen, Screen.fullScreenMode);

        Play.Run("click MainMenuUI SetQuality 0", "click MainMenuUI SetVsync true");
        Assert.Equal(0, QualitySettings.vSyncCount);
    }

    [Fact]
    public void WorldSelectionListsTheWorldsAndLoadsTheChosenOne()
    {
        string menu = Play.Start("MainMenu");
        Assert.Contains("Motel/Name: Motel", menu);
        Assert.Contains("Motel/Description: Terk edilmiş motel ve karavan parkı.", menu);
        Assert.Contains("Orman/Name: Orman", menu);
        Assert.Equal("MotelPreview", Play.Get<WorldSelectionEntryUI>("Motel").m_previewImage.texture.name);

        string missing = Play.Run("click Orman OnButtonClicked");
        Assert.Contains("m_loadingText: Orman yükleniyor...", missing);
        Assert.Contains("error: InvalidKeyException", missing);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        Assert.Contains("scene: InGame", Play.Run("click Motel OnButtonClicked"));
    }

    [Fact]
    public void WorldEntryWithoutWorldSelectionDoesNothing()
    {
        Play.Start("MainMenu");
        Play.Get<WorldSelectionEntryUI>("Motel").m_worldSelectionUI = null;
        Assert.Equal("", Play.Run("click Motel OnButtonClicked"));
    }
}
