/*
 * An enemy shot that falls at 4 units per second. Its sideways speed is fixed once in Start as
 * Player.getPosition minus SpawnManager.getPosition, so it keeps the horizontal heading it had at
 * spawn.
 */
using UnityEngine;

public class EnemyBoltMove : MonoBehaviour
{
    float speedX;
    float speedY;

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void Start()
    {
        speedX = Player.instance.getPosition() - SpawnManager.instance.getPosition();
        speedY = -4;

    }

    void Update()
    {
        transform.Translate(speedX * Time.deltaTime, speedY *Time.deltaTime, 0f);
    }
}
