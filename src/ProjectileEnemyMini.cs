/*
 * Moves an enemy bullet along its local up axis each frame and removes it after two seconds,
 * during a bomb, or on touching the rocket, which costs ten health.
 */
using UnityEngine;
[RequireComponent (typeof(Rigidbody))]
public class ProjectileEnemyMini : MonoBehaviour
{
	private byte speed = (byte)(15 + Controls.speed_control);
	private byte damage = 10;

	void OnEnable ()
	{
		InvokeRepeating ("SlowUpdate", 0, 0.1f);
		// With the flag set the bullet is only deactivated, so a later enable reruns this setup.
		if (BigEnemy.is_bigenemy_mini_bullet) {
			Invoke ("Deactivate", 2f);
		} else {
			Invoke ("Destroy", 2f);
		}
	}

	void Destroy ()
	{
		Object.Destroy (gameObject);
	}

	void Deactivate ()
	{
		gameObject.SetActive (false);
	}

	void OnDisable ()
	{
		// Clears the pending two-second timer and the bomb check; OnEnable starts both afresh.
		CancelInvoke ();
	}

	void Update ()
	{
		transform.Translate (Vector3.up * speed * Time.deltaTime);
	}

	void SlowUpdate ()
	{
		// Checked ten times a second rather than every frame.
		if (Controls.is_bombing) {
			Destroy ();
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.GetComponent<Collider> ().name == "RocketCollider") {
			if (BigEnemy.is_bigenemy_mini_bullet) {
				Deactivate ();
			} else {
				Destroy ();
			}
			Controls.health -= damage;
		}
	}
}
