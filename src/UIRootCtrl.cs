/*
 * Switches between the game's UI windows, each a GameObject toggled active, and logs screen views
 * to analytics when available. Each Show method except ShowPreCloseWnd first calls HideAllWnd, so
 * only one main window is active at a time; the pre-close window opens on top of the current one.
 * A missing window field logs an error and is skipped. Start hides everything and opens the main
 * menu.
 */
using UnityEngine;

public class UIRootCtrl : MonoBehaviour {

    public static UIRootCtrl Instance;

    public GameObject MainMenuWnd;
    public GameObject LevelSelectWnd;

    public GameObject GamePlayWnd;
    public GameObject LevelFailWnd;

    public GameObject LevelWinWnd;
    public GameObject GameWinWnd;
    public GameObject PauseWnd;
    public GameObject PreCloseWnd;

    public void ShowMainMenuWnd()
    {
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogScreen("Show Main Menu Wnd");
        }
        // Hides every window, including the pre-close window, before showing the main menu.
        HideAllWnd();
        
        if(!MainMenuWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        MainMenuWnd.SetActive(true);
    }

    public void HideMainMenuWnd()
    {
        

        if (!MainMenuWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        MainMenuWnd.SetActive(false);
    }

    public void ShowLevelSelectWnd()
    {
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogScreen("Show Level Select Wnd");
        }
        HideAllWnd();
      
        if (!LevelSelectWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelSelectWnd.SetActive(true);
    }

    public void HideLevelSelectWnd()
    {
        

        if (!LevelSelectWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelSelectWnd.SetActive(false);
    }

    public void ShowGamePlayWnd()
    {
        Debug.Log("ShowGamePlayWnd");
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogScreen("Show Game Play Wnd");
        }
        HideAllWnd();
      
        if (!GamePlayWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        GamePlayWnd.SetActive(true);
    }

    public void HideGamePlayWnd()
    {
        

        if (!GamePlayWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        GamePlayWnd.SetActive(false);
    }

    public void ShowLevelFailWnd()
    {
        Debug.Log("ShowLevelFailWnd");

        // Analytics for this and the later result windows is logged after the window is shown, and
        // only when the window exists.
        HideAllWnd();
       
        if (!LevelFailWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelFailWnd.SetActive(true);

        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogScreen("Show Level Fail Wnd");
        }
    }

    public void HideLevelFailWnd()
    {
        if (!LevelFailWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelFailWnd.SetActive(false);
    }


    //LevelWin
    public void ShowLevelWinWnd()
    {
        Debug.Log("ShowLevelWinWnd");
       
        HideAllWnd();
       
        if (!LevelWinWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelWinWnd.SetActive(true);
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogScreen("Show Level Win Wnd");
        }
    }

    public void HideLevelWinWnd()
    {
        

        if (!LevelWinWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelWinWnd.SetActive(false);
    }

    //GameWin
    public void ShowGameWinWnd()
    {
        Debug.Log("ShowGameWinWnd");
        HideAllWnd();
        
        if (!GameWinWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        GameWinWnd.SetActive(true);
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogScreen("Show Game Win Wnd");
        }
    }

    public void HideGameWinWnd()
    {
        

        if (!GameWinWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        GameWinWnd.SetActive(false);
    }

    //Pause
    public void ShowPauseWnd()
    {
        Debug.Log("ShowPauseWnd");
        HideAllWnd();

        if (!PauseWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        PauseWnd.SetActive(true);
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogScreen("Show Pause Wnd");
        }
    }

    public void HidePausenWnd()
    {
        

        if (!PauseWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        PauseWnd.SetActive(false);
    }


    /// <summary>
    /// Each Hide call logs its own error for an unassigned window, so one missing field gives an
    /// error on every window switch.
    /// </summary>
    public void HideAllWnd()
    {
        HideMainMenuWnd();
        HideLevelSelectWnd();
        HideGamePlayWnd();
        HideLevelFailWnd();
        HideLevelWinWnd();
        HideGameWinWnd();
        HidePausenWnd();
        HidePreCloseWnd();
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogScreen("Hide All Windows");
        }
    }

    /// <summary>
    /// Does not call HideAllWnd, so the current window stays visible behind the pre-close window.
    /// </summary>
    public void ShowPreCloseWnd()
    {
        Debug.Log("ShowPreCloseWnd");
        if (!PreCloseWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        PreCloseWnd.SetActive(true);
        if (GoogleAnalytics.Instance)
        {
            GoogleAnalytics.Instance.LogScreen("Show PreClose Wnd");
        }
    }

    public void HidePreCloseWnd()
    {
        

        if (!PreCloseWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        PreCloseWnd.SetActive(false);
    }

    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start ()
    {
        // Run at start so windows left active in the scene do not show alongside the main menu.
        HideAllWnd();
        ShowMainMenuWnd();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
