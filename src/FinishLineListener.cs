/*
 * Ends the current level when a collider tagged "Player" enters this object's trigger, by
 * forwarding to the LevelCtrl singleton.
 */
using UnityEngine;

public class FinishLineListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // Only the player tag counts; other colliders entering the finish zone are ignored.
        if(other.tag == "Player")
        {
            Debug.Log("Player in finishZone!");
            if(LevelCtrl.Instance)
            {
                // LevelFinished ignores repeat calls once the level has stopped, so several player
                // colliders entering the zone do not finish the level twice.
                LevelCtrl.Instance.LevelFinished();
            }
            else
            {
                Debug.LogError("FinishLineListener: LevelController.Instance == null");
            }
            
        }
    }
}
