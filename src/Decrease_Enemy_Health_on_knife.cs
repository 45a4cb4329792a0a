/*
 * When a collider tagged Enemy enters this trigger, its HealthManager health is set to zero, and a
 * copy of the blood particle system plays at its position.
 */
using UnityEngine;

public class Decrease_Enemy_Health_on_knife : MonoBehaviour {

	GameObject Enemy;
	public ParticleSystem bloodparticle;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void OnTriggerEnter(Collider other){
			if (other.gameObject.tag == "Enemy") {
				other.gameObject.GetComponent<HealthManager> ().currentHealth = 0;
				ParticleSystem blood = Instantiate (bloodparticle);
				blood.Play ();
				blood.transform.position = other.transform.position;
			} 
	}


}
