using UnityEngine;

public class CarChild : MonoBehaviour {

	public GameObject player;
		// Use this for initialization
	void Start () {

		// Needs an object tagged "Player" at Start; this object then moves with it.
		player = GameObject.FindWithTag("Player");

		transform.parent = player.transform;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
