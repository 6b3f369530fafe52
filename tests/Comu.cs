using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Checks shared by the tests.
/// </summary>
internal static class Comu
{
    /// <summary>Equal to a thousandth on each axis.</summary>
    public static void Igual(Vector3 esperat, Vector3 real)
    {
        Assert.Equal(esperat.x, real.x, 3);
        Assert.Equal(esperat.y, real.y, 3);
        Assert.Equal(esperat.z, real.z, 3);
    }

    /// <summary>Turned that many degrees about the vertical.</summary>
    public static void Gir(float graus, Transform t)
    {
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(0, graus, 0), t.rotation), 0, 0.01f);
    }
}
