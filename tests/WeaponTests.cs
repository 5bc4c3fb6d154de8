/*
 * Checks each weapon colour: blue volleys that widen by level, purple orbs, the red laser with its
 * reserve colours, missile pairs on a timer, reuse of pooled volleys, the super boost, and bombs.
 * Tests set the level and reserves through static fields, fire through button clicks or JetRifle
 * calls, and count active clones by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Game
{
    [Fact]
    public void BlueWidensByLevelPurpleFiresOrbsRedTurnsOnTheLaserAndReservesDrainByColour()
    {
        StartGame();
        Silence();
        // A blue volley has 3 + 2 × level bullets, from 3 at level 0 to 13 at level 5.
        for (byte level = 0; level <= 5; level++)
        {
            PowerUpRotation.number_of_powerups = level;
            Play("click Controls.WeaponBlueLaserSelect");
            while (Active("LaserBullet(Clone)").Length == 0) Play("wait 0.01");
            Assert.Equal(3 + 2 * level, Active("LaserBullet(Clone)").Length);
            // Switching to purple and waiting 1.1 s lets the blue bullets leave the screen, so the
            // next level starts counting from none.
            Play("click Controls.WeaponPurpleLaserSelect", "wait 1.1");
        }

        PowerUpRotation.number_of_powerups = 2;
        OrbWeaponPurple.reserves = 1000;
        Play("wait 0.6");
        PowerBoostBullet1[] orbs = Active("PowerBoost1(Clone)").Select(go => go.GetComponent<PowerBoostBullet1>()).ToArray();
        Assert.NotEmpty(orbs);
        Assert.Equal(20, PowerBoostBullet1.damage);
        Assert.Equal(1.5f, orbs[0].GetComponent<BoxCollider>().size.x);
        Assert.Equal("purple", Controls.weapon_colour);
        // At level 2, purple orbs deal 20 damage with a collider 1.5 wide, and 0.6 s of firing
        // drains about 6 of the 1000 reserves.
        Assert.InRange(OrbWeaponPurple.reserves, 993, 995);

        LineRenderer laser = Ship.Laser.GetComponent<LineRenderer>();
        Assert.False(laser.enabled);
        PowerUpRotation.number_of_powerups = 3;
        Play("click Controls.WeaponRedLaserSelect", "wait 1");
        Assert.Equal("red", Controls.weapon_colour);
        Assert.True(laser.enabled);
        Assert.True(Ship.LaserColObject.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0.8f, laser.startWidth);
        Assert.Equal(2.5f, Laser.damage);
        // At level 3 the laser is 0.8 wide, deals 2.5, and drains about 10 reserves a second; the
        // orb text shows the reserve value.
        Assert.InRange(OrbWeaponRed.reserves, 989, 991);
        Assert.Equal("" + OrbWeaponRed.reserves, Ship.RedOrbText.text);

        // The reserve text turns green at 600, orange at 300 and light red at 100; Color32 is
        // converted to Color (each channel divided by 255) for the comparison.
        foreach ((float reserve, Color32 colour) in new[] { (600f, new Color32(0, 255, 0, 255)), (300f, new Color32(255, 165, 0, 255)), (100f, new Color32(255, 102, 102, 255)) })
        {
            OrbWeaponRed.reserves = reserve;
            Play("wait 0.1");
            Assert.Equal((Color)colour, Ship.RedOrbText.color);
        }
        // Empty red reserves turn off both the beam and its collider.
        OrbWeaponRed.reserves = 0;
        Play("wait 0.05");
        Assert.False(laser.enabled);
        Assert.False(Ship.LaserColObject.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void MissilesFireAsAPairAtOneAndFourAtTwoEveryThreeSeconds()
    {
        StartGame();
        Play("wait 2.8");
        Assert.Equal(1, OrbMissile.number_of_missiles);
        Assert.Empty(Active("Rocket(Clone)"));
        Play("wait 0.3");
        // Missiles fire every 3 s: none by 2.8 s and a pair by 3.1 s; with number_of_missiles at 2
        // the next volley is four.
        Assert.Equal(2, Active("Rocket(Clone)").Length);
        OrbMissile.number_of_missiles = 2;
        Play("wait 2.8");
        Assert.Empty(Active("Rocket(Clone)"));
        Play("wait 0.2");
        Assert.Equal(4, Active("Rocket(Clone)").Length);
    }

    [Fact]
    public void AVolleyOrMissileGroupIsReusedOnlyWhenNoneOfItFlies()
    {
        StartGame();
        Silence();
        // Level 0: both side bullets hit, as a hit turns them off, while the centre one flies on.
        Ship.JetRifle.Fire();
        GameObject[] volley = Active("LaserBullet(Clone)");
        volley[0].SetActive(false);
        volley[1].SetActive(false);
        Ship.JetRifle.Fire();
        Assert.Equal(4, Active("LaserBullet(Clone)").Length);

        // The first missile of a pair hits; the next pair and then a group of four take free slots.
        OrbMissile.number_of_missiles = 1;
        Ship.JetRifle.FireMissiles();
        Active("Rocket(Clone)")[0].SetActive(false);
        Ship.JetRifle.FireMissiles();
        // One missile of the pair is still flying, so the next pair is new: 1 + 2 = 3, then a
        // group of four brings it to 7.
        Assert.Equal(3, Active("Rocket(Clone)").Length);
        OrbMissile.number_of_missiles = 2;
        Ship.JetRifle.FireMissiles();
        Assert.Equal(7, Active("Rocket(Clone)").Length);
    }

    [Fact]
    public void SuperBoostFiresThreeShotsWhenReadyOnly()
    {
        StartGame();
        Assert.Equal("READY", Text("Canvas/SuperBoost"));
        Play("click Controls.SuperBoost", "wait 0.15");
        Assert.Equal(3, Active("SuperBoostWeapon(Clone)").Length);
        // Firing spends all the boost, and the label turns OFFLINE.
        Assert.Equal(0, Controls.the_boost);
        Assert.Equal("OFFLINE", Text("Canvas/SuperBoost"));

        Controls.the_boost = 99;
        Play("click Controls.SuperBoost", "wait 0.1");
        Assert.Equal(3, Active("SuperBoostWeapon(Clone)").Length);
        // At 99 nothing fires and the boost is kept, so firing needs a full 100; the three shots
        // counted are the earlier ones, still active.
        Assert.Equal(99, Controls.the_boost);
    }

    [Fact]
    public void ABombKillsEveryEnemyAndClearsTheirShotsAndTheButtonSpendsOne()
    {
        StartGame();
        Silence();
        SpawnEnemy<Enemy>(10, 1);
        SpawnEnemy<Enemy2>(12, 0);
        SpawnEnemy<EnemyMiniRed>(14, -2);
        SpawnEnemy<EnemySmallRed>(15, -3);
        Spawn(Find<EnemySpawn>().NewBigEnemy.GetComponent<BigEnemyShoot>().EnemyProjectile, new Vector3(8, 2, Z));
        Spawn(Find<EnemySpawn>().NewEnemy.NewEnemyProjectile, new Vector3(6, 2, Z));
        Controls.enemies_count = 4;

        Play("click Controls.Wrapper", "wait 0.3");
        Assert.True(Controls.is_bombing);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy1"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyProjectile"));
        // The bomb pays each kill: fighter 500, Enemy2 2000, mini 1000, small red 1500.
        Assert.Equal(500 + 2000 + 1000 + 1500, ScoringSystem.the_score);
        Assert.Equal(0, Controls.enemies_count);
        // The button spends one of the 3 bombs held at the start.
        Assert.Equal("2", Text("Canvas/Bombs"));
        Play("wait 2.2");
        // The bombing state ends within the 2.2 s wait.
        Assert.False(Controls.is_bombing);

        // The Bomb key spends one as the button does, and neither fires with none left.
        Play("press Bomb", "wait 0.01");
        Assert.True(Controls.is_bombing);
        Assert.NotNull(GameObject.Find("Canvas/BombQuad"));
        Play("wait 2.5");
        Assert.Equal("1", Text("Canvas/Bombs"));
        Play("click Controls.Wrapper", "wait 2.5");
        // After the third bomb is spent, neither the button nor the key starts bombing, and the
        // count stays 0.
        Play("click Controls.Wrapper", "press Bomb", "wait 0.2");
        Assert.False(Controls.is_bombing);
        Assert.Equal("0", Text("Canvas/Bombs"));
    }
}
