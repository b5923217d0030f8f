/*
 * While a Player-tagged collider stays in this trigger, a coroutine starts on every physics step
 * that enables this object's Plane component after 5 seconds.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class PlaneDown : MonoBehaviour

{



	void Start ()

	{



	}

	// Update is called once per frame

	void Update ()

	{



	}

	private void OnTriggerStay (Collider other)

	{

		if (other.gameObject.tag == "Player") 

		{

			StartCoroutine ("Wait");

		}



	}

	private IEnumerator Wait ()

	{

		yield return new WaitForSeconds  (5f);



		GetComponent<Plane> ().enabled = true;

	}



}
