using UnityEngine;

public class TrainingDummy : MonoBehaviour
{
    Rigidbody rb;
    public float getUpSpeed = 1f;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // A constant upward push every physics step, which helps the dummy stand back up.
        rb.AddForce(Vector3.up * getUpSpeed);
    }
}
