/*
 * Attached behaviour whose Start and Update callbacks are both empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI : MonoBehaviour
{
    void Start()
    {
		
    }
	 
    void Update()
    {
		
	}
}
