/*
 * Holds the article prefabs that ShopController draws from by index 0 to 4.
 */
using UnityEngine;

public class Magatzem : MonoBehaviour
{
    public GameObject[] article;


}

public class DataItems : ScriptableObject
{
    //Mediepoly Item Class Object
    DataRecurs article;
    public int stock;
    public bool legal;

}
