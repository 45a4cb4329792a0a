using UnityEngine;

/// <summary>
/// The player chosen on the player selection screen (not in this repository).
/// </summary>
public class PlayerSelection : MonoBehaviour
{
    public static int SelectCount = 0;
}
