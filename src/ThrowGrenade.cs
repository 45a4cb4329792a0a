/*
 * Spawns a copy of grenadePrefab at this object's position and rotation when throwgrenade runs.
 */
using UnityEngine;

public class ThrowGrenade : MonoBehaviour
{
    public GameObject grenadePrefab;

    public void throwgrenade()
    {
        Instantiate(grenadePrefab, transform.position, transform.rotation);
    }
}
