/*
 * A pickup drifts left at 1 unit per second until the rocket touches it, then flies to the rocket
 * at 15 units per second. Contact adds 5 to Controls.the_boost. Arriving adds 1 to
 * Controls.boost_reserves and destroys the pickup, which is also destroyed once it passes x = -3.
 */
using UnityEngine;

public class PowerCollect : MonoBehaviour
{
    private GameObject Player;
    private Vector3 Centre;
    private byte speed = 15;
    private bool entered_trigger;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("RocketCollider");

        Centre = transform.position;

        InvokeRepeating("SlowUpdate",0f,0.1f);
    }

    void Update ()
    {
        if (!entered_trigger)
        {
            transform.Translate(Vector3.left * Time.deltaTime);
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

            Controls.the_boost += 5;
        }
    }

    void SlowUpdate()
    {
        // MoveTowards lands exactly on the target once it is within one step, so this equality
        // check, run every 0.1 s, can succeed.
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
}
