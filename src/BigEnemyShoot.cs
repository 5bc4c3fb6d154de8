/*
 * Pools enemy bullets for the boss and fires them in fixed spread patterns. Awake caches the three
 * muzzle transforms, and Start fills two pools of inactive clones, 12 large and 24 mini. Both
 * pools live in static fields so the static EnemyFire can use them without an instance. Each call
 * activates one free group of three large and one free group of four mini bullets; a group counts
 * as free when its first bullet is inactive, and if no group is free that part of the volley is
 * skipped. EnemyFire needs Start to have run first, or the lists are null.
 */
using System.Collections.Generic;
using UnityEngine;
public class BigEnemyShoot : MonoBehaviour {
	
	public EnemyProjectile EnemyProjectile;
	public ProjectileEnemyMini EnemyProjectileMini;
	
	GameObject BigEnemyMiddleMuzzleObject, BigEnemyTopMuzzleObject, BigEnemyBottomMuzzleObject;
	static Transform BigEnemyMiddleMuzzle, BigEnemyTopMuzzle, BigEnemyBottomMuzzle;
	
	static List<GameObject>BigEnemyBullets, BigEnemyMiniBullets;

	byte pooled_amount = 12;
	byte mini_pooled_amount = 24;

	void Awake()
	{
		BigEnemyMiddleMuzzleObject = GameObject.Find("EnemyBigMiddleMuzzle");
		BigEnemyTopMuzzleObject = GameObject.Find("EnemyBigTopMuzzle");
		BigEnemyBottomMuzzleObject = GameObject.Find("EnemyBigBottomMuzzle");
		BigEnemyMiddleMuzzle = BigEnemyMiddleMuzzleObject.GetComponent<Transform>();
		BigEnemyTopMuzzle = BigEnemyTopMuzzleObject.GetComponent<Transform>();
		BigEnemyBottomMuzzle = BigEnemyBottomMuzzleObject.GetComponent<Transform>();
	}

    void Start()
    {
		// A later instance's Start replaces these static lists with its own.
		BigEnemyBullets = new List<GameObject>();
		BigEnemyMiniBullets = new List<GameObject>();
		for(byte i = 0; i < pooled_amount; i++)
		{
			GameObject obj = Instantiate(EnemyProjectile.transform.gameObject);
			obj.SetActive(false);
			BigEnemyBullets.Add(obj);
		}
		for(byte i = 0; i < mini_pooled_amount; i++)
		{
			GameObject obj = Instantiate(EnemyProjectileMini.transform.gameObject);
			obj.SetActive(false);
			BigEnemyMiniBullets.Add(obj);
		}
    }
	 
	public static void EnemyFire()
	{
		byte a = 0;
		byte b = 1;

        // Groups are consecutive triples with i as the last index: i = 2, 5, 8, 11 gives (0,1,2)
        // through (9,10,11), so at most four volleys can be out at once.
        for (byte i = 2; i < BigEnemyBullets.Count; i += 3)
        {
            if (!BigEnemyBullets[a].activeInHierarchy)
            {
                BigEnemyBullets[a].transform.position = BigEnemyMiddleMuzzle.position;
                BigEnemyBullets[a].transform.rotation = BigEnemyMiddleMuzzle.rotation;

                BigEnemyBullets[b].transform.position = BigEnemyTopMuzzle.position;
                // Top and bottom shots are angled -20 and +20 degrees about z, while the middle
                // shot copies its muzzle's rotation.
                BigEnemyBullets[b].transform.rotation = Quaternion.Euler(0, 0, -20);

                BigEnemyBullets[i].transform.position = BigEnemyBottomMuzzle.position;
                BigEnemyBullets[i].transform.rotation = Quaternion.Euler(0, 0, 20);

                BigEnemyBullets[a].SetActive(true);
                BigEnemyBullets[b].SetActive(true);
                BigEnemyBullets[i].SetActive(true);
                break;
            }
            else
            {
                a += 3;
                b += 3;
            }
        }

        byte c = 0;
        byte d = 1;
        byte e = 2;

        // The same scan in quadruples: i = 3, 7, ..., 23 gives six groups, each a fan at 80 and
        // 100 degrees from the middle muzzle, 50 from the top and 130 from the bottom.
        for (byte i = 3; i < BigEnemyMiniBullets.Count; i += 4)
        {
            if (!BigEnemyMiniBullets[c].activeInHierarchy)
            {
                BigEnemyMiniBullets[c].transform.position = BigEnemyMiddleMuzzle.position;
                BigEnemyMiniBullets[c].transform.rotation = Quaternion.Euler(0, 0, 80);

                BigEnemyMiniBullets[d].transform.position = BigEnemyMiddleMuzzle.position;
                BigEnemyMiniBullets[d].transform.rotation = Quaternion.Euler(0, 0, 100);

                BigEnemyMiniBullets[e].transform.position = BigEnemyTopMuzzle.position;
                BigEnemyMiniBullets[e].transform.rotation = Quaternion.Euler(0, 0, 50);

                BigEnemyMiniBullets[i].transform.position = BigEnemyBottomMuzzle.position;
                BigEnemyMiniBullets[i].transform.rotation = Quaternion.Euler(0, 0, 130);

                BigEnemyMiniBullets[c].SetActive(true);
                BigEnemyMiniBullets[d].SetActive(true);
                BigEnemyMiniBullets[e].SetActive(true);
                BigEnemyMiniBullets[i].SetActive(true);
                break;
            }
            else
            {
                c += 4;
                d += 4;
                e += 4;
            }
        }
    }
}
