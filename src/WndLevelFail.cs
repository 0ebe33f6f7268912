/*
 * Handles the level-failed window. Enabling it starts menu music, stops game sound and shows the
 * banner ad. Each button moves to another window or action through singletons, skips any that are
 * absent, and then plays a click sound.
 */
using UnityEngine;

public class WndLevelFail : MonoBehaviour {
	void OnEnable() {
		if(SoundCtrl.Instance) {		
			SoundCtrl.Instance.MenuPlay();
			SoundCtrl.Instance.GameStop();
		}		
		
		if(AdMob_Manager.Instance) {
			AdMob_Manager.Instance.ShowBanner();
		}
	}
	public void RestartClicked() {
		Debug.Log("RestartClicked");
		// The gameplay window is shown before the level restarts. A missing UI root is logged, but
		// the restart still runs.
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowGamePlayWnd();
		}else {
			Debug.LogError("WndLevelFail: UIRootCtrl.Instance == null");
		}		
		// The restart is skipped without a log when no level controller exists.
		if(LevelCtrl.Instance) {
			LevelCtrl.Instance.RestartCurrentLevel();
		}
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}
	public void SelectLevelClicked() {
		Debug.Log("SelectLevelClicked");
		Debug.Log("MainMenuClicked");
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowLevelSelectWnd();
		}else {
			Debug.LogError("WndLevelFail: UIRootCtrl.Instance == null");
		}		
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}
	
	public void MainMenuClicked() {
		Debug.Log("MainMenuClicked");
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowMainMenuWnd();
		}else {
			Debug.LogError("WndLevelFail: UIRootCtrl.Instance == null");
		}		
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}
	
	public void MoreGamesClicked() {
		Debug.Log("MoreGamesClicked");
		if(MoreGames.Instance) {
			MoreGames.Instance.Clicked();
		}else {
			Debug.LogError("WndLevelFail: MoreGames.Instance == null");
		}
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}
	
}
