/*
 * Handles a click on a level entry: shows an interstitial, loads the level index stored on the
 * entry and switches the UI to the gameplay window.
 */
using UnityEngine;


public class LevelListLevelClick : MonoBehaviour {

    public GridItemSetuper ItemRoot;


    /// <summary>
    /// Nothing happens when ItemRoot is not assigned. The level is loaded before the gameplay
    /// window is shown, so the player and finish zone already exist when gameplay UI becomes
    /// active.
    /// </summary>
    public void LevelSelectedClick()
    {
        if(ItemRoot)
        {
            if(AdMob_Manager.Instance)
            {
                AdMob_Manager.Instance.ShowInterstitial();
            }
            int numLevelOnItem = ItemRoot.GetNumLevelOnItem();

            if(LevelCtrl.Instance)
            {
                LevelCtrl.Instance.LoadLevel(numLevelOnItem, false);
            }
            else
            {
                Debug.LogError("LevelListLevelClick: LevelCtrl.Instance null");
            }
            if (UIRootCtrl.Instance)
            {
                UIRootCtrl.Instance.ShowGamePlayWnd();
            }
            else
            {
                Debug.LogError("LevelListLevelClick: UIRootCtrl.Instance");
            }
        }
    }

}
