/*
 * Handles the main menu window. Enabling it starts menu music and stops game sound. Start opens
 * level selection and More Games hands off to the MoreGames singleton; each logs a missing
 * singleton and then plays a click.
 */
using UnityEngine;

public class WndMainMenu : MonoBehaviour {
	
	void OnEnable() {
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.MenuPlay();
			SoundCtrl.Instance.GameStop();
		}
	}
	
	public void MoreGamesClicked() {
		if(MoreGames.Instance) {
			MoreGames.Instance.Clicked();
		}else {
			Debug.LogError("WndMainMenu : MoreGames.Instance == null");
		}
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}
	
		
	public void StartClicked() {
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.ShowLevelSelectWnd();
		}else {
			Debug.LogError("WndMainMenu: UIRootCtrl.Instance == null");
		}
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}
	
}
