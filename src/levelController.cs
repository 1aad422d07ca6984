/*
 * Runs a level's pause, completion and ad flow. Each frame, Escape opens the quit panel and
 * freezes time; once both static flags BusMovements.busAtSchool and KidAnimMovement.MoveBus are
 * set, it saves the earned dollars, marks the current scene's level key, shows the completion
 * panel and ads. adBool lets ads fire once per completion, and Start and Escape set it back to
 * true. The button handlers remove native banners by tag and load scenes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using StartApp;
using admob;

public class levelController : MonoBehaviour {

	public float LevelAmount;


	public GameObject MissionCompletePannel;
	public GameObject rateUsPannel;
	public GameObject quitPannel;
	public GameObject loadingPannel;

	public bool noRate = false;
	public bool adBool = true;

	void Start(){
		
		adBool = true;
		MissionCompletePannel.SetActive (false);
		quitPannel.SetActive(false);
		// Time.timeScale is global and survives scene loads, so it is reset here in case a paused
		// scene was left.
		Time.timeScale = 1;

		StartAppWrapper.init ();
		StartAppWrapper.loadAd ();
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
	}

	void Update(){
		

		// GetKey holds true on every frame the key is down, so the panel, the frozen time and
		// adBool are re-applied each frame.
		if (Input.GetKey (KeyCode.Escape)) {
			adBool = true;
			quitPannel.SetActive (true);
			Time.timeScale = 0;

		}

		// Both flags stay set, so this block runs on every frame after completion; the panel check
		// guards the money update.
		if (BusMovements.busAtSchool && KidAnimMovement.MoveBus ) {
			// Adds this run's dollars to the saved total once, before the panel shows; a missing key
			// reads as 0, so stored 40 plus 15 earned gives 55.
			if (!MissionCompletePannel.activeSelf)
				PlayerPrefs.SetInt ("Amount", PlayerPrefs.GetInt ("Amount") + reward.DollarsCount);

			// Maps the scene name to its unlock key: "Scene3" sets "Level03" to 1, and other names
			// set nothing.
			if (Application.loadedLevelName == "Scene1") {
				PlayerPrefs.SetInt ("Level01",1);
			}
			if (Application.loadedLevelName == "Scene2") {
				PlayerPrefs.SetInt ("Level02",1);
			}

			if (Application.loadedLevelName == "Scene3") {
				PlayerPrefs.SetInt ("Level03",1);
			}

			if (Application.loadedLevelName == "Scene4") {
				PlayerPrefs.SetInt ("Level04",1);
			}

			if (Application.loadedLevelName == "Scene5") {
				PlayerPrefs.SetInt ("Level05",1);
			}

			if (Application.loadedLevelName == "Scene6") {
				PlayerPrefs.SetInt ("Level06",1);
			}

			if (Application.loadedLevelName == "Scene7") {
				PlayerPrefs.SetInt ("Level07",1);
			}

			if (Application.loadedLevelName == "Scene8") {
				PlayerPrefs.SetInt ("Level08",1);
			}

			if (Application.loadedLevelName == "Scene9") {
				PlayerPrefs.SetInt ("Level09",1);
			}

			if (Application.loadedLevelName == "Scene10") {
				PlayerPrefs.SetInt ("Level10",1);
			}

			MissionCompletePannel.SetActive (true);
			// Unity Ads are shown if ready, otherwise StartApp. Clearing adBool afterwards stops
			// later frames from repeating the ads.
			if (adBool == true) {
				Admob.Instance ().showNativeBannerRelative (new AdSize (550, 80), AdPosition.TOP_CENTER, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID", "com1");
				Admob.Instance ().showNativeBannerRelative (new AdSize (550, 80), AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID", "com2");
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
					Debug.Log ("ITs Mission COmpetle Unity Ad");
					adBool = false;
				} else {
					StartAppWrapper.showAd();
					StartAppWrapper.loadAd ();
					Debug.Log ("ITs mission complete start app");
					adBool = false;
				}
				
			}
		}

		// onLater sets noRate, and this keeps the rate panel hidden on every later frame.
		if (noRate == true) {
			rateUsPannel.SetActive(false);
		}

		// Marks Level01 on every frame of Scene1, whether or not the level is complete.
		if (Application.loadedLevelName == "Scene1") {
			PlayerPrefs.SetInt ("Level01",1);
		}

	}

	public void onRateUsYes(){
		rateUsPannel.SetActive (false);
		Application.OpenURL ("market://details?id=com.example.pickup.app");
	}

	public void onLater(){
		// Tags "com1" and "com2" match the banners opened on completion in Update.
		Admob.Instance ().removeNativeBanner ("pause1");
		Admob.Instance ().removeNativeBanner ("pause2");
		noRate = true;

		Admob.Instance().removeNativeBanner("com1");
		Admob.Instance().removeNativeBanner("com2");
		rateUsPannel.SetActive (false);
	}

	public void onNext(){
		
		Admob.Instance ().removeNativeBanner ("pause1");
		Admob.Instance ().removeNativeBanner ("pause2");
		Admob.Instance().removeNativeBanner("com1");
		Admob.Instance().removeNativeBanner("com2");
		Application.LoadLevel ("LevelSelection");
	}

	public void onReplay(){
		Time.timeScale = 1;
		Admob.Instance ().removeNativeBanner ("pause1");
		Admob.Instance ().removeNativeBanner ("pause2");
		Admob.Instance ().removeNativeBanner ("fail1");
		Admob.Instance ().removeNativeBanner ("fail2");
		Admob.Instance().removeNativeBanner("com1");
		Admob.Instance().removeNativeBanner("com2");
		// The dollars were already saved on completion, so the count is zeroed before the reload.
		levelSelection.restart = true;
		rateUsPannel.SetActive (false);
		MissionCompletePannel.SetActive (false);
		reward.DollarsCount = 0;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void onQuitYes(){
		Time.timeScale = 1;
		Application.Quit ();
	}

	public void onQuitNo(){
		// Resumes time that the Escape handling froze.
		Time.timeScale = 1;
		quitPannel.SetActive (false);
	}
}
