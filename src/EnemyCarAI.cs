using UnityEngine;

/// <summary>
/// A police car's AI: follows its target as EnemyAI does.
/// </summary>
public class EnemyCarAI : EnemyAI
{
}
