using UnityEngine;
using System.Collections;

public class Detection : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Each frame the player stays inside starts another coroutine, so the script is enabled two
	/// seconds after first contact.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Player") {

			StartCoroutine ("Wait");
		}

	}

	IEnumerator Wait()
	{
		yield return new WaitForSeconds (2f);
		gameObject.GetComponent<AnimationScriptPlane> ().enabled = true;
	}


}
