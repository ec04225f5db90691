/*
 * The player's ship. Awake registers it as the singleton that other scripts read through
 * getPosition and getLife. FixedUpdate moves it sideways by relative drag and fires LaserPrefab
 * every shootDelay seconds. Trigger contacts with an enemy or enemy shot cost one life, and
 * contacts with a pickup add life or fire rate; each life change calls AddScore(0) so the HUD
 * shows the new count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public GameObject LaserPrefab;
    float shootTimer;

    public static Player instance;

    float startPosition;
    float updatePosition;

    bool touch = false;
    float pointerStartX;

    float firstShootDelay = 0.4f;
    float shootDelay = 0.4f;
    int life = 10;
    float power = 1.5f;

    public float getPosition()
    {
        return updatePosition;
    }
    public int getLife()
    {
        return life;
    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Enemy" || col.gameObject.tag == "EnemyBolt")
        {
            Destroy(col.gameObject);
            life = life-1;
            GameManager.instance.AddScore(0);
            if (life == 0)
            {
                Destroy(gameObject);
                // At zero life the ship is destroyed and scene 1 is loaded.
                SceneManager.LoadScene(1);
            }
        }

        if(col.gameObject.tag == "Life")
        {
            Destroy(col.gameObject);
            life++;
            GameManager.instance.AddScore(0);
        }
        if(col.gameObject.tag == "Power")
        {
            Destroy(col.gameObject);
            // The delay is recomputed from the base value, not reduced from the current one: the
            // first pickup gives 0.4 / 1.5 ≈ 0.27 s, and the second gives 0.4 / 2 = 0.2 s.
            shootDelay = firstShootDelay / power;
            power += 0.5f;
        }
    }

    void FixedUpdate()
    {
       
        Vector3 p = Input.mousePosition;
       
        Vector3 pointer = Camera.main.ScreenToWorldPoint(p);
        // On platforms other than Android this branch runs every step. On Android it runs only
        // with exactly one touch, and two or more touches leave the ship where it is.
        if(Input.touchCount == 1 || Application.platform != RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                
                p = Input.GetTouch(0).position;
               

            }
          
            // The pointer's x is stored once when a drag begins, so only its later offset moves
            // the ship, not its absolute position.
            if (touch == false)
            {
                pointerStartX = pointer.x;           
                touch = true;
            }
            // Example: the ship rests at 1.0, and the drag started at pointer x 0.5 and is now at
            // 2.0, so newX = 1.0 + 2.0 − 0.5 = 2.5.
            float newX = startPosition + pointer.x - pointerStartX;


            // The x position is clamped to [-2.5, 2.5], and y is held at -3.
            if (newX < -2.5f)
            {
                newX = -2.5f;
            }
            if (newX > 2.5f)
            {
                newX = 2.5f;
            }
            transform.position = new Vector3(newX, -3.0f, 0f);

            updatePosition = newX;
        }

        
        else if(Input.touchCount == 0)
        {
            // When the finger lifts, the last position becomes the base for the next drag and the
            // start point is taken again.
            startPosition = updatePosition;
            touch = false;
        }
        

        


        
        if (shootTimer >shootDelay)
        {
            Instantiate(LaserPrefab, transform.position, Quaternion.identity);
            shootTimer = 0f;
        }


        shootTimer += Time.deltaTime;

    }
}
