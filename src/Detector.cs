using UnityEngine;
using System.Collections;

public class Detector : MonoBehaviour {


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Fires every frame while the player is inside; Planeforward is enabled five seconds after
	/// first contact.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Player") {

			StartCoroutine ("Wait");
		}
	}

	IEnumerator Wait()
	{
		yield return new WaitForSeconds (5f);
		gameObject.GetComponent<Planeforward> ().enabled = true;

	}

}
