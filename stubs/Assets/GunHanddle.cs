// Stand-in for the weapon asset's gun handler (HWRWeaponSystem.GunHanddle): only the member src/
// calls. A shot is counted and logged; no bullet is made.
using UnityEngine;

namespace HWRWeaponSystem
{
    public class GunHanddle : MonoBehaviour
    {
        public int shotsFired;

        // Fires one shot.
        public void Shoot_true()
        {
            shotsFired++;
            Debug.Log("GunHanddle shot " + shotsFired);
        }
    }
}
