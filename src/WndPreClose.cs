/*
 * Quit confirmation: Yes quits the application, No hides this prompt, and Rate hands off to
 * PreCloseScreenListener.
 */
using UnityEngine;

public class WndPreClose : MonoBehaviour {
	
	public void YesClicked() {
		Application.Quit();
	}
	
	public void NoClicked() {
		if(UIRootCtrl.Instance) {
			UIRootCtrl.Instance.HidePreCloseWnd();
		}
	}
	
	public void RateClicked() {
		if(PreCloseScreenListener.Instance) {
			PreCloseScreenListener.Instance.RateThisGame();
		}
	}
}
