/*
 * Persists the highest unlocked level index in PlayerPrefs under a single key, creating the key
 * with 0 on first read so a new install starts with only the first level open.
 */
using UnityEngine;

public class DataSave : MonoBehaviour {

    public static DataSave Instance;
    public int GetLastLevel()
    {
        // Returns the stored index, or 0 when nothing is stored; in that case 0 is also written
        // and saved, so the key exists from then on.
        int lastSavedLevel = -1;
        if (PlayerPrefs.HasKey("SavedLevel"))
        {
            lastSavedLevel = PlayerPrefs.GetInt("SavedLevel");
        }
        else
        {
            Debug.Log("PlayerPrefs.HasKey SavedLevel == FALSE  lastlevel=0");
            lastSavedLevel = 0;
            SaveLastLevel(lastSavedLevel);
        }
        return lastSavedLevel;
 
    }

    public void SaveLastLevel(int lastUnlockedLevel)
    {
        PlayerPrefs.SetInt("SavedLevel", lastUnlockedLevel);
        // Flushes to disk immediately so progress survives a crash or forced quit.
        PlayerPrefs.Save();
    }

	// Use this for initialization
    void Awake()
    {
        Instance = this;
    }
}
