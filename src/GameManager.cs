/*
 * The singleton score keeper. AddScore adds points, derives the stage, loads scene 1 at the score
 * threshold and rewrites the HUD with the player's life. Awake reads the best score from SaveData,
 * and OnDestroy writes the score back, persisting it to PlayerPrefs when it is a new best.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public Text Score;

    int stage = 1;
    int score;
    int bestScore;

    public static GameManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        Score.text = "Stage 1\nScore 0\nLife 10";

        //最高スコアを取得
        bestScore = SaveData.instance.getBestScore();
  
    }

    public void AddScore(int enemyScore)
    {
        //獲得したスコアを表示
        score += enemyScore;
        // The stage rises every 12000 points: a score of 25000 gives stage 25000/12000 + 1 = 3.
        stage = score / 12000 + 1;
        // This is true only for scores from 60000 to 119999; for example, 120000 / 60000 is 2.
        if (score / 60000 == 1)
        {
            SceneManager.LoadScene(1);
    
        }
        // Player.instance must exist here, because the HUD text reads the player's life.
        Score.text = "Stage " + stage.ToString() + "\nScore " + score.ToString() + "\nLife " + Player.instance.getLife();
        
    }

    public int getScore()
    {
        return score;
    }

    void OnDestroy()
    {
        SaveData.instance.setScore(score);
       
        // Both the SaveData copy and the "BestScore" PlayerPrefs key are updated, so the best
        // score survives a scene change and a restart.
        if (score > bestScore)
        {
            
            SaveData.instance.setBestScore(score);
            PlayerPrefs.SetInt("BestScore", score);
            PlayerPrefs.Save();
        }
    }
}
