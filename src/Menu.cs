/*
 * Holds the scene-loading actions for menu buttons, each tied to one fixed scene name.
 * PlayNextLevel moves on by the active scene's name through four tutorials, then five levels, then
 * the victory screen. saveLevel turns the active scene into an unlocked-level count, keeps it in
 * GAMECOMMON and passes it to SaveSystem.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

    public void BacktoMenu()
    {
        string leaving = SceneManager.GetActiveScene().name;
        // True only when the scene being left has a name starting with Tutorial or Level, such as
        // Level 3. Leaving Credits, for example, sets it to false.
        GAMECOMMON.g_backToLevelSelect = leaving.StartsWith("Tutorial") || leaving.StartsWith("Level");
        SceneManager.LoadScene("Mainmenu");
    }
    public void PlayStoryboard()
    {
        SceneManager.LoadScene("Stroyboard");
    }
    public void PlayLevel1()
    {
        SceneManager.LoadScene("Tutorial 1");
    }
    public void PlayLevel2()
    {
        SceneManager.LoadScene("Tutorial 2");
    }
    public void PlayLevel3()
    {
        SceneManager.LoadScene("Tutorial 3");
    }
    public void PlayLevel4()
    {
        SceneManager.LoadScene("Tutorial 4");
    }
    public void PlayLevel5()
    {
        SceneManager.LoadScene("Level 1");
    }
    public void PlayLevel6()
    {
        SceneManager.LoadScene("Level 2");
    }
    public void PlayLevel7()
    {
        SceneManager.LoadScene("Level 3");
    }
    public void PlayLevel8()
    {
        SceneManager.LoadScene("Level 4");
    }
    public void PlayLevel9()
    {
        SceneManager.LoadScene("Level 5 backup");
    }
    public void PlayCredits()
    {
        SceneManager.LoadScene("Credits");
    }
    public void PlayVictory()
    {
        Debug.Log("Victory Screen");
        SceneManager.LoadScene("Victory Screen");
    }
    public void PlayNextLevel()
    { 
        // Names not listed here, such as the main menu or credits, fall to default and load
        // nothing.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Tutorial 1":
                PlayLevel2();
                break;
            case "Tutorial 2":
                PlayLevel3();
                break;
            case "Tutorial 3":
                PlayLevel4();
                break;
            case "Tutorial 4":
                PlayLevel5();
                break;
            case "Level 1":
                PlayLevel6();
                break;
            case "Level 2":
                PlayLevel7();
                break;
            case "Level 3":
                PlayLevel8();
                break;
            case "Level 4":
                PlayLevel9();
                break;
            case "Level 5 backup":
                Debug.Log("Victory");
                PlayVictory();
                break;

            default:
                Debug.Log("no next scene");
                break;
        }
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void restartLevel()
    {
        // Reloading by name rebuilds the scene's objects. Static values such as the GAMECOMMON
        // fields are kept.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void saveLevel()
    {
        string currentScene = SceneManager.GetActiveScene().name;
        // Tutorial scenes other than Tutorial 4, and any unlisted name, keep 0, the same value as
        // Tutorial 4.
        int sceneValue = 0;
        switch (currentScene)
        {
            case "Tutorial 4":
                sceneValue = 0;
                break;
            case "Level 1":
                sceneValue = 1;
                break;
            case "Level 2":
                sceneValue = 2;
                break;
            case "Level 3":
                sceneValue = 3;
                break;
            case "Level 4":
                sceneValue = 4;
                break;
            case "Level 5":
                sceneValue =5;
                break;
            default:
                Debug.Log("no progress to save (fine if tutorial)");
                break;
        }
        // The count only grows: finishing Level 2 gives 3, which replaces a stored 2 but not a
        // stored 5. The current count is saved in either case.
        if ((sceneValue + 1) > GAMECOMMON.g_unlockedLevels)
        {
            GAMECOMMON.g_unlockedLevels = sceneValue + 1;
            Debug.Log("new level unlocked!");
        }
        SaveSystem.SavePlayer(GAMECOMMON.g_unlockedLevels);
        Debug.Log("progress saved!");
    }

}
