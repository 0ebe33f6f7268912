/*
 * Freezes the game while this window is enabled: OnEnable sets the time scale to zero, pauses
 * audio and hides the banner, and OnDisable restores time and audio. Its buttons navigate through
 * singletons and skip any that are absent.
 */
using UnityEngine;

public class WndPause : MonoBehaviour {
	void OnEnable() {
		// With timeScale at 0, Time.deltaTime is zero, so time-driven movement stops while Update
		// keeps running.
		Time.timeScale = 0;
		AudioListener.pause = true;
		
		if(AdMob_Manager.Instance) {
			AdMob_Manager.Instance.HideBanner(true);
		}
	}
	
	public void ContinuePressed() {
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowGamePlayWnd();
		}
		
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
		
		if(AdMob_Manager.Instance) {
			// Continue is the only button here that brings the banner back.
			AdMob_Manager.Instance.ShowBanner();
		}
	}
	
	public void LevelSelectPressed() {
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowLevelSelectWnd();
		}
		
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
		
		// Leaving to a menu also switches to menu music and closes gameplay, which Continue does
		// not do.
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.MenuPlay();
			SoundCtrl.Instance.GameStop();
		}			
		if(LevelCtrl.Instance) {
			LevelCtrl.Instance.OnCloseGameplay();
		}
	}
	
	public void MainMenuPressed() {
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowMainMenuWnd();
		}
		
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
		
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.MenuPlay();
			SoundCtrl.Instance.GameStop();
		}			
		if(LevelCtrl.Instance) {
			LevelCtrl.Instance.OnCloseGameplay();
		}
	}
	
	public void MoreGamesPressed() {
		if(MoreGames.Instance) {
			MoreGames.Instance.Clicked();
		}
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}
	
	void OnDisable() {
		Time.timeScale = 1;
		AudioListener.pause = false;
	}
	
}
