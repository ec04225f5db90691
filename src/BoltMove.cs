using UnityEngine;

public class BoltMove : MonoBehaviour
{

    float movespeed = 5f;


    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }


    void FixedUpdate()
    {
        float speed = movespeed * Time.deltaTime;
        // Flies up at 5 units per second until it leaves the view.
        transform.Translate(0f, speed, 0f);

    }
}
