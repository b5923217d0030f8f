using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class Plane : MonoBehaviour

{

	private float Speed;

	/// <summary>
	/// Set by this plane's Start and cleared by its own coroutine 4 seconds later.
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

            // Sinks 0.5 units per second along local down, 2 units over the 4-second window.
            gameObject.transform.Translate(Vector3.down * Speed * Time.deltaTime);



            

        }

       



	}



	private IEnumerator   StopMoving()

	{

		yield return new WaitForSeconds  (4f);

		 

        b = false;

        



    }

}
