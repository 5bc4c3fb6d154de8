/*
 * Reads the saved best score and wave from PlayerPrefs, shows the score as HIGH SCORE text, and
 * stores both as static ints for ScoreSave to compare against.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreLoad : MonoBehaviour
{
    public GameObject HighScoreDisplay;
    private string score_load;
    private string wave_load;
    private string line;
    public static int compare_score;
    public static int compare_wave;

    void Start ()
    {
        // GetInt returns 0 for a missing key, so a first run shows a high score of 0.
        wave_load = PlayerPrefs.GetInt("Waves").ToString();
            
            score_load = PlayerPrefs.GetInt("Highscore").ToString();
           
            HighScoreDisplay.GetComponent<Text>().text = "HIGH SCORE: " + score_load;

            int.TryParse(score_load, out compare_score);

            int.TryParse(wave_load, out compare_wave);  
    }   
}
