using UnityEngine;

/// <summary>
/// The coin particles fly to Target.
/// </summary>
public class ParticleAttraction : MonoBehaviour
{
    public Transform Target;
}
