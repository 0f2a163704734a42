/*
 * Drives the race clock, the results screen and both pause paths through host commands, then reads
 * the timer statics, the results text and the log. The timer fields are static, so the results
 * test sets them directly before it loads the results scene. Ad requests are checked only as exact
 * log lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClockTests : GameTest
{
    [Fact]
    public void CountdownStartsTheRaceAndTheClockStandsStillWhilePaused()
    {
        PlayerPrefs.SetInt("SelectedPlayerCar", 1);
        // The frame counts pin the start. After 88 frames the countdown is still running, and
        // three more frames start the race, so the base helper's 91 frames land just past it.
        Run("load gamePlayScene", "trigger 1 PlayerCar1", "frames 88");
        Assert.False(Timer_Script.startRace);
        Run("frames 3");
        Assert.True(Timer_Script.startRace);
        // Right after the start only a fraction of a second is on the clock.
        Assert.True(Timer_Script.timer < 0.1f);
        // Escape pauses. The reading is taken one frame later, and ten paused frames must leave it
        // unchanged.
        Run("frames 30", "key Escape", "frames 1");
        float paused = Timer_Script.timer;
        Run("frames 10");
        Assert.Equal(paused, Timer_Script.timer);
    }

    [Fact]
    public void UnfinishedCarsGetTimesAtTheirOwnPace()
    {
        StartRace();
        // The clock is at 100. The player keeps 100 and the third rival keeps 90. The first rival
        // stopped at lap 1, checkpoint 3, and the second at lap 0, checkpoint 0; they get
        // projected times of 150 and 900, so the car with less progress gets the larger figure.
        Timer_Script.timer = 100;
        Timer_Script.player_Timer = 100;
        Timer_Script.enemy3_Timer = 90;
        carsController_Script.enemy1_lapCount = 1;
        carsController_Script.enemy1_checkPoint = 3;
        carsController_Script.enemy2_lapCount = 0;
        carsController_Script.enemy2_checkPoint = 0;
        Timer_Script.assignTimersToEachCar();
        Assert.Equal(100f, Timer_Script.player_Timer);
        Assert.Equal(150f, Timer_Script.enemy1_Timer, 3);
        Assert.Equal(900f, Timer_Script.enemy2_Timer, 3);
        Assert.Equal(90f, Timer_Script.enemy3_Timer);
    }

    [Fact]
    public void TimesShowAsMinutesSecondsAndHundredths() =>
        Assert.Equal("01:23:45", Timer_Script.setTimeFormatforDisplay(83.456f));

    [Fact]
    public void ResultsShowSixRowsInFinishingOrderThenTheAdAndTheButtonsAct()
    {
        Timer_Script.player_Timer = 50;
        Timer_Script.enemy1_Timer = 40;
        Timer_Script.enemy2_Timer = 95;
        Timer_Script.enemy3_Timer = 40;
        Timer_Script.enemy4_Timer = 80;
        Timer_Script.enemy5_Timer = 40;
        // Ranks the six static times before the scene loads, so the results scene shows them in
        // that order.
        Timer_Script.setPositionsAccordingToTime();
        Run("load gameOverScene");
        string[] names = { "Enemy 1", "Enemy 3", "Enemy 5", "Player", "Enemy 4", "Enemy 2" };
        // The three cars tied at 40 keep their car order, but each later one gains 0.01, giving
        // 40, 40.01 and 40.02, so each stored time is distinct.
        float[] times = { 40, 40.01f, 40.02f, 50, 80, 95 };
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(names[i], Get<Text>("Name" + (i + 1)).text);
            Assert.Equal(times[i], (float)Timer_Script.timePositionArray[i], 3);
        }
        // The last row is Enemy 2's 95 s: 1 minute, 35 seconds, zero hundredths.
        Assert.Equal("01:35:00", Get<Text>("Time6").text);
        // The ad is delayed: it is absent after five frames and logged after ten.
        Run("frames 5");
        Assert.DoesNotContain("Ad: ShowHeyzapp", Log);
        Run("frames 5");
        Assert.Contains("Ad: ShowHeyzapp", Log);
        Run("send GameOverController Restart", "frames 1");
        Assert.Equal("gamePlayScene", Scene);
        Run("load gameOverScene", "send GameOverController MainMenu", "frames 1");
        Assert.Equal("mainMenuScene", Scene);
    }

    [Fact]
    public void PauseMutesStopsTimeAsksForOneAdAndResumeAndRestartAct()
    {
        StartRace();
        var engine = Get<AudioSource>("PlayerCar1");
        // While racing, the player's engine plays at the effects volume held on the button sound.
        Assert.Equal(StartUpSoundController_Script.buttonSound.volume, engine.volume);
        Run("key Escape", "frames 3");
        Assert.True(PauseController_Script.paused);
        Assert.Equal(0f, SoundController_Script.EVolume);
        Assert.Equal(0f, SoundController_Script.LVolume);
        Assert.Equal(0f, engine.volume);
        Assert.Equal(0f, Time.timeScale);
        // Three paused frames still log exactly one ad request.
        Assert.Single(Log, "Ad: ShowUnityaddAndHeyzapp");
        // These screen points are the pause menu's resume button, the on-screen pause button and
        // the restart button. The engine volume comes back one frame after resume.
        Run("click 700 150", "frames 1");
        Assert.False(PauseController_Script.paused);
        Assert.Equal(1f, Time.timeScale);
        Run("frames 1");
        Assert.Equal(StartUpSoundController_Script.buttonSound.volume, engine.volume);
        Run("click 950 280", "frames 1");
        Assert.True(PauseController_Script.paused);
        Assert.True(PlayerCar_Script.disableControls);
        Run("click 700 240", "frames 1");
        Assert.False(PauseController_Script.paused);
        Assert.False(PlayerCar_Script.disableControls);
        // Two race loads, the start and the restart, show that restart reloads the scene.
        Assert.Equal(2, Log.FindAll(line => line == "Loaded scene gamePlayScene").Count);
        NoErrors();
    }

    [Fact]
    public void PauseMenuMainMenuGoesBackToTheMenuMusicOnce()
    {
        StartRace();
        // Main Menu in the pause menu must reset the time scale and leave only the menu music
        // playing, with the from-gameplay flag cleared.
        Run("key Escape", "frames 1", "click 700 320", "frames 2");
        Assert.Equal("mainMenuScene", Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Music("MenuMusic").isPlaying);
        Assert.False(Music("GamePlayMusic").isPlaying);
        Assert.False(MainMenuController_Script.isFromGamePlay);
        NoErrors();
    }

    [Fact]
    public void GameManagerPausesResumesRestartsAndLeavesAndHidesTheBannerAtStart()
    {
        StartRace();
        Assert.Contains("Ad: HideBannner", Log);
        GameObject panel = EngineHost.Find("GameManager/PausePanel", true), hud = EngineHost.Find("HUD", true);
        Run("send GameManager BtnClick pause");
        Assert.True(panel.activeSelf);
        Assert.False(hud.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Ad: ShowUnityaddAndHeyzapp", Log);
        Run("send GameManager BtnClick resume");
        Assert.False(panel.activeSelf);
        Assert.True(hud.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // Restarting while paused must also bring the time scale back to 1.
        Run("send GameManager BtnClick pause", "send GameManager BtnClick restart", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, Log.FindAll(line => line == "Loaded scene gamePlayScene").Count);
        Run("send GameManager BtnClick mainmenu", "frames 2");
        Assert.Equal("mainMenuScene", Scene);
        Assert.True(Music("MenuMusic").isPlaying);
        Assert.False(Music("GamePlayMusic").isPlaying);
    }
}
