/*
 * Spawns a blister at source each time the item's lost durability passes another vidaCounter step.
 * With 1000, drops happen once the loss exceeds 1000, then 2000, and so on. At most one drop
 * happens per frame.
 */
using UnityEngine;

public class DropVida : MonoBehaviour
{
	public int vidaCounter = 1000;
	public GameObject blister;

	GameObject vida;
	public Transform source;

	AtMaterialItems at;
	int dropVida;

	private void Awake()
	{
		at = GetComponent<AtMaterialItems>();

		// first onedrop
		dropVida += vidaCounter;
	}

	private void LateUpdate()
	{
		if (at.DurabilitatOriginal - at.durabilitat > dropVida)
		{
			vida = Instantiate(blister);
			vida.transform.position = source.position;
			dropVida += vidaCounter;
		}
	}
}
