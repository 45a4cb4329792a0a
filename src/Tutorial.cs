/*
 * Three static values shared across the game: two tutorial flags and a progress count.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public static bool isTutorialMode;
    public static bool canCheckStatus;
    public static int progressCount;
}
