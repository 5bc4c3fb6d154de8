/*
 * Destroys its own GameObject 0.9 seconds after being enabled.
 */
using UnityEngine;

public class BigExplosion2D : MonoBehaviour {

	void Start () {
	
	}

	void OnEnable()
	{
		Invoke("Destroy", 0.9f);
	}

	void Destroy()
	{
		Destroy(gameObject);
	}

	void Update () {
	
	}
}
