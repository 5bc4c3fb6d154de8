/*
 * A shot moves along its local forward axis at 20 units per second and is deactivated, not
 * destroyed, after one second or on hitting an Enemy1-tagged collider.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]

public class Projectile : MonoBehaviour
{
    private byte speed = 20;
    public static byte damage = 2;
    
    void OnEnable ()
    {
        Invoke("Destroy", 1f);
    }

    void Destroy()
    {
        gameObject.SetActive(false);
    }

    void OnDisable ()
    {
        // Cancelling clears the pending timer, so re-enabling the shot starts a fresh one-second
        // lifetime.
        CancelInvoke();
    }
    
    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Enemy1")
        {
            Destroy();
        }
    }
}
