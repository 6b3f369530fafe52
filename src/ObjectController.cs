using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; attaching it adds no behaviour.
/// </summary>
public class ObjectController : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
