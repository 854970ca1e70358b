/*
 * Drives the main menu: the music toggle saved under "Music", buttons for the shop, leaderboard,
 * social page, store and rating, and fade-in and fade-out through the CanvasGroup. Each finished
 * fade-in can show an interstitial ad every third time unless "NoAds" is set. A listener mutes
 * music while an ad plays. show also swaps the rate button for the leaderboard button on every
 * fifth appearance.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

	public GameObject iap;
	public Image musicToggle;
	public Sprite musicOn, musicOff;
	public GameObject rate, ld;

	private int counter = 0;

	void Awake(){
		// A "Music" value of 0 means on and 1 means muted; an unset key reads as 0, so music
		// starts on.
		if (PlayerPrefs.GetInt ("Music") == 0)
			musicToggle.sprite = musicOn;
		else{
			MasterAudio.MuteBus ("Music");
			musicToggle.sprite = musicOff;
		}
		// Ads mute the Music bus when they show or start audio. On hide or audio end the bus is
		// unmuted only if the player left music on. Hide and failure both fetch a new ad so one is
		// ready next time.
		HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag) {
			if (adState.Equals("show"))
				MasterAudio.MuteBus("Music");
			if(adState.Equals("hide")){
				HZInterstitialAd.fetch("default");
				if (PlayerPrefs.GetInt ("Music") == 0)
					MasterAudio.UnmuteBus("Music");
			}
			if(adState.Equals("failed"))
				HZInterstitialAd.fetch("default");
			if(adState.Equals("audio_starting"))
				MasterAudio.MuteBus("Music");
			if(adState.Equals("audio_finished"))
				if (PlayerPrefs.GetInt ("Music") == 0)
					MasterAudio.UnmuteBus("Music");
		};
		HZInterstitialAd.setDisplayListener(listener);
	}

	public void removeAds(){
		MasterAudio.PlaySoundAndForget ("Additional", 1f, 1f, 0, "click_button");
		iap.SetActive (true);
	}

	public void showLeaderboards(){
		MasterAudio.PlaySoundAndForget ("Additional", 1f, 1f, 0, "click_button");
		// Expects a LeaderBoards component on the object tagged MainCamera.
		GameObject.FindWithTag ("MainCamera").GetComponent<LeaderBoards> ().openLeaderBoard ();
	}

	public void toggleMusic(){
		if (PlayerPrefs.GetInt ("Music") == 0) {
			PlayerPrefs.SetInt ("Music", 1);
			MasterAudio.MuteBus ("Music");
			musicToggle.sprite = musicOff;
		} else {
			PlayerPrefs.SetInt ("Music", 0);
			MasterAudio.UnmuteBus ("Music");
			musicToggle.sprite = musicOn;
		}
		MasterAudio.PlaySoundAndForget ("Additional", 1f, 1f, 0, "click_button");
	}

	public void openFacebook(){
		MasterAudio.PlaySoundAndForget ("Additional", 1f, 1f, 0, "click_button");
		GetComponent<LinkOpener>().openFacebook();
	}

	public void openAppstore(){
		Application.OpenURL ("market://search?q=ValriRo");
	}

    public void rateApp() {
        MasterAudio.PlaySoundAndForget("Additional", 1f, 1f, 0, "click_button");
        AndroidNativeUtility.OpenAppRatingPage("market://details?id=com.ValriRo.PearlDiver");
    }

	public void fade(){
		GetComponent<CanvasGroup> ().interactable = false;
		GetComponent<CanvasGroup> ().blocksRaycasts = false;
		// Cancelling first stops a running fade-in from fighting this fade-out. Input is blocked
		// at once, while hide runs only when the fade ends.
		LeanTween.cancel (gameObject);
		LeanTween.value (gameObject, onFade, 1f, 0f, 0.5f).setOnComplete (hide);
	}

	public void hide(){
		gameObject.SetActive (false);
	}

	public void show(){
		LeanTween.cancel (gameObject);
		GetComponent<CanvasGroup> ().alpha = 0f;
		LeanTween.value (gameObject, onFade, 0f, 1f, 0.5f).setOnComplete (makeInteractable);
		counter++;
		// Integer Random.Range excludes 5, so the threshold is always 4. Shows one to four display
		// the rate button, and the fifth shows the leaderboard button and resets the counter.
		if(counter > Random.Range(4, 5)){
			counter = 0;
			rate.SetActive (false);
			ld.SetActive (true);
		}else{
			rate.SetActive (true);
			ld.SetActive (false);
		}
	}

	private void onFade(float val){
		GetComponent<CanvasGroup> ().alpha = val;
	}

	private void showAd(){
		// The count persists across sessions. The third call shows an ad if one is loaded and
		// resets the count to 0. If none is loaded it fetches one and the count keeps rising, so
		// the next call tries again.
		PlayerPrefs.SetInt ("Ad", PlayerPrefs.GetInt ("Ad")+1);
		if(PlayerPrefs.GetInt("Ad") > 2){
			if (HZInterstitialAd.isAvailable("default")){
				HZInterstitialAd.show("default");
				PlayerPrefs.SetInt ("Ad", 0);
			}else
				HZInterstitialAd.fetch("default");
		}
	}

	private void makeInteractable(){
		// The ad check runs at the end of each fade-in, before input is restored.
		if(ObscuredPrefs.GetInt("NoAds") == 0)
			showAd ();
		GetComponent<CanvasGroup> ().interactable = true;
		GetComponent<CanvasGroup> ().blocksRaycasts = true;
	}
}
