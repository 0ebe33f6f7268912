/*
 * Handles the level-won window. On enable it starts menu music, stops game sound and shows the
 * banner. Its buttons move to other windows through singletons, skip any that are absent, and
 * finish with a click sound.
 */
using UnityEngine;

public class WndLevelWin : MonoBehaviour {
	void OnEnable() {
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.MenuPlay();
			SoundCtrl.Instance.GameStop();
		}		
		
		if(AdMob_Manager.Instance) {
			AdMob_Manager.Instance.ShowBanner();
		}
	}
	public void NextLevelClicked() {
		Debug.Log("NextLevelClicked");
		
		// An interstitial ad is requested before the next level loads; this is the only button
		// here that requests one.
		if(AdMob_Manager.Instance) {
			AdMob_Manager.Instance.ShowInterstitial();
		}
		
		// The gameplay window is shown before LoadNextLevel. A missing UI root is logged, but the
		// next level still loads.
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowGamePlayWnd();
		}else {
			Debug.LogError("WndLevelWin: UIRootCtrl.Instance == null");
		}		
		if(LevelCtrl.Instance) {
			LevelCtrl.Instance.LoadNextLevel();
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
			Debug.LogError("WndLevelWin: UIRootCtrl.Instance == null");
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
			Debug.LogError("WndLevelWin: UIRootCtrl.Instance == null");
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
			Debug.LogError("WndLevelWin: MoreGames.Instance == null");
		}
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}
	
}
