using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trail : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            // A stop still pending from the last release would switch the new trail off.
            StopAllCoroutines();
            StartCoroutine(StartTrailIE());
        }
        else if(Input.GetMouseButtonUp(0))
        {
            StartCoroutine(StopTrailIE());
        }



        if (Input.GetMouseButton(0))
        {
            Vector3 position = Input.mousePosition;
            // Screen pixels are mapped to -1..1 and then scaled; the middle of the screen gives
            // (0, 0).
            transform.position = new Vector3((position.x / Screen.width * 2 - 1) * 0.525f , (position.y / Screen.height * 2 - 1) * 0.965f, -1);
        }
    }

    IEnumerator StartTrailIE()
    {
        // The short delays keep the trail from drawing a streak from the previous position.
        yield return new WaitForSeconds(0.05f);
        transform.GetComponent<TrailRenderer>().enabled = true;
    }

    IEnumerator StopTrailIE()
    {
        yield return new WaitForSeconds(0.1f);
        transform.GetComponent<TrailRenderer>().enabled = false;
    }
}
