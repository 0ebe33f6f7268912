/*
 * Runs the level lifecycle for a single gameplay scene: spawning the player and finish zone for
 * the chosen level, tracking whether play is active, and reacting to finish, fail and restart.
 * Lock state for each level comes from DataSave and is refreshed in Start and after each new
 * unlock is saved. A level ends through LevelFinished (called by the finish trigger) or LevelFail;
 * both clear _isNowPlaying at once and then open a result window after a delay through coroutines.
 * Every few restarts an interstitial ad is shown, and banner ads and analytics events are sent
 * along the way when those singletons exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Serializable so each level's spawn and finish transforms and lock flag can be set in the
/// inspector.
/// </summary>
[Serializable]
public class OneLevel
{
    /// <summary>
    /// Rewritten from saves at runtime, so the inspector value is overwritten when
    /// RefreshLevelsBlockFromSaves runs.
    /// </summary>
    public bool IsBlocked;
    public Transform StartPlayerPoint;
    public Transform FinishPlayerPoint;
}

public class LevelCtrl : MonoBehaviour {

    public static LevelCtrl Instance;

    public GameObject PlayerPrefab;
    public GameObject FinishZonePrefab;
    public UILabel CurrentLevelTextGUI;
    public GameObject ResetLevelButton;
    public List<OneLevel> LevelsList;
    /// <summary>
    /// Counts restarts of the current level; reset to zero by a fresh load and after each
    /// interstitial.
    /// </summary>
    private int restartCounter;
    public int OnRestartIventStep = 5;
    /// <summary>
    /// Gates LevelFinished and LevelFail so that only the first of them after a load has any
    /// effect.
    /// </summary>
    private bool _isNowPlaying;
    GameObject currentFinishZone;
    Quaternion playerStartRotation;
    GameObject currentPlayer;

    /// <summary>
    /// Starts at -1 until a level is loaded; all the next level and restart logic works from this
    /// index.
    /// </summary>
    private int currentLevelNum = -1;

    void ShowResetButton(bool isShow)
    {
        if(ResetLevelButton)
        {
            ResetLevelButton.SetActive(isShow);
        }
    }

    void SetCurrentLevelToGUI(string numLevel)
    {
        if (CurrentLevelTextGUI)
        {
            CurrentLevelTextGUI.text = numLevel;
        }
    }

    public void OnCloseGameplay()
    {
        // Stopping coroutines first keeps a pending win or fail delay from opening a result window
        // after gameplay has been left.
        StopAllCoroutines();
        KillOldFinishZone();
        KillOldPlayer();
    }

    IEnumerator ShowBannerTimed(float sec)
    {
        
        yield return new WaitForSeconds(sec);

        if(AdMob_Manager.Instance)
        {
            AdMob_Manager.Instance.ShowBanner();
        }

    }

    /// <summary>
    /// Unlocks every level whose index is at most the saved value; with a saved value of 2, levels
    /// 0, 1 and 2 are open and the rest locked. Without DataSave only level 0 opens.
    /// </summary>
    void RefreshLevelsBlockFromSaves()
    {
        int lastOpenedLevelInSaves = 0;
        if(DataSave.Instance)
        {
            lastOpenedLevelInSaves = DataSave.Instance.GetLastLevel();
        }
        for(int i=0; i < LevelsList.Count; i++)
        {
            LevelsList[i].IsBlocked = true;
        }
        for(int i=0; i < LevelsList.Count; i++)
        {
            if(i <= lastOpenedLevelInSaves )
            {
                LevelsList[i].IsBlocked = false;
            }
        }
    }

    /// <summary>
    /// Saves only when levelNum is higher than what is stored, so replaying an earlier level never
    /// lowers progress. Finishing index 1 passes 2: with 1 stored it saves 2, with 2 or more stored
    /// it returns.
    /// </summary>
    void SaveLastUnlockedLevel(int levelNum)
    {
        int lastSavedLevel = DataSave.Instance.GetLastLevel();
        Debug.Log("SaveLastUnlockedLevel " + levelNum + " Last level in saves was=" + lastSavedLevel);
        if (lastSavedLevel > levelNum -1 )
        {
            Debug.Log("lastSavedLevel=" + lastSavedLevel + " > levelNum =" + levelNum + "not saves need !!!");
            return;
        }
        if (DataSave.Instance)
            DataSave.Instance.SaveLastLevel(levelNum);

        RefreshLevelsBlockFromSaves();
    }


    /// <summary>
    /// Loads level num; isRestarted keeps the restart counter, otherwise it is reset. Out of range
    /// indices log an error and leave the current level untouched.
    /// </summary>
    public void LoadLevel(int num, bool isRestarted)
    {

        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogEvent("Level controller", "Load Level", num.ToString(), 0);
        }
        if (!CheckSpawnPointExist(num))
        {
            return;
        }
        // Old player and finish zone are destroyed before the new ones are created, so at most one
        // of each exists.
        KillOldFinishZone();
        KillOldPlayer();
        MovePlayerToPoint(num);
        MoveFinishZone(num);
        ShowResetButton(true);
        // Set after spawning, so win and restart logic refer to this level from now on.
        currentLevelNum = num;
        if(isRestarted)
        {
            
        }
        else
        {
            restartCounter = 0;
        }
        
        _isNowPlaying = true;
        // Shown to the player one-based: index 0 displays as "1".
        SetCurrentLevelToGUI((num + 1).ToString());

        if (AdMob_Manager.Instance)
        {
            AdMob_Manager.Instance.LoadBanner(AdmobAd.BannerAdType.SmartBanner);
            AdMob_Manager.Instance.ShowBanner();
        }
        
    }

    public int GetLevelCount()
    {
        return LevelsList.Count;
    }

    public bool IsNowPlaying()
    {
        return _isNowPlaying;
    }

    void KillOldPlayer()
    {
        if (currentPlayer)
        {
            currentPlayer.SetActive(false);
            Destroy(currentPlayer);
        }
    }

    /// <summary>
    /// The player is braked so the bike stops in the finish zone, then progress for the next index
    /// is saved before the win window is scheduled a second later.
    /// </summary>
    public void LevelFinished()
    {
        if (!_isNowPlaying) return;
        Motorcycle_Controller.Instance.Brake(true);
        _isNowPlaying = false;
        ShowResetButton(false);
        SaveLastUnlockedLevel(currentLevelNum +1);
        StartCoroutine(LevelWinDelay(1f));

        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogEvent("Level controller", "Level Finished", currentLevelNum.ToString(), 0);
        }
    }

    /// <summary>
    /// Unlocks the next level in memory for the current session; nothing happens when the current
    /// level is the last.
    /// </summary>
    void UnlockNextLevel()
    {
        if(currentLevelNum+1 < LevelsList.Count)
        {
            LevelsList[currentLevelNum + 1].IsBlocked = false;
        }
    }


    public void LoadNextLevel()
    {
        LoadLevel(currentLevelNum + 1,false);
    }

    public void LevelFail()
    {
        if (!_isNowPlaying) return;
        _isNowPlaying = false;
        ShowResetButton(false);
        StartCoroutine(LevelFailDelay(2f));
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogEvent("Level controller", "Level Fail", currentLevelNum.ToString(), 0);
        }
    }


    /// <summary>
    /// Waits before showing the fail window; the reset button hidden by LevelFail reappears when
    /// the window opens.
    /// </summary>
    IEnumerator LevelFailDelay(float sec)
    {
    
        yield return new WaitForSeconds(sec);
        if(UIRootCtrl.Instance)
        {
            UIRootCtrl.Instance.ShowLevelFailWnd();
        }
        else
        {
            Debug.LogError("LevelCtrl: UIRootCtrl.Instance == null");
        }
        ShowResetButton(true);
    }

    IEnumerator LevelWinDelay(float sec)
    {

        yield return new WaitForSeconds(sec);
        UnlockNextLevel();

        // With 10 levels, finishing index 9 gives 10 <= 10, so the whole game win window appears
        // instead of the level win window.
        if(LevelsList.Count <= currentLevelNum + 1)
        {
            //All levels complete!!
            UIRootCtrl.Instance.ShowGameWinWnd();
        }
        else
        {
            UIRootCtrl.Instance.ShowLevelWinWnd();
        }
        ShowResetButton(true);
    }

    /// <summary>
    /// Every OnRestartIventStep restarts an interstitial is shown; with the default 5, the fifth,
    /// tenth and so on restart trigger it.
    /// </summary>
    public void RestartCurrentLevel()
    {
        restartCounter++;
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogEvent("Level controller", "Restart Current Level", currentLevelNum.ToString() + " Count restarts=" + restartCounter.ToString(), 0);
        }

        if (restartCounter >= OnRestartIventStep)
        {
            RestartCounterEnd();
            restartCounter = 0;
        }


        LoadLevel(currentLevelNum, true);
    }

    /// <summary>
    /// Only rejects indices past the last entry; the caller stops loading when this returns false.
    /// </summary>
    bool CheckSpawnPointExist(int num)
    {
        if (num > LevelsList.Count - 1   )
        {
            Debug.LogError("LevelController: ERROR num to load > levels list count on load=" + num);
            return false; 
        }
        return true;
    }



    /// <summary>
    /// Spawns the finish zone prefab at the level's finish point; logs an error and spawns nothing
    /// if the point or prefab is missing.
    /// </summary>
    void MoveFinishZone(int lvlNum)
    {

        if (LevelsList[lvlNum].FinishPlayerPoint)
        {
            if (FinishZonePrefab)
            {
                currentFinishZone = Instantiate(FinishZonePrefab, LevelsList[lvlNum].FinishPlayerPoint.position, Quaternion.identity) as GameObject;
            }
            else
            {
                Debug.LogError("FinishZonePrefab == null (not seted in editor)");
            }
        }
        else
        {
            Debug.LogError("No transform FinishPlayerPoint in level:" + lvlNum.ToString());
            return;
        }
    }

    void KillOldFinishZone()
    {
        if (currentFinishZone)
        {
            currentFinishZone.SetActive(false);
            Destroy(currentFinishZone);
        }
    }

    /// <summary>
    /// Spawns the player facing 90 degrees around y and hands it to the camera as its follow
    /// target.
    /// </summary>
    void MovePlayerToPoint(int num)
    {


        if (LevelsList[num].StartPlayerPoint)
        {
            if (PlayerPrefab)
            {
                currentPlayer = Instantiate(PlayerPrefab, LevelsList[num].StartPlayerPoint.position, Quaternion.identity) as GameObject;
                currentPlayer.transform.eulerAngles = new Vector3(0f, 90f, 0f);
                if (CameraFollow2D.Instance) CameraFollow2D.Instance.target = currentPlayer.transform;
            }
            else
            {
                Debug.LogError("Player == null (not seted in editor)");
            }
        }
        else
        {
            Debug.LogError("No transform StartPlayerPoint in level:" + num.ToString());
            return;
        }
    }

    void PlayerFreese()
    {
    }

    void PlayerUnFreese()
    {
    }

    void Awake()
    {
        Instance = this;
    }


	/// <summary>
	/// Lock state is built from saves here, so LevelsList reflects progress before the level list
	/// is first shown.
	/// </summary>
	void Start ()
    {
        RefreshLevelsBlockFromSaves();
    }

    void PositionPlayer(int numLevel)
    {
        Debug.Log("Position Player with level=" + numLevel);
    }

    void RestartCounterEnd()
    {
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogEvent("Level controller", "Restart Counter End, Show Interstitial ", currentLevelNum.ToString(), 0);
        }


        if (AdMob_Manager.Instance)
        {
            AdMob_Manager.Instance.ShowInterstitial();
        }
    }

}
