/*
 * Drives a boss enemy that eases toward the player's collider each frame and is pinned at x = 12.
 * A 0.1-second SlowUpdate refreshes the health bar, reverses the vertical speed sign at the y
 * limits and triggers death. A one-second Fire timer calls the static BigEnemyShoot.EnemyFire.
 * Trigger hits subtract health according to the colliding object's name and flash a white
 * material. Die adds score and kill counts to static Controls and ScoringSystem fields, spawns
 * explosion and points effects, and destroys the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class BigEnemy : MonoBehaviour {
	
	public GameObject Mesh;
	public GameObject HealthBarObject;
    public Material[] Materials;
    public Material WhiteHit;
    public Material SpriteDefault;

	
	public Explosion2D Explosion2;
    public BigExplosion2D BigExplosion;
    public PointsScript NewPointsText;

    public static ushort enemy_points = 10000;
    public static bool is_bigenemy_mini_bullet;
	
	Image HealthBarImage;
	BigEnemyShoot BigEnemyShootObject;
	AudioSource ExplosionSound;
    GameObject ExplosionSoundObject;
    SpriteRenderer Rend;
    Collider Collider;
    Transform PlayerTransform;
    
	bool is_attacking, is_object_destroyed;
    
	float horizontal_speed, vertical_speed, rotation_speed, health, ratio;
    float max_health = 200;

    void Start() {
        is_bigenemy_mini_bullet = true;
        PlayerTransform = GameObject.Find("RocketCollider").GetComponent<Transform>();
		HealthBarImage = HealthBarObject.GetComponent<Image>();
		Rend = Mesh.GetComponent<SpriteRenderer>();
		Collider = GetComponent<Collider>();
        ExplosionSoundObject = GameObject.Find("EnemyExplosion");
        ExplosionSound = ExplosionSoundObject.GetComponent<AudioSource>();

        rotation_speed = 1.5f;
		
        horizontal_speed = 0.3f;
        vertical_speed = 3.0f;

        health = 300.0f;

        Controls.is_big_enemy_active = true;
        InvokeRepeating("SlowUpdate", 0, 0.1f);
        InvokeRepeating("Fire", 0, 1);
    }
	 
    void Update() {
        // Lerp closes Time.deltaTime * horizontal_speed of the remaining gap each frame, e.g. 1/60
        // * 0.3 = 0.5% per frame at 60 fps, so the approach slows as it nears the target.
        transform.position = Vector3.Lerp(transform.position, PlayerTransform.position, Time.deltaTime * horizontal_speed);
        // Once x reaches 12 it is held there, so the faster 1.3 speed set here then mostly moves y
        // toward the player.
        if(transform.position.x <= 12)
        {
            Vector3 tmp = transform.position;
            tmp.x = 12;
            transform.position = tmp;
            is_attacking = true;
            horizontal_speed = 1.3f;
        }
    }

    void SlowUpdate()
    {
        // Health starts at 300 against a max of 200, so ratio starts at 1.5; Unity clamps
        // fillAmount to 0..1, so the bar shows full until health falls below 200, and 100 health
        // shows half.
        ratio = health / max_health;
        HealthBarImage.fillAmount = ratio;
        if (transform.position.y >= 1.0f)
        {
            vertical_speed = -vertical_speed;
        }
        if (transform.position.y <= -3.0f)
        {
            vertical_speed = -vertical_speed;
        }
       
        // Death is only checked here, so it takes effect up to 0.1 s after the killing hit; an
        // active bomb kills regardless of health.
        if (health <= 0 || Controls.is_bombing)
        {

            Die();
            is_object_destroyed = true;
        }
        // Stops the shared explosion sound once it has played past one second.
        if (ExplosionSound.time > 1)
        {
            ExplosionSound.Stop();
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Every trigger entry flashes, even for names not matched below; ramming the player costs
        // both sides 20 health.
        StartCoroutine(FlashEnemyHit());
        if (col.GetComponent<Collider>().name == "LaserBullet(Clone)")
        {
            health -= Projectile.damage;
        }
        else if (col.GetComponent<Collider>().name == "Rocket(Clone)")
        {
            health -= 5;
        }
        else if (col.GetComponent<Collider>().name == "RocketCollider")
        {
            health -= 20;
            Controls.health -= 20;
        }
        else if (col.GetComponent<Collider>().name == "PowerBoost1(Clone)")
        {
            health -= PowerBoostBullet1.damage;
        }
        else if (col.GetComponent<Collider>().name == "SuperBoostWeapon(Clone)")
        {
            health -= SuperBoostProjectile.damage;
        }
    }

    void OnTriggerStay(Collider col)
    {
        StartCoroutine(FlashEnemyHit());
        // Stay runs every physics step while the colliders overlap, so laser damage grows with
        // contact time.
        if (col.GetComponent<Collider>().name == "LaserCollider")
        {
            health -= Laser.damage;
        }
        
    }
    void Die()
    {
        ScoringSystem.the_score += enemy_points;
        Controls.total_number_of_enemies_killed++;
        Controls.number_of_big_enemies_killed++;
        is_attacking = false;
        Controls.is_big_enemy_active = false;

        Vector3 explosion_position = new Vector3(transform.position.x - 1.3f, transform.position.y + 0.3f, transform.position.z);
        transform.position = explosion_position;
        Instantiate(BigExplosion, explosion_position, transform.rotation);

        PointsScript.points = enemy_points;
        Instantiate(NewPointsText, NewPointsText.transform.position + transform.position, transform.rotation);
        
        ExplosionSound.Play();
        Controls.is_big_enemy_active = false;
        // Destroy takes effect at the end of the frame, so the lines after it still run.
        Destroy(gameObject);
        Controls.enemies_count--;
        is_bigenemy_mini_bullet = false;
    }

    void Fire()
    {
        BigEnemyShoot.EnemyFire();
    }

    IEnumerator FlashEnemyHit()
    {
        Rend.material = WhiteHit;
        yield return new WaitForSeconds(0.04f);
        Rend.material = SpriteDefault;
    }
}
