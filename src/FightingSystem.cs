using UnityEngine;

public class FightingSystem : MonoBehaviour
{
    public GameObject character;

    /// <summary>
    /// Takes the active object tagged "Player" as the character to fight with.
    /// </summary>
    public void UpdatePlayer()
    {
        character = GameObject.FindGameObjectWithTag("Player");
    }
}
