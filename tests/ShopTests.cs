/*
 * Checks every shop button against its price and its cap. For each purchase, a score one short
 * buys nothing; then, with ample score, one click more than the cap allows must spend exactly the
 * price times the cap.
 */
using System;
using Xunit;

public class ShopTests : Game
{
    /// <summary>
    /// Waits before reading so that the Canvas/Bombs text has caught up with the last click.
    /// </summary>
    static int Bombs()
    {
        Play("wait 0.15");
        return int.Parse(Text("Canvas/Bombs"));
    }

    [Fact]
    public void EachPurchaseNeedsItsPriceAndStopsAtItsCap()
    {
        StartGame();
        Silence();
        // Each row gives the button, its price, how many buys the cap allows, how to read what the
        // ship holds, and how to reset that value first so that a refill can be seen.
        var purchases = new (string button, int price, int times, Func<int> have, Action spend)[]
        {
            ("PurchaseBomb", 30000, 2, Bombs, () => { }),
            ("RefillBlue", 15000, 1, () => (int)OrbWeaponBlue.reserves, () => OrbWeaponBlue.reserves = 400),
            ("RefillRed", 15000, 1, () => (int)OrbWeaponRed.reserves, () => OrbWeaponRed.reserves = 400),
            ("RefillPurple", 15000, 1, () => (int)OrbWeaponPurple.reserves, () => OrbWeaponPurple.reserves = 400),
            ("Upgrade", 75000, 5, () => PowerUpRotation.number_of_powerups, () => { }),
            ("Rockets", 50000, 2, () => OrbMissile.number_of_missiles, () => OrbMissile.number_of_missiles = 0),
        };
        foreach ((string button, int price, int times, Func<int> have, Action spend) in purchases)
        {
            spend();
            int before = have();
            ScoringSystem.the_score = price - 1;
            Play("click Controls." + button);
            Assert.Equal((before, price - 1), (have(), ScoringSystem.the_score));

            ScoringSystem.the_score = 1000000;
            // This loop clicks times + 1 times, so the last click falls past the cap and must
            // neither buy anything nor charge: for bombs, 1000000 - 2 × 30000 = 940000.
            for (int i = 0; i <= times; i++) Play("click Controls." + button);
            Assert.NotEqual(before, have());
            Assert.Equal(1000000 - times * price, ScoringSystem.the_score);
        }
        // Bombs end at 5, so two were added to the 3 held at the start; a refill takes red from
        // 400 to 1000.
        Assert.Equal((5, 1000, 5, 2), (Bombs(), (int)OrbWeaponRed.reserves, (int)PowerUpRotation.number_of_powerups, OrbMissile.number_of_missiles));
    }
}
