/*
 * Reads commands from standard input until it ends, turns each into the call a player's tap or
 * contact would cause on the loaded scene's scripts, then advances the engine loop by one frame.
 * Start has to run first: it registers the scene builders and queues the menu, which the first
 * Step builds. Each command looks up the menu, gameplay controller, control selector and named
 * object afresh, so it acts on whatever scene is current. A command whose scene is not loaded, or
 * whose argument fails to parse, prints the help text instead.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the game: builds the scenes, starts in the menu and turns each typed line
/// into the tap or contact a player would make, stepping a frame after each.
/// </summary>
public static class Program
{
    const string Help = "menu: next, prev, pick N, buy, play\n"
        + "gameplay: touch NAME, hit NAME, revive, wheel, arrows, tilt, pause, resume, nextlevel, restart, mainmenu,\n"
        + "  reviveads, adsdone, rateus, later, failaway, away NAME, ok, objective TEXT, go, removeads\n"
        + "anywhere: wait SECONDS, show";

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MyMenu");
        // LoadScene only queues the scene; this Step builds it and runs the menu scripts' Start
        // and first Update.
        EngineLoop.Step();
    }

    public static void Do(string line)
    {
        // Splitting at the first space only keeps names with spaces whole: "away Pause Panel"
        // gives the command "away" and the argument "Pause Panel".
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        // Only components on active objects are found, so a hidden or unloaded menu counts as
        // absent and its commands fall through to the help text.
        PlayerSelection menu = UnityEngine.Object.FindObjectsOfType<PlayerSelection>().FirstOrDefault();
        gameplayController game = UnityEngine.Object.FindObjectsOfType<gameplayController>().FirstOrDefault();
        _UIController ui = _UIController.Instance;
        GameObject car = game == null ? null : game.SelectedCar;
        ControlSelection controls = UnityEngine.Object.FindObjectsOfType<ControlSelection>().FirstOrDefault();
        GameObject named = GameObject.Find(arg);
        Collider thing = named == null ? null : named.GetComponent<Collider>();
        switch (words[0])
        {
            case "next" when menu != null: menu.Next(); break;
            case "prev" when menu != null: menu.Previous(); break;
            // The range check uses the vehicle array's length: with four vehicles "pick 3" selects
            // and "pick 4" prints the help text.
            case "pick" when menu != null && int.TryParse(arg, out int n) && n >= 0 && n < menu._Player.Length: menu.SetValue(n); break;
            case "buy" when menu != null: menu.BuyPlayer(); break;
            case "play" when menu != null: SceneManager.LoadScene("Scene_Gameplay"); break;
            case "touch" when game != null && thing != null:
                // The car is put on the object first, then its scripts get OnTriggerEnter with
                // that object's collider.
                car.transform.position = thing.transform.position;
                car.SendMessage("OnTriggerEnter", thing);
                break;
            case "hit" when game != null && thing != null: car.SendMessage("OnCollisionEnter", new Collision(thing)); break;
            // The revive button sits under a panel that the scene builds hidden, so this command
            // only works once that panel has been shown.
            case "revive" when game != null && GameObject.Find("Revive Button") != null: car.GetComponent<GameplayScript>().OnReviveCalled(); break;
            case "wheel" when controls != null: controls.SteerSelect(); break;
            case "arrows" when controls != null: controls.ArrowSelect(); break;
            case "tilt" when controls != null: controls.TiltSelect(); break;
            case "pause" when game != null: ui.Toggle_Pause(true); break;
            case "resume" when game != null: ui.Toggle_Pause(false); break;
            case "nextlevel" when game != null: ui.Next_Level(); break;
            case "restart" when game != null: ui.Restart_Game(); break;
            case "mainmenu" when game != null: ui.Main_Menu(); break;
            case "reviveads" when game != null: ui.Revive(); break;
            case "adsdone" when game != null: ui.ReviveFunctionality(); break;
            case "rateus" when game != null: ui.RateUs(); break;
            case "later" when game != null: ui.Rateus_Panel_Away(); break;
            case "failaway" when game != null: ui.FailPannelAway(); break;
            case "away" when game != null: ui.Move_Away_Panels(arg); break;
            case "ok" when game != null: ui.OK_Objective_Panel(); break;
            case "objective" when game != null: ui.Show_Checkpoint_Panel(arg); break;
            case "go" when game != null: game.ObjectivePannelCheck(); break;
            case "removeads" when game != null: ui.Buy_Item(); break;
            // Invariant culture makes "0.5" parse the same everywhere; Wait steps Math.Round(0.5 *
            // 60) = 30 frames, and the Step below adds one more.
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds): EngineLoop.Wait(seconds); break;
            case "show": Show(); break;
            default: Console.WriteLine(Help); break;
        }
        // Every line, the help case included, advances one frame, so Starts, Updates, due invokes
        // and tweens run before the next command.
        EngineLoop.Step();
    }

    static void Show()
    {
        foreach (GameObject o in EngineLoop.Objects.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            // Text wins over Image and Image over Button, so each object prints one detail at
            // most: an image filled to 0.25 prints " fill 0.25".
            string detail = text != null ? " text \"" + text.text + "\" " + text.color
                : image != null ? " fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture)
                : o.GetComponent<Button>() != null ? " button shown" : "";
            Console.WriteLine(o.name + " at " + o.transform.position + detail);
        }
    }
}
