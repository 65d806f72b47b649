/*
 * Checks level flow in the tutorial scene: the yellow pen counting sheep of its colour, pushing
 * others away and closing its gate when full; winning with the HUD hidden, progress saved and the
 * score shown; star thresholds; the paused tutorial start; the map camera swap; the Pause
 * component; and the level clock. Sheep reach pens and puddles through Fresh.Enter, and enough
 * frames are run for timed effects to finish before the asserts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Fresh
{
    [Fact]
    public void PenCountsItsColourSendsOthersAwayAndClosesAtItsCount()
    {
        LevelController level = Tutorial();
        Win_Condition pen = Find<Win_Condition>("yellow Pen");
        Text counter = Scenes.Make("Counter").AddComponent<Text>();
        counter.gameObject.AddComponent<NumberCount>().Win_Con = pen.gameObject;
        Sheep white = Find<Sheep>("Sheep");
        Sheep yellow = Find<Sheep>("Yellow Sheep");

        // A white sheep entering the yellow pen leaves the requirement at 2.
        Enter(pen, white);
        Assert.Equal(2, pen.required_sheep);
        Enter(pen, yellow);
        Engine.RunFrames(6);
        Assert.True(white.transform.localScale.x > 1.05f);
        Assert.True(white.GetComponent<Rigidbody2D>().velocity.magnitude > 5);
        Assert.True(yellow.GetComponent<Rigidbody2D>().velocity.magnitude < 5);
        Assert.False(yellow.isActive);
        Assert.True(pen.goodParticle.isPlaying);
        // The pen shows what is still needed: 2 required minus 1 yellow sheep gives "1", and the
        // counter must show the same.
        Assert.Equal("1", pen.displayText.text);
        Assert.Equal("1", counter.text);
        // One pen still open leaves one victory blocker.
        Assert.Equal(1, level.victory_blockers);

        // Dyed yellow in the puddle, the white sheep counts when it enters again.
        Enter(white, Find<Puddle>("Yellow Puddle"));
        Enter(pen, white);
        Engine.RunFrames(40);
        // Two of two: the pen closes, so the blocker count drops to 0 and the counter reaches "0";
        // 40 frames give the gate time to come within 0.3 of its target.
        Assert.Equal(0, level.victory_blockers);
        Assert.Null(GameObject.Find("Circle"));
        Assert.Null(GameObject.Find("Count").GetComponent<Text>());
        Assert.True((pen.gateTarget.transform.position - pen.gate.transform.position).magnitude < 0.3f);
        Assert.Equal("0", counter.text);
    }

    [Fact]
    public void ClosedPenSendsAwayEvenItsOwnColour()
    {
        LevelController level = Tutorial();
        Win_Condition pen = Find<Win_Condition>("yellow Pen");
        // Lowering the requirement to 1 lets the first yellow sheep close the pen.
        pen.required_sheep = 1;
        Enter(pen, Find<Sheep>("Yellow Sheep"));
        Sheep late = Find<Sheep>("Sheep");
        Enter(late, Find<Puddle>("Yellow Puddle"));
        Enter(pen, late);
        Engine.RunFrames(6);
        // The late sheep is yellow, yet the closed pen must leave it active and push it away.
        Assert.True(late.isActive);
        Assert.True(late.GetComponent<Rigidbody2D>().velocity.magnitude > 5);
        Assert.Equal(0, level.victory_blockers);
    }

    [Fact]
    public void WinningHidesTheHudSavesAndCountsTheScoreUp()
    {
        LevelController level = Tutorial();
        Win_Condition pen = Find<Win_Condition>("yellow Pen");
        Sheep white = Find<Sheep>("Sheep");
        Enter(white, Find<Puddle>("Yellow Puddle"));
        Enter(pen, white);
        Enter(pen, Find<Sheep>("Yellow Sheep"));
        int wins = 0;
        level.Victory.AddListener(() => wins++);
        // 600 frames give the level time to finish its end sequence; the Victory listener must
        // fire exactly once.
        Engine.RunFrames(600);
        Assert.Equal(1, wins);
        Assert.False(GameObject.Find("UI").transform.Find("Canvas").gameObject.activeSelf);
        Assert.Null(GameObject.Find("PauseButton"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(level.endOfLevelJingle.isPlaying);
        // Fresh resets the unlocked level to 0, so the saved value of 1 comes from this win.
        Assert.Equal(1, SaveSystem.LoadPlayer().unlockedLevel);
        ScoreScript score = level.GetComponent<ScoreScript>();
        // The score texts use the whole seconds of the level timer: a count of 12.7 gives 12, so
        // "Total Score 188" and "Time Penalty 12".
        int seconds = (int)level.GameTimer.count;
        Assert.Equal($"Total Score {200 - seconds}", score.displayText.text);
        Assert.Equal("Sheep Score 200", score.sheepScoreText.text);
        Assert.Equal($"Time Penalty {seconds}", score.timeScoreText.text);
    }

    [Fact]
    public void StarsOverTheirTimeGoAndEveryLineReachesItsValue()
    {
        Tutorial();
        ScoreScript score = Find<ScoreScript>("LevelController1");
        // With the three-star time at 20, the 30-second penalty passed below must leave the third
        // star hidden and the second shown.
        score.threeStarTime = 20;
        // The time argument is -30, yet the line must read "Time Penalty 30", its size without the
        // sign.
        score.ShowScore(170, -30, 200);
        Engine.RunFrames(450);
        Assert.True(score.star2.activeSelf);
        Assert.False(score.star3.activeSelf);
        Assert.Equal("Total Score 170", score.displayText.text);
        Assert.Equal("Sheep Score 200", score.sheepScoreText.text);
        Assert.Equal("Time Penalty 30", score.timeScoreText.text);
    }

    [Fact]
    public void TutorialStartsPausedAndEndTutorialResumesIt()
    {
        LevelController level = PausedTutorial();
        // Right after start, the tutorial panel holds time at 0 with the HUD canvas hidden.
        Assert.Equal(0, Time.timeScale);
        Assert.False(GameObject.Find("UI").transform.Find("Canvas").gameObject.activeSelf);
        level.EndTutorial();
        Engine.RunFrames(3);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseButton"));
        Assert.True(GameObject.Find("UI").transform.Find("Canvas").gameObject.activeSelf);
    }

    [Fact]
    public void MapViewSwapsCamerasAndPausesButNotFromAPausedDogView()
    {
        LevelController level = Tutorial();
        level.SwapCam();
        // Each SwapCam is followed by a frame before the checks; the second call must restore the
        // dog view and time scale 1.
        Engine.RunFrames(1);
        Assert.True(level.mapCam.activeSelf);
        Assert.False(level.dogCam.gameObject.activeSelf);
        Assert.False(level.UI.activeSelf);
        Assert.False(level.pauseButton.activeSelf);
        Assert.Equal(0, Time.timeScale);
        level.SwapCam();
        Engine.RunFrames(1);
        Assert.True(level.dogCam.gameObject.activeSelf);
        Assert.True(level.UI.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // No frame runs here: after PauseTime, SwapCam must refuse at once and keep the dog view.
        level.GetComponent<Pause>().PauseTime();
        level.SwapCam();
        Assert.False(level.mapCam.activeSelf);
        Assert.True(level.dogCam.gameObject.activeSelf);
    }

    [Fact]
    public void PauseHoldsTimeScale()
    {
        // Built on its own, without the tutorial, with one frame run before the first call.
        Pause pause = Scenes.Make("Pause").AddComponent<Pause>();
        Engine.RunFrames(1);
        pause.PauseTime();
        Engine.RunFrames(1);
        Assert.Equal(0, Time.timeScale);
        pause.UnpauseTime();
        Engine.RunFrames(1);
        Assert.Equal(1, Time.timeScale);
        pause.PauseToggle();
        Engine.RunFrames(1);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ClockCountsUpShowsMinutesFadesTheNightTicksAndGoesBackToLevelSelect()
    {
        GameObject clock = Scenes.Make("Timer");
        AudioSource tick = clock.AddComponent<AudioSource>();
        Timer timer = clock.AddComponent<Timer>();
        timer.displayText = Scenes.Make("Clock").AddComponent<Text>();
        timer.displayTextMap = Scenes.Make("Map Clock").AddComponent<Text>();
        timer.NightScreen = Scenes.Make("Night");
        SpriteRenderer night = timer.NightScreen.AddComponent<SpriteRenderer>();
        Engine.RunFrames(25);
        // After 25 frames the night overlay's alpha must be 100/255 ≈ 0.392, checked to two
        // decimals.
        Assert.Equal(100 / 255f, night.color.a, 2);
        Assert.Equal("00:00", timer.displayText.text);
        // 125.7 s is 2 minutes and 5.7 s; both displays must show "02:05", with the fraction
        // dropped.
        timer.count = 125.7f;
        Engine.RunFrames(1);
        Assert.Equal("02:05", timer.displayText.text);
        Assert.Equal("02:05", timer.displayTextMap.text);
        Assert.False(tick.isPlaying);
        // Set just under 180 s, the clock must start its tick within two frames, while at 125.7 s
        // it was silent.
        timer.count = 179.99f;
        Engine.RunFrames(2);
        Assert.True(tick.isPlaying);

        timer.GoToMenu();
        Assert.Equal("Mainmenu", SceneManager.GetActiveScene().name);
        // Fresh sets the flag to false, so true here comes from GoToMenu.
        Assert.True(GAMECOMMON.g_backToLevelSelect);
    }
}
