using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// Controlador per moure el player i poder interactuar amb els objectes del món.
/// </summary>
public class RecollirObjectesController : MonoBehaviour
{
}
