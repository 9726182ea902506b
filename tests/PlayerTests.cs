using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void PlayerWalksRunsCrouchesJumpsAndLooks()
    {
        Play.Start("InGame");
        Transform player = Play.Object("Player").transform, camera = Play.Object("MainCamera").transform;
        string walk = Play.Run("hold W 1");
        Assert.InRange(player.position.z, 2.9f, 3.1f);
        Assert.Contains("sound: Player plays Footstep", walk);
        Assert.NotEqual(0.6f, camera.localPosition.y);

        Play.Run("hold LeftShift+W 1");
        Assert.InRange(player.position.z, 8.8f, 9.2f);

        CharacterController body = Play.Get<CharacterController>("Player");
        Play.Run("press C", "wait 0.5");
        Assert.Equal((1f, 0.5f), (body.height, player.position.y));
        Play.Run("hold W 1");
        Assert.InRange(player.position.z, 10.8f, 11.2f);
        Play.Run("press C", "wait 0.5");
        Assert.Equal((2f, 1f), (body.height, player.position.y));

        Play.Run("press Space");
        Assert.True(player.position.y > 1.1f);
        Play.Run("wait 1", "hold W+Space 0.25");
        Assert.True(player.position.y > 1.5f);
        Play.Run("wait 1");
        Assert.True(body.isGrounded);

        Play.Run("look Enemy");
        Assert.InRange(Vector3.Angle(camera.forward, Play.Object("Enemy").transform.position - camera.position), 0f, 1f);
        Play.Object("Rotator").transform.position = player.position + new Vector3(0f, 4f, 2f);
        Play.Run("look Rotator");
        Assert.InRange(player.eulerAngles.x, 270f, 359f);
    }

    [Fact]
    public void PauseKeyPausesThenResumesAndTheMainMenuRunsAgain()
    {
        Play.Start("InGame");
        Play.Run("press Escape");
        Assert.Equal((0f, true, CursorLockMode.None), (Time.timeScale, Cursor.visible, Cursor.lockState));
        Assert.True(Play.Object("pauseScreen").activeSelf);
        Assert.False(Play.Object("InGameUI").activeSelf);

        Play.Run("click PauseMenu Resume");
        Assert.Equal((1f, CursorLockMode.Locked), (Time.timeScale, Cursor.lockState));
        Assert.False(Play.Object("pauseScreen").activeSelf);
        Assert.True(Play.Object("InGameUI").activeSelf);

        Play.Run("press Escape", "click PauseMenu MainMenu");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseMenuSettingsMainMenuAndQuit()
    {
        Play.Start("InGame");
        Play.Run("click PauseMenu Setting");
        Assert.True(Play.Object("pauseSettingScreen").activeSelf);
        Assert.True(Play.Object("VideoSettings").activeSelf);
        Play.Run("click PauseMenu SelectControl");
        string[] tabs = { "GamePlaySettings", "CameraSettings", "AudioSettings", "VideoSettings", "ControlSettings" };
        Assert.Equal(new[] { "ControlSettings" }, tabs.Where(tab => Play.Object(tab).activeSelf));
        Play.Run("click PauseMenu BackToPauseMenu");
        Assert.True(Play.Object("pauseScreen").activeSelf);
        Assert.False(Play.Object("pauseSettingScreen").activeSelf);

        Assert.Contains("TxtVolumeAmuont: 50", Play.Run("click PauseMenu SetVolume 0.5"));
        Play.Run("click PauseMenu SetQuality 0");
        Assert.Equal((0, 0, false), (QualitySettings.GetQualityLevel(), QualitySettings.vSyncCount, Play.Get<UnityEngine.UI.Toggle>("ToggleVsync").isOn));
        Play.Run("click PauseMenu SetVsync true");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Play.Run("click PauseMenu SetQuality 4", "click PauseMenu SetFullScreen false");
        Assert.Equal((1, false), (QualitySettings.vSyncCount, Screen.fullScreen));
        Play.Run("click PauseMenu SetVsync false");
        Assert.Equal(0, QualitySettings.vSyncCount);

        Assert.Contains("quit", Play.Run("click PauseMenu QuitGame"));
        Assert.Contains("scene: MainMenu", Play.Run("click PauseMenu MainMenu"));
    }

    [Fact]
    public void JumpScarePlaysWhenThePlayerWalksInThenGoes()
    {
        Play.Start("InGame");
        Assert.Contains("sound: SoundJumpScare plays JumpScare", Play.Run("hold S 1.5"));
        Play.Run("wait 1.1");
        Assert.Null(Play.Object("SoundJumpScare"));
    }

    [Fact]
    public void RotatorSpinsLimitFPSSetsTheRateAndParticlesGetAMaterial()
    {
        Application.targetFrameRate = -1;
        Play.Start("InGame");
        Transform rotator = Play.Object("Rotator").transform;
        float before = rotator.eulerAngles.y;
        Play.Run("wait 0.5");
        Assert.Equal(before + 30f, rotator.eulerAngles.y, 2);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Contains(Play.Get<ParticleSystemRenderer>("RandomMaterialSelector").material.name, new[] { "Material1", "Material2" });
    }

    [Fact]
    public void BinaryReaderMacReadsBigEndian()
    {
        using BinaryReaderMac reader = new BinaryReaderMac(new MemoryStream(new byte[] { 0x01, 0x02 }));
        Assert.Equal(258, reader.ReadUInt16());
    }
}
