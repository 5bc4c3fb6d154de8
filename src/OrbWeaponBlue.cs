/*
 * A pickup that moves diagonally left and up and reverses when it touches the triggers named for
 * the ceiling, ground or side walls. After 5 seconds it blinks ten times over about three seconds
 * and is destroyed. If RocketCollider touches it first, it plays the power-up sound, is destroyed,
 * and adds 250 to the static reserves that all blue orbs share.
 */
using UnityEngine;
using System.Collections;

public class OrbWeaponBlue : MonoBehaviour
{
    Rigidbody RB;
    Vector3 Velocity;
    int collect_bonus = 250;
    GameObject Player;
    GameObject PowerUpSoundObject;
    AudioSource PowerUpSound;
    /// <summary>
    /// Clamped to 1000 in each live orb's Update rather than at collection. For example, 900 plus
    /// 250 is 1150 until the next Update of any blue orb brings it back to 1000.
    /// </summary>
    public static float reserves = 1000f;
    float horizontal_speed = 3f;
    float vertical_speed = 3f;
    float life_time = 5f;


    void Start()
    {
        Velocity = transform.right;
        RB = GetComponent<Rigidbody>();
        Player = GameObject.Find("RocketCollider");
        PowerUpSoundObject = GameObject.Find("PowerUp");
        PowerUpSound = PowerUpSoundObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        transform.Translate(Vector3.left * horizontal_speed * Time.deltaTime);
        transform.Translate(Vector3.up * vertical_speed * Time.deltaTime);
        life_time -= Time.deltaTime;
        if (life_time < 0)
        {
            StartCoroutine(StartFlashing());
            // Pushes the timer far out so that the flashing coroutine starts only once.
            life_time = 100000;
        }
        if (reserves > 1000f)
        {
            reserves = 1000f;
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<Collider>().name == "RocketCollider")
        {
            PowerUpSound.Play();
            Destroy(gameObject);
            reserves = (reserves + collect_bonus);
        }
        if (col.GetComponent<Collider>().name == "Ceiling" || col.GetComponent<Collider>().name == "Ground")
        {
            vertical_speed = -vertical_speed;
        }
        if (col.GetComponent<Collider>().name == "RightWall" || col.GetComponent<Collider>().name == "LeftWall")
        {
            horizontal_speed = -horizontal_speed;
        }
    }

    private IEnumerator StartFlashing()
    {
        for (int i = 0; i < 10; i++)
        {
            GetComponent<SpriteRenderer>().enabled = false;
            yield return new WaitForSeconds(0.1f);
            GetComponent<SpriteRenderer>().enabled = true;
            yield return new WaitForSeconds(0.2f);
        }
        Destroy(gameObject);
    }
}
