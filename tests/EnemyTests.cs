/*
 * Checks how enemies take damage, die, pay and drop, and how the enemy count falls when an enemy
 * leaves the screen, then how a mini chases the ship. Shots are placed by Shoot or Spawn at an
 * enemy's position, a short wait lets the hit land, and the results are read from the health-bar
 * fill, the score and the Controls counters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Game
{
    [Fact]
    public void ShotsDamageByKindAndAKillPaysCountsAndDrops()
    {
        StartGame();
        Silence();
        Controls.enemies_count = 10;
        Enemy2 cruiser = SpawnEnemy<Enemy2>(12, 2);
        float Fill() => cruiser.HealthBarObject.GetComponent<Image>().fillAmount;
        Play("wait 0.05");
        Shoot("LaserBullet(Clone)", cruiser.transform.position);
        Play("wait 0.15");
        // Fill is the share of health left. A laser bullet takes a tenth (0.9), a rocket a further
        // quarter (0.65), and the purple orb a further half (0.15), all without scoring.
        Assert.Equal(0.9f, Fill(), 3);
        Shoot("Rocket(Clone)", cruiser.transform.position);
        Play("wait 0.15");
        Assert.Equal(0.65f, Fill(), 3);
        Ship.JetRifle.FireOrb();
        // The orb the rifle just fired is moved onto the cruiser so that it hits.
        Active("PowerBoost1(Clone)")[0].transform.position = cruiser.transform.position;
        Play("wait 0.15");
        Assert.Equal(0.15f, Fill(), 3);
        Assert.Equal(0, ScoringSystem.the_score);

        Spawn(Ship.JetRifle.SuperBoost, cruiser.transform.position);
        Play("wait 0.15");
        Assert.False(cruiser);
        // The Enemy2 kill pays 2000 and counts under small_enemies2, and enemies_count drops from
        // the 10 set above to 9.
        Assert.Equal((2000, 1, 1, 9), (ScoringSystem.the_score, (int)Controls.number_of_small_enemies2_killed, (int)Controls.total_number_of_enemies_killed, (int)Controls.enemies_count));
        Assert.NotEmpty(Active("PowerOrb(Clone)"));
        Assert.Equal("2000", Active("PointsText(Clone)").Single().transform.Find("Text").GetComponent<TextMesh>().text);
        Assert.Equal(6, Active("ProjectileEnemyMini(Clone)").Length);

        // The laser burns on every step of contact; ramming costs both sides.
        Enemy fighter = SpawnEnemy<Enemy>(6, ShipCollider.y);
        // Red reserves must be above zero for the laser to fire at all; zeroing them afterwards
        // stops the laser before the ram test.
        OrbWeaponRed.reserves = 1000;
        Play("click Controls.WeaponRedLaserSelect", "wait 0.2");
        Assert.False(fighter);
        Assert.Equal(1, Controls.number_of_small_enemies_killed);
        OrbWeaponRed.reserves = 0;
        Play("wait 0.05");
        float health = Controls.health;
        SpawnEnemy<Enemy>(ShipCollider.x, ShipCollider.y);
        Play("wait 0.15");
        // A ram costs 20 health, less whatever regeneration happens during the 0.15 s wait, hence
        // the half-point range.
        Assert.InRange(Controls.health, health - 20, health - 19.5f);
        Assert.Equal(2, Controls.number_of_small_enemies_killed);

        // Leaving the screen counts down without score, once even when killed on that tick.
        int score = ScoringSystem.the_score;
        SpawnEnemy<Enemy>(-2.9f, 2);
        Play("wait 0.15");
        // Tracing the count: 9 after the cruiser, 8 after the lasered fighter, 7 after the ram,
        // and 6 after this one leaves, with no score paid.
        Assert.Equal((score, 6), (ScoringSystem.the_score, (int)Controls.enemies_count));
        Enemy edge = SpawnEnemy<Enemy>(-2.5f, 2);
        Play("wait 0.02");
        Shoot("Rocket(Clone)", edge.transform.position);
        Play("wait 0.15");
        // Killed by the rocket as it leaves: it pays its 500 but lowers the count only once, to 5.
        Assert.Equal((score + 500, 5), (ScoringSystem.the_score, (int)Controls.enemies_count));
        Enemy2 leaving = SpawnEnemy<Enemy2>(0.2f, 2);
        Play("wait 0.05");
        Spawn(Ship.JetRifle.SuperBoost, leaving.transform.position);
        Play("wait 0.15");
        // Killed near x 0.2, this one is counted as a kill but pays nothing, and the count drops
        // once, to 4.
        Assert.Equal((score + 500, 4, 2), (ScoringSystem.the_score, (int)Controls.enemies_count, (int)Controls.number_of_small_enemies2_killed));
    }

    [Fact]
    public void AMiniChasesTheShipAndFliesOnOnceItIsGone()
    {
        StartGame();
        Silence();
        EnemyMiniRed mini = SpawnEnemy<EnemyMiniRed>(Ship.transform.position.x + 6, Ship.transform.position.y + 3);
        float Gap() => (mini.transform.position - Ship.transform.position).magnitude;
        Play("wait 0.05");
        float gap = Gap();
        Play("wait 0.2");
        // The mini closes 1.3 to 1.5 units in 0.2 s, which is about 7 units a second toward the
        // ship.
        Assert.InRange(gap - Gap(), 1.3f, 1.5f);

        Controls.health = 0;
        Play("wait 0.2");
        EnemyMiniRed late = SpawnEnemy<EnemyMiniRed>(8, 0);
        Play("wait 0.05");
        float y = late.transform.position.y;
        Play("wait 0.2");
        // After the ship dies, a new mini still moves about the same distance, here upward in y,
        // rather than stopping.
        Assert.InRange(late.transform.position.y - y, 1.3f, 1.5f);
    }
}
