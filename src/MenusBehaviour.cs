/*
 * Handles menu buttons. It pre-caches a Chartboost "more apps" page on start and shows it on
 * demand. It also loads scenes by build index, opens social pages and a forum, and clears a saved
 * player position. The social buttons try the native app's URL scheme first. A coroutine then
 * opens the web page only if the app did not take over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MenusBehaviour : MonoBehaviour {

    void Start()
    {
        if (!ChartboostSDK.Chartboost.hasMoreApps(ChartboostSDK.CBLocation.Default))
            ChartboostSDK.Chartboost.cacheMoreApps(ChartboostSDK.CBLocation.Default);
    }


    public void moreApps()
    {
        ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
    }
    
    public void gotoScene (int Index)
    {
        SceneManager.LoadScene(Index);
    }
    public void openFB()
    {
        float initTime = Time.realtimeSinceStartup;
        Application.OpenURL("fb://profile/100000000000001");
        StartCoroutine(openWeb(initTime, "https://www.facebook.com/bravitor"));
    }
    public void openTwitter()
    {
        float initTime = Time.realtimeSinceStartup;
        Application.OpenURL("twitter://user?screen_name=bravitor");
        StartCoroutine(openWeb(initTime, "https://www.twitter.com/bravitor"));
    }
    //if the app opens, the game is paused in the background and a delay will be seen; without one the web page opens.
    IEnumerator openWeb(float initTime, string url)
    {
        // Suppose the native app opens and the game is paused for 5 s. Then newtime is about 5.5,
        // which is over 1, so no web page opens. Without the app, newtime is about 0.5 and the web
        // page opens.
        yield return new WaitForSeconds(0.5f);
        float newtime = Time.realtimeSinceStartup - initTime;
        if (newtime <= 1)
        {
            Application.OpenURL(url);
        }
    }
    public void openForum()
    {
        Application.OpenURL("http://forums.toucharcade.com/showthread.php?t=287505");
    }
    public void resetPosition()
    {
        // Adding an int to a string gives the keys "1playerPosX" and "1playerPosZ".
        int rapidfireDefault = 1;
        PlayerPrefs.SetFloat(rapidfireDefault + "playerPosX", 0);
        PlayerPrefs.SetFloat(rapidfireDefault + "playerPosZ", 0);
    }
}
