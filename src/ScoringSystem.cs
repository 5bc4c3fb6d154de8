/*
 * Refreshes the on-screen Score text with the_score, prefixed by a dollar sign, ten times a second
 * until DeathScript.dead becomes true.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoringSystem : MonoBehaviour
{
    public static int the_score;
    private Text ScoreDisplayText;

    void Start()
    {
        InvokeRepeating("AddScore",0f,0.1f);

        ScoreDisplayText = GameObject.Find("Score").GetComponent<Text>();
    }

    void AddScore()
    {
        if (!DeathScript.dead)
        {
            ScoreDisplayText.text = "$"+the_score;
        }
    }
}
