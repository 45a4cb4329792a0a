/*
 * Walks this object along a chain of waypoints. Start collects the children of MovingPoints in
 * child order, and each Update turns toward the current waypoint and steps to it at moveSpeed.
 * After the last waypoint it cross-fades to the idle animation, stops, resets the index and sets
 * GameSetup.isLevelFinish.
 */
using UnityEngine;
using System;

public class MoveTowards : MonoBehaviour
{ 
	private Transform target;
	public Transform[] targertArray;
	public Transform MovingPoints;
	int pointCount;
	float distance;
	public bool isMove;
	public float moveSpeed=5f;
	public float damping=6f; 
	public float gravity=6;
	public bool isPickedUp=false;
	public bool isDropped=false;
	private static bool addCalled=false;

	void Start ()
	{ 
		pointCount=0;
	
		if (MovingPoints) {
			int arrayLength = MovingPoints.transform.childCount;
			targertArray = new Transform[arrayLength];

			for (int i = 0; i < targertArray.Length; i++) {
				targertArray [i] = MovingPoints.transform.GetChild (i);
			}
		}
			target = targertArray[0];
	}            

    
	void Update ()
    {
		if (targertArray.Length != 0) {
			target = targertArray [pointCount];
		}
			// Distance is measured to this frame's target, so each waypoint counts once.
			distance = Vector3.Distance (transform.position, target.position);
        // This is the distance left till the target
        if (distance == (0.0f))
        {
            // Vector3.MoveTowards never overshoots, so the position lands exactly on the target
            // and this equality can hold; the next frame then picks the following waypoint.
            pointCount++;
			Debug.Log ("Point Count" + pointCount);
        }

		// This check runs in the same frame as the increment, so pointCount is reset to zero
		// before it can index past the end of the array.
		if (pointCount == targertArray.Length) {
			
			Debug.Log("Array length" + targertArray.Length);
			Debug.Log ("Reached");
			gameObject.GetComponent<Animation> ().CrossFade ("idle");
			isMove = false;
			pointCount = 0;
			GameSetup.isLevelFinish = true;
		}

        if (isMove)
        {
	        Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
	        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);

	        Vector3 moveDir = transform.forward;
	        moveDir *= moveSpeed;
	        moveDir.y -= gravity * Time.deltaTime;

	        transform.position = Vector3.MoveTowards(transform.position, target.position, moveSpeed * Time.deltaTime);

		Vector3 targetPostition = new Vector3( transform.position.x, 
			transform.position.y, 
			transform.position.z ) ;
			transform.LookAt( targetPostition ) ;
			
        }
		
    }

  }
