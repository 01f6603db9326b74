/*
 * Floats a UI element around a box of ±450 by ±860 in local position. Start places it at a random
 * point and starts a coroutine that nudges the direction by up to 0.5 per axis each second. Update
 * clamps each axis to ±2, moves by 30 times the direction per second, and reverses the direction
 * on any axis that has reached the edge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetalMoveController : MonoBehaviour
{

    private float moveSpeed = 30f;                //移动速度
    private Vector3 direction;              //方向向量..

    void Start()
    {
        transform.localPosition = new Vector3(Random.Range(-450f, 450f),Random.Range(-860f, 860f));

        StartCoroutine(RandomCoordinate());
    }

    void Update()
    {
        if(direction.x>2)           //微调..
        {
            direction.x = 2;
        }
        else if(direction.x < -2)
        {
            direction.x = -2;
        }

        if (direction.y > 2)
        {
            direction.y = 2;
        }
        else if (direction.y < -2)
        {
            direction.y = -2;
        }



        // Inside the box the element moves freely; for example, direction (2, -1) moves it by (60,
        // -30) per second.
        if (transform.localPosition.x > -450 && transform.localPosition.x < 450 && transform.localPosition.y > -860 && transform.localPosition.y < 860)
        {
            transform.Translate(direction * moveSpeed * Time.deltaTime);
        }   
        else
        {
            if(Mathf.Abs(transform.localPosition.x)>= 450)
            {
                // The x component is reversed and a step taken at once, turning the element back
                // toward the inside.
                direction = new Vector3(-direction.x, direction.y);
                transform.Translate(direction * moveSpeed * Time.deltaTime);
            }

            if (Mathf.Abs(transform.localPosition.y) >= 860)
            {      
                direction = new Vector3(direction.x, -direction.y);
                transform.Translate(direction * moveSpeed * Time.deltaTime);
            }
        }     
    }

    IEnumerator RandomCoordinate()
    {
        direction = new Vector3(direction.x + Random.Range(-0.5f, 0.5f), direction.y + Random.Range(-0.5f, 0.5f));
        yield return new WaitForSeconds(1f);
        // Restarts itself, so the nudges repeat every second while the object is active.
        StartCoroutine(RandomCoordinate());
    }
}
