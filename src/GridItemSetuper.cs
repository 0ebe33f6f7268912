/*
 * Configures one entry in the level select grid: toggles its locked and unlocked visuals, sets its
 * label and stores the zero-based level index that LevelListLevelClick later reads.
 */
using UnityEngine;

public class GridItemSetuper : MonoBehaviour
{
    public GameObject BlockedSprite;
    public GameObject UnBlockedSprite;
    public UILabel LevelNumLabel;
    public UIButton ButtonToLoadLevel;
    /// <summary>
    /// Zero-based index into LevelCtrl.LevelsList, unlike the one-based label text.
    /// </summary>
    private int numLevelOnItem;


    public int GetNumLevelOnItem()
    {
        return numLevelOnItem;
    }

	// Use this for initialization
    public void Setup(string numLevel,bool isBlocked,int levelNum)
    {
        if(BlockedSprite)
        {
            BlockedSprite.SetActive(isBlocked);
        }
        if(UnBlockedSprite)
        {
            UnBlockedSprite.SetActive(!isBlocked);
        }
        if(LevelNumLabel)
        {
            LevelNumLabel.text = numLevel;
        }
        // Disabling the button component keeps a locked level from being loaded.
        ButtonToLoadLevel.enabled = !isBlocked;

        numLevelOnItem = levelNum;
    }

    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
