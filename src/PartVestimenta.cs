using UnityEngine;

/// <summary>
/// Classe que gestiona l'equipament d'una part de la vestimenta i els seus atributs.
/// </summary>
[RequireComponent(typeof(Equipar))]
public class PartVestimenta : MonoBehaviour
{
    /// <summary>
    /// Ubicacions possibles de la part.
    /// </summary>
    public TipusArmadura[] ubicacionsPossibles;
    /// <summary>
    /// Canviar el color de l'armadura.
    /// </summary>
    private ChangeColorArmadura cca;
    /// <summary>
    /// Valor identificatiu.
    /// </summary>
    static int vestimentaId = 0;
    /// <summary>
    /// Classe que gestiona l'equipament individual de la part de la vestimenta
    /// </summary>
    Equipar partPerEquipar;

    /// <summary>
    /// Box collider que s'ha de regenerar a la part de la vestimenta.
    /// </summary>
    public BoxCollider bCol;
    private void Awake()
    {
        // The counter is static, so every part adds to one shared count; it is not a per-part id.
        vestimentaId++;
        partPerEquipar = GetComponent<Equipar>();
        cca = GetComponent<ChangeColorArmadura>();
        bCol = gameObject.GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Funció que retorna si la part de vestimenta conté una part especifica.
    /// </summary>
    /// <param name="partEsp">part que es busca entre les ubicacions possibles.</param>
    public bool ContePartEspecifica(TipusArmadura partEsp)
    {
        for (int i = 0; i < ubicacionsPossibles.Length; i++)
        {
            // Values are compared as their enum names, so two values with the same underlying
            // number but different names would not match.
            if (ubicacionsPossibles[i].ToString() == partEsp.ToString())
            {
                return true;
            }
        }
        return false;
    }
    public Equipar GetPartPerEquipar()
    {
        return partPerEquipar;
    }
    /// <summary>
    /// Returns the shared count of Awake calls so far, which is the same for every instance.
    /// </summary>
    public int GetVestimentaID()
    {
        return vestimentaId;
    }
}
