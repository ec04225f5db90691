/*
 * Sets up the title scene. Awake blocks for one second, copies the stored "BestScore" into
 * SaveData and initializes Advertisement. On every fifth load it shows a video ad, but only when
 * the network is reachable and the ad is ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Threading;
using UnityEngine.Advertisements;

public class TitleManager : MonoBehaviour {

    private string zoneID = "video";

	void Awake(){
        Thread.Sleep(1000);
        // SaveData.instance must already exist before this Awake runs.
        SaveData.instance.setBestScore(PlayerPrefs.GetInt("BestScore"));
        Advertisement.Initialize("YOUR_GAME_ID");
        // cnt is static, so it survives scene reloads and cycles 1, 2, 3, 4, 0; the ad is shown on
        // the fifth title load.
        cnt = (cnt+1) % 5;
        if (cnt == 0)
        {
            showAd();
        }
     }
    public void MainSceneStart()
    {
        // The start button loads scene 2.
        SceneManager.LoadScene(2);
        
    }

    static int cnt = 0;

    private void showAd()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Advertisement.isReady(zoneID))
            {
                Advertisement.Show(zoneID);
            }
        }
    }
}
