using UnityEngine;

/// <summary>
/// An enemy behaviour that the statusN scripts switch off when the enemy dies. ismuzzle is the
/// shared muzzle-flash flag that status1 and status2 clear 0.9 s after it is set.
/// </summary>
public class MarineTroopHitDownToRun : MonoBehaviour
{
    public static bool ismuzzle = false;
}
