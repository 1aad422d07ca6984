/*
 * Manages the in-game pause, failure and loading panels and the ads shown around them. Start
 * resets time, shows the loading panel and sets up the ad services. For the first six seconds
 * Update keeps the loading panel up and shows one interstitial once it is ready, as long as
 * levelSelection.restart is false. Closing that interstitial ends the wait early through AdClose.
 * OnResume, onHome and onReplay remove every named native banner, including those GameTimer shows
 * on failure, before going back to play or changing scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using admob;

public class PausePannel : MonoBehaviour {

    public GameObject PauseMenu;
    public GameObject MissionFailedPannel;
    public GameObject loadingPannel;
    private string adUnitId = "YOUR_ADMOB_INTERSTITIAL_ID";
    public float timer = 6;
    public bool adBool=true;
    // Use this for initialization
    void Start() {
        Time.timeScale = 1;
        adBool = true;
        adBool1=true;
        loadingPannel.SetActive(true);
        admob.Admob.Instance().initAdmob("", "YOUR_ADMOB_INTERSTITIAL_ID");
        admob.Admob.Instance().loadInterstitial();
        // This handler subscription is paired with the removal in OnDestroy.
        admob.Admob.Instance().interstitialEventHandler += AdClose;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID"); //unity ads
        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HZInterstitialAd.Fetch();
    }
   
    public bool adBool1 = true;
    // Update is called once per frame
    void Update() {
        timer -= Time.deltaTime;
        if (timer > 0)
        {
            loadingPannel.SetActive(true);
            // adBool1 makes the interstitial show at most once per scene load.
            if (adBool1)
            {
                // onReplay sets restart to true, so a replay skips the interstitial and only waits
                // out the timer.
                if (levelSelection.restart == false)
                {
                    if (admob.Admob.Instance().isInterstitialReady() == true)
                    {
                        admob.Admob.Instance().showInterstitial();
                        adBool1 = false;
                    }

                }

            }
        }
        if (timer <= 0)
        {
            loadingPannel.SetActive(false);
        }
        
    }

    public void OnPause()
    {
        // A timeScale of 0 also makes deltaTime zero, which halts this script's timer and
        // GameTimer's countdown while paused.
        Time.timeScale = 0;
        admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(550, 80), admob.AdPosition.TOP_CENTER, 0, "YOUR_ADMOB_NATIVE_AD_ID", "pause1");
        admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(550, 80), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_AD_ID", "pause2");
       
        PauseMenu.SetActive(true);
        adBool = true;
        if (adBool)
        {
           
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    adBool = false;
                }
                else
                {
                    StartApp.StartAppWrapper.showAd();
                    adBool = false;
                    StartApp.StartAppWrapper.loadAd();

                }
            

        }
    }

    public void OnResume()
    {
        Time.timeScale = 1;
        // Banners are removed by the names they were shown with, so any new banner name must be
        // added to all three removal lists.
        admob.Admob.Instance().removeNativeBanner("com1");
        admob.Admob.Instance().removeNativeBanner("com2");
        admob.Admob.Instance().removeNativeBanner("pause1");
        admob.Admob.Instance().removeNativeBanner("pause2");
        admob.Admob.Instance().removeNativeBanner("fail1");
        admob.Admob.Instance().removeNativeBanner("fail2");
        PauseMenu.SetActive(false);
    }

    public void onHome()
    {
        admob.Admob.Instance().removeNativeBanner("com1");
        admob.Admob.Instance().removeNativeBanner("com2");
        admob.Admob.Instance().removeNativeBanner("pause1");
        admob.Admob.Instance().removeNativeBanner("pause2");
        admob.Admob.Instance().removeNativeBanner("fail1");
        admob.Admob.Instance().removeNativeBanner("fail2");
        PauseMenu.SetActive(false);
        MissionFailedPannel.SetActive(false);

        // Loads build index 2, so this depends on the build order.
        Application.LoadLevel(2);
    }
    public void onReplay()
    {
        admob.Admob.Instance().removeNativeBanner("com1");
        admob.Admob.Instance().removeNativeBanner("com2");
        admob.Admob.Instance().removeNativeBanner("pause1");
        admob.Admob.Instance().removeNativeBanner("pause2");
        admob.Admob.Instance().removeNativeBanner("fail1");
        admob.Admob.Instance().removeNativeBanner("fail2");
        Time.timeScale = 1;
        levelSelection.restart=true;
        MissionFailedPannel.SetActive(false);
        PauseMenu.SetActive(false);
        // The KidAnimMovement statics are reset before the reload because static fields survive
        // Application.LoadLevel.
        KidAnimMovement.CountKidsNow = false;
        KidAnimMovement.MoveBus = true;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void onRateUs()
    {
        Application.OpenURL("market://details?id=com.example.city.pickup.student.school.apps");
    }

    void AdClose(string eventName, string msg)
    {
        if (eventName == admob.AdmobEvent.onAdClosed)
        {
            // Setting timer below zero hides the loading panel on the next Update.
            timer = -1;
            admob.Admob.Instance().loadInterstitial();
        }
    }

    // The AdMob singleton outlives the scene, so its handler goes with the panel.
    void OnDestroy()
    {
        admob.Admob.Instance().interstitialEventHandler -= AdClose;
    }


}
