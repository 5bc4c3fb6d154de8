/*
 * A pickup that drifts left at 2 units per second. Touching the collider named RocketCollider
 * removes it and adds one to the static missile count. A check every 0.1 seconds removes it once
 * its x drops below 0.
 */
using UnityEngine;

public class OrbMissile : MonoBehaviour
{
    GameObject Player;
    Vector3 Centre;
    float horizontal_speed;
    public static int number_of_missiles;

    void Start()
    {
        horizontal_speed = 2f;
        Player = GameObject.FindGameObjectWithTag("RocketCollider");
        Centre = transform.position;
        InvokeRepeating("SlowUpdate", 0f, 0.1f);
    }

    void Update()
    {
        transform.Translate(Vector3.left * horizontal_speed * Time.deltaTime);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<Collider>().name == "RocketCollider")
        {
            Destroy(gameObject);
            // Destroy takes effect only after the current frame's update, so this increment still
            // runs.
            number_of_missiles++;
        }
    }

    void SlowUpdate()
    {
        if (transform.position.x < 0)
        {
            Destroy(gameObject);
        }
    }
}
