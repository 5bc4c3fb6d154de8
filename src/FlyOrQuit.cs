/*
 * Draws immediate-mode buttons that reload scene 2 or go back to scene 0, plus a score readout.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlyOrQuit : MonoBehaviour
{
    public void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width / 2 - 120, Screen.height - 50, 100, 30), "Fly Again"))
        {
            Application.LoadLevel(2);
            DeathScript.dead = false;
        }
        if (GUI.Button(new Rect(Screen.width / 2 - 120, Screen.height - 20, 100, 30), "Main Menu"))
        {
            Application.LoadLevel(0);
        }
        // The click result of this button is ignored, so it only shows the score.
        GUI.Button(new Rect(Screen.width / 2 - 120, Screen.height - 200, 100, 30), "" + ScoringSystem.the_score);
    }
}
