/*
 * Shows a frames-per-second readout in a UI Text on the same object. Start decides whether the
 * readout is visible from the controller's flags, and UpdateFPSCounter, which other code must call
 * once per frame, averages frames over short windows.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    private GameController gc;

    private float frameCount = 0;
    private float dt = 0;
    private float fps = 0;
    private float updateRate = 4;

    private UnityEngine.UI.Text myText;

    [HideInInspector]
    public int myFPS;

    private void Start()
    {
        gc = GameController.gameController;
        myText = GetComponent<UnityEngine.UI.Text>();
        if (gc.debugMode)
        {   
            gc.showFPS = true;
        }
        
        // Runs after the debug check, so a version string containing "special" hides the counter
        // even in debug mode.
        if (gc.version.Contains("special"))
        {
            gc.showFPS = false;
        }

        if (!gc.showFPS)
        {
            myText.text = "";
        }
    }

    public void UpdateFPSCounter()
    {
        frameCount++;
        dt += Time.deltaTime;
        // With updateRate 4 the window is 0.25 s: 15 frames over 0.26 s give fps 57.7, and dt
        // keeps the 0.01 s excess for the next window.
        if (dt > 1.0f / updateRate)
        {
            fps = frameCount / dt;
            frameCount = 0;
            dt -= 1.0f / updateRate;
        }

        myFPS = (int)fps;

        if (gc.showFPS)
        {
            myText.text = "" + myFPS;
        }
    }

}
