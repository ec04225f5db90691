/*
 * A boss that drifts down the screen and fires LaserPrefab1 and LaserPrefab2 together every
 * shootDelay seconds. Its hit count is set from the score when it spawns. Each Bolt that touches
 * it costs one life and adds one point, and killscore is added when life reaches zero.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{

    public GameObject LaserPrefab1;
    public GameObject LaserPrefab2;
    float shootTimer;


    int life;
    int killscore = 500;
    float movespeed = 0.5f;
    float shootDelay = 2;

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void Start()
    {
        // Integer division, so the boss is tougher at higher scores: at score 2500 this gives 2
        // hits, and at 5999 it gives 5.
        life = GameManager.instance.getScore() / 1000;
    }

    void FixedUpdate()
    {
        float speed = -1 * movespeed * Time.deltaTime;
        transform.Translate(0f, speed, 0f);



        // The timer is advanced after this check, so the first volley comes just after two seconds
        // of fixed steps.
        if (shootTimer > shootDelay)
        {
            Instantiate(LaserPrefab1, transform.position, Quaternion.identity);
            Instantiate(LaserPrefab2, transform.position, Quaternion.identity);
            shootTimer = 0f;
        }

        shootTimer += Time.deltaTime;

    }

    //弾がオブジェクトに接したとき
    //col オブジェクトのCollider2Dが入る
    void OnTriggerEnter2D(Collider2D col)
    {
        //当たったオブジェクトがBolt(弾)だった場合

        if (col.gameObject.tag == "Bolt")
        {
            life--;
            GameManager.instance.AddScore(1);
            Destroy(col.gameObject);
            if (life == 0)
            {
                Destroy(gameObject);
                GameManager.instance.AddScore(killscore);


            }

        }

    }
}
