/*
 * Checks what happens once the ship's health reaches zero: the explosion, the game-over tally, and
 * the rule for saving a run, then the three ways back into a fresh wave one. Each test sets
 * PlayerPrefs or the game's static fields before StartGame and reads the outcome back through
 * Text, Active and the assertions.
 */
using UnityEngine;
using Xunit;

public class DeathTests : Game
{
    /// <summary>
    /// Zeroing health only takes effect after game time passes, so every assertion that follows Die
    /// relies on this 0.3 s wait.
    /// </summary>
    static void Die()
    {
        Controls.health = 0;
        Play("wait 0.3");
    }

    [Fact]
    public void DeathExplodesShowsTheTallyFreezesTheScoreAndSavesOnlyABetterRun()
    {
        // The stored Waves of 3 beats a run that ends on wave 1, so Highscore stays 777 even
        // though the run's score of 4200 is higher; the run is judged by waves reached, not by
        // score.
        PlayerPrefs.SetInt("Waves", 3);
        PlayerPrefs.SetInt("Highscore", 777);
        StartGame();
        ScoringSystem.the_score = 4200;
        (Controls.number_of_small_enemies_killed, Controls.number_of_mini_enemies_killed, Controls.number_of_big_enemies_killed) = (2, 1, 1);
        Controls.total_number_of_enemies_killed = 4;
        Play("wait 0.2");
        Die();
        Assert.False(Ship.gameObject.activeSelf);
        Assert.NotEmpty(Active("Explosion2D(Clone)"));
        Assert.True(DeathScript.dead);
        Assert.Equal("You survived to wave 1", Text("GameOver/WavesSurvived"));
        // The tally is built from kill counts, not from the_score: 2 fighters at 500 give 1000,
        // one sentry gives 1000 and one destroyer 10000, for a total of 12000 against a score of
        // 4200.
        Assert.Equal(("2", "500", "1000"), (Text("Fighter/Killed"), Text("Fighter/Points"), Text("Fighter/Total")));
        Assert.Equal(("1", "1000"), (Text("Sentry/Killed"), Text("Sentry/Total")));
        Assert.Equal(("1", "10000"), (Text("Destroyer/Killed"), Text("Destroyer/Total")));
        Assert.Equal(("4", "12000"), (Text("Total/Killed"), Text("Total/Total")));
        Assert.Equal(777, PlayerPrefs.GetInt("Highscore"));
        Assert.Equal("HIGH SCORE: 777", Text("GameOver/HighScore"));
        Assert.Contains("button: Fly Again", Play("show"));

        // Score added after death never reaches the display, which stays at $4200.
        ScoringSystem.the_score += 1000;
        Play("wait 0.3");
        Assert.Equal("$4200", Text("Canvas/Score"));

        // With Waves at 0, reaching wave 1 is a better run, so both Highscore (900) and Waves (1)
        // are written.
        PlayerPrefs.SetInt("Waves", 0);
        Program.Start();
        StartGame();
        ScoringSystem.the_score = 900;
        Die();
        Assert.Equal((900, 1), (PlayerPrefs.GetInt("Highscore"), PlayerPrefs.GetInt("Waves")));
        Assert.Equal("HIGH SCORE: 900", Text("GameOver/HighScore"));
    }

    [Fact]
    public void RestartFlyAgainAndMainMenuEachStartWaveOneFresh()
    {
        // The restart click, the Fly Again button, and Main Menu followed by PlayGame; each path
        // must reset the same state.
        foreach (string[] way in new[] { new[] { "click Controls.LoadLevel1" }, new[] { "gui Fly Again" }, new[] { "gui Main Menu", "click MainMenu.PlayGame" } })
        {
            Program.Start();
            StartGame();
            Controls.wave = 4;
            Controls.number_of_mini_enemies_killed = 3;
            ScoringSystem.the_score = 5000;
            Die();
            Play(way);
            Play("wait 0.2");
            Assert.Equal(1, Engine.scene);
            Assert.True(Ship.gameObject.activeSelf);
            // Health returns to 100, and score, kill counts and the dead flag are cleared, even
            // though wave 4 and 5000 were set before dying.
            Assert.Equal((100f, 0, 0, false), (Controls.health, ScoringSystem.the_score, (int)Controls.number_of_mini_enemies_killed, DeathScript.dead));
            Assert.Equal("Wave 1", Text("Canvas/WaveReady/WaveNumber"));
            Play("wait 5");
            Assert.Equal(25, Controls.enemies_count);
            Assert.Equal("$0", Text("Canvas/Score"));
        }
    }
}
