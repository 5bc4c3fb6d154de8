/*
 * Removes its game object 0.9 seconds after each enable, through a delayed Invoke of its own
 * Destroy method.
 */
using UnityEngine;

public class Explosion2D : MonoBehaviour
{
    void Start()
    {

    }

    void OnEnable()
    {
        Invoke("Destroy", 0.9f);
    }

    void Destroy()
    {
        Destroy(gameObject);
    }

    void Update()
    {

    }

}
