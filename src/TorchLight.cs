using UnityEngine;

/// <summary>
/// The light of a torch or fire: off until StartTorching brings it to its authored intensity,
/// off again on StopTorching.
/// </summary>
[RequireComponent(typeof(Light))]
public class TorchLight : MonoBehaviour
{
    private Light llum;
    private float intensitatInicial;

    void Awake()
    {
        llum = GetComponent<Light>();
        intensitatInicial = llum.intensity;
        llum.intensity = 0;
    }

    public void StartTorching()
    {
        llum.intensity = intensitatInicial;
    }

    public void StopTorching()
    {
        llum.intensity = 0;
    }
}
