/*
 * Compares the wave reached this run with the saved best and writes it to PlayerPrefs only when it
 * is higher. This relies on ScoreLoad.Start having already filled compare_wave.
 */
using UnityEngine;

public class ScoreSave : MonoBehaviour
{
    private int score_amount;
    private int high_score;
    private int highest_wave_saved;
    private int highest_wave_now;
    public string file_name = "highscore.data";

    public void Start()
    {
      high_score = ScoreLoad.compare_score;
    
      score_amount = ScoringSystem.the_score;
    
      highest_wave_saved = ScoreLoad.compare_wave;

      highest_wave_now = Controls.wave;

        if (highest_wave_now > highest_wave_saved)
        {
            PlayerPrefs.SetInt("Waves", highest_wave_now);
        }         
    }
}
