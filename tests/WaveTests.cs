/*
 * Follows the wave cycle: the Wave N banner, then ATTACK!, 25 spawns over time, the shop
 * countdown, and the next wave. It also checks which enemy kinds CreateEnemy yields for a given
 * wave, and that wave five sends a boss. Enemies are tracked through the Enemy1 tag and gathered
 * across many small waits, so that each enemy is counted once however long it lives.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : Game
{
    /// <summary>
    /// Every live enemy carries the Enemy1 tag, the big one included, as the bomb and wave counts
    /// rely on.
    /// </summary>
    static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("Enemy1");

    [Fact]
    public void AWaveSpawnsTwentyFiveOfItsKindsThenTheShopCountsDownToTheNext()
    {
        StartGame();
        Assert.Equal("Wave 1", Text("Canvas/WaveReady/WaveNumber"));
        Play("wait 4");
        Assert.Null(GameObject.Find("Canvas/WaveReady/WaveNumber"));
        Assert.Equal("ATTACK!", Text("Canvas/WaveReady/Attack"));

        var spawned = new HashSet<GameObject>();
        var crystals = new HashSet<GameObject>();
        // Steps in 0.01 s waits, running seconds × 60 rounded to the nearest whole number of times
        // (1.2 gives 72), and after each step adds every enemy and crystal on screen to the sets.
        void Watch(float seconds)
        {
            for (int frame = 0; frame < seconds * 60 - 0.5f; frame++)
            {
                Play("wait 0.01");
                spawned.UnionWith(Enemies);
                crystals.UnionWith(Active("WeaponCrystal(Clone)"));
            }
        }
        Watch(1.2f);
        Assert.Equal("Enemies 25", Text("Canvas/Enemies"));
        Assert.Single(crystals);
        Watch(10);
        // Wave 1 spawns its enemies over time: 11 distinct ones have appeared by this point and
        // all 25 after 14 more seconds, every one a plain Enemy.
        Assert.Equal(11, spawned.Count);
        Watch(14);
        Assert.Equal(25, spawned.Count);
        Assert.All(spawned, enemy => Assert.NotNull(enemy.GetComponent<Enemy>()));

        // Every enemy bombed before the last spawn's second is out: still one wave ends.
        Play("click Controls.Wrapper", "wait 0.3");
        Assert.Equal(0, Controls.enemies_count);
        Play("wait 2");
        Assert.Equal("Wave 2", Text("Canvas/Wave"));
        // Two seconds after the last kill the wave reads 2, and the shop's countdown starts at 9.
        Assert.Equal("Next Wave Starts In... 9", Text("Canvas/Shop/Countdown"));
        Play("wait 9.5");
        Assert.Null(GameObject.Find("Canvas/Shop"));
        Assert.Equal("Wave 2", Text("Canvas/WaveReady/WaveNumber"));
        spawned.Clear();
        Watch(4.3f);
        Assert.Equal("Enemies 25", Text("Canvas/Enemies"));
        // Wave 2 brings a second weapon crystal and mixes in EnemyMiniRed with the fighters.
        Assert.Equal(2, crystals.Count);
        Assert.All(spawned, enemy => Assert.True(enemy.GetComponent<Enemy>() || enemy.GetComponent<EnemyMiniRed>()));

        EnemySpawn spawn = Find<EnemySpawn>();
        // Calls CreateEnemy 60 times for the given wave and returns the distinct AI types among
        // the new enemies, sorted by name so the comparison doesn't depend on spawn order.
        System.Type[] Kinds(byte wave)
        {
            GameObject[] before = Enemies;
            for (int i = 0; i < 60; i++) spawn.CreateEnemy(wave);
            return Enemies.Except(before).Select(enemy => enemy.GetComponent<AI>().GetType()).Distinct().OrderBy(type => type.Name).ToArray();
        }
        Assert.Equal(new[] { typeof(Enemy), typeof(EnemyMiniRed), typeof(EnemySmallRed) }, Kinds(3));
        Assert.Equal(new[] { typeof(Enemy), typeof(Enemy2), typeof(EnemyMiniRed), typeof(EnemySmallRed) }, Kinds(4));
        // By wave 18 only EnemySmallRed is created.
        Assert.Equal(new[] { typeof(EnemySmallRed) }, Kinds(18));
    }

    [Fact]
    public void TheFifthWaveSendsABossThatStopsAtTwelveFiresAndPaysTenThousand()
    {
        StartGame();
        Controls.wave = 5;
        // Wave 5 sends the boss alone, so enemies_count is 1.
        Play("wait 5.2");
        BigEnemy boss = Find<BigEnemy>();
        Assert.NotNull(boss);
        Assert.Equal(1, Controls.enemies_count);
        Assert.True(Controls.is_big_enemy_active);
        Play("wait 2");
        // The boss moves in and holds at x 12, then fires both kinds of projectile.
        Assert.Equal(12, boss.transform.position.x, 3);
        Assert.NotEmpty(Active("EnemyProjectile(Clone)"));
        Assert.NotEmpty(Active("ProjectileEnemyMini(Clone)"));

        // By then its first shots are back from the pool, and the bomb clears them too.
        Play("wait 1.2");
        int score = ScoringSystem.the_score;
        Play("click Controls.Wrapper", "wait 0.2");
        Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyProjectile"));
        Assert.False(boss);
        // The bomb kills the boss for 10000 and counts it among the big-enemy kills.
        Assert.Equal(score + 10000, ScoringSystem.the_score);
        Assert.Equal(1, Controls.number_of_big_enemies_killed);
        Assert.Equal(0, Controls.enemies_count);
        Assert.NotEmpty(Active("BigExplosion2D(Clone)"));
        Play("wait 2.5");
    }
}
