/*
 * Remembers the first ShopController found on colliders it stays inside. Leaving any trigger
 * clears it, even while still inside the shop's trigger.
 */
using UnityEngine;

public class ShopClient : MonoBehaviour
{
    EsserViuController evc;
    public ShopController shop;
    int comprant;

    void Awake()
    {
        evc = GetComponentInParent<EsserViuController>();
    }

	private void OnTriggerStay(Collider other)
	{
		if(shop == null)
		{
            shop = other.GetComponentInParent<ShopController>();
        }
	}

	private void OnTriggerExit(Collider other)
	{
        shop = null;
    }
}
