/*
 * Moves a projectile along its local right axis at 20 units per second and destroys it once its
 * world x passes 18.
 */
using UnityEngine;

public class SuperBoostProjectile : MonoBehaviour
{
        private byte speed = 20;
    public static byte damage = 50;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.right * speed * Time.deltaTime);
    }

    private void FixedUpdate()
    {
        if (transform.position.x > 18)
        {
            Destroy(gameObject);
        }
    }
}
