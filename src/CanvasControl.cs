/*
 * Drives the in-game panels for pause, revive, fail, map and rate-us, and is the callback target
 * Ads_Manager reaches through the static instance. Pause nearly stops time and shows a Unity-first
 * ad, while failing shows the fail panel and an AdMob-first ad. Resume, restart, revive and menu
 * calls restore time scale 1. Level events go to Analytics tagged with the PlayerPrefs
 * "levelnumber".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class CanvasControl : MonoBehaviour {

	public static CanvasControl instance;
	public GameObject PausePanel;
	public GameObject mapcamera;
	public GameObject Laoding;
	public GameObject RateUsPannel,ControlsPannel;
	public GameObject RevivePanel;
	public GameObject bar1,bar2;
	public GameObject Ad_Availability_Pannel;
	public GameObject Fps;

	// Use this for initialization
	void Start () {
		// Set in Start, not Awake, so Ads_Manager callbacks reach it only after this object has
		// started.
		instance = this;

		if (MainMenu.Fps_Is_On == true) {
			Fps.SetActive (true);
		} else {
			Fps.SetActive (false);
		}
	}

	public void level_Events(string status)
	{
		// For example, status "Pause" with levelnumber 3 sends the event "Pause_3".
		Analytics.CustomEvent ( status + "_" + PlayerPrefs.GetInt ("levelnumber"));
	}

	void ShowUnityAdmobAd()
	{
		Ads_Manager.Instance.Show_Unity_Admob ();
	}

	public void ShowSmallBanner()
	{
		Ads_Manager.Instance.ShowSmallAdmobBanner ();
	}

	public void Pause()
	{

		level_Events ("Pause");
		PausePanel.SetActive (true);
		// Time scale stays just above zero, so scaled waits such as CloseMap's barely advance
		// until it is restored.
		Time.timeScale = 0.000001f;
		ShowUnityAdmobAd ();

	}

	public void map()
	{
		mapcamera.GetComponent<Camera> ().enabled = true;
		// CloseMap turns the map camera off after ten scaled seconds and resets time scale to 1.
		StartCoroutine (CloseMap ());

	}
	public void show_revive_ad()
	{
		Ads_Manager.Instance.ShowUnityRewardedVideoAd ();
	}
	public void Unity_ad_not_available()
	{
		Ad_Availability_Pannel.SetActive (true);
	}
		
	public void OK_AD()
	{
		RevivePanel.SetActive (false);
		level_Events ("Fail");
		AnalyticsEvent.LevelFail (PlayerPrefs.GetInt ("levelnumber"));
		lEVELFAIL.instance.levelfail.SetActive (true);
		RevivePanel.SetActive (false);
		PausePanel.SetActive (false);
		Ad_Availability_Pannel.SetActive (false);
		// OK_AD and Cancel run the same fail flow; only OK_AD also hides the ad-availability
		// panel.
		ShowAdmobUnityAd ();
	}
	public void Restart()
	{
		Time.timeScale = 1.0f;
		bar1.SetActive (true);
		bar2.SetActive (true);
		Laoding.SetActive (true);
		SceneManager.LoadScene ("_Scenes");
		PausePanel.SetActive (false);
	}

	void ShowAdmobUnityAd()
	{
		Ads_Manager.Instance.Show_Admob_Unity ();
	}

	/// <summary>
	/// Called by Ads_Manager after a finished rewarded video; it clears the fail and pause panels
	/// and resumes time.
	/// </summary>
	public void Revive()
	{
		Time.timeScale = 1.0f;
		bar1.SetActive (true);
		bar2.SetActive (true);
			lEVELFAIL.instance.levelfail.SetActive (false);
			RevivePanel.SetActive (false);
			PausePanel.SetActive (false);
    }

	public void Cancel()
	{
		level_Events ("Fail");
		AnalyticsEvent.LevelFail (PlayerPrefs.GetInt ("levelnumber"));
		lEVELFAIL.instance.levelfail.SetActive (true);
			RevivePanel.SetActive (false);
			PausePanel.SetActive (false);
			ShowAdmobUnityAd ();
     }
	public void Main_Menu()
	{
		Time.timeScale = 1.0f;
		AnalyticsEvent.LevelQuit (PlayerPrefs.GetInt ("levelnumber"));
		Laoding.SetActive (true);
		Application.LoadLevel (1);
		ShowSmallBanner ();
	}

	public void Resume()
	{
		Time.timeScale = 1.0f;
		PausePanel.SetActive (false);

	}

	public void Rate_Us_Now()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
		RateUsPannel.SetActive (false);
		ControlsPannel.SetActive (true);

	}

	public void May_Be_Later()
	{
		RateUsPannel.SetActive (false);
		ControlsPannel.SetActive (true);
	}

	IEnumerator CloseMap()
	{
		yield return new WaitForSeconds (10f);
		mapcamera.GetComponent<Camera> ().enabled = false;
		Time.timeScale = 1.0f;


	}
	public void Next()
	{

		Time.timeScale = 1.0f;
		MainMenu.LevelSelected = MainMenu.LevelSelected + 1;
		// Example: LevelSelected 15 becomes 16 and no scene loads, though the count stays raised
		// and time scale is already 1.
		if (MainMenu.LevelSelected >= 1 && MainMenu.LevelSelected <= 15) {
			Application.LoadLevel (2);
		}

	}

}
