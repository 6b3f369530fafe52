/*
 * Base component holding the MedielerController that floodies-view subclasses read.
 */
using UnityEngine;

public class ActivateWhenFloodiesView : MonoBehaviour
{
    internal MedielerController medCont;
}
