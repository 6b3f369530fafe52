/*
 * Shows an armour item's stats in a panel. Awake hides the panel, and EnsenyarAtributsArmadura
 * activates it if hidden and writes five values of the AtMaterialItems into the Text fields, with
 * força going to txtDany.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIArmadura : MonoBehaviour
{
    public GameObject AtributsArmadura;

    public Text txtDany;
    public Text txtDurabilitat;
    public Text txtResistencia;
    public Text txtPes;
    public Text txtQualitat;

    // Use this for initialization
    void Awake()
    {
        AmagarAtributsArmadura();
    }

    public void EnsenyarAtributsArmadura(AtMaterialItems atributItem)
    {
        if (AtributsArmadura != null && !AtributsArmadura.activeSelf)
        {
            AtributsArmadura.SetActive(true);
        }
        // The texts are written even when AtributsArmadura is unset, so every Text field must be
        // assigned.
        txtDany.text = atributItem.força.ToString();
        txtDurabilitat.text = atributItem.durabilitat.ToString();
        txtResistencia.text = atributItem.resistencia.ToString();
        txtPes.text = atributItem.pes.ToString();
        txtQualitat.text = atributItem.qualitat.ToString();
    }

    public void AmagarAtributsArmadura()
    {
        if (AtributsArmadura != null)
        {
            AtributsArmadura.SetActive(false);
        }
    }
}
