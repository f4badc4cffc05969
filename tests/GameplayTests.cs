/*
 * Drives the gameplay scene through typed commands and checks steering modes, level setup, the
 * countdown timer, pickups and hazards, revival, pass and fail payouts, the rate-us prompt, level
 * cycling, panel buttons, scene loads and pause. Each test starts in the fresh menu scene that
 * SceneTest builds, so "play" (often after "pick N") loads gameplay, and later commands act on the
 * singletons it creates. Panels are checked by their Y position, with 0 meaning on screen and
 * -1000 meaning moved away. Assertions on tweened panels and time scale come after a "wait" long
 * enough for the change to finish.
 */
using UnityEngine;
using Xunit;

public class GameplayTests : SceneTest
{
    /// <summary>
    /// Looked up on every access rather than cached, so after a reload such as "restart" it reads
    /// whichever instance is current.
    /// </summary>
    static _UIController UI { get { return _UIController.Instance; } }
    static GameObject Car { get { return gameplayController.instance.SelectedCar; } }
    /// <summary>
    /// World Y of a panel, with 0 read as on screen and -1000 as moved away; the two overloads
    /// accept a panel typed as a component or as a GameObject.
    /// </summary>
    static float PanelY(Component panel) { return panel.transform.position.y; }
    static float PanelY(GameObject panel) { return panel.transform.position.y; }

    [Fact]
    public void SteeringStartsOnTheWheelAndSwitches()
    {
        // With empty prefs, gameplay starts with wheel steering on, accelerometer steering off,
        // and the Arrow control shown while Steer is hidden.
        Play("play");
        ControlSelection controls = Find<ControlSelection>();
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.instance.useAccelerometerForSteering);
        Assert.True(controls.Arrow.gameObject.activeSelf);
        Assert.False(controls.Steer.gameObject.activeSelf);

        // "arrows" clears both steering flags and swaps which control is visible; "tilt" then
        // turns on only the accelerometer flag.
        Play("arrows");
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.instance.useAccelerometerForSteering);
        Assert.False(controls.Arrow.gameObject.activeSelf);
        Assert.True(controls.Steer.gameObject.activeSelf);

        Play("tilt");
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering);
    }

    [Fact]
    public void LevelStartsWithTheStoredLevelAndVehicle()
    {
        // Set before "play" so the level reads them when it starts: level 3 and 42 coins, while
        // "pick 2" in the menu selects Car 2, which must stand at Spawn 3.
        _DataManager.Instance.CurrentLevelNo = 3;
        _DataManager.Instance.Coins = 42;
        Play("pick 2", "play");
        gameplayController game = gameplayController.instance;
        Assert.True(Named("Level 3").activeSelf);
        Assert.False(Named("Level 0").activeSelf);
        Assert.Same(Named("Car 2"), Car);
        Assert.False(Named("Car 0").activeSelf);
        Assert.Equal(Named("Spawn 3").transform.position, Car.transform.position);
        Assert.Equal("Parking", UI.mainUI_panel.LevelText.text);
        // StartTimer shows 08:20 and Start's own Timer call takes the first second; repeats follow a second apart.
        Assert.Equal("08:19", UI.mainUI_panel.Timer_Text.text);
        // Coins show the stored 42, and speed and score start at 0 and 0/0 before any driving.
        Assert.Equal("42", game.CoinsUI.text);
        Assert.Equal("0", game.SpeedText.text);
        Assert.Equal("0/0", game.ScoreAchieved.text);

        // With Mode set to 1, the restarted level shows the score as a plain "0" instead of "0/0";
        // the instance is read again because restart reloads the scene.
        PlayerPrefs.SetInt("Mode", 1);
        Play("restart");
        Assert.Equal("0", gameplayController.instance.ScoreAchieved.text);
    }

    [Fact]
    public void TimerTurnsRedForTheLastTwentySecondsAndFailsOnce()
    {
        Play("play");
        gameplayController game = gameplayController.instance;
        // Leaves 0:21 on the clock. After 1.5 s one tick gives 00:20 in the normal colour; by 2.05
        // s the next tick gives 00:19 in red, so red begins below twenty seconds.
        game.minutes = 0;
        game.seconds = 21;
        Play("wait 1.5");
        Assert.Equal("00:20", UI.mainUI_panel.Timer_Text.text);
        Assert.NotEqual(Color.red, UI.mainUI_panel.Timer_Text.color);

        Play("wait 0.55");
        Assert.Equal("00:19", UI.mainUI_panel.Timer_Text.text);
        Assert.Equal(Color.red, UI.mainUI_panel.Timer_Text.color);
        // The fill parent's scale is off 1 just after the red tick and back at 1 half a second
        // later.
        Assert.NotEqual(1f, game.TimeFillImageParent.transform.localScale.x);
        Play("wait 0.5");
        Assert.Equal(1f, game.TimeFillImageParent.transform.localScale.x);

        // Running far past zero leaves the clock at 00:00, logs the failure exactly once, and pays
        // the 250-coin fail reward from 0.
        string output = Play("wait 21", "wait 300");
        Assert.Equal("00:00", UI.mainUI_panel.Timer_Text.text);
        Assert.Equal(1, Count(output, "Level Failed called from UIController"));
        Assert.Equal(250, _DataManager.Instance.Coins);
    }

    [Fact]
    public void ContactsPickUpSaveOpenAndPush()
    {
        // A coin contact adds one coin and hides that coin.
        Play("play", "touch Coin 1");
        Assert.Equal(1, _DataManager.Instance.Coins);
        Assert.False(Named("Coin 1").activeSelf);

        // A checkpoint moves the Revive Point onto itself, a hazard opens the revive panel, and a
        // bumper hit sets the obstacle's velocity to (-20, 20, 5) without counting a win.
        Play("touch Checkpoint");
        Assert.Equal(Named("Checkpoint").transform.position, Named("Revive Point").transform.position);

        Play("touch Hazard");
        Assert.True(Named("Revive Panel").activeSelf);

        Play("hit Bumper");
        Assert.Equal(new Vector3(-20f, 20f, 5f), Named("Obstacle").GetComponent<Rigidbody>().velocity);
        Assert.Equal(0, _EventManager.Instance._winCounter);
    }

    [Fact]
    public void ReviveDrainsHoldsAtTheCheckpointAndReleases()
    {
        // Half a second after the hazard the revive button has drained partway, so its fill lies
        // between 0.5 and 0.99.
        Play("play", "touch Checkpoint", "touch Hazard", "wait 0.5");
        Assert.InRange(Named("Revive Button").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.5f, 0.99f);

        // Reviving shows an incentive ad, closes the panel, and puts the car at the checkpoint
        // with brake and handbrake held at 1.
        string output = Play("touch Coin 2", "revive");
        Assert.Contains("Ad shown: INCENTIVE", output);
        Assert.False(Named("Revive Panel").activeSelf);
        RCC_CarControllerV3 car = Car.GetComponent<RCC_CarControllerV3>();
        Assert.Equal(Named("Checkpoint").transform.position, Car.transform.position);
        Assert.Equal(1f, car.brake);
        Assert.Equal(1f, car.handbrakeInput);
        // The hold lasts four seconds: brake is still 1 at 3.9 s and both inputs are 0 at 4.0 s.
        Play("wait 3.9");
        Assert.Equal(1f, car.brake);
        Play("wait 0.1");
        Assert.Equal(0f, car.brake);
        Assert.Equal(0f, car.handbrakeInput);
    }

    [Fact]
    public void ReviveTimeoutFailsTheLevelOnce()
    {
        // An unanswered revive panel closes within 16 s and fails the level once; a second hazard
        // after that failure logs no further failure.
        string output = Play("play", "touch Hazard", "wait 16");
        Assert.False(Named("Revive Panel").activeSelf);
        Assert.Equal(1, Count(output, "Level Failed called from UIController"));

        output = Play("touch Hazard", "wait 16");
        Assert.Equal(0, Count(output, "Level Failed called from UIController"));
    }

    [Fact]
    public void PassingAndFailingPayAndShowTheirPanels()
    {
        // Passing level 2 pays 500 coins from 0, raises the pass panel to Y 0, sets LevelsUnlocked
        // to 3, hides Controls, shows both ads and submits 500 to the leaderboard.
        _DataManager.Instance.CurrentLevelNo = 2;
        string output = Play("play", "touch Finish", "wait 0.5");
        Assert.Equal(500, _DataManager.Instance.Coins);
        Assert.Equal(0f, PanelY(UI.levelPassed_panel));
        Assert.Equal(3, _DataManager.Instance.LevelsUnlocked);
        Assert.False(Named("Controls").activeSelf);
        Assert.Contains("Ad shown: MAINMENU", output);
        Assert.Contains("*** GAMEPLAY AD SHOWN ***", output);
        Assert.Contains("Leaderboard score submitted: 500", output);

        // A second contact with the wall does not fail the level again.
        output = Play("restart", "hit Wall", "hit Wall", "wait 0.5");
        // The fail pays 250 more (500 + 250 = 750), raises the game-over panel, and the reloaded
        // pass panel stays at -1000.
        Assert.Equal(1, Count(output, "Level Failed called from UIController"));
        Assert.Equal(750, _DataManager.Instance.Coins);
        Assert.Equal(0f, PanelY(UI.gameOver_panel));
        Assert.Equal(-1000f, PanelY(UI.levelPassed_panel));
        Assert.Contains("Ad shown: MAINMENU", output);
        Assert.Contains("*** GAMEPLAY AD SHOWN ***", output);
    }

    [Fact]
    public void EveryThirdResultShowsRateUsThenThePassPanel()
    {
        // The third result (pass, fail, pass) shows the rate panel instead of the pass panel, and
        // the second pass is not yet paid: 500 + 250 = 750.
        Play("play", "touch Finish", "restart", "hit Wall", "restart", "touch Finish", "wait 0.5");
        Assert.Equal(0f, PanelY(UI.Rate_US_Panel));
        Assert.Equal(-1000f, PanelY(UI.levelPassed_panel));
        Assert.Equal(750, _DataManager.Instance.Coins);

        // The rate panel's own slowdown comes 0.7 s after it; a tap before then is slowed by it.
        Play("wait 0.5", "later", "wait 0.5");
        // After "later" the rate panel leaves, the pass panel appears, and the held pass is paid:
        // 750 + 500 = 1250.
        Assert.Equal(-1000f, PanelY(UI.Rate_US_Panel));
        Assert.Equal(0f, PanelY(UI.levelPassed_panel));
        Assert.Equal(1250, _DataManager.Instance.Coins);
    }

    [Fact]
    public void RateUsShowsTheFailPanelAndIsNotOfferedAgain()
    {
        // Choosing rate-us on the third failure stores RateUs as 1, moves the rate panel away,
        // shows the fail panel, and leaves the coins at 3 × 250 = 750.
        Play("play", "hit Wall", "restart", "hit Wall", "restart", "hit Wall", "rateus", "wait 0.5");
        Assert.Equal(1, _DataManager.Instance.RateUs);
        Assert.Equal(-1000f, PanelY(UI.Rate_US_Panel));
        Assert.Equal(0f, PanelY(UI.gameOver_panel));
        Assert.Equal(750, _DataManager.Instance.Coins);

        // Three more failures show the fail panel with no rate panel, since the test expects
        // rate-us not to be offered again.
        Play("restart", "hit Wall", "restart", "hit Wall", "restart", "hit Wall", "wait 0.5");
        Assert.Equal(-1000f, PanelY(UI.Rate_US_Panel));
        Assert.Equal(0f, PanelY(UI.gameOver_panel));
    }

    [Fact]
    public void NextLevelCyclesThroughLevelsZeroToSix()
    {
        // Starting at level 5, "nextlevel" goes to 6 and then wraps to 0, which is also stored as
        // CurrentLevelNo.
        _DataManager.Instance.CurrentLevelNo = 5;
        Play("play", "nextlevel");
        Assert.True(Named("Level 6").activeSelf);
        Play("nextlevel");
        Assert.Equal(0, _DataManager.Instance.CurrentLevelNo);
        Assert.True(Named("Level 0").activeSelf);
    }

    [Fact]
    public void PanelButtonsMoveThePanelsAndRestoreTime()
    {
        // Two seconds after a failure time runs at 0.01; "failaway" and "adsdone" each restore 1
        // and move the fail panel away.
        Play("play", "hit Wall", "wait 2");
        Assert.Equal(0.01f, Time.timeScale);
        Play("failaway", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(-1000f, PanelY(UI.gameOver_panel));

        Play("restart", "hit Wall", "wait 2", "adsdone", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(-1000f, PanelY(UI.gameOver_panel));

        // "ok" moves the objective panel away, and "objective" sets its text and brings it back to
        // Y 0.
        Play("ok", "wait 0.5");
        Assert.Equal(-1000f, PanelY(UI.Objective_Panel));
        Play("objective Find the bay", "wait 0.5");
        Assert.Equal("Find the bay", UI.Objective_Panel.objective_text.text);
        Assert.Equal(0f, PanelY(UI.Objective_Panel));

        // "away level_passed" moves the pass panel off, and "away nothing", naming no panel,
        // leaves it there.
        Play("touch Finish", "away level_passed", "wait 0.5");
        Assert.Equal(-1000f, PanelY(UI.levelPassed_panel));
        Play("away nothing", "wait 0.5");
        Assert.Equal(-1000f, PanelY(UI.levelPassed_panel));

        // "go" restores time scale 1 from 0.5 and sets loadNo to 1.
        Time.timeScale = 0.5f;
        Play("go");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, _DataManager.Instance.loadNo);
    }

    [Fact]
    public void SceneButtonsLoadTheirScenes()
    {
        // "restart" shows the counter ad and "reviveads" the incentive ad, and both leave a
        // gameplay controller in place.
        Assert.Contains("Ad shown: counter", Play("play", "restart"));
        Assert.NotNull(gameplayController.instance);
        Assert.Contains("Ad shown: INCENTIVE", Play("reviveads"));
        Assert.NotNull(gameplayController.instance);
        Play("mainmenu");
        Assert.NotNull(Find<PlayerSelection>());
        // Uses == rather than Assert.Null so that Unity's overloaded equality counts the destroyed
        // controller as null once the menu has loaded.
        Assert.True(gameplayController.instance == null);
    }

    [Fact]
    public void PauseMutesAudioWhereResultPanelsDoNot()
    {
        // One second after passing, time runs at 0.01 but the car's audio is not muted.
        string output = Play("play", "touch Finish", "wait 1");
        Assert.Equal(0.01f, Time.timeScale);
        Assert.False(Car.GetComponent<AudioSource>().mute);

        // Time stays slowed across the load until the objective panel is dismissed.
        output = Play("restart", "ok", "pause", "wait 0.4");
        Assert.Contains("Ad shown: counter", output);
        // Pausing sets the state and raises the panel at once, yet time is still 1 at 0.4 s; by
        // 0.5 s it is 0.01 and the car is muted.
        Assert.Equal(eGameState.GamePause, _GameManager.Instance.currentGameState);
        Assert.Equal(0f, PanelY(UI.pause_panel));
        Assert.Equal(1f, Time.timeScale);
        Play("wait 0.1");
        Assert.Equal(0.01f, Time.timeScale);
        Assert.True(Car.GetComponent<AudioSource>().mute);

        // Resuming restores time 1, unmutes the car, returns to Gameplay and moves the pause panel
        // away.
        Play("resume", "wait 0.4");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Car.GetComponent<AudioSource>().mute);
        Assert.Equal(eGameState.Gameplay, _GameManager.Instance.currentGameState);
        Assert.Equal(-1000f, PanelY(UI.pause_panel));

        // A resume before the pause's slowdown cancels it.
        Play("pause", "wait 0.2", "resume", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
    }
}
