/*
 * Spins the object at speed degrees per second about each enabled axis while canMove is true.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour
{

    public float speed;
    public bool x, y, z;
    public bool canMove = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (canMove)
        {
            if (x==true)
            {
                // Unscaled time keeps it spinning while Time.timeScale is 0, as on paused panels.
                transform.Rotate(speed * Time.unscaledDeltaTime, 0, 0);
            }
            if (y == true)
            {
                transform.Rotate(0, speed * Time.unscaledDeltaTime, 0);
            }
            if (z == true)
            {
                transform.Rotate(0, 0, speed * Time.unscaledDeltaTime);

            }
        }
        
    }
}
