/*
 * Opens a social page, using the native app when its package is installed and the web address
 * otherwise. canClick blocks repeat taps while the check runs, and a pause or resume resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class LinkOpener : MonoBehaviour {

	private bool canClick = true;

	public void openFacebook(){
		openFacebookAndroid ();
	}

	private void openFacebookAndroid(){
		if(canClick){
			canClick = false;
			AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
			// Lists installed packages through the Android Java bridge and compares each package
			// name exactly, so this path only works on Android.
			AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
			int num = appList.Call<int>("size");
			for(int i=0; i<num; i++){
				AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
				string packageName = appInfo.Get<string>("packageName");
				if(packageName.CompareTo("com.facebook.katana") == 0){
					Application.OpenURL ("fb://page/123456789012345"); 
					canClick = true;
					return;
				}
			}
			Application.OpenURL ("http://www.facebook.com/123456789012345");
			canClick = true;
		}
	}

	void OnApplicationPause(bool paused){
		// Any pause or resume clears the tap guard.
		canClick = true;
	}
}
