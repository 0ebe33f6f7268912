/*
 * Toggles the pre-close window with the Escape key, which is also the Android back button, and
 * opens the game's store link for rating.
 */
using UnityEngine;

public class PreCloseScreenListener : MonoBehaviour {

    public static PreCloseScreenListener Instance;
    public string urlToThisGame = string.Empty;
    public void RateThisGame()
    {
        Application.OpenURL(urlToThisGame);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UIRootCtrl.Instance)
            {
                // Reads PreCloseWnd directly, so that field must be assigned on UIRootCtrl for
                // Escape to work.
                if(UIRootCtrl.Instance.PreCloseWnd.activeSelf)
                {
                    UIRootCtrl.Instance.HidePreCloseWnd();
                }
                else
                {
                    UIRootCtrl.Instance.ShowPreCloseWnd();
                }
            }
        }
    }


    void Awake()
    {
        Instance = this;
    }
}
