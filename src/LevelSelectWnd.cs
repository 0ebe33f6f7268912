/*
 * Button handlers and banner handling for the level select window: the banner is hidden while the
 * window opens, and the buttons return to the main menu or open the more games link.
 */
using UnityEngine;

public class LevelSelectWnd : MonoBehaviour {

    void OnEnable()
    {
        if(AdMob_Manager.Instance)
        {
            // Hidden whenever this window becomes active; LevelCtrl shows it again when a level
            // loads.
            AdMob_Manager.Instance.HideBanner(true);
        }
    }

    public void BackPressed()
    {
        if (UIRootCtrl.Instance)
        {
            UIRootCtrl.Instance.ShowMainMenuWnd();
        }
        else
        {
            Debug.LogError(" LevelSelectWnd : UIRootCtrl.Instance");
        }
    }

    public void MoreGamesPressed()
    {
        if (MoreGames.Instance)
        {
            MoreGames.Instance.Clicked();
        }
        else
        {
            Debug.LogError(" LevelSelectWnd :  MoreGames.Instance == null");
        }
    }
}
