/*
 * Runs the main menu scene. On Start it reads unlock flags from PlayerPrefs to lock or enable the
 * buttons in two level lists, restores the FPS overlay and shows a banner ad. Button handlers move
 * between panels in the order main panel → vehicle panel → mode selection → beginner or pro level
 * list, and a vehicle carousel cycles through CarsArray and sells vehicles for coins. Choices are
 * saved in PlayerPrefs and in static fields for the gameplay scene to read. Picking a level hides
 * the banner, shows the loading panel and loads the next scene five seconds later through
 * Invoke("Ads").
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public GameObject MainPanel, LevelSelection,ProLevelSelection, ModeSelection, panel, Quitpanel, Loading, SOundOn, SOundOff, Car1, Car2, CarCamera, MainCamera;

	/// <summary>
	/// Locked[i] is the lock overlay for ButnInt[i]; Start indexes both arrays with the same i, so
	/// Locked must be at least as long as ButnInt.
	/// </summary>
	public GameObject[] Locked;

	public Button[] ButnInt;

	/// <summary>
	/// Pairs with Pro_Mode_Btns the same way: Lock_Pro_Mode[i] covers Pro_Mode_Btns[i].
	/// </summary>
	public GameObject[] Lock_Pro_Mode;
	public Button[] Pro_Mode_Btns;
	private void Start()
	{
		UnityEngine.Analytics.Analytics.CustomEvent(Application.version);
		CarsIndex = 0;

		for (int i = 0; i < ButnInt.Length; i++)
		{

			// A level counts as unlocked only when its stored value is exactly 2, for example key
			// "locknumber3" for button 3; a missing key reads as 0, so a level stays locked until
			// something stores 2.
			if (PlayerPrefs.GetInt("locknumber" + i.ToString()) == 2)
			{
				Locked[i].SetActive(false);

				ButnInt[i].interactable = true;
			}

			else
			{
				Locked[i].SetActive(true);

				ButnInt[i].interactable = false;
			}
		}

		for (int i = 0; i < Pro_Mode_Btns.Length; i++)
		{

			// Pro buttons follow the same rule with keys "Locked0", "Locked1", and so on.
			if (PlayerPrefs.GetInt("Locked" + i.ToString()) == 2)
			{
				Lock_Pro_Mode[i].SetActive(false);
				Pro_Mode_Btns[i].interactable = true;
			}

			else
			{
				Lock_Pro_Mode[i].SetActive(true);
				Pro_Mode_Btns[i].interactable = false;
			}
			print("In 2nd Locking");
		}

		print("Lock Key at start " + PlayerPrefs.GetInt("locknumber"));
		// When Gameply_Menu.AllowNext is true, Wait runs after 0.1 s and decides whether to reopen
		// a level list or the main panel.
		if (Gameply_Menu.AllowNext)
		{
			Invoke("Wait", 0.1f);
		}
		LevelSelection.SetActive(false);
		// "SetFps" equal to 1 means the overlay is on; any other value, including a missing key,
		// means off.
		Fps_Is_On = PlayerPrefs.GetInt("SetFps") == 1;
		if (Fps_Is_On)
		{
			Fps.SetActive(true);
			print("FPs be on");
		}
		else
		{
			Fps.SetActive(false);
			print("FPs be off");
		}
		ShowSmallAd();
	}

	public static int LevelSelected = 0;

	/// <summary>
	/// True after a pro level is picked and false after Select_Level; Wait reads it to reopen the
	/// matching list.
	/// </summary>
	public static bool mode_Selected = false;
	private void Update()
	{
		// The coin label is rebuilt every frame from PlayerPrefs, so a purchase shows without any
		// other refresh.
		CoinsText.text = string.Empty + PlayerPrefs.GetInt("TotalCoins");
		// The FPS toggle needs a hold: Fps_On_Btn starts the timer, and the setting flips only
		// once more than 2 seconds have gathered. _time is cleared only by Fps_off_Btn, so that
		// call must follow each press, or the next press flips again on the first frame.
		if (_Fps_timer)
		{
			_time += Time.deltaTime;
			print("_Timer" + _time);
			if (_time > 2)
			{
				if (PlayerPrefs.GetInt("SetFps") == 0)
				{
					PlayerPrefs.SetInt("SetFps", 1);
					Fps.SetActive(true);
					Fps_Is_On = true;
				}
				else if (PlayerPrefs.GetInt("SetFps") == 1)
				{
					PlayerPrefs.SetInt("SetFps", 0);
					// Empties the label before hiding it, so no old reading shows when the overlay
					// is turned back on.
					Fps.GetComponent<FPSDisplay>().display_Text.text = string.Empty;
					Fps.SetActive(false);
					Fps_Is_On = false;

				}
				_Fps_timer = false;
			}
		}
	}

	public static bool Fps_Is_On;
	bool _Fps_timer;
	float _time;


	public GameObject Fps;

	public void Fps_On_Btn()
	{
		_Fps_timer = true;
	}
	public void Fps_off_Btn()
	{
		_Fps_timer = false;
		_time = 0;
	}


	void ShowSmallAd()
	{
		Ads_Manager.Instance.ShowSmallAdmobBanner();
	}
	public void Play()
	{
		MainPanel.SetActive(false);
		panel.SetActive(true);
		// Play resets "Car" to 1; Cars switches it between 1 and 2.
		PlayerPrefs.SetInt("Car", 1);
		// Sets "Start" on the animator of the main camera's parent; back and SelectButton set it
		// to false again.
		MainCamera.transform.parent.GetComponent<Animator>().SetBool("Start", true);
	}

	public void back()
	{
		panel.SetActive(false);
		MainPanel.SetActive(true);
		MainCamera.transform.parent.GetComponent<Animator>().SetBool("Start", false);
	}

	public void Back_From_Mode()
	{
		ModeSelection.SetActive(false);
		panel.SetActive(true);
		MainPanel.SetActive(false);
		MainCamera.transform.parent.GetComponent<Animator>().SetBool("Start", true);
	}


	public void levelllBack()
	{
		LevelSelection.SetActive(false);
		MainPanel.SetActive(false);
		panel.SetActive(false);
		ModeSelection.SetActive(true);
	}
	public void back_from_pro_Levels()
	{
		ProLevelSelection.SetActive(false);
		ModeSelection.SetActive(true);
	}

	public void SoundOn()
	{
		AudioListener.pause = true;

		SOundOn.SetActive(false);
		SOundOff.SetActive(true);
	}

	public void SoundOff()
	{
		AudioListener.pause = false;
		SOundOff.SetActive(false);
		SOundOn.SetActive(true);
	}




	public GameObject[] CarsArray;

	int CarsIndex;
	public void disable_all()
	{
		for (int i = 0; i < CarsArray.Length; i++)
		{
			CarsArray[i].SetActive(false);
		}
	}




	/// <summary>
	/// Index of the vehicle shown in CarsArray; it is also the price multiplier.
	/// </summary>
	public int BikeNumber;

	public GameObject SelectBtn, BusPrice, BuyBtn;

	public Text PriceText, CoinsText;




	public void LockSystem()
	{
		// Marks the first vehicle as owned every time, so it can always be selected. Ownership is
		// keyed by each vehicle GameObject's name, so those names must be unique.
		PlayerPrefs.SetInt(CarsArray[0].name, 1);
		if (PlayerPrefs.GetInt(CarsArray[BikeNumber].name) == 0)
		{
			BusPrice.SetActive(true);
			// Price is 5000 × index: vehicle 3 costs 15000, and vehicle 0 is free.
			PriceText.text = (5000 * BikeNumber).ToString();
			BuyBtn.SetActive(true);
			SelectBtn.SetActive(false);
		}

		else
		{
			SelectBtn.SetActive(true);
			BuyBtn.SetActive(false);
			BusPrice.SetActive(false);
		}
	}

	/// <summary>
	/// Wraps around: at index 0 it jumps to the last vehicle, for example 0 → 3 with four vehicles.
	/// The last branch runs only for a negative BikeNumber.
	/// </summary>
	public void LeftBtnFuntion()
	{
		if (BikeNumber > 0)
		{
			disable_all();
			BikeNumber -= 1;
			CarsArray[BikeNumber].SetActive(true);
			print("truck" + BikeNumber);
			PlayerPrefs.SetInt("BikeValue", BikeNumber);
			LockSystem();

		}


		else if (BikeNumber == 0)
		{
			disable_all();
			BikeNumber = CarsArray.Length - 1;
			CarsArray[CarsArray.Length - 1].SetActive(true);
			LockSystem();
			Debug.Log("truck" + BikeNumber);
			PlayerPrefs.SetInt("BikeValue", BikeNumber);

		}

		else
		{
			disable_all();
			CarsArray[BikeNumber -= 1].SetActive(true);
			PlayerPrefs.SetInt("BikeValue", BikeNumber -= 1);
		}
	}


	/// <summary>
	/// Wraps from the last vehicle back to 0. "BikeValue" records only the vehicle being browsed;
	/// SelectButton is what confirms it.
	/// </summary>
	public void RightBtnFunction()
	{
		if (BikeNumber < CarsArray.Length - 1)
		{
			disable_all();
			BikeNumber += 1;
			CarsArray[BikeNumber].SetActive(true);
			LockSystem();
			Debug.Log("truck" + BikeNumber);
			PlayerPrefs.SetInt("BikeValue", BikeNumber);

		}
		else
		{
			disable_all();
			CarsArray[0].SetActive(true);
			BikeNumber = 0;
			Debug.Log("Truck" + BikeNumber);
			PlayerPrefs.SetInt("BikeValue", BikeNumber);
			LockSystem();
		}
	}

	public void BuyBtnFunction()
	{
		// With 12000 coins, vehicle 2 (10000) is bought and 2000 coins remain; vehicle 3 (15000)
		// only logs a message and changes nothing.
		if (PlayerPrefs.GetInt("TotalCoins") >= 5000 * BikeNumber)
		{
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000 * BikeNumber);
			PlayerPrefs.SetInt(CarsArray[BikeNumber].name, 1);

			SelectBtn.SetActive(true);
			BusPrice.SetActive(false);
			BuyBtn.SetActive(false);
		}

		else
		{
			Debug.Log("Not Enough Money");
		}
	}

	public void Cars()
	{

		// GameObject.Find returns only active objects, so whichever of Car1 or Car2 is active
		// decides the swap; if neither is active, nothing changes.
		if (GameObject.Find("Car1"))
		{
			Car1.SetActive(false);
			Car2.SetActive(true);
			PlayerPrefs.SetInt("Car", 2);
		}

		else if (GameObject.Find("Car2"))
		{
			Car1.SetActive(true);
			Car2.SetActive(false);
			PlayerPrefs.SetInt("Car", 1);
		}

	}


	public void SelectButton()
	{
		// Copies the browsed index into "BikeNumber", which is the key that holds the confirmed
		// choice.
		PlayerPrefs.SetInt("BikeNumber", PlayerPrefs.GetInt("BikeValue"));
		panel.SetActive(false);
		ModeSelection.SetActive(true);
		MainCamera.transform.parent.GetComponent<Animator>().SetBool("Start", false);
	}

	public void Beginner_Mode()
	{
		LevelSelection.SetActive(true);
		ModeSelection.SetActive(false);
	}
	public void Pro_Mode()
	{
		ProLevelSelection.SetActive(true);
		ModeSelection.SetActive(false);
	}
	public void More()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}

	public void PrivacyPolicy()
	{
		Application.OpenURL("https://studio.example/privacy-policy");
	}

	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parking.game");
	}

	public void Quit()
	{
		Quitpanel.SetActive(true);
		MainPanel.SetActive(false);
	}

	public void Yes()
	{
		Application.Quit();
	}

	public void No()
	{
		Quitpanel.SetActive(false);
		MainPanel.SetActive(true);
	}

	public void LevelOne()
	{
		LevelSelection.SetActive(false);
		// Schedules the scene load for 5 s later, while the loading panel is showing; the level
		// number is saved before the load fires.
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 1);
		BeforeLoading();
	}

	/// <summary>
	/// Generic form of LevelOne through LevelTwenty, which store a fixed number and do not touch
	/// mode_Selected. This one also sets mode_Selected to false so Wait reopens the beginner list.
	/// </summary>
	public void Select_Level(int index)
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", index);
		BeforeLoading();
		mode_Selected = false;
		Ads_Manager.Instance.HideSmallAdmobBanner();

	}

	public void Pro_Level_Selection(int index)
	{
		ProLevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		// Pro levels are stored under "LevelID", not "levelnumber".
		PlayerPrefs.SetInt("LevelID", index);
		BeforeLoading();
		mode_Selected = true;
		Ads_Manager.Instance.HideSmallAdmobBanner();
	}

	public void LevelTwo()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 2);
		BeforeLoading();
	}

	public void LevelThree()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 3);
		BeforeLoading();
	}

	public void LevelFour()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 4);
		BeforeLoading();
	}

	public void LevelFive()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 5);
		BeforeLoading();
	}

	public void LevelSix()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 6);
		BeforeLoading();
	}

	public void LevelSeven()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 7);
		BeforeLoading();
	}

	public void LevelEight()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 8);
		BeforeLoading();
	}

	public void LevelNine()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 9);
		BeforeLoading();
	}

	public void LevelTen()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 10);
		BeforeLoading();
	}

	public void LevelEleven()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 11);
		BeforeLoading();
	}

	public void LevelTwelve()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 12);
		BeforeLoading();
	}

	public void LevelThirteen()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 13);
		BeforeLoading();
	}

	public void LevelFourteen()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 14);
		BeforeLoading();
	}

	public void LevelFifteen()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 15);
		BeforeLoading();
	}

	public void LevelSixteen()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 16);
		BeforeLoading();
	}

	public void LevelSeventeen()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 17);
		BeforeLoading();
	}

	public void LevelEighteen()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 18);
		BeforeLoading();
	}

	public void LevelNinteen()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 19);
		BeforeLoading();
	}

	public void LevelTwenty()
	{
		LevelSelection.SetActive(false);
		Invoke("Ads", 5f);
		Loading.SetActive(true);
		PlayerPrefs.SetInt("levelnumber", 20);
		BeforeLoading();
	}

	public void Wait()
	{
		Loading.SetActive(false);

		// Gameply_Menu.Go_To_Levels is cleared below, so it reopens a level list once per return.
		if (Gameply_Menu.Go_To_Levels)
		{
			if (mode_Selected)
			{
				ProLevelSelection.SetActive(true);
				mode_Selected = false;
			}
			else
			{
				LevelSelection.SetActive(true);
			}
			MainPanel.SetActive(false);
			Gameply_Menu.Go_To_Levels = false;
		}

		else
		{
			// Otherwise both level lists are hidden and the main panel is shown.
			LevelSelection.SetActive(false);
			ProLevelSelection.SetActive(false);
			MainPanel.SetActive(true);
		}

	}

	public void BeforeLoading()
	{
		Ads_Manager.Instance.HideSmallAdmobBanner();
	}

	public void Ads()
	{
		// Despite its name, this only loads the "_Scenes" scene; the level handlers call it
		// through Invoke.
		SceneManager.LoadScene("_Scenes");
	}

}
