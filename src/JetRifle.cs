/*
 * A Shooter subclass whose five firing overrides each just call the base version, so for these
 * calls it acts like Shooter.
 */
using UnityEngine;

public class JetRifle : Shooter
{ 
    public override void Fire()
    {
        base.Fire();
    }
    public override void FireBoostComplete()
    {
        base.FireBoostComplete();
    }

    public override void FireMissiles()
    {
        base.FireMissiles();
    }

    public override void FireOrb()
    {
        base.FireOrb();
    }

    public override void FireSuperBoost()
    {
        base.FireSuperBoost();
    }
}
