/*
 * The mirror of BossBoltMove1, drifting left at 0.2 units per second and firing LaserPrefab2 every
 * 0.8 seconds. A Bolt hit destroys both objects and adds killscore, which is 0, so the player's
 * score does not change.
 */
using UnityEngine;

public class BossBoltMove2 : MonoBehaviour
{
    int killscore = 0;

    public GameObject LaserPrefab2;
    float shootTimer;
    float movespeed = 1f;
    float shootDelay = 0.8f;


    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }


    void FixedUpdate()
    {
        float speed = -1 * movespeed * Time.deltaTime;
        transform.Translate(-0.2f * Time.deltaTime, speed, 0f);

        if (shootTimer > shootDelay)
        {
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
            //オブジェクトを消す
            Destroy(col.gameObject);
            Destroy(gameObject);

            GameManager.instance.AddScore(killscore);

        }

    }
}
