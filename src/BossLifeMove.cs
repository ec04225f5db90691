/*
 * Moves its object down at 0.5 units per second and destroys it once no camera renders it.
 */
using UnityEngine;

public class BossLifeMove : MonoBehaviour
{

    float movespeed = 0.5f;


    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }


    void FixedUpdate()
    {
        float speed = -1 * movespeed * Time.deltaTime;
        transform.Translate(0f, speed, 0f);

    }
}
