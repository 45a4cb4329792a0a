using UnityEngine;

public class ThrowGrenade : MonoBehaviour
{
    /// <summary>
    /// The grenade prefab, which carries GrenadeFunctionality.
    /// </summary>
    public GameObject grenadePrefab;

    public void throwgrenade()
    {
        Instantiate(grenadePrefab, transform.position, transform.rotation);
    }
}
