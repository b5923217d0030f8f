using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the object upward at Speed units per second for the first five seconds after Start.
/// </summary>
public class AnimationScriptPlane : MonoBehaviour {

	private float Speed;

	/// <summary>
	/// Set by this instance's Start and cleared by its own coroutine.
	/// </summary>
	public bool b;

	// Use this for initialization
	void Start () {
		Speed = 0.5f;
		b = true;
		StartCoroutine (StopMoving ());
					}
	
	// Update is called once per frame
	void Update () {
		if (b == true) {
			gameObject.transform.Translate (Vector3.up * Speed * Time.deltaTime);
		}
						
	}

	IEnumerator StopMoving()
	{
		yield return new WaitForSeconds (5f);
		b = false;
	
		}
}
