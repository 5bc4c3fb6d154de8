/*
 * A powered-up bullet flies right at 20 units per second and grows with the number of collected
 * power-ups. Start reads PowerUpRotation.number_of_powerups once and picks a size and damage tier.
 * Update moves the bullet, and it removes itself after 1.3 seconds or once it passes x = 16.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]

public class PowerBoostBullet1 : MonoBehaviour
{
    private byte speed = 20;
    public GameObject Sprite;
    /// <summary>
    /// Static, so every live bullet shares one value: the tier of the bullet that started most
    /// recently.
    /// </summary>
    public static byte damage;
    private Transform SpriteTransform;
    private BoxCollider ThisBoxCollider;
   
    void OnEnable ()
    {
        // OnDisable cancels this timer, so it only fires while the bullet stays enabled.
        Invoke("Destroy", 1.3f);
    }

    void Destroy()
    {
        Destroy(gameObject);
    }

    void OnDisable ()
    {
        CancelInvoke();
    }

    void Start()
    {
        damage = 10;

        SpriteTransform = Sprite.GetComponent<Transform>();

        ThisBoxCollider = gameObject.GetComponent<BoxCollider>();

        // Each tier adds 0.25 to the scale and 5 to the damage: 0 power-ups gives 1 and 10, 3
        // gives 1.75 and 25, and any count of 5 or more gives 2.25 and 35. At tier 0 the box
        // collider keeps its prefab size.
        if (PowerUpRotation.number_of_powerups == 0)
        {
            SpriteTransform.localScale = new Vector3(1f,1f,0);
        }
        else if (PowerUpRotation.number_of_powerups == 1)
        {
            SpriteTransform.localScale = new Vector3(1.25f,1.25f,0);

            ThisBoxCollider.size = new Vector3 (1.25f, 1.25f, 1);
            
            damage = 15;
        }
        else if (PowerUpRotation.number_of_powerups == 2)
        {
            SpriteTransform.localScale = new Vector3(1.5f,1.5f,0);

            ThisBoxCollider.size = new Vector3 (1.5f, 1.5f, 1);
            
            damage = 20;
        }
        else if (PowerUpRotation.number_of_powerups == 3)
        {
            SpriteTransform.localScale = new Vector3(1.75f,1.75f,0);

            ThisBoxCollider.size = new Vector3 (1.75f, 1.75f, 1);
            
            damage = 25;
        }
        else if (PowerUpRotation.number_of_powerups == 4)
        {
            SpriteTransform.localScale = new Vector3(2f,2f,0);

            ThisBoxCollider.size = new Vector3 (2f, 2f, 1);
            
            damage = 30;
        }
        else
        {
            SpriteTransform.localScale = new Vector3(2.25f,2.25f,0);

            ThisBoxCollider.size = new Vector3 (2.25f, 2.25f, 1);
            
            damage = 35;
        }

        // The off-screen check runs ten times a second rather than every frame.
        InvokeRepeating("SlowUpdate",0f,0.1f);
    }
    
    void Update()
    {
        transform.Translate(Vector3.right * speed * Time.deltaTime);
    }

    void SlowUpdate()
    {
        if (transform.position.x > 16F)
        {
           Destroy(gameObject);
        }
    }
}
