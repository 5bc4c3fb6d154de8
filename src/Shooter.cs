/*
 * Fires the player's shots by reusing pooled objects and placing each one at a muzzle child with a
 * set angle. Start builds pools of inactive bullets, missiles and orbs. Fire and FireMissiles take
 * the first slice of a pool whose objects are all inactive, then position and activate them.
 * Update copies the global power-up count each frame, and Fire uses that copy to pick a spread of
 * 3 bullets at level 0 up to 13 at level 5 and above. FireOrb and FireSuperBoost create new
 * objects instead of using a pool. Awake must find the muzzles first, because Fire, FireMissiles,
 * FireOrb and FireSuperBoost all read their positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Shooter : MonoBehaviour
{
    public GameObject ProjectileBlast;
    public GameObject ProjectileBlast2;
    public GameObject ProjectileBlast3;
    public GameObject ProjectileBlast4;
    public GameObject ProjectileBlast5;
    public GameObject PowerBoost;
    /// <summary>
    /// Scene object that FireBoostComplete switches on; nothing in this class switches it off
    /// again.
    /// </summary>
    public GameObject PowerBoostComplete;
    /// <summary>
    /// Prefab that FireSuperBoost clones three times per call; the clones are not pooled.
    /// </summary>
    public GameObject SuperBoost;
    public Laser NewLaser;
    [HideInInspector]
    private Transform muzzle;
    [HideInInspector]
    private Transform muzzle2;
    [HideInInspector]
    private Transform muzzle3;
    [HideInInspector]
    private Transform muzzle4;
    [HideInInspector]
    private Transform muzzle5;

    /// <summary>
    /// Pool of pooled_amount bullet clones built in Start. Fire reads it as back-to-back groups
    /// starting at index 0, with a group size set by the level, so one slot can fall in differently
    /// placed groups after a level change.
    /// </summary>
    private List<GameObject> bullets;
    /// <summary>
    /// Pool of pooled_amount_missiles clones, which FireMissiles splits into groups of two or four.
    /// </summary>
    private List<GameObject> Missiles;
    private List<GameObject> Orbs1;

    private GameObject BoostBlasterObject;
    private GameObject BoostingObject;
    private GameObject BoostingEarlyReleaseObject;
    private GameObject GunFireObject;

    /// <summary>
    /// AudioSource components cached in Start from scene objects found by name; FireSuperBoost
    /// plays BoostBlaster.
    /// </summary>
    private AudioSource BoostBlaster;
    private AudioSource Boosting;
    private AudioSource BoostingEarlyRelease;
    private AudioSource GunFire;

    [SerializeField]
    private float rateOfFire;
    [SerializeField]
    private Projectile projectile;
    [SerializeField]
    private ProjectileRocket projectile_rocket;
    [SerializeField]
    private PowerBoostBullet1 power_boost_bullet1;

    /// <summary>
    /// Set to true at the end of every Fire call, whether or not a group was free.
    /// </summary>
    public bool canFire;
    public bool can_fire_boost;

    /// <summary>
    /// Copy of PowerUpRotation.number_of_powerups refreshed in Update; Fire's level branches read
    /// this copy, not the static field.
    /// </summary>
    private byte power_ups;
    /// <summary>
    /// The pool sizes decide how many volleys fit at once. For example, 60 bullets give Fire 20
    /// groups of 3 but only 4 groups of 13.
    /// </summary>
    private byte pooled_amount = 60;
    /// <summary>
    /// Eight missiles give FireMissiles four pairs or two quads, so no more than eight missiles are
    /// active at once.
    /// </summary>
    private byte pooled_amount_missiles = 8;
    private byte pooled_amount_orbs = 6;
    private byte pooled_amount_orbs1 = 10;
    private byte pooled_amount_orbs2 = 6;
    private byte pooled_amount_orbs3 = 6;
    private byte pooled_amount_orbs4 = 6;
    private byte pooled_amount_orbs5 = 6;
    private byte the_boost;

    private float nextFireAllowed;
    private float next_fire_boost_allowed;


    void Awake()
    {
        // transform.Find with a plain name searches only direct children of this object. A missing
        // child leaves the field null, and firing from that muzzle would then throw.
        muzzle = transform.Find("Muzzle");
        muzzle2 = transform.Find("Muzzle2");
        muzzle3 = transform.Find("Muzzle3");
        muzzle4 = transform.Find("Muzzle4");
        muzzle5 = transform.Find("Muzzle5");
    }

    void Start()
    {
        // GameObject.Find searches active objects anywhere in the scene by name. If none is found
        // it returns null, so the GetComponent call on the next line throws and Start stops before
        // the pools are built.
        BoostBlasterObject = GameObject.Find("BoostBlaster");
        BoostBlaster = BoostBlasterObject.GetComponent<AudioSource>();

        BoostingObject = GameObject.Find("Boosting");
        Boosting = BoostingObject.GetComponent<AudioSource>();

        BoostingEarlyReleaseObject = GameObject.Find("BoostingEarlyRelease");
        BoostingEarlyRelease = BoostingEarlyReleaseObject.GetComponent<AudioSource>();
        // Moves this source's playback position 0.2 seconds into its clip instead of its start.
        BoostingEarlyRelease.time = 0.2f;

        GunFireObject = GameObject.Find("GunFire");
        GunFire = GunFireObject.GetComponent<AudioSource>();

        // The pools exist only after Start. A call to Fire or FireMissiles before then would index
        // a null list.
        bullets = new List<GameObject>();
        Missiles = new List<GameObject>();

        Orbs1 = new List<GameObject>();

            for (byte i = 0; i < pooled_amount; i++)
        {
            // Clones the whole GameObject of the assigned Projectile and deactivates it at once,
            // so pooled bullets stay hidden until Fire positions and activates them.
            GameObject obj = Instantiate(projectile.transform.gameObject);
            obj.SetActive(false);
            bullets.Add(obj);
        }
        for (byte i = 0; i < pooled_amount_missiles; i++)
        {
            // Missile clones are deactivated the same way and wait for FireMissiles.
            GameObject obj = Instantiate(projectile_rocket.transform.gameObject);
            obj.SetActive(false);
            Missiles.Add(obj);
        }
        for (byte i = 0; i < pooled_amount_orbs1; i++)
        {
            GameObject obj = Instantiate(power_boost_bullet1.transform.gameObject);
            obj.SetActive(false);
            Orbs1.Add(obj);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Fire therefore sees the count as of this component's most recent Update, so a power-up
        // change reaches the bullet spread by the next frame at the latest.
        power_ups = PowerUpRotation.number_of_powerups;
    }

    public virtual void FireBoostComplete()
    {
        PowerBoostComplete.SetActive(true);
    }

    /// <summary>
    /// Fires paired missiles at level 1 or quad missiles at level 2 and up; nothing happens at 0.
    /// At most one group fires per call, and none when every group still has a missile in flight.
    /// </summary>
    public virtual void FireMissiles()
    {
        // Pairs use slots (0,1), (2,3), (4,5), (6,7); a pair is used only when both slots are free.
        if (OrbMissile.number_of_missiles == 1) //Double missiles
        {
            byte i = 0;
            // j is bounded by Missiles.Count and i is always j minus 1, so both indexes stay in
            // range.
            for (byte j = 1; j < Missiles.Count; j += 2)
            {
                if (!Missiles[i].activeInHierarchy && !Missiles[j].activeInHierarchy)
                {
                    // The pair takes the muzzles' own rotations, unlike the quad branch, which
                    // gives these two slots fixed angles.
                    Missiles[i].transform.position = muzzle2.position;
                    Missiles[i].transform.rotation = muzzle2.rotation; //Up

                    Missiles[j].transform.position = muzzle3.position;
                    Missiles[j].transform.rotation = muzzle3.rotation; //Down
                    Missiles[i].SetActive(true);
                    Missiles[j].SetActive(true);

                    break;
                }
                i += 2;
            }
        }
        else if (OrbMissile.number_of_missiles >= 2) // Quad Missiles
        {
            // l runs 3 and then 7, and 11 ends the loop, so the quads are slots 0 to 3 and 4 to 7.
            byte i = 0, j = 1, k = 2;

            for (byte l = 3; l < Missiles.Count; l += 4)
            {
                if (!Missiles[i].activeInHierarchy && !Missiles[j].activeInHierarchy && !Missiles[k].activeInHierarchy && !Missiles[l].activeInHierarchy)
                {
                    Missiles[i].transform.position = muzzle2.position;
                    // Fixed angles of -20 and +20 degrees about x replace the muzzle rotation, so
                    // these two missiles keep the same spread however muzzle2 and muzzle3 are
                    // turned.
                    Missiles[i].transform.rotation = Quaternion.Euler(-20, 90, 0); //Up

                    Missiles[j].transform.position = muzzle3.position;
                    Missiles[j].transform.rotation = Quaternion.Euler(20, 90, 0); //Down

                    Missiles[k].transform.position = muzzle4.position;
                    Missiles[k].transform.rotation = muzzle4.rotation; //Forward -1

                    Missiles[l].transform.position = muzzle5.position;
                    Missiles[l].transform.rotation = muzzle5.rotation; //Forward +1

                    Missiles[i].SetActive(true);
                    Missiles[j].SetActive(true);
                    Missiles[k].SetActive(true);
                    Missiles[l].SetActive(true);
                    break;
                }
                i += 4;
                j += 4;
                k += 4;
            }
        }
    }

    /// <summary>
    /// Fires one spread from the bullet pool for the cached level. The level sets a group size of
    /// 3, 5, 7, 9, 11 or 13, and the loop walks groups from index 0. The first group whose bullets
    /// are all inactive is positioned and activated, and the call fires nothing if no group is
    /// free. The level blocks are separate ifs, but power_ups does not change during the call, so
    /// only one of them runs.
    /// </summary>
    public virtual void Fire()
    {

        // Level 0 uses groups of 3. l runs 2, 5, and so on up to 59, so the 60-bullet pool holds
        // 20 volleys, and i and j trail l by 2 and 1.
        if (power_ups == 0) // Level 0 - Default Gun
            {

                byte i = 0, j = 1;
               
                // A group is taken only when every slot in it is inactive. One bullet still active
                // blocks its whole group, and after a level change a group can straddle slots left
                // active by the old group size.
                for (byte l = 2; l < bullets.Count; l += 3)
                {
                        if (!bullets[i].activeInHierarchy && !bullets[j].activeInHierarchy && !bullets[l].activeInHierarchy)
                         {
                            // The side bullets face 90 degrees about y and tilt -5 and +5 about x;
                            // the center bullet copies muzzle's rotation.
                            bullets[i].transform.position = muzzle4.position;
                            bullets[i].transform.eulerAngles = new Vector3(-5, 90, 0);
                            bullets[j].transform.position = muzzle5.position;
                            bullets[j].transform.eulerAngles = new Vector3(5, 90, 0);

                            bullets[l].transform.position = muzzle.position;
                            bullets[l].transform.rotation = muzzle.rotation;

                            bullets[i].SetActive(true);
                            bullets[j].SetActive(true);
                            bullets[l].SetActive(true);
                        break;
                        }
                    // Only i and j advance here; l advances in the for header, which keeps all
                    // three 3 apart.
                    i += 3;
                    j += 3;
                }
            }

        // Level 1 uses groups of 5, with m running 4, 9, and so on up to 59, so 12 groups fit. It
        // fires the center shot plus pairs at ±5 and ±10 degrees.
        if (power_ups == 1) // level 1
            {
            byte i = 0, j = 1, k = 2, l = 3;

            for (byte m = 4; m < bullets.Count; m += 5)
            {
                if (!bullets[i].activeInHierarchy && !bullets[j].activeInHierarchy && !bullets[k].activeInHierarchy && !bullets[l].activeInHierarchy && !bullets[m].activeInHierarchy)
                {
                    bullets[i].transform.position = muzzle.position;
                    bullets[i].transform.rotation = muzzle.rotation;

                    bullets[j].transform.position = muzzle4.position;
                    bullets[j].transform.eulerAngles = new Vector3(-5, 90, 0);
                    bullets[k].transform.position = muzzle5.position;
                    bullets[k].transform.eulerAngles = new Vector3(5, 90, 0);

                    bullets[l].transform.position = muzzle4.position;
                    bullets[l].transform.eulerAngles = new Vector3(-10, 90, 0);
                    bullets[m].transform.position = muzzle5.position;
                    bullets[m].transform.eulerAngles = new Vector3(10, 90, 0);
                    
                    bullets[i].SetActive(true);
                    bullets[j].SetActive(true);
                    bullets[k].SetActive(true);
                    bullets[l].SetActive(true);
                    bullets[m].SetActive(true);
                        break;

                    }
                i += 5;
                j += 5;
                k += 5;
                l += 5;
            }
        }

       if (power_ups == 2) // level 2
        {
            // Seven-bullet slice; o is the last index but the loop guards m, so at m 53
            // o reaches 55 and still fits in 60. A smaller pool could index past its end.
            byte i = 0, j = 1, k = 2, l = 3, m = 4, n = 5, o = 6;

            // Group starts run 0, 7, and so on up to 49, giving eight groups. Slots 56 to 59 are
            // never used at this level.
            while (m < bullets.Count)
            {
                if ((!bullets[i].activeInHierarchy && !bullets[j].activeInHierarchy) && (!bullets[k].activeInHierarchy && !bullets[l].activeInHierarchy) && (!bullets[m].activeInHierarchy && !bullets[n].activeInHierarchy && !bullets[o].activeInHierarchy))
                    {
                        bullets[i].transform.position = muzzle.position;
                        bullets[i].transform.rotation = muzzle.rotation;

                        bullets[j].transform.position = muzzle4.position;
                        bullets[j].transform.eulerAngles = new Vector3(-5, 90, 0);
                        bullets[k].transform.position = muzzle5.position;
                        bullets[k].transform.eulerAngles = new Vector3(5, 90, 0);

                        bullets[l].transform.position = muzzle4.position;
                        bullets[l].transform.eulerAngles = new Vector3(-10, 90, 0);
                        bullets[m].transform.position = muzzle5.position;
                        bullets[m].transform.eulerAngles = new Vector3(10, 90, 0);

                        // The outermost pair comes from muzzle2 and muzzle3 at ±15 degrees.
                        bullets[n].transform.position = muzzle2.position;
                        bullets[n].transform.eulerAngles = new Vector3(-15, 90, 0);
                        bullets[o].transform.position = muzzle3.position;
                        bullets[o].transform.eulerAngles = new Vector3(15, 90, 0);
                    
                        bullets[i].SetActive(true);
                        bullets[j].SetActive(true);
                        bullets[k].SetActive(true);
                        bullets[l].SetActive(true);
                        bullets[m].SetActive(true);
                        bullets[n].SetActive(true);
                        bullets[o].SetActive(true);
                        break;

                    }
                i += 7;
                j += 7;
                k += 7;
                l += 7;
                m += 7;
                n += 7;
                o += 7;
            }
        }

        // Level 3 uses groups of 9, with q running 8, 17, and so on up to 53, so six groups cover
        // slots 0 to 53 and slots 54 to 59 stay idle. The second pair widens to ±15, and pairs at
        // ±20 and ±30 come from muzzle2 and muzzle3.
        if (power_ups == 3) // level 3
        {
            byte i = 0, j = 1, k = 2, l = 3, m = 4, n = 5, o = 6, p = 7;

            for (byte q = 8; q < bullets.Count; q += 9)
            {
                if ((!bullets[i].activeInHierarchy && !bullets[j].activeInHierarchy) && (!bullets[k].activeInHierarchy && !bullets[l].activeInHierarchy) && (!bullets[m].activeInHierarchy && !bullets[n].activeInHierarchy)
                    && (!bullets[o].activeInHierarchy && !bullets[p].activeInHierarchy) && (!bullets[q].activeInHierarchy))
                {
                        bullets[i].transform.position = muzzle.position;
                        bullets[i].transform.rotation = muzzle.rotation;

                        bullets[j].transform.position = muzzle4.position;
                        bullets[j].transform.eulerAngles = new Vector3(-5, 90, 0);
                        bullets[k].transform.position = muzzle5.position;
                        bullets[k].transform.eulerAngles = new Vector3(5, 90, 0);

                        bullets[l].transform.position = muzzle4.position;
                        bullets[l].transform.eulerAngles = new Vector3(-15, 90, 0);
                        bullets[m].transform.position = muzzle5.position;
                        bullets[m].transform.eulerAngles = new Vector3(15, 90, 0);

                        bullets[n].transform.position = muzzle2.position;
                        bullets[n].transform.eulerAngles = new Vector3(-20, 90, 0);
                        bullets[o].transform.position = muzzle3.position;
                        bullets[o].transform.eulerAngles = new Vector3(20, 90, 0);

                        bullets[p].transform.position = muzzle2.position;
                        bullets[p].transform.eulerAngles = new Vector3(-30, 90, 0);
                        bullets[q].transform.position = muzzle3.position;
                        bullets[q].transform.eulerAngles = new Vector3(30, 90, 0);

                        bullets[i].SetActive(true);
                        bullets[j].SetActive(true);
                        bullets[k].SetActive(true);
                        bullets[l].SetActive(true);
                        bullets[m].SetActive(true);
                        bullets[n].SetActive(true);
                        bullets[o].SetActive(true);
                        bullets[p].SetActive(true);
                        bullets[q].SetActive(true);
                       break;

                    }
                i += 9;
                j += 9;
                k += 9;
                l += 9;
                m += 9;
                n += 9;
                o += 9;
                p += 9;
            }
        }

        // Level 4 uses groups of 11, with s running 10, 21, 32, 43 and 54, so five groups cover
        // slots 0 to 54. It adds a ±40 pair to the level 3 pattern.
        if (power_ups == 4) // level 4
        {

            byte i = 0, j = 1, k = 2, l = 3, m = 4, n = 5, o = 6, p = 7, q = 8, r = 9;

            for (byte s = 10; s < bullets.Count; s += 11)
            {
                if ((!bullets[i].activeInHierarchy && !bullets[j].activeInHierarchy) && (!bullets[k].activeInHierarchy && !bullets[l].activeInHierarchy) && (!bullets[m].activeInHierarchy && !bullets[n].activeInHierarchy)
                   && (!bullets[o].activeInHierarchy && !bullets[p].activeInHierarchy) && (!bullets[q].activeInHierarchy && !bullets[r].activeInHierarchy) && (!bullets[s].activeInHierarchy))
                {
                    bullets[i].transform.position = muzzle.position;
                    bullets[i].transform.rotation = muzzle.rotation;

                    bullets[j].transform.position = muzzle4.position;
                    bullets[j].transform.eulerAngles = new Vector3(-5, 90, 0);
                    bullets[k].transform.position = muzzle5.position;
                    bullets[k].transform.eulerAngles = new Vector3(5, 90, 0);

                    bullets[l].transform.position = muzzle4.position;
                    bullets[l].transform.eulerAngles = new Vector3(-15, 90, 0);
                    bullets[m].transform.position = muzzle5.position;
                    bullets[m].transform.eulerAngles = new Vector3(15, 90, 0);

                    bullets[n].transform.position = muzzle2.position;
                    bullets[n].transform.eulerAngles = new Vector3(-20, 90, 0);
                    bullets[o].transform.position = muzzle3.position;
                    bullets[o].transform.eulerAngles = new Vector3(20, 90, 0);

                    bullets[p].transform.position = muzzle2.position;
                    bullets[p].transform.eulerAngles = new Vector3(-30, 90, 0);
                    bullets[q].transform.position = muzzle3.position;
                    bullets[q].transform.eulerAngles = new Vector3(30, 90, 0);

                    bullets[r].transform.position = muzzle2.position;
                    bullets[r].transform.eulerAngles = new Vector3(-40, 90, 0);
                    bullets[s].transform.position = muzzle3.position;
                    bullets[s].transform.eulerAngles = new Vector3(40, 90, 0);

                    bullets[i].SetActive(true);
                    bullets[j].SetActive(true);
                    bullets[k].SetActive(true);
                    bullets[l].SetActive(true);
                    bullets[m].SetActive(true);
                    bullets[n].SetActive(true);
                    bullets[o].SetActive(true);
                    bullets[p].SetActive(true);
                    bullets[q].SetActive(true);
                    bullets[r].SetActive(true);
                    bullets[s].SetActive(true);
                    break;

                }
                i += 11;
                j += 11;
                k += 11;
                l += 11;
                m += 11;
                n += 11;
                o += 11;
                p += 11;
                q += 11;
                r += 11;

            }
        }

        // Covers every count of 5 or more. Groups of 13, with u running 12, 25, 38 and 51, give
        // four groups over slots 0 to 51. After the last group u becomes 64, still within byte
        // range, and the loop ends. This level adds a ±50 pair.
        if (power_ups >= 5) // Level 5
            {
            byte i = 0, j = 1, k = 2, l = 3, m = 4, n = 5, o = 6, p = 7, q = 8, r = 9, s = 10, t = 11;

            for (byte u = 12; u < bullets.Count; u += 13)
            {
                if ((!bullets[i].activeInHierarchy && !bullets[j].activeInHierarchy) && (!bullets[k].activeInHierarchy && !bullets[l].activeInHierarchy) && (!bullets[m].activeInHierarchy && !bullets[n].activeInHierarchy)
                   && (!bullets[o].activeInHierarchy && !bullets[p].activeInHierarchy) && (!bullets[q].activeInHierarchy && !bullets[r].activeInHierarchy) && (!bullets[s].activeInHierarchy && !bullets[t].activeInHierarchy) && (!bullets[u].activeInHierarchy))
                {
                    bullets[i].transform.position = muzzle.position;
                    bullets[i].transform.rotation = muzzle.rotation;

                    bullets[j].transform.position = muzzle4.position;
                    bullets[j].transform.eulerAngles = new Vector3(-5, 90, 0);
                    bullets[k].transform.position = muzzle5.position;
                    bullets[k].transform.eulerAngles = new Vector3(5, 90, 0);

                    bullets[l].transform.position = muzzle4.position;
                    bullets[l].transform.eulerAngles = new Vector3(-15, 90, 0);
                    bullets[m].transform.position = muzzle5.position;
                    bullets[m].transform.eulerAngles = new Vector3(15, 90, 0);

                    bullets[n].transform.position = muzzle2.position;
                    bullets[n].transform.eulerAngles = new Vector3(-20, 90, 0);
                    bullets[o].transform.position = muzzle3.position;
                    bullets[o].transform.eulerAngles = new Vector3(20, 90, 0);

                    bullets[p].transform.position = muzzle2.position;
                    bullets[p].transform.eulerAngles = new Vector3(-30, 90, 0);
                    bullets[q].transform.position = muzzle3.position;
                    bullets[q].transform.eulerAngles = new Vector3(30, 90, 0);

                    bullets[r].transform.position = muzzle2.position;
                    bullets[r].transform.eulerAngles = new Vector3(-40, 90, 0);
                    bullets[s].transform.position = muzzle3.position;
                    bullets[s].transform.eulerAngles = new Vector3(40, 90, 0);

                    bullets[t].transform.position = muzzle2.position;
                    bullets[t].transform.eulerAngles = new Vector3(-50, 90, 0);
                    bullets[u].transform.position = muzzle3.position;
                    bullets[u].transform.eulerAngles = new Vector3(50, 90, 0);

                    bullets[i].SetActive(true);
                    bullets[j].SetActive(true);
                    bullets[k].SetActive(true);
                    bullets[l].SetActive(true);
                    bullets[m].SetActive(true);
                    bullets[n].SetActive(true);
                    bullets[o].SetActive(true);
                    bullets[p].SetActive(true);
                    bullets[q].SetActive(true);
                    bullets[r].SetActive(true);
                    bullets[s].SetActive(true);
                    bullets[t].SetActive(true);
                    bullets[u].SetActive(true);
                    break;

                }
                i += 13;
                j += 13;
                k += 13;
                l += 13;
                m += 13;
                n += 13;
                o += 13;
                p += 13;
                q += 13;
                r += 13;
                s += 13;
                t += 13;
            }
        }


            // Runs after the level block even when no group was free.
            canFire = true;
    }

    public virtual void FireOrb()
    {
        // Creates a new orb with zero rotation at the center muzzle on each call; it does not draw
        // from Orbs1, so there is no pool limit.
        Instantiate(power_boost_bullet1, muzzle.position, Quaternion.Euler(0, 0, 0));
    }

    public virtual void FireSuperBoost()
    {
        // The three clones share the center muzzle and fan out by rotating 0, +15 and -15 degrees
        // about z; each call adds three new objects.
        Instantiate(SuperBoost, muzzle.position, Quaternion.Euler(0, 0, 0));
        Instantiate(SuperBoost, muzzle.position, Quaternion.Euler(0, 0, 15));
        Instantiate(SuperBoost, muzzle.position, Quaternion.Euler(0, 0, -15));

        // Plays once per call, after all three clones exist.
        BoostBlaster.Play();
    }
}
