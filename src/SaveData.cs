/*
 * Carries the last score and the best score between scenes. The values live in static fields, so
 * they outlast any one instance. On a results scene, Start shows both values and spawns the Clear
 * object when the best score is 60000 or more.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveData : MonoBehaviour
{

    static int score;
    public Text BestScore;
    static int bestScore = 0;
    public Text Score;

    public static SaveData instance;
    public GameObject Clear;

    void Awake()
    {
        // A newer instance replaces the old one, so the Text fields of the scene just loaded are
        // the ones Start writes to.
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(this);

    }
    void Start()
    {
        Score.text = "Score\n" + score.ToString();
        BestScore.text = "Best Score\n" + bestScore.ToString();
        // Compare with GameManager, which loads scene 1 once the score reaches 60000.
        if (bestScore >= 60000)
        {
            Instantiate(Clear,new Vector3(0, 0, 0), Quaternion.identity);

        }
    }

    public void setScore(int result)
    {
        score = result;
    }

    public void setBestScore (int result)
    {
        bestScore = result;
    }

    public int getBestScore()
    {
        return bestScore;
    }
  

}
