/*
 * Each LateUpdate copies engatxaCap's position and rotation, so this object follows it after that
 * frame's animation.
 */
using UnityEngine;

public class MoureCabell : MonoBehaviour
{
    public Transform engatxaCap;
    void LateUpdate()
    {
        gameObject.transform.position = engatxaCap.position;
        gameObject.transform.rotation = engatxaCap.rotation;
    }

}
