/*
 * Drives a fast red enemy that flies left and, while still to the right of the player's collider,
 * also homes in on it. Trigger callbacks flash the sprite and subtract damage by the other
 * collider's name. SlowUpdate, run every 0.1 s, updates the health bar, calls Die when health is
 * gone or a bomb is active, removes the ship past x = -3, and stops the shared explosion sound
 * after 1 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class EnemySmallRed : AI 
{
	public static ushort enemy_points = 1500;
	public GameObject Explosion;
	public GameObject Mesh;
	public GameObject Player;
	public GameObject HealthBarObject;
	public Material[] Materials;
	public Material WhiteHit;
	public Material SpriteDefault;
	public HealthCollect HealthCollect;
	public PowerCollect PowerCollect;
	public PowerOrb NewPowerOrb;
	public Explosion2D Explosion2;
	public PointsScript NewPointsText;
	
	private Transform PlayerTransform;
	private Image HealthBarImage;
	private AudioSource ExplosionSound;
	private GameObject ExplosionSoundObject;
	private SpriteRenderer Rend;
	private Collider Collider;
	private Controls ControlsObject;
	private float ratio;
	private float health;
	private float range;
	private bool is_object_destroyed;
	private float max_health = 2;
	/// <summary>
	/// Equals 10 plus speed_control, read once when the component is created. It sets both the
	/// leftward speed and the homing step.
	/// </summary>
	private byte horizontal_speed = (byte) (10 + Controls.speed_control);
	private byte rotation_speed;
	private byte turn_speed = 2;
	
	private void Start()
	{
		Rend = Mesh.GetComponent<SpriteRenderer>();
		Collider = GetComponent<Collider>();
		HealthBarImage = HealthBarObject.GetComponent<Image>();
		ExplosionSoundObject = GameObject.Find("EnemyExplosion");
		ExplosionSound = ExplosionSoundObject.GetComponent <AudioSource>();
		// The target is only looked up when a game is in progress at spawn. Otherwise
		// PlayerTransform stays null and the ship just flies left.
		if(Controls.is_playing)
		{	
			PlayerTransform = GameObject.Find ("RocketCollider").GetComponent <Transform> ();
		}	
		health = max_health;
		
		InvokeRepeating("SlowUpdate", 0, 0.1f);
	}
	
	private void OnTriggerEnter(Collider col)
	{	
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
		// Flashes on every physics step of any overlap, even when no damage follows.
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
			ScoringSystem.the_score += enemy_points;
			Controls.total_number_of_enemies_killed++;
			Controls.number_of_small_red_enemies_killed++;
			ExplosionSound.Play();
			Instantiate(Explosion2, transform.position, transform.rotation);
			Instantiate(NewPowerOrb, new Vector3(transform.position.x - 0.3f, transform.position.y + 0.4f, transform.position.z), transform.rotation);
			Instantiate(NewPointsText, transform.position, Quaternion.Euler (0, 0, 0));
			PointsScript.points = enemy_points;
			Destroy(gameObject);
			Controls.enemies_count--;
		}
	}

	
	IEnumerator FlashEnemyHit()
	{	
		 Rend.material = WhiteHit;
		 yield return new WaitForSeconds(0.05f);
		 Rend.material = SpriteDefault;

	}

	private void SlowUpdate()
	{
		// With max_health 2, one point of damage leaves the bar at 0.5.
		ratio = health / max_health;
		
		HealthBarImage.fillAmount = ratio;
		
		if(health <= 0 || Controls.is_bombing)
		{
			Die ();
			is_object_destroyed = true;
		}
		
		// Leaving the screen removes the ship without scoring; a ship killed on this tick has
		// already been counted down.
		if (transform.position.x < -3 && !is_object_destroyed)
		{
			Destroy(gameObject);
			Controls.enemies_count--;
		}
		
		if (ExplosionSound.time > 1)
		{
			ExplosionSound.Stop();
		}
	}
	
	private void Update()
	{
		transform.Translate((Vector2.left * horizontal_speed) * Time.deltaTime);

		// A destroyed target compares false here, so homing stops if the player's collider is
		// removed.
		if (PlayerTransform)
		{
			// While ahead of the target in x, the ship gets the leftward translate plus a
			// world-space step of up to horizontal_speed * deltaTime toward it. Once past, only
			// the leftward move remains.
			if(transform.position.x > PlayerTransform.position.x)
			{
				transform.position = Vector3.MoveTowards (transform.position, PlayerTransform.position, horizontal_speed * Time.deltaTime);
			}
		}
	}
}
