/*
 * Holds an on/off flag, a hand Transform and a height, with no behavior of its own.
 */
using UnityEngine;

public class AttachHand : MonoBehaviour
{
    public bool activarAttach;
    public Transform hand;
    public float height;

}
