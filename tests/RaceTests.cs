/*
 * Drives races through host commands and checks the lap and checkpoint statics and the drawn
 * position, lap and wrong-way text. It also checks the player car's input and drag, checkpoint
 * resets, the three camera views, a rival's steering, driving and braking, and the race end. Rival
 * counters are read by field name so the five rivals can share one loop.
 */
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// Reads a public static int field of carsController_Script by name.
    /// </summary>
    static int Static(string name) => (int)typeof(carsController_Script).GetField(name).GetValue(null);

    [Fact]
    public void RaceStartResetsLapsShowsTheChosenCarHandsItToEveryRivalAndTheCameraFollows()
    {
        // Lap and checkpoint values left from an earlier race must be cleared when the race
        // starts.
        carsController_Script.player_lapCount = 2;
        carsController_Script.enemy3_lapCount = 1;
        carsController_Script.enemy3_checkPoint = 3;
        StartRace(3);
        Assert.Equal(0, carsController_Script.player_lapCount);
        Assert.Equal(0, carsController_Script.enemy3_lapCount);
        Assert.Equal(0, carsController_Script.enemy3_checkPoint);
        Assert.True(Drawn("\"1/6\""));
        var car = EngineHost.Find("PlayerCar3", true);
        Assert.True(car.activeSelf);
        Assert.False(EngineHost.Find("PlayerCar1", true).activeSelf);
        // Each of the five rivals points at the chosen car, not at car 1.
        for (int i = 1; i <= 5; i++)
            Assert.Same(car, Get<AI_Script3>("Enemy_AICar0" + i).PlayerCar);
        // The camera trails the car. With the car at z 50, the camera sits at z 34, 16 behind, the
        // distance the camera test sees restored.
        Run("set PlayerCar3.Transform.position 0,0,50", "frames 1");
        Assert.Equal(34f, Get<Transform>("Main Camera").position.z, 2);
        Assert.True(Music("GamePlayMusic").isPlaying);
        NoErrors();
    }

    [Fact]
    public void RaceDisplayShowsPositionLapsAndWrongWay()
    {
        StartRace();
        // The rivals sit at checkpoints 1, 1, 3, 3 and 1, and the player reaches 2. Two cars are
        // ahead, so the player shows 3/6 with 0 of 2 laps, and facing 90 degrees is the right way.
        carsController_Script.enemy1_checkPoint = 1;
        carsController_Script.enemy2_checkPoint = 1;
        carsController_Script.enemy3_checkPoint = 3;
        carsController_Script.enemy4_checkPoint = 3;
        carsController_Script.enemy5_checkPoint = 1;
        Run("trigger 2 PlayerCar1", "set PlayerCar1.Transform.eulerAngles 0,90,0", "frames 1");
        Assert.True(Drawn("\"3/6\""));
        Assert.True(Drawn("\"0/2\""));
        Assert.False(Drawn("Wrong Way"));
        // Crossing the finish puts the player on lap 1 and in first place, and facing 270 degrees
        // is the wrong way.
        Run("trigger FinishLine PlayerCar1", "set PlayerCar1.Transform.eulerAngles 0,270,0", "frames 1");
        Assert.True(Drawn("\"1/6\""));
        Assert.True(Drawn("\"1/2\""));
        Assert.True(Drawn("Wrong Way"));
        // Two finish crossings give Enemy_AICar03 more laps than the player, pushing the player
        // down to 2/6.
        Run("trigger FinishLine Enemy_AICar03", "trigger FinishLine Enemy_AICar03", "frames 1");
        Assert.True(Drawn("\"2/6\""));
    }

    [Fact]
    public void PlayerCarDrivesOnlyAfterTheStartWithKeysAndButtons()
    {
        PlayerPrefs.SetInt("SelectedPlayerCar", 1);
        // Holding the accelerator during the countdown has no effect. The same held key drives
        // once 92 frames have passed.
        Run("load gamePlayScene", "trigger 1 PlayerCar1", "key UpArrow", "frames 2");
        var car = Get<PlayerCar_Script>("PlayerCar1");
        Assert.Equal(0, car.speedFactor);
        Run("frames 90");
        Assert.Equal(1, car.speedFactor);
        Run("release UpArrow", "frames 1");
        Assert.Equal(0, car.speedFactor);
        Run("key DownArrow", "frames 2");
        Assert.Equal(-1, car.speedFactor);
        Run("release DownArrow", "frames 1");
        Assert.Equal(0, car.speedFactor);
        // Space brakes by setting drag to 4.
        Run("key Space", "frames 1", "release Space");
        Assert.Equal(4, car.rigidbody.drag);
        // Held screen points act as the accelerate, reverse and brake buttons.
        Run("hold 960 700", "frames 1");
        Assert.Equal(1, car.speedFactor);
        Run("hold off", "frames 1");
        Assert.Equal(0, car.speedFactor);
        Run("hold 300 720", "frames 1");
        Assert.Equal(-1, car.speedFactor);
        Run("hold 50 700", "frames 1", "hold off");
        Assert.Equal(4, car.rigidbody.drag);
        // Off the road the drag is 0.1, and back on the road it is 0. The speed readout shows 30
        // for this velocity.
        Run("set PlayerCar1.Rigidbody.velocity 0,0,25", "exit Road PlayerCar1", "frames 1");
        Assert.True(Drawn("\"30\""));
        Assert.Equal(0.1f, car.rigidbody.drag);
        Run("trigger Road PlayerCar1", "frames 1");
        Assert.Equal(0f, car.rigidbody.drag);
        NoErrors();
    }

    [Fact]
    public void ResetTurnsTheCarToItsCheckpointAndTheCameraCyclesThreeViews()
    {
        PlayerPrefs.SetInt("SelectedPlayerCar", 1);
        // Reset by key and by button before any checkpoint trigger must not fail or show wrong
        // way.
        Run("load gamePlayScene", "frames 91", "key R", "frames 1", "release R", "click 600 720", "frames 1");
        Assert.False(Drawn("Wrong Way"));
        NoErrors();
        StartRace();
        var car = Get<Transform>("PlayerCar1");
        // Reset turns the car to its last checkpoint's heading, by key or by button: 0 at
        // checkpoint 1, 90 at 2 and 180 at 3.
        Run("set PlayerCar1.Transform.eulerAngles 0,90,0", "key R", "frames 1", "release R");
        Assert.Equal(0f, car.eulerAngles.y, 1);
        Run("set PlayerCar1.Transform.eulerAngles 0,90,0", "click 600 720", "frames 1");
        Assert.Equal(0f, car.eulerAngles.y, 1);
        Run("trigger 2 PlayerCar1", "set PlayerCar1.Transform.eulerAngles 0,0,0", "key R", "frames 1", "release R");
        Assert.Equal(90f, car.eulerAngles.y, 1);
        Run("trigger 3 PlayerCar1", "set PlayerCar1.Transform.eulerAngles 0,90,0", "click 600 720", "frames 1");
        Assert.Equal(180f, car.eulerAngles.y, 1);
        // C first moves the chase camera to distance 30 and height 8. The screen button then
        // switches to the front camera, and C returns to the main camera at distance 16.
        Run("key C", "frames 1", "release C");
        Assert.Equal(30f, CameraSmoothFollow_Script.distance);
        Assert.Equal(8f, CameraSmoothFollow_Script.height);
        Run("click 50 200", "frames 1");
        Assert.True(Get<Camera>("frontCamera").enabled);
        Assert.False(Get<Camera>("Main Camera").enabled);
        Run("key C", "frames 1");
        Assert.True(Get<Camera>("Main Camera").enabled);
        Assert.Equal(16f, CameraSmoothFollow_Script.distance);
        NoErrors();
    }

    [Fact]
    public void RivalSteersForItsWaypointDrivesOnlyOnItsWheelsAndBrakes()
    {
        StartRace();
        var rival = Get<AI_Script3>("Enemy_AICar01");
        Run("frames 1");
        // Before touching the road, the rival only steers, by -2.29 degrees, which reads back as
        // 360 minus 2.29. It does not move.
        Assert.Equal(360 - 2.29f, rival.frontLeftWheel.localEulerAngles.y, 1);
        Assert.Equal(0f, rival.rigidbody.velocity.magnitude);
        // A wheel touching the road lets the rival drive: one frame gives 2.4 forward.
        Run("touch Enemy_AICar01 Road FL", "frames 1");
        Assert.Equal(2.4f, rival.rigidbody.velocity.z, 3);
        // Turned 90 degrees and moving at 15, the rival swings its wheel to 335 and gets drag 4.
        // The next frame clears the drag.
        Run("set Enemy_AICar01.Transform.eulerAngles 0,90,0", "set Enemy_AICar01.Rigidbody.velocity 0,0,15", "touch Enemy_AICar01 Road BR", "frames 1");
        Assert.Equal(335f, rival.frontLeftWheel.localEulerAngles.y, 1);
        Assert.Equal(4f, rival.rigidbody.drag);
        Run("frames 1");
        Assert.Equal(0f, rival.rigidbody.drag);
        // Past WayPoint_1, a speed of 90 gets drag 25.
        Run("trigger Enemy_AICar01 WayPoint_1", "set Enemy_AICar01.Transform.eulerAngles 0,0,0", "set Enemy_AICar01.Rigidbody.velocity 0,0,90",
            "touch Enemy_AICar01 Road FR", "frames 1");
        Assert.Equal(25f, rival.rigidbody.drag);
    }

    [Fact]
    public void RivalSwitchesRouteOnABodyAheadPushesThePlayerAndStops()
    {
        StartRace();
        var rival = Get<AI_Script3>("Enemy_AICar01");
        // A player body ahead at x 4 flips the steering to +2.29.
        Run("set PlayerCar1.Transform.position 4,0,20", "frames 3");
        Assert.Equal(2.29f, rival.frontLeftWheel.localEulerAngles.y, 1);
        // Hitting the player's front-left collider pushes the player sideways at -10.
        Run("set PlayerCar1.Transform.position 0,0,0", "collide Enemy_AICar01 PlayerCar1/FL_Collider");
        Assert.Equal(-10f, Get<Rigidbody>("PlayerCar1").velocity.x);
        Run("set Enemy_AICar01.Rigidbody.velocity 0,0,30", "send Enemy_AICar01 stopCar", "send Enemy_AICar01 FinishTime");
        Assert.Equal(0f, rival.rigidbody.velocity.magnitude);
        Assert.False(rival.rigidbody.useGravity);
        // FinishTime records a time one second before the current time.
        Assert.Equal(Time.time - 1, AI_Script3.RaceFinishTime, 2);
    }

    [Fact]
    public void CheckpointsAndLapsCountPerTagAndTheThirdLapEndsTheRace()
    {
        StartRace();
        // Each rival reaches checkpoint 3 and lap 1 from one checkpoint trigger and one finish
        // crossing.
        for (int i = 1; i <= 5; i++)
        {
            Run($"trigger 3 Enemy_AICar0{i}", $"trigger FinishLine Enemy_AICar0{i}");
            Assert.Equal(3, Static($"enemy{i}_checkPoint"));
            Assert.Equal(1, Static($"enemy{i}_lapCount"));
        }
        // Two more crossings end Enemy_AICar02's race and give it a time.
        Run("frames 30", "trigger FinishLine Enemy_AICar02", "trigger FinishLine Enemy_AICar02", "frames 30");
        float rivalTime = Timer_Script.enemy2_Timer;
        Assert.True(rivalTime > 0);
        // After two crossings the player is still racing, and the finish line leaves its
        // checkpoint at 2. The third crossing stamps the clock as its time and ranks it behind
        // Enemy 2. The next frame opens the results scene with the menu music.
        Run("trigger 2 PlayerCar1", "trigger FinishLine PlayerCar1", "trigger FinishLine PlayerCar1", "frames 1");
        Assert.Equal(2, carsController_Script.player_checkPoint);
        Assert.Equal("gamePlayScene", Scene);
        Run("trigger FinishLine PlayerCar1");
        Assert.Equal(Timer_Script.timer, Timer_Script.player_Timer);
        Assert.Equal("Enemy 2", Timer_Script.tempHash[Timer_Script.timePositionArray[0]]);
        Assert.Equal("Player", Timer_Script.tempHash[Timer_Script.timePositionArray[1]]);
        Run("frames 1");
        Assert.Equal("gameOverScene", Scene);
        Assert.True(Music("MenuMusic").isPlaying);
        Assert.False(Music("GamePlayMusic").isPlaying);
        NoErrors();
    }
}
