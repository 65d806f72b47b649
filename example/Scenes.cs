using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The scenes' objects, built in code with the values the inspector would give them, since scenes
/// are not written.
/// </summary>
public static class Scenes
{
    static readonly string[] colors = { "red", "blue", "yellow", "orange", "purple", "green", "pink" };

    /// <summary>The mixer is an asset: every scene's MusicController shares it.</summary>
    public static readonly AudioMixer Mixer = new AudioMixer();

    public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.position = position;
        return made;
    }

    /// <summary>Gives every colour field (red, redCircle, ...) a blank sprite of that name.</summary>
    static void Paint(object target, string suffix = "")
    {
        foreach (string color in colors)
        {
            target.GetType().GetField(color + suffix).SetValue(target, new Sprite(color + suffix));
        }
    }

    /// <summary>The "Mainmenu" scene: music, sliders, menu buttons and the level select.</summary>
    public static MainMenuLoad BuildMenu()
    {
        GameObject music = Make("MusicController", "Music");
        MusicController controller = music.AddComponent<MusicController>();
        controller.mixer = Mixer;
        controller.Menu_Music = music.AddComponent<AudioSource>();
        controller.Game_Music = music.AddComponent<AudioSource>();
        controller.SheepAmbi = music.AddComponent<AudioSource>();
        controller.chime = music.AddComponent<AudioSource>();
        controller.Self = music;

        GameObject menu = Make("Menu");
        menu.AddComponent<DummyMusicController>();
        menu.AddComponent<Menu>();
        MainMenuLoad load = menu.AddComponent<MainMenuLoad>();
        load.mainMenu = Make("Main Menu");
        load.levelSelect = Make("Level Select");
        load.levelSelect.SetActive(false);
        load.levelButtons = Enumerable.Range(1, 5).Select(i => Make("Level " + i, parent: load.levelSelect)).ToArray();
        load.levelBlank = Enumerable.Range(1, 5).Select(i => Make("Blank " + i, parent: load.levelSelect)).ToArray();
        return load;
    }

    /// <summary>
    /// "Tutorial 1": the LevelController with its HUD and cameras, the clock, the dog and its stick,
    /// a default and a yellow sheep, a yellow puddle and a yellow pen for two sheep.
    /// </summary>
    public static LevelController BuildTutorial()
    {
        Contacts.Clear();
        GameObject ui = Make("UI");
        GameObject hud = Make("Canvas", parent: ui);
        GameObject pauseButton = Make("PauseButton", parent: Make("Canvas", parent: Make("Pauseprefab", parent: ui)));
        GameObject dogCam = Make("Dog Camera", "MainCamera", position: new Vector3(0, 0, -10));
        dogCam.AddComponent<Camera>();
        GameObject mapCam = Make("Map Camera", position: new Vector3(0, 0, -20));
        mapCam.AddComponent<Camera>();

        GameObject controller = Make("LevelController1", "GameController");
        LevelController level = controller.AddComponent<LevelController>();
        Pause pause = controller.AddComponent<Pause>();
        ScoreScript score = controller.AddComponent<ScoreScript>();
        Menu menu = controller.AddComponent<Menu>();
        level.dogCam = dogCam.GetComponent<Camera>();
        level.mapCam = mapCam;
        level.UI = hud;
        level.pauseButton = pauseButton;
        level.START_PAUSED = true;
        level.endOfLevelJingle = controller.AddComponent<AudioSource>();
        level.Victory.AddListener(pause.PauseTime);
        level.Victory.AddListener(menu.saveLevel);
        GameObject panel = Make("Score Panel", parent: ui);
        score.displayText = Make("Total Score", parent: panel).AddComponent<Text>();
        score.sheepScoreText = Make("Sheep Score", parent: panel).AddComponent<Text>();
        score.timeScoreText = Make("Time Penalty", parent: panel).AddComponent<Text>();
        score.star1 = Make("Star 1", parent: panel);
        score.star2 = Make("Star 2", parent: panel);
        score.star3 = Make("Star 3", parent: panel);
        score.twoStarTime = 60;
        score.threeStarTime = 30;

        GameObject clock = Make("Timer");
        clock.AddComponent<AudioSource>();
        level.GameTimer = clock.AddComponent<Timer>();
        level.GameTimer.displayText = Make("Clock", parent: hud).AddComponent<Text>();
        level.GameTimer.displayTextMap = Make("Map Clock", parent: mapCam).AddComponent<Text>();
        level.GameTimer.NightScreen = Make("Night");
        level.GameTimer.NightScreen.AddComponent<SpriteRenderer>();

        GameObject dog = Make("Dog", "Dog", position: new Vector3(-4, 0, 0));
        dog.AddComponent<Rigidbody2D>();
        dog.AddComponent<Animator>();
        dog.AddComponent<Collider2D>();
        Dog barker = dog.AddComponent<Dog>();
        barker.dogBark = dog.AddComponent<AudioSource>();
        barker.dogBark1 = dog.AddComponent<AudioSource>();
        barker.dogBark2 = dog.AddComponent<AudioSource>();
        barker.dogBark3 = dog.AddComponent<AudioSource>();
        barker.dogBark4 = dog.AddComponent<AudioSource>();
        Contacts.Add(dog, 2);
        Make("Joystick", parent: Make("Joystick Base", position: new Vector3(-5, -2, 0)), position: new Vector3(-5, -2, 0)).AddComponent<Joystick>();

        Contacts.Add(MakeSheep("Sheep", "default", new Vector3(2, 0.5f, 0)).gameObject, 0.5f);
        Contacts.Add(MakeSheep("Yellow Sheep", "yellow", new Vector3(2, -0.5f, 0)).gameObject, 0.5f);
        GameObject puddle = Make("Yellow Puddle", "Puddle", position: new Vector3(8, 0, 0));
        puddle.AddComponent<SpriteRenderer>();
        puddle.AddComponent<Collider2D>();
        Puddle colour = puddle.AddComponent<Puddle>();
        colour.set_color = "yellow";
        Paint(colour);
        Contacts.Add(puddle, 1);
        Contacts.Add(MakePen("yellow", 2, new Vector3(16, 0, 0), level).gameObject, 1.5f);
        return level;
    }

    public static Sheep MakeSheep(string name, string color, Vector3 position)
    {
        GameObject body = Make(name, "Sheep", position: position);
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>();
        body.AddComponent<AudioSource>();
        Sheep sheep = body.AddComponent<Sheep>();
        sheep.string_color = color;
        sheep.sheepNoMove = body.AddComponent<AudioSource>();
        Paint(sheep);
        Make("Dog Collider", parent: body, position: position);
        Make("WallCollider", parent: body, position: position);
        sheep.arrow = Make("Arrow", parent: body, position: position);
        sheep.arrow.AddComponent<SpriteRenderer>();
        return sheep;
    }

    public static Win_Condition MakePen(string color, int required, Vector3 position, LevelController level)
    {
        GameObject body = Make(color + " Pen", position: position);
        body.AddComponent<Collider2D>();
        Win_Condition pen = body.AddComponent<Win_Condition>();
        pen.m_string_color = color;
        pen.required_sheep = required;
        pen.level = level;
        pen.gate = Make("Gate", parent: body, position: position + new Vector3(-1.5f, 0, 0));
        pen.gate.AddComponent<SpriteRenderer>();
        pen.gateTarget = Make("Gate Target", parent: body, position: position + new Vector3(-1.5f, 2, 0));
        pen.gateSpeed = 5;
        pen.goodParticle = body.AddComponent<ParticleSystem>();
        pen.displayText = Make("Count", parent: body).AddComponent<Text>();
        Make("Circle", parent: Make("GateInfo", parent: Make("DogBlocker", parent: body))).AddComponent<SpriteRenderer>();
        Paint(pen);
        Paint(pen, "Circle");
        return pen;
    }
}
