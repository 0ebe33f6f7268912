/*
 * Rebuilds the level select grid each time this object is enabled: destroys previously built
 * items, then clones a hidden template once per entry in LevelCtrl.LevelsList and sets each
 * clone's label, lock state and level index. The lock flags are read at build time, so reopening
 * the window picks up levels unlocked since the last build.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelListBuilder : MonoBehaviour {

    public UIGrid uiGrid;
    public GameObject OneItem;
    /// <summary>
    /// Holds the clones from the last build so the next Refresh can destroy them before creating
    /// new ones.
    /// </summary>
    private List<GameObject> ListItemForCleear = new List<GameObject>();

    void OnEnable()
    {
        Refresh();
    }
    void Refresh()
    {
        // Items are deactivated as well as destroyed, since Destroy takes effect only at the end
        // of the frame and the grid would otherwise still lay them out.
        if(ListItemForCleear.Count > 0)
        {
            foreach(GameObject oneItem in ListItemForCleear)
            {
                oneItem.SetActive(false);
                Destroy(oneItem);
            }
            ListItemForCleear.Clear();
        }

       

        if (!uiGrid || !OneItem)
        {
            Debug.LogError("LevelListBuilder: !uiGrid || !OneItem is NULL");
            return;
        }
        // The template stays in the scene but hidden; only its clones are visible.
        OneItem.SetActive(false);

        int levelsCount = 0;
        if (LevelCtrl.Instance)
        {
            levelsCount = LevelCtrl.Instance.GetLevelCount();
        }
        else
        {
            Debug.LogError("LevelListBuilder: Level ctrl == null");
            return;
        }
        if(levelsCount <= 0)
        {
        Debug.LogError("LevelListBuilder: levelsCount <= 0");
            return;
        }
        // i runs from 1 to the level count: i is the label text and i - 1 the list index; with 3
        // levels this gives labels "1" to "3" for indices 0 to 2.
        for (int i = 1; i <= levelsCount; i++)
        {
            var newItem = Instantiate(OneItem, Vector3.zero, Quaternion.identity) as GameObject;
            newItem.SetActive(true);
            
            newItem.transform.parent = uiGrid.transform;
            // Reset after parenting so each clone takes the grid's scale and position instead of
            // keeping its world values.
            newItem.transform.localScale = new Vector3(1f, 1f, 1f);
            newItem.transform.localPosition = new Vector3(0f, 0f, 0f);

            bool levBlocked = LevelCtrl.Instance.LevelsList[i - 1].IsBlocked;

            string levelString = i.ToString();
            int levelInt = i - 1;
            SetupOneItem(newItem, levelString, levBlocked, levelInt);
            ListItemForCleear.Add(newItem);
        }
        // Enabled after all clones are parented so the grid sees the full set of items.
        uiGrid.enabled = true;
    }

    void SetupOneItem(GameObject oneItem, string levelNum, bool isBlocked,int levelNumInt)
    {
        var item = oneItem.GetComponent<GridItemSetuper>();
        if(!item)
        {
            Debug.LogError("LevelListBuider: GridItemSetuper not found");
            return;
        }
        item.Setup(levelNum, isBlocked, levelNumInt);
    }


	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
