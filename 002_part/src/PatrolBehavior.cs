using UnityEngine;

/// <summary>
/// An enemy behaviour that the statusN scripts switch off when the enemy dies.
/// </summary>
public class PatrolBehavior : MonoBehaviour
{
}
