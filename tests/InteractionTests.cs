using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class InteractionTests
{
    [Fact]
    public void LookingGivesFocusAndTheKeyInteracts()
    {
        Play.Start("InGame");
        Assert.Contains("LOOKING AT TestInteractable", Play.Run("look TestInteractable"));
        Assert.Contains("INTERACT WITH TestInteractable", Play.Run("press E"));
        Assert.Contains("STOPPED LOOKING AT TestInteractable", Play.Run("look Kapi"));
    }

    [Fact]
    public void TakingTheKeyUnlocksItsDoor()
    {
        Assert.Contains("InGameUI/TxtMesaj hidden", Play.Start("InGame"));
        string focus = Play.Run("look PickUpKey");
        Assert.Contains("InGameUI/TxtMesaj shown", focus);
        Assert.Contains("InGameUI/TxtMesaj: E tuşuna basarak anahtarı alabilirsiniz.", focus);
        Assert.Contains("InGameUI/TxtMesaj hidden", Play.Run("look TestInteractable"));

        PickUpKey key = Play.Get<PickUpKey>("PickUpKey");
        Play.Run("look PickUpKey", "press E");
        Assert.True(key.isCollected);
        Assert.Null(Play.Object("PickUpKey"));
        Assert.False(Play.Get<Kapi>("Kapi").isLocked);
    }

    [Fact]
    public void LockedDoorSaysSoAndStaysShut()
    {
        Play.Start("InGame");
        string output = Play.Run("look Kapi", "press E", "wait 1");
        Assert.Contains("InGameUI/TxtMesaj: Kapı kilitli. Anahtarı bulmadan açamazsınız.", output);
        Assert.Contains("sound: Kapi plays lockedSound", output);
        Assert.False(Play.Get<Kapi>("Kapi").isOpen);
    }

    [Fact]
    public void UnlockedDoorOpensAndClosesWithItsSounds()
    {
        Play.Start("InGame");
        Play.Run("look PickUpKey", "press E");
        Assert.Contains("TxtMesaj: E tuşuna basarak kapıyı açabilirsiniz.", Play.Run("look Kapi"));
        Assert.Contains("sound: Kapi plays openSound", Play.Run("press E", "wait 2"));
        Assert.InRange(Play.Object("Kapi").transform.eulerAngles.y, 90f, 94f);

        Assert.Contains("TxtMesaj: E tuşuna basarak kapıyı kapatabilirsiniz.", Play.Run("look TestInteractable", "look Kapi"));
        Assert.Contains("sound: Kapi plays closeSound", Play.Run("press E", "wait 3"));
        Assert.InRange(Mathf.DeltaAngle(0f, Play.Object("Kapi").transform.eulerAngles.y), -2f, 2f);
    }

    [Fact]
    public void BatteryPickupAddsASpareUpToTheMaximum()
    {
        Play.Start("InGame");
        HandController hand = Play.Get<HandController>("Hand");
        Assert.Contains("TxtMesaj: E tuşuna basarak pili alabilirsiniz.", Play.Run("look Battery"));
        Assert.Contains("TxtBatteryCount: 3", Play.Run("press E"));
        Assert.Null(Play.Object("Battery"));

        hand.BatteryCount = 5;
        hand.AddBattery();
        Assert.Equal(5, hand.BatteryCount);
    }

    [Fact]
    public void BearItemIsTakenWithItsSoundAndHurtsItsEnemy()
    {
        Play.Start("InGame");
        enemyController enemy = Play.Get<enemyController>("enemyController");
        Play.Run("look BearItems");
        float health = enemy.health;
        Assert.Contains("sound: BearItems plays PickUpSound", Play.Run("press E"));
        Assert.Null(Play.Object("BearItems"));
        Assert.Equal(health - 10f, enemy.health);
    }

    [Fact]
    public void NoteIsReadAndClosedWithTheKey()
    {
        Play.Start("InGame");
        Assert.Contains("NoteText: Herkes motelden ayrıldı.", Play.Run("look NoteItem", "press E"));
        Assert.True(Play.Object("NoteUI").activeSelf);
        // Closing while still looking at the note would read it again in the same frame.
        Play.Run("look Enemy", "press E");
        Assert.False(Play.Object("NoteUI").activeSelf);

        Assert.Contains("NoteText: Yardım", Play.Run("click NoteUIControl SetText Yardım"));
        Assert.True(Play.Object("NoteUI").activeSelf);
        Play.Run("click NoteUIControl CloseNote");
        Assert.False(Play.Object("NoteUI").activeSelf);
    }

    [Fact]
    public void OpeningLinesPlayThenTheKeyLinesOnce()
    {
        string opening = Play.Start("InGame") + Play.Run("wait 21");
        string[] lines = { "Lanet olsun", "Telefon çekmiyor", "Sanırım yakında bir motel", "Motele gidip birilerini bulmaya çalış." };
        for (int i = 1; i < lines.Length; i++)
            Assert.True(opening.IndexOf(lines[i - 1]) < opening.IndexOf(lines[i]), lines[i]);

        string key = Play.Run("look PickUpKey", "press E", "wait 10");
        Assert.Contains("TxtMesaj2: Bu anahtar bir karavana ait olmalı.", key);
        Assert.Contains("TxtMesaj2: Karavan parkına git", key);
        Assert.DoesNotContain("Bu anahtar", Play.Run("wait 5"));
    }

    [Fact]
    public void OpeningTheFinishDoorLoadsLevel2()
    {
        Play.Start("InGame");
        Assert.Contains("scene: Level2", Play.Run("look FinishDoor", "press E"));
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StrikeLowersHealthThatComesBack()
    {
        Play.Start("InGame");
        Controller.OnTakeDamage(25);
        Assert.Equal("75", Play.Get<Text>("TxtHealth").text);
        Assert.Equal(75f, Play.Get<Controller>("Player").CurrentHealth);
        Assert.Contains("TxtHealth: 80", Play.Run("wait 6"));
        Assert.Equal("100", Play.Get<Text>("TxtHealth").text);
    }

    [Fact]
    public void RunningUsesStaminaThatRefills()
    {
        Play.Start("InGame");
        Play.Run("hold LeftShift+W 2");
        Assert.Equal("80", Play.Get<Text>("TxtStamina").text);
        Assert.Contains("TxtStamina: 90", Play.Run("hold W 2"));
        Play.Run("wait 2");
        Assert.Equal("100", Play.Get<Text>("TxtStamina").text);
    }

    [Fact]
    public void SaveGameWritesPositionAndHealthToDisk()
    {
        if (System.IO.File.Exists(PlayerPrefs.FilePath)) System.IO.File.Delete(PlayerPrefs.FilePath);
        Play.Start("InGame");
        Play.Run("hold W 1");
        Controller.OnTakeDamage(25);
        Play.Run("click PauseMenu SaveGame");
        string prefs = System.IO.File.ReadAllText(PlayerPrefs.FilePath);
        Assert.Contains("PlayerHealth=75", prefs);
        Assert.Contains("PlayerPositionZ=" + Play.Object("Player").transform.position.z.ToString("R", System.Globalization.CultureInfo.InvariantCulture), prefs);
    }
}
