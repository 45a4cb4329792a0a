/*
 * Shares a static moving flag, and AssignCharacter points character at the active "Player"-tagged
 * object.
 */
using UnityEngine;

public class JoystickEvent : MonoBehaviour
{
    public static bool isMoving;

    public GameObject character;

    public void AssignCharacter()
    {
        character = GameObject.FindGameObjectWithTag("Player");
    }
}
