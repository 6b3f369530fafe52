using UnityEngine;

/// <summary>
/// Marks the tick mesh of the sand clock, whose SkinnedMeshRenderer FloodSandTime reads.
/// </summary>
public class Tics : MonoBehaviour
{
}
