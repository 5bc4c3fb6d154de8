/*
 * Checks that the main menu shows the best run saved in PlayerPrefs, and that PlayGame, the
 * stepped LoadLevel and QuitGame each do their job. It also checks that a script of Play commands
 * run in a fresh session goes from the menu into wave one.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void ShowsTheBestRunAndOpensTheGameBothWays()
    {
        PlayerPrefs.SetInt("Highscore", 12500);
        PlayerPrefs.SetInt("Destroyed", 31);
        PlayerPrefs.SetInt("Waves", 4);
        Program.Start();
        string menu = Play("show");
        Assert.Contains("Canvas/Score/HighScore: 12500", menu);
        Assert.Contains("Canvas/EnemiesKilled/Text: 31", menu);
        Assert.Contains("Canvas/BestAchievement/Headings/Wave/Text: 4", menu);

        Play("click MainMenu.PlayGame", "wait 0.02");
        Assert.Equal(1, Engine.scene);

        Program.Start();
        // The loading screen starts at 0%, reads 50% (with the slider at 0.5) after two 0.01 s
        // steps, and reaches scene 1 after a third.
        Assert.Contains("Canvas/LoadingScreen/Progress: 0%", Play("click MainMenu.LoadLevel 1", "show"));
        string loading = Play("wait 0.01", "wait 0.01", "show");
        Assert.Contains("Canvas/LoadingScreen/Progress: 50%", loading);
        Assert.Contains("Canvas/LoadingScreen/Slider: slider 0.5", loading);
        Play("wait 0.01");
        Assert.Equal(1, Engine.scene);

        Program.Start();
        Play("click MainMenu.QuitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AScriptedSessionGoesFromTheMenuIntoWaveOne()
    {
        string shown = Play("show", "click MainMenu.PlayGame", "wait 5.4", "show");
        // Carriage returns are stripped so the check holds whatever line endings the output uses;
        // an empty PlayerPrefs shows a high score of 0.
        Assert.StartsWith("scene 0\nCanvas/Score/HighScore: 0\n", shown.Replace("\r", ""));
        string game = shown.Substring(shown.IndexOf("scene 1"));
        Assert.Contains("Canvas/Wave: Wave 1", game);
        Assert.Contains("Canvas/Enemies: Enemies 2", game);
        Assert.Contains("Enemy(Clone)/HealthBar: fill ", game);
        Assert.Contains("Canvas/HealthBar/Text: HEALTH: 100", game);
        // An unknown command is reported back as "can't read" rather than failing.
        Assert.Contains("can't read: fly", Play("fly"));
    }
}
