/*
 * Gives each component of this type a numeric id and a fighting-style record. Awake copies the
 * static idArma into tLluita, increments it and then fills the style from the inspector's
 * estilLluita. As a result, components get consecutive ids in the order Unity wakes them.
 * CaracteristiquesCombat hands tLluita to other code.
 */
using UnityEngine;

public class EstilLluitaController : MonoBehaviour
{
    private _TipusLluita tLluita;

    public EnumTipusEstilLluita estilLluita;

    /// <summary>
    /// The counter is static and public, so all instances share one sequence and any code can move
    /// it.
    /// </summary>
    public static int idArma;
    private void Awake()
    {

        tLluita.idArma = idArma;
        idArma++;
        DefinirEstilLluita(estilLluita);

    }

    /// <summary>
    /// Each case sets the style's text name, an idLluita from 1 to 9, and maxCombo. Where a case
    /// assigns maxCombo twice, the second value stands, so Punys ends with 10 and ArmaPesada with
    /// 3. Any enum value outside these nine cases leaves tLluita unchanged.
    /// </summary>
    public void DefinirEstilLluita(EnumTipusEstilLluita estilLluita = EnumTipusEstilLluita.Punys)
    {
        switch (estilLluita)
        {
            case EnumTipusEstilLluita.Punys:
                tLluita.EstilLluita = "punys";
                tLluita.idLluita = 1;
                tLluita.maxCombo = 6;
                tLluita.maxCombo = 10;
                break;
            case EnumTipusEstilLluita.ArmaPesada:
                tLluita.EstilLluita = "destral";
                tLluita.idLluita = 2;
                tLluita.maxCombo = 7;
                tLluita.maxCombo = 3;
                break;
            case EnumTipusEstilLluita.EspasaEscut:
                tLluita.EstilLluita = "espasEscut";
                tLluita.idLluita = 3;
                tLluita.maxCombo = 6;
                tLluita.maxCombo = 15;
                break;
            case EnumTipusEstilLluita.Llança:
                tLluita.EstilLluita = "llança";
                tLluita.idLluita = 4;
                tLluita.maxCombo = 6;
                tLluita.maxCombo = 5;
                break;
            case EnumTipusEstilLluita.Mandoble:
                tLluita.EstilLluita = "mandoble";
                tLluita.idLluita = 5;
                tLluita.maxCombo = 7;
                break;
            case EnumTipusEstilLluita.Dagues:
                tLluita.EstilLluita = "dagues";
                tLluita.idLluita = 6;
                tLluita.maxCombo = 6;
                tLluita.maxCombo = 15;
                break;
            case EnumTipusEstilLluita.Magia:
                tLluita.EstilLluita = "magia";
                tLluita.idLluita = 7;
                tLluita.maxCombo = 1;
                break;
            case EnumTipusEstilLluita.Arc:
                tLluita.EstilLluita = "arc";
                tLluita.idLluita = 8;
                tLluita.maxCombo = 1;
                break;
            case EnumTipusEstilLluita.Ballesta:
                tLluita.EstilLluita = "ballesta";
                tLluita.idLluita = 9;
                tLluita.maxCombo = 1;
                break;
            default:
                break;
        }
    }

    public _TipusLluita CaracteristiquesCombat()
    {
        return tLluita;
    }

}
