// Builds the game's scenes in code, as the editor laid them out: scene 0 (the main menu, empty here)
// and scene 1, the level scene, with each object named after the fields that hold it.
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
    /// <summary>
    /// Stores a builder per scene index in Engine.Scenes. Application.LoadLevel clears the objects
    /// and runs the stored builder, so this must run before the first LoadLevel. Scene 0 builds
    /// nothing.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes[0] = () => { };
        Engine.Scenes[1] = Build;
    }

    /// <summary>
    /// Every new GameObject adds itself to the engine's object list, so whatever Make creates
    /// belongs to the scene being built. x sets only the local x; an object made inactive gets no
    /// Awake or Start until it is switched on.
    /// </summary>
    static GameObject Make(string name, bool active = true, float x = 0)
    {
        var made = new GameObject(name);
        made.SetActive(active);
        made.transform.localPosition = new Vector3(x, 0, 0);
        return made;
    }

    /// <summary>
    /// Each sound sits on an object of its own, so it can be found by that name.
    /// </summary>
    static AudioSource Sound(string name) => Make(name).AddComponent<AudioSource>();

    static void Build()
    {
        GameObject gc = Make("GC");
        // FindGameObjectWithTag finds only active objects, so a lookup of GC by this tag needs it
        // to stay active.
        gc.tag = "GC";
        var touch = gc.AddComponent<HeliTouchController>();
        var play = gc.AddComponent<GamePlayScript>();

        GameObject helicopter = Make("Helicopter");
        var body = helicopter.AddComponent<Rigidbody>();
        var flight = helicopter.AddComponent<HelicopterController>();
        flight.HelicopterSound = helicopter.AddComponent<AudioSource>();
        // The one Rigidbody is held by all three scripts, so they read and move the same body.
        flight.HelicopterModel = touch.HelicopterModel = play.Player = body;
        flight.MainRotorController = Make("MainRotor").AddComponent<HeliRotorController>();
        flight.SubRotorController = Make("SubRotor").AddComponent<HeliRotorController>();

        GameObject camera = Make("MainCamera");
        camera.AddComponent<RadarSystem>();
        flight.MainCamera = play.MainCamera = camera;
        play.timerText = Make("Timer").AddComponent<Text>();
        // One background source, shared by both scripts, is marked playing while the scene is
        // still being built, before any Start runs.
        play.BGsound = flight.BG = Sound("BGsound");
        play.BGsound.Play();
        play.LevelFail = flight.LevelFail = Sound("LevelFail");
        flight.LevelWin = Sound("LevelWin");
        flight.ExplosionSound = Sound("ExplosionSound");

        play.HelpScreen = Make("HelpScreen");
        // Objects placed at x = -850 start off to the side; a test finds GameoverDialog at x 0
        // after the game ends.
        play.PauseScreen = Make("PauseScreen", false, -850);
        play.GameoverDialog = flight.GameOver = Make("GameoverDialog", true, -850);
        // Also kept in a local, because the tutorial on Level1 needs the same dialog.
        GameObject winDialog = flight.Windialog = Make("WinDialog");
        play.LevelPre1 = Make("LevelPre1", true, -850);
        play.LevelPre2 = Make("LevelPre2", true, -850);
        play.LevelPre3 = Make("LevelPre3", true, -850);
        play.LevelPre4 = Make("LevelPre4", true, -850);
        play.LevelPre5 = Make("LevelPre5", true, -850);
        play.LevelPre6 = Make("LevelPre6", true, -850);
        play.RadarText = Make("RadarText", false);

        GameObject msgPanel = Make("MsgPanel", false);
        // The eight instruction objects and their panel start inactive; only the tutorial holds
        // them.
        var inst = new GameObject[8];
        for (int i = 0; i < inst.Length; i++)
            inst[i] = Make("Inst" + i, false);

        flight.notification = Make("notification");
        flight.levelend = Make("levelend");
        flight.level2 = Make("level2");
        flight.level3 = Make("level3");
        flight.level4 = Make("level4");
        flight.level5 = Make("level5");
        flight.level6 = Make("level6");
        flight.NextBtn = Make("NextBtn");
        flight.Blast = Make("Blast", false);
        flight.characters = new GameObject[5];
        for (int i = 0; i < flight.characters.Length; i++)
            flight.characters[i] = Make("characters" + i);

        // Level1 carries the tutorial and is shared with the touch script. It is made after every
        // object the tutorial is given.
        play.Level1 = touch.Level1 = Make("Level1");
        var tutorial = play.Level1.AddComponent<GameTutorial>();
        tutorial.Inst = inst;
        tutorial.MsgPanel = msgPanel;
        tutorial.WinDialog = winDialog;
        tutorial.MainCamera = camera;
        play.Level2 = Make("Level2");
        play.Level3 = Make("Level3");
        play.Level4 = Make("Level4");
        play.Level5 = Make("Level5");
        play.Level6 = Make("Level6");
    }
}
