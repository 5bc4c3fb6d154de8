/*
 * Drives a basic enemy ship that flies left, fires one shot about every 3 s, and dies when its
 * health runs out or Controls.is_bombing is set. Trigger callbacks subtract damage as hits arrive.
 * SlowUpdate, run every 0.1 s, turns that health into the bar, death, off-screen removal and
 * firing. Die awards enemy_points, updates the kill counters in Controls, spawns effects and a
 * power orb, and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Enemy : AI
{
	public static ushort enemy_points = 500;
	public ProjectileEnemyMini NewEnemyProjectile;
	public GameObject Muzzle;
	public GameObject Explosion;
	public GameObject Mesh;
	public GameObject HealthBarObject;
	public GameObject Animation;
	public Animation ExplosionAnimation;
	public Material[] Materials;
	public Material WhiteHit;
	public Material SpriteDefault;
	public HealthCollect HealthCollect;
	public PowerCollect PowerCollect;
	public PowerOrb NewPowerOrb;
	public Explosion2D Explosion2;
	public OrbMissile NewOrbMissile;
	public PointsScript NewPointsText;
	
	private float max_health = 5f;
	/// <summary>
	/// Update counts this down and SlowUpdate checks it. Starting at 0.3, the first shot comes
	/// about 0.3 to 0.4 s after spawn, then roughly every 3 s.
	/// </summary>
	private float shoot_time = 0.3f;
	/// <summary>
	/// Computed once when the component is created, so a later change to Controls.speed_control
	/// only affects ships spawned afterwards.
	/// </summary>
	private byte horizontal_speed = (byte) (7 + Controls.speed_control);
	
	private List<GameObject> EnemyBullets;
	private Animator ExplosionAnimator;
	private Image HealthBarImage;
	private AudioSource ExplosionSound;
	private GameObject ExplosionSoundObject;
	private SpriteRenderer Rend;
	private Collider Collider;
	private Controls ControlsObject;
	private GameObject Canvas;
	private float ratio;
	private float health;
	private float rotation_speed;
	private bool is_object_destroyed;
	
	private void Start()
	{
		Canvas = GameObject.Find("Canvas");
		Rend = Mesh.GetComponent<SpriteRenderer>();
		Collider = GetComponent<Collider>();
		HealthBarImage = HealthBarObject.GetComponent<Image>();
		// The explosion sound lives on a shared scene object found by name, so it outlives this
		// ship.
		ExplosionSoundObject = GameObject.Find("EnemyExplosion");
		ExplosionSound = ExplosionSoundObject.GetComponent <AudioSource>();
		rotation_speed = 1.5f;
		is_object_destroyed = false;
		health = max_health;
		InvokeRepeating("SlowUpdate", 0, 0.1f);
	}

	private void OnTriggerEnter(Collider col)
	{	
		
		// Any contact except another enemy's shot flashes the sprite. Damage is then chosen by the
		// other collider's name, where "(Clone)" is the suffix Unity gives instantiated copies.
		if (col.GetComponent<Collider>().tag != "EnemyProjectile")
		{
			StartCoroutine (FlashEnemyHit ());
		}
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
		// Stay fires on every physics step of overlap, so laser damage grows with contact time
		// rather than counting once per hit.
		if (col.GetComponent<Collider> ().name == "LaserCollider") 
		{	
			health -= Laser.damage;
			StartCoroutine (FlashEnemyHit());
		}
	}
	
	private void Die()
	{
		if (!is_object_destroyed)
		{
			ScoringSystem.the_score += enemy_points;
			Controls.total_number_of_enemies_killed++;
			Controls.number_of_small_enemies_killed++;
			ExplosionSound.Play();
			Instantiate(Explosion2, new Vector3(transform.position.x - 0.6f, transform.position.y + 0.3f, transform.position.z), transform.rotation);
			Instantiate(NewPowerOrb, new Vector3(transform.position.x + 0.5f, transform.position.y - 0.4f, transform.position.z), transform.rotation);
			Instantiate(NewPointsText, transform.position, transform.rotation);
			PointsScript.points = enemy_points;
			Destroy(gameObject);
			Controls.enemies_count--;
		}
	}
	
	private IEnumerator FlashEnemyHit()
	{
			Rend.material = WhiteHit;
			yield return new WaitForSeconds (0.05f);
			Rend.material = SpriteDefault;
		
			
	}

	private void SlowUpdate()
	{
		// Health can drop below zero, and fillAmount is clamped to 0..1. For example, health 2.5
		// of 5 gives 0.5.
		ratio = health / max_health;
		
		HealthBarImage.fillAmount = ratio;
		
		// Death is only checked here, so a ship at zero health can keep taking hits for up to 0.1
		// s.
		if(health <= 0 || Controls.is_bombing)
		{
			Die ();
			is_object_destroyed = true;
		}
		
		// Leaving the screen on the left removes the ship without scoring; a ship killed on this
		// tick has already been counted down.
		if (transform.position.x < -3 && !is_object_destroyed)
		{
			Destroy(gameObject);
			Controls.enemies_count--;
		}
		
		// Stops the shared sound after 1 s of playback. The ship that started it is gone by then,
		// so any surviving ship's tick does the stopping.
		if (ExplosionSound.time > 1)
		{
			ExplosionSound.Stop();
		}	

		if (shoot_time < 0)
		{
			Fire ();
			shoot_time = 3;
		}
	}
	
	private void Update()
	{	
		shoot_time -= Time.deltaTime;
		transform.Translate((Vector2.left * horizontal_speed) * Time.deltaTime);
	}
	
	private void Fire()
	{
		Instantiate(NewEnemyProjectile, Muzzle.transform.position, Quaternion.Euler (0, 0, 90));
	}
}
