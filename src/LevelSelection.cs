using UnityEngine;

/// <summary>
/// The level chosen on the level selection screen (not in this repository).
/// </summary>
public class LevelSelection : MonoBehaviour
{
    public static int LevelSelect = 1;
}
