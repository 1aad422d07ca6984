/*
 * Runs the mission countdown, shown as minutes and seconds, and ends the mission when it runs out.
 * Timer1 counts down the seconds within a minute; when it reaches zero, min drops by one and
 * Timer1 refills to 60. Once min is negative the failure panel appears and time stops, and adBool
 * lets the ad block run only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour
{

    public GameObject MissionFailedPannel;
    public int min;
    public Text TimerText;
    public Text GameStartText;
    public bool adBool = true;

    public float Timer1 = 60;
    public bool decreaseMin = true;
    public float GameStarter = 4;

    // Use this for initialization
    void Start()
    {
        adBool = true;
        Time.timeScale = 1;
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HZInterstitialAd.Fetch();
        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
    }

    // Update is called once per frame
    void Update()
    {
        GameStartText.enabled = false;
        Timer1 -= Time.deltaTime;
        // The cast truncates, so the display reads 59 for most of the first second of each minute.
        int seconds = (int)Timer1;

        if (seconds >= 10)
            TimerText.text = min + " :" + seconds.ToString();
        // Pads single digits, so 5 seconds shows as "min :05".
        if (seconds < 10)
            TimerText.text = min + " :0" + seconds.ToString();
        if (seconds <= 0)
        {
            Debug.Log("min  " + min);
            // Example: with min at 1, the second rollover takes min to -1, and because the local
            // seconds is still zero the failure check below fires in that same frame.
            min--;
            Timer1 = 60;

        }

        if (min < 0 && seconds <= 0)
        {
            MissionFailedPannel.SetActive(true);
            // With timeScale at 0, deltaTime is zero and Timer1 stops moving, but Update keeps
            // running, which is why adBool guards the ads.
            Time.timeScale = 0;
            if (adBool)
            {
                admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(550, 80), admob.AdPosition.TOP_CENTER, 0, "YOUR_ADMOB_NATIVE_AD_ID", "fail1");
                admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(550, 80), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_AD_ID", "fail2");
                if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                    Heyzap.HZInterstitialAd.Fetch();
                    Debug.Log("Its fail heyzap");
                    adBool = false;
                }
                else
                {
                    StartApp.StartAppWrapper.showAd();
                    StartApp.StartAppWrapper.loadAd();
                    adBool = false;

                }



            }
        }



    }

}
