using UnityEngine;

public class RagdollEffect : MonoBehaviour {
	public Rigidbody[] RigidBodies;
	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		// GetComponentsInChildren also returns the Rigidbody on this object itself.
		RigidBodies = GetComponentsInChildren<Rigidbody>();
		RagdollStatus(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// true hands the body parts to physics and turns off the animator and capsule; false gives
	/// control back to the animation.
	/// </summary>
	public void RagdollStatus(bool value)
	{
		GetComponent<CapsuleCollider>().enabled = !value;
		GetComponent<Animator>().enabled = !value;

		foreach(Rigidbody rb in RigidBodies)
		{
			rb.isKinematic = !value;
		}
		// Set after the loop, which also holds this object's own Rigidbody.
		GetComponent<Rigidbody>().isKinematic = value;
	}
}
