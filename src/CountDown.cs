/*
 * Once the parent ragdoll reports death, each frame subtracts elapsed time from the countdown and
 * then destroys that ragdoll's game object.
 */
using UnityEngine;

public class CountDown : MonoBehaviour
{
    public float timeLeft = 5.0f;
    TextMesh text;
    public Transform posCamera;
    private RagdollController rag;

    public CountDown(float time)
    {
        timeLeft = time;
    }
    void Awake()
    {
        rag = GetComponentInParent<RagdollController>();
        // Awake resets the countdown to five seconds.
        timeLeft = 5.0f;
    }
    public void Update()
    {
        if (rag.IsDead)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0)
            {
                Destroy(rag.gameObject);
            }
        }
    }
}
