using System.Linq;
using UnityEngine;
using Xunit;

public class HandTests
{
    private static readonly string[] Held = { "gameObject01", "gameObject02", "gameObject03", "gameObject04", "gameObject05" };

    [Fact]
    public void FlashlightTogglesFadesAndDrainsOnlyWhileOut()
    {
        Play.Start("InGame");
        HandController hand = Play.Get<HandController>("Hand");
        Light light = Play.Get<Light>("gameObject01");
        Play.Run("wait 1");
        Assert.Equal(30f, Play.Field<float>(hand, "BatteryLife"));

        Play.Run("press 1", "wait 1");
        Assert.InRange(Play.Field<float>(hand, "BatteryLife"), 28.9f, 29f);

        Assert.Contains("sound: Player/MainCamera/Hand plays FlashLightCloseSfx", Play.Run("press Q", "wait 0.5"));
        Assert.InRange(light.intensity, 0.5f, 2f);
        Play.Run("wait 0.5");
        Assert.Equal(0f, light.intensity);
        float life = Play.Field<float>(hand, "BatteryLife");
        Play.Run("wait 1");
        Assert.Equal(life, Play.Field<float>(hand, "BatteryLife"));

        Assert.Contains("sound: Player/MainCamera/Hand plays FlashLightOpenSfx", Play.Run("press Q", "wait 1"));
        Assert.InRange(light.intensity, 2.5f, 3f);
    }

    [Fact]
    public void EmptyBatterySwapsInASpareOrLocksTheLight()
    {
        Play.Start("InGame");
        HandController hand = Play.Get<HandController>("Hand");
        Play.Run("press 1");
        Play.SetField(hand, "BatteryLife", 0.01f);
        Play.Run("wait 0.1");
        Assert.Equal(1, hand.BatteryCount);
        Assert.InRange(Play.Field<float>(hand, "BatteryLife"), 29.8f, 30f);

        hand.BatteryCount = 0;
        Play.SetField(hand, "BatteryLife", 0.01f);
        Assert.Contains("FlashLightCloseSfx", Play.Run("wait 0.1"));
        Assert.DoesNotContain("FlashLightOpenSfx", Play.Run("press Q"));
        Assert.False(Play.Field<bool>(hand, "LightOn"));
        Assert.Equal(0f, Play.Field<float>(hand, "BatteryLife"));

        Play.Run("look Battery", "press E", "wait 0.1");
        Assert.Contains("FlashLightOpenSfx", Play.Run("press Q"));
    }

    [Fact]
    public void BatteryIconFollowsTheCharge()
    {
        Play.Start("InGame");
        HandController hand = Play.Get<HandController>("Hand");
        string[] icons = { "FullBattery", "HalfBattery", "LowBattery", "VeryLowBattery", "EmptyBattery", "NoBattery" };
        Play.Run("press 1");
        foreach ((float life, string icon) in new[] { (30f, "FullBattery"), (27f, "HalfBattery"), (20f, "LowBattery"), (10f, "VeryLowBattery"), (5f, "EmptyBattery") })
        {
            Play.SetField(hand, "BatteryLife", life);
            Play.Run("wait 0.05");
            Assert.Equal(new[] { icon }, icons.Where(name => Play.Object(name).activeSelf));
        }
    }

    [Fact]
    public void NumberKeysTakeOutOneHeldObjectAndTheHandSways()
    {
        Play.Start("InGame");
        Play.Run("press 3");
        Assert.Equal(new[] { "gameObject03" }, Held.Where(name => Play.Object(name).activeSelf));
        Play.Run("press F");
        Assert.Equal(new[] { "gameObject01" }, Held.Where(name => Play.Object(name).activeSelf));
        Play.Run("press 1");
        Assert.Empty(Held.Where(name => Play.Object(name).activeSelf));

        Play.Run("look Enemy");
        Assert.True(Quaternion.Angle(Play.Object("Hand").transform.localRotation, Quaternion.identity) > 1f);
    }
}
