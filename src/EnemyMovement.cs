/*
 * An empty behaviour that defines no messages and holds no data.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
}
