/*
 * Drives a LineRenderer beam whose width, along with the shared static damage, grows with the
 * power-up count. A coroutine blinks the beam's start colour.
 */
using UnityEngine;
using System.Collections;

public class Laser : MonoBehaviour
{
    public Transform StartPoint;
    public Transform Spawn;
    LineRenderer LaserLine;
    float width;
    float width2;
    /// <summary>
    /// Static, so every Laser and any reader of Laser.damage see the value that any instance wrote
    /// last.
    /// </summary>
    public static float damage = 1f;
    bool flash_orb_check = true;

    void Start()
    {
        width = 0.2f;
        width2 = 0.2f;
        LaserLine = GetComponent<LineRenderer>();
        StartCoroutine(FlashOrb());
    }

    void FixedUpdate()
    {
        // The width is applied before this step's tier is chosen, so a new tier shows one physics
        // step later.
        LaserLine.SetWidth(width, width2);
        // A count of 0 or below matches no branch and leaves width and damage as they were. Every
        // count above 4 uses the top tier.
        if (PowerUpRotation.number_of_powerups == 1)
        {
            width = 0.4f;
            width2 = 0.4f;
            damage = 1.5f;
        }
        else if (PowerUpRotation.number_of_powerups == 2)
        {
            width = 0.6f;
            width2 = 0.6f;
            damage = 2f;
        }
        else if (PowerUpRotation.number_of_powerups == 3)
        {
            width = 0.8f;
            width2 = 0.8f;
            damage = 2.5f;
        }
        else if (PowerUpRotation.number_of_powerups == 4)
        {
            width = 1f;
            width2 = 1f;
            damage = 3f;
        }
        else if (PowerUpRotation.number_of_powerups > 4)
        {
            width = 1.2f;
            width2 = 1.2f;
            damage = 3.5f;
        }
    } 

    /// <summary>
    /// Loops until stopped: the start colour is transparent for 0.02 seconds, then opaque for 0.03
    /// seconds.
    /// </summary>
    IEnumerator FlashOrb()
    {
        
        while (true)
        {
            LaserLine.startColor = new Color32(255, 255, 255, 0);
            yield return new WaitForSeconds(0.02f);
            LaserLine.startColor = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(0.03f);
        }
    }
}
