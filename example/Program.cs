using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the Unity engine's part: loads each scene, builds its objects, presses what a player
// would press and runs the frames. What the game does is the scripts' own doing.
SceneManager.LoadScene("Mainmenu");
MainMenuLoad menu = Scenes.BuildMenu();
Engine.RunFrames(3);
Console.WriteLine("Level buttons shown: " + Shown(menu));
DummyMusicController sliders = menu.GetComponent<DummyMusicController>();
sliders.SetMasterLevel(1);
sliders.SetMusicLevel(0.5f);
sliders.SetEffectsLevel(0);
Scenes.Mixer.GetFloat("MusicVolume", out float musicVolume);
Scenes.Mixer.GetFloat("EffectsVolume", out float effectsVolume);
Console.WriteLine($"Music at {musicVolume:F1} dB, effects at {effectsVolume:F1} dB");

menu.GetComponent<Menu>().PlayLevel1();
LevelController level = Scenes.BuildTutorial();
Contacts.Run(5);
level.EndTutorial();
Contacts.Run(1);
GameObject dog = GameObject.Find("Dog");
GameObject[] sheep = { GameObject.Find("Sheep"), GameObject.Find("Yellow Sheep") };
Report();
Input.SetTouches(new Touch { position = new Vector2(625, 324) });
Contacts.Run(25);
Input.SetTouches();
Contacts.Run(1);
Report();
level.SetBarkingTrue();
Contacts.Run(5);
level.SetBarkingFalse();
for (int i = 0; i < 3; i++)
{
    Contacts.Run(50);
    Report();
}
Contacts.Run(500);
ScoreScript score = level.GetComponent<ScoreScript>();
Console.WriteLine($"{score.displayText.text}, {score.sheepScoreText.text}, {score.timeScoreText.text}");
Console.WriteLine("Stars shown: " + string.Join(", ", new[] { score.star1, score.star2, score.star3 }.Where(s => s.activeSelf).Select(s => s.name)));

level.GetComponent<Menu>().BacktoMenu();
menu = Scenes.BuildMenu();
Engine.RunFrames(3);
Console.WriteLine("Level buttons shown: " + Shown(menu));
Console.WriteLine(menu.levelSelect.activeSelf ? "Opened on level select" : "Opened on the main menu");

static string Shown(MainMenuLoad menu) => string.Join(", ", menu.levelButtons.Where(b => b.activeSelf).Select(b => b.name).DefaultIfEmpty("none"));

void Report()
{
    Win_Condition pen = GameObject.Find("yellow Pen").GetComponent<Win_Condition>();
    Text count = pen.displayText.GetComponent<Text>();
    Console.WriteLine($"clock {level.GameTimer.displayText.text}, pen needs {count?.text ?? "none"}, gate at {(Vector2)pen.gate.transform.position}, "
        + $"dog at {(Vector2)dog.transform.position}, sheep at {string.Join(" and ", sheep.Select(s => (Vector2)s.transform.position))} "
        + $"({string.Join(", ", sheep.Select(s => s.GetComponent<Sheep>().string_color))})");
}
