/*
 * Drives a tougher enemy ship that flies left and fires a six-way burst when it dies or crosses x
 * = 0. Trigger callbacks subtract damage by the other collider's name. SlowUpdate, run every 0.1
 * s, updates the health bar and picks the exit path: DestroySelf when off screen, Die when health
 * is gone or a bomb is active. Both paths count a kill and destroy the object, but only Die adds
 * score and spawns a power orb and points text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Enemy2 : AI
{
	public static ushort enemy2_points = 2000;
	public ProjectileEnemyMini NewEnemyProjectile;
	public GameObject Muzzle;
	public GameObject Explosion;
	public GameObject Mesh;
	public GameObject HealthBarObject;
	public Material[] Materials;
	public Material WhiteHit;
	public Material SpriteDefault;
	public Explosion2D Explosion2;
	public HealthCollect HealthCollect;
	public HealthOrb NewHealthOrb;
	public PointsScript NewPointsText;
	public PowerCollect PowerCollect;
	public PowerOrb NewPowerOrb;
	public PowerUpRotation NewWeaponUpgrade;

	private Image HealthBarImage;
	private SpriteRenderer Rend;
	private Collider Collider;
	private GameObject ExplosionSoundObject;
	private AudioSource ExplosionSound;
	private float ratio;
	private float health;
	private bool is_object_destroyed;
	private bool check;
	private byte pooled_amount = 12;
	private float max_health = 20;
	/// <summary>
	/// Read once when the component is created, so it is 5 plus the speed_control in force at
	/// spawn.
	/// </summary>
	private byte horizontal_speed = (byte) (5 + Controls.speed_control);

	public List<GameObject> EnemyBullets = new List<GameObject>();
	
	private void Start()
	{	
		health = max_health;
		HealthBarImage = HealthBarObject.GetComponent<Image>();
		Rend = Mesh.GetComponent<SpriteRenderer>();
		Collider = GetComponent<Collider>();
		ExplosionSoundObject = GameObject.Find("Enemy2Explosion");
		ExplosionSound = ExplosionSoundObject.GetComponent <AudioSource>();
		InvokeRepeating("SlowUpdate", 0, 0.1f);
	}
	
	private void OnTriggerEnter(Collider col)
	{	
		// Flashes on every contact, including other enemies' shots, before the damage is chosen.
		StartCoroutine (FlashEnemyHit ());
		if (col.GetComponent<Collider> ().name == "LaserBullet(Clone)")
		{
			health -= Projectile.damage;
		}
		else if (col.GetComponent<Collider> ().name == "Rocket(Clone)")
		{
			health -= 5f;
		}
		else if (col.GetComponent<Collider> ().name == "PowerBoost(Clone)")
		{
			health -= 15f;
		}
		else if (col.GetComponent<Collider> ().name == "RocketCollider")
		{
			health -= 10f;
			Controls.health -= 20f;
		}
		else if (col.GetComponent<Collider> ().name == "PowerBoost1(Clone)")
		{
			health -= PowerBoostBullet1.damage;
		}
		else if (col.GetComponent<Collider> ().name == "SuperBoostWeapon(Clone)")
		{
			health -= SuperBoostProjectile.damage;
		}
	}

	private void OnTriggerStay(Collider col)
	{	
		// Starts a flash coroutine on every physics step of any overlap, not just with the laser.
		StartCoroutine (FlashEnemyHit ());
		if (col.GetComponent<Collider> ().name == "LaserCollider") 
		{
			health -= Laser.damage;
		}
	}
	
	private void Die()
	{
		if (!is_object_destroyed)
		{
			// The burst goes out as the ship dies, so killing it still releases six shots.
			Fire ();
			ScoringSystem.the_score += enemy2_points;
			Controls.total_number_of_enemies_killed++;
			Controls.number_of_small_enemies2_killed++;
			ExplosionSound.Play();
			Instantiate(Explosion2, new Vector3(transform.position.x - 0.8f, transform.position.y + 0.2f, transform.position.z), transform.rotation);
			Instantiate(NewPowerOrb, new Vector3(transform.position.x - 0.8f, transform.position.y + 0.2f, transform.position.z), transform.rotation);
			Instantiate(NewPointsText, transform.position, transform.rotation);
			PointsScript.points = enemy2_points;
			Destroy(gameObject);
			Controls.enemies_count--;
		}
	}


	private void DestroySelf()
	{
		// Sets is_object_destroyed itself, so the health check later in the same SlowUpdate call
		// makes Die do nothing.
		if (!is_object_destroyed)
		{
			Fire ();
			Controls.total_number_of_enemies_killed++;
			Controls.number_of_small_enemies2_killed++;
			ExplosionSound.Play();
			Instantiate(Explosion2, new Vector3(transform.position.x - 0.8f, transform.position.y + 0.2f, transform.position.z), transform.rotation);
			Destroy(gameObject);
			Controls.enemies_count--;
			is_object_destroyed = true;
		}
	}
	
	IEnumerator FlashEnemyHit()
	{	
		 Rend.material = WhiteHit;
		 yield return new WaitForSeconds(0.05f);
		 Rend.material = SpriteDefault;

	}

	private void Update()
	{
		transform.Translate((Vector3.left * horizontal_speed) * Time.deltaTime);
	}
	
	private void SlowUpdate()
	{
		// With max_health 20, health 15 fills the bar to 0.75.
		ratio = health / max_health;
		
		HealthBarImage.fillAmount = ratio;
		
		// Runs before the health check, so a ship that is both off screen and dead leaves through
		// DestroySelf and scores nothing.
		if (transform.position.x < 0) 
		{
			DestroySelf ();
		}

		if (ExplosionSound.time > 1)
		{
			ExplosionSound.Stop();
		}
		if (health <= 0 || Controls.is_bombing) 
		{
			// check guards this branch so Die is entered once. is_object_destroyed also makes any
			// later DestroySelf call do nothing.
			if (check == false)
			{
				Die ();
				check = true;
				is_object_destroyed = true;
			}
		}
	}
	
	private void Update60()
	{
			transform.Translate((Vector2.left * horizontal_speed) * Time.deltaTime);
	}
	
	private void Fire()
	{		
			// Each call also sets the muzzle's rotation, which ends at 135 degrees. The six angles
			// cover six of the eight 45-degree headings, leaving out 0 and 180.
			Instantiate(NewEnemyProjectile, Muzzle.transform.position, Muzzle.transform.rotation = Quaternion.Euler (0, 0, -135));
			Instantiate(NewEnemyProjectile, Muzzle.transform.position, Muzzle.transform.rotation = Quaternion.Euler (0, 0, 90));
			Instantiate(NewEnemyProjectile, Muzzle.transform.position, Muzzle.transform.rotation = Quaternion.Euler (0, 0, 45));
			Instantiate(NewEnemyProjectile, Muzzle.transform.position, Muzzle.transform.rotation = Quaternion.Euler (0, 0, -45));
			Instantiate(NewEnemyProjectile, Muzzle.transform.position, Muzzle.transform.rotation = Quaternion.Euler (0, 0, -90));
			Instantiate(NewEnemyProjectile, Muzzle.transform.position, Muzzle.transform.rotation = Quaternion.Euler (0, 0, 135));
	}
	
}
