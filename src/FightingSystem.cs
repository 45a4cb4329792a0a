/*
 * UpdatePlayer points character at the active object tagged "Player", the prisoner or the robot.
 */
using UnityEngine;

public class FightingSystem : MonoBehaviour
{
    public GameObject character;

    public void UpdatePlayer()
    {
        character = GameObject.FindGameObjectWithTag("Player");
    }
}
