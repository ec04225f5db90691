/*
 * A regular enemy that falls at 1 unit per second and fires LaserPrefab every 0.8 seconds. It
 * needs more hits as the score rises. Each Bolt hit destroys the bolt and adds one point, and the
 * last hit destroys the enemy and adds 100.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public GameObject LaserPrefab;
    float shootTimer;

    int killscore = 100;
    float movespeed = 1f;
    float shootDelay = 0.8f;

    int life = 2;

    
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void Start()
    {
        // This replaces the initial 2; at score 30000 it gives 30000/12000 + 1 = 3 hits, and below
        // 12000 it gives 1.
        life = (GameManager.instance.getScore()/12000) + 1;
    }

    void FixedUpdate()
    {
        float speed = -1 * movespeed * Time.deltaTime;
        transform.Translate(0f, speed, 0f);

       

        if (shootTimer > shootDelay)
        {           
            Instantiate(LaserPrefab, transform.position, Quaternion.identity);            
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
            // With life 3, the third hit reaches 0 and awards 1 + 100 points, for 102 points in
            // all.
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
