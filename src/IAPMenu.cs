/*
 * Slides a shop panel down from above when it is enabled and back up on close. The play and logo
 * buttons stay blocked while the panel is shown.
 */
using UnityEngine;
using DarkTonic;
using DarkTonic.MasterAudio;

public class IAPMenu : MonoBehaviour {

	public RectTransform rect;
	public GameObject play, logo;

	void OnEnable(){
		play.GetComponent<tk2dUIItem>().enabled = false;
		logo.GetComponent<tk2dUIItem>().enabled = false;
		MasterAudio.PlaySoundAndForget ("Additional", 1f, 1f, 0, "slider_shop_in");
		// The panel restarts 1280 units above its rest position, so each enable replays the
		// bounce-in.
		rect.anchoredPosition = new Vector2 (0, 1280f);
		LeanTween.move (rect, new Vector3 (0, 0, 0), 0.5f).setEase (LeanTweenType.easeOutBounce);
	}

	public void close(){
		MasterAudio.PlaySoundAndForget ("Additional", 1f, 1f, 0, "click_button");
		MasterAudio.PlaySoundAndForget ("Additional", 1f, 1f, 0, "slider_shop_out");
		LeanTween.move (rect, new Vector3 (0, 1280f, 0), 0.5f).setEase (LeanTweenType.linear).setOnComplete(done);
	}

	/// <summary>
	/// This runs only after the slide-out finishes, so the buttons stay blocked during the
	/// animation.
	/// </summary>
	private void done(){
		play.GetComponent<tk2dUIItem>().enabled = true;
		logo.GetComponent<tk2dUIItem>().enabled = true;
		gameObject.SetActive (false);
	}
}
