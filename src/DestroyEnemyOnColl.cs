using UnityEngine;

public class DestroyEnemyOnColl : MonoBehaviour {

	GameObject[] police_enemy;
	// Use this for initialization
	void Start () {
		// The enemy list is taken once at Start, so enemies spawned later are not included.
		police_enemy = GameObject.FindGameObjectsWithTag("Enemy");	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// When the Player enters, every enemy found at Start plays deathMode 1 and drops to zero
	/// health.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		// animation for police
		if (other.gameObject.tag == "Player") {
			for (int i = 0; i < police_enemy.Length; i++) {
				police_enemy [i].GetComponent<Animator> ().SetInteger ("deathMode", 1);
				police_enemy [i].GetComponent<HealthManager> ().currentHealth = 0;
			}
			print ("player Entered the trigger");

		}

	}
}
