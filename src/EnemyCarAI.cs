using UnityEngine;

public class EnemyCarAI : MonoBehaviour
{
    public GameObject target;

    public void UpdateTarget(GameObject newTarget)
    {
        target = newTarget;
    }
}
