/*
 * Holds an enemy's target object, which UpdateTarget replaces with a new one.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public GameObject target;

    public void UpdateTarget(GameObject newTarget)
    {
        target = newTarget;
    }
}
