/*
 * Tests the menu layer through Unity's scene manager. Each test builds a Menu or main-menu object,
 * calls its public methods or sets its flags, and advances frames with Engine.RunFrames. It then
 * checks the active scene name, the saved unlock count, which buttons and panels are active, the
 * audio state or an object's position. The save file player.sheep under
 * Application.persistentDataPath and the static GAMECOMMON fields carry progress from the Menu
 * that writes it to the MainMenuLoad that reads it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Fresh
{
    /// <summary>
    /// Reads the active scene's name on every access, so each assert sees the result of the latest
    /// load.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        Menu menu = Scenes.Make("Menu").AddComponent<Menu>();
        // Each pair maps a button handler to the scene name it must make active; BacktoMenu comes
        // last, so the restart check below runs from Mainmenu.
        foreach ((Action press, string scene) in new (Action, string)[]
        {
            (menu.PlayLevel1, "Tutorial 1"), (menu.PlayLevel2, "Tutorial 2"), (menu.PlayLevel3, "Tutorial 3"),
            (menu.PlayLevel4, "Tutorial 4"), (menu.PlayLevel5, "Level 1"), (menu.PlayLevel6, "Level 2"),
            (menu.PlayLevel7, "Level 3"), (menu.PlayLevel8, "Level 4"), (menu.PlayLevel9, "Level 5 backup"),
            (menu.PlayCredits, "Credits"), (menu.PlayStoryboard, "Stroyboard"), (menu.PlayVictory, "Victory Screen"),
            (menu.BacktoMenu, "Mainmenu"),
        })
        {
            press();
            Assert.Equal(scene, Scene);
        }
        // After restartLevel the name is still Mainmenu but the Scene value differs, showing the
        // scene was reloaded rather than left in place.
        Scene before = SceneManager.GetActiveScene();
        menu.restartLevel();
        Assert.Equal("Mainmenu", Scene);
        Assert.True(before != SceneManager.GetActiveScene());
        bool asked = false;
        // Returning false from wantsToQuit cancels the quit, so the test run survives while asked
        // proves that QuitGame requested one.
        Application.wantsToQuit += () => { asked = true; return false; };
        menu.QuitGame();
        Assert.True(asked);
    }

    [Fact]
    public void NextLevelFollowsTheFixedOrderAndStaysElsewhere()
    {
        Menu menu = Scenes.Make("Menu").AddComponent<Menu>();
        string[] order = { "Tutorial 1", "Tutorial 2", "Tutorial 3", "Tutorial 4", "Level 1", "Level 2", "Level 3", "Level 4", "Level 5 backup", "Victory Screen" };
        // Stops one short of the end, so each scene is checked against its successor and Victory
        // Screen appears only as a target.
        for (int i = 0; i + 1 < order.Length; i++)
        {
            SceneManager.LoadScene(order[i]);
            menu.PlayNextLevel();
            Assert.Equal(order[i + 1], Scene);
        }
        // Credits is outside the order, so PlayNextLevel leaves it active.
        SceneManager.LoadScene("Credits");
        menu.PlayNextLevel();
        Assert.Equal("Credits", Scene);
    }

    [Fact]
    public void SavedProgressShowsTheLevelButtons()
    {
        SceneManager.LoadScene("Level 2");
        // Saving while on Level 2 writes unlockedLevel 3 as compact JSON; the global is then
        // zeroed, so the menu must take the 3 from the file.
        Scenes.Make("Menu").AddComponent<Menu>().saveLevel();
        Assert.Equal("{\"unlockedLevel\":3}", File.ReadAllText(Path.Combine(Application.persistentDataPath, "player.sheep")));
        GAMECOMMON.g_unlockedLevels = 0;
        SceneManager.LoadScene("Mainmenu");
        MainMenuLoad load = Scenes.BuildMenu();
        Engine.RunFrames(2);
        // With 3 unlocked, the first three of the five buttons show and the last two slots show
        // blanks instead.
        Assert.Equal(new[] { true, true, true, false, false }, load.levelButtons.Select(b => b.activeSelf));
        Assert.Equal(new[] { false, false, false, true, true }, load.levelBlank.Select(b => b.activeSelf));
        Assert.True(load.mainMenu.activeSelf);
        Assert.False(load.levelSelect.activeSelf);
    }

    [Fact]
    public void ProgressOnlyRisesAndTheFlagsUnlockOrReset()
    {
        Menu menu = Scenes.Make("Menu").AddComponent<Menu>();
        SceneManager.LoadScene("Tutorial 2");
        // Tutorial 2 saves 1; with the global at 4, saving on Level 1 keeps 4, so a lower scene
        // never lowers progress.
        menu.saveLevel();
        Assert.Equal(1, SaveSystem.LoadPlayer().unlockedLevel);
        GAMECOMMON.g_unlockedLevels = 4;
        SceneManager.LoadScene("Level 1");
        menu.saveLevel();
        Assert.Equal(4, SaveSystem.LoadPlayer().unlockedLevel);

        MainMenuLoad load = Scenes.BuildMenu();
        // Each flag takes effect within one frame: UNLOCK_ALL_LEVELS saves 5 and shows every
        // button, and RESET_SAVE saves 0 and hides them.
        load.UNLOCK_ALL_LEVELS = true;
        Engine.RunFrames(1);
        Assert.Equal(5, SaveSystem.LoadPlayer().unlockedLevel);
        Assert.True(load.levelButtons.All(b => b.activeSelf));
        load.UNLOCK_ALL_LEVELS = false;
        load.RESET_SAVE = true;
        Engine.RunFrames(1);
        Assert.Equal(0, SaveSystem.LoadPlayer().unlockedLevel);
        Assert.True(load.levelButtons.All(b => !b.activeSelf));
    }

    [Fact]
    public void MissingOrUnreadableSaveMeansNothingUnlocked()
    {
        Assert.Equal(0, SaveSystem.LoadPlayer().unlockedLevel);
        // Malformed JSON falls back to 0, just as a missing file does.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "player.sheep"), "{unlockedLevel: 3");
        Assert.Equal(0, SaveSystem.LoadPlayer().unlockedLevel);
    }

    [Fact]
    public void ComingBackFromALevelOpensLevelSelect()
    {
        Menu menu = Scenes.Make("Menu").AddComponent<Menu>();
        SceneManager.LoadScene("Credits");
        // Only leaving a tutorial or level sets g_backToLevelSelect; from Credits it stays false,
        // and when it is set the rebuilt menu opens on level select.
        menu.BacktoMenu();
        Assert.False(GAMECOMMON.g_backToLevelSelect);
        SceneManager.LoadScene("Tutorial 3");
        menu.BacktoMenu();
        Assert.True(GAMECOMMON.g_backToLevelSelect);
        MainMenuLoad load = Scenes.BuildMenu();
        Engine.RunFrames(1);
        Assert.False(load.mainMenu.activeSelf);
        Assert.True(load.levelSelect.activeSelf);
        SceneManager.LoadScene("Level 2");
        menu.BacktoMenu();
        Assert.True(GAMECOMMON.g_backToLevelSelect);
    }

    [Fact]
    public void OneMusicControllerCrossfadesByScenesAndTheSlidersSetTheMixer()
    {
        SceneManager.LoadScene("Mainmenu");
        MainMenuLoad menu = Scenes.BuildMenu();
        Engine.RunFrames(60);
        MusicController music = Find<MusicController>("MusicController");
        Assert.True(music.Menu_Music.isPlaying);
        DummyMusicController sliders = menu.GetComponent<DummyMusicController>();
        // Slider values map to decibels as 20·log10(value): 0.1 gives -20 and 0.5 gives about
        // -6.0206, while 0 is expected as -60 rather than negative infinity. The effects slider
        // also plays the chime at that volume.
        sliders.SetMasterLevel(0);
        sliders.SetMusicLevel(0.1f);
        sliders.SetEffectsLevel(0.5f);
        Assert.True(Scenes.Mixer.GetFloat("MasterVolume", out float master) && master == -60);
        Assert.True(Scenes.Mixer.GetFloat("MusicVolume", out float tune) && Math.Abs(tune + 20) < 1e-3);
        Assert.True(Scenes.Mixer.GetFloat("EffectsVolume", out float effects) && Math.Abs(effects + 6.0206f) < 1e-3);
        Assert.True(music.chime.isPlaying);
        Assert.Equal(0.5f, music.chime.volume);

        menu.GetComponent<Menu>().PlayLevel1();
        // After 100 frames the crossfade should be complete, with game music at full volume and
        // menu music stopped.
        Engine.RunFrames(100);
        Assert.True(music.Game_Music.isPlaying);
        Assert.Equal(1, music.Game_Music.volume);
        Assert.False(music.Menu_Music.isPlaying);

        menu.GetComponent<Menu>().BacktoMenu();
        Scenes.BuildMenu();
        Engine.RunFrames(2);
        // Building the menu again must leave exactly one Music-tagged object, and it must be a new
        // controller rather than the first one.
        MusicController survivor = Assert.Single(GameObject.FindGameObjectsWithTag("Music")).GetComponent<MusicController>();
        Assert.NotSame(music, survivor);
        Assert.True(survivor.Menu_Music.isPlaying);
    }

    [Fact]
    public void ScrollControlPlacesTheObjectAndItsSceneRunsUnpaused()
    {
        GameObject roll = Scenes.Make("Credits Roll");
        roll.AddComponent<Pause>().isPaused = true;
        SceneBehavior scroll = roll.AddComponent<SceneBehavior>();
        scroll.YStart = 2;
        scroll.YEnd = 12;
        // Time scale starts at 0 with the Pause flag set, yet one frame later it must be 1.
        Time.timeScale = 0;
        Engine.RunFrames(1);
        Assert.Equal(1, Time.timeScale);
        // Halfway between YStart 2 and YEnd 12 places the object at y = 2 + 0.5 × 10 = 7.
        scroll.ScrollControl(0.5f);
        Engine.RunFrames(1);
        Assert.Equal(7, roll.transform.position.y);
    }
}
