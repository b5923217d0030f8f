/*
 * Ends a level for the car this sits on, by one of three paths: a trigger tagged "Clear", a
 * collision tagged "Complete", or, while LevelID is 4 or 10, the car overlapping the Box1 and Box2
 * triggers at once, which Update checks each frame. Each path turns off the car controller's
 * input, adds coins to "TotalCoins", shows the levelcomplete object and an ad, writes 2 to a
 * per-level PlayerPrefs key and advances a stored level counter. The trigger enter and exit
 * handlers keep the four box flags matched to what the car currently overlaps. Each path clears
 * canComplete, so the others are blocked afterwards.
 */
using UnityEngine;

using UnityEngine.Analytics;

using UnityEngine.UI;


public class LevelComplete : MonoBehaviour {

	public GameObject levelcomplete;

	bool canComplete;

	/// <summary>
	/// Each flag is true while the car overlaps the trigger named Box1 to Box4; Update tests only
	/// box_1 and box_2.
	/// </summary>
	private bool box_1, box_2, box_3, box_4;



	/// <summary>
	/// Builds the event name from status, "_" and the stored levelnumber, so status "start" at
	/// level 3 sends "start_3".
	/// </summary>
	public void level_Events(string status)

	{

		Analytics.CustomEvent(status + "_" + PlayerPrefs.GetInt("levelnumber"));

	}



	// Use this for initialization

	void Start () {

		// canComplete guards every completion path, so coins, ads and unlocks are applied at most once
		// per scene load.
		canComplete = true;

        box_1 = box_2 = box_3 = box_4 = false;

    }



	// Update is called once per frame

	void Update () {

        if (PlayerPrefs.GetInt("LevelID") == 4 || PlayerPrefs.GetInt("LevelID") == 10)

        {

            // Both boxes must be overlapped in the same frame, since leaving either one clears its
            // flag in OnTriggerExit.
            if (box_1 && box_2 && canComplete)

            {

                print("Accurate Park, Clear level ");

                call_Clear();

                // Resetting the flags keeps the parking check from passing again on later frames.
                box_1 = box_2 = box_3 = box_4 = false;

            }

        }

    }



    void ShowUnityAdmobAd()

    {

        Ads_Manager.Instance.Show_Admob_Unity();

    }



    public void OnTriggerEnter(Collider other)

	{

		if (other.gameObject.CompareTag("Clear") && canComplete) 

		{

			gameObject.GetComponent<RCC_CarControllerV3> ().canControl = false;

					 	 

			// The Clear trigger pays 225 coins, 50 more than the Complete collision or the parking
			// path.
			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+225);



			 

			canComplete = false;

			levelcomplete.SetActive (true);



            ShowUnityAdmobAd();



            // Level Numbering



            if (!MainMenu.mode_Selected)

            {

                // Without a selected mode the key comes from levelnumber, for example
                // "locknumber3". With a selected mode it is "Locked" plus LevelID.
                PlayerPrefs.SetInt("locknumber" + PlayerPrefs.GetInt("levelnumber").ToString(), 2);

            }

            if (MainMenu.mode_Selected) {
                PlayerPrefs.SetInt("Locked" + PlayerPrefs.GetInt("LevelID").ToString(), 2);
                print("Working ");

            }

            print("Lock Key at clear " + PlayerPrefs.GetInt ("locknumber"));

			// This path advances LevelID rather than levelnumber, adding one below 20, so 4
			// becomes 5.
			if (PlayerPrefs.GetInt("LevelID")<20) {

				PlayerPrefs.SetInt ("LevelID",PlayerPrefs.GetInt("LevelID")+1);

				print ("Id "+PlayerPrefs.GetInt("LevelID"));



			} else if (PlayerPrefs.GetInt ("LevelID") == 14) {

				PlayerPrefs.SetInt ("LevelID",PlayerPrefs.GetInt("LevelID"));

			}

					

		}



        // Box flags are set even after completion, because these checks sit outside the
        // canComplete test.
        if (other.gameObject.name == "Box1")

        {

            box_1 = true;

        }

        if (other.gameObject.name == "Box2")

        {

            box_2 = true;

        }

        if (other.gameObject.name == "Box3")

        {

            box_3 = true;

        }

        if (other.gameObject.name == "Box4")

        {

            box_4 = true;

        }

    }



    private void OnTriggerExit(Collider other)

    {

        if (other.gameObject.name == "Box1")

        {

            box_1 = false;

        }

        if (other.gameObject.name == "Box2")

        {

            box_2 = false;

        }

        if (other.gameObject.name == "Box3")

        {

            box_3 = false;

        }

        if (other.gameObject.name == "Box4")

        {

            box_4 = false;

        }

    }



	public void OnCollisionEnter(Collision other)

	{

		if (other.gameObject.tag == "Complete" && canComplete) {

			this.gameObject.GetComponent<RCC_CarControllerV3> ().canControl = false;

		

			PlayerPrefs.SetInt ("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+175);

			// Analytics

			AnalyticsEvent.LevelComplete (PlayerPrefs.GetInt("levelnumber"));



			canComplete = false;

			levelcomplete.SetActive (true);



			//for unity ads 

			ShowUnityAdmobAd ();

			

			if (!MainMenu.mode_Selected)

				PlayerPrefs.SetInt ("locknumber"+PlayerPrefs.GetInt("levelnumber").ToString (),2);

				else

				PlayerPrefs.SetInt ("Locked"+PlayerPrefs.GetInt("LevelID").ToString (),2);

			

			print("Lock Key at clear "+PlayerPrefs.GetInt ("locknumber"));

			

			// levelnumber goes up by one until it reaches 20, so 19 becomes 20. At 20 it is
			// written back unchanged, which caps it there.
			if (PlayerPrefs.GetInt("levelnumber")<20) {

				PlayerPrefs.SetInt ("levelnumber",PlayerPrefs.GetInt("levelnumber")+1);

			} else if (PlayerPrefs.GetInt ("levelnumber") == 20) {

				PlayerPrefs.SetInt ("levelnumber",PlayerPrefs.GetInt("levelnumber"));

			}

					

		}



    }



    /// <summary>
    /// Runs the same steps as the Complete collision (175 coins, analytics event, unlock key,
    /// levelnumber advance) for the parking check in Update.
    /// </summary>
    void call_Clear ()

    {

        this.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;

        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 175);

        // Analytics

        AnalyticsEvent.LevelComplete(PlayerPrefs.GetInt("levelnumber"));

        canComplete = false;

        levelcomplete.SetActive(true);

        ShowUnityAdmobAd();

        if (!MainMenu.mode_Selected)

            PlayerPrefs.SetInt("locknumber" + PlayerPrefs.GetInt("levelnumber").ToString(), 2);

        else

            PlayerPrefs.SetInt("Locked" + PlayerPrefs.GetInt("LevelID").ToString(), 2);

        print("Lock Key at clear " + PlayerPrefs.GetInt("locknumber"));

        if (PlayerPrefs.GetInt("levelnumber") < 20)

        {

            PlayerPrefs.SetInt("levelnumber", PlayerPrefs.GetInt("levelnumber") + 1);

        }

        else if (PlayerPrefs.GetInt("levelnumber") == 20)

        {

            PlayerPrefs.SetInt("levelnumber", PlayerPrefs.GetInt("levelnumber"));

        }

    }

}
