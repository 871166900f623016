/*
 * Adds nothing; all its behaviour comes from EnemyBodyCollider.
 */
using UnityEngine;

public class HighEnemyBodyCollider : EnemyBodyCollider
{
}
