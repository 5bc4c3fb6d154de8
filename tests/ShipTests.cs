/*
 * Checks the ship's movement and bounds, its pickups, its health with regeneration and the
 * low-health warning, and the HUD readouts. Each test drives input or sets static fields, waits in
 * game time, and then reads positions, reserves and text back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShipTests : Game
{
    [Fact]
    public void TheAxesMoveTheShip()
    {
        StartGame();
        Vector3 start = Ship.transform.position;
        Play("axis Horizontal 1", "axis Vertical -1", "wait 0.2", "axis Horizontal 0", "axis Vertical 0");
        Vector3 moved = Ship.transform.position;
        // 0.2 s at full axis moves the ship 1.7 to 1.9 units on each axis, about 9 units a second,
        // with y going down for a Vertical axis of -1.
        Assert.InRange(moved.x - start.x, 1.7f, 1.9f);
        Assert.InRange(start.y - moved.y, 1.7f, 1.9f);

        // At the right of the play area, held down and then up, Ground and Ceiling stop the ship.
        Play("axis Horizontal 1", "wait 1.5", "axis Horizontal 0", "axis Vertical -1", "wait 2");
        Assert.InRange(Ship.transform.position.x, 12f, 17f);
        Assert.InRange(Ship.transform.position.y, -4.5f, 2.5f);
        Play("axis Vertical 1", "wait 3", "axis Vertical 0");
        Assert.InRange(Ship.transform.position.y, -4.5f, 2.5f);
    }

    [Fact]
    public void PickupsCreditBoostReservesAndMissiles()
    {
        StartGame();
        OrbWeaponBlue.reserves = 500;
        OrbWeaponPurple.reserves = 500;
        Controls.the_boost = 50;
        Controls.boost_reserves = 50;
        // With no input, 2.5 s of play raises purple reserves by exactly 250, raises blue to only
        // 715 to 735, gives one missile, and adds 5 boost and 1 reserve.
        Play("wait 2.5");
        Assert.Equal(750, OrbWeaponPurple.reserves);
        Assert.InRange(OrbWeaponBlue.reserves, 715, 735);
        Assert.Equal(1, OrbMissile.number_of_missiles);
        Assert.Equal((55, 51), (Controls.the_boost, Controls.boost_reserves));

        // A power orb placed 0.3 units in front of the ship is collected and adds 5 boost and 1
        // boost reserve.
        Spawn(Find<EnemySpawn>().NewEnemy.NewPowerOrb, ShipCollider + new Vector3(0.3f, 0, 0));
        Play("wait 0.3");
        Assert.Equal((60, 52), (Controls.the_boost, Controls.boost_reserves));

        Silence();
        OrbWeaponBlue.reserves = 500;
        GameObject crystal = Spawn(Ship.WeaponCrystal, new Vector3(8, 0, Z));
        Play("wait 4.2");
        // By 4.2 s the crystal spawned at x 8 shows blue, and picking it up then adds 250 to blue
        // reserves (500 to 750).
        Assert.Equal("blue", OrbWeaponRed.crystal_colour);
        crystal.transform.position = ShipCollider;
        Play("wait 0.1");
        Assert.False(crystal);
        Assert.Equal(750, OrbWeaponBlue.reserves);
    }

    [Fact]
    public void HitsCostHealthWhichRegeneratesOnTheBarAndWarnsAtTwentyFive()
    {
        StartGame();
        Silence();
        Controls.health = 50;
        Play("wait 1");
        // Health regenerates at about one point a second: from 50 to between 50.9 and 51.1 after 1
        // s.
        Assert.InRange(Controls.health, 50.9f, 51.1f);
        Assert.Equal(Controls.health / 100, GameObject.Find("HealthBar/Bar").GetComponent<Image>().fillAmount, 2);
        Assert.Equal("HEALTH: " + Controls.health, Text("HealthBar/Text"));

        EnemySpawn spawn = Find<EnemySpawn>();
        // A fighter shot costs 10 and a big enemy's shot costs 20; the 0.15 of slack allows for
        // regeneration during the 0.05 s wait.
        foreach ((Object shot, float damage) in new (Object, float)[] { (spawn.NewEnemy.NewEnemyProjectile, 10), (spawn.NewBigEnemy.GetComponent<BigEnemyShoot>().EnemyProjectile, 20) })
        {
            float health = Controls.health;
            Spawn(shot, ShipCollider);
            Play("wait 0.05");
            Assert.InRange(health - Controls.health, damage - 0.15f, damage);
        }
        // The warning appears at 20 health and is gone again at 80.
        Assert.Null(GameObject.Find("Canvas/HealthWarning"));
        Controls.health = 20;
        Play("wait 0.15");
        Assert.NotNull(GameObject.Find("Canvas/HealthWarning"));
        Controls.health = 80;
        Play("wait 0.15");
        Assert.Null(GameObject.Find("Canvas/HealthWarning"));
    }

    [Fact]
    public void TheHudFollowsBoostScoreAndUpgrades()
    {
        StartGame();
        Controls.the_boost = 40;
        Controls.boost_reserves = 30;
        ScoringSystem.the_score = 1234;
        PowerUpRotation.number_of_powerups = 3;
        string hud = Play("wait 0.2", "show");
        Assert.Contains("Canvas/Boost: BOOST: 40", hud);
        Assert.Contains("Canvas/Score: $1234", hud);
        // Both boost bars fill as their value divided by 100: 40 gives 0.4 and 30 gives 0.3.
        Assert.Contains("Canvas/BoostBar/Boost: fill 0.4", hud);
        Assert.Contains("Canvas/BoostBar/Reserves: fill 0.3", hud);
        // The upgrade meter shows Foreground segments only up to number_of_powerups, so with 3
        // there is no Foreground4.
        Assert.Contains("Canvas/UpgradeMeter/Foreground3: fill 1", hud);
        Assert.DoesNotContain("Foreground4", hud);
        PowerUpRotation.number_of_powerups = 5;
        Assert.Contains("Canvas/UpgradeMeter/Foreground5: fill 1", Play("wait 0.2", "show"));
        Controls.boost_reserves = 100;
    }
}
