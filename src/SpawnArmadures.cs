using UnityEngine;

/// <summary>
/// When an enemy appears, it rolls once for a random armour piece, of a rarity tier drawn by
/// GenerarCategoriaRandom, and wears it.
/// </summary>
public class SpawnArmadures : MonoBehaviour
{
    public int probabilitat = 10;
    /// <summary>
    /// One armour prefab per rarity tier, index 0 (Pobre) to 4 (Reial), as Magatzem.article; a
    /// missing higher tier gives the highest one present.
    /// </summary>
    public GameObject[] armadures;
    private EsserViuController medEnemic;
    private PartArmadura armaduraNascuda;

    public void IniciaSpawnArmadures()
    {
        medEnemic = GetComponent<EsserViuController>();
        armaduraNascuda = null;
    }

    /// <summary>
    /// Called from the enemy's Awake: the piece is made now and worn in Start, once the body
    /// meshes of the enemy are known.
    /// </summary>
    public void GenerarArmaduraRandom()
    {
        // Random.Range(0, 100) gives 0 to 99, so probabilitat 10 passes 11 rolls in 100, as in
        // SpawnWeapons.
        if (armadures.Length > 0 && Random.Range(0, 100) <= probabilitat)
        {
            int categoria = Mathf.Min((int)GenerarCategoriaRandom.GenerarCategoria(), armadures.Length - 1);
            GameObject armadura = Instantiate(armadures[categoria], transform.position, transform.rotation);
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
