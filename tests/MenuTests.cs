/*
 * Covers the main menu's two quit paths, the sound toggle, the settings volume bars, the start-up
 * volumes and music switching, the back buttons of two scenes, and checkpoint sorting. Tests press
 * keys and click screen points through host commands, then read scene names, saved prefs, audio
 * sources and the log. Each repeated Escape press is preceded by a release.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuOpensGarageAndSettingsButNotUnderTheQuitDialog()
    {
        Run("frames 1");
        Assert.True(Music("MenuMusic").isPlaying);
        // The button sound is the StartUpController's own audio source, at full volume by default.
        Assert.Same(Get<AudioSource>("StartUpController"), StartUpSoundController_Script.buttonSound);
        Assert.Equal(1f, StartUpSoundController_Script.buttonSound.volume);
        Run("click 600 220", "frames 1");
        Assert.Equal("carGarageScene", Scene);
        Assert.True(StartUpSoundController_Script.buttonSound.isPlaying);
        Run("load mainMenuScene", "frames 1", "click 600 300", "frames 1");
        Assert.Equal("settingsSoundMenu", Scene);
        // With the quit dialog open, the garage click is ignored, and the button at that spot is
        // no longer drawn.
        Run("load mainMenuScene", "key Escape", "frames 1", "click 600 220", "frames 1");
        Assert.Equal("mainMenuScene", Scene);
        Assert.False(Drawn("Button (525, 196"));
    }

    [Fact]
    public void EscapeTogglesTheQuitDialogNoClosesItYesQuits()
    {
        Run("key Escape", "frames 1");
        Assert.True(quit.dialogShown);
        Assert.True(Drawn("quitex"));
        // A second Escape closes the dialog. No at 660,510 also closes it, and Yes at 350,510
        // quits.
        Run("release Escape", "frames 1", "key Escape", "frames 1");
        Assert.False(quit.dialogShown);
        Run("release Escape", "frames 1", "key Escape", "frames 1", "click 660 510", "frames 1");
        Assert.False(quit.dialogShown);
        Run("release Escape", "frames 1", "key Escape", "frames 1", "click 350 510", "frames 1");
        Assert.Contains("Application.Quit", Log);
    }

    [Fact]
    public void SoundButtonFlipsTheSavedSoundAndStartShowsIt()
    {
        // A saved 0 means sound off: startup shows the off sprite and pauses the listener. Each
        // toggle flips the pref, the sprite and the pause together.
        PlayerPrefs.SetInt("Sound", 0);
        Run("frames 1");
        var image = Get<Image>("MainMenu/SoundButton");
        Assert.Equal("soundoff", image.sprite.name);
        Assert.True(AudioListener.pause);
        Run("send MainMenu BuutonClick sound");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("soundon", image.sprite.name);
        Assert.False(AudioListener.pause);
        Run("send MainMenu BuutonClick sound");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void EscapeOpensTheQuitPanelWithAnAdAndTheButtonsAct()
    {
        var panel = EngineHost.Find("MainMenu/Quite_Panel", true);
        Run("key Escape", "frames 1");
        Assert.True(panel.activeSelf);
        Assert.Contains("Ad: ShowStartApp", Log);
        Run("release Escape", "frames 1", "key Escape", "frames 1");
        Assert.False(panel.activeSelf);
        // Closing the panel with Escape does not ask for a second ad.
        Assert.Single(Log, "Ad: ShowStartApp");
        // The panel is opened directly so the No button can be checked without the Escape path.
        panel.SetActive(true);
        Run("send MainMenu BuutonClick no");
        Assert.False(panel.activeSelf);
        Run("send MainMenu BuutonClick rate", "send MainMenu BuutonClick yes");
        Assert.Contains(Log, line => line.StartsWith("Application.OpenURL https://"));
        Assert.Contains("Application.Quit", Log);
        Run("send MainMenu BuutonClick settingsSoundMenu", "frames 1");
        Assert.Equal("settingsSoundMenu", Scene);
        Run("load mainMenuScene", "send MainMenu BuutonClick carGarageScene", "frames 1");
        Assert.Equal("carGarageScene", Scene);
    }

    [Fact]
    public void SettingsBarsComeBackStepWithinRangeSaveAndMoveTheVolumes()
    {
        // The sound bar is saved at 60. The FX bar has no saved value and shows 300.
        PlayerPrefs.SetInt("progressBarWidth_Sound", 60);
        Run("frames 1", "load settingsSoundMenu", "frames 1");
        var settings = Get<settingSoundVolumeController_Script>("SettingsController");
        Assert.Equal(60, settings.progressBarWidth_Sound);
        Assert.Equal(300, settings.progressBarWidth_FX);
        // Plus adds 30, so 60 becomes 90, and both music sources go to 90/300 = 0.3.
        Run("click 880 230", "frames 1");
        Assert.Equal(90, PlayerPrefs.GetInt("progressBarWidth_Sound"));
        Assert.Equal(0.3f, Music("MenuMusic").volume, 3);
        Assert.Equal(0.3f, Music("GamePlayMusic").volume, 3);
        // FX plus at 300 stays at 300. Minus then gives 270, a button volume of 270/300 = 0.9.
        Run("click 880 345", "frames 1");
        Assert.Equal(300, PlayerPrefs.GetInt("progressBarWidth_FX"));
        Run("click 510 345", "frames 1");
        Assert.Equal(270, PlayerPrefs.GetInt("progressBarWidth_FX"));
        Assert.Equal(0.9f, StartUpSoundController_Script.buttonSound.volume, 3);
        // Four minus steps from 90 would reach -30, but the bar stops at 0 and the menu music goes
        // silent.
        for (int i = 0; i < 4; i++)
            Run("click 510 230", "frames 1");
        Assert.Equal(0, settings.progressBarWidth_Sound);
        Assert.Equal(0f, Music("MenuMusic").volume, 3);
        Run("click 100 730", "frames 1");
        Assert.Equal("mainMenuScene", Scene);
        Run("load settingsSoundMenu", "key Escape", "frames 1");
        Assert.Equal("mainMenuScene", Scene);
        // With StartUpController disabled, the bars must still step and save without errors. Sound
        // goes 0, 30, 0 and FX goes 270, 300, 270.
        EngineHost.Find("StartUpController", true).SetActive(false);
        Run("load settingsSoundMenu", "frames 1", "click 880 230", "frames 1", "click 510 230", "frames 1",
            "click 880 345", "frames 1", "click 510 345", "frames 1");
        Assert.Equal(270, PlayerPrefs.GetInt("progressBarWidth_FX"));
        NoErrors();
    }

    [Fact]
    public void SavedVolumesAtStartMusicSwitchingAndStepsWithinRange()
    {
        // A saved sound bar of 150 gives a music volume of 150/300 = 0.5, and a saved FX of 0
        // gives a silent button sound.
        PlayerPrefs.SetInt("progressBarWidth_Sound", 150);
        PlayerPrefs.SetInt("progressBarWidth_FX", 0);
        Run("frames 1");
        Assert.Equal(0.5f, Music("GamePlayMusic").volume, 3);
        Assert.Equal(0f, StartUpSoundController_Script.buttonSound.volume);
        Assert.True(Music("MenuMusic").isPlaying);
        // FX decrease at 0 stays at 0. Six sound increases from 0.5 end at exactly 1, not above.
        Run("send StartUpController FXVolumeDec");
        Assert.Equal(0f, StartUpSoundController_Script.buttonSound.volume);
        for (int i = 0; i < 6; i++)
            Run("send StartUpController soundVolumeInc");
        Assert.Equal(1f, Music("MenuMusic").volume, 3);
        Assert.Equal(1f, Music("GamePlayMusic").volume, 3);
        // Switching to gameplay music also stops the menu music.
        Run("send StartUpController setGamePlayBGMusic");
        Assert.True(Music("GamePlayMusic").isPlaying);
        Assert.False(Music("MenuMusic").isPlaying);
    }

    [Theory]
    [InlineData("creditsScene")]
    [InlineData("moreGamesScene")]
    public void BackOpensTheMainMenu(string scene)
    {
        Run("load " + scene, "frames 1", "click 150 700", "frames 1");
        Assert.Equal("mainMenuScene", Scene);
    }

    [Fact]
    public void CheckpointsSortByNumber()
    {
        var checkPoints = new[] { new GameObject("10"), new GameObject("2"), new GameObject("1") };
        Assert.Equal(new[] { "1", "2", "10" }, System.Array.ConvertAll(SortingGO_Script.SortArray(checkPoints), g => g.name));
    }
}
