/*
 * Toggles the pause panel with Escape or a UI button and stops or restores game time to match.
 * GoMain loads scene 1, and YES quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour {

    public Canvas pauseCanvas;
    bool panelOpen = false;

    void Update()
    {
        // Escape is still detected while paused, because Update runs every frame even at timeScale
        // 0.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            PanelOpen();
        }
        // Time.timeScale is set again every frame from panelOpen, so a button that calls PanelOpen
        // also changes the time scale.
        if (panelOpen == true)
        {
            Time.timeScale = 0; 
            
        }
        else if (panelOpen == false)
        {
            Time.timeScale = 1;
        }
    }

    public void PanelOpen()
    {
        if (panelOpen == false)
        {
            panelOpen = true;
            pauseCanvas.enabled = true;
            
        }
        else if (panelOpen == true)
        {
            panelOpen = false;
            pauseCanvas.enabled = false;
        }

    }
    public void GoMain()
    {
        SceneManager.LoadScene(1);
        
    }
    public void YES()
    {
        Application.Quit();
    }

}
