/*
 * Holds a shared power-up count, which PowerBoostBullet1 reads to choose its size tier.
 */
using UnityEngine;

public class PowerUpRotation : MonoBehaviour
{
    public static byte number_of_powerups;
}
