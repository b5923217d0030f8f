/*
 * Sets up the gameplay scene in Awake from PlayerPrefs: it records a level-start event, picks the
 * rate-us or controls panel, and activates one level, its ground and the chosen car.
 * MainMenu.mode_Selected chooses between the numbered levels, keyed by "levelnumber", and the pro
 * levels, keyed by "LevelID", where the car is also placed. The steering mode lives in the
 * PlayerPrefs key "Control" (1 buttons, 2 steering wheel, 3 tilt). The button methods write it,
 * and Update copies it into RCC_Settings every frame.
 */
using UnityEngine;

using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class Gameply_Menu : MonoBehaviour {

	public GameObject[] Levels;
	public GameObject[] Ground;
	public GameObject[] ProLevels;
	public GameObject[] PositionCar;
	public GameObject Ground_Plane;
	public GameObject Controls;
	public GameObject Rate_Us_Pannel,Drive_Controls_Pannel;
	public GameObject D_Light;
	public GameObject Car1,Car2;
	public static Gameply_Menu Instance;
	/// <summary>
	/// Static flags set by Next for the main-menu scene to read after loading.
	/// </summary>
	public static bool Go_To_Levels;
	public static bool AllowNext=false;
	int counter;



	public void level_Events(string status)
	{
		UnityEngine.Analytics.Analytics.CustomEvent ( status + "_" + PlayerPrefs.GetInt ("levelnumber"));
	}
	// Use this for initialization
	void Awake () {

		print ("Level ID " + PlayerPrefs.GetInt ("LevelID"));


		// A duplicate destroys its GameObject, but Awake does not return, so the rest of the setup
		// still runs for that copy this frame.
		if (Instance != null) 
		{
				Destroy (this.gameObject);
		} 

		else
			Instance = this;

	
		print ("Awake Of Gameplay ");

		AnalyticsEvent.LevelStart (PlayerPrefs.GetInt ("levelnumber"));


		int levelNumber = PlayerPrefs.GetInt ("levelnumber");
		// True for 2, 6, 10, 14 and so on; for example, levelnumber 6 gives 6 % 4 == 2 and shows
		// the rate-us panel.
		if (levelNumber == 2 ||  (levelNumber % 4 == 2) ) {
			Rate_Us_Pannel.SetActive (true);
			Drive_Controls_Pannel.SetActive (false);
			print ("Rate us Now ");
		} 
		else
		{
			Rate_Us_Pannel.SetActive (false);
			Drive_Controls_Pannel.SetActive (true);
		}








		print ("BikeNumber is " + PlayerPrefs.GetInt("BikeNumber"));



		if ( !MainMenu.mode_Selected )
		{

			D_Light.SetActive (false);
			Ground_Plane.SetActive (false);

			// BikeNumber 0 selects Car1 and 1 selects Car2; other values leave both cars as placed
			// in the scene.
			if ( PlayerPrefs.GetInt ("BikeNumber") == 0 )
			{
				Car2.SetActive (false);
				Car1.SetActive (true);

			}

			if ( PlayerPrefs.GetInt ("BikeNumber") == 1 )
			{
				Car1.SetActive (false);
				Car2.SetActive (true);
			}


			// Level n activates Levels[n] and Ground[n % 7]; for example, level 9 uses Ground[2]
			// and level 14 uses Ground[0]. Numbers above 20 activate no level.
			if ( PlayerPrefs.GetInt("levelnumber") == 0 )
			{
				Levels [0].SetActive (true);
				Ground [0].SetActive (true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 1 )
			{
				// Only levels 1 and 2 set lEVELFAIL.isRevive to 2.
				lEVELFAIL.isRevive = 2;


				Levels [1].SetActive (true);
				Ground [1].SetActive(true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 2 )
			{
				lEVELFAIL.isRevive = 2;


				Levels [2].SetActive (true);
				Ground [2].SetActive(true);
			}
			if ( PlayerPrefs.GetInt("levelnumber") == 3 )
			{
				Levels [3].SetActive (true);
				Ground [3].SetActive(true);

			}
			if ( PlayerPrefs.GetInt("levelnumber") == 4 )
			{
				Levels [4].SetActive (true);
				Ground [4].SetActive(true);
			}
			if ( PlayerPrefs.GetInt("levelnumber") == 5 )
			{

				Levels [5].SetActive (true);
				Ground [5].SetActive(true);
			}
			if ( PlayerPrefs.GetInt("levelnumber") == 6 )
			{
				Levels [6].SetActive (true);
				Ground [6].SetActive(true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 7 )
			{
				Levels [7].SetActive (true);
				Ground [0].SetActive(true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 8 )
			{
				Levels [8].SetActive (true);
				Ground [1].SetActive(true);
			}
			if ( PlayerPrefs.GetInt("levelnumber") == 9 )
			{
				Levels [9].SetActive (true);
				Ground [2].SetActive(true);

			}

			if ( PlayerPrefs.GetInt("levelnumber") == 10 )
			{
				Levels [10].SetActive (true);
				Ground [3].SetActive(true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 11 )
			{
				Levels [11].SetActive (true);
				Ground [4].SetActive(true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 12 )
			{
				Levels [12].SetActive (true);
				Ground [5].SetActive(true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 13 )
			{
				Levels [13].SetActive (true);
				Ground [6].SetActive(true);
			}


			if ( PlayerPrefs.GetInt("levelnumber") == 14 )
			{
				Levels [14].SetActive (true);
				Ground [0].SetActive(true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 15 )
			{
				Levels [15].SetActive (true);
				Ground [1].SetActive(true);
			}
			if ( PlayerPrefs.GetInt("levelnumber") == 16 )
			{
				Levels [16].SetActive (true);
				Ground [2].SetActive(true);
			}
			if ( PlayerPrefs.GetInt("levelnumber") == 17 )
			{
				Levels [17].SetActive (true);
				Ground [3].SetActive(true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 18 )
			{
				Levels [18].SetActive (true);
				Ground [4].SetActive(true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 19 )
			{
				Levels [19].SetActive (true);
				Ground [5].SetActive(true);
			}

			if ( PlayerPrefs.GetInt("levelnumber") == 20 )
			{
				Levels [20].SetActive (true);
				Ground [6].SetActive(true);
			}

		}
		else
		{
			D_Light.SetActive (true);
			Ground_Plane.SetActive (true);
			// At most one index matches LevelID. That pro level is shown and the chosen car is
			// moved to PositionCar at the same index, so PositionCar needs an entry for every
			// ProLevels index; a LevelID outside the array shows no pro level.
			for (int i = 0; i < ProLevels.Length; i++) 
			{



				if (PlayerPrefs.GetInt ("LevelID") == i)
				{

					ProLevels [i].SetActive (true);
                    if (PlayerPrefs.GetInt("BikeNumber") == 0)
                    {
                        Car2.SetActive(false);
                        Car1.SetActive(true);

                        Car1.transform.position = PositionCar[i].transform.position;
                        Car1.transform.rotation = PositionCar[i].transform.rotation;
                    }
                    if (PlayerPrefs.GetInt("BikeNumber") == 1)
                    {
                        Car1.SetActive(false);
                        Car2.SetActive(true);

                        Car2.transform.position = PositionCar[i].transform.position;
                        Car2.transform.rotation = PositionCar[i].transform.rotation;
                    }
                }
			}

		}
			
	
	}


	void Start () {


	}

	public void ShowSmallBanner()
	{
		Ads_Manager.Instance.ShowSmallAdmobBanner ();
	}



	void Update () {


		// Values other than 1, 2 or 3, including an unset key read as 0, leave RCC_Settings
		// unchanged.
		if (PlayerPrefs.GetInt ("Control") == 1) {
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			RCC_Settings.instance.useAccelerometerForSteering = false;
		}

		if (PlayerPrefs.GetInt ("Control") == 2) {

			RCC_Settings.instance.useSteeringWheelForSteering = true;
			RCC_Settings.instance.useAccelerometerForSteering = false;
		}


		if (PlayerPrefs.GetInt ("Control") == 3) {

			RCC_Settings.instance.useAccelerometerForSteering = true;

			RCC_Settings.instance.useSteeringWheelForSteering = false;

		}

	

	}


	public void Next()
	{
		Go_To_Levels = true;
		AllowNext = true;
		SceneManager.LoadScene ("MainMenu");
		// SceneManager.LoadScene finishes on a later frame, so this banner call still runs from
		// the current scene.
		ShowSmallBanner ();



	}


	public void Next_Level()
	{
		SceneManager.LoadScene ("_Scenes");

	}


	public	void Buttons()
	{	
		RCC_Settings.instance.useSteeringWheelForSteering = false;
		RCC_Settings.instance.useAccelerometerForSteering = false;

		PlayerPrefs.SetInt ("Control", 1);

		Controls.SetActive (false);
		// Each control choice also closes the Controls panel and restores normal time.
		Time.timeScale = 1;
	}

	public	void Steering()
	{
		RCC_Settings.instance.useSteeringWheelForSteering = true;
		RCC_Settings.instance.useAccelerometerForSteering = false;

		PlayerPrefs.SetInt ("Control", 2);

		Controls.SetActive (false);
		Time.timeScale = 1;
	}

	public	void Tilt()
	{
		RCC_Settings.instance.useAccelerometerForSteering = true;

		RCC_Settings.instance.useSteeringWheelForSteering = false;
		PlayerPrefs.SetInt ("Control", 3);

		Controls.SetActive (false);
		Time.timeScale = 1;
	}


	/// <summary>
	/// Cycles 1 to 2 to 3 and back to 1, and any other value, including an unset key, becomes 1.
	/// Only PlayerPrefs changes here; Update applies it on the next frame.
	/// </summary>
	public void change_Controls()
	{
		if (PlayerPrefs.GetInt("Control") == 1)
		{
			PlayerPrefs.SetInt("Control", 2);
		}
		else if (PlayerPrefs.GetInt("Control") == 2)
		{
			PlayerPrefs.SetInt("Control", 3);
		}
		else
			PlayerPrefs.SetInt("Control", 1);


	}
}
