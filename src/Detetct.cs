/*
 * While a collider tagged "Player" stays in the trigger, the object is parented to the player and
 * a coroutine enables its PanelRotation after five seconds, with a new coroutine started on each
 * stay call; exit unparents it.
 */
using UnityEngine;
using System.Collections;

public class Detetct : MonoBehaviour {
	public GameObject player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Player") {

			transform.parent = player.transform;
			StartCoroutine ("Wait");
		}
	}
	IEnumerator Wait()
	{
		yield return new WaitForSeconds (5f);
		gameObject.GetComponent<PanelRotation> ().enabled = true;



	}
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			transform.parent = null;
		}

		Destroy (transform.Find ("Player")?.gameObject);
	}
}
