using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class Planeforward : MonoBehaviour

{

    private float Speed;

    /// <summary>
    /// Set by this instance's Start and cleared by its own coroutine 10 seconds later.
    /// </summary>
    public bool b;

    void Start()

    {

        Speed = 1f;

        b = true;



        StartCoroutine(StopMoving());



    }

    // Update is called once per frame

    void Update()

    {

        if (b)

        {

            // Moves 1 unit per second along local forward, about 10 units before the flag clears.
            gameObject.transform.Translate(Vector3.forward * Speed * Time.deltaTime);





        }





    }



    private IEnumerator StopMoving()

    {

        yield return new WaitForSeconds(10f);



        b = false;





    }

}
