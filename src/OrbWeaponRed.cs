/*
 * A floating weapon crystal bounces around the play area, cycles its colour every 4 seconds, and
 * refills the matching weapon's reserves when the rocket touches it. Update moves it diagonally in
 * local space and, on its first frame, starts the colour cycle coroutine. OnTriggerEnter either
 * collects the crystal or flips one speed component when it meets a named wall. The current colour
 * is kept in the static crystal_colour, which every instance writes, so a pickup credits whichever
 * colour any crystal set last.
 */
using UnityEngine;
using System.Collections;

public class OrbWeaponRed : MonoBehaviour
{
    private Sprite SpriteName;
    private Rigidbody RB;
    private GameObject Player;
    public Sprite RedWeaponCrystal;
    public Sprite BlueWeaponCrystal;
    public Sprite PurpleWeaponCrystal;
    private int collect_bonus = 250;
    private GameObject PowerUpSoundObject;
    private AudioSource PowerUpSound;
    /// <summary>
    /// Shared by all instances and read by other code; it starts at 1000 and grows by collect_bonus
    /// (250) for each red pickup.
    /// </summary>
    public static float reserves = 1000;
    public static string crystal_colour = "";
    private float horizontal_speed = 3;
    private float vertical_speed = 3;
    private Vector3 Velocity;
    private float life_time = 5;
    private bool color_change_check;

    void Start ()
    {   
        Velocity = gameObject.transform.right;
        RB = GetComponent<Rigidbody>();
        Player = GameObject.Find ("RocketCollider");
        PowerUpSoundObject = GameObject.Find("PowerUp");
        PowerUpSound = PowerUpSoundObject.GetComponent<AudioSource>();
        SpriteName = GetComponent<SpriteRenderer>().sprite;

        InvokeRepeating("SlowUpdate",0f,1f);
    }

    void Update ()
    {
        // Translate works in local space, so the object's rotation changes the direction; with
        // both speeds at 3 the crystal moves diagonally at about 4.24 units per second.
        gameObject.transform.Translate (Vector3.right * horizontal_speed * Time.deltaTime);
        gameObject.transform.Translate (Vector3.up * vertical_speed * Time.deltaTime);     

        // The flag makes the colour cycle start only once per object rather than every frame.
        if(!color_change_check)
        {
            StartCoroutine(CrystalColourChange());

            color_change_check = true;
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if(col.GetComponent<Collider>().name == "RocketCollider")
        {
            PowerUpSound.Play();

            // Destroy is deferred to the end of the frame, so the reserve update below still runs.
            Destroy (gameObject);

            if(crystal_colour == "red")
            {
                reserves += collect_bonus;
            }
            else if(crystal_colour == "blue")
            {
                OrbWeaponBlue.reserves += collect_bonus;
            }
            else
            {
                OrbWeaponPurple.reserves += collect_bonus;
            }
        }
        if(col.GetComponent<Collider>().name == "Ceiling" || col.GetComponent<Collider>().name == "Ground")
        {
            // Negating the speed bounces the crystal off the top or bottom: 3 becomes -3, and the
            // next hit turns it back to 3.
            vertical_speed = -vertical_speed;
        }
        if(col.GetComponent<Collider>().name == "RightWall" || col.GetComponent<Collider>().name == "LeftWall")
        {
            horizontal_speed = -horizontal_speed;
        }
    }

    IEnumerator StartFlashing()
    {
        for (int i = 0; i < 10; i++)
        {
            GetComponent<SpriteRenderer>().enabled = false;

            yield return new WaitForSeconds(0.1f);

            GetComponent<SpriteRenderer>().enabled = true;
            
            yield return new WaitForSeconds(0.2f);
        }

        Destroy (gameObject);
    }

    IEnumerator CrystalColourChange()
    {
            // 100 passes of 12 seconds each keep the cycle going for about 20 minutes, showing
            // red, blue and purple for 4 seconds apiece.
            for (int i = 0; i < 100; i++)
            {
                // The sprite and the shared colour name change together, so the reserve credited
                // on pickup matches the colour shown while only one crystal is cycling.
                GetComponent<SpriteRenderer>().sprite = RedWeaponCrystal;

                crystal_colour = "red";
            
                yield return new WaitForSeconds(4f);

                GetComponent<SpriteRenderer>().sprite = BlueWeaponCrystal;

                crystal_colour = "blue";

                yield return new WaitForSeconds(4f);

                GetComponent<SpriteRenderer>().sprite = PurpleWeaponCrystal;

                crystal_colour = "purple";
            
                yield return new WaitForSeconds(4f);
            }
    }

    void SlowUpdate()
    {

    }
}
