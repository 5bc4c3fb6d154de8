/*
 * Runs the player ship and the wave loop of a run. Update reads cross-platform input and moves the
 * CharacterController; FixedUpdate turns the selected weapon on and off and fires it; SlowUpdate,
 * repeated every 0.1 s, refreshes the HUD, regenerates health, drains weapon reserves and ends a
 * wave. Between waves a chain of coroutines runs: when no enemies remain, ResetWave raises the
 * wave, FixedUpdate starts DisplayShop (or DisplayWave on wave 1), which leads through DisplayWave
 * and DisplaySurvive to WaveGenerator. Much of the state is public static and shared with other
 * classes, which is why Start resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections;
public class Controls : MonoBehaviour {
	
	/// <summary>
	/// True between waves; FixedUpdate starts the shop or wave display only while it is set, and
	/// DisplaySurvive clears it once spawning begins.
	/// </summary>
	public static bool is_pre_stage = true;
	public static bool is_big_enemy_active;
	public static bool is_bombing;
	public static bool is_power_boosting;
	public static bool is_playing;
	public static bool display_shop_check;
	public static float health = 100f;
	/// <summary>
	/// Enemies left in the current wave, set by WaveGenerator and compared against in SlowUpdate
	/// and MultipleBigEnemies; as a byte it holds 0 to 255.
	/// </summary>
	public static byte enemies_count;
	public static ushort number_of_small_enemies_killed;
	public static ushort number_of_small_enemies2_killed;
	public static ushort number_of_small_red_enemies_killed;
	public static ushort number_of_big_enemies_killed;
	public static ushort number_of_mini_enemies_killed;
	public static ushort total_number_of_enemies_killed;
	public static byte wave = 1;
	/// <summary>
	/// Raised by 2 on each boss wave in WaveGenerator and never lowered during a run.
	/// </summary>
	public static byte speed_control = 0;
	/// <summary>
	/// Super-boost charge from 0 to 100; SuperBoost needs 100 and empties it, and
	/// UpdateBoostingPower adds 1 per 0.029 s tick while is_power_boosting is set, so a full refill
	/// takes about 2.9 s.
	/// </summary>
	public static byte the_boost = 100;
	public static byte boost_reserves = 100;
	public static string weapon_colour = "blue";
	private byte number_of_bombs = 3;
	private byte random_y_pos;
	private bool shop_countdown_check;
	private bool warning_flash_check;
	private bool stop_warning_flash_check;
	private bool wave_check;
	private bool attack_check, attack_delete_check;
	private bool reset_wave_check = true;
	private bool shop_check;
	private bool pre_stage_check, pre_stage_delete_check;
	private bool is_playing_test;
	private bool create_big_enemy_check;
	private float speed = 9f;
	private float jump_speed = 10f;
	private float gravity = 5f;
	private float power_boost_increment = 0.1f;
	/// <summary>
	/// Countdown to the next blue or purple shot; both weapons share it, so switching carries over
	/// the remaining wait.
	/// </summary>
	private float down_time_normal;
	private float down_time_boost = 0.5f;
	private float big_enemy_time = 5f;
	/// <summary>
	/// Number of enemies spawned on every wave that is not 5, 10, 15, 20, 25 or 30.
	/// </summary>
	private byte enemies_base_count = 25;
	private bool first_stage_check = true;
	private float wave_counter_time = 4f;
	private float attack_counter_time = 6f;
	private ushort rockets_price = 50000;
	private int upgrade_price = 75000;
	private short bomb_price = 30000, refill_weapon_price = 15000;
	/// <summary>
	/// Seconds shown on the shop screen; ShopCountdown lowers it and DisplaySurvive puts it back to
	/// 10.
	/// </summary>
	private byte shop_countdown = 10;

	/// <summary>
	/// False while the shop is open, so FixedUpdate keeps the laser off and fires nothing and
	/// SlowUpdate stops draining reserves.
	/// </summary>
	private bool weapon_begin = true;
	//Power Up Objects
	public GameObject WeaponCrystal;
	public GameObject TheBoostDisplay, Laser, LaserFront2,
	LaserMid2, LaserMid3, Laser2,
	Laser3, Laser4, Laser5, 
	HealthWarning;

	public GameObject LaserColObject;
	public GameObject Shop;
	public GameObject BombQuad;

	public Text PurpleOrbText, RedOrbText, BlueOrbText, BombText,
	SuperBoostText, ShopCountdownText,WaveNumberUI, EnemiesCountUI;
	private Text WaveNumberText, AttackText;

	public EnemySpawn NewEnemySpawn;
	public PowerUpSpawn NewPowerUpSpawn;

	public Shooter JetRifle;
	public ProjectileRocket ProRock;
	public static LineRenderer LaserLine;

	private GameObject WaveNumber;
	private GameObject Attack;
	private GameObject SpaceShip;
	private GameObject BoostingObject;

	public AudioSource Trance;
	private AudioSource Boosting;

	private CharacterController controller;
	private CanvasRenderer ShopRender;

	private Vector2 moveDirection = Vector2.zero;
	private BoxCollider LaserCollider;
	private SpriteRenderer Rend;
	public Material WhiteHit, SpriteDefault;
	public Explosion2D NewExplosion2D;

	public GameOverUI NewGameOverUI;

	/// <summary>
	/// Every way into a run loads this scene, so the statics, which outlive the scene load, are put
	/// back to their start values here or the new run would inherit the old one.
	/// </summary>
	void Start () {
		ScoringSystem.the_score = 0;
		PowerUpRotation.number_of_powerups = 0;
		OrbWeaponBlue.reserves = 1000;
		OrbWeaponPurple.reserves = 1000;
		OrbWeaponRed.reserves = 1000;
		OrbMissile.number_of_missiles = 0;
		total_number_of_enemies_killed = 0;
		number_of_small_enemies_killed = 0;
		number_of_small_enemies2_killed = 0;
		number_of_small_red_enemies_killed = 0;
		number_of_big_enemies_killed = 0;
		number_of_mini_enemies_killed = 0;
		enemies_count = 0;
		speed_control = 0;
		wave = 1;
		health = 100;
		weapon_colour = "blue";
		the_boost = 100; 
		is_pre_stage = true;
		is_big_enemy_active = false;
		DeathScript.dead = false;
		controller = GetComponent<CharacterController> ();
		ShopRender = Shop.GetComponent<CanvasRenderer> ();
		is_playing = true;
		is_playing_test = true;
		BoostingObject = GameObject.Find ("Boosting");
		Boosting = BoostingObject.GetComponent <AudioSource> ();
		Boosting.time = 0.7f;
		SpaceShip = GameObject.Find("SpaceShip");
		Rend = SpaceShip.GetComponent <SpriteRenderer> ();
		LaserLine = Laser.GetComponent <LineRenderer> ();
		LaserCollider = LaserColObject.GetComponent <BoxCollider> ();
		WaveNumber = GameObject.Find ("Canvas/WaveReady/WaveNumber");
		Attack = GameObject.Find ("Canvas/WaveReady/Attack");
		WaveNumberText = WaveNumber.GetComponent <Text> ();
		AttackText = Attack.GetComponent <Text> ();
		Shop.SetActive (false);

		// Methods are invoked by name, so renaming any of these breaks the repeat without an
		// error; HUD and SlowUpdate run at 10 Hz, boost refill every 0.029 s, missiles every 3 s.
		InvokeRepeating ("DisplayBoost", 0.0f, 0.1f);
		InvokeRepeating ("UpdateBoostingPower", 0.0f, 0.029f);
		InvokeRepeating ("FireMissiles", 0.0f, 3f);
		InvokeRepeating ("SlowUpdate", 0.0f, 0.1f);
	}
	void FixedUpdate(){
		// The flags latch so each coroutine starts once per gap: wave 1 goes straight to the wave
		// display, later waves open the shop first, and shop_check holds until DisplaySurvive has
		// cleared is_pre_stage.
		if (is_pre_stage == true && pre_stage_check == false && enemies_count <= 0) {
			if (wave != 1 && shop_check == false) {
				StartCoroutine (DisplayShop ());
				shop_check = true;
			}
			if (wave == 1 && pre_stage_check == false) {
				StartCoroutine (DisplayWave ());
				pre_stage_check = true;
			}
		}
		if (is_playing == true && weapon_begin == false) {
			LaserLine.enabled = false;
			LaserCollider.enabled = false;
		}
		if (is_playing == true && weapon_begin == true) {
			// Red is a continuous beam: line and collider stay on while red reserves remain, and
			// the reserves are spent in SlowUpdate rather than here.
			if (weapon_colour == "red") {
				LaserCollider.enabled = true;
				LaserLine.enabled = true;
				if (OrbWeaponRed.reserves <= 0) {
					LaserLine.enabled = false;
					LaserCollider.enabled = false;
				}
			}
			if (weapon_colour == "blue" && OrbWeaponBlue.reserves > 0) {
				LaserLine.enabled = false;
				LaserCollider.enabled = false;
				// When the timer goes below zero the shot fires and the timer restarts, so blue
				// fires every 0.3 s and purple every 0.5 s.
				down_time_normal -= Time.deltaTime;
				if (down_time_normal < 0) {
					JetRifle.Fire ();
					down_time_normal = 0.3f;
					down_time_boost = 0.5f;
				}
			}
			if (weapon_colour == "purple" && OrbWeaponPurple.reserves > 0) {
				LaserLine.enabled = false;
				LaserCollider.enabled = false;
				down_time_normal -= Time.deltaTime;
				if (down_time_normal < 0) {
					JetRifle.FireOrb ();
					down_time_normal = 0.5f;
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if (is_playing == true) {
			if (health > 100) {
				health = 100f;
			}
			if (health <= 0f) {
				health = 0f;
			}
			if (boost_reserves > 100) {
				boost_reserves = 100;
			}
			// Each axis also gets 1 * deltaTime, so the ship is pushed right and up even without
			// input; at 60 fps that is about 0.017, or roughly 0.15 units per second after the
			// speed of 9.
			moveDirection = new Vector2(CrossPlatformInputManager.GetAxis ("Horizontal") + 1 * Time.deltaTime, 
				CrossPlatformInputManager.GetAxis ("Vertical") + 1 * Time.deltaTime);
			// Turns the input into world space relative to the ship's own rotation before scaling
			// by speed.
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			if (PowerBoostBar.boost_value > 0 && PowerBoostBar.boost_value < 5.0f) {
				// Starts the boosting sound on every frame the boost bar sits between 0 and 5.
				StartCoroutine (BoostingSound ());
			}
			if (CrossPlatformInputManager.GetButtonDown("Bomb")) {
				Wrapper ();
			}
			// Move takes a displacement, so the velocity is scaled by the frame time here.
			controller.Move(moveDirection * Time.deltaTime);

		}
	}
	void SlowUpdate(){
		if (is_playing == true) {
			
			// All per-tick rates below are per 0.1 s because this runs at 10 Hz.
			WaveNumberUI.text = "Wave " + wave;
			EnemiesCountUI.text = "Enemies " + enemies_count;
			if (display_shop_check == true && shop_countdown_check == false) {
				StartCoroutine (ShopCountdown ());
				shop_countdown_check = true;
			}
			ShopCountdownText.text = "Next Wave Starts In... " + shop_countdown;
			if (health > 0) {
				// Adds 1 health per second; Update clamps it to 100, and a ship at 0 does not
				// recover.
				health += (0.1f);
			}
			// The two flags alternate so the flash starts once when health falls to 25 and stops
			// once when it rises back above 25; stopping by string name only matches a coroutine
			// also started by string.
			if (health <= 25.0f && warning_flash_check == false) {
				StartCoroutine ("WarningFlash");
				warning_flash_check = true;
				stop_warning_flash_check = false;
			} 
			if (health > 25.0f && stop_warning_flash_check == false) {
				StopCoroutine ("WarningFlash");
				HealthWarning.SetActive (false);
				stop_warning_flash_check = true;
				warning_flash_check = false;
			}
			// reset_wave_check is cleared only after WaveGenerator has spawned everything, and
			// first_stage_check only after the first wave starts, so an empty count before or
			// during spawning does not end a wave.
			if (enemies_count <= 0  && first_stage_check == false && reset_wave_check == false) {
				ResetWave ();
				reset_wave_check = true;
			}
			BombText.text = "" + number_of_bombs;
			PurpleOrbText.text = "" + OrbWeaponPurple.reserves;
			RedOrbText.text = "" + OrbWeaponRed.reserves;
			BlueOrbText.text = "" + OrbWeaponBlue.reserves;
			// is_playing_test lets DestroyPlayer run once per death.
			if (health <= 0.0f && is_playing_test == true) {
				DestroyPlayer ();
				is_playing_test = false;
			}
			if (the_boost >= 100) {
				the_boost = 100;
				SuperBoostText.color = new Color32 (0, 255, 0, 255);
				SuperBoostText.text = "READY";
			} else {
				SuperBoostText.color = new Color32 (255, 0, 0, 255);
				SuperBoostText.text = "OFFLINE";
			}
			// Reserves are capped at 1000, the same value the refill methods set.
			if (OrbWeaponRed.reserves > 1000) {
				OrbWeaponRed.reserves = 1000;
			}
			if (OrbWeaponBlue.reserves > 1000) {
				OrbWeaponBlue.reserves = 1000;
			}
			if (OrbWeaponPurple.reserves > 1000) {
				OrbWeaponPurple.reserves = 1000;
			}
			//PURPLE COLOURS
			if (OrbWeaponPurple.reserves >= 0 && OrbWeaponPurple.reserves <= 250.0f) {
				PurpleOrbText.color = new Color32(255,102,102,255);
			}
			if (OrbWeaponPurple.reserves > 250.0f && OrbWeaponPurple.reserves < 500.0f) {
				PurpleOrbText.color = new Color32(255,165,0,255);
			}
			if (OrbWeaponPurple.reserves >= 500.0f && OrbWeaponPurple.reserves <= 1000.0f) {
				PurpleOrbText.color = new Color32(0,255,0,255);
			}

			//RED COLOURS
			if (OrbWeaponRed.reserves >= 0 && OrbWeaponRed.reserves <= 250.0f) {
				RedOrbText.color = new Color32(255,102,102,255);
			}
			if (OrbWeaponRed.reserves > 250.0f && OrbWeaponRed.reserves < 500.0f) {
				RedOrbText.color = new Color32(255,165,0,255);
			}
			if (OrbWeaponRed.reserves >= 500.0f && OrbWeaponRed.reserves <= 1000.0f) {
				RedOrbText.color = new Color32(0,255,0,255);
			}

			//BLUE COLOURs
			if (OrbWeaponBlue.reserves >= 0 && OrbWeaponBlue.reserves <= 250.0f) {
				BlueOrbText.color = new Color32(255,102,102,255);
			}
			if (OrbWeaponBlue.reserves > 250.0f && OrbWeaponBlue.reserves < 500.0f) {
				BlueOrbText.color = new Color32(255,165,0,255);
			}
			if (OrbWeaponBlue.reserves >= 500.0f && OrbWeaponBlue.reserves <= 1000.0f) {
				BlueOrbText.color = new Color32(0,255,0,255);
			}

			// The active weapon loses 1 reserve per tick, 10 per second, whether or not it hits
			// anything, so a full 1000 lasts 100 seconds of combat.
			if (weapon_begin == true) {
				if (weapon_colour == "purple" && OrbWeaponPurple.reserves > 0) {
					PurpleOrbText.text = "" + (OrbWeaponPurple.reserves -= 1);
				}
				if (weapon_colour == "red" && OrbWeaponRed.reserves > 0) {
					RedOrbText.text = "" + (OrbWeaponRed.reserves -= 1);
				}
				if (weapon_colour == "blue" && OrbWeaponBlue.reserves > 0) {
					BlueOrbText.text = "" + (OrbWeaponBlue.reserves -= 1);
				}
			}
		}
	}
	//Weapon Colour Selection (PAUSE MENU)
	public void WeaponRedLaserSelect() {
		// weapon_colour is compared as an exact string in FixedUpdate and SlowUpdate, so only
		// "red", "blue" and "purple" select a weapon.
		weapon_colour = "red";
	}
	public void WeaponBlueLaserSelect() {
		weapon_colour = "blue";
	}
	public void WeaponPurpleLaserSelect() {
		weapon_colour = "purple";
	}

	/// <summary>
	/// Used by the bomb button and the "Bomb" input in Update; each checks and spends a bomb.
	/// </summary>
	public void Wrapper() {
		if (number_of_bombs > 0) {
			StartCoroutine (BombAnimation ());
			number_of_bombs -= 1;
		}
	}

	public void SuperBoost() {
		// Fires only at full charge and empties the charge, so UpdateBoostingPower must refill it
		// to 100 before the next use.
		if (is_playing == true && the_boost >= 100) {
			JetRifle.FireSuperBoost ();
			the_boost = 0;
		}
	}
	/// <summary>
	/// Restarts the run; Start puts the statics back when the level has loaded.
	/// </summary>
	public void LoadLevel1(){
		Application.LoadLevel (1);
		number_of_bombs = 3;
		gameObject.SetActive (true);
		NewGameOverUI.gameObject.SetActive (false);
		is_playing_test = false;
	}
	public void PurchaseBomb() {
		// Bombs are capped at 5, and the score is charged only when the purchase goes through.
		if (ScoringSystem.the_score >= bomb_price && number_of_bombs < 5) {
			number_of_bombs += 1;
			ScoringSystem.the_score -= bomb_price;
		}
	}
	public void RefillPurple() {
		// A full weapon cannot be refilled, so the player is never charged for nothing.
		if (ScoringSystem.the_score >= refill_weapon_price && OrbWeaponPurple.reserves < 1000) {
			OrbWeaponPurple.reserves = 1000;
			ScoringSystem.the_score -= refill_weapon_price;
		}
	}
	public void RefillRed() {
		if (ScoringSystem.the_score >= refill_weapon_price && OrbWeaponRed.reserves < 1000) {
			OrbWeaponRed.reserves = 1000;
			ScoringSystem.the_score -= refill_weapon_price;
		}
	}
	public void RefillBlue() {
		if (ScoringSystem.the_score >= refill_weapon_price && OrbWeaponBlue.reserves < 1000) {
			OrbWeaponBlue.reserves = 1000;
			ScoringSystem.the_score -= refill_weapon_price;
		}
	}
	public void Upgrade() {
		// Upgrades stop at 5 and rockets at 2; FireMissiles fires every 3 s once at least one
		// rocket is bought.
		if (ScoringSystem.the_score >= upgrade_price && PowerUpRotation.number_of_powerups < 5) {
			PowerUpRotation.number_of_powerups += 1;
			ScoringSystem.the_score -= upgrade_price;
		}
	}
	public void Rockets() {
		if (ScoringSystem.the_score >= rockets_price && OrbMissile.number_of_missiles < 2) {
			OrbMissile.number_of_missiles += 1;
			ScoringSystem.the_score -= rockets_price;
		}
	}
	void DestroyPlayer() {
		Instantiate (NewExplosion2D, transform.position, transform.rotation);
		DeathScript.dead = true;

		// Stats are saved only when this run reached a higher wave than the stored best; GetInt
		// returns 0 for a missing key, so the first death always saves.
		if (PlayerPrefs.GetInt ("Waves") < wave) {
			PlayerPrefs.SetInt ("Highscore", ScoringSystem.the_score);
			PlayerPrefs.SetInt ("FightersKilled", number_of_small_enemies_killed);
			PlayerPrefs.SetInt ("MinisKilled", number_of_mini_enemies_killed);
			PlayerPrefs.SetInt ("KamikazisKilled", number_of_small_red_enemies_killed);
			PlayerPrefs.SetInt ("CruisersKilled", number_of_small_enemies2_killed);
			PlayerPrefs.SetInt ("DestroyersKilled", number_of_big_enemies_killed);
			PlayerPrefs.SetInt ("Destroyed", total_number_of_enemies_killed);
			PlayerPrefs.SetInt ("Waves", wave);
		}
		gameObject.SetActive (false);
		// Clearing is_playing stops the movement, firing and HUD logic in Update, FixedUpdate and
		// SlowUpdate.
		is_playing = false;
		NewGameOverUI.gameObject.SetActive (true);
		Trance.Stop ();
	}
	void DisplayBoost() {
		TheBoostDisplay.GetComponent<Text> ().text = "BOOST: " + the_boost;
	}
	void UpdateBoostingPower() {
		// Charge grows only while is_power_boosting is set, and reaching 100 calls
		// FireBoostComplete on each tick that stays at 100.
		if (is_power_boosting == true) {
			the_boost += 1;
			if (the_boost >= 100) {
				the_boost = 100;
				JetRifle.FireBoostComplete ();
			}
		} else {
			return;
		}
	}
	void FireMissiles() {
		if (is_playing == true) {
			if (OrbMissile.number_of_missiles > 0) {
				JetRifle.FireMissiles ();
			} else {
				return;
			}
		}
	}
	void Wave(byte wave_number) {
		// Spawning runs as a coroutine because normal waves spawn one enemy per second.
		StartCoroutine (WaveGenerator (wave_number));
	}
	/// <summary>
	/// Moves to the next wave and clears the pre-stage flags so FixedUpdate opens the shop; the
	/// timer and check fields reset here are never read.
	/// </summary>
	void ResetWave() {
		wave += 1;
		is_pre_stage = true;
		pre_stage_check = false;
		wave_counter_time = 4.0f;
		attack_counter_time = 6.0f;
		attack_delete_check = false;
		wave_check = false;

	}
	void CreateEnemy(byte wave_number)
	{
		
		NewEnemySpawn.CreateEnemy (wave_number);
	}
	void CreateBigEnemy()
	{
		NewEnemySpawn.CreateBigEnemy ();
	}
	void PreStage(byte wave_number) {
		WaveNumber.SetActive (true);
		WaveNumberText.text = "Wave " + wave;
	}
	void PreStageAttack() {
		Attack.SetActive (true);
	}
	void PreStageAttackDelete() {
		Attack.SetActive (false);
	}
	void PreStageDelete() {
		WaveNumber.SetActive (false);
	}
	void WeaponCrystalDeploy(){
		// The weapon crystal appears at the same fixed world position at the start of every wave.
		Instantiate (WeaponCrystal, new Vector3 (4.0f, -1.0f, 10.61f), Quaternion.identity);	
	}
	public IEnumerator BombAnimation() {
		// Twenty cycles of 0.025 s on and 0.075 s off make the bomb last 2 s, with is_bombing true
		// throughout.
		is_bombing = true;
		for (byte i = 0; i < 20; i++) {
			BombQuad.SetActive (true);
			yield return new WaitForSeconds (0.025f);
			BombQuad.SetActive (false);
			yield return new WaitForSeconds (0.075f);
		}
		is_bombing = false;
	}
	IEnumerator DisplayShop() {
		// The shop stays open 10 s, matching the ten one-second steps of ShopCountdown, which
		// SlowUpdate starts once display_shop_check is set.
		display_shop_check = true;
		weapon_begin = false;
		Shop.SetActive (true);
		yield return new WaitForSeconds (10.0f);
		Shop.SetActive (false);
		StartCoroutine (DisplayWave ());
	}
	IEnumerator DisplayWave () {
		// Clearing the shop flags here lets the next shop start its own countdown; the wave label
		// then shows for 3 s.
		display_shop_check = false;
		shop_countdown_check = false;
		PreStage (wave);
		yield return new WaitForSeconds (3.0f);
		StartCoroutine (DisplaySurvive ());
	}
	IEnumerator DisplaySurvive () {
		// After 2 s of the attack label, weapons are enabled and spawning starts, so the gap is 15
		// s on later waves and 5 s on wave 1.
		PreStageDelete ();
		PreStageAttack ();
		yield return new WaitForSeconds (2.0f);
		weapon_begin = true;
		PreStageAttackDelete ();
		Wave (wave);
		WeaponCrystalDeploy ();
		first_stage_check = false;
		pre_stage_delete_check = false;
		attack_delete_check = true;
		wave_check = true;
		// Clearing is_pre_stage and shop_check arms FixedUpdate to open the shop after the next
		// wave is cleared.
		is_pre_stage = false;
		shop_check = false;
		shop_countdown = 10;
	}
	IEnumerator ShopCountdown() {
		// Lowers the displayed countdown from 10 to 0, one step per second.
		for (byte i = 0; i < 10; i++) {
			yield return new WaitForSeconds (1.0f);
			shop_countdown -= 1;
		}
	}
	IEnumerator WarningFlash() {
		// Each cycle is 1.25 s, so the flash runs about 62.5 s unless SlowUpdate stops it first.
		for (byte i = 0; i < 50; i++) {
			HealthWarning.SetActive (true);
			yield return new WaitForSeconds (1.0f);
			HealthWarning.SetActive (false);
			yield return new WaitForSeconds (0.25f);
		}
	}
	IEnumerator BoostingSound() {
		Boosting.Play ();
		yield return new WaitForSeconds (0f);
	}
	IEnumerator WaveGenerator(byte wave_number){
		// Waves 5 to 30 in steps of 5 are boss waves with 1 to 3 big enemies; every other wave
		// spawns 25 enemies one per second, so spawning takes about 25 s.
		if (wave_number == 5) {
			enemies_count = 1;
			speed_control += 2;
			CreateBigEnemy ();
		} else if (wave_number == 10) {
			enemies_count = 2;
			speed_control += 2;

			StartCoroutine (MultipleBigEnemies ());
		} else if (wave_number == 15) {
			enemies_count = 3;
			speed_control += 2;

			StartCoroutine (MultipleBigEnemies ());
		} else if (wave_number == 20) {
			enemies_count = 3;
			speed_control += 2;

			StartCoroutine (MultipleBigEnemies ());
		} else if (wave_number == 25) {
			enemies_count = 3;
			speed_control += 2;

			StartCoroutine (MultipleBigEnemies ());
		} else if (wave_number == 30) {
			enemies_count = 3;
			speed_control += 2;

			StartCoroutine (MultipleBigEnemies ());
		} else {
			enemies_count = enemies_base_count;
			// The loop uses a copy so the number of spawns stays fixed while kills lower
			// enemies_count during spawning.
			byte ec = enemies_count;
			for (byte i = 0; i < ec; i++) {
				CreateEnemy (wave_number);
				yield return new WaitForSeconds (1f);
			}
		}
		// Set only after the last spawn, which arms the end-of-wave check in SlowUpdate.
		reset_wave_check = false;
	}
	IEnumerator MultipleBigEnemies() {
		// Big enemies come one at a time: after each spawn it waits until enemies_count drops to
		// the number still to spawn; with 3, it spawns, waits for 2, spawns, waits for 1, spawns
		// the last.
		byte ec = enemies_count;
		CreateBigEnemy ();
		ec -= 1;
		if (ec == 0) {
			yield break;
		}
		yield return new WaitUntil(() => enemies_count == ec);
		CreateBigEnemy ();
		ec -= 1;
		if (ec == 0) {
			yield break;
		}
		yield return new WaitUntil(() => enemies_count == ec);
		CreateBigEnemy ();

	}
	IEnumerator FlashPlayerHit(){
		// Shows the hit material for 0.1 s, then restores the normal sprite material.
		Rend.material = WhiteHit;
		yield return new WaitForSeconds (.1f);
		Rend.material = SpriteDefault;
	}
	void OnTriggerEnter(Collider col) {

		// Only enemies tagged Enemy1 and enemy projectiles vibrate the device and flash the ship.
		if (col.GetComponent<Collider> ().tag == "Enemy1" || col.GetComponent<Collider>().tag == "EnemyProjectile") {

			Handheld.Vibrate ();
			StartCoroutine(FlashPlayerHit ());

		} 
	} 
}
