/*
 * Checks the car garage, its Back and Escape exits, the garage car's gearing and freeze, and the
 * loading scene. Each test drives host commands, then reads active flags, saved prefs, wheel
 * values and texture settings.
 */
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
    static bool Active(string name) => EngineHost.Find(name, true).activeSelf;

    [Fact]
    public void GarageSwitchesCarsOnlyAfterTargetHitsAndSavesTheChoice()
    {
        PlayerPrefs.SetInt("SelectedPlayerCar", 5);
        Run("load carGarageScene", "frames 1");
        Assert.True(Active("GarageCar5"));
        // The next-car arrow does nothing until the shown car has hit Target1. After that, car 6
        // appears beside car 5. Car 5 hides, and choice 6 is saved, only when car 6 hits Target2.
        Run("click 950 370", "frames 1");
        Assert.False(Active("GarageCar6"));
        Run("collide Target1 GarageCar5", "click 950 370", "frames 1");
        Assert.True(Active("GarageCar6"));
        Assert.True(Active("GarageCar5"));
        Run("collide Target2 GarageCar6", "frames 1");
        Assert.False(Active("GarageCar5"));
        Assert.Equal(6, PlayerPrefs.GetInt("SelectedPlayerCar"));
        // Leaving through the menu and coming back shows the saved car 6 again.
        Run("click 100 700", "frames 1", "click 600 220", "frames 2");
        Assert.True(Active("GarageCar6"));
        NoErrors();
        // The left arrow repeats the same two-target handover, back to car 5.
        Run("collide Target1 GarageCar6", "click 60 370", "frames 1", "collide Target2 GarageCar5", "frames 1");
        Assert.True(Active("GarageCar5"));
        Assert.False(Active("GarageCar6"));
        Assert.Equal(5, PlayerPrefs.GetInt("SelectedPlayerCar"));
        Run("click 700 700", "frames 1");
        Assert.Equal("loadingScene", Scene);
        NoErrors();
    }

    [Fact]
    public void GarageBackAndEscapeOpenTheMainMenu()
    {
        Run("load carGarageScene", "frames 1", "click 100 700", "frames 1");
        Assert.Equal("mainMenuScene", Scene);
        Run("load carGarageScene", "key Escape", "frames 1");
        Assert.Equal("mainMenuScene", Scene);
    }

    [Fact]
    public void GarageCarShiftsGearsWithWheelRpmAndFreezes()
    {
        Run("load carGarageScene", "frames 1");
        var car = Get<GarageCar_Script>("GarageCar1");
        // Both front wheels are set: 800 rpm gives gear 1, and 300 rpm drops to gear 0.
        Run("set GarageCar1/FrontLeftWheel.WheelCollider.rpm 800", "set GarageCar1/FrontRightWheel.WheelCollider.rpm 800", "frames 1");
        Assert.Equal(1, car.CurrentGear);
        Run("set GarageCar1/FrontLeftWheel.WheelCollider.rpm 300", "set GarageCar1/FrontRightWheel.WheelCollider.rpm 300", "frames 1");
        Assert.Equal(0, car.CurrentGear);
        Assert.Equal(600 / 4.31f * 2.5f, car.FrontLeftWheel.motorTorque, 2);
        // Hitting Target1 cuts the wheel torque and freezes the whole body.
        Run("collide Target1 GarageCar1", "frames 2");
        Assert.Equal(0f, car.FrontLeftWheel.motorTorque);
        Assert.Equal(RigidbodyConstraints.FreezeAll, car.rigidbody.constraints);
    }

    [Fact]
    public void LoadingAsksForTheInterstitialLoadsTheRaceAndWalksTheSpriteSheet()
    {
        Run("load loadingScene");
        var material = Get<Renderer>("AnimateLoadingSprite").material;
        // The time is fixed so the sprite offsets and scale checked below are known values.
        Time.time = 2.3f;
        Run("frames 1");
        Assert.Contains("Ad: ShowInterstitial", Log);
        Assert.Equal("gamePlayScene", Scene);
        Assert.Equal(0.75f, material.mainTextureOffset.x, 3);
        Assert.Equal(0.5f, material.mainTextureOffset.y, 3);
        Assert.Equal(0.25f, material.mainTextureScale.x, 3);
    }
}
