/*
 * Loads the scene at build index 1 as soon as this component starts.
 */
using UnityEngine;

public class Recycle : MonoBehaviour
{
    void Start()
    {
        Application.LoadLevel(1);
    }
}
