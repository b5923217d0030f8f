using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class LoadingPanel : MonoBehaviour

{

	// Use this for initialization

	void Start ()

	{

		StartCoroutine (LoadMainMenu ());

	}

	// Update is called once per frame

	void Update ()

	{



	}



	private IEnumerator LoadMainMenu ()

	{

		// The loading screen always stays for 10 seconds, then loads scene index 1.
		yield return new WaitForSeconds (10f);

		Application.LoadLevel (1);

	}



}
