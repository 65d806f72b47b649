/*
 * Saves and loads the number of unlocked levels as JSON in player.sheep, inside Unity's persistent
 * data path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class SaveData
{
    public int unlockedLevel;
}

public static class SaveSystem
{
    public static void SavePlayer(int unlockedLevel)
    {
        SaveData data = new SaveData();
        data.unlockedLevel = unlockedLevel;

        System.IO.File.WriteAllText(Application.persistentDataPath + "/player.sheep", JsonUtility.ToJson(data));
    }

    public static SaveData LoadPlayer()
    {
        string path = Application.persistentDataPath + "/player.sheep";
        // A missing file and JSON that JsonUtility cannot parse both return a new SaveData with
        // unlockedLevel 0, so nothing is unlocked; other file errors are not caught.
        if (System.IO.File.Exists(path))
        {
            try
            {
                return JsonUtility.FromJson<SaveData>(System.IO.File.ReadAllText(path));
            }
            catch (System.ArgumentException)
            {
                Debug.LogError("Save file could not be read!");
                return new SaveData();
            }
        }
        else
        {
            Debug.LogError("Save file not found!");
            return new SaveData();
        }
    }
}
