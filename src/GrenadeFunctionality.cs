/*
 * Counts down delay seconds of scaled time and then explodes once. It spawns ExplosionEffect, sets
 * health to zero on every HealthManager whose collider lies within radius, and destroys the
 * grenade.
 */
using UnityEngine;

public class GrenadeFunctionality : MonoBehaviour {

	public float delay = 3f;
	private float countdown;
	public float radius = 5f;
	public float force = 700f;

	public GameObject ExplosionEffect;

	private bool HasExploded;

	void Start() {
		countdown = delay;
	}

	void Update ()
	{
		countdown -= Time.deltaTime;
		// HasExploded stops a second call in the same frame, before Destroy takes effect.
		if (countdown <= 0f && !HasExploded)
		{
			Explode();
			HasExploded = true;
		}
	}

	public void Explode()
	{
		Instantiate (ExplosionEffect, transform.position, transform.rotation);
		Collider[] colliders = Physics.OverlapSphere(transform.position, radius);
		foreach(Collider nearByObject in colliders)
		{
			HealthManager nearbyHealth = nearByObject.GetComponent<HealthManager>();

			if(nearbyHealth != null)
			{
				nearbyHealth.currentHealth = 0f;
			}

		}

		Destroy(gameObject);

	}
}
