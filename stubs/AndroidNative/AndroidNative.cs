// Stand-in for the Android plug-in's store and rating pages: there is no device, so the page's
// address goes to the engine's Application.OpenURL.
using UnityEngine;

public class AndroidNativeUtility
{
    public static void OpenAppRatingPage(string url)
    {
        Application.OpenURL(url);
    }
}

public class AndroidNative
{
    public static void OpenAppInStore(string appPackageName)
    {
        Application.OpenURL("market://details?id=" + appPackageName);
    }
}
