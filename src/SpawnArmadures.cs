using UnityEngine;

/// <summary>
/// When an enemy appears, it rolls once for a random armour piece, of a rarity tier drawn by
/// GenerarCategoriaRandom, and wears it.
/// </summary>
public class SpawnArmadures : MonoBehaviour
{
    public int probabilitat = 10;
    /// <summary>
    /// One armour prefab per rarity tier, index 0 (Pobre) to 4 (Reial), as Magatzem.article.
    /// </summary>
    public GameObject[] armadures;
    private EsserViuController medEnemic;
    private PartArmadura armaduraNascuda;

    public void IniciaSpawnArmadures()
    {
        medEnemic = GetComponent<EsserViuController>();
    }

    /// <summary>
    /// Called from the enemy's Awake: the piece is made now and worn in Start, once the body
    /// meshes of the enemy are known.
    /// </summary>
    public void GenerarArmaduraRandom()
    {
        // Random.Range(0, 100) gives 0 to 99, so probabilitat 10 passes 11 rolls in 100, as in
        // SpawnWeapons.
        if (Random.Range(0, 100) <= probabilitat)
        {
            GameObject armadura = Instantiate(armadures[(int)GenerarCategoriaRandom.GenerarCategoria()], transform.position, transform.rotation);
            armaduraNascuda = armadura.GetComponentInChildren<PartArmadura>();
        }
    }

    private void Start()
    {
        if (armaduraNascuda != null)
        {
            medEnemic.armaduraController.EquiparArmadura(armaduraNascuda);
        }
    }
}
