/*
 * Keeps flags that outlive scene loads in static GAMECOMMON fields. On the main menu it loads the
 * unlocked count from the save file, then each frame shows either a button or a blank for every
 * level slot. If g_backToLevelSelect is set, the menu opens straight on level select.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GAMECOMMON
{
    public static int g_unlockedLevels = 0;
    public static bool g_backToLevelSelect = false;//used for returning from level
}
public class MainMenuLoad : MonoBehaviour
{
    public bool UNLOCK_ALL_LEVELS;
    public bool RESET_SAVE = false;
    public GameObject[] levelButtons;
    public GameObject[] levelBlank;
    public GameObject mainMenu;
    public GameObject levelSelect;
    
    void Start()
    {
        GAMECOMMON.g_unlockedLevels = SaveSystem.LoadPlayer().unlockedLevel;
        if (GAMECOMMON.g_backToLevelSelect)
        {
            mainMenu.SetActive(false);
            levelSelect.SetActive(true);
        }
    }

    void Update()
    {
        // These inspector switches rewrite the save every frame while they are set; if both are
        // set, the reset runs second and wins.
        if( UNLOCK_ALL_LEVELS == true )
        {
            GAMECOMMON.g_unlockedLevels = 5;
            SaveSystem.SavePlayer(5);
        }
        if (RESET_SAVE == true)
        {
            GAMECOMMON.g_unlockedLevels = 0;
            SaveSystem.SavePlayer(0);
        }
        for (int i = 0; i < levelButtons.Length; i++)
        {
            // With 2 levels unlocked, slots 0 and 1 show buttons and the rest show blanks;
            // levelBlank needs at least as many entries as levelButtons.
            if (GAMECOMMON.g_unlockedLevels >= (i+1))
            {
                Debug.Log(GAMECOMMON.g_unlockedLevels);
                levelButtons[i].SetActive(true);
                levelBlank[i].SetActive(false);
            }
            else
            {
                levelButtons[i].SetActive(false);
                levelBlank[i].SetActive(true);
            }
        }
    }
}
