using UnityEngine;

/// <summary>
/// Enemy shot that moves left and is deactivated rather than destroyed, so it can be reused from a
/// pool.
/// </summary>
public class EnemyProjectile: MonoBehaviour
{
	private byte speed = (byte) (10 + Controls.speed_control);
	
	private void OnEnable()
	{
		// Scheduled on each enable, so a reused shot gets a fresh 2-second lifetime and bomb check.
		InvokeRepeating("Update60", 0, 0.005f);
		Invoke ("Destroy", 2f);
	}
	
	private void Destroy()
	{
		gameObject.SetActive(false);
	}

	private void OnDisable()
	{
		// Clears the pending lifetime call and the repeating bomb check; OnEnable starts both again.
		CancelInvoke();
	}
	
	private void Update()
	{
		transform.Translate(Vector2.left * speed * Time.deltaTime);
	}
	
	private void Update60()
	{
		if (Controls.is_bombing) 
		{
			Destroy();
		}
	}

	private void OnTriggerEnter(Collider col)
	{	
		if (col.GetComponent<Collider> ().name == "RocketCollider")
		{
			gameObject.SetActive(false);
			// A hit on the player deactivates the shot and costs 20 health.
			Controls.health -= 20f;
		}
	}
}
