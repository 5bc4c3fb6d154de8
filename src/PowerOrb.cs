/*
 * A boost orb drifts left at 3 units per second and homes on the rocket at 15 units per second
 * after contact. It adds 5 boost on contact and 1 reserve on arrival, and is destroyed once it
 * passes x = -3. The first SlowUpdate call also starts its sprite blinking.
 */
using UnityEngine;
using System.Collections;

public class PowerOrb : MonoBehaviour
{
    public GameObject Mesh;
    private GameObject Player;
    private Vector3 Centre;
    private SpriteRenderer MeshRend;
    private byte speed = 15;
    private bool entered_trigger;
    private byte idle_speed = 3;
    private bool flash_orb_trigger;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("RocketCollider");

        MeshRend = Mesh.GetComponent<SpriteRenderer>();

        Centre = transform.position;

        InvokeRepeating("SlowUpdate",0f,0.1f);
    }

    void Update ()
    {
        if (!entered_trigger)
        {
            transform.Translate(Vector3.left * idle_speed * Time.deltaTime);
        }

        if (entered_trigger)
        {
            transform.position = Vector3.MoveTowards(transform.position, Player.transform.position, speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider col)
    {   
        if(col.GetComponent<Collider>().name == "RocketCollider")
        {
            entered_trigger = true;

            // Each entry by the rocket collider adds 5 again, including a re-entry while the orb
            // is homing.
            Controls.the_boost += 5;
        }
    }

    void SlowUpdate()
    {
        if (!flash_orb_trigger)
        {
            StartCoroutine(FlashOrb());

            flash_orb_trigger = true;
        }

        // MoveTowards snaps onto the target when within one step, so equality is reached and
        // checked here every 0.1 s.
        if (transform.position == Player.transform.position)
        {
            Destroy(gameObject);

            Controls.boost_reserves += 1;
        }

        if (transform.position.x < -3f)
        {
            Destroy(gameObject);
        }
    }

    IEnumerator FlashOrb()
    {
        // Each pass hides the sprite for 0.05 s and shows it for 0.1 s, so 100 passes last about
        // 15 seconds.
        for(byte i = 0; i<100;i++)
        {
            MeshRend.color = new Color32 (255,255,255,0);

            yield return new WaitForSeconds(0.05f);

            MeshRend.color = new Color32 (255,255,255,255);

            yield return new WaitForSeconds(0.1f);   
        }
    }
}
