/*
 * Counts hits on Finish-tagged objects against a two-step revive budget. Each of the first two
 * hits hides one CanvasControl bar. The third hit shows the revive panel and restores the budget
 * to 2.
 */
using UnityEngine;

using UnityEngine.Analytics;

using UnityEngine.UI;

public class lEVELFAIL : MonoBehaviour {

	public static lEVELFAIL instance;



	public GameObject levelfail;

	public GameObject RevivePanel;

    bool canFail;



    /// <summary>
    /// Being static, the count stays the same across scene loads within a run. It goes 2, 1, 0 over
    /// hits and then returns to 2 on the panel hit.
    /// </summary>
    public static int isRevive = 2;



    public void level_Events(string status)

	{

		Analytics.CustomEvent(status + "_" + PlayerPrefs.GetInt("levelnumber"));

	}



	// Use this for initialization

	void Start () {

		instance = this;

        canFail = true;

    }



    void ShowAdmobUnityAd()

    {

        Ads_Manager.Instance.Show_Unity_Admob();

    }



    void OnCollisionEnter(Collision other)

	{

		if (other.gameObject.tag == "Finish" && canFail) {

            if (isRevive == 2)

            {

                isRevive--;

                CanvasControl.instance.bar1.SetActive(false);

            }

            else if (isRevive == 1)

            {

                isRevive--;

                CanvasControl.instance.bar2.SetActive(false);

            }

            else

            {

                RevivePanel.SetActive(true);

                isRevive = 2;

            }

        }

	}







}
