using UnityEngine;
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
        float initTime = Time.timeSinceLevelLoad;
        Application.OpenURL("fb://profile/100000000000001");
        float newtime = Time.timeSinceLevelLoad - initTime;
        //if the game is unable to open fb:// path for some reason, a delay will be seen which is implemented below.
        if (newtime <=1 )
        {
            Application.OpenURL("https://www.facebook.com/bravitor");
        }
    }
    public void openTwitter()
    {
        float initTime = Time.timeSinceLevelLoad;
        Application.OpenURL("twitter://user?screen_name=bravitor");
        float newtime = Time.timeSinceLevelLoad - initTime;
        //if the game is unable to open twitter:// path for some reason, a delay will be seen which is implemented below.
        if (newtime <= 1)
        {
            Application.OpenURL("https://www.twitter.com/bravitor");
        }
    }
    public void openForum()
    {
        Application.OpenURL("http://forums.toucharcade.com/showthread.php?t=287505");
    }
    public void resetPosition()
    {
        int rapidfireDefault = 1;
        PlayerPrefs.SetFloat(rapidfireDefault + "playerPosX", 0);
        PlayerPrefs.SetFloat(rapidfireDefault + "playerPosZ", 0);
    }
}
