using UnityEngine;

/// <summary>
/// Health of a player or an enemy. The killers only set currentHealth to 0; Update notices it once
/// per life: an "Enemy" counts one target, an "EnemyCar" two, and the "Player" fails the level.
/// currentHealth is not reset on Awake or Start, because the robot gets the prisoner's health
/// before it is first activated.
/// </summary>
public class HealthManager : MonoBehaviour
{
    public float currentHealth = 100;
    public float maxHealth = 100;

    bool isDead;

    void Update()
    {
        if (currentHealth <= 0 && !isDead)
        {
            isDead = true;
            if (gameObject.tag == "Enemy")
            {
                GamePlay.targetCount += 1;
            }
            else if (gameObject.tag == "EnemyCar")
            {
                GamePlay.targetCount += 2;
            }
            else if (gameObject.tag == "Player")
            {
                GameObject.Find("GameManager").GetComponent<GameSetup>().GameOver(1f);
            }
        }
    }

    public void Revive()
    {
        currentHealth = maxHealth;
        isDead = false;
    }
}
