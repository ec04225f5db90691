using UnityEngine;

public class EnemyBoltMove : MonoBehaviour
{
    float PlayerX;
    float PlayerY;

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void Start()
    {
        // The horizontal speed is the player's x minus the spawner's x, so the bolt arrives at the
        // player's x after one second of travel.
        PlayerX = (Player.instance.getPosition() - SpawnManager.instance.getPosition());
        // Falls at a fixed 4 units per second.
        PlayerY = -4;

    }

    void Update()
    {
        transform.Translate(PlayerX * Time.deltaTime, PlayerY *Time.deltaTime, 0f);
    }
}
