using UnityEngine;

/// <summary>
/// The mission chosen on the mission selection screen (not in this repository). Mission 1 holds
/// levels 1 to 5.
/// </summary>
public class MissionSelection : MonoBehaviour
{
    public static int MissionSelect = 1;
}
