using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class PanelRotation : MonoBehaviour

{

	private float Speed;

	/// <summary>
	/// Set by this panel's Start and cleared by its own coroutine 10 seconds later.
	/// </summary>
	public bool b;

	void Start ()

	{

		Speed = 0.5f;

        b = true;



        StartCoroutine(StopMoving());



	}

	// Update is called once per frame

	void Update ()

	{

        if (b)

        {

            // Spins in place around the world up axis at 10 degrees per second, about 100 degrees
            // over the 10 seconds.
            transform.RotateAround(transform.position, Vector3.up, 10 * Time.deltaTime);



            

        }

       



	}



	private IEnumerator   StopMoving()

	{

		yield return new WaitForSeconds  (10f);

		 

        b = false;

        



    }

}
