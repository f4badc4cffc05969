/*
 * Registers a builder for each of two scene names; when the engine loop loads one, its builder
 * creates that scene's objects, attaches the scripts and fills their public fields. Builders run
 * only from EngineLoop.Step after a LoadScene, on an emptied object list, so each load makes fresh
 * objects. Make places a named, tagged and optionally parented object, and Ui adds one component
 * to a new object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes as the Unity editor lays them out: the objects, their components and
/// the public fields the scripts read.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineLoop.RegisterScene("MyMenu", BuildMenu);
        EngineLoop.RegisterScene("Scene_Gameplay", BuildGameplay);
    }

    static GameObject Make(string name, float x = 0f, float y = 0f, float z = 0f, string tag = "Untagged", GameObject parent = null)
    {
        GameObject thing = new GameObject(name);
        thing.tag = tag;
        thing.transform.position = new Vector3(x, y, z);
        // The parent link makes the child inactive whenever its parent is, which is how the revive
        // button is hidden with its panel; the position set above is left as it is.
        thing.transform.parent = parent == null ? null : parent.transform;
        return thing;
    }

    /// <summary>
    /// The object is made at the origin with the default tag.
    /// </summary>
    static T Ui<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Make(name, parent: parent).AddComponent<T>();
    }

    static void BuildMenu()
    {
        GameObject garage = Make("Garage");
        garage.AddComponent<AudioSource>();
        PlayerSelection selection = garage.AddComponent<PlayerSelection>();
        selection._Player = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // All four vehicles start at x = 10, where Out Right is placed.
            selection._Player[i] = Make("Vehicle " + i, x: 10f);
        }
        // Vehicles, prices and owned flags line up by index: entry 2 is "Vehicle 2", 1000 and
        // false, and only entry 0 starts owned.
        selection.UnicornPrice = new List<int> { 0, 500, 1000, 2000 };
        selection.isBuy = new bool[] { true, false, false, false };
        selection.OutLeft = Make("Out Left", x: -10f).transform;
        selection.Inner = Make("Inner").transform;
        selection.OutRight = Make("Out Right", x: 10f).transform;
        selection.cam = Make("Camera", y: 2f, z: -8f).transform;
        selection.PriceText = Ui<Text>("Price");
        selection.CoinsTxt = Ui<Text>("Coins");
        selection.Bar1 = Ui<Image>("Speed Bar");
        selection.Bar2 = Ui<Image>("Handling Bar");
        selection.Bar3 = Ui<Image>("Brakes Bar");
        selection.Bar4 = Ui<Image>("Power Bar");
        selection.PlayButton = Ui<Button>("Play");
        selection.BuyPanel = Make("Buy Panel");
        selection.UnsufficientBalance = Ui<Text>("Insufficient Balance");
        selection.UnsufficientBalance.text = "Not enough coins";
        selection.UnsufficientBalance.gameObject.SetActive(false);
        selection.InApp1 = Ui<Button>("Offer 1");
        selection.InApp2 = Ui<Button>("Offer 2");
        selection.InApp3 = Ui<Button>("Offer 3");
        selection.Zoom = new AudioClip { name = "Zoom" };
    }

    static void BuildGameplay()
    {
        const float away = -1000f;
        // The scene is active, so AddComponent runs _UIController's Awake and OnEnable right here,
        // before any of the fields below are set; its Start waits for the first Step.
        _UIController ui = Make("UI").AddComponent<_UIController>();
        ui._samplePanelPosition = Make("Panel On Screen").transform;
        ui._sampleAwayPosition = Make("Panel Away", y: away).transform;
        ui.MainCamera = Make("Camera", y: 5f, z: -10f);
        ui.mainUI_panel = Ui<MainUI_ViewPresenter>("Main UI");
        ui.mainUI_panel.Timer_Text = Ui<Text>("Timer", ui.mainUI_panel.gameObject);
        ui.mainUI_panel.LevelText = Ui<Text>("Level Name", ui.mainUI_panel.gameObject);
        // Panels made at y = -1000 start at the Panel Away position, while Main UI and the
        // objective panel start at the origin, where Panel On Screen is.
        ui.levelPassed_panel = Make("Level Complete Panel", y: away).AddComponent<LevelComplete_ViewPresenter>();
        ui.levelPassed_panel._removeAds = Ui<Button>("Remove Ads (Level Complete)", ui.levelPassed_panel.gameObject);
        ui.gameOver_panel = Make("Game Over Panel", y: away).AddComponent<Gameover_ViewPresenter>();
        ui.gameOver_panel._removeAds = Ui<Button>("Remove Ads (Game Over)", ui.gameOver_panel.gameObject);
        ui.pause_panel = Make("Pause Panel", y: away);
        ui.Objective_Panel = Ui<ObjectivePanel_ViewPresenter>("Objective Panel");
        ui.Objective_Panel.objective_text = Ui<Text>("Objective", ui.Objective_Panel.gameObject);
        ui.Objective_Panel.objective_text.text = "Park the car in the marked bay";
        ui.Rate_US_Panel = Make("Rate Us Panel", y: away);
        Make("Ads").AddComponent<_AdsManager>();

        // Its Start runs before ControlSelection's, which then turns on wheel steering.
        gameplayController game = Make("Parking").AddComponent<gameplayController>();
        // Levels and spawn points are parallel arrays of ten; spawn i sits at x = i * 100, so
        // spawn 3 is at x = 300.
        game.Levels = new GameObject[10];
        game.LevelPositions = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            game.Levels[i] = Make("Level " + i);
            game.LevelPositions[i] = Make("Spawn " + i, x: i * 100f);
        }
        game.Env = new GameObject[] { Make("City"), Make("Desert"), Make("Snowfield") };
        game.CoinsUI = Ui<Text>("Coins", ui.mainUI_panel.gameObject);
        game.ScoreAchieved = Ui<Text>("Score", ui.mainUI_panel.gameObject);
        game.SpeedText = Ui<Text>("Speed", ui.mainUI_panel.gameObject);
        game.timePannel = Make("Time Panel", parent: ui.mainUI_panel.gameObject);
        // The time panel and the fill image's parent are the same object.
        game.TimeFillImageParent = game.timePannel;
        game.RainEffect = Make("Rain");
        game.SnowEffect = Make("Snow");

        ControlSelection controls = Make("Controls").AddComponent<ControlSelection>();
        controls.Arrow = Ui<Button>("Arrow Button", controls.gameObject);
        controls.Steer = Ui<Button>("Steer Button", controls.gameObject);

        GameObject revivePanel = Make("Revive Panel");
        Image reviveButton = Ui<Image>("Revive Button", revivePanel);
        // Hiding the panel also hides its child button, so GameObject.Find("Revive Button")
        // returns null until the panel is shown again.
        revivePanel.SetActive(false);
        GameObject revivePoint = Make("Revive Point");
        game.Cars = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            game.Cars[i] = Make("Car " + i);
            // As with the UI script, each car's GameplayScript runs Awake and OnEnable as it is
            // added, before the fields below are filled.
            GameplayScript driving = game.Cars[i].AddComponent<GameplayScript>();
            // All four cars share one revive point, one control object and one revive panel.
            driving.ResetPosition = revivePoint;
            driving.Pan = controls.gameObject;
            driving.RevivePannel = revivePanel;
            driving.ReviveButton = reviveButton.gameObject;
            driving.PassSound = new AudioClip { name = "Pass" };
            game.Cars[i].AddComponent<RCC_CarControllerV3>();
            game.Cars[i].AddComponent<Rigidbody>();
            game.Cars[i].AddComponent<AudioSource>();
        }

        // Each contact target is a collider on its own tagged object, spaced along x from 5 to 60;
        // the host's touch and hit commands find them by name.
        Make("Coin 1", x: 5f, tag: "Coins").AddComponent<Collider>();
        Make("Coin 2", x: 10f, tag: "Coins").AddComponent<Collider>();
        Make("Checkpoint", x: 20f, tag: "Ball").AddComponent<Collider>();
        Make("Hazard", x: 30f, tag: "Damage").AddComponent<Collider>();
        Make("Wall", x: 40f, tag: "Damage").AddComponent<Collider>();
        GameObject obstacle = Make("Obstacle", x: 50f);
        obstacle.AddComponent<Rigidbody>();
        // The bumper carries the collider while its parent holds the Rigidbody, so a hit on the
        // bumper reports the bumper as the collision's object.
        Make("Bumper", x: 50f, tag: "Blue", parent: obstacle).AddComponent<Collider>();
        Make("Finish", x: 60f, tag: "Pass").AddComponent<Collider>();
    }
}
