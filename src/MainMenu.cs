/*
 * Runs the main menu. It raises the frame rate target, shows the saved best results from
 * PlayerPrefs, and loads scenes either directly or through an async load that updates a progress
 * bar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainMenu : MonoBehaviour
{
    public GameObject LoadingScreen;
    public Slider slider;
    public Text ProgressText;
    GameObject HighScore;
    GameObject Destroyed;
    GameObject Waves;
    Text HighScoreText;
    Text DestroyedText;
    Text WavesText;

    private void Awake()
    {
        Application.targetFrameRate = 300;
    }

    void Start()
    {
        HighScore = GameObject.Find("Score/HighScore");
        HighScoreText = HighScore.GetComponent<Text>();
        Destroyed = GameObject.Find("EnemiesKilled/Text");
        DestroyedText = Destroyed.GetComponent<Text>();
        Waves = GameObject.Find("BestAchievement/Headings/Wave/Text");
        WavesText = Waves.GetComponent<Text>();
        // GetInt returns 0 for a key that was never saved, so a first run shows zeros.
        HighScoreText.text = "" + PlayerPrefs.GetInt("Highscore");
        DestroyedText.text = "" + PlayerPrefs.GetInt("Destroyed");
        WavesText.text = "" + PlayerPrefs.GetInt("Waves");
    }
    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }


    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        LoadingScreen.SetActive(true);

        while (!operation.isDone)
        {
            // Async progress reaches 0.9 when loading is finished, before the scene activates.
            // Dividing by 0.9 maps that point to 100%, and a progress of 0.45 shows 50%.
            float progress = Mathf.Clamp01(operation.progress / .9f);

            slider.value = progress;
            ProgressText.text = Mathf.RoundToInt(progress * 100f) + "%";
            yield return null;
        }
    }

    public void PlayGame()
    {
        Application.LoadLevel(1);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
}
