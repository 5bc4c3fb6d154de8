/*
 * A homing rocket flies forward at 10 units per second and, 0.5 seconds after each enable, steers
 * toward the nearest Enemy1 every frame. It is deactivated after 10 seconds, on leaving the box
 * from x -4.5 to 16.5 and y -7 to 4.5, or on hitting an enemy.
 */
using UnityEngine;
using System.Linq;

[RequireComponent (typeof (Rigidbody))]

public class ProjectileRocket : MonoBehaviour
{
    private GameObject ClosestGameObject;
    private byte turn_speed;
    private byte speed;
    private byte damage;
    private float missile_time;

    void Start ()
    {
        turn_speed = 3;
    
        speed = 10;
    
        damage = 10;
    }

    void OnEnable ()
    {
        Invoke("Destroy", 10f);

        missile_time = 0.5f;
    }

    void Destroy()
    {
        gameObject.SetActive(false);
    }

    void OnDisable ()
    {
        CancelInvoke();
    }

    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);

        missile_time -= Time.deltaTime;

        if (missile_time <0)
        {
            // Distance is measured in x and y only, since the positions convert to Vector2.
            // FirstOrDefault gives null when no enemies exist, and steering is then skipped.
            ClosestGameObject = GameObject.FindGameObjectsWithTag("Enemy1").OrderBy(go => Vector2.Distance(go.transform.position, transform.position)).FirstOrDefault();
            
            if(ClosestGameObject)
            {
                Vector2 RelativePosition = ClosestGameObject.GetComponent<Transform>().position - transform.position;

                // Lerp moves the heading turn_speed × deltaTime of the way toward the target: at
                // 60 frames per second that is 3 × 0.0167, about 0.05, each frame.
                Vector2 RocketDirection = Vector2.Lerp(transform.forward, RelativePosition, turn_speed * Time.deltaTime);

                transform.rotation = Quaternion.LookRotation(RocketDirection);
            }
        }

        if(transform.position.y >4.5f || transform.position.y < -7f || transform.position.x >16.5f || transform.position.x < -4.5f)
        {
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Enemy1")
        {
            gameObject.SetActive(false);
        }
    }
}
