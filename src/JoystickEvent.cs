using UnityEngine;

public class JoystickEvent : MonoBehaviour
{
    public static bool isMoving;

    public GameObject character;

    /// <summary>
    /// Takes the active object tagged "Player" as the character the joystick moves.
    /// </summary>
    public void AssignCharacter()
    {
        character = GameObject.FindGameObjectWithTag("Player");
    }
}
