/*
 * Opens a configured link when the more games button is pressed, or logs an error when the link is
 * left empty.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {
    public static MoreGames Instance;
    public string UrlToMoreGames = string.Empty;


    public void Clicked()
    {
        // An empty link means none was set in the inspector, so nothing is opened.
        if (UrlToMoreGames != string.Empty)
        {
            Application.OpenURL(UrlToMoreGames);
        }
        else
        {
            Debug.LogError("MOre games not seted in editor");
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
