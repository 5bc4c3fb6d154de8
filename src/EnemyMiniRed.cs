/*
 * Drives a small red enemy that keeps turning toward the player and flying straight at it, firing
 * from its muzzle every 2 s. Trigger callbacks subtract damage from a single point of health, and
 * SlowUpdate, run every 0.1 s, only checks for death. Die awards enemy_points, updates the kill
 * counters, spawns an explosion, points text and power orb, and destroys the object. It has no
 * health bar, hit flash or off-screen removal.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyMiniRed : AI
{	
	public static ushort enemy_points = 1000;
	public Explosion2D Explosion2;
	public GameObject This;
	public GameObject EnemyMiniMuzzleObject;
	public ProjectileEnemyMini NewProjectileEnemyMini;
	public PointsScript NewPointsText;
	public PowerOrb NewPowerOrb;
	
	private bool shoot_check;
	private bool is_object_destroyed;
	private float shoot_time;
	private float health;
	private byte horizontal_speed = (byte) (7 + Controls.speed_control);
	private byte turn_speed = 3;
	private byte pooled_amount = 3;
	private Transform EnemyMiniMuzzle;
	private Transform PlayerTransform;
	private Transform ThisTransform;
	private static List<GameObject> EnemyMiniBullets;
	private GameObject Player;
	private GameObject ExplosionSoundObject;
	private Collider Collider;
	private AudioSource ExplosionSound;
	
	private void Start()
	{
		// Looked up once by tag. If no Player-tagged object exists at spawn, Update never steers
		// the ship.
		Player = GameObject.FindGameObjectWithTag ("Player");
		Collider = GetComponent<Collider>();
		EnemyMiniMuzzle = EnemyMiniMuzzleObject.GetComponent<Transform>();
		ExplosionSoundObject = GameObject.Find("EnemyExplosion");
		ExplosionSound = ExplosionSoundObject.GetComponent <AudioSource>();
		EnemyMiniBullets = new List<GameObject>();
		shoot_time = 1.5f;
		// One point of health, so any hit worth 1 or more kills it on the next 0.1 s tick. For
		// example, a Rocket leaves it at -4.
		health = 1f;
		// Starts at time 0, so the first shot leaves as soon as the ship starts, then one follows
		// every 2 s.
		InvokeRepeating ("Fire", 0f, 2f);
		InvokeRepeating ("SlowUpdate", 0, 0.1f);
		
	}
	
	private void Update()
	{
		// Points the ship's up axis at the player and then moves along it, so it chases at
		// horizontal_speed units per second. With no player it flies on along its last heading.
		if (Player != null)
			This.transform.up = Player.transform.position - This.transform.position;
		This.transform.Translate((Vector3.up * horizontal_speed) * Time.deltaTime);
	}
	
	private void Fire()
	{
		Instantiate(NewProjectileEnemyMini, EnemyMiniMuzzle.position, EnemyMiniMuzzle.rotation);
	}
	
	private void OnTriggerEnter(Collider col)
	{	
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
		// Each physics step of overlap with the laser subtracts Laser.damage, with no hit flash in
		// this class.
		if (col.GetComponent<Collider> ().name == "LaserCollider") {
			
			health -= Laser.damage;
			
		}
	}

		private void Die()
	{
		if (!is_object_destroyed)
		{
			ScoringSystem.the_score += enemy_points;
			Controls.total_number_of_enemies_killed++;
			Controls.number_of_mini_enemies_killed++;
			ExplosionSound.Play();
			Instantiate(Explosion2, new Vector3(transform.position.x - 0.6f, transform.position.y - 0.3f, transform.position.z), transform.rotation);
			Instantiate(NewPointsText, transform.position, Quaternion.Euler (0, 0, 0));
			Instantiate(NewPowerOrb, new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z), transform.rotation);
			PointsScript.points = enemy_points;
			Destroy(gameObject);
			Controls.enemies_count--;
		}
	}
	
	private void SlowUpdate()
	{
		if(health <= 0 || Controls.is_bombing)
		{
			Die ();
			// Set after Die returns, since Die itself only reads the flag.
			is_object_destroyed = true;
		}
	}
}
